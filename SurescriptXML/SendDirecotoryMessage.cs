/*
 * Builds the XML request strings for a directory service: pharmacy add, update and lookup, and
 * provider-location lookup. Each public request method builds a body fragment with a private
 * WriteSubNode_ helper, then passes it to AddXMLWrapper, which adds the header and places the
 * fragment raw inside an element named for the message type. CurrentDate is shared state: the
 * constructor sets it, GenerateUniqueStringId refreshes it, and the wrapper and pharmacy body read
 * it for SentTime and the active times. Pharmacy data is read through ClsGeneral queries on the
 * connection string given to the constructor.
 */
using System;
using System.Data;
using System.Globalization;
using System.Text;
using System.Xml;
using General = GARLADOR.ClaimProcess.General;


namespace GARLADOR.SurescriptXML
{
    public class SendDirecotoryMessage
    {
        /// <summary>
        /// Server time in UTC. The constructor and GenerateUniqueStringId overwrite it;
        /// AddXMLWrapper and WriteSubNode_AddPharmacy read it, so its value depends on which of
        /// those ran last.
        /// </summary>
        public DateTime CurrentDate;
        private General _General { get; set; }
        private ClsGeneral gen { get; set; }

        /// <summary>
        /// Both helpers are built here. CurrentDate is set at once, so a wrapper built straight
        /// after construction already has a SentTime. ToUniversalTime treats an Unspecified server
        /// date as local time.
        /// </summary>
        public SendDirecotoryMessage(string ConnectionString)
        {
            _General = new General();
            gen = new ClsGeneral(ConnectionString);
            CurrentDate = gen.ServerDate().ToUniversalTime();
        }

        /// <summary>
        /// Performs no time-zone conversion; callers must pass a UTC value, as CurrentDate is. In
        /// the pattern, 'T' and 'Z' are copied as literal text and ".f" gives one digit of tenths
        /// of a second. For example, 14:05:09.87 is written as "14:05:09.8", with no rounding.
        /// </summary>
        public static string FormatDateTimeToUTC(DateTime Date)
        {
            if (Date.ToString() == "") return "";
            return Date.ToString("yyyy-MM-ddTHH:mm:ss.fZ");
        }

        /// <summary>
        /// The input must match the pattern exactly, with one fractional digit and a trailing Z, or
        /// ParseExact throws FormatException. A null input throws on the ToString call. The "/" in
        /// the output pattern is the current culture's date separator.
        /// </summary>
        public static string FormatUTCToDateTime(string Date)
        {
            if (Date.ToString() == "") return "";
            return DateTime
                .ParseExact(Date, "yyyy-MM-ddTHH:mm:ss.fZ", CultureInfo.InvariantCulture,
                    DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal).ToString("MM/dd/yyyy");
        }

        /// <summary>
        /// Joins year, month and day with no separators. Each part is passed through
        /// AddStringToLeft with a width of 4, 2 and 2 and a fill of "0".
        /// </summary>
        public string FormatDate(DateTime Date)
        {
            return _General.AddStringToLeft(Date.Year.ToString(), 4, "0") +
                   _General.AddStringToLeft(Date.Month.ToString(), 2, "0") +
                   _General.AddStringToLeft(Date.Day.ToString(), 2, "0");
        }

        /// <summary>
        /// Same scheme as FormatDate for hour, minute and second. The DateTime is used as given,
        /// with no UTC conversion.
        /// </summary>
        public string FormatTime(DateTime Date)
        {
            return _General.AddStringToLeft(Date.Hour.ToString(), 2, "0") +
                   _General.AddStringToLeft(Date.Minute.ToString(), 2, "0") +
                   _General.AddStringToLeft(Date.Second.ToString(), 2, "0");
        }

        /// <summary>
        /// Reads the first 8 of the GUID's 16 bytes as a long, so the result can be negative.
        /// </summary>
        public long GenerateUniqueIntegerID()
        {
            byte[] buffer = Guid.NewGuid().ToByteArray();
            return BitConverter.ToInt64(buffer, 0);
        }

