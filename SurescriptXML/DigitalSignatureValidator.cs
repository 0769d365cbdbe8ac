/*
 * Builds a fixed-order plain-text string from a prescription message's pharmacy, patient and
 * medication rows and checks an RSA/SHA-1 signature over it, either one that came with the message
 * or one made locally. CreateAndVerifyDigitalSignature parses the XML into DataTables through
 * ReadXMLMessage, joins selected first-row fields, then branches on IsSI. Without IsSI it calls
 * Verify, which hashes the ASCII text, compares the digest and checks the signature against the
 * supplied base64 certificate. With IsSI, SelfSignatureData signs the UTF-16 text with a private
 * key from the current user's personal store, and VerifySelfSignatureData checks that signature
 * against a certificate file. Failures come back as false, null or empty strings rather than
 * exceptions.
 */
using System;
using System.Text;

namespace GARLADOR.SurescriptXML
{
    //RSA WITH SHA1
    public class DigitalSignatureValidator
    {
        /// <summary>
        /// Returns true only when the chosen check passes. DigestValue, SignatureValue and X509Data
        /// are read only on the non-IsSI path; certSubject, certPath and CertPassword only on the
        /// IsSI path. All four out values are set on every path, and the outer catch blanks them
        /// and returns false.
        /// </summary>
        public bool CreateAndVerifyDigitalSignature(string XmlMessage, string DigestValue, string SignatureValue, string X509Data, out string AdvrxDigestValue, out string AdvrxPlainText, bool IsSI, string certSubject, string certPath, string CertPassword, out string SelfSignedSignatureValue, out string SelfSignedX509Data)
        {
            try
            {
                string MsgKey = "";
                System.Data.DataTable dtHeader = new System.Data.DataTable();
                System.Data.DataTable dtOtherHeader = new System.Data.DataTable();
                System.Data.DataTable dtTrailer = new System.Data.DataTable();
                System.Data.DataTable dtPatient = new System.Data.DataTable();
                System.Data.DataTable dtPharmacy = new System.Data.DataTable();
                System.Data.DataTable dtPrescriber = new System.Data.DataTable();
                System.Data.DataTable dtMedication = new System.Data.DataTable();
                System.Data.DataTable dtalComm = new System.Data.DataTable();
                System.Data.DataTable dtalErr = new System.Data.DataTable();
                System.Data.DataTable dtalRsp = new System.Data.DataTable();

                //Read Message Input
                ReadXMLMessage objReadXmlMsg = new ReadXMLMessage();
                // Fills the tables by reference; only dtPatient, dtPharmacy and dtMedication feed
                // the signed text, and each contributes its first row only.
                objReadXmlMsg.ReadXMLDataMessage(XmlMessage, ref MsgKey, ref dtHeader, ref dtOtherHeader, ref dtPharmacy, ref dtPatient, ref dtTrailer, ref dtPrescriber,
                                                        ref dtMedication, ref dtalComm, ref dtalErr, ref dtalRsp);
                string plainText = "";
                //START OF PLAIN TEXT

                string tmp1 = "";
                string tmp2 = "";
                string tmp3 = "";
                string tmp4 = "";
                string tmp5 = "";
                string tmp6 = "";
                string tmp7 = "";
                string tmp8 = "";
                string tmp9 = "";
                string tmp10 = "";
                string tmp11 = "";
                string tmp12 = "";
                string tmp13 = "";
                string tmp15 = "";
                string tmp16 = "";
                string tmp17 = "";
                string tmp18 = "";
                string tmp19 = "";
                string tmp20 = "";
                string tmp21 = "";
                string tmp22 = "";
                string tmp23 = "";
                string tmp24 = "";
                string tmp25 = "";
                string tmp26 = "";
                string tmp27 = "";
                string tmp28 = "";
                string tmp29 = "";
                string tmp30 = "";
                string tmp31 = "";
                string tmp32 = "";
                string tmp33 = "";
                string tmp34 = "";
                string tmp35 = "";
                string tmp36 = "";
                // Pharmacy ComNumber and ComQualifier hold parallel pipe-separated lists, split on
                // this single separator so that entry k of one pairs with entry k of the other.
                string[] strSplitter = new string[1];
                strSplitter[0] = "|";

                // Tables with no rows leave their fields empty, so they add nothing to the signed
                // text.
                if (dtPatient.Rows.Count > 0)
                {
                    tmp24 = dtPatient.Rows[0][("LastName".Trim())].ToString().Trim();
                    tmp25 = dtPatient.Rows[0][("FirstName".Trim())].ToString().Trim();
                    tmp26 = dtPatient.Rows[0][("Address1".Trim())].ToString().Trim();
                    tmp27 = dtPatient.Rows[0][("Address2".Trim())].ToString().Trim();
                    tmp28 = dtPatient.Rows[0][("City".Trim())].ToString().Trim();
                    tmp29 = dtPatient.Rows[0][("State".Trim())].ToString().Trim();
                    tmp30 = dtPatient.Rows[0][("ZipCode".Trim())].ToString().Trim();
                }

                if (dtPharmacy.Rows.Count > 0)
                {
                    tmp1 = dtPharmacy.Rows[0][("LastName".Trim())].ToString().Trim();
                    tmp2 = dtPharmacy.Rows[0][("FirstName".Trim())].ToString().Trim();
                    tmp3 = dtPharmacy.Rows[0][("Address1".Trim())].ToString().Trim();
                    tmp5 = dtPharmacy.Rows[0][("Address2".Trim())].ToString().Trim();
                    tmp4 = dtPharmacy.Rows[0][("City".Trim())].ToString().Trim();
                    tmp6 = dtPharmacy.Rows[0][("State".Trim())].ToString().Trim();
                    tmp7 = dtPharmacy.Rows[0][("ZipCode".Trim())].ToString().Trim();

                    // Example: ComNumber "5551|5552" with ComQualifier "SY|DH" gives k=0 →
                    // tmp9="5551" and k=1 → tmp8="5552", so the text begins "55525551".
                    string[] strNum = dtPharmacy.Rows[0][("ComNumber".Trim())].ToString().Trim().Split(strSplitter, StringSplitOptions.None);
                    string[] strQua = dtPharmacy.Rows[0][("ComQualifier".Trim())].ToString().Trim().Split(strSplitter, StringSplitOptions.None);
                    if (strNum.Length >= 1)
                    {
                        // When a qualifier appears more than once, the last matching number wins;
                        // qualifiers other than DH and SY are ignored.
                        for (int k = 0; k <= (strNum.Length - 1); k++)
                        {
                            // If the qualifier list is shorter than the number list, strQua[k]
                            // throws and this empty catch skips that entry instead of failing the
                            // whole message.
                            try
                            {
                                if ((strQua[k].ToUpper().Trim() == ("DH".Trim().ToUpper())))
                                {
                                    tmp8 = strNum[k].Trim();
                                }
                                else if ((strQua[k].ToUpper().Trim() == ("SY".Trim().ToUpper())))
                                {
                                    tmp9 = strNum[k].Trim();
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                // Columns read here must exist in dtMedication; a missing one throws and the outer
                // catch makes the method return false.
                if (dtMedication.Rows.Count > 0)
                {
                    tmp19 = dtMedication.Rows[0][("DrugDescription".Trim())].ToString().Trim();
                    tmp20 = dtMedication.Rows[0][("StrengthValue".Trim())].ToString().Trim();
                    tmp22 = dtMedication.Rows[0][("Quantity".Trim())].ToString().Trim();
                    tmp23 = dtMedication.Rows[0][("SigText".Trim())].ToString().Trim();
                    string tmpWrittenDate = "";
                    string tmpEffectiveDate = "";
                    tmpWrittenDate = dtMedication.Rows[0][("WrittenDate".Trim())].ToString().Trim();
                    // A date is split into a four-digit year, two-digit month and two-digit day
                    // that are joined with no separator; an unparsable date throws into the outer
                    // catch.
                    if (tmpWrittenDate != "")
                    {
                        tmp11 = System.Convert.ToDateTime(tmpWrittenDate).ToString("yyyy");
                        tmp13 = System.Convert.ToDateTime(tmpWrittenDate).ToString("MM");
                        tmp15 = System.Convert.ToDateTime(tmpWrittenDate).ToString("dd");
                    }
                    tmpEffectiveDate = dtMedication.Rows[0][("EffectiveDate".Trim())].ToString().Trim();
                    if (tmpEffectiveDate != "")
                    {
                        tmp31 = System.Convert.ToDateTime(tmpEffectiveDate).ToString("yyyy");
                        tmp33 = System.Convert.ToDateTime(tmpEffectiveDate).ToString("MM");
                        tmp35 = System.Convert.ToDateTime(tmpEffectiveDate).ToString("dd");
                    }
                    // tmp10 is forced empty, so it contributes nothing even though it sits in the
                    // concatenation.
                    tmp10 = "";
                    tmp12 = dtMedication.Rows[0][("NumberOfRefills".Trim())].ToString().Trim();
                    tmp36 = dtMedication.Rows[0][("Note".Trim())].ToString().Trim();
                }

                // The order here defines the signed text and must match the signer's order
                // exactly: DH and SY numbers, pharmacy, patient, drug fields, written date,
                // effective date, then refills and note. Variables never assigned above hold empty
                // strings and change nothing.
                plainText = tmp8 + tmp9 +
                            tmp1 + tmp2 + tmp3 + tmp5 + tmp4 + tmp6 + tmp7 + tmp24 + tmp25 + tmp26 + tmp27 + tmp28 + tmp29 + tmp30 +
                            tmp19 + tmp20 + tmp22 + tmp23 + tmp11 + tmp13 + tmp15 + tmp16 + tmp17 + tmp18 + tmp31 + tmp33 + tmp35 +
                            tmp21 + tmp32 + tmp34 + tmp10 + tmp12 + tmp36;

                // Only the outer ends are trimmed; each field was already trimmed, and fields are
                // joined with no delimiter.
                plainText = plainText.Trim();

                AdvrxPlainText = plainText;
                // Defaults so the out values are assigned before either branch overwrites them.
                AdvrxDigestValue = "";
                SelfSignedX509Data = "";
                SelfSignedSignatureValue = "";
                //END OF PLAIN TEXT



                bool retVal = false;
                if (IsSI)
                {
                    retVal = false;
                    // SelfSignatureData returns null when signing fails, which selects the "No
                    // valid certificate was found" branch for all three outputs.
                    byte[] SelfSignedValue = SelfSignatureData(AdvrxPlainText, certSubject, out AdvrxDigestValue, out  SelfSignedX509Data);
                    if (SelfSignedValue != null)
                    {
                        // The raw signature bytes are returned base64-encoded, while the unencoded
                        // bytes go straight to verification.
                        SelfSignedSignatureValue = System.Convert.ToBase64String(SelfSignedValue);
                        if (VerifySelfSignatureData(AdvrxPlainText, SelfSignedValue, certPath, CertPassword))
                        {
                            retVal = true;
                        }
                        else
                        {
                            retVal = false;
                        }
                    }
                    else
                    { AdvrxDigestValue = "No valid certificate was found"; SelfSignedX509Data = "No valid certificate was found"; SelfSignedSignatureValue = "No valid certificate was found"; retVal = false; }
                }
                else
                {
                    // AdvrxDigestValue receives the computed digest even when it does not match
                    // DigestValue.
                    retVal = Verify(DigestValue, SignatureValue, X509Data, plainText, out AdvrxDigestValue);
                }
                return retVal;
            }
            catch
            {
                // Blanking the outputs here keeps callers from seeing partial values when parsing
                // or date conversion fails.
                AdvrxPlainText = "";
                AdvrxDigestValue = "";
                SelfSignedX509Data = "";
                SelfSignedSignatureValue = "";
                return false;
            }
        }

        // Verifies the signature of a signed, base64-encoded hash.
        public static bool Verify(string msgDigestValue, string base64SignedData, string x509Data, string plainText, out string AdvrxDigestValue)
        {
            try
            {
                string SHA1Value = null;
                // The text is encoded as ASCII here, so any non-ASCII character becomes '?' before
                // hashing; the digest sender must hash the same bytes.
                byte[] plainTextBytes = System.Text.Encoding.ASCII.GetBytes(plainText);
                using (System.Security.Cryptography.SHA1CryptoServiceProvider sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider())
                {
                    byte[] SHA1HashValue = sha1.ComputeHash(plainTextBytes);
                    SHA1Value = System.Convert.ToBase64String(SHA1HashValue);
                }

                //RETURN THE HASH VALUE AS A BASE64 string.
                AdvrxDigestValue = SHA1Value;

                // The cheap digest comparison runs first; a mismatch returns false without parsing
                // the certificate. The comparison is an exact, case-sensitive base64 string match.
                if (SHA1Value != msgDigestValue)
                {
                    return false;
                }
                // Extract the Public Key from X.509 Data value.
                byte[] certBytes = System.Convert.FromBase64String(x509Data);


                // x509Data must be the base64 of a DER or similar certificate encoding; bad base64
                // or a non-certificate throws into the catch.
                System.Security.Cryptography.X509Certificates.X509Certificate2 cert = new System.Security.Cryptography.X509Certificates.X509Certificate2(certBytes);
                // The cast assumes an RSA public key; any other key type throws and the method
                // returns false.
                System.Security.Cryptography.RSACryptoServiceProvider rsaKey = (System.Security.Cryptography.RSACryptoServiceProvider)cert.PublicKey.Key;

                // Verify that the base64 encoded hash has been signed by the correct public key.
                using (System.Security.Cryptography.SHA1CryptoServiceProvider sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider())
                {
                    // The hash is recomputed from the same ASCII bytes, so it equals SHA1HashValue
                    // above.
                    byte[] hashValue = sha1.ComputeHash(plainTextBytes);
                    byte[] signedHashValue = System.Convert.FromBase64String(base64SignedData);
                    // VerifyHash checks a PKCS#1 v1.5 signature over the SHA-1 hash using the
                    // certificate's public key.
                    return rsaKey.VerifyHash(hashValue, System.Security.Cryptography.CryptoConfig.MapNameToOID("SHA1"), signedHashValue);
                }
            }
            catch
            {
                // The digest is cleared on any exception, including failures after it was
                // computed.
                AdvrxDigestValue = "";
                return false;
            }
        }

        /// <summary>
        /// Reads a public property by exact name through reflection and returns its string form, or
        /// "" when the property is missing or its value is null. Every named branch returns the
        /// same expression as the final else.
        /// </summary>
        public static string GetPropertyValue(object MyCls, string PropertyName)
        {
            System.Reflection.PropertyInfo pInfo = MyCls.GetType().GetProperty(PropertyName);
            if (pInfo == null)
                return "";
            else if ((PropertyName.ToLower().Trim() == "DrugItemDescription".Trim().ToLower()))
            {
                return (pInfo.GetValue(MyCls, null) == null ? "" : pInfo.GetValue(MyCls, null).ToString());
            }
            else if ((PropertyName.ToLower().Trim() == "DrugLongNameItemDescription".Trim().ToLower()))
            {
                return (pInfo.GetValue(MyCls, null) == null ? "" : pInfo.GetValue(MyCls, null).ToString());
            }
            else if ((PropertyName.ToLower().Trim() == "StrengthItemDescription".Trim().ToLower()))
            {
                return (pInfo.GetValue(MyCls, null) == null ? "" : pInfo.GetValue(MyCls, null).ToString());
            }
            else if ((PropertyName.ToLower().Trim() == "Dosage".Trim().ToLower()))
            {
                return (pInfo.GetValue(MyCls, null) == null ? "" : pInfo.GetValue(MyCls, null).ToString());
            }
            else if ((PropertyName.ToLower().Trim() == "AdditionalDosage".Trim().ToLower()))
            {
                return (pInfo.GetValue(MyCls, null) == null ? "" : pInfo.GetValue(MyCls, null).ToString());
            }
            else
                return (pInfo.GetValue(MyCls, null) == null ? "" : pInfo.GetValue(MyCls, null).ToString());
        }

        /// <summary>
        /// Signs plainText with the first certificate in the current user's personal store that has
        /// a private key and whose subject contains certSubject, case-insensitively, or a fixed
        /// default substring when certSubject is null or empty. Returns the signature bytes, or
        /// null on any failure.
        /// </summary>
        private static byte[] SelfSignatureData(string plainText, string certSubject, out string AdvrxDigestValue, out string SelfSignedX509Data)
        {
            try
            {

                SelfSignedX509Data = "";
                AdvrxDigestValue = "";
                // The store is opened read-only; only certificate enumeration and key access are
                // needed.
                System.Security.Cryptography.X509Certificates.X509Store store = new System.Security.Cryptography.X509Certificates.X509Store(System.Security.Cryptography.X509Certificates.StoreName.My, System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser);
                store.Open(System.Security.Cryptography.X509Certificates.OpenFlags.ReadOnly);

                System.Security.Cryptography.RSACryptoServiceProvider key = null;
                foreach (System.Security.Cryptography.X509Certificates.X509Certificate2 item in store.Certificates)
                {

                    // The first match in store enumeration order is used, so two matching
                    // certificates make the choice depend on that order.
                    if (item.HasPrivateKey && item.Subject.ToLower().Contains(string.IsNullOrEmpty(certSubject) ? "healthlink" : certSubject.ToLower()))
                    {
                        key = (System.Security.Cryptography.RSACryptoServiceProvider)item.PrivateKey;
                        break;
                    }
                }
                // When no certificate matches, key stays null; the key calls below then throw, and
                // the catch returns null with both outputs emptied.
                if (key == null)
                {
                    AdvrxDigestValue = "No valid certificate was found";
                    SelfSignedX509Data = "No valid certificate was found";
                }
                System.Security.Cryptography.SHA1Managed SHhash = new System.Security.Cryptography.SHA1Managed();
                // UnicodeEncoding gives UTF-16 little-endian bytes, unlike the ASCII bytes hashed
                // in Verify, so the same text yields a different digest on this path.
                System.Text.UnicodeEncoding ByteConverter = new System.Text.UnicodeEncoding();
                byte[] dataToSign = ByteConverter.GetBytes(plainText);

                byte[] hashBytes = SHhash.ComputeHash(dataToSign);
                AdvrxDigestValue = System.Convert.ToBase64String(hashBytes);
                // The exported value is the public half of the key as a CSP blob, not an X.509
                // certificate.
                SelfSignedX509Data = System.Convert.ToBase64String(key.ExportCspBlob(false));
                // The signature covers the SHA-1 hash with the SHA-1 OID, the same scheme
                // VerifySelfSignatureData checks.
                return key.SignHash(hashBytes, System.Security.Cryptography.CryptoConfig.MapNameToOID("SHA1"));
            }
            catch
            {
                AdvrxDigestValue = "";
                SelfSignedX509Data = "";
                return null;
            }
        }

        /// <summary>
        /// Checks a signature made by SelfSignatureData using the public key of a
        /// password-protected certificate file; returns false on a mismatch or any error.
        /// </summary>
        private static bool VerifySelfSignatureData(string plainText, byte[] SelfSignatureData, string certPath, string CertPassword)
        {
            try
            {

                // Loading fails on a wrong path or password, which the catch turns into false.
                System.Security.Cryptography.X509Certificates.X509Certificate2 cert = new System.Security.Cryptography.X509Certificates.X509Certificate2(certPath,CertPassword);
                System.Security.Cryptography.RSACryptoServiceProvider key = (System.Security.Cryptography.RSACryptoServiceProvider)cert.PublicKey.Key;

                System.Security.Cryptography.SHA1Managed SHhash = new System.Security.Cryptography.SHA1Managed();
                System.Text.UnicodeEncoding ByteConverter = new System.Text.UnicodeEncoding();
                // The bytes must be UTF-16 like the signer's, or the hashes differ and
                // verification fails.
                byte[] dataToSign = ByteConverter.GetBytes(plainText);

                byte[] hashBytes = SHhash.ComputeHash(dataToSign);
                // Passes only if the file's certificate holds the public half of the key picked
                // from the store during signing.
                return key.VerifyHash(hashBytes, System.Security.Cryptography.CryptoConfig.MapNameToOID("SHA1"), SelfSignatureData);
            }
            catch
            {
                return false;
            }
        }
    }
}
