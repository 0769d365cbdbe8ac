using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Security.Cryptography;
using System.Xml;
using System.Data.SqlClient;
using System.Text;
using System.IO;
using General = GARLADOR.ClaimProcess.General;

namespace GARLADOR.SurescriptXML
{
    /// <summary>
    /// Holds no per-message state besides CurrentDate, so one instance can read many messages in
    /// turn; the tables it fills belong to the caller, who passes them by ref and keeps them
    /// between calls.
    /// </summary>
    public class ReadXMLMessage
    {
        #region NCPDPSCRIPT MSG TYPES ENUM

        /// <summary>
        /// Values are given explicitly, so reordering the members does not change the integers they
        /// convert to.
        /// </summary>
        public enum TransactionType
        {
            Messaging=0,
            Directory=1
        }

        /// <summary>
        /// Each member has an explicit integer, so inserting or reordering members keeps existing
        /// numeric values stable; a new member needs its own unused number.
        /// </summary>
        public enum MessageType
        {
            RxRenewalRequest=0,
            CancelRxResponse=1,
            RxChangeRequest=2,
            RxFill=3,
            NewRx=4,
            RxRenewalResponse=5,
            CancelRx=6,
            RxChangeResponse=7,
            RxFillIndicatorChange=8,
            ErrorMsg=9,
            Status=10,
            Verify=11,
            Rxfill_MedTablet=12
        }

        //Response Enumerator
        public enum ResponseType
        {
            None=0,
            Approved=1,
            ApprovedWithChanges=2,
            Denied=3,
            DeniedNewPrescriptionToFollow=4
        }

        /// <summary>
        /// No explicit values are given, so the members take 0, 1 and 2 in declaration order, and
        /// reordering them changes their integers.
        /// </summary>
        public enum MedicationType
        {
            Dispensed,
            Requested,
            Prescribed
        }
        #endregion

        /// <summary>
        /// Stays DateTime.MinValue until GenerateUniqueStringId stores the result of gen.ServerDate
        /// here. ReadNode_Medication copies it into a local before reading WrittenDate,
        /// LastFillDate, EffectiveDate and OtherMedicationDate, so when such a node has no Date or
        /// DateTime child, the column shows this value's date. On an instance that never generated
        /// an id, that is year 0001.
        /// </summary>
        DateTime CurrentDate;
        /// <summary>
        /// Used only by FormatDate and FormatTime, which call its AddStringToLeft for each date or
        /// time part.
        /// </summary>
        private General _General { get; set; }
        /// <summary>
        /// Used by GenerateUniqueStringId for the server clock and by GetStrengthDescription for
        /// its fallback database lookup.
        /// </summary>
        private ClsGeneral gen { get; set; }

        /// <summary>
        /// Formats the value with the pattern yyyy-MM-ddTHH:mm:ss.fZ: four-digit year, two-digit
        /// month and day, a literal T, 24-hour time, one fractional-second digit, then Z. Z is not
        /// a .NET format specifier, so it is copied as plain text. The DateTime is not converted to
        /// UTC first, so a local time comes out with its local clock reading followed by Z.
        /// </summary>
        public static string FormatDateTimeToUTC(DateTime Date)
        {
            if (Date.ToString() == "") return "";
            else return Date.ToString("yyyy-MM-ddTHH:mm:ss.fZ");
        }

        /// <summary>
        /// Parses text that must match yyyy-MM-ddTHH:mm:ss.fZ exactly, with exactly one fractional
        /// digit, and returns only the date part as MM/dd/yyyy. AssumeUniversal with
        /// AdjustToUniversal keeps the parsed value in UTC, so near midnight the day is not shifted
        /// to local time. Text in any other shape throws FormatException, and a null argument
        /// throws NullReferenceException on the ToString call before parsing.
        /// </summary>
        public static string FormatUTCToDateTime(string Date)
        {
            if (Date.ToString() == "") return "";
            else return DateTime.ParseExact(Date, "yyyy-MM-ddTHH:mm:ss.fZ", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal).ToString("MM/dd/yyyy");
        }

        /// <summary>
        /// Builds date text with no separators: year, month and day are each turned into plain
        /// integer text and passed through _General.AddStringToLeft with widths 4, 2 and 2 and the
        /// fill string "0", then joined in that order. Whatever that helper returns for each part
        /// decides the final length.
        /// </summary>
        public string FormatDate(DateTime Date)
        {
            return _General.AddStringToLeft(Date.Year.ToString(), 4, "0") + _General.AddStringToLeft(Date.Month.ToString(), 2, "0") + _General.AddStringToLeft(Date.Day.ToString(), 2, "0");
        }

        /// <summary>
        /// Same scheme as FormatDate for the clock: hour (0 to 23), minute and second each go
        /// through _General.AddStringToLeft with width 2 and fill "0", and are concatenated with no
        /// colons.
        /// </summary>
        public string FormatTime(DateTime Date)
        {
            return _General.AddStringToLeft(Date.Hour.ToString(), 2, "0") + _General.AddStringToLeft(Date.Minute.ToString(), 2, "0") + _General.AddStringToLeft(Date.Second.ToString(), 2, "0");
        }
        
        /// <summary>
        /// Reads the first eight bytes of a fresh GUID as an Int64 in the machine's byte order. The
        /// result can be negative and is only probably unique: two GUIDs that share those eight
        /// bytes give the same number.
        /// </summary>
        public long GenerateUniqueIntegerID()
        {
            byte[] uid = Guid.NewGuid().ToByteArray();
            long l = BitConverter.ToInt64(uid, 0);
            return l;
        }

        /// <summary>
        /// CurrentDate is set before the try block, so it is updated even when the id cannot be
        /// built, and an exception from gen.ServerDate is not caught here and reaches the caller.
        /// </summary>
        public string GenerateUniqueStringId()
        {
            CurrentDate=gen.ServerDate();
 
            try
            {
                long num = 1;
                // Multiplies (byte + 1) over all sixteen GUID bytes. Each factor is between 1 and
                // 256, so the product is never zero. It runs in the default unchecked context, so
                // overflow wraps silently instead of throwing. For example, leading bytes 1 and 2
                // make num 2 × 3 = 6 before the later bytes.
                foreach (Byte b in Guid.NewGuid().ToByteArray())
                {
                    num *= ((int)b + 1);
                }
                // Subtracts the server time's tick count and prints the 64-bit result in lowercase
                // hex. A negative long prints as its two's-complement form, sixteen hex digits, so
                // the id length varies between one and sixteen characters.
                return string.Format("{0:x}", num - CurrentDate.Ticks);
            }
            catch
            {

                // Returns null instead of an id when building the string throws, so callers that
                // use the result as a key need to handle null.
                return null;
            }
        }

        /// <summary>
        /// Encodes the text as UTF-8 and then as Base64, so non-ASCII characters survive a round
        /// trip through DecodeFrom64. A null argument throws.
        /// </summary>
        public string EncodeTo64(string toEncode)
        {
            byte[] toEncodeAsBytes
                  = System.Text.Encoding.UTF8.GetBytes(toEncode.ToCharArray());
            string returnValue
                  = System.Convert.ToBase64String(toEncodeAsBytes);
            return returnValue;
        }

        /// <summary>
        /// Reverses EncodeTo64. Text that is not valid Base64 throws FormatException, and bytes
        /// that are not valid UTF-8 come back as replacement characters instead of throwing.
        /// </summary>
        public string DecodeFrom64(string encodedData)
        {
            byte[] encodedDataAsBytes
                = System.Convert.FromBase64String(encodedData);
            string returnValue =
               System.Text.Encoding.UTF8.GetString(encodedDataAsBytes);
            return returnValue;
        }
        
        /// <summary>
        /// Returns the trimmed value, or exactly four spaces when the value is empty or only
        /// whitespace, so a fixed-width field is never empty. A null argument throws on Trim.
        /// </summary>
        public string CheckField(string field)
        {
            if (field.Trim() != "")
            {
                return field.Trim();
            }
            else return "    ";
        }

        /// <summary>
        /// Removes line breaks and a fixed set of punctuation, then trims the ends. Inner spaces
        /// and characters outside the set, such as # ? _ and letters with accents, are kept. For
        /// example O'Neil, Jr. becomes ONeil Jr. A null argument throws.
        /// </summary>
        public static string RemoveSpecialCharac(string Name)
        {
            Name = Name.Replace("\r\n", "").Replace("\r", "").Replace("\n", "");
            Name = Name.Replace("*", "").Replace("(", "").Replace(")", "").Replace(",", "").Replace("%", "").Replace("`", "");
            Name = Name.Replace("~", "").Replace("^", "").Replace("&", "").Replace("$", "").Replace("!", "").Replace("-", "").Replace("@", "");
            Name = Name.Replace("$", "").Replace("!", "").Replace("'", "").Replace("\"", "").Replace(";", "").Replace(":", "").Replace("<", "");
            Name = Name.Replace(">", "").Replace(".", "").Replace("/", "").Replace("\\", "").Replace("{", "").Replace("}", "").Replace("[", "");
            Name = Name.Replace("]", "").Replace("|", "").Replace("=", "").Replace("+", "");
            return Name.Trim();

        }