        /// <summary>
        /// Returns a lower-case hex string, or null if anything in the try block throws.
        /// </summary>
        public string GenerateUniqueStringId()
        {
            // This refreshes the shared CurrentDate with the server date converted to UTC. Any
            // wrapper built afterwards on this instance uses that value as its SentTime.
            CurrentDate = gen.ServerDate().ToUniversalTime();
            try
            {
                long i = 1;
                foreach (var b in Guid.NewGuid().ToByteArray())
                {
                    // Multiplies the 16 factors (byte + 1), each in 1..256. The product soon
                    // exceeds the range of long and, under default unchecked arithmetic, wraps
                    // around. A zero byte contributes a factor of 1.
                    i *= ((int) b + 1);
                }
                // Subtracting the ticks of the refreshed CurrentDate ties the value to the time of
                // the call. The "x" format of a negative long gives its two's-complement hex, 16
                // digits long.
                return string.Format("{0:x}", i - CurrentDate.Ticks);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Turns text into UTF-8 bytes and then into Base64, for example "Hi" gives bytes 48 69 hex
        /// and then "SGk=". A null input throws.
        /// </summary>
        public string EncodeTo64(string toEncode)
        {
            byte[] toEncodeAsBytes = System.Text.Encoding.UTF8.GetBytes(toEncode.ToCharArray());
            string returnValue
                  = System.Convert.ToBase64String(toEncodeAsBytes);
            return returnValue;
        }

        /// <summary>
        /// The reverse of EncodeTo64. Input that is not valid Base64 throws FormatException, and
        /// bytes that are not valid UTF-8 become replacement characters.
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
        /// Text is returned trimmed, while empty or all-whitespace text becomes exactly four
        /// spaces. A null field throws.
        /// </summary>
        public string CheckField(string field)
        {
            if (field.Trim() != "")
            {
                return field.Trim();
            }
            else
                return "    ";
        }

        /// <summary>
        /// Deletes each listed character, including hyphens, periods, quotes and line breaks, and
        /// then trims the ends. For example, "O'Neil-Smith, Jr." becomes "ONeilSmith Jr".
        /// </summary>
        public static string RemoveSpecialCharac(string Name)
        {
            Name = Name.Replace("\r\n", "").Replace("\r", "").Replace("\n", "").Replace("*", "").Replace("(", "").Replace(")", "").Replace(",", "").Replace("%", "").Replace("`", "").Replace("~", "").Replace("^", "").Replace("&", "").Replace("$", "").Replace("!", "").Replace("-", "").Replace("@", "").Replace("$", "").Replace("!", "").Replace("'", "").Replace("\"", "").Replace(";", "").Replace(":", "").Replace("<", "").Replace(">", "").Replace(".", "").Replace("/", "").Replace("\\", "").Replace("{", "").Replace("}", "").Replace("[", "").Replace("]", "").Replace("|", "").Replace("=", "").Replace("+", "");
            return Name.Trim();
        }
        /// <summary>
        /// Finds a row in an in-memory table whose recordid equals State and returns that row's
        /// colname value, trimmed. Single quotes are doubled so the value stays a valid
        /// DataTable.Select literal. An empty State, or no match, returns "".
        /// </summary>
        private string getMasterCode(DataTable dtMaster, string State, string colname)
        {
            if (State == "") return "";
            DataRow[] rows = dtMaster.Select("recordid='" + (State ?? "").Replace("'", "''") + "'");
            if (rows.Length != 0)
            {
                return rows[0][colname].ToString().Trim();
            }
            else
                return "";
        }
        
        /// <summary>
        /// Envelope order is Header (To, From, MessageID, optional RelatesToMessageID, SentTime,
        /// SenderSoftware), then Body containing an element named strMsgType. WriteElementString
        /// and WriteValue escape the header text. Only the body goes in unescaped, so it must
        /// already be well-formed XML.
        /// </summary>
        public string AddXMLWrapper(string strMsgType, string strMessageBody, string From, string To, string strMessageID, string strRelatesToMsgID)
        {
            string strOutMsg;

            try
            {
                strOutMsg = "";

                StringWriterWithEncoding swriter = new StringWriterWithEncoding(new System.Text.StringBuilder(), System.Text.Encoding.UTF8);
                XmlTextWriter xwriter = new XmlTextWriter(swriter);

                xwriter.WriteStartDocument();
                xwriter.WriteStartElement("DirectoryMessage");
                xwriter.WriteAttributeString("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
                xwriter.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                xwriter.WriteAttributeString("TransportVersion", "20170715");
                xwriter.WriteAttributeString("DatatypesVersion", "20170715");
                xwriter.WriteAttributeString("TransactionDomain", "DIRECTORY");
                xwriter.WriteAttributeString("TransactionVersion", "20170715");
                xwriter.WriteAttributeString("StructuresVersion", "20170715");
                xwriter.WriteAttributeString("ECLVersion", "20170715");
                xwriter.WriteAttributeString("Version", "006");
                xwriter.WriteAttributeString("Release", "001");
                xwriter.WriteStartElement("Header");

                //'To account
                xwriter.WriteStartElement("To");
                xwriter.WriteAttributeString("Qualifier", "ZZZ");
                xwriter.WriteValue(To);
                xwriter.WriteEndElement();

                //'From account
                xwriter.WriteStartElement("From");
                xwriter.WriteAttributeString("Qualifier", "ZZZ");
                xwriter.WriteValue(From);
                xwriter.WriteEndElement();

                xwriter.WriteElementString("MessageID", strMessageID);

                // An empty string skips the element; a null value throws here. A longer value is
                // trimmed and cut to its first 35 characters.
                if (strRelatesToMsgID.Length > 0)
                {
                    if (strRelatesToMsgID.Trim().Length > 35) strRelatesToMsgID = strRelatesToMsgID.Trim().Substring(0, 35);
                    xwriter.WriteElementString("RelatesToMessageID", strRelatesToMsgID);
                }
                // SentTime comes from CurrentDate, not the clock at this moment. Calling
                // GenerateUniqueStringId first makes it the time of the ID.
                string SendDate = FormatDateTimeToUTC(CurrentDate);
                xwriter.WriteElementString("SentTime", SendDate);

                xwriter.WriteStartElement("SenderSoftware");
                xwriter.WriteElementString("SenderSoftwareDeveloper", "Contoso Software (LLC)");
                xwriter.WriteElementString("SenderSoftwareProduct", "AdvancedRx");
                xwriter.WriteElementString("SenderSoftwareVersionRelease", "1.X");
                xwriter.WriteEndElement();

                xwriter.WriteEndElement(); //'End Header element

                xwriter.WriteStartElement("Body");

                xwriter.WriteStartElement(strMsgType);
                // WriteRaw copies the fragment as given, so a helper's output is not escaped a
                // second time. An empty body gives an empty message-type element.
                xwriter.WriteRaw(strMessageBody);
                xwriter.WriteEndElement();

                xwriter.WriteEndElement(); //'End Body element

                xwriter.WriteEndElement(); //'End Message element

                xwriter.WriteEndDocument();
                xwriter.Close();

                strOutMsg = swriter.ToString();

            }
            catch (Exception ex)
            {
                throw ex;
            }


            return strOutMsg;
        }

        /// <summary>
        /// Returns one contact element as a fragment, with no XML declaration, or "" when both
        /// inputs are blank. Hyphens are taken out of the number, so "555-123-4567" becomes
        /// "5551234567".
        /// </summary>
        private string WriteSubNode_Communication(string strNumber, string strQualifier)
        {
            string strOutMsg;
            try
            {
                StringWriterWithEncoding swriter = new StringWriterWithEncoding(new System.Text.StringBuilder(), System.Text.Encoding.UTF8);
                XmlTextWriter xwriter = new XmlTextWriter(swriter);

                strQualifier = strQualifier.Trim();
                strNumber = strNumber.Replace("-", "").Trim();

                if (strQualifier.Length <= 0 & strNumber.Length <= 0)
                {
                    strOutMsg = "";
                }
                else
                {
                    // Email is written as an element holding its text directly. Every other kind
                    // nests a Number child.
                    if (strQualifier == "EM")
                    {
                        strQualifier = "ElectronicMail";
                        xwriter.WriteElementString(strQualifier, InsertXMLEscapeChars(strNumber));
                    }
                    else
                    {
                        // FX, TE, CP and WP are mapped to element names. Any other qualifier is
                        // used unchanged as the element name.
                        if (strQualifier == "FX") strQualifier = "Fax";
                        if (strQualifier == "TE") strQualifier = "PrimaryTelephone";
                        if (strQualifier == "CP") strQualifier = "OtherTelephone";
                        if (strQualifier == "WP") strQualifier = "WorkTelephone";

                        xwriter.WriteStartElement(strQualifier);
                        xwriter.WriteElementString("Number", InsertXMLEscapeChars(strNumber));
                        xwriter.WriteEndElement();
                    }
                    strOutMsg = swriter.ToString();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strOutMsg;
        }

        /// <summary>
        /// Returns "" for DateTime.MinValue. Otherwise it wraps either a Date child in yyyy-MM-dd
        /// form or a DateTime child, in the element named strNodeName.
        /// </summary>
        private string WriteSubNode_Date(string strNodeName, DateTime dtDateTime, bool blnAlsoShowTime, bool blnConvertToUTC)
        {
            //'blnAlsoShowTime determines if DateTime node is written or just Date node
            //'blnConvertToUTC determines if date is converted from Local to UTC
            string strOutMsg;
            try
            {
                StringWriterWithEncoding swriter = new StringWriterWithEncoding(new System.Text.StringBuilder(), System.Text.Encoding.UTF8);
                XmlTextWriter xwriter = new XmlTextWriter(swriter);

                DateTime dtTemp;

                // Ticks can't be negative, so this test matches only DateTime.MinValue, which
                // stands for an unset date.
                if (DateTime.Compare(dtDateTime, new DateTime(0)) <= 0)
                {
                    strOutMsg = "";
                }
                else
                {

                    xwriter.WriteStartElement(strNodeName);

                    // Without time the date is written as it stands and blnConvertToUTC has no
                    // effect. Both DateTime branches use the default ToString, so the text follows
                    // the current culture.
                    if (!blnAlsoShowTime)
                    {
                        xwriter.WriteElementString("Date", dtDateTime.ToString("yyyy-MM-dd"));
                    }
                    else if (blnConvertToUTC)
                    {
                        // ToUniversalTime shifts Local and Unspecified values by the machine's
                        // offset and leaves Utc values unchanged.
                        xwriter.WriteElementString("DateTime", (dtTemp = dtDateTime.ToUniversalTime()).ToString());
                    }
                    else
                    {
                        xwriter.WriteElementString("DateTime", dtDateTime.ToString());

                    }

                    xwriter.WriteEndElement();


                    strOutMsg = swriter.ToString();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strOutMsg;
        }

        /// <summary>
        /// Writes one element whose name is the trimmed qualifier and whose text is the trimmed ID.
        /// A blank qualifier is not an allowed element name, so the writer throws.
        /// </summary>
        private string WriteSubNode_Identification(string strIDQualifier, string strIDNumber)
        {
            string strOutMsg;
            try
            {
                StringWriterWithEncoding swriter = new StringWriterWithEncoding(new System.Text.StringBuilder(), System.Text.Encoding.UTF8);
                XmlTextWriter xwriter = new XmlTextWriter(swriter);

                strIDQualifier = strIDQualifier.Trim();
                strIDNumber = strIDNumber.Trim();

                xwriter.WriteElementString(strIDQualifier, InsertXMLEscapeChars(strIDNumber));
                strOutMsg = swriter.ToString();

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strOutMsg;
        }

        /// <summary>
        /// Asterisks are removed from every name part and each part is trimmed before the check.
        /// The parts are written in a fixed order (Last, First, Middle, Suffix, Prefix), and blank
        /// parts are skipped.
        /// </summary>
        private string WriteSubNode_Name(string strNodeName, string strLastName, string strFirstName, string strMiddleName, string strSuffix, string strPrefix)
        {
            string strOutMsg;
            try
            {
                StringWriterWithEncoding swriter = new StringWriterWithEncoding(new System.Text.StringBuilder(), System.Text.Encoding.UTF8);
                XmlTextWriter xwriter = new XmlTextWriter(swriter);

                strNodeName = strNodeName.Trim();
                strLastName = strLastName.Replace("*", "").Trim();
                strFirstName = strFirstName.Replace("*", "").Trim();
                strMiddleName = strMiddleName.Replace("*", "").Trim();
                strSuffix = strSuffix.Replace("*", "").Trim();
                strPrefix = strPrefix.Replace("*", "").Trim();

                // Returns "" unless the node name is non-blank and at least one part is left. The
                // non-short-circuit & and | evaluate every operand, all of them simple length
                // checks.
                if (!(strNodeName.Length > 0 & (strLastName.Length > 0 | strFirstName.Length > 0 | strMiddleName.Length > 0 | strSuffix.Length > 0 | strPrefix.Length > 0)))
                {
                    strOutMsg = "";
                }
                else
                {
                    xwriter.WriteStartElement(strNodeName);

                    if (strLastName.Length > 0)
                    {
                        xwriter.WriteElementString("LastName", InsertXMLEscapeChars(strLastName));
                    }
                    if (strFirstName.Length > 0)
                    {
                        xwriter.WriteElementString("FirstName", InsertXMLEscapeChars(strFirstName));
                    }
                    if (strMiddleName.Length > 0)
                    {
                        xwriter.WriteElementString("MiddleName", InsertXMLEscapeChars(strMiddleName));
                    }
                    if (strSuffix.Length > 0)
                    {
                        xwriter.WriteElementString("Suffix", InsertXMLEscapeChars(strSuffix));
                    }
                    if (strPrefix.Length > 0)
                    {
                        xwriter.WriteElementString("Prefix", InsertXMLEscapeChars(strPrefix));
                    }

                    xwriter.WriteEndElement();

                    strOutMsg = swriter.ToString();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strOutMsg;
        }

        /// <summary>
        /// Returns the input unchanged. Escaping comes from the writer calls that receive the
        /// result, because WriteElementString escapes &amp;, &lt; and &gt;.
        /// </summary>
        private string InsertXMLEscapeChars(string strXMLString)
        {
            string strOutMsg;
            try
            {
                strOutMsg = strXMLString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strOutMsg;
        }

        /// <summary>
        /// Fragment for a lookup by SPI alone, as ProviderLocation, then Identification, then SPI.
        /// The SPI is written untrimmed.
        /// </summary>
        private string WriteSubNode_GetProviderLocation(string SPI)
        {
            string strOutMsg;
            try
            {
                StringWriterWithEncoding swriter = new StringWriterWithEncoding(new System.Text.StringBuilder(), System.Text.Encoding.UTF8);
                XmlTextWriter xwriter = new XmlTextWriter(swriter);

                xwriter.WriteStartElement("ProviderLocation");
                xwriter.WriteStartElement("Identification");
                xwriter.WriteElementString("SPI", InsertXMLEscapeChars(SPI));
                xwriter.WriteEndElement();
                xwriter.WriteEndElement();

                strOutMsg = swriter.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strOutMsg;
        }

        /// <summary>
        /// The empty RelatesTo argument makes the wrapper leave out RelatesToMessageID. Passing
        /// MsgID in lets the caller choose the ID, for example one from GenerateUniqueStringId.
        /// </summary>
        public string GetProviderLocation(string SPI, string MsgID)
        {
            string strOutMsg = "";
            try
            {
                string strMsgBody = "";
                strMsgBody = WriteSubNode_GetProviderLocation(SPI);
                strOutMsg = AddXMLWrapper("GetProviderLocation", strMsgBody, "YOUR_SENDER_ID", "SSDR61", MsgID, "");//MessageID
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strOutMsg;
        }

        /// <summary>
        /// Fragment for a pharmacy lookup by NCPDP ID, as Organization, then Identification, then
        /// NCPDPID.
        /// </summary>
        private string WriteSubNode_GetPharmacy(string NCPDP)
        {
            string strOutMsg;
            try
            {
                StringWriterWithEncoding swriter = new StringWriterWithEncoding(new System.Text.StringBuilder(), System.Text.Encoding.UTF8);
                XmlTextWriter xwriter = new XmlTextWriter(swriter);

                xwriter.WriteStartElement("Organization");
                xwriter.WriteStartElement("Identification");
                xwriter.WriteElementString("NCPDPID", InsertXMLEscapeChars(NCPDP));
                xwriter.WriteEndElement();
                xwriter.WriteEndElement();

                strOutMsg = swriter.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strOutMsg;
        }

        /// <summary>
        /// Produces two sibling top-level elements, DirectoryInformation and then Organization. The
        /// wrapper places both inside one message-type element. Only row 0 of the table is read,
        /// and a missing column throws.
        /// </summary>
        private string WriteSubNode_AddPharmacy(DataTable dtPharmacy)
        {
            string strOutMsg;
            try
            {
                StringWriterWithEncoding swriter = new StringWriterWithEncoding(new System.Text.StringBuilder(), System.Text.Encoding.UTF8);
                XmlTextWriter xwriter = new XmlTextWriter(swriter);



                xwriter.WriteStartElement("DirectoryInformation");
                xwriter.WriteElementString("AccountID", "YOUR_ACCOUNT_ID");
                xwriter.WriteElementString("PortalID", "YOUR_PORTAL_ID");
                // The active window opens at CurrentDate and closes 30 years later, both in the
                // same UTC format as SentTime.
                xwriter.WriteElementString("ActiveStartTime", FormatDateTimeToUTC(CurrentDate));
                xwriter.WriteElementString("ActiveEndTime", FormatDateTimeToUTC(CurrentDate.AddYears(30)));
                xwriter.WriteStartElement("DirectorySpecialties");
                xwriter.WriteStartElement("DirectorySpecialty");
                xwriter.WriteElementString("DirectorySpecialtyName", "Retail");
                xwriter.WriteEndElement();
                xwriter.WriteEndElement();
                // Five ServiceLevel entries are always listed, whatever the pharmacy row holds.
                xwriter.WriteStartElement("ServiceLevels");
                xwriter.WriteStartElement("ServiceLevel");
                xwriter.WriteElementString("ServiceLevelName", "New");
                xwriter.WriteEndElement();
                xwriter.WriteStartElement("ServiceLevel");
                xwriter.WriteElementString("ServiceLevelName", "Refill");
                xwriter.WriteEndElement();
                xwriter.WriteStartElement("ServiceLevel");
                xwriter.WriteElementString("ServiceLevelName", "ControlledSubstance");
                xwriter.WriteEndElement();
                xwriter.WriteStartElement("ServiceLevel");
                xwriter.WriteElementString("ServiceLevelName", "Change");
                xwriter.WriteEndElement();
                xwriter.WriteStartElement("ServiceLevel");
                xwriter.WriteElementString("ServiceLevelName", "Cancel");
                xwriter.WriteEndElement();
                xwriter.WriteEndElement();
                xwriter.WriteElementString("Test", "0");
                xwriter.WriteEndElement();

                // Column values are trimmed and written through WriteElementString, so characters
                // such as & in a name are escaped.
                xwriter.WriteStartElement("Organization");
                xwriter.WriteStartElement("Identification");
                xwriter.WriteElementString("NCPDPID", dtPharmacy.Rows[0]["NCPDP"].ToString().Trim());
                xwriter.WriteElementString("NPI", dtPharmacy.Rows[0]["npi"].ToString().Trim());
                xwriter.WriteElementString("StoreNumber", dtPharmacy.Rows[0]["StoreNumber"].ToString().Trim());
                xwriter.WriteEndElement();
                xwriter.WriteElementString("OrganizationName", dtPharmacy.Rows[0]["Name"].ToString().Trim());
                xwriter.WriteElementString("OrganizationType", "Pharmacy");
                xwriter.WriteStartElement("Address");
                xwriter.WriteElementString("AddressLine1", dtPharmacy.Rows[0]["Address"].ToString().Trim());
                xwriter.WriteElementString("City", dtPharmacy.Rows[0]["City"].ToString().Trim());
                // Quotes are doubled before the value is put into the SQL text. This also applies
                // when no row matches and the value is written as the state itself.
                string state = dtPharmacy.Rows[0]["State"].ToString().Replace("'", "''").Trim();
                // A non-blank State is looked up by Recordid in rx_master and replaced by that
                // row's code. With no match the stored value stays. A blank State defaults to
                // "FL".
                if (state != "")
                {
                    DataTable dt = gen.ReturnDataTable("select * from rx_master where Recordid='" + state + "'");
                    if (dt.Rows.Count > 0)
                    {
                        state = dt.Rows[0]["code"].ToString().Trim();
                    }
                }
                else
                    state = "FL";

                xwriter.WriteElementString("StateProvince", state);
                xwriter.WriteElementString("PostalCode", dtPharmacy.Rows[0]["Zip"].ToString().Trim());
                xwriter.WriteElementString("CountryCode", "US");
                xwriter.WriteEndElement();
                // Hyphens are taken out of both numbers. Blank numbers are still written, as empty
                // Number elements.
                xwriter.WriteStartElement("CommunicationNumbers");
                xwriter.WriteStartElement("PrimaryTelephone");
                xwriter.WriteElementString("Number", dtPharmacy.Rows[0]["Phone"].ToString().Replace("-", "").Trim());
                xwriter.WriteEndElement();
                xwriter.WriteStartElement("Fax");
                xwriter.WriteElementString("Number", dtPharmacy.Rows[0]["Fax"].ToString().Replace("-", "").Trim());
                xwriter.WriteEndElement();
                xwriter.WriteEndElement();
                xwriter.WriteElementString("SupportsNonVeterinarian", "Y");
                xwriter.WriteElementString("SupportsVeterinarian", "N");
                xwriter.WriteEndElement();

                strOutMsg = swriter.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strOutMsg;
        }

        /// <summary>
        /// Reads every RX_Pharmacy row, but the body holds only the first.
        /// </summary>
        public string AddPharmacy(string MsgID)
        {
            string strOutMsg = "";
            try
            {
                string strMsgBody = "";
                DataTable dtPharmacy = gen.ReturnDataTable("select * from RX_Pharmacy");
                // With no rows the body stays "", and the request still goes out with an empty
                // AddOrganization element.
                if (dtPharmacy.Rows.Count > 0)
                {
                    strMsgBody = WriteSubNode_AddPharmacy(dtPharmacy);
                }
                strOutMsg = AddXMLWrapper("AddOrganization", strMsgBody, "YOUR_SENDER_ID", "SSDR61", MsgID, "");//MessageID
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strOutMsg;
        }

        /// <summary>
        /// Same body as AddPharmacy; only the message-type element differs, UpdateOrganization.
        /// </summary>
        public string UpdatePharmacy(string MsgID)
        {
            string strOutMsg = "";
            try
            {
                string strMsgBody = "";
                DataTable dtPharmacy = gen.ReturnDataTable("select * from RX_Pharmacy");
                if (dtPharmacy.Rows.Count > 0)
                {
                    strMsgBody = WriteSubNode_AddPharmacy(dtPharmacy);
                }
                strOutMsg = AddXMLWrapper("UpdateOrganization", strMsgBody, "YOUR_SENDER_ID", "SSDR61", MsgID, "");//MessageID
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strOutMsg;
        }

        /// <summary>
        /// Wraps the NCPDP lookup fragment as GetOrganization, with no RelatesToMessageID.
        /// </summary>
        public string GetPharmacy(string NCPDP, string MsgID)
        {
            string strOutMsg = "";
            try
            {
                string strMsgBody = "";
                strMsgBody = WriteSubNode_GetPharmacy(NCPDP);
                strOutMsg = AddXMLWrapper("GetOrganization", strMsgBody, "YOUR_SENDER_ID", "SSDR61", MsgID, "");//MessageID
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strOutMsg;
        }

        /// <summary>
        /// Always writes a ProviderLocation element. Only the SPI, NPI and DEA arguments affect its
        /// contents.
        /// </summary>
        private string WriteSubNode_GetProviderRequest(string SPI, string NPI, string DEA, string AddressLine1, string City, string State, string ZipCode)
        {
            string strOutMsg;
            try
            {
                StringWriterWithEncoding swriter = new StringWriterWithEncoding(new System.Text.StringBuilder(), System.Text.Encoding.UTF8);
                XmlTextWriter xwriter = new XmlTextWriter(swriter);

                xwriter.WriteStartElement("ProviderLocation");
                // Identification appears only if at least one ID is non-blank, and each blank ID
                // is left out. With all three blank the result is an empty ProviderLocation.
                if (SPI.Trim() != "" || NPI.Trim() != "" || DEA.Trim() != "")
                {
                    xwriter.WriteStartElement("Identification");
                    if (SPI.Trim() != "")
                        xwriter.WriteElementString("SPI", InsertXMLEscapeChars(SPI));
                    if (NPI.Trim() != "")
                        xwriter.WriteElementString("NPI", InsertXMLEscapeChars(NPI));
                    if (DEA.Trim() != "")
                        xwriter.WriteElementString("DEANumber", InsertXMLEscapeChars(DEA));
                    xwriter.WriteEndElement();
                }
                xwriter.WriteEndElement();

                strOutMsg = swriter.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strOutMsg;
        }
        /// <summary>
        /// Trims every argument first, so the fragment builder gets clean IDs. A null argument
        /// throws NullReferenceException. The result is wrapped as GetProviderLocation, the same
        /// message type GetProviderLocation sends.
        /// </summary>
        public string GetProviderRequest(string SPI, string NPI, string DEA, string AddressLine1, string City, string State, string ZipCode, string MsgID)
        {
            string strOutMsg = "";
            try
            {
                SPI = SPI.Trim();
                NPI = NPI.Trim();
                DEA = DEA.Trim();
                AddressLine1 = AddressLine1.Trim();
                City = City.Trim();
                State = State.Trim();
                ZipCode = ZipCode.Trim();

                string strMsgBody = "";
                strMsgBody = WriteSubNode_GetProviderRequest(SPI, NPI, DEA, AddressLine1, City, State, ZipCode);
                strOutMsg = AddXMLWrapper("GetProviderLocation", strMsgBody, "YOUR_SENDER_ID", "SSDR61", MsgID, "");//MessageID
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strOutMsg;
        }
    }
}
