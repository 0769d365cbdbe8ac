/*
 * Builds the outgoing SCRIPT-domain e-prescribing XML messages as strings. Each Create* method
 * reads the prescription, patient, prescriber, drug, pharmacy and settings rows through
 * ClsGeneral. It then asks the WriteNode_* builders for body fragments, joins them in a fixed
 * order, and passes the body to AddXMLWrapper, which adds the Message root, the Header and a Body
 * element named after the message type. The builders each use their own XmlTextWriter over a
 * string, and the caller splices their markup in with WriteRaw, so text is escaped only once, when
 * it is first written. Before building, the Create* methods refresh CurrentDate, and the ones that
 * write addresses reload dtMaster, because the header's SentTime and the address state codes read
 * those shared fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

//Data
using System.Data;

//Security
using System.Security.Cryptography;

//Input - Output
using System.IO;
using General = GARLADOR.ClaimProcess.General;
namespace GARLADOR.SurescriptXML
{
    /// <summary>
    /// Holds per-instance state (CurrentDate and the cached tables) that each Create* call
    /// overwrites before it builds. Two messages built at the same time on one instance would
    /// therefore read each other's values, so each message should be built by one call at a time.
    /// </summary>
    public class SendXMLMessage
    {
        /// <summary>
        /// Chooses the action element written by the enum overload of WriteNode_Response. With
        /// None, that method returns an empty string instead of a Response node.
        /// </summary>
        public enum ResponseType
        {
            None,
            Approved,
            ApprovedWithChanges,
            Denied,
            DeniedNewPrescriptionToFollow
        }

        /// <summary>
        /// Lists message kinds whose names match the strMsgType strings that the builders compare,
        /// such as "RxFill" and "RxRenewalRequest". The builders take plain strings, so a value's
        /// ToString() text is what has to match those comparisons exactly.
        /// </summary>
        public enum MessageType
        {
            RxRenewalRequest,
            CancelRxResponse,
            RxChangeRequest,
            RxFill,
            NewRx,
            RxRenewalResponse,
            CancelRx,
            RxChangeResponse,
            RxFillIndicatorChange,
            ErrorMsg,
            Status,
            Verify,
            Rxfill_MedTablet
        }

        /// <summary>
        /// Selects which medication element WriteNode_Medication opens (MedicationDispensed,
        /// MedicationRequested or MedicationPrescribed), and Dispensed also adds LastFillDate and
        /// Note.
        /// </summary>
        public enum MedicationType
        {
            Dispensed,
            Requested,
            Prescribed
        }

        /// <summary>
        /// Picks the hashing input in GetSHA1Hash: Directory hashes the upper-cased text as UTF-16,
        /// and Messaging hashes the text as given, as UTF-8.
        /// </summary>
        public enum TransactionType
        {
            Messaging,
            Directory
        }
        /// <summary>
        /// Supplies AddStringToLeft for the padded date and time strings in FormatDate and
        /// FormatTime.
        /// </summary>
        private General _General { get; set; }
        public DateTime CurrentDate;
        /// <summary>
        /// Gives database access (ReturnDataTable) and the server clock (ServerDate) for the
        /// connection string passed to the constructor.
        /// </summary>
        ClsGeneral gen { get; set; }
        /// <summary>
        /// Lookup rows that getMasterCode searches by recordid to turn a stored state value into
        /// its Code column. WriteSubNode_Address reads it, so it must be loaded before any address
        /// is written.
        /// </summary>
        private DataTable dtMaster = null;
        /// <summary>
        /// Settings rows, reloaded by each Create* method. Row 0's SureScriptMailboxID column is
        /// read as the mailbox ID passed to AddXMLWrapper.
        /// </summary>
        private DataTable dtSSMaster = null;
        /// <summary>
        /// Pharmacy rows loaded by the Create* methods and passed to WriteNode_Pharmacy, which only
        /// reads row 0.
        /// </summary>
        private DataTable dtPharmacy = null;

        /// <summary>
        /// Takes a UTC snapshot of the server clock right away, so AddXMLWrapper has a SentTime
        /// value even before a Create* method refreshes it.
        /// </summary>
        public SendXMLMessage(string ConnectionString)
        {
            _General = new General();
            gen = new ClsGeneral(ConnectionString);
            CurrentDate = gen.ServerDate().ToUniversalTime();
        }
        /// <summary>
        /// Writes the date as it is, without converting it, so callers pass UTC values such as
        /// CurrentDate. In the pattern, "T" and "Z" are not format specifiers and are copied as
        /// literal characters. The single "f" truncates to tenths, so 14:05:09.37 becomes
        /// T14:05:09.3Z.
        /// </summary>
        public static string FormatDateTimeToUTC(DateTime Date)
        {
            if (Date.ToString() == "") return "";
            else return Date.ToString("yyyy-MM-ddTHH:mm:ss.fZ");
        }
        /// <summary>
        /// Reads only text in exactly the FormatDateTimeToUTC pattern, with one fractional digit
        /// and a trailing Z, and throws FormatException on anything else. The "/" in the output
        /// pattern is the culture's date separator, so the returned text can use another separator
        /// under a non-invariant culture.
        /// </summary>
        public static string FormatUTCToDateTime(string Date)
        {
            if (Date.ToString() == "") return "";
            else
                return DateTime.ParseExact(Date.ToString(), "yyyy-MM-ddTHH:mm:ss.fZ",
                   System.Globalization.CultureInfo.InvariantCulture, 
                   System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal).ToString("MM/dd/yyyy");
        }
        /// <summary>
        /// Formats an incoming date to a string with a yyyyMMdd template
        /// </summary>
        /// <param name="Date"></param>
        /// <returns></returns>
        public string FormatDate(DateTime Date)
        {
            // Joins the year padded to 4, and the month and day each padded to 2, with "0" as the
            // padding string, giving eight digits with no separators.
            return _General.AddStringToLeft(Date.Year.ToString(), 4, "0") + _General.AddStringToLeft(Date.Month.ToString(), 2, "0") + _General.AddStringToLeft(Date.Day.ToString(), 2, "0");
        }

        public string FormatTime(DateTime Date)
        {
            // Builds HHmmss on a 24-hour clock, each part padded to two characters with "0", so
            // 9:05:07 gives 090507.
            return _General.AddStringToLeft(Date.Hour.ToString(), 2, "0") + _General.AddStringToLeft(Date.Minute.ToString(), 2, "0") + _General.AddStringToLeft(Date.Second.ToString(), 2, "0");
        }

        /// <summary>
        /// Reads the first eight bytes of a fresh GUID as a signed Int64, so the result can be
        /// negative. It is unique only as far as those eight random bytes are.
        /// </summary>
        public long GenerateUniqueIntegerID()
        {
            byte[] idBytes = Guid.NewGuid().ToByteArray();
            return BitConverter.ToInt64(idBytes, 0);
        }
        public string GenerateUniqueStringId()
        {           
            // This refreshes CurrentDate with the server time converted to UTC, as the Create*
            // methods do, so the SentTime written in the header stays in UTC.
            CurrentDate = gen.ServerDate().ToUniversalTime();
            try
            {
                // Starts at 1 so that the first multiplication keeps the first factor.
                long i = 1;
                foreach (byte b in Guid.NewGuid().ToByteArray())
                {
                    // Adds 1 to each byte so that a zero byte cannot zero the product. With 16
                    // factors of up to 256 each, the long overflows, and in the default unchecked
                    // context it wraps around instead of throwing.
                    i *= ((int)b + 1);
                }
                // Subtracts the ticks of the UTC timestamp just refreshed and prints the
                // difference as lowercase hexadecimal. A negative difference prints as its
                // 16-digit two's-complement form.
                return string.Format("{0:x}", i - CurrentDate.Ticks);
            }
            catch { return null; }
        }

     

        public string EncodeTo64(string toEncode)
        {
            // UTF-8 bytes are Base64 encoded, so "Rx" (bytes 0x52 0x78) becomes "Ung=". A null
            // argument fails on ToCharArray.
            byte[] toEncodeAsBytes = System.Text.Encoding.UTF8.GetBytes(toEncode.ToCharArray());
            string returnValue = System.Convert.ToBase64String(toEncodeAsBytes);
            return returnValue;
        }

        public string DecodeFrom64(string encodedData)
        {
            // Reverses EncodeTo64. Text that is not valid Base64 makes FromBase64String throw
            // FormatException, and the decoded bytes are read as UTF-8.
            byte[] encodedDataAsBytes = System.Convert.FromBase64String(encodedData);
            string returnValue = System.Text.Encoding.UTF8.GetString(encodedDataAsBytes);
            return returnValue;
        }

        /// <summary>
        /// Check if the string in question is empty
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public string CheckField(string field)
        {
            // A blank or whitespace-only value becomes four spaces rather than an empty string, so
            // the caller always gets a non-empty placeholder. Any other value is returned trimmed,
            // and null throws.
            if (field.Trim() != "")
            {
                return field.Trim();
            }
            else
                return "    ";
        }

        /// <summary>
        /// Removes the Special Characters from String
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public static string RemoveSpecialCharac(string Name)
        {
            // Removes line breaks and a fixed set of punctuation (the hyphen, period, quotes,
            // brackets and symbols) and then trims. Spaces between words stay, so "A.B-C (x)"
            // gives "ABC x". Characters outside the list, such as '#', '_' or '?', are kept.
            Name = Name.Replace("\r\n", "").Replace("\r", "").Replace("\n", "").Replace("*", "").Replace("(", "").Replace(")", "").Replace(",", "").
            Replace("%", "").Replace("`", "").Replace("~", "").Replace("^", "").Replace("&", "").Replace("$", "").Replace("!", "").Replace("-", "").
            Replace("@", "").Replace("$", "").Replace("!", "").Replace("'", "").Replace("\"", "").Replace(";", "").Replace(":", "").Replace("<", "").
            Replace(">", "").Replace(".", "").Replace("/", "").Replace("\\", "").Replace("{", "").Replace("}", "").Replace("[", "").Replace("]", "").
            Replace("|", "").Replace("=", "").Replace("+", "");
            return Name.Trim();
        }

        /// <summary>
        /// Get Mater Codes
        /// </summary>
        /// <param name="dtmaster"></param>
        /// <param name="State"></param>
        /// <param name="colname"></param>
        /// <returns></returns>
        private string getMasterCode(DataTable dtMaster, string State, string colname)
        {
            // An empty state skips the table lookup and yields an empty code, which makes
            // WriteSubNode_Address omit StateProvince.
            if (State == "") return "";

            else
            {
                // Matches the recordid column against the given text through a DataTable filter
                // expression. Only the first matching row is used, and a missing row gives "".
                // dtMaster must be loaded, because a null table throws here.
                DataRow[] dr = dtMaster.Select("recordid='" + State + "'");
                if (dr.Length != 0)
                    return dr[0][colname].ToString().Trim();
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Quotes a value as a SQL string literal
        /// </summary>
        private static string SqlValue(string value)
        {
            // Wraps the value in single quotes and doubles any quote inside it, so a'b becomes
            // 'a''b' and null becomes ''. This is how every query in the Create* methods embeds
            // caller and row values.
            return "'" + (value ?? "").Replace("'", "''") + "'";
        }

        #region "Get Strength"
        /// <summary>
        /// Matches case-insensitively by testing whether the lower-cased text contains each unit
        /// word or abbreviation, so "MG/ML" stops at the milligram test. A null qualifier throws at
        /// the first ToLower.
        /// </summary>
        public string GetStrengthDescription(string Qualifier)
        {
            // The order of the tests matters because of substring matches. "milligram" and
            // "microgram" both contain "gram", and "milliliter" contains "liter", so the more
            // specific units, and "kilogram", must be tested before "gram" and "liter". "mg" is also
            // tested before "gm". Empty or unmatched input gives the same default code.
            if (Qualifier == "") return "C38046";
            else if (Qualifier.ToLower().Contains("milligram") || Qualifier.ToLower().Contains("mg")) return "C28253";
            else if (Qualifier.ToLower().Contains("milliliter") || Qualifier.ToLower().Contains("ml")) return "C28254";
            else if (Qualifier.ToLower().Contains("unit")) return "C44278";
            else if (Qualifier.ToLower().Contains("microgram")) return "C48152";
            else if (Qualifier.ToLower().Contains("kilogram") || Qualifier.ToLower().Contains("kg")) return "C28252";
            else if (Qualifier.ToLower().Contains("gm") || Qualifier.ToLower().Contains("gram")) return "C48155";
            else if (Qualifier.ToLower().Contains("liter") || Qualifier.ToLower().Contains("lt")) return "C48505";
            else if (Qualifier.ToLower().Contains("capsule") || Qualifier.ToLower().Contains("capsule")) return "C25158";
            else return "C38046";
        }
        #endregion

        #region "CreateXMLMessages"

        /// <summary>
        /// Writes the complete document: the XML declaration, a Message root with version
        /// attributes, a Header of routing and identity fields chosen by strMsgType, and a Body
        /// holding one element named strMsgType whose content is strMessageBody, inserted without
        /// escaping. The settings table is accepted but not read here. strRelatesToMsgID, intRxNo,
        /// strPrescOrderNo and strDeliveredID must not be null, because their Length is read.
        /// </summary>
        public string AddXMLWrapper(DataTable dtSSSetting, string strMsgType, string strMessageBody, string From, string To, string strMessageID, string strRelatesToMsgID, string strPrescOrderNo, string strMailBoxID, string strDeliveredID, string intRxNo)
        {
            string strReturn;
            try
            {
                strReturn = "";
                StringWriterWithEncoding sw = new StringWriterWithEncoding(new StringBuilder(), Encoding.UTF8);
                XmlTextWriter strWriter = new XmlTextWriter(sw);

                // Writes the XML declaration. The builder helpers never call this, which lets
                // their fragments be spliced into this document.
                strWriter.WriteStartDocument();
                strWriter.WriteStartElement("Message");
                // All the version attributes carry the same fixed value. No parameter feeds them,
                // so changing a version means editing these literals.
                strWriter.WriteAttributeString("TransportVersion", "20170715");
                strWriter.WriteAttributeString("DatatypesVersion", "20170715");
                strWriter.WriteAttributeString("TransactionDomain", "SCRIPT");
                strWriter.WriteAttributeString("TransactionVersion", "20170715");
                strWriter.WriteAttributeString("StructuresVersion", "20170715");
                strWriter.WriteAttributeString("ECLVersion", "20170715");
                // Only RxFill declares the SCRIPT default namespace on the root. Every other type
                // gets just the xsd and xsi prefix declarations, and its elements stay in no
                // namespace.
                if (strMsgType == "RxFill")
                {
                    strWriter.WriteAttributeString("xmlns", "http://www.ncpdp.org/schema/SCRIPT");
                }
                else
                {
                    strWriter.WriteAttributeString("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
                    strWriter.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                }
                //Header 
                strWriter.WriteStartElement("Header");

                // Switch Qualifier depending upon the Destination
                string strMsgTypeInitials = strMsgType.Trim();
                // The routing comparison upper-cases the trimmed type, so "getmsg" or "GetMsg"
                // also routes to the fixed message-service recipient. RxFill goes to To with
                // qualifier C, and every other type with qualifier D.
                if (strMsgTypeInitials.ToUpper() == "GETMSG")
                {
                    strWriter.WriteStartElement("To");
                    strWriter.WriteAttributeString("Qualifier", "M"); //M = Surescripts Message Service
                    strWriter.WriteValue("surescripts");
                    strWriter.WriteEndElement();
                }
                else if (strMsgTypeInitials.ToUpper().Trim() == ("RxFill").ToUpper())
                {
                    strWriter.WriteStartElement("To");
                    strWriter.WriteAttributeString("Qualifier", "C"); //C = Commercial
                    strWriter.WriteValue(To);
                    strWriter.WriteEndElement();
                }
                else
                {
                    strWriter.WriteStartElement("To");
                    strWriter.WriteAttributeString("Qualifier", "D");
                    strWriter.WriteValue(To);
                    strWriter.WriteEndElement();
                }
                // The sender is always written with qualifier P, whatever the message type.
                strWriter.WriteStartElement("From");
                strWriter.WriteAttributeString("Qualifier", "P"); //P = NCPDP ID = Pharmacy or PBM ID
                strWriter.WriteValue(From);
                strWriter.WriteEndElement();

                strWriter.WriteElementString("MessageID", strMessageID);
                // RelatesToMessageID is written only when the caller passes a non-empty value, as
                // the reply-type messages do.
                if (strRelatesToMsgID.Length > 0)
                {
                    strWriter.WriteElementString("RelatesToMessageID", strRelatesToMsgID);
                }

                string dtSendTime;
                // CurrentDate has to be refreshed by the caller beforehand, as each Create* method
                // does at its start; otherwise SentTime shows the time of the last refresh or of
                // construction.
                dtSendTime = FormatDateTimeToUTC(CurrentDate);
                
                strWriter.WriteElementString("SentTime", dtSendTime);


                strWriter.WriteStartElement("SenderSoftware");
                strWriter.WriteElementString("SenderSoftwareDeveloper", "NorleVik Solutions (LLC)");
                strWriter.WriteElementString("SenderSoftwareProduct", "AdvancedRx");
                strWriter.WriteElementString("SenderSoftwareVersionRelease", "1.X");
                strWriter.WriteEndElement();
                // These reference numbers go into the header only for the three listed request and
                // response types, and each one only when it is non-empty. RxFill carries only
                // RxReferenceNumber, and other types carry neither.
                if (strMsgType == "RxRenewalRequest" | strMsgType == "RxChangeRequest" | strMsgType == "CancelRxResponse")
                {
                    if (intRxNo.Length > 0)
                    {
                        strWriter.WriteElementString("RxReferenceNumber", intRxNo);
                    }
                    if (strPrescOrderNo.Length > 0)
                    {
                        strWriter.WriteElementString("PrescriberOrderNumber", strPrescOrderNo);
                    }
                }
                else if (strMsgType == "RxFill")
                {
                    if (intRxNo.Length > 0)
                    {
                        strWriter.WriteElementString("RxReferenceNumber", intRxNo);
                    }
                }

                // Unlike the To routing test, this comparison is exact and case-sensitive, so only
                // the literal "GETMSG" adds the Mailbox node. The mailbox ID that the Create*
                // methods pass is otherwise not written.
                if (strMsgType == "GETMSG")
                {
                    //We need to build a Mailbox node because we are logging into a mailbox to retrieve incoming messages
                    strWriter.WriteStartElement("Mailbox");
                    strWriter.WriteElementString("MailboxID", strMailBoxID);
                    if (strDeliveredID.Length > 0)
                    {
                        strWriter.WriteElementString("AcknowledgmentID", strDeliveredID);
                    }
                    strWriter.WriteEndElement();
                }

                strWriter.WriteEndElement();//'END Header


                //Body
                strWriter.WriteStartElement("Body");
                //'----------------------------------------------------
                strWriter.WriteStartElement(strMsgType);
                // WriteRaw inserts the body exactly as given. The fragments must already be
                // well-formed and escaped, which the builder methods ensure by writing their text
                // through their own XmlTextWriter.
                strWriter.WriteRaw(strMessageBody);
                strWriter.WriteEndElement();
                //'----------------------------------------------------
                strWriter.WriteEndElement();


                strWriter.WriteEndElement();

                strWriter.WriteEndDocument();
                // Closing the writer completes any pending output before the text is read back
                // from the underlying string writer.
                strWriter.Close();
                strReturn = sw.ToString();
            }
            catch (Exception er) { throw er; }

            return strReturn;
        }

        /// <summary>
        /// Hashes with SHA-1 and returns the 20-byte digest. For Directory, the text is upper-cased
        /// and encoded as UTF-16 little-endian, so "abc" and "ABC" hash alike. For Messaging, the
        /// exact UTF-8 bytes are hashed, so case matters. A null string throws.
        /// </summary>
        private static byte[] GetSHA1Hash(string strToHash, TransactionType txnType)
        {
            byte[] ret;
            try
            {
                SHA1CryptoServiceProvider sha_m = new SHA1CryptoServiceProvider();



                if (txnType == TransactionType.Directory)
                {
                    ret = sha_m.ComputeHash(Encoding.Unicode.GetBytes(strToHash.ToUpper()));
                }
                else
                {
                    ret = sha_m.ComputeHash(Encoding.UTF8.GetBytes(strToHash));
                }
            }
            catch (Exception er) { throw er; }

            return ret;
        }

        //Computes the SHA1 Hash of our password string and then converts the returned byte array into a Base64 encoded string
        public static string GetPasswordDigest(string strPassword, TransactionType txnType)
        {
            string ret;
            try
            {
                // Gives the 20-byte digest as a 28-character Base64 string ending in "=".
                ret = Convert.ToBase64String(GetSHA1Hash(strPassword, txnType));
            }
            catch (Exception er) { throw er; }

            return ret;
        }

        /// <summary>
        /// Hashes the message ID, send time and password joined with no separator. The send time
        /// must therefore be the same text written in the header, and any difference in format or
        /// in tenths gives a different digest.
        /// </summary>
        public static string GetPasswordDigest(string strMessageID, string dtSendTime, string strPassword, TransactionType txnType)
        {
            string ret;
            try
            {
                ret = Convert.ToBase64String(GetSHA1Hash(strMessageID + dtSendTime + strPassword, txnType));
            }
            catch (Exception er) { throw er; }

            return ret;
        }

        /// <summary>
        /// Builds an Address element from up to five parts. Line breaks are flattened, hyphens are
        /// dropped from the postal code, and each part is cut to its length limit. The state is
        /// swapped for its Code from dtMaster. Parts that end up empty are omitted, CountryCode is
        /// always "US", and all-empty input returns "". Null parts throw when Replace or Trim is
        /// called on them.
        /// </summary>
        private string WriteSubNode_Address(string strAddress1, string strAddress2, string strCity, string strState, string strZipCode)
        {
            string ret;
            try
            {
                StringWriterWithEncoding sw = new StringWriterWithEncoding(new StringBuilder(), Encoding.UTF8);
                XmlTextWriter strWriter = new XmlTextWriter(sw);

                //'Min. Length = 1
                //'Max Length = 35
                strAddress1 = strAddress1.Replace("\r\n", " ").Replace("\r", "").Replace("\n", "").Trim();
                // A CRLF pair becomes one space, while a lone CR or LF is removed outright. So
                // "Suite 1\r\nRear" reads "Suite 1 Rear", but "Suite 1\nRear" reads "Suite 1Rear".
                strAddress2 = strAddress2.Replace("\r\n", " ").Replace("\r", "").Replace("\n", "").Trim();
                strCity = strCity.Trim();
                strState = strState.Trim();
                // Removing the hyphen lets a ZIP+4 such as 12345-6789 fit the 10-character limit
                // as 123456789.
                strZipCode = strZipCode.Replace("-", "").Trim();

                // Values are already trimmed, so each Substring cuts to exactly 35 characters, or
                // 10 for the postal code. An address of 40 characters loses its last 5.
                if (strAddress1.Trim().Length > 35) strAddress1 = strAddress1.Substring(0, 35);
                if (strAddress2.Trim().Length > 35) strAddress2 = strAddress2.Substring(0, 35);
                if (strCity.Trim().Length > 35) strCity = strCity.Substring(0, 35);
                if (strState.Trim().Length > 35) strState = strState.Substring(0, 35);
                if (strZipCode.Trim().Length > 10) strZipCode = strZipCode.Substring(0, 10);

                // The emptiness test runs before the state lookup, so a state with no master match
                // still produces an Address node, just without StateProvince.
                if ((strAddress1.Length <= 0 & strAddress2.Length <= 0 & strCity.Length <= 0 & strState.Length <= 0 & strZipCode.Length <= 0))
                {
                    ret = "";
                }
                else
                {
                    // Translation happens after the length cut, so the lookup key is the trimmed,
                    // truncated stored value. An unmatched state becomes "", and its element is
                    // skipped below.
                    strState = getMasterCode(dtMaster, strState.Trim(), "Code");
                    strWriter.WriteStartElement("Address");
                    if (strAddress1.Length > 0)
                    {
                        strWriter.WriteElementString("AddressLine1", InsertXMLEscapeChars(strAddress1));
                    }
                    if (strAddress2.Length > 0)
                    {
                        strWriter.WriteElementString("AddressLine2", InsertXMLEscapeChars(strAddress2));
                    }
                    if (strCity.Length > 0)
                    {
                        strWriter.WriteElementString("City", InsertXMLEscapeChars(strCity));
                    }
                    if (strState.Length > 0)
                    {
                        strWriter.WriteElementString("StateProvince", InsertXMLEscapeChars(strState));
                    }
                    if (strZipCode.Length > 0)
                    {
                        strWriter.WriteElementString("PostalCode", InsertXMLEscapeChars(strZipCode));
                    }
                    // The country is fixed, so every address written here is reported as a US
                    // address.
                    strWriter.WriteElementString("CountryCode", InsertXMLEscapeChars("US"));
                    strWriter.WriteEndElement();
                    ret = sw.ToString();
                }
            }
            catch (Exception er) { throw er; }
            return ret;
        }

        /// <summary>
        /// Writes one contact entry. Hyphens are stripped from the number first. EM produces a flat
        /// ElectronicMail element, and the other qualifiers produce an element that wraps a Number
        /// child. The result is "" only when both the qualifier and the number are empty, so a
        /// known qualifier with an empty number still writes an empty Number.
        /// </summary>
        private string WriteSubNode_Communication(string strNumber, string strQualifier)
        {
            string ret;
            try
            {
                StringWriterWithEncoding sw = new StringWriterWithEncoding(new StringBuilder(), Encoding.UTF8);
                XmlTextWriter strWriter = new XmlTextWriter(sw);


                strQualifier = strQualifier.Trim();
                strNumber = strNumber.Replace("-", "").Trim();
                if ((strQualifier.Length <= 0 & strNumber.Length <= 0))
                {
                    ret = "";
                }
                else
                {
                    //EM = Email Address
                    //FX = Facsimile Number
                    //TE = Telephone Number
                    //CP = Cell Phone
                    //WP = Work Phone

                    if (strQualifier == "EM")
                    {
                        // The email address is written directly as the element's text, with no
                        // Number child.
                        strQualifier = "ElectronicMail";
                        strWriter.WriteElementString(strQualifier, InsertXMLEscapeChars(strNumber));
                    }
                    else
                    {
                        // FX, TE, CP and WP map to the element names. Any other qualifier is used
                        // unchanged as the element name, so it must be a valid XML name or
                        // WriteStartElement throws.
                        if (strQualifier == "FX") strQualifier = "Fax";
                        if (strQualifier == "TE") strQualifier = "PrimaryTelephone";
                        if (strQualifier == "CP") strQualifier = "OtherTelephone";
                        if (strQualifier == "WP") strQualifier = "WorkTelephone";
                        strWriter.WriteStartElement(strQualifier);
                        strWriter.WriteElementString("Number", InsertXMLEscapeChars(strNumber));
                        strWriter.WriteEndElement();
                    }

                    ret = sw.ToString();
                }
            }
            catch (Exception er) { throw er; }

            return ret;
        }

        /// <summary>
        /// Writes a node named strNodeName holding either a Date child (yyyy-MM-dd) or a DateTime
        /// child. A value equal to or earlier than DateTime.MinValue, such as an unset default,
        /// returns "" so the node is omitted.
        /// </summary>
        private string WriteSubNode_Date(string strNodeName, DateTime dtDateTime, bool blnAlsoShowTime, bool blnConvertToUTC)
        {
            string ret;
            try
            {
                StringWriterWithEncoding sw = new StringWriterWithEncoding(new StringBuilder(), Encoding.UTF8);
                XmlTextWriter strWriter = new XmlTextWriter(sw);

                if ((DateTime.Compare(dtDateTime, default(DateTime)) <= 0))
                {
                    ret = "";
                }
                else
                {
                    strWriter.WriteStartElement(strNodeName);
                    if ((blnAlsoShowTime != true))
                    {
                        // The date-only form uses a fixed pattern, so it is the same under any
                        // culture, and the time of day is dropped.
                        strWriter.WriteElementString("Date", dtDateTime.ToString("yyyy-MM-dd"));
                    }
                    else if ((blnConvertToUTC != false))
                    {
                        // The DateTime forms use DateTime.ToString() with no format, so their text
                        // follows the current culture. ToUniversalTime treats an Unspecified value
                        // as local time before converting it.
                        strWriter.WriteElementString("DateTime", dtDateTime.ToUniversalTime().ToString());
                    }
                    else
                    {
                        strWriter.WriteElementString("DateTime", dtDateTime.ToString());
                    }

                    strWriter.WriteEndElement();
                    ret = sw.ToString();
                }

            }
            catch (Exception er) { throw er; }

            return ret;
        }

        /// <summary>
        /// Writes one identifier element named after the trimmed qualifier, with the number as its
        /// text. Both values must be non-empty after trimming, otherwise "" is returned.
        /// </summary>
        private string WriteSubNode_Identification(string strIDQualifier, string strIDNumber)
        {
            string ret;
            try
            {
                StringWriterWithEncoding sw = new StringWriterWithEncoding(new StringBuilder(), Encoding.UTF8);
                XmlTextWriter strWriter = new XmlTextWriter(sw);

                strIDQualifier = strIDQualifier.Trim();
                strIDNumber = strIDNumber.Trim();

                // GetRefDefinition upper-cases only the copy it tests. The element is named with
                // the trimmed qualifier as the caller cased it, so "npi" writes an element named
                // npi.
                if ((GetRefDefinition(strIDQualifier, true).Length > 0 & strIDNumber.Length > 0))
                {
                    //ID#s can be identified here:
                    //HHS Option 1: http://www.hhs.gov/asl/testify/2005/10/c1002005.html
                    //HHS Option 2: http://www.hhs.gov/asl/testify/2005/10/c1003005.html
                    //HHS Data Dictionary: http://www.hhs.gov/asl/testify/2005/10/c1004005.html

                    //We've determined the following info to be important for NPPES purposes:
                    //SPI	NPI	    Y	National Provider Identifier                   2
                    //4H	SPI	    Y   Surescripts Provider ID                        pharmacist
                    //TJ	TJ#	    Y   Tax ID                                         Business
                    //0B	LIC	    Y	State License Number                           1	
                    //38	REG#	Y	Pharmacy/or Regional Board Number               3
                    //DEA	DEA#    Y	DEA Number                                     1
                    //PA	TPID	Y	? PayorID                                           
                    //FI	FIP	    Y   File Identity Number                           1	            
                    //QI	QIP	    Y   Health Industry Number, Pharmacist Provider Number     

                    // trimmed value = 4H (Surescripts Provider ID, Assigned by Surescripts)

                    strWriter.WriteElementString(strIDQualifier, InsertXMLEscapeChars(strIDNumber));
                    ret = sw.ToString();
                }
                else
                {
                    ret = "";
                }
            }
            catch (Exception er) { throw er; }
            return ret;
        }

        /// <summary>
        /// Builds a person-name element, such as Name, from up to five parts, writing LastName,
        /// FirstName, MiddleName, Suffix and Prefix in that order and skipping the empty ones.
        /// </summary>
        private string WriteSubNode_Name(string strNodeName, string strLastName, string strFirstName, string strMiddleName, string strSuffix, string strPrefix)
        {
            string ret;
            try
            {
                StringWriterWithEncoding sw = new StringWriterWithEncoding(new StringBuilder(), Encoding.UTF8);
                XmlTextWriter strWriter = new XmlTextWriter(sw);
                //-------------------------------------

                strNodeName = strNodeName.Trim();
                // Asterisks are removed from every part before the emptiness tests, so a part made
                // only of "*" counts as empty.
                strLastName = strLastName.Replace("*", "").Trim();
                strFirstName = strFirstName.Replace("*", "").Trim();
                strMiddleName = strMiddleName.Replace("*", "").Trim();
                strSuffix = strSuffix.Replace("*", "").Trim();
                strPrefix = strPrefix.Replace("*", "").Trim();

                // A node needs both a name and at least one non-empty part; otherwise "" is
                // returned, and the caller's WriteRaw adds nothing.
                if ((strNodeName.Length > 0 & (strLastName.Length > 0 | strFirstName.Length > 0 | strMiddleName.Length > 0 | strSuffix.Length > 0 | strPrefix.Length > 0)))
                {
                    strWriter.WriteStartElement(strNodeName);
                    if (strLastName.Length > 0)
                    {
                        strWriter.WriteElementString("LastName", InsertXMLEscapeChars(strLastName));
                    }
                    if (strFirstName.Length > 0)
                    {
                        strWriter.WriteElementString("FirstName", InsertXMLEscapeChars(strFirstName));
                    }
                    if (strMiddleName.Length > 0)
                    {
                        strWriter.WriteElementString("MiddleName", InsertXMLEscapeChars(strMiddleName));
                    }
                    if (strSuffix.Length > 0)
                    {
                        strWriter.WriteElementString("Suffix", InsertXMLEscapeChars(strSuffix));
                    }
                    if (strPrefix.Length > 0)
                    {
                        strWriter.WriteElementString("Prefix", InsertXMLEscapeChars(strPrefix));
                    }

                    strWriter.WriteEndElement();
                    ret = sw.ToString();
                }
                else
                {
                    ret = "";
                }
            }
            catch (Exception er) { throw er; }

            return ret;
        }

        /// <summary>
        /// Returns its argument unchanged. Escaping of &amp;, &lt; and &gt; happens in the
        /// XmlTextWriter calls these results are passed to, so values are not escaped twice.
        /// </summary>
        private string InsertXMLEscapeChars(string strXMLString)
        {
            string ret;
            try
            {
                ret = strXMLString;
            }
            catch (Exception er) { throw er; }

            return ret;
        }

        /// <summary>
        /// Computes a 32-bit FNV-1a hash over the string's UTF-16 code units, not its encoded
        /// bytes. The variable holds the running hash, seeded with the offset basis, and a null
        /// string returns that seed.
        /// </summary>
        private static UInt32 ComputeStringHash(string s)
        {
            // The hexadecimal text is parsed at run time into the FNV-1a 32-bit offset basis, and
            // the loop's second literal gives the multiplier in the same way.
            UInt32 FNV_PRIME_32 = Convert.ToUInt32("811c9dc5", 16);

            // if the string is null, return the seed value            
            if (s != null)
            {
                // otherwise, compute and return the FNV hash for this string
                for (int ctr = 0; ctr < s.Length; ctr++)
                {
                    // Use the Fnv1a magic prime
                    FNV_PRIME_32 = (((UInt32)s[ctr] ^ FNV_PRIME_32) * Convert.ToUInt32("01000193", 16));
                }
            }

            // The multiplications overflow UInt32 and, in the default unchecked context, wrap
            // modulo 2^32, which is how the 32-bit hash is meant to accumulate.
            return FNV_PRIME_32;
        }

        /// <summary>
        /// Returns the qualifier upper-cased and trimmed, and its length is what
        /// WriteSubNode_Identification tests. The flag argument does not change the result, and a
        /// null qualifier throws.
        /// </summary>
        private static string GetRefDefinition(string strRefQual, bool blnReturnXMLVersion)
        {
            string refQual;
            try
            {
                refQual = strRefQual.ToUpper().Trim();
                return refQual;
            }
            catch (Exception er) { throw er; }
        }
        #endregion

        #region "CreateXMLNodes for Renewals"
        /// <summary>
        /// Builds a Response node whose child element and reason-code tag depend on respType.
        /// Approvals use ApprovalReasonCode and Note, and denials use DenialReasonCode and
        /// DenialReason. Up to ten non-blank reason codes are written, plus an optional note. None
        /// returns "". strNote must not be null, and neither may any element of a non-null reason
        /// array.
        /// </summary>
        public string WriteNode_Response(ResponseType respType, string[] arrReasonCodes, string strNote)
        {
            string ret;
            try
            {
                string strActionTag;
                string strReasonCodeTag;
                string strNoteTag;
                int intCtr = 0;

                StringWriterWithEncoding sw = new StringWriterWithEncoding(new StringBuilder(), Encoding.UTF8);
                XmlTextWriter strWriter = new XmlTextWriter(sw);

                ret = "";
                //**********************************************************
                switch (respType)
                {
                    // The two approval kinds differ only in the action element name. They share
                    // the ApprovalReasonCode tag and the plain Note tag.
                    case ResponseType.Approved:
                        {
                            strActionTag = "Approved";
                            strReasonCodeTag = "ApprovalReasonCode";
                            strNoteTag = "Note";
                            break;
                        }
                    case ResponseType.ApprovedWithChanges:
                        {
                            strActionTag = "ApprovedWithChanges";
                            strReasonCodeTag = "ApprovalReasonCode";
                            strNoteTag = "Note";
                            break;
                        }
                    // The two denial kinds put their free text in DenialReason instead of Note.
                    case ResponseType.Denied:
                        {
                            strActionTag = "Denied";
                            strReasonCodeTag = "DenialReasonCode";
                            strNoteTag = "DenialReason";
                            break;
                        }
                    case ResponseType.DeniedNewPrescriptionToFollow:
                        {
                            strActionTag = "DeniedNewPrescriptionToFollow";
                            strReasonCodeTag = "DenialReasonCode";
                            strNoteTag = "DenialReason";
                            break;
                        }
                    // ResponseType.None, and any undefined numeric value cast to the enum, lands
                    // here and returns the empty string before anything is written.
                    default:
                        {
                            //ReponseType.None
                            return ret;
                        }
                }
                //**********************************************************
                if ((arrReasonCodes != null) && arrReasonCodes.Length > 0)
                {
                    // check for max of 10 occurrences
                    var loopTo = arrReasonCodes.Length;
                    // Counts non-blank codes in order. Blank entries do not count toward the
                    // limit, so a 12-entry array with 2 blanks keeps its first 10 non-blank codes.
                    for (int idx = 0; idx < loopTo; idx++)
                    {
                        if (arrReasonCodes[idx].Trim().Length > 0)
                        {
                            if (intCtr < 10)
                            {
                                intCtr = intCtr + 1;
                            }
                            else
                            {
                                // Codes past the tenth non-blank one are blanked in the caller's
                                // own array, so the caller sees that change after the call, and
                                // the writing loop below skips them.
                                arrReasonCodes[idx] = "";
                            }
                        }
                    }
                }
                //**********************************************************
                strWriter.WriteStartElement("Response");

                // With no kept codes and no note, the action is written as an empty element, for
                // example an empty Approved element.
                if ((intCtr <= 0 & strNote.Trim().Length <= 0))
                {
                    strWriter.WriteElementString(strActionTag, "");
                }
                else
                {
                    strWriter.WriteStartElement(strActionTag);
                    if (intCtr > 0)
                    {
                        // Only entries still non-blank are written, which includes the ten kept by
                        // the count above, in their original order and trimmed.
                        foreach (string strReasonCode in arrReasonCodes)
                        {
                            if (strReasonCode.Trim().Length > 0)
                            {
                                strWriter.WriteElementString(strReasonCodeTag, strReasonCode.Trim());
                            }
                        }
                    }
                    if (strNote.Trim().Length > 0)
                    {
                        strWriter.WriteElementString(strNoteTag, strNote.Trim());
                    }
                    strWriter.WriteEndElement();
                }
                strWriter.WriteEndElement();
                //**********************************************************
                ret = sw.ToString();
            }
            catch (Exception er) { throw er; }

            return ret;
        }

        /// <summary>
        /// Writes a Request node with whichever of the three fields are non-blank, and returns ""
        /// when all three are blank. Blankness is tested on trimmed copies, but the values are
        /// written untrimmed, as passed. Null arguments throw.
        /// </summary>
        public string WriteNode_Request(string strChangeRequestType, string strReturnReceipt, string strRequestReferenceNo)
        {
            string ret;
            try
            {
                //'NOTE: this node is for Requests only, not to be used with responses

                //'Read More Here: http://www.ncpdp.org/WorkArea/DownloadAsset.aspx?id=10586

                StringWriterWithEncoding sw = new StringWriterWithEncoding(new StringBuilder(), Encoding.UTF8);
                XmlTextWriter strWriter = new XmlTextWriter(sw);
                ret = "";

                //'these tags are NOT to be included with the RESPONSE message
                if ((strChangeRequestType.Trim().Length > 0 | strReturnReceipt.Trim().Length > 0 | strRequestReferenceNo.Trim().Length > 0))
                {
                    strWriter.WriteStartElement("Request");
                    if (strChangeRequestType.Trim().Length > 0)
                    {
                        strWriter.WriteElementString("ChangeRequestType", strChangeRequestType);
                    }
                    if (strReturnReceipt.Trim().Length > 0)
                    {
                        strWriter.WriteElementString("ReturnReceipt", strReturnReceipt);
                    }
                    if (strRequestReferenceNo.Trim().Length > 0)
                    {
                        strWriter.WriteElementString("RequestReferenceNumber", strRequestReferenceNo);
                    }
                    strWriter.WriteEndElement();
                    ret = sw.ToString();
                }
            }
            catch (Exception er) { throw er; }
            return ret;
        }
        #endregion

        #region "CreateXMLNodes for RxFill"
        /// <summary>
        /// Always returns the same fixed FillStatus node: Filled containing an empty Note element.
        /// No data from the prescription is used.
        /// </summary>
        public string WriteNode_FillStatus()
        {
            string ret;
            try
            {
                StringWriterWithEncoding sw = new StringWriterWithEncoding(new StringBuilder(), Encoding.UTF8);
                XmlTextWriter strWriter = new XmlTextWriter(sw);

                strWriter.WriteStartElement("FillStatus");
                strWriter.WriteStartElement("Filled");

                strWriter.WriteElementString("Note", InsertXMLEscapeChars(""));

                strWriter.WriteEndElement(); //Filled
                strWriter.WriteEndElement(); //FillStatus

                //**********************************************************
                ret = sw.ToString();

            }
            catch (Exception er) { throw er; }
            return ret;
        }

        #endregion

        #region "CreateXMLNodes for RefillRenewals,RxChange,NewRx,AddRx,CancelRxRequest,Status,RefillStatus"
        /// <summary>
        /// Builds the Pharmacy node from row 0 of dtPharmacy: the NCPDPID and optional NPI
        /// identification, the business name, an address, and communication numbers. It throws with
        /// a readable message when a table is null or when the address, city, state or ZIP is
        /// blank, checking them in that order. dtUser is only checked for null. The address uses
        /// dtMaster, so that table must be loaded first.
        /// </summary>
        public string WriteNode_Pharmacy(DataTable dtPharmacy, DataTable dtUser)
        {
            string ret;
            try
            {
                StringWriterWithEncoding sw = new StringWriterWithEncoding(new StringBuilder(), Encoding.UTF8);
                XmlTextWriter strWriter = new XmlTextWriter(sw);

                ret = "";

                // These null checks come before any row is read. An empty but non-null table
                // passes them and then fails at Rows[0] with IndexOutOfRangeException, not with
                // these messages.
                if (dtUser == null)
                {
                    throw new Exception("Error while Retrieving USER Record.");
                }
                if (dtPharmacy == null)
                {
                    throw new Exception("Cannot send message because the Pharmacy Info was not found");
                }
                    // Only the first blank field is reported, because the checks form an else-if
                    // chain. A row missing both City and Zip reports only City.
                    if (dtPharmacy.Rows[0]["Address"].ToString().Trim().Length == 0)
                {
                    throw new Exception("Cannot send message because the Pharmacy Address was not found");
                }
                else if (dtPharmacy.Rows[0]["City"].ToString().Trim().Length == 0)
                {
                    throw new Exception("Cannot send message because the Pharmacy City was not found");
                }
                else if (dtPharmacy.Rows[0]["State"].ToString().Trim().Length == 0)
                {
                    throw new Exception("Cannot send message because the Pharmacy State was not found");
                }
                else if (dtPharmacy.Rows[0]["Zip"].ToString().Trim().Length == 0)
                {
                    throw new Exception("Cannot send message because the Pharmacy Zip Code was not found");
                }

                strWriter.WriteStartElement("Pharmacy");

                strWriter.WriteStartElement("Identification");
                strWriter.WriteElementString("NCPDPID", InsertXMLEscapeChars(dtPharmacy.Rows[0]["NCPDP"].ToString().Trim()));
                if (dtPharmacy.Rows[0]["NPI"].ToString().Trim().Length > 0)
                {
                    strWriter.WriteElementString("NPI", InsertXMLEscapeChars(dtPharmacy.Rows[0]["NPI"].ToString().Trim()));
                }

                strWriter.WriteEndElement();

                strWriter.WriteElementString("BusinessName", InsertXMLEscapeChars(dtPharmacy.Rows[0]["Name"].ToString().Trim()));
                // The pharmacy has a single address line, so an empty second line is passed and
                // then omitted.
                strWriter.WriteRaw(WriteSubNode_Address(dtPharmacy.Rows[0]["Address"].ToString().Trim(), "", dtPharmacy.Rows[0]["City"].ToString().Trim(),
                                    dtPharmacy.Rows[0]["State"].ToString().Trim(), dtPharmacy.Rows[0]["Zip"].ToString().Trim()));
                strWriter.WriteStartElement("CommunicationNumbers");
                // The phone is always passed with TE, so PrimaryTelephone is written even when the
                // phone is blank, holding an empty Number, and CommunicationNumbers is never
                // empty.
                strWriter.WriteRaw(WriteSubNode_Communication(dtPharmacy.Rows[0]["Phone"].ToString().Replace("-", "").Trim(), "TE"));
                // The fax is written only when its text, with hyphens removed and trimmed, is at
                // least 10 characters long; for example "123-456-7890" leaves 10 digits and
                // qualifies.
                if (!(dtPharmacy.Rows[0]["Fax"].ToString().Replace("-", "").Trim().Length < 10))
                {
                    strWriter.WriteRaw
                        (WriteSubNode_Communication(dtPharmacy.Rows[0]["Fax"].ToString().Replace("-", "").Trim(), "FX"));
                }
                strWriter.WriteEndElement();

                strWriter.WriteEndElement();

                ret = sw.ToString();

            }
            catch (Exception er) { throw er; }


            return ret;
        }

        /// <summary>
        /// Returns an empty string whatever the table holds, so adding its result to a body adds
        /// nothing.
        /// </summary>
        public string WriteNode_Facility(DataTable dtNursingHome)
        {
            return "";
        }

        /// <summary>
        /// Builds the Prescriber node with a NonVeterinarian child that holds the NPI, the name,
        /// the address and any qualifying phone numbers. Only row 0 of dtPrescriber is read. The
        /// address uses dtMaster, which must already be loaded.
        /// </summary>
        public string WriteNode_Prescriber(string strMsgType, DataTable dtPrescriber)
        {
            string ret;
            try
            {
                StringWriterWithEncoding sw = new StringWriterWithEncoding(new StringBuilder(), Encoding.UTF8);
                XmlTextWriter strWriter = new XmlTextWriter(sw);

                ret = "";
                // An empty SPI column fails every message type except RxFill, even though this
                // node writes only the NPI as an identifier.
                if (strMsgType != "RxFill")
                {
                    if (dtPrescriber.Rows[0]["Sure_Scripts_SPI"].ToString().Trim().Length == 0)
                    {
                        throw new Exception("There is no SureScripts SPI# entered for this Prescriber");
                    }

                }
                strWriter.WriteStartElement("Prescriber");
                //'=================================
                //'Note: if trying to send to a Veterinarian then use the <Veterinarian> node instead of the <NonVeterinarian> node
                //'=================================

                strWriter.WriteStartElement("NonVeterinarian");
                int iCtr = 0;

                //'=================================
                strWriter.WriteStartElement("Identification");

                // Without an NPI, the Identification element is still written, but it is empty.
                if (dtPrescriber.Rows[0]["NPI"].ToString().Trim().Length > 0)
                {
                    strWriter.WriteElementString("NPI", InsertXMLEscapeChars(dtPrescriber.Rows[0]["NPI"].ToString().Trim()));
                    iCtr = iCtr + 1;
                }


                strWriter.WriteEndElement();
                //'=================================

                strWriter.WriteRaw(
                    WriteSubNode_Name("Name", dtPrescriber.Rows[0]["LName"].ToString().Trim(),
                    dtPrescriber.Rows[0]["FNAME"].ToString().Trim(), dtPrescriber.Rows[0]["MName"].ToString().Trim(), "", ""));

                // The prescriber's address columns are passed untrimmed; WriteSubNode_Address does
                // its own flattening, trimming and truncation.
                strWriter.WriteRaw(WriteSubNode_Address(dtPrescriber.Rows[0]["ADDRESS"].ToString(),
                    dtPrescriber.Rows[0]["AddressLine2"].ToString(), dtPrescriber.Rows[0]["CITY"].ToString(),
                    dtPrescriber.Rows[0]["STATE"].ToString(), dtPrescriber.Rows[0]["ZIP"].ToString()));

                string strSub = "";
                // Hyphens are stripped before the 10-character test, so "123-456-7890" qualifies,
                // while a 7-digit local number is left out.
                if (!(dtPrescriber.Rows[0]["OFFICE_PHONE"].ToString().Replace("-", "").Trim().Length < 10))
                {
                    strSub = strSub + WriteSubNode_Communication(dtPrescriber.Rows[0]["OFFICE_PHONE"].ToString().Replace("-", "").Trim(), "TE");
                }

                if (!(dtPrescriber.Rows[0]["FAX_PHONE"].ToString().Replace("-", "").Trim().Length < 10))
                {
                    strSub = strSub + WriteSubNode_Communication(dtPrescriber.Rows[0]["FAX_PHONE"].ToString().Replace("-", "").Trim(), "FX");
                }
                // Unlike the pharmacy node, CommunicationNumbers is left out entirely when neither
                // the office phone nor the fax qualifies.
                if (strSub.Length > 0)
                {
                    strWriter.WriteStartElement("CommunicationNumbers");
                    strWriter.WriteRaw(strSub);
                    strWriter.WriteEndElement();
                }

                //'=================================
                strWriter.WriteEndElement();
                //****************************************

                //'=================================
                //'Note: if trying to send to a Veterinarian then use "Veterinarian" and NOT "NonVeterinarian"
                strWriter.WriteEndElement();
                ret = sw.ToString();

            }
            catch (Exception er) { throw er; }

            return ret;
        }

        /// <summary>
        /// Builds the Patient node with a HumanPatient child holding the name, gender, date of
        /// birth, address and qualifying phones. For RxFill only, it also writes an Identification
        /// block first and a PatientLocation block last. Only row 0 of dtPatient is read, and
        /// dtMaster must be loaded for the address.
        /// </summary>
        public string WriteNode_Patient(DataTable dtPatient, string strMsgType)
        {
            string ret;
            try
            {
                StringWriterWithEncoding sw = new StringWriterWithEncoding(new StringBuilder(), Encoding.UTF8);
                XmlTextWriter strWriter = new XmlTextWriter(sw);
                ret = "";

                // A DataRow indexer returns DBNull.Value, not null, for an empty column, so this
                // test fails only when the row exists and the column holds a value. An empty table
                // throws at Rows[0] first.
                if (dtPatient.Rows[0]["RecordID"] == null)
                {
                    throw new Exception("Patient was not found");
                }

                strWriter.WriteStartElement("Patient");

                //'=================================
                //'Note: if trying to send to a Veterinarian then use "Veterinary" instead of "HumanPatient"
                //'=================================
                strWriter.WriteStartElement("HumanPatient");
                //'=================================
                if (strMsgType == "RxFill")
                {
                    // For RxFill, the patient's record ID is sent as the EHR medical record
                    // number, and the SSN is added only when present.
                    strWriter.WriteStartElement("Identification");
                    strWriter.WriteElementString("MedicalRecordIdentificationNumberEHR", InsertXMLEscapeChars(dtPatient.Rows[0]["RecordID"].ToString().Trim()));
                    if (dtPatient.Rows[0]["SocialSecNo"].ToString().Trim().Length > 0)
                    {
                        strWriter.WriteElementString("SocialSecurity", InsertXMLEscapeChars(dtPatient.Rows[0]["SocialSecNo"].ToString().Trim()));
                    }
                    strWriter.WriteEndElement();
                }

                //==========================================
                //'=================================
                strWriter.WriteRaw(
                    WriteSubNode_Name("Name", dtPatient.Rows[0]["LName"].ToString().Trim(),
                    dtPatient.Rows[0]["Fname"].ToString().Trim(), dtPatient.Rows[0]["MNAme"].ToString(), "", ""));

                //=====================
                //Gender:
                //878 = M
                //879 = F
                //'===========================

                string Gender = dtPatient.Rows[0]["Gender"].ToString().Trim();
                // Any stored value other than the two codes leaves out the Gender element
                // altogether.
                if (Gender == "878")
                {
                    strWriter.WriteElementString("Gender", "M");
                }
                else if (Gender == "879")
                {
                    strWriter.WriteElementString("Gender", "F");
                }
                // The DOB column's text must parse as a date under the current culture, or
                // Convert.ToDateTime throws and the whole message fails. An empty DOB column gives
                // "", which does not parse.
                strWriter.WriteRaw(WriteSubNode_Date("DateOfBirth", Convert.ToDateTime(dtPatient.Rows[0]["DOB"].ToString()), false, false));
                strWriter.WriteRaw(WriteSubNode_Address(dtPatient.Rows[0]["Address"].ToString(),
                    dtPatient.Rows[0]["AddressLine2"].ToString(), dtPatient.Rows[0]["CITY"].ToString(),
                    dtPatient.Rows[0]["STATE"].ToString(), dtPatient.Rows[0]["ZIP"].ToString()));

                string strSub = "";
                // Unlike the prescriber node, this length test counts hyphens, so "123-4567" (8
                // characters) is skipped while "123-456-7890" (12) passes.
                // WriteSubNode_Communication then strips the hyphens from what it writes.
                if (!(dtPatient.Rows[0]["Phone"].ToString().Trim().Length < 10))
                {
                    strSub = strSub + WriteSubNode_Communication(dtPatient.Rows[0]["Phone"].ToString(), "TE");
                }
                if (!(dtPatient.Rows[0]["Cell_Phone"].ToString().Trim().Length < 10))
                {
                    strSub = strSub + WriteSubNode_Communication(dtPatient.Rows[0]["Cell_Phone"].ToString(), "CP");
                }

                if (strSub.Length > 0)
                {
                    strWriter.WriteStartElement("CommunicationNumbers");
                    strWriter.WriteRaw(strSub);
                    strWriter.WriteEndElement();
                }

                // The location values are written even when empty, so an RxFill patient with no
                // floor, bed or room gets empty FacilityUnit, Bed and Room elements.
                if (strMsgType == "RxFill")
                {
                    strWriter.WriteStartElement("PatientLocation");
                    strWriter.WriteElementString("FacilityUnit", InsertXMLEscapeChars(dtPatient.Rows[0]["FloorNo"].ToString().Trim()));
                    strWriter.WriteElementString("Bed", InsertXMLEscapeChars(dtPatient.Rows[0]["BedNo"].ToString().Trim()));
                    strWriter.WriteElementString("Room", InsertXMLEscapeChars(dtPatient.Rows[0]["RoomNo"].ToString().Trim()));
                    strWriter.WriteEndElement();
                }

                strWriter.WriteEndElement();
                //'=================================
                //'=================================
                strWriter.WriteEndElement();
                ret = sw.ToString();
            }
            catch (Exception er) { throw er; }

            return ret;
        }


        /// <summary>
        /// Returns an empty string whatever tables are passed, so no coverage node reaches the
        /// message body.
        /// </summary>
        public string WriteNode_BenefitsCoordination(DataTable dtPatient, DataTable dtPatientInsurancePlan)
        {
            string ret = "";
            return ret;
        }


        /// <summary>
        /// Writes ProductCode with an optional Code and then the Qualifier, in that order. An empty
        /// qualifier returns "", while an empty code still writes a node holding only the
        /// qualifier.
        /// </summary>
        private string WriteSubNode_ProductCode(string Qualifier, string CodeValue)
        {
            string ret;
            try
            {
                StringWriterWithEncoding sw = new StringWriterWithEncoding(new StringBuilder(), Encoding.UTF8);
                XmlTextWriter strWriter = new XmlTextWriter(sw);
                //--------------------------

                Qualifier = Qualifier.Trim();
                CodeValue = CodeValue.Trim();
                //'Max Length = 30
                if (Qualifier.Length <= 0)
                {
                    ret = "";
                }
                else
                {
                    strWriter.WriteStartElement("ProductCode");
                    // A blank code leaves out the Code child; the qualifier alone still makes the
                    // node non-empty.
                    if (CodeValue.Length > 0)
                        strWriter.WriteElementString("Code", InsertXMLEscapeChars(CodeValue));
                    strWriter.WriteElementString("Qualifier", InsertXMLEscapeChars(Qualifier));
                    strWriter.WriteEndElement();

                    ret = sw.ToString();
                }



            }
            catch (Exception er) { throw er; }

            return ret;
        }


        /// <summary>
        /// Returns an empty string whatever its arguments are, so no strength node is ever
        /// produced.
        /// </summary>
        private string WriteSubNode_StrengthCode(string StrengthValue, string StrengthFormCode, string StrengthUnitOfMeasureCode)
        {
            return "";
        }


        /// <summary>
        /// Turns the stored control class into a DEASchedule node with a coded value for classes 2
        /// to 6. Blank, "0", "1" and "7" return "", so the node is omitted. The value is trimmed
        /// first, so " 3 " matches "3".
        /// </summary>
        private string WriteSubNode_DEASchedule(string Control_Class)
        {
            string ret;
            try
            {
                StringWriterWithEncoding sw = new StringWriterWithEncoding(new StringBuilder(), Encoding.UTF8);
                XmlTextWriter strWriter = new XmlTextWriter(sw);
                //---------------------
                Control_Class = Control_Class.Trim();
                // The four no-schedule cases all return before the element is opened, so nothing
                // partial is left in the writer.
                if (Control_Class.Length <= 0)
                {
                    ret = "";
                    //'NONE is a selection that can be made in our software.
                }
                else if (Control_Class == "0")
                {
                    ret = "";
                    //'UNSCHEDULED
                }
                else if (Control_Class == "1")
                {
                    ret = "";
                    //'UNSCHEDULED
                }
                else if (Control_Class == "7")
                {
                    ret = "";
                    //'OTHER
                }
                else
                {
                    //**************************************
                    //'Max Length = 30
                    strWriter.WriteStartElement("DEASchedule");
                    // Any value outside 0 to 7 (for example "8" or "II") opens DEASchedule but
                    // matches no branch, so an empty DEASchedule element is returned.
                    if (Control_Class == "2")
                    {
                        strWriter.WriteElementString("Code", InsertXMLEscapeChars("C48672"));
                    }
                    else if (Control_Class == "3")
                    {
                        strWriter.WriteElementString("Code", InsertXMLEscapeChars("C48675"));
                    }
                    else if (Control_Class == "4")
                    {
                        strWriter.WriteElementString("Code", InsertXMLEscapeChars("C48676"));
                    }
                    else if (Control_Class == "5")
                    {
                        strWriter.WriteElementString("Code", InsertXMLEscapeChars("C48677"));
                    }
                    else if (Control_Class == "6")
                    {
                        strWriter.WriteElementString("Code", InsertXMLEscapeChars("C48679"));
                    }
                    strWriter.WriteEndElement();
                    ret = sw.ToString();
                }

            }
            catch (Exception er) { throw er; }
            return ret;
        }

        /// <summary>
        /// Writes a Quantity node with Value, CodeListQualifier and, when a unit code is given, a
        /// QuantityUnitOfMeasure holding that code. It returns "" only when both the value and the
        /// qualifier are blank, so either one alone still yields both elements, one of them empty.
        /// </summary>
        private string WriteSubNode_Quantity(string QuantityValue, string CodeListQualifier, string QuantityUnitOfMeasureCode)
        {
            string ret;
            try
            {
                StringWriterWithEncoding sw = new StringWriterWithEncoding(new StringBuilder(), Encoding.UTF8);
                XmlTextWriter strWriter = new XmlTextWriter(sw);
                //-------------------
                QuantityValue = QuantityValue.Trim();
                CodeListQualifier = CodeListQualifier.Trim();
                QuantityUnitOfMeasureCode = QuantityUnitOfMeasureCode.Trim();

                // The unit code is not part of this emptiness test; a unit code without a value or
                // qualifier still returns "".
                if ((QuantityValue.Length <= 0 & CodeListQualifier.Length <= 0))
                {
                    ret = "";
                }
                else
                {
                    strWriter.WriteStartElement("Quantity");

                    //Min Length = 1
                    //Max Length = 10
                    strWriter.WriteElementString("Value", InsertXMLEscapeChars(QuantityValue));
                    strWriter.WriteElementString("CodeListQualifier", InsertXMLEscapeChars(CodeListQualifier));

                    //'Max Length = 30
                    if (QuantityUnitOfMeasureCode.Length > 0)
                    {
                        strWriter.WriteStartElement("QuantityUnitOfMeasure");
                        strWriter.WriteElementString("Code", InsertXMLEscapeChars(QuantityUnitOfMeasureCode));
                        strWriter.WriteEndElement();
                    }
                    strWriter.WriteEndElement();
                    ret = sw.ToString();
                }
            }
            catch (Exception er) { throw er; }
            return ret;
        }


        /// <summary>
        /// Maps a stored unit-of-measure record ID, passed as text, to the code written in
        /// QuantityUnitOfMeasure. Matching is exact string equality with no trimming, so " 124"
        /// falls to the default. Any unlisted or empty ID returns the same default code that
        /// GetStrengthDescription uses.
        /// </summary>
        public static string GetPotencyUnitCode(string intUnitMeasureIndex)
        {
            string ret;
            try
            {
                //'Potency Unit Code (e.g. milligrams, milliliters, etc).Possible values take from the UNIT-OF-MEASURE table in the database

                ret = "C38046";
                switch (intUnitMeasureIndex)
                {
                    case "124":
                        {
                            ret = "C64933";
                            break;
                        }
                    case "1200":
                        {
                            ret = "C48480";
                            break;
                        }
                    case "126":
                        {
                            ret = "C28254";
                            break;
                        }
                    case "125":
                        {
                            ret = "C48155";
                            break;
                        }
                    case "1201":
                        {
                            ret = "C48542";
                            break;
                        }
                    case "7":
                        {
                            ret = "C48544";
                            break;
                        }
                    case "8":
                        {
                            ret = "C48541";
                            break;
                        }
                    case "9":
                        {
                            ret = "C48491";
                            break;
                        }

                    case "11":
                        {
                            ret = "C65060";
                            break;
                        }
                    case "12":
                        {
                            ret = "C48537";
                            break;
                        }
                    case "13":
                        {
                            ret = "C48551";
                            break;
                        }
                    case "14":
                        {
                            ret = "C48473";
                            break;
                        }
                    case "15":
                        {
                            ret = "C48540";
                            break;
                        }
                    case "16":
                        {
                            ret = "C48539";
                            break;
                        }
                    case "17":
                        {
                            ret = "C91163";
                            break;
                        }
                    default:
                        {
                            //case 123
                            ret = "C38046";
                            break;
                        }
                }

            }
            catch (Exception er) { throw er; }
            return ret;
        }


        /// <summary>
        /// Builds one medication element, chosen by medType, from row 0 of dtDrug and the
        /// prescription row dtRxDB. It writes the description, the coded product data, quantity,
        /// days supply, dates, substitutions, refills, notes and sig, in that order. Each change
        /// argument that is non-empty, and for quantity and days not "0", overrides the stored
        /// value. It throws when the drug is missing, the stored days are invalid, or the resulting
        /// sig text is empty. Dates must parse, and dtMaster is not needed here.
        /// </summary>
        public string WriteNode_Medication(MedicationType medType, string msgType, DataTable dtRxDB, DataTable dtDrug, string strRefillsRequested,
                                           string decChangeQtyRequested, string intChangeDaysRequested, string strChangeDAWRequested,
                                           string strChangeSigRequested, string strNotes)
        {

            string ret;
            try
            {
                ret = "";
                StringWriterWithEncoding sw = new StringWriterWithEncoding(new StringBuilder(), Encoding.UTF8);
                XmlTextWriter strWriter = new XmlTextWriter(sw);
                //----------------------------------------

                strNotes = strNotes.Replace("\r\n", " ").Trim();

                // A null table and an empty table get different messages, so callers can tell a
                // failed read from a drug that was not found.
                if (dtDrug == null) throw new Exception("Error while Retrieving DRUG Record");
                if (dtDrug.Rows.Count <= 0) throw new Exception("Drug Record# was not found in the Drug File");

                // An undefined enum value falls back to MedicationPrescribed, the same as
                // Prescribed.
                switch (medType)
                {
                    case MedicationType.Dispensed:
                        {
                            strWriter.WriteStartElement("MedicationDispensed");
                            break;
                        }
                    case MedicationType.Requested:
                        {
                            strWriter.WriteStartElement("MedicationRequested");
                            break;
                        }
                    case MedicationType.Prescribed:
                        {
                            strWriter.WriteStartElement("MedicationPrescribed");
                            break;
                        }
                    default:
                        {
                            strWriter.WriteStartElement("MedicationPrescribed");
                            break;
                        }
                }

                strWriter.WriteElementString("DrugDescription", InsertXMLEscapeChars(dtDrug.Rows[0]["Drug_Name"].ToString().Trim()));


                // IF (We can MATCH) THEN Include DrugCoded Attributes
                //------------------
                if (dtDrug.Rows[0]["compound_drug"].ToString().Trim() == "1")
                {
                }
                else
                {
                    // DrugCoded is written only for non-compound drugs. A compound drug, with
                    // compound_drug set to "1", gets no DrugCoded element at all.
                    strWriter.WriteStartElement("DrugCoded");

                    //'ProductCode (NDC)
                    //'------------
                    if (dtDrug.Rows[0]["SupplyItem"].ToString().Trim() == "1")
                    {
                        // Supply items always send the ND code, whatever its length. Other drugs
                        // send it only when it has at least 11 characters, fall back to a UPC code
                        // next, and otherwise leave out ProductCode, so a 10-digit NDC with no UPC
                        // sends neither.
                        strWriter.WriteRaw(
                            WriteSubNode_ProductCode("ND", InsertXMLEscapeChars(dtDrug.Rows[0]["ndc_ProductID"].ToString().Trim())));
                    }
                    else if (!(dtDrug.Rows[0]["ndc_ProductID"].ToString().Trim().Length < 11))
                    {
                        strWriter.WriteRaw(
                            WriteSubNode_ProductCode("ND", InsertXMLEscapeChars(dtDrug.Rows[0]["ndc_ProductID"].ToString().Trim())));
                    }
                    else if (dtDrug.Rows[0]["UPC"].ToString().Trim().Length > 0)
                    {
                        strWriter.WriteRaw(
                            WriteSubNode_ProductCode("UP", InsertXMLEscapeChars(dtDrug.Rows[0]["UPC"].ToString().Trim())));
                    }

                    //'DEASchedule
                    //'-----------
                    if (dtDrug.Rows[0]["control_class"].ToString().Trim().Length > 0)
                    {
                        strWriter.WriteRaw(
                            WriteSubNode_DEASchedule(dtDrug.Rows[0]["control_class"].ToString().Trim()));
                    }
                    strWriter.WriteEndElement();
                }

                //'Quantity
                //'--------------------------
                if (decChangeQtyRequested.Length > 0 && decChangeQtyRequested != "0")
                {
                    // A requested change quantity is sent as given, with qualifier "38", even for
                    // compound drugs. The compound "CF" qualifier is used only when the stored
                    // quantity is sent.
                    strWriter.WriteRaw(
                        WriteSubNode_Quantity(decChangeQtyRequested.ToString(), "38",
                            GetPotencyUnitCode(dtDrug.Rows[0]["Unit_Of_Measure"].ToString().Trim())));

                }
                else
                {
                    // The stored quantity is turned into its shortest form through the steps
                    // below. Traced examples: "30.00" becomes "30", "30.0" becomes "30", "30.000"
                    // becomes "30", ".5" becomes "0.5", "30." becomes "30", and "2.50" stays
                    // "2.50".
                    string Qty = dtRxDB.Rows[0]["Orderedqty"].ToString();
                    // Cuts a trailing ".00" first, so "30.00" becomes "30" before the split below;
                    // the split then finds no fraction.
                    if (Qty.EndsWith(".00", StringComparison.Ordinal)) Qty = Qty.Remove(Qty.Length - 3);
                    // Measures the characters from the decimal point to the end of the unmodified
                    // text. "30." gives 1, "2.5" gives 2, and text with no point gives its length
                    // plus 1, because IndexOf returns -1.
                    int length = dtRxDB.Rows[0]["Orderedqty"].ToString().Length - dtRxDB.Rows[0]["Orderedqty"].ToString().IndexOf('.');
                    // Splits the partly trimmed text into its whole and fractional parts. Only a
                    // single point yields two parts, and only an all-zero fraction of one, three
                    // or four digits is removed below.
                    string[] Quantity = Qty.Split('.');
                    if (Quantity.Length == 2)
                    {
                        if (Quantity[1] == "0")
                        {
                            Qty = Qty.Replace(".0", "");
                        }
                        if (Quantity[1] == "000")
                        {
                            Qty = Qty.Replace(".000", "");
                        }
                        if (Quantity[1] == "0000")
                        {
                            Qty = Qty.Replace(".0000", "");
                        }
                    }

                    // A leading point gets a zero prefixed to the unmodified text, so ".5" becomes
                    // "0.5". This overwrites any trimming done above, so ".50" becomes "0.50".
                    if (dtRxDB.Rows[0]["Orderedqty"].ToString().IndexOf('.') == 0)
                    {
                        Qty = "0" + dtRxDB.Rows[0]["Orderedqty"].ToString();
                    }
                    // A length of 1 means the text ends with the point, so everything before it is
                    // kept and "30." gives "30".
                    if (length == 1)
                    {
                        Qty = dtRxDB.Rows[0]["Orderedqty"].ToString().Substring(0, dtRxDB.Rows[0]["Orderedqty"].ToString().IndexOf('.'));
                    }
                    // Compound drugs report their stored quantity with qualifier "CF", and all
                    // others with "38". The unit code comes from GetPotencyUnitCode in both cases.
                    if (dtDrug.Rows[0]["compound_drug"].ToString().Trim() == "1")
                    {
                        strWriter.WriteRaw(WriteSubNode_Quantity(Qty, "CF", GetPotencyUnitCode(dtDrug.Rows[0]["Unit_Of_Measure"].ToString().Trim())));
                    }
                    else
                    {
                        strWriter.WriteRaw(
                        WriteSubNode_Quantity(Qty, "38",
                            GetPotencyUnitCode(dtDrug.Rows[0]["Unit_Of_Measure"].ToString().Trim())));


                    }
                }

                //'Days Supply
                //'-----------
                if (intChangeDaysRequested.Length > 0 && intChangeDaysRequested.Trim() != "0")
                {
                    // A change value of "0" (after trimming) falls through to the stored days, so
                    // callers can pass "0" to mean no change.
                    strWriter.WriteElementString("DaysSupply", InsertXMLEscapeChars(intChangeDaysRequested.ToString()));
                }
                else if (dtRxDB.Rows[0]["Days"].ToString().Trim().Length > 0)
                {

                    // Stored days must be numeric and at most three characters long, so "90"
                    // passes, while "1000" and "ten" abort the whole message with an exception.
                    // Blank stored days just leave out DaysSupply.
                    if (ClsGeneral.IsNumeric(dtRxDB.Rows[0]["Days"].ToString().Trim()) == false)
                        throw new Exception("Days supply should be numeric\r\n Electronic Refill could not be send..!!");
                    if (dtRxDB.Rows[0]["Days"].ToString().Trim().Length > 3)
                        throw new Exception("Days supply should not be more than 3 digits.\r\n Electronic Refill could not be send..!!");

                    strWriter.WriteElementString("DaysSupply", InsertXMLEscapeChars(dtRxDB.Rows[0]["Days"].ToString().Trim()));
                }

                //'DateWritten
                //'------------
                strWriter.WriteRaw(
                    WriteSubNode_Date("WrittenDate", Convert.ToDateTime(dtRxDB.Rows[0]["Written_Date"].ToString()), false, false));

                // Only the dispensed medication carries LastFillDate, taken from Fill_date, which
                // then must also parse as a date.
                if ((medType == MedicationType.Dispensed))
                {
                    //'LastFillDate
                    //'------------
                    strWriter.WriteRaw(
                            WriteSubNode_Date("LastFillDate", Convert.ToDateTime(dtRxDB.Rows[0]["Fill_date"].ToString()), false, false));
                }

                //'SubstitutionsCode (Generic and Brand allowed)
                //'---------------------------

                if (strChangeDAWRequested.Length > 0)
                {
                    // A change DAW is sent as the raw trimmed text. A stored DAW is mapped
                    // instead: "205" becomes "0", and any other non-blank value becomes "1".
                    strWriter.WriteElementString("Substitutions", strChangeDAWRequested.Trim());
                }
                else if (dtRxDB.Rows[0]["DAW"].ToString().Trim().Length > 0)
                {
                    if (dtRxDB.Rows[0]["DAW"].ToString().Trim() == "205")
                        strWriter.WriteElementString("Substitutions", "0");
                    else
                        strWriter.WriteElementString("Substitutions", "1");
                }

                //'Refills
                //'-------
                if ((msgType.ToLower().Trim() != ("RxRenewalRequest").ToLower() | (medType == MedicationType.Prescribed)))
                {
                    // For RxRenewalRequest (compared case-insensitively), only the Prescribed
                    // element carries NumberOfRefills, while every other message type writes it on
                    // both elements. A non-numeric value is skipped rather than raising an error.
                    if (strRefillsRequested.Trim().Length > 0)
                    {
                        if (ClsGeneral.IsNumeric(strRefillsRequested.Trim()))
                        {
                            strWriter.WriteElementString("NumberOfRefills", strRefillsRequested);
                        }
                    }
                }

                // Notes go only on the dispensed element. Line breaks were turned into spaces at
                // the top of this method.
                if ((medType == MedicationType.Dispensed))
                {
                    if (strNotes.Trim().Length > 0)
                    {
                        strWriter.WriteElementString("Note", strNotes.Trim());
                    }
                }

                // A change sig takes priority over the stored SigInfo. In both cases, doubled
                // apostrophes are collapsed, so "don''t" is sent as "don't".
                string strSigText = "";
                if (strChangeSigRequested.Trim().Length > 0)
                    strSigText = strChangeSigRequested.Trim().Replace("''", "'");
                else
                    strSigText = dtRxDB.Rows[0]["SigInfo"].ToString().Trim().Replace("''", "'");

                // An empty sig makes the whole message fail, because Sig/SigText is always
                // written.
                if (strSigText == "")
                {
                    throw new Exception("SigInfo should not be empty\r\n Electronic Refill could not be send..!!");
                }

                //=========================================
                // Wrap SigText Between Elements
                //=========================================

                strWriter.WriteStartElement("Sig");
                // Escaping of the sig text happens in WriteElementString, so characters such as &
                // or < in SigInfo are sent as entities.
                strWriter.WriteElementString("SigText", InsertXMLEscapeChars(strSigText));
                strWriter.WriteEndElement();

                strWriter.WriteEndElement();

                ret = sw.ToString();
            }
            catch (Exception er) { throw er; }
            return ret;
        }
        #endregion

        #region "CreateXMLMessages"
        /// <summary>
        /// Builds a refill-renewal style message for the prescription chain that contains RxID. The
        /// latest row in that chain supplies the patient, drug and default prescriber, and the body
        /// has the patient, pharmacy, prescriber, dispensed medication and prescribed medication
        /// nodes, wrapped by AddXMLWrapper. A null or empty RxID, or no process row, returns the
        /// literal "Invalid Rx#" instead of XML, so callers must check for that string. Builder
        /// errors are rethrown.
        /// </summary>
        public string CreateSendRefillRenewalXmlMessage(string MsgType, string RxID, string MsgID, string From, string To, string RelatesToMessageID, string OrderNo, string UserID, string strRefillsRequested, string DAW, string strNotes, string PrescriberID, string Qty, string Days, string SigInfo)
        {
            string xmlMsg = "";
            try
            {
                // Refreshes the UTC SentTime before anything else, so the header shows when this
                // message was built.
                CurrentDate = gen.ServerDate().ToUniversalTime();
                if (RxID == null) return "Invalid Rx#";
                if (RxID == "") return "Invalid Rx#";
                if (RxID.Length > 0)
                {

                    // Finds every row sharing the Parentrxid of RxID and takes the one with the
                    // highest recordid, so a renewal of an older fill still reports the newest
                    // one.
                    DataTable dt = gen.ReturnDataTable("select top 1 * from rx_process where Parentrxid in ( select Parentrxid from rx_process where RecordID =  " + SqlValue(RxID) + ") order by recordid desc ");
                    DataTable dtfillDate = gen.ReturnDataTable("select top 1 * from rx_process where Parentrxid in ( select Parentrxid from rx_process where RecordID =  " + SqlValue(RxID) + ") order by recordid asc ");
                    if (dt.Rows.Count == 1)
                    {

                        // An empty PrescriberID falls back to the prescriber stored on that latest
                        // process row.
                        if (PrescriberID == "")
                            PrescriberID = dt.Rows[0]["PrescriberID"].ToString();

                        DataTable dtPatient = gen.ReturnDataTable("select * from rx_patient where recordid =  " + SqlValue(dt.Rows[0]["PatientID"].ToString()));
                        DataTable dtPrescriber = gen.ReturnDataTable("select * from rx_Prescriber where recordid =  " + SqlValue(PrescriberID));
                        DataTable dtDrug = gen.ReturnDataTable("select * from rx_Drug where recordid =  " + SqlValue(dt.Rows[0]["DrugID"].ToString()));

                        // Reloads the settings, the master rows that the address writer reads
                        // through dtMaster, and the pharmacy rows. These tables have to be set
                        // before the node builders below run.
                        dtSSMaster = gen.ReturnDataTable("select * from ss_setting");
                        dtMaster = gen.ReturnDataTable("select * from rx_master");

                        dtPharmacy = gen.ReturnDataTable("select * from RX_Pharmacy");
                        DataTable dtUser = gen.ReturnDataTable("select * from RX_User where recordID = " + SqlValue(UserID));
                        DataTable dtInsuranceplan = gen.ReturnDataTable("select * from rx_insuranceplan where recordid=" + SqlValue(dt.Rows[0]["InsurancePlanId"].ToString().Trim()));
                        DataTable dtNursingHome = gen.ReturnDataTable("select * from rx_nursinghome where recordid in (select nursingid from rx_patient where Recordid =  " + SqlValue(dt.Rows[0]["PatientID"].ToString()) + ")");

                        string Body = "";
                        // Row 0 of the settings and prescriber tables is read directly, so an
                        // empty ss_setting table or an unknown prescriber throws
                        // IndexOutOfRangeException here.
                        string mailboxid = dtSSMaster.Rows[0]["SureScriptMailboxID"].ToString().Trim();
                        string SPI = dtPrescriber.Rows[0]["Sure_Scripts_SPI"].ToString().Trim();

                        Body = "";
                        // The body order, with patient, pharmacy and prescriber before the two
                        // medications, is the order the nodes appear in the message.
                        Body += WriteNode_Patient(dtPatient, MsgType);
                        Body += WriteNode_Pharmacy(dtPharmacy, dtUser);
                        Body += WriteNode_Prescriber(MsgType, dtPrescriber);
                        Body += WriteNode_Medication(MedicationType.Dispensed,
                                            MsgType, dt, dtDrug, strRefillsRequested, Qty, Days, DAW, SigInfo, strNotes);
                        //--------------------------------
                        Body += WriteNode_Medication(MedicationType.Prescribed, MsgType,
                            dt, dtDrug, strRefillsRequested, Qty, Days, DAW, SigInfo, strNotes);

                        // RxID is passed as the RxReferenceNumber value. The header writes it,
                        // together with OrderNo as PrescriberOrderNumber, only for the request and
                        // response types listed in AddXMLWrapper.
                        xmlMsg = AddXMLWrapper(dtSSMaster, MsgType, Body, From, To, MsgID, RelatesToMessageID, OrderNo, mailboxid, "", RxID);
                    }
                    else return "Invalid Rx#";
                }
                else return "Invalid Rx#";
            }
            catch (Exception er) { throw er; }
            return xmlMsg;
        }

        /// <summary>
        /// Builds a change request for the chain containing RxID. It uses the drug and prescriber
        /// given by ChangeDrugID and ChangePrescriberID rather than those on the process row. The
        /// body starts with a MessageRequestCode, followed by patient, pharmacy and prescriber, a
        /// prescribed medication built from stored values, and a requested medication built from
        /// the proposed values. An invalid RxID returns "Invalid Rx#".
        /// </summary>
        public string CreateRxChangeRequest(string MsgType, string MsgID, string From, string To, string RelatesToMessageID, string OrderNo, string UserID, string RxID, string ChangeDrugID, string ChangePrescriberID, string Qty, string SigInfo, string strNotes, string DAW, string Refills, string Days, string MessageRequestCode)
        {
            string xmlMsg;
            try
            {
                CurrentDate = gen.ServerDate().ToUniversalTime();
                if (RxID == null) return "Invalid Rx#";
                if (RxID == "") return "Invalid Rx#";

                if (RxID.Length > 0)
                {
                    DataTable dt = gen.ReturnDataTable("select top 1 * from rx_process where Parentrxid in ( select Parentrxid from rx_process where RecordID =  " + SqlValue(RxID) + ") order by recordid desc ");
                    if (dt.Rows.Count == 1)
                    {
                        DataTable dtPatient = gen.ReturnDataTable("select * from rx_patient where recordid =  " + SqlValue(dt.Rows[0]["PatientID"].ToString()));
                        // The change prescriber's row is needed even though its SPI is read only
                        // into an unused local, because WriteNode_Prescriber itself requires a
                        // non-empty SPI for non-RxFill types.
                        DataTable dtPrescriber = gen.ReturnDataTable("select * from rx_Prescriber where recordid =  " + SqlValue(ChangePrescriberID));
                        DataTable dtDrug = gen.ReturnDataTable("select * from rx_Drug where recordid =  " + SqlValue(ChangeDrugID));

                        dtSSMaster = gen.ReturnDataTable("select * from ss_setting");
                        dtMaster = gen.ReturnDataTable("select * from rx_master");

                        dtPharmacy = gen.ReturnDataTable("select * from RX_Pharmacy");
                        DataTable dtUser = gen.ReturnDataTable("select * from RX_User where recordID = " + SqlValue(UserID));
                        DataTable dtInsuranceplan = gen.ReturnDataTable("select * from rx_insuranceplan where recordid=" + SqlValue(dt.Rows[0]["InsurancePlanId"].ToString().Trim()));
                        DataTable dtNursingHome = gen.ReturnDataTable("select * from rx_nursinghome where recordid in (select nursingid from rx_patient where Recordid =  " + SqlValue(dt.Rows[0]["PatientID"].ToString()) + ")");

                        string sRequestType = "";
                        string strBody = "";
                        string mailboxid = dtSSMaster.Rows[0]["SureScriptMailboxID"].ToString().Trim();
                        string SPI = dtPrescriber.Rows[0]["Sure_Scripts_SPI"].ToString().Trim();

                        // A blank request code defaults to "T".
                        if (MessageRequestCode.Trim() == "") MessageRequestCode = "T";
                        // This element is built by string concatenation instead of through a
                        // writer, so the code is escaped with SecurityElement.Escape, which turns
                        // & and < into entities.
                        sRequestType = "<MessageRequestCode>" + System.Security.SecurityElement.Escape(MessageRequestCode) + "</MessageRequestCode>";

                        strBody = sRequestType;
                        strBody += WriteNode_Patient(dtPatient, MsgType);
                        strBody += WriteNode_Pharmacy(dtPharmacy, dtUser);
                        strBody += WriteNode_Prescriber(MsgType, dtPrescriber);
                        // Passing "0" for quantity and days, and "" for sig, makes
                        // WriteNode_Medication fall back to the stored quantity, days and sig, so
                        // this node shows the prescription as it stands. The "0" refills value is
                        // numeric, so NumberOfRefills 0 is written.
                        strBody += WriteNode_Medication(MedicationType.Prescribed, MsgType,
                                            dt, dtDrug, "0", "0", "0", DAW, "", "");
                        // The requested node carries the caller's proposed refills, quantity,
                        // days, DAW, sig and notes, and any blank or "0" value falls back to the
                        // stored one.
                        strBody += WriteNode_Medication(MedicationType.Requested, MsgType,
                                            dt, dtDrug, Refills, Qty, Days, DAW, SigInfo, strNotes);

                        xmlMsg = AddXMLWrapper(dtSSMaster, MsgType, strBody, From, To, MsgID, RelatesToMessageID, OrderNo, mailboxid, "", RxID);
                    }
                    else return "Invalid Rx#";
                }
                else return "Invalid Rx#";
            }
            catch (Exception er) { throw er; }
            return xmlMsg;
        }

        /// <summary>
        /// Builds a Response node whose child element is named by the ResponseType text, defaulting
        /// to Approved when blank, with optional ReasonCode, Note and DenialReason children. The
        /// name is used verbatim, so it must be a valid XML element name. All four arguments must
        /// be non-null.
        /// </summary>
        public string WriteNode_Response(string ResponseType, string ReasonCode, string Note, string DenialReason)
        {
            string sReturn;
            try
            {
                ReasonCode = ReasonCode.Trim();
                Note = Note.Trim();
                ResponseType = ResponseType.Trim();
                DenialReason = DenialReason.Trim();

                if (ResponseType == "") ResponseType = "Approved";

                StringWriterWithEncoding sw = new StringWriterWithEncoding(new StringBuilder(), Encoding.UTF8);
                XmlTextWriter strWriter = new XmlTextWriter(sw);

                strWriter.WriteStartElement("Response");
                // Unlike the enum overload, any mix of the three children can be written under any
                // response name, for example a DenialReason under Approved.
                strWriter.WriteStartElement(ResponseType);

                if (ReasonCode.Length > 0) strWriter.WriteElementString("ReasonCode", InsertXMLEscapeChars(ReasonCode));
                if (Note.Length > 0) strWriter.WriteElementString("Note", InsertXMLEscapeChars(Note));
                if (DenialReason.Length > 0) strWriter.WriteElementString("DenialReason", InsertXMLEscapeChars(DenialReason));

                strWriter.WriteEndElement();
                strWriter.WriteEndElement();
                sReturn = sw.ToString();
            }
            catch (Exception er) { throw er; }

            return sReturn;
        }

        /// <summary>
        /// Builds a cancel response without reading any prescription data: only the settings and
        /// pharmacy tables are loaded, and the body is a single Response node. RxReferenceNumber is
        /// passed as empty, so the header carries PrescriberOrderNumber only when OrderNo is
        /// non-empty.
        /// </summary>
        public string CreateCancelRxResponse(string MsgType, string MsgID, string From, string To, string RelatesToMessageID, string OrderNo, string ResponseType, string ReasonCode, string Note, string DenialReason)
        {
            string xmlMsg;
            try
            {
                CurrentDate = gen.ServerDate().ToUniversalTime();
                dtSSMaster = gen.ReturnDataTable("select * from ss_setting");
                dtPharmacy = gen.ReturnDataTable("select * from RX_Pharmacy");
                string strBody = "";
                string mailboxid = dtSSMaster.Rows[0]["SureScriptMailboxID"].ToString().Trim();
                strBody = "";
                strBody += WriteNode_Response(ResponseType, ReasonCode, Note, DenialReason);
                // dtMaster is not reloaded here, which is fine because a Response body writes no
                // address.
                xmlMsg = AddXMLWrapper(dtSSMaster, MsgType, strBody, From, To, MsgID, RelatesToMessageID, OrderNo, mailboxid, "", "");
            }
            catch (Exception er) { throw er; }
            return xmlMsg;
        }

        /// <summary>
        /// Works like CreateSendRefillRenewalXmlMessage, except that the prescriber always comes
        /// from the latest process row and the caller's change values are passed through to both
        /// the dispensed and the prescribed medication nodes. An invalid RxID returns "Invalid
        /// Rx#".
        /// </summary>
        public string CreateSendXmlMessageOther(string MsgType, string RxID, string MsgID, string From, string To, string RelatesToMessageID, string OrderNo, string UserID, string strRefillsRequested, string decChangeQtyRequested, string intChangeDaysRequested, string strChangeDAWRequested, string strChangeSigRequested, string strNotes)
        {
            string xmlMsg;
            try
            {
                CurrentDate = gen.ServerDate().ToUniversalTime();
                if (RxID == null) return "Invalid Rx#";
                if (RxID == "") return "Invalid Rx#";
                if (RxID.Length > 0)
                {

                    DataTable dt = gen.ReturnDataTable("select top 1 * from rx_process where Parentrxid in ( select Parentrxid from rx_process where RecordID =  " + SqlValue(RxID) + ") order by recordid desc ");
                    DataTable dtfillDate = gen.ReturnDataTable("select top 1 * from rx_process where Parentrxid in ( select Parentrxid from rx_process where RecordID =  " + SqlValue(RxID) + ") order by recordid asc ");
                    if (dt.Rows.Count == 1)
                    {
                        DataTable dtPatient = gen.ReturnDataTable("select * from rx_patient where recordid =  " + SqlValue(dt.Rows[0]["PatientID"].ToString()));
                        // No prescriber override is accepted; the row linked to the newest process
                        // row is the one used.
                        DataTable dtPrescriber = gen.ReturnDataTable("select * from rx_Prescriber where recordid =  " + SqlValue(dt.Rows[0]["PrescriberID"].ToString()));
                        DataTable dtDrug = gen.ReturnDataTable("select * from rx_Drug where recordid =  " + SqlValue(dt.Rows[0]["DrugID"].ToString()));

                        dtSSMaster = gen.ReturnDataTable("select * from ss_setting");
                        dtMaster = gen.ReturnDataTable("select * from rx_master");

                        dtPharmacy = gen.ReturnDataTable("select * from RX_Pharmacy");
                        DataTable dtUser = gen.ReturnDataTable("select * from RX_User where recordID = " + SqlValue(UserID));
                        DataTable dtInsuranceplan = gen.ReturnDataTable("select * from rx_insuranceplan where recordid=" + SqlValue(dt.Rows[0]["InsurancePlanId"].ToString().Trim()));
                        DataTable dtNursingHome = gen.ReturnDataTable("select * from rx_nursinghome where recordid in (select nursingid from rx_patient where Recordid =  " + SqlValue(dt.Rows[0]["PatientID"].ToString()) + ")");

                        string Body = "";
                        string mailboxid = dtSSMaster.Rows[0]["SureScriptMailboxID"].ToString().Trim();
                        string SPI = dtPrescriber.Rows[0]["Sure_Scripts_SPI"].ToString().Trim();

                        Body = "";
                        Body += WriteNode_Patient(dtPatient, MsgType);
                        Body += WriteNode_Pharmacy(dtPharmacy, dtUser);
                        Body += WriteNode_Prescriber(MsgType, dtPrescriber);
                        // Both medication nodes receive the same change arguments, so a changed
                        // quantity or sig appears in both, while LastFillDate and the notes are
                        // written only in the dispensed one.
                        Body += WriteNode_Medication(MedicationType.Dispensed,
                                            MsgType, dt, dtDrug, strRefillsRequested, decChangeQtyRequested, intChangeDaysRequested, strChangeDAWRequested, strChangeSigRequested, strNotes);
                        //--------------------------------
                        Body += WriteNode_Medication(MedicationType.Prescribed, MsgType,
                                            dt, dtDrug, strRefillsRequested, decChangeQtyRequested, intChangeDaysRequested, strChangeDAWRequested, strChangeSigRequested, strNotes);

                        xmlMsg = AddXMLWrapper(dtSSMaster, MsgType, Body, From, To, MsgID, RelatesToMessageID, OrderNo, mailboxid, "", RxID);
                    }
                    else return "Invalid Rx#";
                }
                else return "Invalid Rx#";
            }
            catch (Exception er) { throw er; }
            return xmlMsg;
        }
        /// <summary>
        /// Builds a status message whose body is a Code element, defaulting to "000", and an
        /// optional Note, with no header reference or order numbers. Only the settings table is
        /// loaded, because no address is written.
        /// </summary>
        public string CreateStatusMessage(string MsgType, string From, string To, string MsgID, string RelatesToMessageID, string Code, string Note)
        {
            string xmlMsg;
            try
            {
                CurrentDate = gen.ServerDate().ToUniversalTime();
                dtSSMaster = gen.ReturnDataTable("select * from ss_setting");
                // WriteNode_Reply returns sibling elements with no wrapper, so they sit directly
                // inside the Body element named by MsgType.
                string strBody = WriteNode_Reply(Code, Note);
                xmlMsg = AddXMLWrapper(dtSSMaster, MsgType, strBody, From, To, MsgID, RelatesToMessageID, "", "", "", "");
            }
            catch (Exception er) { throw er; }
            return xmlMsg;
        }

        /// <summary>
        /// Same flow as CreateStatusMessage, but the body wraps Code and Note in a VerifyStatus
        /// element.
        /// </summary>
        public string CreateVerifyMessage(string MsgType, string From, string To, string MsgID, string RelatesToMessageID, string Code, string Note)
        {
            string xmlMsg;
            try
            {
                CurrentDate = gen.ServerDate().ToUniversalTime();
                dtSSMaster = gen.ReturnDataTable("select * from ss_setting");
                string strBody = WriteNode_Verify(Code, Note);
                xmlMsg = AddXMLWrapper(dtSSMaster, MsgType, strBody, From, To, MsgID, RelatesToMessageID, "", "", "", "");

            }
            catch (Exception er) { throw er; }
            return xmlMsg;
        }

        /// <summary>
        /// Returns a Code element, followed by a Note element when the trimmed note is non-empty. A
        /// blank code becomes "000", and null arguments throw.
        /// </summary>
        public string WriteNode_Reply(string Code, string Note)
        {
            string sReturn;
            try
            {
                Code = Code.Trim();
                Note = Note.Trim();
                if (Code.Trim() == "") Code = "000";
                StringWriterWithEncoding sw = new StringWriterWithEncoding(new StringBuilder(), Encoding.UTF8);
                XmlTextWriter strWriter = new XmlTextWriter(sw);
                // Two sibling elements are written with no enclosing element, so the result is a
                // fragment meant to be spliced in with WriteRaw, not a standalone document.
                strWriter.WriteElementString("Code", InsertXMLEscapeChars(Code));
                if (Note.Length > 0) strWriter.WriteElementString("Note", InsertXMLEscapeChars(Note));
                sReturn = sw.ToString();
            }
            catch (Exception er) { throw er; }
            return sReturn;
        }

        /// <summary>
        /// Same defaults as WriteNode_Reply, but Code and Note are enclosed in one VerifyStatus
        /// element.
        /// </summary>
        public string WriteNode_Verify(string Code, string Note)
        {
            string sReturn;
            try
            {
                Code = Code.Trim();
                Note = Note.Trim();
                if (Code.Trim() == "") Code = "000";
                StringWriterWithEncoding sw = new StringWriterWithEncoding(new StringBuilder(), Encoding.UTF8);
                XmlTextWriter strWriter = new XmlTextWriter(sw);
                strWriter.WriteStartElement("VerifyStatus");
                strWriter.WriteElementString("Code", InsertXMLEscapeChars(Code));
                if (Note.Length > 0) strWriter.WriteElementString("Note", InsertXMLEscapeChars(Note));
                strWriter.WriteEndElement();
                sReturn = sw.ToString();
            }
            catch (Exception er) { throw er; }
            return sReturn;
        }
        #endregion
    }
}