        /// <summary>
        /// Looks up the first row of dtMaster whose recordid equals State and returns that row's
        /// colname value, trimmed. An empty State or no match gives "". A colname not in the table
        /// throws ArgumentException.
        /// </summary>
        private string getMasterCode(DataTable dtMaster, string State, string colname)
        {
            if (State == "") return "";
            // Single quotes are doubled because DataTable.Select takes a filter expression in
            // which a lone quote would end the string literal; a value such as O'X becomes O''X
            // inside the filter.
            DataRow[] dr = dtMaster.Select("recordid='" + State.Replace("'", "''") + "'");
            if (dr.Length > 0)
            {
                return dr[0][colname].ToString().Trim();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Maps free-text strength units to a code by case-insensitive substring tests, and the
        /// first test that matches wins, so order matters. MG/ML contains "mg" and returns the
        /// milligram code before the "ml" test is reached. Milliliter has no "ml" substring, so it
        /// reaches its own "milliliter" test. Kilogram is tested before gram, so kilogram never
        /// falls into the gram branch. Empty input returns C38046 without a database call.
        /// </summary>
        public string GetStrengthDescription(string Qualifier)
        {
            if (Qualifier == "") return "C38046";
            else if (Qualifier.ToLower().Contains("mg")) return "C28253";
            else if (Qualifier.ToLower().Contains("milligram")) return "C28253";
            else if (Qualifier.ToLower().Contains("ml")) return "C28254";
            else if (Qualifier.ToLower().Contains("milliliter")) return "C28254";
            else if (Qualifier.ToLower().Contains("unit")) return "C44278";
            else if (Qualifier.ToLower().Contains("microgram")) return "C48152";
            else if (Qualifier.ToLower().Contains("kilogram") || Qualifier.ToLower().Contains("kg")) return "C28252";
            else if (Qualifier.ToLower().Contains("gm") || Qualifier.ToLower().Contains("gram")) return "C48155";
            else if (Qualifier.ToLower().Contains("liter") || Qualifier.ToLower().Contains("lt")) return "C48505";
            else if (Qualifier.ToLower().Contains("capsule") || Qualifier.ToLower().Contains("capsule")) return "C25158";
            else
            {
                // Fallback for units no test recognised: finds SS_UnitsOfMeasure rows whose
                // Definition contains the text (SQL LIKE with % on both sides, quotes doubled) and
                // returns the first row's TransactionCode. With several matches, which row comes
                // first depends on the database, since there is no ORDER BY. No match returns
                // C38046.
                DataTable dt = gen.ReturnDataTable("select TransactionCode,Definition from SS_UnitsOfMeasure where Definition like '%" + Qualifier.Replace("'", "''") + "%' ");
                if (dt.Rows.Count > 0)
                {
                    return dt.Rows[0]["TransactionCode"].ToString().Trim();
                }
                else return "C38046";
            }
        }
        
        /// <summary>
        /// Signs the ASCII bytes of the message with a brand-new 2048-bit RSA key on every call, so
        /// each call returns a different public key and a signature only that key can check. The
        /// three ref outputs (public key XML, Base64 signature, Base64 SHA-1 hash) are set before
        /// verification runs, so they hold values even when false is returned. Characters outside
        /// ASCII become '?' before hashing, so the signed bytes can differ from the UTF-8 form of
        /// the same text.
        /// </summary>
        private bool DigitallySignMessage(string strPlainMessage, ref string strSignedMessage, ref string strPublicKey, ref string strHashValue)
        {
            try
            {
                ASCIIEncoding myencoder = new ASCIIEncoding();          //To encode the string into bytes (encoding)
                CspParameters cspp = new CspParameters();               //To generate a public/private key pair. CSP - Cryptographic Service Provider.
                // UseMachineKeyStore puts the key container in the machine store instead of the
                // current user's profile, so signing also works under accounts without a loaded
                // user profile.
                cspp.Flags = CspProviderFlags.UseMachineKeyStore;
                RSACryptoServiceProvider rsaServiceProvider = new RSACryptoServiceProvider(2048, cspp);
                strPublicKey = rsaServiceProvider.ToXmlString(false);           //Only the public key.

                // Re-imports the full key pair the provider already holds; the key material is
                // unchanged and signing below uses the same pair whose public half was exported
                // above.
                rsaServiceProvider.FromXmlString(rsaServiceProvider.ToXmlString(true));         //To provide both public and private keys.
                // This hash is computed separately from SignData, which hashes the bytes again
                // itself. strHashValue is therefore the SHA-1 digest of the ASCII text, not
                // something extracted from the signature.
                byte[] SigInByte = new SHA1CryptoServiceProvider().ComputeHash(myencoder.GetBytes(strPlainMessage));  //string to byte

                byte[] SigInEncryptByte = rsaServiceProvider.SignData((myencoder.GetBytes(strPlainMessage)), new SHA1CryptoServiceProvider()); //signing with SHA1 Algorithm

                strSignedMessage = Convert.ToBase64String(SigInEncryptByte);            //byte to base64string

                strHashValue = Convert.ToBase64String(SigInByte);                      //byte to base64string

                // Turning persistence off before Clear lets the machine-store container created
                // for this throwaway key be removed instead of kept after the call.
                rsaServiceProvider.PersistKeyInCsp = false;     //disable persistence of the RSA parameters.
                rsaServiceProvider.Clear();                     //Releases all the resources used by the RSACryptoServiceProvider class

                rsaServiceProvider = null;                      //reinitiate to null.

                // Verify the data
                return VerifySignedMessage(strPlainMessage, strSignedMessage, strPublicKey);   //call verify

            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Imports only the public key XML produced by DigitallySignMessage and checks the Base64
        /// signature against the ASCII bytes of the text, with SHA-1. A well-formed but wrong
        /// signature returns false; malformed Base64 or key XML throws and is rethrown.
        /// </summary>
        private static bool VerifySignedMessage(string originalMessage, string signedMessage, string publicKey)
        {
            try
            {
                // The 2048 size is replaced by whatever key FromXmlString loads, so the key's real
                // size comes from the XML, not from this constructor argument.
                RSACryptoServiceProvider rsaServiceProvider = new RSACryptoServiceProvider(2048);
                rsaServiceProvider.FromXmlString(publicKey);            //from a public key.
                return rsaServiceProvider.VerifyData((new ASCIIEncoding()).GetBytes(originalMessage), new SHA1CryptoServiceProvider(), Convert.FromBase64String(signedMessage));
                //The third parameter must be a byte[] Type.

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Only &amp;amp;, &amp;lt; and &amp;gt; are turned back into characters; &amp;quot;,
        /// &amp;apos; and numeric references such as &amp;#38; pass through unchanged. Callers here
        /// pass XmlNode.InnerText, which has already resolved entities once, so this is a second
        /// pass: source text &amp;amp;amp;lt; reaches it as &amp;amp;lt; and leaves as &lt;. A null
        /// argument throws.
        /// </summary>
        public static string RemoveXMLEscapeChars(string strXMLString)
        {
            //This Function Removes & lt;  &gt; Escape characters from the XML message
            string strReturn;
            try
            {
                strReturn = strXMLString;

                // "&amp;" is replaced first. As a result, "&amp;lt;" becomes "&lt;" and then "<",
                // because each replacement runs over the output of the one before it.
                strXMLString = strXMLString.Replace("&amp;", "&");
                // Runs after the &amp; replacement, so it also catches &lt; sequences that the
                // first replacement just created.
                strXMLString = strXMLString.Replace("&lt;", "<");
                strXMLString = strXMLString.Replace("&gt;", ">");

                strReturn = strXMLString;
                return strReturn;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Looks up a reference qualifier by description, ignoring case and surrounding spaces, so
        /// " npi" returns HPI. A description not listed returns an empty string, not an exception;
        /// a null argument throws on ToUpper.
        /// </summary>
        public static string GetRefQualifier(string strRefDescription)
        {
            try
            {
                string strQualifier = "";
                switch (strRefDescription.ToUpper().Trim())
                {
                    case "UPIN":
                        strQualifier = "1G";
                        break;
                    case "NCPDPID":
                        strQualifier = "D3";
                        break;
                    case "INDIVIDUALPOLICYNUMBER":
                        strQualifier = "IP";
                        break;
                    case "DENTISTLICENSENUMBER":
                        strQualifier = "1E";
                        break;
                    case "HIN":
                        strQualifier = "HI";
                        break;
                    case "STATELICENSENUMBER":
                        strQualifier = "0B";
                        break;
                    case "MEDICARENUMBER":
                        strQualifier = "1C";
                        break;
                    case "DEANUMBER":
                        strQualifier = "DH";
                        break;
                    case "MUTUALLYDEFINED":
                        strQualifier = "ZZ";
                        break;
                    case "NPI":
                        strQualifier = "HPI";
                        break;
                    case "SECONDARYCOVERAGE":
                        strQualifier = "NC";
                        break;
                    case "MEDICAIDNUMBER":
                        strQualifier = "1D";
                        break;
                    case "FACILITYIDNUMBER":
                        strQualifier = "1J";
                        break;
                    case "FILEID":
                        strQualifier = "94";
                        break;
                    case "PAYERID":
                        strQualifier = "2U";
                        break;
                    case "PPONUMBER":
                        strQualifier = "1M";
                        break;
                    case "MEDICALRECORDIDENTIFICATIONNUMBEREHR":
                        strQualifier = "EA";
                        break;
                    case "PROCESSORIDENTIFICATIONNUMBER":
                        strQualifier = "ADI";
                        break;
                    case "PATIENTACCOUNTNUMBER":
                        strQualifier = "EJ";
                        break;
                    case "PROMOTIONNUMBER":
                        strQualifier = "PD";
                        break;
                    case "BINLOCATIONNUMBER":
                        strQualifier = "BO";
                        break;
                    case "NAICCODE":
                        strQualifier = "NF";
                        break;
                    case "COMMERCIAL":
                        strQualifier = "C1";
                        break;
                    case "PRIORAUTHORIZATION":
                        strQualifier = "G1";
                        break;
                    case "SOCIALSECURITY":
                        strQualifier = "SY";
                        break;

                }// end switch
                // An empty result means the description was not recognised, so callers that put it
                // straight into a message need to treat "" as not found.
                return strQualifier;
            }
            catch (Exception ex)
            {
                throw ex;

            }

        }

        //Read Data from Address Node
        private void ReadSubNode_Address(XmlNode addressNode, ref string strAddress1, ref string strAddress2, ref string strCity, ref string strState, ref string strZipCode)
        {
            try
            {

                // All five outputs are reset first, so a caller's earlier values never carry over,
                // even when the node has no children.
                strAddress1 = "";
                strAddress2 = "";
                strCity = "";
                strState = "";
                strZipCode = "";

                if (addressNode.HasChildNodes == true)
                {
                    // Only direct children are examined. If an element repeats, the last one wins,
                    // and an element with nested markup gives the joined text of all its
                    // descendants.
                    foreach (XmlNode addressSubNode in addressNode.ChildNodes)
                    {
                        string i = addressSubNode.Name.ToUpper().Trim();

                        // Both sides are uppercased, so AddressLine1, addressline1 and
                        // ADDRESSLINE1 all match. Trim on a literal has no effect but keeps the
                        // comparisons uniform.
                        if (i == "AddressLine1".ToUpper().Trim())
                        {
                            strAddress1 = RemoveXMLEscapeChars(addressSubNode.InnerText.Trim());
                        }
                        else if (i == "AddressLine2".ToUpper().Trim())
                        {
                            strAddress2 = RemoveXMLEscapeChars(addressSubNode.InnerText.Trim());
                        }
                        else if (i == "City".ToUpper().Trim())
                        {
                            strCity = RemoveXMLEscapeChars(addressSubNode.InnerText.Trim());
                        }
                        else if (i == "StateProvince".ToUpper().Trim())
                        {
                            strState = RemoveXMLEscapeChars(addressSubNode.InnerText.Trim());
                        }
                        else if (i == "PostalCode".ToUpper().Trim())
                        {
                            strZipCode = RemoveXMLEscapeChars(addressSubNode.InnerText.Trim());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //Read Data from Communication Node
        private void ReadSubNode_Communication(XmlNode commNode, ref string strNumber, ref string strQualifier)
        {
            try
            {
                // The outputs are reset only when the node has children; for an empty
                // CommunicationNumbers element the caller's values stay as they were (callers here
                // pass "").
                if (commNode.HasChildNodes == true)
                {

                    strNumber = "";
                   strQualifier = "";
                    foreach (XmlNode commSubNode in commNode.ChildNodes)
                    {

                        string i = commSubNode.Name.ToUpper().Trim();

                        // Email addresses are plain text, not wrapped in a Number child, so they
                        // are read directly and tagged with the fixed qualifier "Email". Each
                        // entry, email or otherwise, ends with a pipe, which keeps numbers and
                        // qualifiers aligned by position.
                        if (i == "ElectronicMail".ToUpper().Trim() || i == "Email".ToUpper().Trim())
                        {
                            strNumber = strNumber + (RemoveXMLEscapeChars(commSubNode.InnerText.Trim())+"|");
                            strQualifier = strQualifier + ("Email" + "|");
                        }
                        else if (commSubNode.HasChildNodes == true)
                        {
                            foreach (XmlNode addSubsNode in commSubNode.ChildNodes)
                            {
                                string j = addSubsNode.Name.ToUpper().Trim();

                                string subJ = "";
                                
                                if (j == "NUMBER")
                                {
                                    subJ = RemoveXMLEscapeChars(commSubNode.Name.Trim());
                                    strNumber = strNumber + RemoveXMLEscapeChars(addSubsNode.InnerText.Trim())+"|";
                                    strQualifier = strQualifier + subJ + "|";
                                    // Stops after the first Number child, so siblings of Number
                                    // inside the same phone element, such as an extension, are not
                                    // read.
                                    break;
                                }
                               
                            }
                        }

                    }
                    try 
                    {
                        if (strNumber.LastIndexOf(',') == strNumber.Length - 1)
                            strNumber = strNumber.Substring(0, strNumber.LastIndexOf(','));
                        if (strQualifier.LastIndexOf(',') == strQualifier.Length - 1)
                            strQualifier = strQualifier.Substring(0, strQualifier.LastIndexOf(','));
                    }
                    catch { }
                }

            }
            catch (Exception ex)
            {
                throw ex;

            }

        }

        //Read Date and Time of the Message
        private void ReadSubNode_Date(XmlNode dateNode, ref DateTime dtDate)
        {

            try
            {
                // For each direct child named Date or DateTime, the text is parsed with
                // Convert.ToDateTime under the current culture, and the last one read wins. Text
                // ending in Z is converted to local time by that parse. No matching child leaves
                // dtDate unchanged, so the caller's starting value shows through:
                // DateTime.MinValue in most readers, CurrentDate for medication dates. Unparsable
                // text throws FormatException, which rises to the public Read... method.
                if (dateNode.HasChildNodes == true)
                {
                    foreach (XmlNode dateSubNode in dateNode.ChildNodes)
                    {
                        string i = dateSubNode.Name.ToUpper().Trim();
                        if (i == "Date".ToUpper().Trim() || i == "DATETIME")
                        {
                            dtDate = Convert.ToDateTime(dateSubNode.InnerText.Trim());

                        }

                    }
                }
            }

            catch (Exception ex)
            {
                throw ex;


            }


        }

        /// <summary>
        /// Reads the date and its qualifier from direct children. Either output is left unchanged
        /// when its child is missing, so ReadNode_Medication's defaults (CurrentDate and "")
        /// remain. The qualifier is taken without escape handling, and the date is parsed with the
        /// current culture, so bad text throws FormatException.
        /// </summary>
        private void ReadSubNode_OtherMedicationDate(XmlNode dateNode, ref DateTime dtDate, ref string Qualifier)
        {

            try
            {
                if (dateNode.HasChildNodes == true)
                {
                   
                    foreach (XmlNode dateSubNode in dateNode.ChildNodes)
                    {
                        string i = dateSubNode.Name.ToUpper().Trim();

                        if (i == "OtherMedicationDate".ToUpper().Trim())
                        {
                            dtDate = Convert.ToDateTime(dateSubNode.InnerText.Trim());
                        }
                        else if (i == "OtherMedicationDateQualifier".ToUpper().Trim())
                        {
                            Qualifier = dateSubNode.InnerText.Trim();
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        //Read Data from Identification Node.
        private void ReadSubNode_Identification(XmlNode idNode, ref string strNumber, ref string strQualifier)
        {

            try
            {

                // Unlike the other sub-node readers, every direct child is taken whatever its
                // name. The qualifier is the uppercased element name and the number is its text,
                // both pipe-terminated. For example, children NPI = 1 and DEANumber = 2 give
                // qualifiers "NPI|DEANUMBER|" and numbers "1|2|". The uppercasing is why
                // ReadNode_Pharmacy lowercases both sides before comparing.
                strNumber = "";
                strQualifier = "";

                string strSubJ="";

                if (idNode.HasChildNodes == true)

                {
                    
                    foreach (XmlNode idSubNode in idNode.ChildNodes)
                    {
                        strSubJ = idSubNode.Name.ToUpper().Trim();

                        strQualifier = strQualifier + strSubJ + "|";
                        strNumber = strNumber + RemoveXMLEscapeChars(idSubNode.InnerText.Trim())+"|";
                    }
                    try
                    {
                        if (strNumber.LastIndexOf(',') == strNumber.Length - 1)
                            strNumber = strNumber.Substring(0, strNumber.LastIndexOf(','));
                        if (strQualifier.LastIndexOf(',') == strQualifier.Length - 1)
                            strQualifier = strQualifier.Substring(0, strQualifier.LastIndexOf(','));
                    }
                    catch { }
                }


            }

            catch (Exception ex)
            {
                throw ex;
            }

        }

        //Read Data from Product Node.
        private void ReadSubNode_Product(XmlNode idNode, ref string strCode, ref string strQualifier)
        {
            try
            {

                // Collects every Code and Qualifier child into pipe-joined strings, then strips
                // the final pipe, so two Code children A and B give "A|B".
                strCode = "";
                strQualifier = "";

                if (idNode.HasChildNodes == true)

                {
                    foreach (XmlNode idSubNode in idNode.ChildNodes)
                    {

                        string i = idSubNode.Name.ToUpper().Trim();
                        if (i == "Code".ToUpper().Trim())
                        {

                            strCode = strCode + RemoveXMLEscapeChars(idSubNode.InnerText.Trim()) + "|";

                        }
                        else if (i == "Qualifier".ToUpper().Trim())
                        {
                            strQualifier = strQualifier + RemoveXMLEscapeChars(idSubNode.InnerText.Trim()) + "|";
                        }
                        else
                        {
                            continue;
                        }
                    }
                    try
                    {
                        // When a string is empty, LastIndexOf returns -1, which equals Length - 1,
                        // so Substring(0, -1) throws ArgumentOutOfRangeException. The empty catch
                        // absorbs it and ends the trimming block at that point.
                        if (strCode.LastIndexOf('|') == strCode.Length - 1)
                            strCode = strCode.Substring(0, strCode.LastIndexOf('|'));
                        if (strQualifier.LastIndexOf('|') == strQualifier.Length - 1)
                            strQualifier = strQualifier.Substring(0, strQualifier.LastIndexOf('|'));
                    }
                    catch { }

                }



            }

            catch (Exception ex)
            {
                throw ex;
            }

        }

        //Read Data from Diagnosis Node.
        private void ReadSubNode_Diagnosis(XmlNode idNode, ref string strCode, ref string strQualifier, ref string strDescription)
        {
            try
            {

                // strDescription is not reset here, so descriptions are appended to whatever the
                // caller passed in; the one caller passes an empty string. Trailing pipes are
                // stripped the same way as in ReadSubNode_Product.
                strCode = "";
                strQualifier = "";

                if (idNode.HasChildNodes == true)

                {
                    foreach (XmlNode idSubNode in idNode.ChildNodes)
                    {

                        string i = idSubNode.Name.ToUpper().Trim();
                        if (i == "Code".ToUpper().Trim())
                        {

                            strCode = strCode + RemoveXMLEscapeChars(idSubNode.InnerText.Trim()) + "|";

                        }
                        else if (i == "Qualifier".ToUpper().Trim())
                        {
                            strQualifier = strQualifier + RemoveXMLEscapeChars(idSubNode.InnerText.Trim()) + "|";
                        }
                        else if (i == "Description".ToUpper().Trim())
                        {
                            strDescription = strDescription + RemoveXMLEscapeChars(idSubNode.InnerText.Trim()) + "|";
                        }
                        else
                        {
                            continue;
                        }
                    }
                    try
                    {
                        if (strCode.LastIndexOf('|') == strCode.Length - 1)
                            strCode = strCode.Substring(0, strCode.LastIndexOf('|'));
                        if (strQualifier.LastIndexOf('|') == strQualifier.Length - 1)
                            strQualifier = strQualifier.Substring(0, strQualifier.LastIndexOf('|'));
                        if (strDescription.LastIndexOf('|') == strDescription.Length - 1)
                            strDescription = strDescription.Substring(0, strDescription.LastIndexOf('|'));
                    }
                    catch { }

                }



            }

            catch (Exception ex)
            {
                throw ex;
            }

        }

        //Read Name from name node.
        private void ReadSubNode_Name(XmlNode nameNode, ref string strFirstName, ref string strLastName, ref string strMiddleName, ref string strSuffix)
        {
            try
            {
                // All four outputs are cleared before reading, so a missing MiddleName or Suffix
                // comes back as "" rather than a leftover value. A repeated element keeps its last
                // occurrence.
                strFirstName = "";
                strLastName = "";
                strSuffix = "";
                strMiddleName = "";
                if (nameNode.HasChildNodes == true)
                {
                    foreach (XmlNode nameSubNode in nameNode.ChildNodes)
                    {
                        string i = nameSubNode.Name.ToUpper().Trim();

                        if (i == "FirstName".ToUpper().Trim())
                        {
                            strFirstName = RemoveXMLEscapeChars(nameSubNode.InnerText.Trim());
                        }

                        else if (i == "LastName".ToUpper().Trim())
                        {
                            strLastName = RemoveXMLEscapeChars(nameSubNode.InnerText.Trim());

                        }
                        else if (i == "MiddleName".ToUpper().Trim())
                        {
                            strMiddleName = RemoveXMLEscapeChars(nameSubNode.InnerText.Trim());

                        }
                        else if (i == "Suffix".ToUpper().Trim())
                        {
                            strSuffix = RemoveXMLEscapeChars(nameSubNode.InnerText.Trim());
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                throw ex;



            }


        }

        //Read Verify Code sent from NCPDPSCRIPT to check is message sent successfully.
        public bool WasMessageSentSuccessfully(string strMsgFunc, string strResponse)

        {

            // Takes the raw response text and the name of the message that was sent, and returns
            // true only when that message kind is one of the four listed below and the response
            // Body carries a Status Code in the accepted set. Any other message name returns false
            // without looking at the body. Unparsable XML throws.
            try
            {
                // With no resolver, DTDs and external entities referenced by the response are not
                // fetched while loading.
                XmlDataDocument xmlDataDocumentRecieve = new XmlDataDocument();
                xmlDataDocumentRecieve.XmlResolver = null;

                bool result = false;

                try
                {
                    xmlDataDocumentRecieve.LoadXml(strResponse);
                }

                catch (Exception ex)
                {
                    throw ex;
                }

                // GetElementsByTagName matches the qualified name and searches the whole document,
                // so the first element named exactly Body is used. A prefixed name such as x:Body
                // would not match.
                XmlNodeList BodyOR = xmlDataDocumentRecieve.GetElementsByTagName("Body");

                if (BodyOR.Count > 0)

                {
                    XmlNode bodyNode;

                    bodyNode = BodyOR.Item(0);

                    string strMsgFuncUpper = strMsgFunc.ToUpper().Trim();

                    // The message name is compared without regard to case or surrounding spaces,
                    // so "rxfill " matches RxFill.
                    if (strMsgFuncUpper == "RxRenewalRequest".ToUpper() || strMsgFuncUpper == "RxFill".ToUpper() || strMsgFuncUpper == "RxChangeRequest".ToUpper() || strMsgFuncUpper == "CancelRxResponse".ToUpper())

                    {
                     
                        if (bodyNode.HasChildNodes == true)
                            {
                                foreach (XmlNode bodySubNode in bodyNode.ChildNodes)
                                {
                                    string bodySubNodeName = bodySubNode.Name.ToUpper().Trim();
                                    switch (bodySubNodeName)
                                    {
                                        case "STATUS":
                                            if (bodySubNode.HasChildNodes == true)
                                            {
                                                foreach (XmlNode statusSubNode in bodySubNode.ChildNodes)
                                                {
                                                    string statusSubNodeName = statusSubNode.Name.ToUpper().Trim();
                                                    switch (statusSubNodeName)
                                                    {
                                                        case "CODE":
                                                            // Either code sets result to true, and nothing sets
                                                            // it back, so one matching Code anywhere among the
                                                            // Status children is enough. The single | evaluates
                                                            // both comparisons, which only costs a second Trim.
                                                            if (statusSubNode.InnerText.Trim() == "000" | statusSubNode.InnerText.Trim() == "010")
                                                            {
                                                                result = true;
                                                            }
                                                            break;
                                                    }
                                                }
                                            }
                                            break;
                                    }
                                }
                            }
                    }
                }
                // False is also the answer when Body is missing, has no Status child, or Status
                // has no Code in the accepted set.
                return result;
            }

            catch (Exception ex)
            {
                throw ex;

            }
        }

        //Read Allergies from Allergies Node

        private void ReadSubNode_Allergy(XmlNode dateNode, ref string strText, ref string strCode, ref string strQualifier)
        {
            // Copies Text, Code and Qualifier from direct children, trimmed but without escape
            // handling. Outputs whose child is missing keep the caller's value, which is why
            // ReadNode_Allergy resets all three before each call.
            try
            {
                if (dateNode.HasChildNodes == true)
                {
                    foreach (XmlNode dateSubNode in dateNode.ChildNodes)
                    {
                        string i = dateSubNode.Name.ToUpper().Trim();

                        if (i == "Text".ToUpper().Trim())
                        {
                            strText = dateSubNode.InnerText.Trim();                            
                        }
                        else if (i == "Code".ToUpper().Trim())
                        {
                            strCode = dateSubNode.InnerText.Trim();
                        }
                        else if (i == "Qualifier".ToUpper().Trim())
                        {
                            strQualifier = dateSubNode.InnerText.Trim();
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        //Read VarifiedStatus or Status from Node
        private void ReadNode_Status(XmlNode statusNode, ref string strCode, ref string strDescription, ref string strFreeText)

        {

            try
            {

                // Reads Code, Description or DescriptionCode, and FreeText from direct children;
                // later elements overwrite earlier ones. Outputs with no matching child keep the
                // caller's value.
                if (statusNode.HasChildNodes == true)
                {
                    foreach (XmlNode statusSubNode in statusNode.ChildNodes)
                    {

                        string i = statusSubNode.Name.ToUpper().Trim();

                        if (i == "CODE")
                        {
                            strCode = RemoveXMLEscapeChars(statusSubNode.InnerText.Trim());
                        }
                        else if (i == "Description".ToUpper().Trim() || i == "DescriptionCode".ToUpper().Trim())
                        {
                            strDescription = RemoveXMLEscapeChars(statusSubNode.InnerText.Trim());
                        }

                        else if (i == "FreeText".ToUpper().Trim())
                        {
                            // FreeText is stored with a trailing pipe and replaces any earlier
                            // FreeText instead of adding to it, so only the last one survives, as
                            // "text|".
                            strFreeText = RemoveXMLEscapeChars(statusSubNode.InnerText.Trim()) + "|";
                        }

                        else if (i == "VERIFYSTATUS" && statusSubNode.HasChildNodes == true)
                        {
                            // A VerifyStatus child is read by the same method with the same refs,
                            // so codes found inside it overwrite any Code or Description read at
                            // the outer level before it.
                            ReadNode_Status(statusSubNode, ref strCode, ref strDescription, ref strFreeText);
                        }
                        else
                        {
                            continue;
                        }

                    }

                }

            }

            catch (Exception ex)
            {
                throw ex;

            }

        }

        //Read Child Nodes like:- Reference,Reasoncode, Note for Response message
        private void ReadChildNodes_Response(XmlNode responseNode, ref string ReasonCode, ref string ReferenceNumber, ref string Note)
        {
            try
            {
                // ReasonCode is not reset here and grows across calls: ReadNode_Response passes
                // the same variable for every choice element, so codes from each are joined.
                // ReferenceNumber and Note are plain overwrites, so the last value wins.
                if (responseNode.HasChildNodes == true)
                {
                    foreach (XmlNode responseSubNode in responseNode.ChildNodes)
                    {

                        string resSubName = responseSubNode.Name.ToUpper().Trim();

                        if (resSubName == "ReferenceNumber".ToUpper().Trim())
                        {

                            ReferenceNumber = RemoveXMLEscapeChars(responseSubNode.InnerText.Trim());

                        }
                        else if (resSubName == "Note".ToUpper().Trim() || resSubName == "FreeText".ToUpper().Trim() || resSubName == "DenialReason".ToUpper().Trim())
                        {
                            // Note, FreeText and DenialReason all land in the same output, so only
                            // the last of them in document order survives.
                            Note = RemoveXMLEscapeChars(responseSubNode.InnerText.Trim());
                        }
                        else if (resSubName == "ReasonCode".ToUpper().Trim())
                        {
                            // Several ReasonCode elements are joined with pipes without a leading
                            // pipe: AA then BB gives "AA|BB".
                            if (ReasonCode.Trim() == "")
                                ReasonCode = RemoveXMLEscapeChars(responseSubNode.InnerText.Trim());
                            else
                                ReasonCode = ReasonCode + "|" + RemoveXMLEscapeChars(responseSubNode.InnerText.Trim());
                        }
                        else
                        {
                            continue;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //Read data from Response node.
        private void ReadNode_Response(XmlNode responseNode, ref DataTable dtResponse)
        {

            try
            {
                
                   // An existing table with rows is reused, so each Response adds one more row. An
                   // empty table is replaced with a new four-column table, dropping any extra
                   // columns it had. A null table throws here on Rows and is rethrown.
                   if(dtResponse.Rows.Count>0)
                   {
                       
                   }
                   else
                       {
                           dtResponse = new DataTable();
                           dtResponse.Columns.Add("ResponseType", typeof(string));
                           dtResponse.Columns.Add("ReasonCode", typeof(string));
                           dtResponse.Columns.Add("ReferenceNumber", typeof(string));
                           dtResponse.Columns.Add("Note", typeof(string));
                       }
                // These locals are shared by every child of the Response node, so ReasonCode
                // values from more than one choice element accumulate in responseCode.
                string responseCode = "";
                string reason = "";
                string note = "";
                string strResponseType = "";
               
                if (responseNode.HasChildNodes == true)
                {
                    // One row is built per Response node. Each recognised choice element
                    // (ApprovedWithChanges, Approved, Denied, DeniedNewPrescriptionToFollow,
                    // Replace) writes all four columns, so if more than one appears, the last
                    // one's type, reference and note win.
                    DataRow dr = dtResponse.NewRow();
                    foreach (XmlNode responseSubNode in responseNode.ChildNodes)
                    {
                        string responseSubNodeName = responseSubNode.Name.ToUpper().Trim();
                       
                        // The type is cleared for every child, but columns are written only inside
                        // the branches, so an unrecognised child leaves the row as it was.
                        strResponseType = "";
                        if (responseSubNodeName == "ApprovedWithChanges".ToUpper().Trim())
                        {
                            // Each branch writes only when its element has children; an empty
                            // element such as <Approved/> writes nothing, yet the row is still
                            // inserted with null columns.
                            strResponseType = "C";
                            if (responseSubNode.HasChildNodes == true)
                            {
                                
                                ReadChildNodes_Response(responseSubNode, ref responseCode, ref reason, ref note);

                                AddMedDataInRow(dr, "ResponseType", strResponseType);
                                AddMedDataInRow(dr, "ReasonCode", responseCode);
                                AddMedDataInRow(dr, "ReferenceNumber", reason);
                                AddMedDataInRow(dr, "Note", note);
                            }
                        }
                        else if (responseSubNodeName == "Approved".ToUpper().Trim())
                        {
                            strResponseType = "A";
                            if (responseSubNode.HasChildNodes == true)
                            {
                                
                                ReadChildNodes_Response(responseSubNode, ref responseCode, ref reason, ref note);

                                AddMedDataInRow(dr, "ResponseType", strResponseType);
                                AddMedDataInRow(dr, "ReasonCode", responseCode);
                                AddMedDataInRow(dr, "ReferenceNumber", reason);
                                AddMedDataInRow(dr, "Note", note);
                            }
                        }

                        else if (responseSubNodeName == "Denied".ToUpper().Trim())
                        {
                            strResponseType = "D";
                            if (responseSubNode.HasChildNodes == true)
                            {
                                
                                ReadChildNodes_Response(responseSubNode, ref responseCode, ref reason, ref note);

                                AddMedDataInRow(dr, "ResponseType", strResponseType);
                                AddMedDataInRow(dr, "ReasonCode", responseCode);
                                AddMedDataInRow(dr, "ReferenceNumber", reason);
                                AddMedDataInRow(dr, "Note", note);
                            }
                        }

                        else if (responseSubNodeName == "DeniedNewPrescriptionToFollow".ToUpper().Trim())
                        {
                            strResponseType = "N";
                            if (responseSubNode.HasChildNodes == true)
                            {
                                
                                ReadChildNodes_Response(responseSubNode, ref responseCode, ref reason, ref note);

                                AddMedDataInRow(dr, "ResponseType", strResponseType);
                                AddMedDataInRow(dr, "ReasonCode", responseCode);
                                AddMedDataInRow(dr, "ReferenceNumber", reason);
                                AddMedDataInRow(dr, "Note", note);
                            }

                        }

                        else if (responseSubNodeName == "Replace".ToUpper().Trim())
                        {
                            // Replace is stored with the same type letter N as
                            // DeniedNewPrescriptionToFollow, so the two cannot be told apart from
                            // the ResponseType column alone.
                            strResponseType = "N";
                            if (responseSubNode.HasChildNodes == true)
                            {
                               
                                ReadChildNodes_Response(responseSubNode, ref responseCode, ref reason, ref note);

                                AddMedDataInRow(dr, "ResponseType", strResponseType);
                                AddMedDataInRow(dr, "ReasonCode", responseCode);
                                AddMedDataInRow(dr, "ReferenceNumber", reason);
                                AddMedDataInRow(dr, "Note", note);
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    // Inserting at position 0 puts the newest Response first, unlike the readers
                    // that use Rows.Add and keep document order.
                    dtResponse.Rows.InsertAt(dr, 0);
                    dtResponse.AcceptChanges();
                }

            }

            catch (Exception ex)
            {
                throw ex;

            }

        }

        //Read Data from DigitalSignature.
        private void ReadNode_DigitalSignature(XmlNode digitalsignatureNode, ref string strDigestValue, ref string strSignatureValue, ref string strX509Data, ref string DigitalSignatureIndicator)

        {

            try
            {
                // Copies the four signature fields from direct children as trimmed text, without
                // escape handling. X509Data's InnerText joins the text of all nested certificate
                // elements with no separators. Missing children leave the caller's "" untouched.
                if (digitalsignatureNode.HasChildNodes == true)
                {
                    foreach (XmlNode digitalsignatureSubNode in digitalsignatureNode.ChildNodes)
                    {

                        string i = digitalsignatureSubNode.Name.ToUpper().Trim();

                        if (i == "DigestValue".ToUpper().Trim())
                        {

                            strDigestValue = digitalsignatureSubNode.InnerText.Trim();

                        }
                        else if (i == "SignatureValue".ToUpper().Trim())
                        {

                            strSignatureValue = digitalsignatureSubNode.InnerText.Trim();

                        }
                        else if (i == "X509Data".ToUpper().Trim())
                        {

                            strX509Data = digitalsignatureSubNode.InnerText.Trim();

                        }
                        else if (i == "DigitalSignatureIndicator".ToUpper().Trim())
                        {
                            DigitalSignatureIndicator = digitalsignatureSubNode.InnerText.Trim();
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;

            }
        }

        //Read Data from SenderSoftWare.
        private void ReadNode_SenderSoftware(XmlNode digitalsignatureNode, ref string SenderSoftwareDeveloper, ref string SenderSoftwareProduct, ref string SenderSoftwareVersionRelease)
        {

            try
            {
                // The parameter name is reused from ReadNode_DigitalSignature, but this reads the
                // SenderSoftware element. Direct children are copied as trimmed text without
                // escape handling, and missing ones leave the caller's value.
                if (digitalsignatureNode.HasChildNodes == true)
                {
                    foreach (XmlNode digitalsignatureSubNode in digitalsignatureNode.ChildNodes)
                    {

                        string i = digitalsignatureSubNode.Name.ToUpper().Trim();

                        if (i == "SenderSoftwareDeveloper".ToUpper().Trim())
                        {

                            SenderSoftwareDeveloper = digitalsignatureSubNode.InnerText.Trim();

                        }
                        else if (i == "SenderSoftwareProduct".ToUpper().Trim())
                        {

                            SenderSoftwareProduct = digitalsignatureSubNode.InnerText.Trim();

                        }
                        else if (i == "SenderSoftwareVersionRelease".ToUpper().Trim())
                        {

                            SenderSoftwareVersionRelease = digitalsignatureSubNode.InnerText.Trim();

                        }
                        else
                        {
                            continue;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;

            }
        }

        //Read data from facility node.
        private void ReadNode_Facility(XmlNode facilityNode, ref DataTable dtFacility)

        {
            try
            {

                // Unlike the prescriber, drug and COB readers, this always builds a fresh table,
                // so the caller's facility rows are replaced on every Facility node, and at most
                // one facility row survives a message.
                dtFacility = new DataTable();

                dtFacility.Columns.Add("facilityName", typeof(string));
                dtFacility.Columns.Add("Address1", typeof(string));
                dtFacility.Columns.Add("Address2", typeof(string));
                dtFacility.Columns.Add("City", typeof(string));
                dtFacility.Columns.Add("State", typeof(string));
                dtFacility.Columns.Add("ZipCode", typeof(string));
                dtFacility.Columns.Add("ComNumber", typeof(string));
                dtFacility.Columns.Add("ComQualifier", typeof(string));
                dtFacility.Columns.Add("IdentNumber", typeof(string));
                dtFacility.Columns.Add("IdentQualifier", typeof(string));


                if (facilityNode.HasChildNodes == true)
                {
                    DataRow dr = dtFacility.NewRow();
                    foreach (XmlNode facilitySubNode in facilityNode.ChildNodes)
                    {
                        string i = facilitySubNode.Name.ToUpper().Trim();
                        if (i == "Address".ToUpper().Trim())
                        {
                            string Address1 = "";
                            string Address2 = "";
                            string City = "";
                            string State = "";
                            string ZipCode = "";
                            ReadSubNode_Address(facilitySubNode, ref Address1, ref Address2, ref City, ref State, ref ZipCode);
                            AddMedDataInRow(dr, "Address1", Address1);
                            AddMedDataInRow(dr, "Address2", Address2);
                            AddMedDataInRow(dr, "City", City);
                            AddMedDataInRow(dr, "State", State);
                            AddMedDataInRow(dr, "ZipCode", ZipCode);
                        }
                        else if (i == "CommunicationNumbers".ToUpper().Trim())
                        {
                            string strNumber = "";
                            string strQualifier = "";
                            // CommunicationNumbers and Identification are stored as the raw
                            // pipe-joined strings from the sub-node readers, keeping numbers and
                            // qualifiers aligned by position, not split into named columns as
                            // ReadNode_Pharmacy does.
                            ReadSubNode_Communication(facilitySubNode, ref strNumber, ref strQualifier);
                            AddMedDataInRow(dr, "ComNumber", strNumber);
                            AddMedDataInRow(dr, "ComQualifier", strQualifier);
                        }
                        else if (i == "FacilityName".ToUpper().Trim())
                        {
                           AddMedDataInRow(dr, "facilityName", RemoveXMLEscapeChars(facilitySubNode.InnerText.Trim()));                            
                        }
                        else if (i == "Identification".ToUpper().Trim())
                        {
                            string strNumber = "";
                            string strQualifier = "";
                            ReadSubNode_Identification(facilitySubNode, ref strNumber, ref strQualifier);
                            AddMedDataInRow(dr, "IdentNumber", strNumber);
                            AddMedDataInRow(dr, "IdentQualifier", strQualifier);
                        }
                    }

                    // The row is inserted even when no child matched, leaving all columns null.
                    dtFacility.Rows.InsertAt(dr,0);
                    dtFacility.AcceptChanges();
                }
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        //Read Data from Prescriber node.
        private void ReadNode_Prescriber(XmlNode prescriberNode, ref DataTable dtPrescriber)

        {

            try
            {
                // A table that already has rows is reused, so Prescriber, Supervisor and
                // FollowUpPrescriber each add a row to the same table. An empty table is replaced
                // with the sixteen-column schema. A null table throws here.
                if (dtPrescriber.Rows.Count > 0)
                {

                }
                else
                {
                    dtPrescriber = new DataTable();

                    dtPrescriber.Columns.Add("PrescriberType", typeof(string));
                    dtPrescriber.Columns.Add("Speciality", typeof(string));
                    dtPrescriber.Columns.Add("ClinicName", typeof(string));
                    dtPrescriber.Columns.Add("FirstName", typeof(string));
                    dtPrescriber.Columns.Add("LastName", typeof(string));
                    dtPrescriber.Columns.Add("MiddleName", typeof(string));
                    dtPrescriber.Columns.Add("Suffix", typeof(string));
                    dtPrescriber.Columns.Add("Address1", typeof(string));
                    dtPrescriber.Columns.Add("Address2", typeof(string));
                    dtPrescriber.Columns.Add("City", typeof(string));
                    dtPrescriber.Columns.Add("State", typeof(string));
                    dtPrescriber.Columns.Add("ZipCode", typeof(string));
                    dtPrescriber.Columns.Add("ComNumber", typeof(string));
                    dtPrescriber.Columns.Add("ComQualifier", typeof(string));
                    dtPrescriber.Columns.Add("IdentNumber", typeof(string));
                    dtPrescriber.Columns.Add("IdentQualifier", typeof(string));
                }
                if (prescriberNode.HasChildNodes == true)
                {
                    DataRow dr = dtPrescriber.NewRow();
                    IEnumerator enumerator;
                    // When the first child is NonVeterinarian, its children are walked instead,
                    // which flattens that wrapper away. Only position 0 is checked, so a
                    // NonVeterinarian preceded by another node, a comment for instance, is not
                    // unwrapped; it then falls through to the final continue.
                    if (prescriberNode.ChildNodes[0].Name.ToUpper().Trim() == "NonVeterinarian".ToUpper().Trim())
                    {
                        enumerator = prescriberNode.ChildNodes[0].ChildNodes.GetEnumerator();
                    }
                    else
                    {
                        enumerator = prescriberNode.ChildNodes.GetEnumerator();
                    }

                    // The element name is stored uppercased, such as PRESCRIBER, SUPERVISOR or
                    // FOLLOWUPPRESCRIBER, which is how rows from the three node kinds sharing this
                    // table are told apart.
                    AddMedDataInRow(dr, "PrescriberType", prescriberNode.Name.ToUpper().Trim());

                    while (enumerator.MoveNext())
                    {
                        XmlNode prescriberSubNode = (XmlNode)enumerator.Current;

                        string i = prescriberSubNode.Name.ToUpper().Trim();

                        if (i == "Name".ToUpper().Trim())
                        {
                            string FirstName = "";
                            string LastName = "";
                            string MiddleName = "";
                            string Suffix = "";
                            ReadSubNode_Name(prescriberSubNode, ref FirstName, ref LastName, ref MiddleName, ref Suffix);
                            AddMedDataInRow(dr, "FirstName", FirstName);
                            AddMedDataInRow(dr, "LastName", LastName);
                            AddMedDataInRow(dr, "MiddleName", MiddleName);
                            AddMedDataInRow(dr, "Suffix", Suffix);
                        }
                        else if (i == "Address".ToUpper().Trim())
                        {
                            string Address1 = "";
                            string Address2 = "";
                            string City = "";
                            string State = "";
                            string ZipCode = "";
                            ReadSubNode_Address(prescriberSubNode, ref Address1, ref Address2, ref City, ref State, ref ZipCode);
                            AddMedDataInRow(dr, "Address1", Address1);
                            AddMedDataInRow(dr, "Address2", Address2);
                            AddMedDataInRow(dr, "City", City);
                            AddMedDataInRow(dr, "State", State);
                            AddMedDataInRow(dr, "ZipCode", ZipCode);
                        }
                        else if (i == "CommunicationNumbers".ToUpper().Trim())
                        {
                            string strNumber = "";
                            string strQualifier = "";
                            ReadSubNode_Communication(prescriberSubNode, ref strNumber, ref strQualifier);
                            AddMedDataInRow(dr, "ComNumber", strNumber);
                            AddMedDataInRow(dr, "ComQualifier", strQualifier);
                        }
                        else if (i == "Identification".ToUpper().Trim())
                        {
                            string strNumber = "";
                            string strQualifier = "";
                            ReadSubNode_Identification(prescriberSubNode, ref strNumber, ref strQualifier);
                            AddMedDataInRow(dr, "IdentNumber", strNumber);
                            AddMedDataInRow(dr, "IdentQualifier", strQualifier);
                        }
                        else if (i == "PRESCRIBERAGENT")
                        {
                           // PrescriberAgent is skipped, so an agent's Name or Address never
                           // overwrites the prescriber's own columns.
                           continue;
                        }
                        else if (i == "PracticeLocation".ToUpper().Trim())
                        {
                            if (prescriberSubNode.HasChildNodes == true)
                            {
                                // Only the first child of PracticeLocation is read, as the clinic
                                // name; any later children are ignored.
                                AddMedDataInRow(dr, "ClinicName", RemoveXMLEscapeChars(prescriberSubNode.ChildNodes[0].InnerText.Trim()));                            
                            }
                        }
                        else if (i == "Specialty".ToUpper().Trim())
                        {
                            AddMedDataInRow(dr, "Speciality", RemoveXMLEscapeChars(prescriberSubNode.InnerText.Trim()));
                        }
                        else
                        {
                           continue;
                        }
                    }
                    // Rows.Add appends, so rows keep document order, unlike the readers that
                    // insert at position 0.
                    dtPrescriber.Rows.Add(dr);
                    dtPrescriber.AcceptChanges();
                }
            }

            catch (Exception ex)
            {
                throw ex;

            }

        }

        //Read Data from Pharmacy node.
        private void ReadNode_Pharmacy(XmlNode prescriberNode, ref DataTable dtPharmacy)

        {
            // The whole reader is wrapped in a catch that discards every exception, and
            // ReadXMLDataMessage wraps the call in another, so a pharmacy section that fails to
            // read adds no row and raises no error.
            try
            {

                try
                {
                    bool blnCreate = false;

                    // Unlike the prescriber and drug readers, a null table is handled here and
                    // gets the same fresh schema as an empty one.
                    if (dtPharmacy == null)
                        blnCreate = true;
                    else if (dtPharmacy.Rows.Count <= 0)
                        blnCreate = true;

                    if (blnCreate == true)
                    {
                        dtPharmacy = new DataTable();

                        dtPharmacy.Columns.Add("PharmacyType", typeof(string));
                        dtPharmacy.Columns.Add("NCPDPID", typeof(string));
                        dtPharmacy.Columns.Add("NPI", typeof(string));
                        dtPharmacy.Columns.Add("DEANumber", typeof(string));
                        dtPharmacy.Columns.Add("BusinessName", typeof(string));
                        dtPharmacy.Columns.Add("Address1", typeof(string));
                        dtPharmacy.Columns.Add("Address2", typeof(string));
                        dtPharmacy.Columns.Add("City", typeof(string));
                        dtPharmacy.Columns.Add("State", typeof(string));
                        dtPharmacy.Columns.Add("ZipCode", typeof(string));
                        dtPharmacy.Columns.Add("PrimaryTelephone", typeof(string));
                        dtPharmacy.Columns.Add("Email", typeof(string));
                        dtPharmacy.Columns.Add("Fax", typeof(string));

                    }
                }
                catch { }

                if (prescriberNode.HasChildNodes == true)
                {
                    DataRow dr = dtPharmacy.NewRow();
                    IEnumerator enumerator;
                    // The same first-child NonVeterinarian unwrapping as the prescriber reader is
                    // applied, then the children are walked directly.
                    if (prescriberNode.ChildNodes[0].Name.ToUpper().Trim() == "NonVeterinarian".ToUpper().Trim())
                    {
                        enumerator = prescriberNode.ChildNodes[0].ChildNodes.GetEnumerator();
                    }
                    else
                    {
                        enumerator = prescriberNode.ChildNodes.GetEnumerator();
                    }
                    while (enumerator.MoveNext())
                    {
                        XmlNode prescriberSubNode = (XmlNode)enumerator.Current;

                        string i = prescriberSubNode.Name.ToUpper().Trim();

                        if (i == "PharmacyType".ToUpper().Trim())
                        {
                            if (!prescriberSubNode.HasChildNodes) continue;
                            // PharmacyType and BusinessName are taken from their first child's
                            // text; elements without children are skipped by the continue above
                            // instead of throwing.
                            AddMedDataInRow(dr, "PharmacyType", RemoveXMLEscapeChars(prescriberSubNode.ChildNodes[0].InnerText.Trim()));
                        }
                        else if (i == "BusinessName".ToUpper().Trim())
                        {
                            if (!prescriberSubNode.HasChildNodes) continue;
                            AddMedDataInRow(dr, "BusinessName", RemoveXMLEscapeChars(prescriberSubNode.ChildNodes[0].InnerText.Trim()));
                        }
                        else if (i == "Address".ToUpper().Trim())
                        {
                            string Address1 = "";
                            string Address2 = "";
                            string City = "";
                            string State = "";
                            string ZipCode = "";
                            ReadSubNode_Address(prescriberSubNode, ref Address1, ref Address2, ref City, ref State, ref ZipCode);
                            AddMedDataInRow(dr, "Address1", Address1);
                            AddMedDataInRow(dr, "Address2", Address2);
                            AddMedDataInRow(dr, "City", City);
                            AddMedDataInRow(dr, "State", State);
                            AddMedDataInRow(dr, "ZipCode", ZipCode);
                        }
                        else if (i == "CommunicationNumbers".ToUpper().Trim())
                        {
                            string strNumber = "";
                            string strQualifier = "";

                            ReadSubNode_Communication(prescriberSubNode, ref strNumber, ref strQualifier);

                            // Numbers and qualifiers are split into arrays that line up by index.
                            // For example, "PrimaryTelephone|Fax|" and "111|222|" give
                            // PrimaryTelephone = 111 and Fax = 222, and the empty entry left by
                            // the trailing pipe matches no column. Qualifiers other than
                            // PrimaryTelephone, Email and Fax are ignored.
                            string[] strNumbers = strNumber.Split(new char[] { '|' });

                            string[] strQualifiers = strQualifier.Split(new char[] { '|' });

                            int i1 = 0;

                            // The index moves forward whether or not the body throws, so one
                            // failed entry does not shift later numbers onto the wrong qualifier.
                            // With repeated qualifiers, the last one wins.
                            foreach (string k in strQualifiers)
                            {
                                try
                                {
                                    if (k.ToLower().Trim() == "PrimaryTelephone".ToLower()) AddMedDataInRow(dr, "PrimaryTelephone", strNumbers[i1]);
                                    if (k.ToLower().Trim() == "Email".ToLower()) AddMedDataInRow(dr, "Email", strNumbers[i1]);
                                    if (k.ToLower().Trim() == "Fax".ToLower()) AddMedDataInRow(dr, "Fax", strNumbers[i1]);
                                    i1++;
                                }
                                catch { i1++; }
                            }

                        }
                        else if (i == "Identification".ToUpper().Trim())
                        {
                            string strNumber = "";
                            string strQualifier = "";
                            ReadSubNode_Identification(prescriberSubNode, ref strNumber, ref strQualifier);

                            // Identification qualifiers arrive uppercased from
                            // ReadSubNode_Identification, which is why both sides are lowercased
                            // before comparing. Only NCPDPID, NPI and DEANumber are kept; any
                            // other identifier is dropped.
                            string[] strNumbers = strNumber.Split(new char[] { '|' });

                            string[] strQualifiers = strQualifier.Split(new char[] { '|' });

                            int i1 = 0;

                            foreach (string k in strQualifiers)
                            {
                                try
                                {
                                    if (k.ToLower().Trim() == "NCPDPID".ToLower()) AddMedDataInRow(dr, "NCPDPID", strNumbers[i1]);
                                    if (k.ToLower().Trim() == "NPI".ToLower()) AddMedDataInRow(dr, "NPI", strNumbers[i1]);
                                    if (k.ToLower().Trim() == "DEANumber".ToLower()) AddMedDataInRow(dr, "DEANumber", strNumbers[i1]);
                                    i1++;
                                }
                                catch { i1++; }
                            }
                        }
                    }

                    // The row is added even when no child matched.
                    dtPharmacy.Rows.Add(dr);

                    dtPharmacy.AcceptChanges();
                }
            }
            catch { }
        }

        //Read Data from Patient Node.
        private void ReadNode_Patient(XmlNode patientNode, ref DataTable dtPatient)

        {
            try
            {
                // The patient table is always rebuilt, so only the last Patient node in a message
                // survives, in one row.
                dtPatient = new DataTable();

                dtPatient.Columns.Add("DOB", typeof(string));
                dtPatient.Columns.Add("Gender", typeof(string));
                dtPatient.Columns.Add("PatientRelation", typeof(string));
                dtPatient.Columns.Add("Floor", typeof(string));
                dtPatient.Columns.Add("Bed", typeof(string));
                dtPatient.Columns.Add("Room", typeof(string));

                dtPatient.Columns.Add("FirstName", typeof(string));
                dtPatient.Columns.Add("LastName", typeof(string));
                dtPatient.Columns.Add("MiddleName", typeof(string));
                dtPatient.Columns.Add("Suffix", typeof(string));
                dtPatient.Columns.Add("Address1", typeof(string));
                dtPatient.Columns.Add("Address2", typeof(string));
                dtPatient.Columns.Add("City", typeof(string));
                dtPatient.Columns.Add("State", typeof(string));
                dtPatient.Columns.Add("ZipCode", typeof(string));
                dtPatient.Columns.Add("ComNumber", typeof(string));
                dtPatient.Columns.Add("ComQualifier", typeof(string));
                dtPatient.Columns.Add("IdentNumber", typeof(string));
                dtPatient.Columns.Add("IdentQualifier", typeof(string));
                if (patientNode.HasChildNodes == true)
                {
                    DataRow dr = dtPatient.NewRow();
                    IEnumerator enumerator;
                    // A HumanPatient wrapper in first position is unwrapped so its Name, Address
                    // and other children are read as if they were direct children of Patient.
                    if (patientNode.ChildNodes[0].Name.ToUpper().Trim() == "HumanPatient".ToUpper().Trim())
                    {
                        enumerator = patientNode.ChildNodes[0].ChildNodes.GetEnumerator();
                    }
                    else
                    {
                        enumerator = patientNode.ChildNodes.GetEnumerator();
                    }
                    while (enumerator.MoveNext())
                    {
                       

                        XmlNode patientSubNode = (XmlNode)enumerator.Current;
                        string i = patientSubNode.Name.ToUpper().Trim();
                        // A HumanPatient that is not the first child is skipped and its contents
                        // are not read.
                        if (i == "HumanPatient".ToUpper().Trim())
                        {
                           
                            continue;
                            
                        }
                        else if (i == "Name".ToUpper().Trim())
                        {
                            string FirstName = "";
                            string LastName = "";
                            string MiddleName = "";
                            string Suffix = "";
                            ReadSubNode_Name(patientSubNode, ref FirstName, ref LastName, ref MiddleName, ref Suffix);
                            AddMedDataInRow(dr, "FirstName", FirstName);
                            AddMedDataInRow(dr, "LastName", LastName);
                            AddMedDataInRow(dr, "MiddleName", MiddleName);
                            AddMedDataInRow(dr, "Suffix", Suffix);
                        }
                        else if (i == "Address".ToUpper().Trim())
                        {
                            string Address1 = "";
                            string Address2 = "";
                            string City = "";
                            string State = "";
                            string ZipCode = "";
                            ReadSubNode_Address(patientSubNode, ref Address1, ref Address2, ref City, ref State, ref ZipCode);
                            AddMedDataInRow(dr, "Address1", Address1);
                            AddMedDataInRow(dr, "Address2", Address2);
                            AddMedDataInRow(dr, "City", City);
                            AddMedDataInRow(dr, "State", State);
                            AddMedDataInRow(dr, "ZipCode", ZipCode);
                        }
                        else if (i == "CommunicationNumbers".ToUpper().Trim())
                        {
                            string strNumber = "";
                            string strQualifier = "";
                            ReadSubNode_Communication(patientSubNode, ref strNumber, ref strQualifier);
                            AddMedDataInRow(dr, "ComNumber", strNumber);
                            AddMedDataInRow(dr, "ComQualifier", strQualifier);
                        }
                        else if (i == "Identification".ToUpper().Trim())
                        {
                            string strNumber = "";
                            string strQualifier = "";
                            ReadSubNode_Identification(patientSubNode, ref strNumber, ref strQualifier);
                            AddMedDataInRow(dr, "IdentNumber", strNumber);
                            AddMedDataInRow(dr, "IdentQualifier", strQualifier);
                        }

                        else if (i == "PatientRelationship".ToUpper().Trim())
                        {
                            AddMedDataInRow(dr, "PatientRelation", RemoveXMLEscapeChars(patientSubNode.InnerText.Trim()));
                        }
                        else if (i == "Gender".ToUpper().Trim())
                        {
                            // Only the exact uppercase letters M and F are expanded; any other
                            // text, including lowercase m or f, is stored unchanged.
                            if (RemoveXMLEscapeChars(patientSubNode.InnerText.Trim()) == "M") AddMedDataInRow(dr, "Gender", "Male");
                            else if (RemoveXMLEscapeChars(patientSubNode.InnerText.Trim()) == "F") AddMedDataInRow(dr, "Gender", "Female");
                            else AddMedDataInRow(dr, "Gender", RemoveXMLEscapeChars(patientSubNode.InnerText.Trim()));
                        }
                        else if (i == "DateOfBirth".ToUpper().Trim())
                        {
                            // Starts at DateTime.MinValue, so a DateOfBirth with no Date or
                            // DateTime child stores year 0001 instead of an empty column.
                            DateTime DOB = new DateTime();
                            ReadSubNode_Date(patientSubNode, ref DOB);
                            // In a custom format, "/" is the current culture's date separator, so
                            // the stored text can use a different separator on a differently
                            // configured machine. The same holds for every MM/dd/yyyy column in
                            // this class.
                            AddMedDataInRow(dr, "DOB", DOB.ToString("MM/dd/yyyy"));
                        }
                        else if (i == "PatientLocation".ToUpper().Trim())
                        {
                            foreach (XmlNode patSubNode in patientSubNode.ChildNodes)
                            {
                                string locName = patSubNode.Name.ToUpper().Trim();
                                // FacilityUnit is stored in the Floor column; PatientLocation
                                // children other than FacilityUnit, Bed and Room are ignored.
                                if (locName == "FacilityUnit".ToUpper().Trim())
                                {
                                    AddMedDataInRow(dr, "Floor", RemoveXMLEscapeChars(patSubNode.InnerText.Trim()));
                                }
                                else if (locName == "Bed".ToUpper().Trim())
                                {
                                    AddMedDataInRow(dr, "Bed", RemoveXMLEscapeChars(patSubNode.InnerText.Trim()));
                                }
                                else if (locName == "Room".ToUpper().Trim())
                                {
                                    AddMedDataInRow(dr, "Room", RemoveXMLEscapeChars(patSubNode.InnerText.Trim()));
                                }
 
                            }
                        }
                    }
                     // Inserted even when no child matched, so a Patient node with unrecognised
                     // children still gives one row of nulls.
                     dtPatient.Rows.InsertAt(dr, 0);
                    dtPatient.AcceptChanges();
                }
            }

            catch (Exception ex)
            {
                throw ex;

            }

        }

        //Read Data from BenefitCO_ord node.
        private void ReadNode_COB(XmlNode cobNode, ref DataTable dtCOB)

        {

            try
            {
                // Rows are kept when present, so each BenefitsCoordination node adds one row. An
                // empty table gets the fifteen-column schema. A null table throws here and is
                // rethrown.
                if (dtCOB.Rows.Count > 0)
                {

                }
                else
                {
                    dtCOB = new DataTable();

                    dtCOB.Columns.Add("IdentNumber", typeof(string));
                    dtCOB.Columns.Add("IdentQualifier", typeof(string));
                    dtCOB.Columns.Add("PayerName", typeof(string));
                    dtCOB.Columns.Add("CardholderID", typeof(string));
                    dtCOB.Columns.Add("CardHolderName", typeof(string));
                    dtCOB.Columns.Add("GroupID", typeof(string));
                    dtCOB.Columns.Add("PayerResponsibilityCode", typeof(string));
                    dtCOB.Columns.Add("PatientRelationship", typeof(string));
                    dtCOB.Columns.Add("PersonCode", typeof(string));
                    dtCOB.Columns.Add("GroupName", typeof(string));
                    dtCOB.Columns.Add("Address", typeof(string));
                    dtCOB.Columns.Add("ComNumber", typeof(string));
                    dtCOB.Columns.Add("ComQualifier", typeof(string));
                    dtCOB.Columns.Add("PBMMemberID", typeof(string));
                    dtCOB.Columns.Add("ResponsibleParty", typeof(string));


                }
                if (cobNode.HasChildNodes == true)
                {
                    // One row per BenefitsCoordination node. Any child not named below is skipped,
                    // and a repeated child overwrites the earlier value.
                    DataRow dr = dtCOB.NewRow();
                    foreach (XmlNode cobSubNode in cobNode.ChildNodes)
                    {
                        string i = cobSubNode.Name.ToUpper().Trim();

                        if (i == "PayerIdentification".ToUpper().Trim())
                        {
                            string strNumber = "";
                            string strQualifier = "";
                            ReadSubNode_Identification(cobSubNode, ref strNumber, ref strQualifier);
                            AddMedDataInRow(dr, "IdentNumber", strNumber);
                            AddMedDataInRow(dr, "IdentQualifier", strQualifier);
                        }
                        else if (i == "PayerName".ToUpper().Trim())
                        {
                            AddMedDataInRow(dr, "PayerName", RemoveXMLEscapeChars(cobSubNode.InnerText.Trim()));
                        }

                        else if (i == "CardholderID".ToUpper().Trim())
                        {
                            AddMedDataInRow(dr, "CardholderID", RemoveXMLEscapeChars(cobSubNode.InnerText.Trim()));
                        }
                        else if (i == "CardHolderName".ToUpper().Trim())
                        {
                            string FirstName = "";
                            string LastName = "";
                            string MiddleName = "";
                            string Suffix = "";
                            ReadSubNode_Name(cobSubNode, ref FirstName, ref LastName, ref MiddleName, ref Suffix);
                            // Stored as "Last,First Middle": first and middle are joined with a
                            // space and trimmed, so a missing middle name leaves no trailing
                            // space. For example, last L and first F give "L,F". An empty name
                            // gives ",". The suffix is read but not stored.
                            AddMedDataInRow(dr, "CardHolderName", LastName + "," + (FirstName + " " + MiddleName).Trim());
                        }
                        else if (i == "GroupID".ToUpper().Trim())
                        {
                            AddMedDataInRow(dr, "GroupID", RemoveXMLEscapeChars(cobSubNode.InnerText.Trim()));
                        }
                        else if (i == "PayerResponsibilityCode".ToUpper().Trim())
                        {
                            AddMedDataInRow(dr, "PayerResponsibilityCode", RemoveXMLEscapeChars(cobSubNode.InnerText.Trim()));
                        }
                        else if (i == "PatientRelationship".ToUpper().Trim())
                        {
                            AddMedDataInRow(dr, "PatientRelationship", RemoveXMLEscapeChars(cobSubNode.InnerText.Trim()));
                        }
                        else if (i == "PersonCode".ToUpper().Trim())
                        {
                            AddMedDataInRow(dr, "PersonCode", RemoveXMLEscapeChars(cobSubNode.InnerText.Trim()));
                        }
                        else if (i == "GroupName".ToUpper().Trim())
                        {
                            AddMedDataInRow(dr, "GroupName", RemoveXMLEscapeChars(cobSubNode.InnerText.Trim()));
                        }
                        else if (i == "Address".ToUpper().Trim())
                        {
                            string addrLine1 = "";
                            string addrLine2 = "";
                            string addrCity = "";
                            string addrState = "";
                            string addrZip = "";
                            ReadSubNode_Address(cobSubNode, ref addrLine1, ref addrLine2, ref addrCity, ref addrState, ref addrZip);
                            // Joined as "lines,city state - zip". For example, lines A1 and blank,
                            // city C, state S and zip Z give "A1,C S - Z". With every part empty
                            // the text is ", - ", which AddMedDataInRow trims to ", -".
                            AddMedDataInRow(dr, "Address", (addrLine1 + " " + addrLine2).Trim() + "," + (addrCity + " " + addrState).Trim() + " - " + addrZip);
                        }
                        else if (i == "CommunicationNumbers".ToUpper().Trim())
                        {
                            string strNumber = "";
                            string strQualifier = "";
                            ReadSubNode_Communication(cobSubNode, ref strNumber, ref strQualifier);
                            AddMedDataInRow(dr, "ComNumber", strNumber);
                            AddMedDataInRow(dr, "ComQualifier", strQualifier);
                        }
                        else if (i == "PBMMemberID".ToUpper().Trim())
                        {
                            AddMedDataInRow(dr, "PBMMemberID", RemoveXMLEscapeChars(cobSubNode.InnerText.Trim()));
                        }
                        else if (i == "ResponsibleParty".ToUpper().Trim())
                        {
                            string FirstName = "";
                            string LastName = "";
                            string MiddleName = "";
                            string Suffix = "";
                            ReadSubNode_Name(cobSubNode, ref FirstName, ref LastName, ref MiddleName, ref Suffix);
                            AddMedDataInRow(dr, "ResponsibleParty", LastName + "," + (FirstName + " " + MiddleName).Trim());
                        }
                        else
                        {
                            continue;

                        }
                    }
                    // Appended, so coverage rows stay in document order.
                    dtCOB.Rows.Add(dr);

                    dtCOB.AcceptChanges();
                }
            }

            catch (Exception ex)
            {
                throw ex;

            }

        }

        //Read Data from Observation node.
        private void ReadNode_Observation(XmlNode observationNode, ref DataTable dtObservation)
        {

            try
            {
                // Handles null as well as empty: either one is replaced with the seven-column
                // schema. An existing table with rows is reused, so Observation nodes accumulate
                // measurements.
                if (dtObservation == null || dtObservation.Rows.Count <= 0)
                {

                    dtObservation = new DataTable();

                    dtObservation.Columns.Add("VitalSign", typeof(string));
                    dtObservation.Columns.Add("LOINCVersion", typeof(string));
                    dtObservation.Columns.Add("Value", typeof(string));
                    dtObservation.Columns.Add("UnitOfMeasure", typeof(string));
                    dtObservation.Columns.Add("UCUMVersion", typeof(string));
                    dtObservation.Columns.Add("ObservationDate", typeof(string));
                    dtObservation.Columns.Add("ObservationNotes", typeof(string));
                }
                // Notes are held until all children are read, so an ObservationNotes element
                // placed before or after the Measurement elements is applied the same way. With
                // several, the last one wins.
                string observationNotes = "";

                if (observationNode.HasChildNodes == true)
                {


                    // Each Measurement element with children becomes its own row; a Measurement
                    // without children is skipped and adds no row.
                    foreach (XmlNode observationSubNode in observationNode.ChildNodes)
                    {
                        string observationNodeName = observationSubNode.Name.ToUpper().Trim();
                        if (observationNodeName == "ObservationNotes".ToUpper().Trim())
                        {
                            observationNotes = RemoveXMLEscapeChars(observationSubNode.InnerText.Trim());
                        }
                        else if (observationNodeName == "Measurement".ToUpper().Trim() && observationSubNode.HasChildNodes == true)
                        {
                            DataRow dr = dtObservation.NewRow();

                            foreach (XmlNode measurmentSubNode in observationSubNode.ChildNodes)
                            {
                                string i = measurmentSubNode.Name.ToUpper().Trim();
                                if (i == "VitalSign".ToUpper().Trim())
                                {
                                    // Codes not listed below are stored as sent. The later
                                    // mappings are separate if statements rather than else-ifs,
                                    // but none of the replacement names equals a listed code, so
                                    // at most one mapping changes the value.
                                    string strVSign = RemoveXMLEscapeChars(measurmentSubNode.InnerText.Trim());
                                    //======================
                                    // Vital sign LOINC codes are replaced by their names,
                                    // so users know what vital signs are being sent in observations
                                    //=======================
                                    if (strVSign.ToUpper().Trim() == "8302-2".ToUpper())
                                        strVSign = "Body height".ToUpper();
                                    else if (strVSign.ToUpper().Trim() == "8336-0".ToUpper())
                                        strVSign = "Body weight".ToUpper();
                                    else if (strVSign.ToUpper().Trim() == "8480-6".ToUpper())
                                        strVSign = "Systolic blood pressure".ToUpper();
                                    else if (strVSign.ToUpper().Trim() == "8462-4".ToUpper())
                                        strVSign = "Diastolic blood pressure".ToUpper();
                                    else if (strVSign.ToUpper().Trim() == "89263-8".ToUpper())
                                        strVSign = "Special circumstances associated observations panel".ToUpper();
                                    else if (strVSign.ToUpper().Trim() == "10224-4".ToUpper())
                                        strVSign = "Hemodynamic method".ToUpper();
                                    else if (strVSign.ToUpper().Trim() == "55285-1".ToUpper())
                                        strVSign = "Glasgow coma score".ToUpper();
                                    else if (strVSign.ToUpper().Trim() == "55416-2".ToUpper())
                                        strVSign = "Oxymetry".ToUpper();
                                    else if (strVSign.ToUpper().Trim() == "8304-8".ToUpper())
                                        strVSign = "Body height".ToUpper();
                                    if (strVSign.ToUpper().Trim() == "8337-8".ToUpper())
                                        strVSign = "Body weight".ToUpper();
                                    if (strVSign.ToUpper().Trim() == "9278-3".ToUpper())
                                        strVSign = "Breath rate".ToUpper();
                                    if (strVSign.ToUpper().Trim() == "9848-3".ToUpper())
                                        strVSign = "Body temperature".ToUpper();
                                    if (strVSign.ToUpper().Trim() == "9855-8".ToUpper())
                                        strVSign = "Blood pressure".ToUpper();
                                    if (strVSign.ToUpper().Trim() == "89299-2".ToUpper())
                                        strVSign = "Heart rate".ToUpper();
                                    if (strVSign.ToUpper().Trim() == "29463-7".ToUpper())
                                        strVSign = "Body weight".ToUpper(); 
                                    AddMedDataInRow(dr, "VitalSign", strVSign);
                                }
                                else if (i == "LOINCVersion".ToUpper().Trim())
                                {
                                    AddMedDataInRow(dr, "LOINCVersion", RemoveXMLEscapeChars(measurmentSubNode.InnerText.Trim()));
                                }
                                else if (i == "Value".ToUpper().Trim())
                                {
                                    AddMedDataInRow(dr, "Value", RemoveXMLEscapeChars(measurmentSubNode.InnerText.Trim()));
                                }
                                else if (i == "UnitOfMeasure".ToUpper().Trim())
                                {
                                    // Unit codes not listed are stored unchanged; the mapped names
                                    // are stored in uppercase.
                                    string strUnits = RemoveXMLEscapeChars(measurmentSubNode.InnerText.Trim());                                   
                                    if (strUnits.ToUpper().Trim() == "[in_i]".ToUpper())
                                        strUnits = "inch".ToUpper();
                                    else if (strUnits.ToUpper().Trim() == "[ft_i]".ToUpper())
                                        strUnits = "foot".ToUpper();
                                    else if (strUnits.ToUpper().Trim() == "[yd_i]".ToUpper())
                                        strUnits = "yard".ToUpper();
                                    else if (strUnits.ToUpper().Trim() == "[mi_i]".ToUpper())
                                        strUnits = "statute mile".ToUpper();
                                    else if (strUnits.ToUpper().Trim() == "[cr_i]".ToUpper())
                                        strUnits = "cord".ToUpper();
                                    else if (strUnits.ToUpper().Trim() == "[lb_av]".ToUpper())
                                        strUnits = "pound".ToUpper();
                                    else if (strUnits.ToUpper().Trim() == "[oz_av]".ToUpper())
                                        strUnits = "ounce".ToUpper();
                                    else if (strUnits.ToUpper().Trim() == "[dr_av]".ToUpper())
                                        strUnits = "dram".ToUpper();
                                    else if (strUnits.ToUpper().Trim() == "[scwt_av]".ToUpper())
                                        strUnits = "short hundred weight".ToUpper();
                                    else if (strUnits.ToUpper().Trim() == "[lcwt_av]".ToUpper())
                                        strUnits = "long hunderd weight".ToUpper();
                                    else if (strUnits.ToUpper().Trim() == "[ston_av]".ToUpper())
                                        strUnits = "short ton".ToUpper();
                                    else if (strUnits.ToUpper().Trim() == "[lton_av]".ToUpper())
                                        strUnits = "long ton".ToUpper();
                                    else if (strUnits.ToUpper().Trim() == "[stone_av]".ToUpper())
                                        strUnits = "stone".ToUpper();
                                    else if (strUnits.ToUpper().Trim() == "[lbf_av]".ToUpper())
                                        strUnits = "pound force".ToUpper();
                                    else if (strUnits.ToUpper().Trim() == "mm[Hg]".ToUpper())
                                        strUnits = "millimetre of mercury".ToUpper();
                                        


                                    AddMedDataInRow(dr, "UnitOfMeasure", strUnits);
                                }
                                else if (i == "UCUMVersion".ToUpper().Trim())
                                {
                                    AddMedDataInRow(dr, "UCUMVersion", RemoveXMLEscapeChars(measurmentSubNode.InnerText.Trim()));
                                }
                                else if (i == "ObservationDate".ToUpper().Trim())
                                {
                                    // A missing Date or DateTime child leaves DateTime.MinValue,
                                    // so the column then reads with year 0001.
                                    DateTime dt;
                                    dt = new DateTime();
                                    ReadSubNode_Date(measurmentSubNode, ref dt);
                                    AddMedDataInRow(dr, "ObservationDate", dt.ToString("MM/dd/yyyy"));
                                }
                                else
                                { 
                                    continue;
                                }


                            }
                            dtObservation.Rows.Add(dr);
                            dtObservation.AcceptChanges();
                        }
                    }


                    // Notes are written to every row in the table, including rows left by earlier
                    // Observation nodes when the table was reused, so the last node's notes
                    // replace earlier ones across the whole table.
                    if (observationNotes.Trim() != "")
                    {
                        foreach (DataRow dr in dtObservation.Rows)
                        {
                            try
                            {
                                dr["ObservationNotes"] = observationNotes.Trim();
                            }
                            catch { }
                        }
                    }
                    dtObservation.AcceptChanges();
                }

            }
            catch (Exception ex)
            {
                throw ex;

            }

        }
        
        //Read Data from AllergyNode.
        private void ReadNode_Allergy(XmlNode AllergyNode, ref DataTable dtAllergy)
        {
            try
            {
                // Null or empty becomes a fresh twelve-column table; a table with rows is reused,
                // so allergy rows accumulate across AllergyOrAdverseEvent nodes.
                if (dtAllergy == null || dtAllergy.Rows.Count <= 0)
                {

                    dtAllergy = new DataTable();

                    dtAllergy.Columns.Add("SourceOfInformation", typeof(string));
                    dtAllergy.Columns.Add("EffectiveDate", typeof(string));
                    dtAllergy.Columns.Add("ExpirationDate", typeof(string));
                    dtAllergy.Columns.Add("AdverseEventCode", typeof(string));
                    dtAllergy.Columns.Add("AdverseEventText", typeof(string));
                    dtAllergy.Columns.Add("DrugQual", typeof(string));
                    dtAllergy.Columns.Add("DrugCode", typeof(string));
                    dtAllergy.Columns.Add("DrugText", typeof(string));
                    dtAllergy.Columns.Add("ReactionCode", typeof(string));
                    dtAllergy.Columns.Add("ReactionText", typeof(string));
                    dtAllergy.Columns.Add("SeverityCode", typeof(string));
                    dtAllergy.Columns.Add("SeverityText", typeof(string));

                }

                // Shared scratch values for ReadSubNode_Allergy, which leaves unmatched fields
                // untouched; each branch below clears them first so one coded element never
                // borrows another's text or code.
                string Text = "";
                string Code = "";
                string Qual = "";


                if (AllergyNode.HasChildNodes == true)
                {

                    foreach (XmlNode AllergySubNode in AllergyNode.ChildNodes)
                    {
                        string i = AllergySubNode.Name.ToUpper().Trim();

                        // Only Allergies children that have children become rows; one row is made
                        // per Allergies element.
                        if (i == "Allergies".ToUpper().Trim() && AllergySubNode.HasChildNodes == true)
                        {
                            DataRow dr = dtAllergy.NewRow();

                            foreach (XmlNode allergySubNode1 in AllergySubNode.ChildNodes)
                            {
                                string j = allergySubNode1.Name.ToUpper().Trim();

                                if (j == "SourceOfInformation".ToUpper().Trim())
                                {                                   
                                    
                                    AddMedDataInRow(dr, "SourceOfInformation", RemoveXMLEscapeChars(allergySubNode1.InnerText.Trim()));
                                }

                                else if (j == "EffectiveDate".ToUpper().Trim())
                                {
                                    DateTime dt;
                                    dt = new DateTime();
                                    ReadSubNode_Date(allergySubNode1, ref dt);
                                    AddMedDataInRow(dr, "EffectiveDate", dt.ToString("MM/dd/yyyy"));
                                }
                                else if (j == "ExpirationDate".ToUpper().Trim())
                                {
                                    DateTime dt;
                                    dt = new DateTime();
                                    ReadSubNode_Date(allergySubNode1, ref dt);
                                    AddMedDataInRow(dr, "ExpirationDate", dt.ToString("MM/dd/yyyy"));
                                }

                                else if (j == "AdverseEvent".ToUpper().Trim())
                                {
                                    Text = "";
                                    Code = "";
                                    Qual = "";
                                    
                                    ReadSubNode_Allergy(allergySubNode1, ref Text, ref Code, ref Qual);
                                    AddMedDataInRow(dr, "AdverseEventCode", Code);
                                    AddMedDataInRow(dr, "AdverseEventText", Text);

                                }

                                else if (j == "DrugProductCoded".ToUpper().Trim())
                                {
                                    Text = "";
                                    Code = "";
                                    Qual = "";
                                    ReadSubNode_Allergy(allergySubNode1, ref Text, ref Code, ref Qual);
                                    // Only the drug qualifier is translated: ND, UP, CP and SP
                                    // become NDC, UPC, Compound and Supply, compared without
                                    // regard to case, and any other value is stored unchanged.
                                    // Qualifiers read for the adverse event, reaction and severity
                                    // are not stored.
                                    if(Qual.ToUpper().Trim()=="ND")Qual="NDC";
                                    else if (Qual.ToUpper().Trim() == "UP") Qual = "UPC";
                                    else if (Qual.ToUpper().Trim() == "CP") Qual = "Compound";
                                    else if (Qual.ToUpper().Trim() == "SP") Qual = "Supply";

                                    AddMedDataInRow(dr, "DrugQual", Qual);
                                    AddMedDataInRow(dr, "DrugCode", Code);
                                    AddMedDataInRow(dr, "DrugText", Text);

                                }
                                else if (j == "ReactionCoded".ToUpper().Trim())
                                {
                                    Text = "";
                                    Code = "";
                                    Qual = "";
                                    ReadSubNode_Allergy(allergySubNode1, ref Text, ref Code, ref Qual);

                                    AddMedDataInRow(dr, "ReactionCode", Code);
                                    AddMedDataInRow(dr, "ReactionText", Text);

                                }
                                else if (j == "SeverityCoded".ToUpper().Trim())
                                {
                                    Text = "";
                                    Code = "";
                                    Qual = "";
                                    ReadSubNode_Allergy(allergySubNode1, ref Text, ref Code, ref Qual);

                                    AddMedDataInRow(dr, "SeverityCode", Code);
                                    AddMedDataInRow(dr, "SeverityText", Text);
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            // Appended, so allergies keep document order.
                            dtAllergy.Rows.Add(dr);
                            dtAllergy.AcceptChanges();
                        }

                    }
                    dtAllergy.AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //Add Medication Row 
        private void AddMedDataInRow(DataRow dr, string ColumnName, string strValue)
        {
            // Every value is trimmed before it is stored. A null value throws
            // NullReferenceException on Trim, and a column name the row's table lacks throws
            // ArgumentException; both are rethrown, and in most callers this aborts the whole
            // message read.
            try
            {
                dr[ColumnName] = strValue.Trim();
            }

            catch (Exception ex)
            {
                throw ex;


            }

        }

        //Read Data from Medication node.
        private void ReadNode_Medication(XmlNode medicationNode, ref DataTable dtDrug)

        {
            try
            {
                // Rows are kept when present, so the prescribed, requested, dispensed and response
                // medication nodes of one message all land in one table. An empty table gets the
                // thirty-six-column schema. A null table throws here.
                if (dtDrug.Rows.Count > 0)
                {

                }
                else
                {
                    dtDrug = new DataTable();

                    dtDrug.Columns.Add("medType", typeof(string));
                    dtDrug.Columns.Add("DrugDescription", typeof(string));
                    dtDrug.Columns.Add("ProductCode", typeof(string));
                    dtDrug.Columns.Add("ProductQualifier", typeof(string));
                    dtDrug.Columns.Add("StrengthValue", typeof(string));
                    dtDrug.Columns.Add("StrengthForm", typeof(string));
                    dtDrug.Columns.Add("StrengthUnitOfMeasure", typeof(string));
                    dtDrug.Columns.Add("DEASchedule", typeof(string));
                    dtDrug.Columns.Add("Quantity", typeof(string));
                    dtDrug.Columns.Add("CodeListQualifier", typeof(string));
                    dtDrug.Columns.Add("QuantityUnitOfMeasure", typeof(string));
                    dtDrug.Columns.Add("DaysSupply", typeof(string));
                    dtDrug.Columns.Add("WrittenDate", typeof(string));
                    dtDrug.Columns.Add("LastFillDate", typeof(string));
                    dtDrug.Columns.Add("EffectiveDate", typeof(string));
                    dtDrug.Columns.Add("Substitutions", typeof(string));
                    dtDrug.Columns.Add("NumberOfRefills", typeof(string));
                    dtDrug.Columns.Add("SigText", typeof(string));
                    dtDrug.Columns.Add("Note", typeof(string));
                    dtDrug.Columns.Add("RxFillIndicator", typeof(string));
                    dtDrug.Columns.Add("PriorAuthorization", typeof(string));
                    dtDrug.Columns.Add("DrugCoverageStatusCode", typeof(string));
                    dtDrug.Columns.Add("DeliveryRequest", typeof(string));
                    dtDrug.Columns.Add("DeliveryLocation", typeof(string));
                    dtDrug.Columns.Add("FlavoringRequested", typeof(string));
                    dtDrug.Columns.Add("DoNotFill", typeof(string));
                    dtDrug.Columns.Add("OtherMedicationDateQualifier", typeof(string));
                    dtDrug.Columns.Add("OtherMedicationDate", typeof(string));
                    dtDrug.Columns.Add("DiagnosisCode", typeof(string));
                    dtDrug.Columns.Add("OriginalRxNo", typeof(string));
                    dtDrug.Columns.Add("PrescriptionDate", typeof(string));
                    dtDrug.Columns.Add("PrescribedQty", typeof(string));
                    dtDrug.Columns.Add("PrescribedDays", typeof(string));
                    dtDrug.Columns.Add("QtyRem", typeof(string));
                    dtDrug.Columns.Add("RefillRem", typeof(string));
                    dtDrug.Columns.Add("Pharmacist", typeof(string));
                    
                    
                }

                
                // The row is created before the child check, but it is added only inside that
                // check. The callers here only pass nodes that have children.
                DataRow dr = dtDrug.NewRow();

                // The node name is stored uppercased, such as MEDICATIONPRESCRIBED or
                // MEDICATIONDISPENSED, which tells apart the rows sharing this table.
                AddMedDataInRow(dr, "medType", medicationNode.Name.ToUpper().Trim());

                

                if (medicationNode.HasChildNodes == true)
                {
                    foreach (XmlNode medSubNode in medicationNode.ChildNodes)
                    {
                        string i = medSubNode.Name.ToUpper().Trim();

                        if (i == "DrugDescription".ToUpper().Trim())
                        {
                            AddMedDataInRow(dr, "DrugDescription", RemoveXMLEscapeChars(medSubNode.InnerText.Trim()));
                        }

                        else if (i == "DrugCoded".ToUpper().Trim())
                        {
                            if (medSubNode.HasChildNodes == false) continue;
                            foreach (XmlNode medSubNode1 in medSubNode.ChildNodes)
                            {

                                string j = medSubNode1.Name.ToUpper().Trim();
                               
                                // ProductCode children come back pipe-joined with the trailing
                                // pipe removed, so several codes stay in one column with their
                                // qualifiers at matching positions.
                                if (j == "ProductCode".ToUpper().Trim())
                                {
                                    string strCode = "";
                                    string strQualifier = "";
                                    ReadSubNode_Product(medSubNode1, ref strCode, ref strQualifier);
                                    AddMedDataInRow(dr, "ProductCode", strCode);
                                    AddMedDataInRow(dr, "ProductQualifier", strQualifier);
                                }                                
                                else if (j == "DrugDBCode".ToUpper().Trim())
                                { 
                                    // DrugDBCode is skipped; only ProductCode, Strength and
                                    // DEASchedule are read from DrugCoded.
                                    continue;
                                }
                                else if (j == "Strength".ToUpper().Trim())
                                { 
                                    if (medSubNode.HasChildNodes == false) continue;
                                    foreach (XmlNode medSubNode2 in medSubNode1.ChildNodes)
                                    {
                                        string k = medSubNode2.Name.ToUpper().Trim();

                                        // StrengthValue is read as plain text, while StrengthForm
                                        // and StrengthUnitOfMeasure are read from their first
                                        // child. An empty form or unit element makes ChildNodes[0]
                                        // null, which throws NullReferenceException and is
                                        // rethrown.
                                        if (k == "StrengthValue".ToUpper().Trim())
                                        {
                                            string StrValue = RemoveXMLEscapeChars(medSubNode2.InnerText.Trim());

                                            AddMedDataInRow(dr, "StrengthValue", StrValue);

                                        }
                                        else if (k == "StrengthForm".ToUpper().Trim())
                                        {
                                            string StrForm = RemoveXMLEscapeChars(medSubNode2.ChildNodes[0].InnerText.Trim());

                                            AddMedDataInRow(dr, "StrengthForm", StrForm);

                                        }
                                        else if (k == "StrengthUnitOfMeasure".ToUpper().Trim())
                                        {
                                            string StrUnits = RemoveXMLEscapeChars(medSubNode2.ChildNodes[0].InnerText.Trim());

                                            AddMedDataInRow(dr, "StrengthUnitOfMeasure", StrUnits);
                                        }
                                        else
                                        {
                                           

                                            continue;
                                        }
                                    }
                                }
                                else if (j == "DEASchedule".ToUpper().Trim())
                                {
                                    // The schedule is taken from the first child's text. The five
                                    // listed codes are replaced by C1 through C5, compared without
                                    // regard to case, and any other value is stored as sent.
                                    string Schedule = RemoveXMLEscapeChars(medSubNode1.ChildNodes[0].InnerText.Trim());

                                   

                                    if (Schedule.ToUpper().Trim() == "C48672") Schedule = "C1";
                                    else if (Schedule.ToUpper().Trim() == "C48675") Schedule = "C2";
                                    else if (Schedule.ToUpper().Trim() == "C48676") Schedule = "C3";
                                    else if (Schedule.ToUpper().Trim() == "C48677") Schedule = "C4";
                                    else if (Schedule.ToUpper().Trim() == "C48679") Schedule = "C5";

                                    AddMedDataInRow(dr, "DEASchedule", Schedule);

                                }
                              
                                else
                                {
                                    
                                    continue;
                                }
                            }

                        }
                        else if (i == "Quantity".ToUpper().Trim())
                        {
                            // Value and CodeListQualifier are read as text, while
                            // QuantityUnitOfMeasure is read from its first child, so an empty unit
                            // element throws. Children are matched by uppercased name without
                            // trimming.
                            if (medSubNode.HasChildNodes == false) continue;
                            foreach (XmlNode medSubNode1 in medSubNode.ChildNodes)
                            {
                                string j = medSubNode1.Name.ToUpper();

                                if (j == "Value".ToUpper().Trim())
                                {
                                    string Quantity = RemoveXMLEscapeChars(medSubNode1.InnerText.Trim());

                                   

                                    AddMedDataInRow(dr, "Quantity", Quantity);
                                }
                                else if (j == "CodeListQualifier".ToUpper().Trim())
                                {
                                    AddMedDataInRow(dr, "CodeListQualifier", RemoveXMLEscapeChars(medSubNode1.InnerText.Trim()));
                                }
                                else if (j == "QuantityUnitOfMeasure".ToUpper().Trim())
                                {
                                    string QtyUnits = RemoveXMLEscapeChars(medSubNode1.ChildNodes[0].InnerText.Trim());

                                   

                                    AddMedDataInRow(dr, "QuantityUnitOfMeasure", QtyUnits);
                                }
                                else
                                {
                                    
                                    continue;

                                }

                            }

                        }
                        else if (i == "DaysSupply".ToUpper().Trim())
                        {
                            AddMedDataInRow(dr, "DaysSupply", RemoveXMLEscapeChars(medSubNode.InnerText.Trim()));
                        }
                        else if (i == "WrittenDate".ToUpper().Trim())
                        {
                            // Starts from CurrentDate, so a WrittenDate without a Date or DateTime
                            // child stores the date of the last GenerateUniqueStringId call, or
                            // year 0001 if none was made. The same default applies to
                            // LastFillDate, EffectiveDate and OtherMedicationDate below.
                            DateTime dtWD = CurrentDate;
                            ReadSubNode_Date(medSubNode, ref dtWD);
                            AddMedDataInRow(dr, "WrittenDate", dtWD.ToString("MM/dd/yyyy"));
                        }
                        else if (i == "LastFillDate".ToUpper().Trim())
                        {
                            DateTime dtLFD = CurrentDate;
                            ReadSubNode_Date(medSubNode, ref dtLFD);

                            AddMedDataInRow(dr, "LastFillDate", dtLFD.ToString("MM/dd/yyyy"));
                        }
                        else if (i == "EffectiveDate".ToUpper().Trim())
                        {
                            DateTime dt = CurrentDate;
                            ReadSubNode_Date(medSubNode, ref dt);
                            AddMedDataInRow(dr, "EffectiveDate", dt.ToString("MM/dd/yyyy"));
                        }
                        else if (i == "Substitutions".ToUpper().Trim())
                        {

                            AddMedDataInRow(dr, "Substitutions", RemoveXMLEscapeChars(medSubNode.InnerText.Trim()));
                        }
                        else if (i == "NumberOfRefills".ToUpper().Trim())
                        {

                            AddMedDataInRow(dr, "NumberOfRefills", RemoveXMLEscapeChars(medSubNode.InnerText.Trim()));
                        }
                        else if (i == "Sig".ToUpper().Trim())
                        {
                            // Only the first child of Sig is read as the sig text, and an empty
                            // Sig makes ChildNodes[0] null, which throws.
                            AddMedDataInRow(dr, "SigText", RemoveXMLEscapeChars(medSubNode.ChildNodes[0].InnerText.Trim()));

                        }
                        else if (i == "Note".ToUpper().Trim() || i == "Notes".ToUpper().Trim())
                        {
                            AddMedDataInRow(dr, "Note", RemoveXMLEscapeChars(medSubNode.InnerText.Trim()));

                        }
                        else if (i == "RxFillIndicator".ToUpper().Trim())
                        {
                            AddMedDataInRow(dr, "RxFillIndicator", RemoveXMLEscapeChars(medSubNode.InnerText.Trim()));
                        }
                        else if (i == "PriorAuthorization".ToUpper().Trim())
                        {
                            AddMedDataInRow(dr, "PriorAuthorization", RemoveXMLEscapeChars(medSubNode.InnerText.Trim()));
                        }
                        else if (i == "DrugCoverageStatusCode".ToUpper().Trim())
                        {
                            AddMedDataInRow(dr, "DrugCoverageStatusCode", RemoveXMLEscapeChars(medSubNode.InnerText.Trim()));
                        }

                        else if (i == "DeliveryRequest".ToUpper().Trim())
                        {
                            AddMedDataInRow(dr, "DeliveryRequest", RemoveXMLEscapeChars(medSubNode.InnerText.Trim()));
                        }
                        else if (i == "DeliveryLocation".ToUpper().Trim())
                        {
                            AddMedDataInRow(dr, "DeliveryLocation", RemoveXMLEscapeChars(medSubNode.InnerText.Trim()));
                        }
                        else if (i == "FlavoringRequested".ToUpper().Trim())
                        {
                            AddMedDataInRow(dr, "FlavoringRequested", RemoveXMLEscapeChars(medSubNode.InnerText.Trim()));
                        }

                        else if (i == "DONOTFILL")
                        {
                            AddMedDataInRow(dr, "DoNotFill", RemoveXMLEscapeChars(medSubNode.InnerText.Trim()));
                        }
                        else if (i == "OtherMedicationDate".ToUpper().Trim())
                        {
                            // A qualifier equal to EffectiveDate, compared without regard to case,
                            // sends the date to the EffectiveDate column and overwrites any value
                            // from an EffectiveDate element. Any other qualifier, including an
                            // empty one, is stored with its date in the two OtherMedicationDate
                            // columns.
                            DateTime dtWD = CurrentDate;
                            string Qualifier = "";
                            ReadSubNode_OtherMedicationDate(medSubNode, ref dtWD, ref Qualifier);
                            if (Qualifier.ToUpper().Trim() == "EffectiveDate".ToUpper().Trim())
                            {
                                AddMedDataInRow(dr, "EffectiveDate", dtWD.ToString("MM/dd/yyyy"));
                            }
                            else
                            {
                                AddMedDataInRow(dr, "OtherMedicationDateQualifier", Qualifier.Trim());
                                AddMedDataInRow(dr, "OtherMedicationDate", dtWD.ToString("MM/dd/yyyy"));
                            }
                        }
                        else if (i == "CompoundInformation".ToUpper().Trim())
                        {
                            // CompoundInformation is skipped entirely, so compound ingredients are
                            // not stored.
                            continue;
                        }
                        else if (i == "DiagnosisCode".ToUpper().Trim())
                        {
                            AddMedDataInRow(dr, "DiagnosisCode", RemoveXMLEscapeChars(medSubNode.InnerText.Trim()));
                        }

                        else if (i == "Diagnosis".ToUpper().Trim())
                        {
                            if (medSubNode.HasChildNodes == false) continue;
                            foreach (XmlNode medSubNode1 in medSubNode.ChildNodes)
                            {

                                string j = medSubNode1.Name.ToUpper();

                                // Only the Primary diagnosis is read; Secondary and any other
                                // children are skipped. With several Primary elements the last one
                                // wins.
                                if (j == "Primary".ToUpper().Trim())
                                {
                                    string strDiagnosisCode = "";

                                    string Code = "";
                                    string Qualifier = "";
                                    string Desc = "";
                                    ReadSubNode_Diagnosis(medSubNode1, ref Code, ref Qualifier, ref Desc);
                                    // The label depends on the qualifier, compared with exact
                                    // case. ABF, DX, 1 and 2 become "ICD-10-CM : code", LD becomes
                                    // "SNOMED : code", and anything else keeps its own qualifier.
                                    // For example, qualifier ABF, code X1 and description D give
                                    // "ICD-10-CM : X1 [ D ]". A missing code or qualifier stores
                                    // "", and that also overwrites a value from a DiagnosisCode
                                    // element.
                                    if (Qualifier != "" && Code != "")
                                    {
                                        if (Qualifier == "ABF" || Qualifier == "DX" || Qualifier == "1" || Qualifier == "2") strDiagnosisCode = "ICD-10-CM : " + Code;
                                        else if (Qualifier == "LD") strDiagnosisCode = "SNOMED : " + Code;
                                        else strDiagnosisCode = Qualifier + " : " + Code;
                                        if (Desc != "") strDiagnosisCode = strDiagnosisCode + " [ " + Desc + " ]";

                                    }

                                    AddMedDataInRow(dr, "DiagnosisCode", strDiagnosisCode);
                                }
                                else
                                {
                                    continue;
                                }
                            }
                        }
                        else if (i == "OriginalRxNo".ToUpper().Trim())
                        {
                            AddMedDataInRow(dr, "OriginalRxNo", RemoveXMLEscapeChars(medSubNode.InnerText.Trim()));
                        }
                        else if (i == "PrescriptionDate".ToUpper().Trim())
                        {
                            AddMedDataInRow(dr, "PrescriptionDate", RemoveXMLEscapeChars(medSubNode.InnerText.Trim()));
                        }
                        else if (i == "PrescribedQty".ToUpper().Trim())
                        {
                            AddMedDataInRow(dr, "PrescribedQty", RemoveXMLEscapeChars(medSubNode.InnerText.Trim()));
                        }
                        else if (i == "PrescribedDays".ToUpper().Trim())
                        {
                            AddMedDataInRow(dr, "PrescribedDays", RemoveXMLEscapeChars(medSubNode.InnerText.Trim()));
                        }
                        else if (i == "QtyRem".ToUpper().Trim())
                        {
                            AddMedDataInRow(dr, "QtyRem", RemoveXMLEscapeChars(medSubNode.InnerText.Trim()));
                        }
                        else if (i == "RefillRem".ToUpper().Trim())
                        {
                            AddMedDataInRow(dr, "RefillRem", RemoveXMLEscapeChars(medSubNode.InnerText.Trim()));
                        }
                        else if (i == "Pharmacist".ToUpper().Trim())
                        {
                            AddMedDataInRow(dr, "Pharmacist", RemoveXMLEscapeChars(medSubNode.InnerText.Trim()));
                        }
                        else
                        {
                           
                            continue;
                        }
                    }
                    // Appended, so medication rows keep document order within a message and after
                    // rows from earlier calls.
                    dtDrug.Rows.Add(dr);
                    dtDrug.AcceptChanges();
                }
            }

            catch (Exception ex)
            {
                throw ex;

            }

        }

        //ReadXMLFile To XMLDataTables  
        public void ReadXMLDataMessage(string XmlMessage, ref string MsgType, ref DataTable dtHeader, ref DataTable dtFacility, ref DataTable dtPrescriber, ref DataTable dtPatient, ref DataTable dtCOB, ref DataTable dtObservation, ref DataTable dtDrug, ref DataTable dtResponse, ref DataTable dtAllergy, ref DataTable dtPharmacy)

        {
            // Parses a full message into the ref tables. The header table is always rebuilt and
            // prescriber rows are cleared first. Allergy, COB, observation, drug, response and
            // pharmacy rows are kept if present and added to, so callers reusing tables across
            // messages must clear them themselves. Facility and patient tables are replaced per
            // node. A parse, validation or column error is rethrown.
            try
            {

                XmlDataDocument xmlDataDocument = new XmlDataDocument();
                // Null resolver: DTDs and external entities named in the message are not fetched
                // while loading.
                xmlDataDocument.XmlResolver = null;

                try
                {
                    xmlDataDocument.LoadXml(XmlMessage);
                }

                catch (Exception ex)
                {
                    throw ex;
                }

                // MsgType is cleared before validation, so after an invalid-message exception the
                // caller's variable holds "" instead of the type of a previous message.
                MsgType = "";

                bool blnValid = false;

                // The first element named Header or Body anywhere in the document is used,
                // searched by qualified name, so a namespace-prefixed tag would not match. Item(0)
                // returns null on an empty list, so these assignments do not throw before the
                // count check.
                XmlNodeList headerOR = xmlDataDocument.GetElementsByTagName("Header");

                XmlNode headerNode = headerOR.Item(0);

                XmlNode bodyNode = xmlDataDocument.GetElementsByTagName("Body").Item(0);

                if (headerOR.Count > 0)
                {
                    headerNode = headerOR.Item(0);

                    XmlNodeList BodyOR = xmlDataDocument.GetElementsByTagName("Body");

                    if (BodyOR.Count > 0)
                    {
                        bodyNode = BodyOR.Item(0);

                        // The message type is the uppercased name of Body's first child, for
                        // example NEWRX for a NewRx element. A Body with no child nodes makes
                        // ChildNodes[0] null, which throws NullReferenceException instead of the
                        // invalid-message exception.
                        MsgType = bodyNode.ChildNodes[0].Name.ToUpper().Trim();

                        blnValid = true;

                    }

                }

                // Missing Header or Body ends the call here, before any table is touched.
                if (blnValid == false)

                { throw new Exception("Invalid XML Message."); }


                // The header schema is built the same way in all three public readers; a header
                // column added here needs the same change in ReadVerifyErrorStatusMessage and
                // ReadRxFillIndicatorChangeMessage.
                dtHeader = new DataTable();

                dtHeader.Columns.Add("To", typeof(string));
                dtHeader.Columns.Add("From", typeof(string));
                dtHeader.Columns.Add("MessageID", typeof(string));
                dtHeader.Columns.Add("RelatesToMessageID", typeof(string));
                dtHeader.Columns.Add("SentTime", typeof(string));
                dtHeader.Columns.Add("PrescriberOrderNumber", typeof(string));
                dtHeader.Columns.Add("RxReferenceNumber", typeof(string));
                dtHeader.Columns.Add("SenderSoftwareDeveloper", typeof(string));
                dtHeader.Columns.Add("SenderSoftwareProduct", typeof(string));
                dtHeader.Columns.Add("SenderSoftwareVersionRelease", typeof(string));
                dtHeader.Columns.Add("DigestValue", typeof(string));
                dtHeader.Columns.Add("SignatureValue", typeof(string));
                dtHeader.Columns.Add("X509Data", typeof(string));
                dtHeader.Columns.Add("DigitalSignatureIndicator", typeof(string));

                try
                {                  
                    // Clear removes the rows but keeps the columns, so ReadNode_Prescriber then
                    // sees zero rows and replaces the table with a fresh schema. A null table
                    // makes Clear throw, and the empty catch ignores that.
                    dtPrescriber.Clear();
                }
                catch { }
                DataRow dr = dtHeader.NewRow();
                // Only direct Header children with the names below are copied. SenderSoftware and
                // DigitalSignature are read through their own helpers, and unknown children are
                // skipped.
                foreach (XmlNode headerSubNode in headerNode.ChildNodes)
                {

                    string i = headerSubNode.Name.ToUpper().Trim();
                    if (i == "To".ToUpper().Trim())
                    {
                        AddMedDataInRow(dr, "To", RemoveXMLEscapeChars(headerSubNode.InnerText.Trim()));

                    }
                    else if (i == "From".ToUpper().Trim())
                    {

                        AddMedDataInRow(dr, "From", RemoveXMLEscapeChars(headerSubNode.InnerText.Trim()));

                    }

                    else if (i == "MessageID".ToUpper().Trim())
                    {

                        AddMedDataInRow(dr, "MessageID", RemoveXMLEscapeChars(headerSubNode.InnerText.Trim()));

                    }
                    else if (i == "RelatesToMessageID".ToUpper().Trim())
                    {
                        AddMedDataInRow(dr, "RelatesToMessageID", RemoveXMLEscapeChars(headerSubNode.InnerText.Trim()));
                    }
                    else if (i == "SentTime".ToUpper().Trim())
                    {
                        AddMedDataInRow(dr, "SentTime", RemoveXMLEscapeChars(headerSubNode.InnerText.Trim()));
                    }
                    else if (i == "PrescriberOrderNumber".ToUpper().Trim())
                    {
                        AddMedDataInRow(dr, "PrescriberOrderNumber", RemoveXMLEscapeChars(headerSubNode.InnerText.Trim()));
                    }
                    else if (i == "DigitalSignature".ToUpper().Trim())
                    {
                        string strDigestValue = "";
                        string strSignatureValue = "";
                        string strX509Data = "";
                        string DigitalSignatureIndicator = "";
                        ReadNode_DigitalSignature(headerSubNode, ref strDigestValue, ref strSignatureValue, ref strX509Data, ref DigitalSignatureIndicator);
                        AddMedDataInRow(dr, "DigestValue", strDigestValue);
                        AddMedDataInRow(dr, "SignatureValue", strSignatureValue);
                        AddMedDataInRow(dr, "X509Data", strX509Data);
                        AddMedDataInRow(dr, "DigitalSignatureIndicator", DigitalSignatureIndicator);
                    }
                    else if (i == "SenderSoftware".ToUpper().Trim())
                    {
                        string SenderSoftwareDeveloper = "";
                        string SenderSoftwareProduct = "";
                        string SenderSoftwareVersionRelease = "";
                        ReadNode_SenderSoftware(headerSubNode, ref SenderSoftwareDeveloper, ref SenderSoftwareProduct, ref SenderSoftwareVersionRelease);
                        AddMedDataInRow(dr, "SenderSoftwareDeveloper", SenderSoftwareDeveloper);
                        AddMedDataInRow(dr, "SenderSoftwareProduct", SenderSoftwareProduct);
                        AddMedDataInRow(dr, "SenderSoftwareVersionRelease", SenderSoftwareVersionRelease);
                    }
                    else if (i == "RxReferenceNumber".ToUpper().Trim())
                    {
                        AddMedDataInRow(dr, "RxReferenceNumber", RemoveXMLEscapeChars(headerSubNode.InnerText.Trim()));
                    }
                    else
                    {
                        continue;
                    }
                }
                // The header row is inserted even when no field matched, so the header table
                // always has exactly one row after a valid message.
                dtHeader.Rows.InsertAt(dr, 0);
                dtHeader.AcceptChanges();
                if (MsgType.Length > 0)
                {
                    if (MsgType == "ERROR" || MsgType == "STATUS" || MsgType == "VERIFY")
                    {
                        string strCode = "";
                        string strDescription = "";
                        string strStatus = "";

                        ReadNode_Status(bodyNode.ChildNodes[0], ref strCode, ref strDescription, ref strStatus);

                    }
                    else
                    {
                        // Every direct child of the message element is sent to a reader by its
                        // uppercased name, and empty sections are skipped before any reader runs.
                        foreach (XmlNode nodeOrderResponse in bodyNode.ChildNodes[0].ChildNodes)
                        {
                            string ch = nodeOrderResponse.Name.ToUpper().Trim();
                            if (ch == "AllergyOrAdverseEvent".ToUpper().Trim())
                            {
                                if (nodeOrderResponse.HasChildNodes == false) continue;
                                ReadNode_Allergy(nodeOrderResponse, ref dtAllergy);
                            }
                            else if (ch == "BenefitsCoordination".ToUpper().Trim())
                            {
                                if (nodeOrderResponse.HasChildNodes == false) continue;
                                ReadNode_COB(nodeOrderResponse, ref dtCOB);
                            }
                            else if (ch == "OBSERVATION")
                            {
                                if (nodeOrderResponse.HasChildNodes == false) continue;
                                ReadNode_Observation(nodeOrderResponse, ref dtObservation);
                            }
                            else if (ch == "PHARMACY")
                            {
                                // A failure in the pharmacy section is ignored here, so the rest
                                // of the message is still read.
                                try
                                {
                                    if (nodeOrderResponse.HasChildNodes == false) continue;
                                    ReadNode_Pharmacy(nodeOrderResponse, ref dtPharmacy);
                                }
                                catch { }
                            }
                            else if (ch == "PATIENT")
                            {
                                if (nodeOrderResponse.HasChildNodes == false) continue;
                                ReadNode_Patient(nodeOrderResponse, ref dtPatient);
                            }
                            else if (ch == "PRESCRIBER")
                            {
                                if (nodeOrderResponse.HasChildNodes == false) continue;
                                ReadNode_Prescriber(nodeOrderResponse, ref dtPrescriber);
                            }
                            else if (ch == "SUPERVISOR")
                            {
                                // Supervisor and FollowUpPrescriber share the prescriber reader
                                // and table; the PrescriberType column holds the uppercased
                                // element name that tells the rows apart.
                                if (nodeOrderResponse.HasChildNodes == false) continue;
                                ReadNode_Prescriber(nodeOrderResponse, ref dtPrescriber);
                            }
                            else if (ch == "FollowUpPrescriber".ToUpper().Trim())
                            {
                                if (nodeOrderResponse.HasChildNodes == false) continue;
                                ReadNode_Prescriber(nodeOrderResponse, ref dtPrescriber);
                            }
                            else if (ch == "MEDICATIONPRESCRIBED")
                            {
                                if (nodeOrderResponse.HasChildNodes == false) continue;
                                // All four medication kinds go into dtDrug, and its medType column
                                // records which kind each row came from.
                                ReadNode_Medication(nodeOrderResponse, ref dtDrug);
                            }
                            else if (ch == "MedicationResponse".ToUpper().Trim())
                            {
                                if (nodeOrderResponse.HasChildNodes == false) continue;
                                ReadNode_Medication(nodeOrderResponse, ref dtDrug);
                            }
                            else if (ch == "MEDICATIONDISPENSED")
                            {
                                if (nodeOrderResponse.HasChildNodes == false) continue;
                                ReadNode_Medication(nodeOrderResponse, ref dtDrug);
                            }
                            else if (ch == "MEDICATIONREQUESTED")
                            {
                                if (nodeOrderResponse.HasChildNodes == false) continue;
                                ReadNode_Medication(nodeOrderResponse, ref dtDrug);
                            }
                            else if (ch == "FACILITY")
                            {
                                if (nodeOrderResponse.HasChildNodes == false) continue;
                                ReadNode_Facility(nodeOrderResponse, ref dtFacility);
                            }
                            else if (ch == "RESPONSE")
                            {
                                if (nodeOrderResponse.HasChildNodes == false) continue;
                                // Only one Response node is expected per message, but each one
                                // found adds its own row at position 0 of dtResponse.
                                ReadNode_Response(nodeOrderResponse, ref dtResponse);
                            }
                            else if (ch == "REQUEST")
                            {
                                // A Request section is recognised but nothing is read from it.
                                if (nodeOrderResponse.HasChildNodes == false) continue;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                throw ex;

            }

        }

        //ReadXMLFiletOT Verify,Error,Status Tables
        public void ReadVerifyErrorStatusMessage(string XmlMessage, ref string MsgType, ref DataTable dtHeader, ref DataTable dtStatus)

        {

            // Reads the header of a message and, for Error, Status and Verify messages, one status
            // row. It validates and builds the header table exactly as ReadXMLDataMessage does, so
            // a change to header parsing there has to be repeated here.
            try
            {

                XmlDataDocument xmlDataDocument = new XmlDataDocument();
                xmlDataDocument.XmlResolver = null;

                try
                {
                    xmlDataDocument.LoadXml(XmlMessage);
                }

                catch (Exception ex)
                {
                    throw ex;
                }

                // Cleared before validation so a failed call does not leave an old message type in
                // the caller's variable.
                MsgType = "";

                bool blnValid = false;

                XmlNodeList headerOR = xmlDataDocument.GetElementsByTagName("Header");

                XmlNode headerNode = headerOR.Item(0);

                XmlNode bodyNode = xmlDataDocument.GetElementsByTagName("Body").Item(0);

                if (headerOR.Count > 0)
                {
                    headerNode = headerOR.Item(0);

                    XmlNodeList BodyOR = xmlDataDocument.GetElementsByTagName("Body");

                    if (BodyOR.Count > 0)
                    {
                        bodyNode = BodyOR.Item(0);

                        // The type comes from Body's first child, uppercased; a Body with no
                        // children throws NullReferenceException here.
                        MsgType = bodyNode.ChildNodes[0].Name.ToUpper().Trim();

                        blnValid = true;

                    }

                }

                if (blnValid == false)

                { throw new Exception("Invalid XML Message."); }


                // Rebuilt on every call, so the caller's previous header table is replaced rather
                // than appended to.
                dtHeader = new DataTable();

                dtHeader.Columns.Add("To", typeof(string));
                dtHeader.Columns.Add("From", typeof(string));
                dtHeader.Columns.Add("MessageID", typeof(string));
                dtHeader.Columns.Add("RelatesToMessageID", typeof(string));
                dtHeader.Columns.Add("SentTime", typeof(string));
                dtHeader.Columns.Add("PrescriberOrderNumber", typeof(string));
                dtHeader.Columns.Add("RxReferenceNumber", typeof(string));

                dtHeader.Columns.Add("SenderSoftwareDeveloper", typeof(string));
                dtHeader.Columns.Add("SenderSoftwareProduct", typeof(string));
                dtHeader.Columns.Add("SenderSoftwareVersionRelease", typeof(string));
                dtHeader.Columns.Add("DigestValue", typeof(string));
                dtHeader.Columns.Add("SignatureValue", typeof(string));
                dtHeader.Columns.Add("X509Data", typeof(string));
                dtHeader.Columns.Add("DigitalSignatureIndicator", typeof(string));

                // Header children are read into a single row; unknown names are skipped, and a
                // repeated field keeps its last value.
                DataRow drHeader = dtHeader.NewRow();
                foreach (XmlNode headerSubNode in headerNode.ChildNodes)
                {

                    string i = headerSubNode.Name.ToUpper().Trim();
                    if (i == "To".ToUpper().Trim())
                    {
                        AddMedDataInRow(drHeader, "To", RemoveXMLEscapeChars(headerSubNode.InnerText.Trim()));

                    }
                    else if (i == "From".ToUpper().Trim())
                    {

                        AddMedDataInRow(drHeader, "From", RemoveXMLEscapeChars(headerSubNode.InnerText.Trim()));

                    }

                    else if (i == "MessageID".ToUpper().Trim())
                    {

                        AddMedDataInRow(drHeader, "MessageID", RemoveXMLEscapeChars(headerSubNode.InnerText.Trim()));

                    }
                    else if (i == "RelatesToMessageID".ToUpper().Trim())
                    {
                        AddMedDataInRow(drHeader, "RelatesToMessageID", RemoveXMLEscapeChars(headerSubNode.InnerText.Trim()));
                    }
                    else if (i == "SentTime".ToUpper().Trim())
                    {
                        AddMedDataInRow(drHeader, "SentTime", RemoveXMLEscapeChars(headerSubNode.InnerText.Trim()));
                    }
                    else if (i == "PrescriberOrderNumber".ToUpper().Trim())
                    {
                        AddMedDataInRow(drHeader, "PrescriberOrderNumber", RemoveXMLEscapeChars(headerSubNode.InnerText.Trim()));
                    }
                    else if (i == "DigitalSignature".ToUpper().Trim())
                    {
                        string strDigestValue = "";
                        string strSignatureValue = "";
                        string strX509Data = "";
                        string DigitalSignatureIndicator = "";
                        ReadNode_DigitalSignature(headerSubNode, ref strDigestValue, ref strSignatureValue, ref strX509Data, ref DigitalSignatureIndicator);
                        AddMedDataInRow(drHeader, "DigestValue", strDigestValue);
                        AddMedDataInRow(drHeader, "SignatureValue", strSignatureValue);
                        AddMedDataInRow(drHeader, "X509Data", strX509Data);
                        AddMedDataInRow(drHeader, "DigitalSignatureIndicator", DigitalSignatureIndicator);
                    }
                    else if (i == "SenderSoftware".ToUpper().Trim())
                    {
                        string SenderSoftwareDeveloper = "";
                        string SenderSoftwareProduct = "";
                        string SenderSoftwareVersionRelease = "";
                        ReadNode_SenderSoftware(headerSubNode, ref SenderSoftwareDeveloper, ref SenderSoftwareProduct, ref SenderSoftwareVersionRelease);
                        AddMedDataInRow(drHeader, "SenderSoftwareDeveloper", SenderSoftwareDeveloper);
                        AddMedDataInRow(drHeader, "SenderSoftwareProduct", SenderSoftwareProduct);
                        AddMedDataInRow(drHeader, "SenderSoftwareVersionRelease", SenderSoftwareVersionRelease);
                    }
                    else if (i == "RxReferenceNumber".ToUpper().Trim())
                    {
                        AddMedDataInRow(drHeader, "RxReferenceNumber", RemoveXMLEscapeChars(headerSubNode.InnerText.Trim()));
                    }
                    else
                    {
                        continue;
                    }
                }
                dtHeader.Rows.InsertAt(drHeader, 0);
                dtHeader.AcceptChanges();
                if (MsgType.Length > 0)
                {
                    // A node name is never empty, so after validation this branch always runs and
                    // dtStatus is always replaced. For message types other than the three below,
                    // the caller gets an empty table with the three status columns instead of its
                    // old one.
                    dtStatus = new DataTable();

                    dtStatus.Columns.Add("Code", typeof(string));
                    dtStatus.Columns.Add("Description", typeof(string));
                    dtStatus.Columns.Add("FreeText", typeof(string));

                    // Only these three uppercased types produce a status row.
                    if (MsgType == "ERROR" || MsgType == "STATUS" || MsgType == "VERIFY")
                    {
                        DataRow dr = dtStatus.NewRow();
                        string strCode = "";
                        string strDescription = "";
                        string strStatus = "";

                        // Code and Description come from the message element or a nested
                        // VerifyStatus. FreeText keeps the trailing pipe that ReadNode_Status
                        // adds, so a note reads "text|".
                        ReadNode_Status(bodyNode.ChildNodes[0], ref strCode, ref strDescription, ref strStatus);
                        AddMedDataInRow(dr, "Code", strCode);
                        AddMedDataInRow(dr, "Description", strDescription);
                        AddMedDataInRow(dr, "FreeText", strStatus);
                        // Exactly one status row is stored, at position 0 of the new table.
                        dtStatus.Rows.InsertAt(dr, 0);
                        dtStatus.AcceptChanges();
                    }

                }

            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        //ReadXMLFile To Table RxFillIndicatorChange
        public void ReadRxFillIndicatorChangeMessage(string XmlMessage, ref string MsgType, ref DataTable dtHeader, ref string RxFillIndicator)

        {

            // Reads the header and, for an RxFillIndicatorChange message, the fill indicator text.
            // The validation and header table are built exactly as in the other two public
            // readers.
            try
            {

                XmlDataDocument xmlDataDocument = new XmlDataDocument();
                xmlDataDocument.XmlResolver = null;

                try
                {
                    xmlDataDocument.LoadXml(XmlMessage);
                }

                catch (Exception ex)
                {
                    throw ex;
                }

                // Cleared first so a failed call does not leave an old type behind in the caller's
                // variable.
                MsgType = "";

                bool blnValid = false;

                XmlNodeList headerOR = xmlDataDocument.GetElementsByTagName("Header");

                XmlNode headerNode = headerOR.Item(0);

                XmlNode bodyNode = xmlDataDocument.GetElementsByTagName("Body").Item(0);

                if (headerOR.Count > 0)
                {
                    headerNode = headerOR.Item(0);

                    XmlNodeList BodyOR = xmlDataDocument.GetElementsByTagName("Body");

                    if (BodyOR.Count > 0)
                    {
                        bodyNode = BodyOR.Item(0);

                        // Body's first child, uppercased, decides the type; an empty Body throws
                        // NullReferenceException here.
                        MsgType = bodyNode.ChildNodes[0].Name.ToUpper().Trim();

                        blnValid = true;

                    }

                }

                if (blnValid == false)

                { throw new Exception("Invalid XML Message."); }


                // Replaced on every call, with the same fourteen columns as the other readers.
                dtHeader = new DataTable();


                dtHeader.Columns.Add("To", typeof(string));
                dtHeader.Columns.Add("From", typeof(string));
                dtHeader.Columns.Add("MessageID", typeof(string));
                dtHeader.Columns.Add("RelatesToMessageID", typeof(string));
                dtHeader.Columns.Add("SentTime", typeof(string));
                dtHeader.Columns.Add("PrescriberOrderNumber", typeof(string));
                dtHeader.Columns.Add("RxReferenceNumber", typeof(string));
                dtHeader.Columns.Add("SenderSoftwareDeveloper", typeof(string));
                dtHeader.Columns.Add("SenderSoftwareProduct", typeof(string));
                dtHeader.Columns.Add("SenderSoftwareVersionRelease", typeof(string));
                dtHeader.Columns.Add("DigestValue", typeof(string));
                dtHeader.Columns.Add("SignatureValue", typeof(string));
                dtHeader.Columns.Add("X509Data", typeof(string));
                dtHeader.Columns.Add("DigitalSignatureIndicator", typeof(string));

                DataRow dr = dtHeader.NewRow();
                foreach (XmlNode headerSubNode in headerNode.ChildNodes)
                {

                    string i = headerSubNode.Name.ToUpper().Trim();
                    if (i == "To".ToUpper().Trim())
                    {
                        AddMedDataInRow(dr, "To", RemoveXMLEscapeChars(headerSubNode.InnerText.Trim()));

                    }
                    else if (i == "From".ToUpper().Trim())
                    {

                        AddMedDataInRow(dr, "From", RemoveXMLEscapeChars(headerSubNode.InnerText.Trim()));

                    }

                    else if (i == "MessageID".ToUpper().Trim())
                    {

                        AddMedDataInRow(dr, "MessageID", RemoveXMLEscapeChars(headerSubNode.InnerText.Trim()));

                    }
                    else if (i == "RelatesToMessageID".ToUpper().Trim())
                    {
                        AddMedDataInRow(dr, "RelatesToMessageID", RemoveXMLEscapeChars(headerSubNode.InnerText.Trim()));
                    }
                    else if (i == "SentTime".ToUpper().Trim())
                    {
                        AddMedDataInRow(dr, "SentTime", RemoveXMLEscapeChars(headerSubNode.InnerText.Trim()));
                    }
                    else if (i == "PrescriberOrderNumber".ToUpper().Trim())
                    {
                        AddMedDataInRow(dr, "PrescriberOrderNumber", RemoveXMLEscapeChars(headerSubNode.InnerText.Trim()));
                    }
                    else if (i == "DigitalSignature".ToUpper().Trim())
                    {
                        string strDigestValue = "";
                        string strSignatureValue = "";
                        string strX509Data = "";
                        string DigitalSignatureIndicator = "";
                        ReadNode_DigitalSignature(headerSubNode, ref strDigestValue, ref strSignatureValue, ref strX509Data, ref DigitalSignatureIndicator);
                        AddMedDataInRow(dr, "DigestValue", strDigestValue);
                        AddMedDataInRow(dr, "SignatureValue", strSignatureValue);
                        AddMedDataInRow(dr, "X509Data", strX509Data);
                        AddMedDataInRow(dr, "DigitalSignatureIndicator", DigitalSignatureIndicator);
                    }
                    else if (i == "SenderSoftware".ToUpper().Trim())
                    {
                        string SenderSoftwareDeveloper = "";
                        string SenderSoftwareProduct = "";
                        string SenderSoftwareVersionRelease = "";
                        ReadNode_SenderSoftware(headerSubNode, ref SenderSoftwareDeveloper, ref SenderSoftwareProduct, ref SenderSoftwareVersionRelease);
                        AddMedDataInRow(dr, "SenderSoftwareDeveloper", SenderSoftwareDeveloper);
                        AddMedDataInRow(dr, "SenderSoftwareProduct", SenderSoftwareProduct);
                        AddMedDataInRow(dr, "SenderSoftwareVersionRelease", SenderSoftwareVersionRelease);
                    }
                    else if (i == "RxReferenceNumber".ToUpper().Trim())
                    {
                        AddMedDataInRow(dr, "RxReferenceNumber", RemoveXMLEscapeChars(headerSubNode.InnerText.Trim()));
                    }
                    else
                    {
                        continue;
                    }
                }
                dtHeader.Rows.InsertAt(dr, 0);
                dtHeader.AcceptChanges();
                if (MsgType.Length > 0)
                {
                    // Compared against the uppercased name, matching the uppercased MsgType. For
                    // any other type RxFillIndicator is left as the caller passed it.
                    if (MsgType == "RxFillIndicatorChange".ToUpper())
                    {

                        if (bodyNode.ChildNodes[0].HasChildNodes)
                        {
                            // Only the first child's text is taken, escape-handled and trimmed; if
                            // the message element has no children, RxFillIndicator keeps the
                            // caller's value.
                            RxFillIndicator = RemoveXMLEscapeChars(bodyNode.ChildNodes[0].ChildNodes[0].InnerText.Trim());
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                throw ex;

            }

        }
    }
}
