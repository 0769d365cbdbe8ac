/*
 * Reads and writes XML directory messages that have a Header and a Body element. The public
 * readers load a message, check that both elements exist, and take the upper-cased name of the
 * Body's first child as the message type. They then fill a new one-row header DataTable and walk
 * the typed response items through private node readers, which add one row per provider location
 * or organization to a table the caller supplies and stamp each row with that item's directory
 * information. Repeated values such as communication numbers and identifiers are joined with "|",
 * alongside a qualifier string kept in the same order. On the writing side, AddXMLWrapper builds
 * the envelope around a raw body fragment, DirectoryDownloadRequest supplies a download fragment,
 * and DirectoryDownloadResponse pulls the URL back out of the reply.
 */
using System;
using System.Text;
using System.Xml;
using System.Data;
using System.Globalization;
using System.Security.Permissions;
using System.Security.Principal;
using System.Net.NetworkInformation;
using General = GARLADOR.ClaimProcess.General;

namespace GARLADOR.SurescriptXML
{
    /// <summary>
    /// Keeps no per-message state apart from CurrentDate. Each reader builds its own header table
    /// and works on the tables passed to it by reference.
    /// </summary>
    public class ReadDirecotoryMessage
    {
        /// <summary>
        /// Scratch value shared by two methods: GenerateUniqueStringId sets it to the server date
        /// and AddXMLWrapper sets it to the current UTC time. Each sets it immediately before
        /// reading it, so neither depends on what the other left behind.
        /// </summary>
        private DateTime CurrentDate;
        /// <summary>
        /// Used only by FormatDate and FormatTime, so it must be assigned before either is called
        /// or they throw NullReferenceException.
        /// </summary>
        private General _General { get; set; }
        /// <summary>
        /// Used only by GenerateUniqueStringId to obtain the server date, so it must be set before
        /// that call.
        /// </summary>
        private ClsGeneral gen { get; set; }

        /// <summary>
        /// Formats with the custom pattern "yyyy-MM-ddTHH:mm:ss.fZ": a four-digit year, two-digit
        /// month and day, 24-hour time, and a single tenths-of-second digit, with T and Z written
        /// literally. ToString does not convert the value, so the caller must pass a UTC time, as
        /// AddXMLWrapper does with DateTime.UtcNow.
        /// </summary>
        public static string FormatDateTimeToUTC(DateTime Date)
        {
            if (Date.ToString() == "") return "";
            else
            return Date.ToString("yyyy-MM-ddTHH:mm:ss.fZ");
        }

        /// <summary>
        /// Parses text that must match the same pattern exactly, including the single fractional
        /// digit and the trailing Z; anything else, such as two fractional digits, makes ParseExact
        /// throw FormatException. AssumeUniversal together with AdjustToUniversal keeps the parsed
        /// value in UTC. The result is reformatted as month/day/year with slashes, and the time of
        /// day is dropped.
        /// </summary>
        public static string FormatUTCToDateTime(string Date)
        {
            // An empty string comes back empty without any parsing, while a null argument throws
            // NullReferenceException at this check.
            if (Date.ToString() == "") return "";
            else
            return DateTime.ParseExact(Date, "yyyy-MM-ddTHH:mm:ss.fZ", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal).ToString("MM/dd/yyyy");
        }

        /// <summary>
        /// Concatenates year, month and day with no separators. Each part first goes through
        /// _General.AddStringToLeft with widths 4, 2 and 2 and the fill "0", so the exact width of
        /// the result depends on that helper.
        /// </summary>
        public string FormatDate(DateTime Date)
        {
            return _General.AddStringToLeft(Date.Year.ToString(),4,"0") + _General.AddStringToLeft(Date.Month.ToString(), 2, "0") + _General.AddStringToLeft(Date.Day.ToString(), 2, "0");
        }

        /// <summary>
        /// Uses the same scheme for hour (24-hour clock), minute and second, each with width 2 and
        /// fill "0".
        /// </summary>
        public string FormatTime(DateTime Date)
        {
            return _General.AddStringToLeft(Date.Hour.ToString(), 2, "0") + _General.AddStringToLeft(Date.Minute.ToString(), 2, "0") + _General.AddStringToLeft(Date.Second.ToString(), 2, "0");
        }
        
        /// <summary>
        /// Reads the first eight of the GUID's sixteen bytes as a long in the machine's byte order,
        /// so the result can be any long value, including negative ones. The other eight bytes are
        /// ignored.
        /// </summary>
        public long GenerateUniqueIntegerID()
        {
            byte[] b = Guid.NewGuid().ToByteArray();
            long i = BitConverter.ToInt64(b, 0);
            return i;
        }

        /// <summary>
        /// Builds a lower-case hex string from a new GUID and the server time. It multiplies (byte
        /// + 1) over all sixteen GUID bytes, subtracts the server date's Ticks, and formats the
        /// difference.
        /// </summary>
        public string GenerateUniqueStringId()
        {
            // gen.ServerDate() runs before the try, so a failure here reaches the caller instead
            // of producing null.
            CurrentDate = gen.ServerDate();
            try
            {
                long i = 1;
                foreach (byte b in Guid.NewGuid().ToByteArray())
                {
                    // Each factor lies between 1 and 256; for example, bytes 0x01 and 0x02 alone
                    // would give 2 × 3 = 6. Sixteen factors can exceed the range of long, and C#'s
                    // default unchecked context wraps the product instead of throwing.
                    i *= ((int)b + 1);
                }
                // A negative difference prints as its 16-digit two's-complement hex form (for
                // example, -1 gives "ffffffffffffffff"), so the length of the result varies.
                return string.Format("{0:x}", i - CurrentDate.Ticks);
            }
            catch
            {
                // Any exception inside the try produces null rather than propagating, so callers
                // must handle a null result.
                return null;
            }
        }

        /// <summary>
        /// Converts the text to UTF-8 bytes and then to Base64; for example, "Hi" becomes bytes
        /// 0x48 0x69 and the string "SGk=". A null argument throws at ToCharArray.
        /// </summary>
        public string EncodeTo64(string toEncode)
        {
            byte[] toEncodeAsBytes
                = System.Text.Encoding.UTF8.GetBytes(toEncode.ToCharArray());
            string returnValue=Convert.ToBase64String(toEncodeAsBytes);
            return returnValue;
        }

        /// <summary>
        /// Reverses EncodeTo64, so "SGk=" yields "Hi". Input that is not valid Base64 makes
        /// FromBase64String throw FormatException, and the decoded bytes are always read as UTF-8.
        /// </summary>
        public string DecodeFrom64(string encodedData)
        {
            byte[] encodedDataAsBytes = Convert.FromBase64String(encodedData);
            string returnValue= System.Text.Encoding.UTF8.GetString(encodedDataAsBytes);
            return returnValue;
        }

        /// <summary>
        /// Returns the trimmed field, or exactly four spaces when the field is empty or only
        /// whitespace, so the result is never empty; for example, "  ab " gives "ab". A null field
        /// throws NullReferenceException.
        /// </summary>
        public string CheckField(string field)
        {
            if (field.Trim() != "")
            {               
                return field.Trim();
            }
            return "    ";
        }

        /// <summary>
        /// Deletes line breaks and a fixed set of punctuation, then trims both ends. Inner spaces
        /// and unlisted characters such as '#', '?' or '_' remain, so "Main St., #4-B" becomes
        /// "Main St #4B".
        /// </summary>
        public static string RemoveSpecialCharac(string Name)
        {
            Name = Name.Replace("\r\n", "").Replace("\r", "").Replace("\n", "").Replace("*", "").Replace("(", "")
                .Replace(")", "").Replace(",", "").Replace("%", "").Replace("`", "").Replace("~", "").Replace("^", "")
                .Replace("&", "").Replace("$", "").Replace("!", "").Replace("-", "").Replace("@", "").Replace("$", "")
                .Replace("!", "").Replace("'", "").Replace("\"", "").Replace(";", "").Replace(":", "").Replace("<", "")
                .Replace(">", "").Replace(".", "").Replace("/", "").Replace("\\", "").Replace("{", "")
                .Replace("}", "").Replace("[", "").Replace("]", "").Replace("|", "").Replace("=", "").Replace("+", "");
            return Name.Trim();
        }

        /// <summary>
        /// Trims the value and stores it in the named column. An unknown column name makes the
        /// DataRow indexer throw ArgumentException and a null value throws NullReferenceException;
        /// both are rethrown to the caller.
        /// </summary>
        private void AddMedDataInRow(DataRow dr, string ColumnName, string strValue)
        {
            try
            {
                dr[ColumnName] = strValue.Trim();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Replaces the literal entity text "&amp;amp;", "&amp;lt;" and "&amp;gt;" with the
        /// characters they stand for; other entities such as "&amp;quot;" stay as they are. The
        /// readers apply it to InnerText, which the XML parser has already unescaped once.
        /// </summary>
        public static string RemoveXMLEscapeChars(string strXMLString)
        {
            string strReplacedString = "";
            try
            {
                strReplacedString = strXMLString;
                // "&amp;" is replaced first, so doubly escaped text is unescaped fully: "&amp;lt;"
                // becomes "&lt;" here and then "<" in the next step.
                strXMLString = strXMLString.Replace("&amp;", "&");
                strXMLString = strXMLString.Replace("&lt;", "<");
                strXMLString = strXMLString.Replace("&gt;", ">");
                strReplacedString = strXMLString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strReplacedString;
        }

        #region Common Nodes
        /// <summary>
        /// Copies the three sender-software child values into the ref arguments. Unlike the name
        /// and address readers, it neither clears the outputs first nor applies
        /// RemoveXMLEscapeChars, so a missing child leaves the caller's value in place.
        /// </summary>
        private void ReadNode_SenderSoftware(XmlNode digitalsignatureNode, ref string SenderSoftwareDeveloper
           , ref string SenderSoftwareProduct, ref string SenderSoftwareVersionRelease)
        {
            try
            {
                if (digitalsignatureNode.HasChildNodes)
                {
                    foreach (XmlNode xmlSubElement in digitalsignatureNode.ChildNodes)
                    {
                        // Element names are compared in upper case, so matching ignores case, and
                        // a repeated element overwrites the earlier value. XmlNode.Name includes
                        // any namespace prefix, so a prefixed element would not match here or in
                        // the other readers.
                        string strNodeName = xmlSubElement.Name.ToUpper().Trim();

                        if (strNodeName == "SenderSoftwareDeveloper".ToUpper())
                        {
                            SenderSoftwareDeveloper = xmlSubElement.InnerText.Trim();
                        }
                        else if (strNodeName == "SenderSoftwareProduct".ToUpper())
                        {
                            SenderSoftwareProduct = xmlSubElement.InnerText.Trim();
                        }
                        else if (strNodeName == "SenderSoftwareVersionRelease".ToUpper())
                        {
                            SenderSoftwareVersionRelease = xmlSubElement.InnerText.Trim();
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
        /// Clears all four outputs first, so an absent child comes back as an empty string. When a
        /// child is repeated, the last one wins.
        /// </summary>
        private void ReadSubNode_Name(XmlNode nameNode, ref string strFirstName, ref string strLastName, ref string strMiddleName
           , ref string strSuffix)
        {
            try
            {
                strFirstName = "";
                strLastName = "";
                strSuffix = "";
                strMiddleName = "";
                if (nameNode.HasChildNodes)
                {
                    foreach (XmlNode xmlSubElement in nameNode.ChildNodes)
                    {
                        string strNodeName = xmlSubElement.Name.ToUpper().Trim();

                        if (strNodeName == "FirstName".ToUpper())
                        {
                            strFirstName = RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim());
                        }
                        else if (strNodeName == "LastName".ToUpper())
                        {
                            strLastName = RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim());
                        }
                        else if (strNodeName == "MiddleName".ToUpper())
                        {
                            strMiddleName = RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim());
                        }
                        else if (strNodeName == "Suffix".ToUpper())
                        {
                            strSuffix = RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim());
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
        /// Follows the same pattern for address parts: the five outputs are cleared, then
        /// AddressLine1, AddressLine2, City, StateProvince and PostalCode are matched by name
        /// regardless of case.
        /// </summary>
        private void ReadSubNode_Address(XmlNode addressNode, ref string strAddress1, ref string strAddress2, ref string strCity
            , ref string strState, ref string strZipCode)
        {
            try
            {
                strAddress1 = "";
                strAddress2 = "";
                strCity = "";
                strState = "";
                strZipCode = "";
                if (addressNode.HasChildNodes)
                {
                    foreach (XmlNode xmlSubElement in addressNode.ChildNodes)
                    {
                        string strNodeName = xmlSubElement.Name.ToUpper().Trim();

                        if (strNodeName == "AddressLine1".ToUpper())
                        {
                            strAddress1 = RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim());
                        }
                        else if (strNodeName == "AddressLine2".ToUpper())
                        {
                            strAddress2 = RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim());
                        }
                        else if (strNodeName == "City".ToUpper())
                        {
                            strCity = RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim());
                        }
                        else if (strNodeName == "StateProvince".ToUpper())
                        {
                            strState = RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim());
                        }
                        else if (strNodeName == "PostalCode".ToUpper())
                        {
                            strZipCode = RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim());
                        }
                        else if (strNodeName == "CountryCode".ToUpper())
                        {
                            string strCountry = RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim());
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
        /// Builds two pipe-joined strings with one entry per communication child. An ElectronicMail
        /// child contributes its own element name and its text. Any other child contributes its
        /// element name as the qualifier and the text of its first Number child as the value, and a
        /// child with no Number contributes nothing. For example, an ElectronicMail "m" followed by
        /// a PrimaryTelephone whose Number is "5551234" gives qualifier
        /// "ElectronicMail|PrimaryTelephone" and number "m|5551234".
        /// </summary>
        private void ReadSubNode_Communication(XmlNode commNode, ref string strNumber, ref string strQualifier)
        {
            try
            {
                // The outputs are cleared only inside this check, so a communication node with no
                // children leaves the caller's values unchanged.
                if (commNode.HasChildNodes)
                {
                    strNumber = "";
                    strQualifier = "";
                    foreach (XmlNode xmlSubElement in commNode.ChildNodes)
                    {
                        string strNodeName = xmlSubElement.Name.ToUpper().Trim();
                        if (strNodeName == "ElectronicMail".ToUpper())
                        {
                            // Qualifiers here keep the element name's original case, unlike
                            // ReadSubNode_Identification, which stores upper-cased names. A value
                            // is appended after "|" unless the collected string is still blank, in
                            // which case it replaces that string.
                            if (strQualifier.Trim() == "") strQualifier = xmlSubElement.Name; else strQualifier = strQualifier + "|" + xmlSubElement.Name;
                            if (strNumber.Trim() == "") strNumber = RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim()); else strNumber = strNumber + "|" + RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim());
                            continue;
                        }

                        if (xmlSubElement.HasChildNodes)
                        {
                            foreach (XmlNode xmlSubElement1 in xmlSubElement.ChildNodes)
                            {
                                string strNodeName1 = xmlSubElement1.Name.ToUpper().Trim();
                                string strNumberofNode = "";
                                if (strNodeName1 == "Number".ToUpper())
                                {
                                    strNumberofNode = RemoveXMLEscapeChars(xmlSubElement.Name.Trim());
                                    if (strQualifier.Trim() == "") strQualifier = strNumberofNode; else strQualifier = strQualifier + "|" + strNumberofNode;
                                    if (strNumber.Trim() == "") strNumber = RemoveXMLEscapeChars(xmlSubElement1.InnerText.Trim()); else strNumber = strNumber + "|" + RemoveXMLEscapeChars(xmlSubElement1.InnerText.Trim());
                                    // Only the first Number under each child is used; the break
                                    // skips any later ones.
                                    break;
                                }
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

        /// <summary>
        /// For each ServiceLevel child, collects the text of that child's own first child node,
        /// joining the values with "|". A ServiceLevel with no children is skipped, and the output
        /// starts empty.
        /// </summary>
        private void ReadSubNode_ServiceLevel(XmlNode idNode, ref string strServiceLevel)
        {
            try
            {
                strServiceLevel = "";
                string strElementName = "";
                if (idNode.HasChildNodes)
                {
                    foreach (XmlNode xmlSubElement in idNode.ChildNodes)
                    {
                        strElementName = xmlSubElement.Name.ToUpper().Trim();
                        if (strElementName == "ServiceLevel".ToUpper())
                        {
                            if (xmlSubElement.HasChildNodes)
                            {
                                // For an element that holds only text, ChildNodes[0] is that text
                                // node. A ServiceLevel wrapping several elements contributes only
                                // the first one's text.
                                if (strServiceLevel.Trim() == "") strServiceLevel = RemoveXMLEscapeChars(xmlSubElement.ChildNodes[0].InnerText.Trim()); else strServiceLevel = strServiceLevel + "|" + RemoveXMLEscapeChars(xmlSubElement.ChildNodes[0].InnerText.Trim());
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
        #endregion

        #region Read GetProviderLocationResponse
        /// <summary>
        /// Resets all five outputs, then fills them from the matching children. Service levels are
        /// gathered by ReadSubNode_ServiceLevel, and an empty ServiceLevels element leaves
        /// ServiceLevel as an empty string.
        /// </summary>
        private void ReadNode_DirectoryInformation(XmlNode responseNode, ref string AccountID, ref string PortalID, ref string ActiveStartTime
            , ref string ActiveEndTime, ref string ServiceLevel)
        {
            try
            {
                AccountID = "";
                PortalID = "";
                ActiveStartTime = "";
                ActiveEndTime = "";
                ServiceLevel = "";
                if (responseNode.HasChildNodes)
                {
                    foreach (XmlNode xmlSubElement in responseNode.ChildNodes)
                    {
                        string strNodeName = xmlSubElement.Name.ToUpper().Trim();

                        if (strNodeName == "AccountID".ToUpper())
                        {
                            AccountID = RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim());
                        }
                        else if (strNodeName == "PortalID".ToUpper())
                        {
                            PortalID = RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim());
                        }
                        else if (strNodeName == "ActiveStartTime".ToUpper())
                        {
                            ActiveStartTime = RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim());
                        }
                        else if (strNodeName == "ActiveEndTime".ToUpper())
                        {
                            ActiveEndTime = RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim());
                        }
                        else if (strNodeName == "ServiceLevels".ToUpper())
                        {
                            if (!xmlSubElement.HasChildNodes) continue;
                            ReadSubNode_ServiceLevel(xmlSubElement, ref ServiceLevel);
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
        /// Takes every child of the identification node, whatever its name: the qualifier is the
        /// upper-cased element name and the value is its text, both pipe-joined in the same order.
        /// For example, children NPI "123" and StateLicenseNumber "AB1" give
        /// "NPI|STATELICENSENUMBER" and "123|AB1".
        /// </summary>
        private void ReadSubNode_Identification(XmlNode idNode, ref string strNumber, ref string strQualifier)
        {
            try
            {
                strNumber = "";
                strQualifier = "";
                string strElementName = "";
                if (idNode.HasChildNodes)
                {
                    foreach (XmlNode xmlSubElement in idNode.ChildNodes)
                    {
                        strElementName = xmlSubElement.Name.ToUpper().Trim();
                        // strElementName is already upper-cased at this point, so identification
                        // qualifiers are always stored in upper case.
                        if (strQualifier.Trim() == "") strQualifier = strElementName; else strQualifier = strQualifier + "|" + strElementName;
                        if (strNumber.Trim() == "") strNumber = RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim()); else strNumber = strNumber + "|" + RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim());
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Adds one row for each ProviderLocation node that has children. Columns whose element is
        /// absent stay DBNull in the new row.
        /// </summary>
        private void ReadNode_ProviderLocation(XmlNode prescriberNode, ref DataTable dtProvider)
        {
            try
            {
                // When the table has no rows, it is replaced by a new table with 18 string
                // columns, even if the caller's table already had a schema. Because the parameter
                // is ref, the caller's variable then points at the new table. A table that already
                // has rows is appended to as is and must contain every one of these column names,
                // or AddMedDataInRow throws. The table must not be null, since Rows is read first.
                if (!(dtProvider.Rows.Count > 0))
                {
                    dtProvider = new DataTable();

                    dtProvider.Columns.Add("AccountID", typeof(string));
                    dtProvider.Columns.Add("PortalID", typeof(string));
                    dtProvider.Columns.Add("ActiveStartTime", typeof(string));
                    dtProvider.Columns.Add("ActiveEndTime", typeof(string));
                    dtProvider.Columns.Add("ServiceLevel", typeof(string));

                    dtProvider.Columns.Add("FirstName", typeof(string));
                    dtProvider.Columns.Add("LastName", typeof(string));
                    dtProvider.Columns.Add("MiddleName", typeof(string));
                    dtProvider.Columns.Add("Suffix", typeof(string));

                    dtProvider.Columns.Add("Address1", typeof(string));
                    dtProvider.Columns.Add("Address2", typeof(string));
                    dtProvider.Columns.Add("City", typeof(string));
                    dtProvider.Columns.Add("State", typeof(string));
                    dtProvider.Columns.Add("ZipCode", typeof(string));

                    dtProvider.Columns.Add("ComNumber", typeof(string));
                    dtProvider.Columns.Add("ComQualifier", typeof(string));

                    dtProvider.Columns.Add("IdentNumber", typeof(string));
                    dtProvider.Columns.Add("IdentQualifier", typeof(string));
                }
                if (prescriberNode.HasChildNodes)
                {
                    // NewRow takes the table's schema, but the row only joins the table at
                    // Rows.Add after all children are read.
                    DataRow dr = dtProvider.NewRow();
                    foreach (XmlNode xmlSubElement in prescriberNode.ChildNodes)
                    {
                        string strNodeName = xmlSubElement.Name.ToUpper().Trim();

                        // Each recognised child is parsed into locals by its own reader and then
                        // copied into the row; children with other names are ignored.
                        if (strNodeName == "Name".ToUpper())
                        {
                            string strFirstName = "";
                            string strLastName = "";
                            string strMiddleName = "";
                            string strSuffix = "";

                            ReadSubNode_Name(xmlSubElement, ref strFirstName, ref strLastName, ref strMiddleName, ref strSuffix);

                            AddMedDataInRow(dr, "FirstName", strFirstName);
                            AddMedDataInRow(dr, "LastName", strLastName);
                            AddMedDataInRow(dr, "MiddleName", strMiddleName);
                            AddMedDataInRow(dr, "Suffix", strSuffix);
                        }
                        else if (strNodeName == "Address".ToUpper())
                        {
                            string strAddress1 = "";
                            string strAddress2 = "";
                            string strCity = "";
                            string strState = "";
                            string strZipCode = "";

                            ReadSubNode_Address(xmlSubElement, ref strAddress1, ref strAddress2, ref strCity, ref strState, ref strZipCode);

                            AddMedDataInRow(dr, "Address1", strAddress1);
                            AddMedDataInRow(dr, "Address2", strAddress2);
                            AddMedDataInRow(dr, "City", strCity);
                            AddMedDataInRow(dr, "State", strState);
                            AddMedDataInRow(dr, "ZipCode", strZipCode);
                        }
                        else if (strNodeName == "CommunicationNumbers".ToUpper())
                        {
                            string strNumber = "";
                            string strQualifier = "";

                            ReadSubNode_Communication(xmlSubElement, ref strNumber, ref strQualifier);

                            AddMedDataInRow(dr, "ComNumber", strNumber);
                            AddMedDataInRow(dr, "ComQualifier", strQualifier);
                        }
                        else if (strNodeName == "Identification".ToUpper())
                        {
                            string strNumber = "";
                            string strQualifier = "";

                            ReadSubNode_Identification(xmlSubElement, ref strNumber, ref strQualifier);

                            AddMedDataInRow(dr, "IdentNumber", strNumber);
                            AddMedDataInRow(dr, "IdentQualifier", strQualifier);
                        }
                    }
                    dtProvider.Rows.Add(dr);
                    // AcceptChanges marks the added row Unchanged, so the table reports no pending
                    // changes to its user.
                    dtProvider.AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void ReadNode_GetProviderLocationResponseItem(XmlNode responseNode, ref DataTable dtProvider)
        {
            try
            {
                string AccountID = "";
                string PortalID = "";
                string ActiveStartTime = "";
                string ActiveEndTime = "";
                string ServiceLevel = "";
                // Records the row count before this item's locations are added, which marks where
                // this item's rows start. If the table was empty, ReadNode_ProviderLocation
                // replaces it, and 0 is still the correct start. For example, with 3 rows already
                // present and one location in this item, only row index 3 is stamped.
                int FirstRow = dtProvider.Rows.Count;

                if (responseNode.HasChildNodes)
                {
                    // DirectoryInformation may come before or after the location elements; because
                    // stamping happens after this loop, the order does not matter. If
                    // DirectoryInformation is repeated, the last one's values go onto all of this
                    // item's rows.
                    foreach (XmlNode xmlSubElement in responseNode.ChildNodes)
                    {
                        string strNodeName = xmlSubElement.Name.ToUpper().Trim();

                        if (strNodeName == "DirectoryInformation".ToUpper())
                        {
                            ReadNode_DirectoryInformation(xmlSubElement, ref AccountID, ref PortalID, ref ActiveStartTime, ref ActiveEndTime, ref ServiceLevel);
                        }
                        else if (strNodeName == "ProviderLocation".ToUpper())
                        {
                            // Each ProviderLocation element adds its own row, so one item can
                            // contribute several rows that all share this item's directory values.
                            ReadNode_ProviderLocation(xmlSubElement, ref dtProvider);
                        }
                    }
                }

                // The directory values go onto the rows that this item added.
                if (dtProvider.Rows.Count > 0)
                {
                    for (int r = FirstRow; r < dtProvider.Rows.Count; r++)
                    {
                        DataRow dr = dtProvider.Rows[r];
                        // A failure on one row, such as a missing column in a caller-supplied
                        // table, is swallowed so the remaining rows are still stamped.
                        try
                        {
                            dr["AccountID"] = AccountID.Trim();
                            dr["PortalID"] = PortalID.Trim();
                            dr["ActiveStartTime"] = ActiveStartTime.Trim();
                            dr["ActiveEndTime"] = ActiveEndTime.Trim();
                            dr["ServiceLevel"] = ServiceLevel.Trim();
                        }
                        catch { }
                    }
                    dtProvider.AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// On return, MsgType holds the upper-cased name of the first Body child and dtHeader is a
        /// new one-row table of header values. Rows for each non-empty
        /// GetProviderLocationResponseItem have been appended to dtProvider, which must not be
        /// null.
        /// </summary>
        public void ReadGetProviderLocationXMLResponse(string XmlMessage, ref string MsgType, ref DataTable dtHeader, ref DataTable dtProvider)
        {
            try
            {
                XmlDataDocument xmlDataDoc = new XmlDataDocument();
                // Setting XmlResolver to null stops LoadXml from resolving external resources that
                // the document references.
                xmlDataDoc.XmlResolver = null;
                try
                {
                    // Malformed XML makes LoadXml throw XmlException, which is rethrown to the
                    // caller.
                    xmlDataDoc.LoadXml(XmlMessage);
                }
                catch (Exception ex) { throw ex; }
                MsgType = "";

                bool isReqValid = false;
                XmlNode headerNode;
                XmlNode bodyNode;

                XmlNodeList Read;
                // GetElementsByTagName searches the whole document by qualified name, so the first
                // Header and Body found anywhere are used. A prefixed name such as "soap:Header"
                // would not match.
                Read = xmlDataDoc.GetElementsByTagName("Header");
                headerNode = Read.Item(0);
                bodyNode = xmlDataDoc.GetElementsByTagName("Body").Item(0);

                if (Read.Count > 0)
                {
                    headerNode = Read.Item(0);
                    Read = xmlDataDoc.GetElementsByTagName("Body");
                    if (Read.Count > 0)
                    {
                        bodyNode = Read.Item(0);
                        // The first child node decides the type. LoadXml drops insignificant
                        // whitespace by default, but a Body with no children leaves ChildNodes[0]
                        // null and makes this throw NullReferenceException.
                        MsgType = bodyNode.ChildNodes[0].Name.ToUpper().Trim();
                        isReqValid = true;
                    }
                }

                if (!isReqValid)
                {
                    // Thrown when either Header or Body is missing. At that point MsgType has been
                    // cleared, but dtHeader and dtProvider have not been touched.
                    throw new Exception("Invalid XML Message.");
                }

                // dtHeader is always replaced by a new table, so any table the caller passed in is
                // discarded.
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

                DataRow dr = dtHeader.NewRow();
                // Header children are matched regardless of case; unmatched children are ignored
                // and their columns stay DBNull.
                foreach (XmlNode xmlSubElement in headerNode.ChildNodes)
                {
                    string strNodeName = xmlSubElement.Name.ToUpper().Trim();
                    if (strNodeName == "To".ToUpper())
                    {
                        AddMedDataInRow(dr, "To", RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim()));
                    }
                    else if (strNodeName == "From".ToUpper())
                    {
                        AddMedDataInRow(dr, "From", RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim()));
                    }
                    else if (strNodeName == "MessageID".ToUpper())
                    {
                        AddMedDataInRow(dr, "MessageID", RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim()));
                    }
                    else if (strNodeName == "RelatesToMessageID".ToUpper())
                    {
                        AddMedDataInRow(dr, "RelatesToMessageID", RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim()));
                    }
                    else if (strNodeName == "SentTime".ToUpper())
                    {
                        AddMedDataInRow(dr, "SentTime", RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim()));
                    }
                    else if (strNodeName == "PrescriberOrderNumber".ToUpper())
                    {
                        AddMedDataInRow(dr, "PrescriberOrderNumber", RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim()));
                    }
                    else if (strNodeName == "SenderSoftware".ToUpper())
                    {
                        // ReadNode_SenderSoftware does not reset its outputs, so these locals
                        // start empty to yield empty strings when a child is missing.
                        string SenderSoftwareDeveloper = "";
                        string SenderSoftwareProduct = "";
                        string SenderSoftwareVersionRelease = "";
                        ReadNode_SenderSoftware(xmlSubElement, ref SenderSoftwareDeveloper
                           , ref SenderSoftwareProduct, ref SenderSoftwareVersionRelease);

                        AddMedDataInRow(dr, "SenderSoftwareDeveloper", SenderSoftwareDeveloper);
                        AddMedDataInRow(dr, "SenderSoftwareProduct", SenderSoftwareProduct);
                        AddMedDataInRow(dr, "SenderSoftwareVersionRelease", SenderSoftwareVersionRelease);
                    }
                }
                // Inserting at position 0 into the new, empty table simply adds the single header
                // row.
                dtHeader.Rows.InsertAt(dr, 0);
                dtHeader.AcceptChanges();

                if (MsgType.Length > 0)
                {
                    // MsgType was upper-cased when it was read. Any other message type returns
                    // with only dtHeader filled and dtProvider unchanged.
                    if (MsgType.ToUpper().Trim() == "GetProviderLocationResponse".ToUpper())
                    {
                        foreach (XmlNode xmlElement in bodyNode.ChildNodes[0].ChildNodes)
                        {
                            string strNodeName = xmlElement.Name.ToUpper().Trim();

                            if (strNodeName == "GetProviderLocationResponseItem".ToUpper())
                            {
                                // Items without children are skipped, so they add no rows.
                                if (!xmlElement.HasChildNodes) continue;
                                ReadNode_GetProviderLocationResponseItem(xmlElement, ref dtProvider);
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
        #endregion

        #region Read GetOrganizationResponse
        /// <summary>
        /// Works like ReadNode_ProviderLocation, with the same rule of replacing an empty table.
        /// Its 15-column schema has OrganizationName in place of the four name parts.
        /// </summary>
        private void ReadNode_Organization(XmlNode prescriberNode, ref DataTable dtProvider)
        {
            try
            {
                if (!(dtProvider.Rows.Count > 0))
                {
                    dtProvider = new DataTable();

                    dtProvider.Columns.Add("AccountID", typeof(string));
                    dtProvider.Columns.Add("PortalID", typeof(string));
                    dtProvider.Columns.Add("ActiveStartTime", typeof(string));
                    dtProvider.Columns.Add("ActiveEndTime", typeof(string));
                    dtProvider.Columns.Add("ServiceLevel", typeof(string));

                    dtProvider.Columns.Add("OrganizationName", typeof(string));

                    dtProvider.Columns.Add("Address1", typeof(string));
                    dtProvider.Columns.Add("Address2", typeof(string));
                    dtProvider.Columns.Add("City", typeof(string));
                    dtProvider.Columns.Add("State", typeof(string));
                    dtProvider.Columns.Add("ZipCode", typeof(string));

                    dtProvider.Columns.Add("ComNumber", typeof(string));
                    dtProvider.Columns.Add("ComQualifier", typeof(string));

                    dtProvider.Columns.Add("IdentNumber", typeof(string));
                    dtProvider.Columns.Add("IdentQualifier", typeof(string));
                }
                if (prescriberNode.HasChildNodes)
                {
                    DataRow dr = dtProvider.NewRow();
                    foreach (XmlNode xmlSubElement in prescriberNode.ChildNodes)
                    {
                        string strNodeName = xmlSubElement.Name.ToUpper().Trim();

                        // The name comes from the element's whole InnerText, so the text of any
                        // nested elements is concatenated into it.
                        if (strNodeName == "OrganizationName".ToUpper())
                        {
                            AddMedDataInRow(dr, "OrganizationName", RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim()));
                        }
                        else if (strNodeName == "Address".ToUpper())
                        {
                            string strAddress1 = "";
                            string strAddress2 = "";
                            string strCity = "";
                            string strState = "";
                            string strZipCode = "";

                            ReadSubNode_Address(xmlSubElement, ref strAddress1, ref strAddress2, ref strCity, ref strState, ref strZipCode);

                            AddMedDataInRow(dr, "Address1", strAddress1);
                            AddMedDataInRow(dr, "Address2", strAddress2);
                            AddMedDataInRow(dr, "City", strCity);
                            AddMedDataInRow(dr, "State", strState);
                            AddMedDataInRow(dr, "ZipCode", strZipCode);
                        }
                        else if (strNodeName == "CommunicationNumbers".ToUpper())
                        {
                            string strNumber = "";
                            string strQualifier = "";

                            ReadSubNode_Communication(xmlSubElement, ref strNumber, ref strQualifier);

                            AddMedDataInRow(dr, "ComNumber", strNumber);
                            AddMedDataInRow(dr, "ComQualifier", strQualifier);
                        }
                        else if (strNodeName == "Identification".ToUpper())
                        {
                            string strNumber = "";
                            string strQualifier = "";

                            ReadSubNode_Identification(xmlSubElement, ref strNumber, ref strQualifier);

                            AddMedDataInRow(dr, "IdentNumber", strNumber);
                            AddMedDataInRow(dr, "IdentQualifier", strQualifier);
                        }
                    }
                    dtProvider.Rows.Add(dr);
                    dtProvider.AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The organization counterpart of the provider-location item reader. Its directory values
        /// are likewise stamped on the rows that this item added.
        /// </summary>
        private void ReadNode_GetOrganizationResponseItem(XmlNode responseNode, ref DataTable dtProvider)
        {
            try
            {
                string AccountID = "";
                string PortalID = "";
                string ActiveStartTime = "";
                string ActiveEndTime = "";
                string ServiceLevel = "";
                // Marks where this item's rows start, as in the provider-location reader. For
                // example, with no rows beforehand and two Organization elements in the item, the
                // first call replaces the table and the second appends, so rows 0 and 1 both
                // receive this item's directory values.
                int FirstRow = dtProvider.Rows.Count;

                if (responseNode.HasChildNodes)
                {
                    foreach (XmlNode xmlSubElement in responseNode.ChildNodes)
                    {
                        string strNodeName = xmlSubElement.Name.ToUpper().Trim();

                        if (strNodeName == "DirectoryInformation".ToUpper())
                        {
                            ReadNode_DirectoryInformation(xmlSubElement, ref AccountID, ref PortalID, ref ActiveStartTime, ref ActiveEndTime, ref ServiceLevel);
                        }
                        else if (strNodeName == "Organization".ToUpper())
                        {
                            ReadNode_Organization(xmlSubElement, ref dtProvider);
                        }
                    }
                }

                // The directory values go onto the rows that this item added.
                if (dtProvider.Rows.Count > 0)
                {
                    for (int r = FirstRow; r < dtProvider.Rows.Count; r++)
                    {
                        DataRow dr = dtProvider.Rows[r];
                        // As in the provider-location reader, a failure on one row is swallowed so
                        // later rows are still stamped.
                        try
                        {
                            dr["AccountID"] = AccountID.Trim();
                            dr["PortalID"] = PortalID.Trim();
                            dr["ActiveStartTime"] = ActiveStartTime.Trim();
                            dr["ActiveEndTime"] = ActiveEndTime.Trim();
                            dr["ServiceLevel"] = ServiceLevel.Trim();
                        }
                        catch { }
                    }
                    dtProvider.AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Follows the same flow as ReadGetProviderLocationXMLResponse, using
        /// GetOrganizationResponse and GetOrganizationResponseItem. dtProvider receives
        /// organization rows and must not be null.
        /// </summary>
        public void GetOrganizationResponseXML(string XmlMessage, ref string MsgType, ref DataTable dtHeader, ref DataTable dtProvider)
        {
            try
            {
                XmlDataDocument xmlDataDoc = new XmlDataDocument();
                xmlDataDoc.XmlResolver = null;
                try
                {
                    xmlDataDoc.LoadXml(XmlMessage);
                }
                catch (Exception ex) { throw ex; }
                MsgType = "";

                bool isReqValid = false;
                XmlNode headerNode;
                XmlNode bodyNode;

                XmlNodeList Read;
                Read = xmlDataDoc.GetElementsByTagName("Header");
                headerNode = Read.Item(0);
                bodyNode = xmlDataDoc.GetElementsByTagName("Body").Item(0);

                if (Read.Count > 0)
                {
                    headerNode = Read.Item(0);
                    Read = xmlDataDoc.GetElementsByTagName("Body");
                    if (Read.Count > 0)
                    {
                        bodyNode = Read.Item(0);
                        MsgType = bodyNode.ChildNodes[0].Name.ToUpper().Trim();
                        isReqValid = true;
                    }
                }

                if (!isReqValid)
                {
                    throw new Exception("Invalid XML Message.");
                }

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

                DataRow dr = dtHeader.NewRow();
                foreach (XmlNode xmlSubElement in headerNode.ChildNodes)
                {
                    string strNodeName = xmlSubElement.Name.ToUpper().Trim();
                    if (strNodeName == "To".ToUpper())
                    {
                        AddMedDataInRow(dr, "To", RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim()));
                    }
                    else if (strNodeName == "From".ToUpper())
                    {
                        AddMedDataInRow(dr, "From", RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim()));
                    }
                    else if (strNodeName == "MessageID".ToUpper())
                    {
                        AddMedDataInRow(dr, "MessageID", RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim()));
                    }
                    else if (strNodeName == "RelatesToMessageID".ToUpper())
                    {
                        AddMedDataInRow(dr, "RelatesToMessageID", RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim()));
                    }
                    else if (strNodeName == "SentTime".ToUpper())
                    {
                        AddMedDataInRow(dr, "SentTime", RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim()));
                    }
                    else if (strNodeName == "PrescriberOrderNumber".ToUpper())
                    {
                        AddMedDataInRow(dr, "PrescriberOrderNumber", RemoveXMLEscapeChars(xmlSubElement.InnerText.Trim()));
                    }
                    else if (strNodeName == "SenderSoftware".ToUpper())
                    {
                        string SenderSoftwareDeveloper = "";
                        string SenderSoftwareProduct = "";
                        string SenderSoftwareVersionRelease = "";
                        ReadNode_SenderSoftware(xmlSubElement, ref SenderSoftwareDeveloper
                           , ref SenderSoftwareProduct, ref SenderSoftwareVersionRelease);

                        AddMedDataInRow(dr, "SenderSoftwareDeveloper", SenderSoftwareDeveloper);
                        AddMedDataInRow(dr, "SenderSoftwareProduct", SenderSoftwareProduct);
                        AddMedDataInRow(dr, "SenderSoftwareVersionRelease", SenderSoftwareVersionRelease);
                    }
                }
                dtHeader.Rows.InsertAt(dr, 0);
                dtHeader.AcceptChanges();

                if (MsgType.Length > 0)
                {
                    // Only organization responses fill dtProvider; a message of any other type
                    // returns with just the header table built.
                    if (MsgType.ToUpper().Trim() == "GetOrganizationResponse".ToUpper())
                    {
                        foreach (XmlNode xmlElement in bodyNode.ChildNodes[0].ChildNodes)
                        {
                            string strNodeName = xmlElement.Name.ToUpper().Trim();

                            if (strNodeName == "GetOrganizationResponseItem".ToUpper())
                            {
                                if (!xmlElement.HasChildNodes) continue;
                                ReadNode_GetOrganizationResponseItem(xmlElement, ref dtProvider);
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

        #endregion

        #region WriteDirectoryMessage - Common

        /// <summary>
        /// Builds a complete DirectoryMessage document. The root carries fixed attributes, and the
        /// Header holds To and From (each with Qualifier "ZZZ"), MessageID, an optional
        /// RelatesToMessageID, SentTime and a fixed SenderSoftware block. The Body holds one
        /// element named strMsgType that wraps the supplied body.
        /// </summary>
        public string AddXMLWrapper(string strMsgType, string strMessageBody, string From, string To, string strMessageID, string strRelatesToMsgID)
        {
            string strMessage = "";
            try
            {

                strMessage = "";

                StringWriterWithEncoding writer1 = new StringWriterWithEncoding(new StringBuilder(), Encoding.UTF8);
                // XmlTextWriter takes the encoding for the XML declaration from the underlying
                // TextWriter, and this writer is constructed with Encoding.UTF8.
                XmlTextWriter xmlTxtWriter1 = new XmlTextWriter(writer1);

                xmlTxtWriter1.WriteStartDocument();
                xmlTxtWriter1.WriteStartElement("DirectoryMessage");
                xmlTxtWriter1.WriteAttributeString("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
                xmlTxtWriter1.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                xmlTxtWriter1.WriteAttributeString("TransportVersion", "20170715");
                xmlTxtWriter1.WriteAttributeString("DatatypesVersion", "20170715");
                xmlTxtWriter1.WriteAttributeString("TransactionDomain", "DIRECTORY");
                xmlTxtWriter1.WriteAttributeString("TransactionVersion", "20170715");
                xmlTxtWriter1.WriteAttributeString("StructuresVersion", "20170715");
                xmlTxtWriter1.WriteAttributeString("ECLVersion", "20170715");
                xmlTxtWriter1.WriteAttributeString("Version", "006");
                xmlTxtWriter1.WriteAttributeString("Release", "001");

                xmlTxtWriter1.WriteStartElement("Header");

                xmlTxtWriter1.WriteStartElement("To");
                xmlTxtWriter1.WriteAttributeString("Qualifier", "ZZZ");
                xmlTxtWriter1.WriteValue(To);
                xmlTxtWriter1.WriteEndElement();

                xmlTxtWriter1.WriteStartElement("From");
                xmlTxtWriter1.WriteAttributeString("Qualifier", "ZZZ");
                xmlTxtWriter1.WriteValue(From);
                xmlTxtWriter1.WriteEndElement();

                xmlTxtWriter1.WriteElementString("MessageID", strMessageID);
                // An empty strRelatesToMsgID omits the element, and a null one throws here. Longer
                // values are trimmed and cut to 35 characters, so a 40-character ID keeps only its
                // first 35.
                if (strRelatesToMsgID.Length > 0)
                {
                    if(strRelatesToMsgID.Trim().Length > 35) strRelatesToMsgID = strRelatesToMsgID.Trim().Substring(0, 35);
                    xmlTxtWriter1.WriteElementString("RelatesToMessageID", strRelatesToMsgID);
                }

                // UTC is used here because FormatDateTimeToUTC writes a literal Z without
                // converting the value.
                CurrentDate = DateTime.UtcNow;

                string DTUTS = FormatDateTimeToUTC(CurrentDate);

                xmlTxtWriter1.WriteElementString("SentTime", DTUTS);

                xmlTxtWriter1.WriteStartElement("SenderSoftware");
                xmlTxtWriter1.WriteElementString("SenderSoftwareDeveloper", "Example Vendor Inc");
                xmlTxtWriter1.WriteElementString("SenderSoftwareProduct", "AdvancedRx");
                xmlTxtWriter1.WriteElementString("SenderSoftwareVersionRelease", "1.X");
                xmlTxtWriter1.WriteEndElement();

                xmlTxtWriter1.WriteEndElement();

                //Body

                xmlTxtWriter1.WriteStartElement("Body");

                // The body is written with WriteRaw, so it is inserted unescaped and must already
                // be well-formed XML. Any '<' or '&' meant as data must be escaped by the caller.
                xmlTxtWriter1.WriteStartElement(strMsgType);

                //Adding the Message values here
                xmlTxtWriter1.WriteRaw(strMessageBody);

                // The three end calls close, in order, the message-type element, Body and the
                // DirectoryMessage root.
                xmlTxtWriter1.WriteEndElement();
                xmlTxtWriter1.WriteEndElement();
                xmlTxtWriter1.WriteEndElement();
                xmlTxtWriter1.WriteEndDocument();
                // Close flushes the writer into the StringBuilder before the text is read from it.
                xmlTxtWriter1.Close();

                strMessage = writer1.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return strMessage;
        }
        #endregion

        /// <summary>
        /// Writes the DirectoryDownload body as sibling elements with no enclosing root, and
        /// AddXMLWrapper later places this fragment inside the message-type element with WriteRaw.
        /// DirectoryDate is included only for a nightly download, so the result has three or four
        /// elements. DirectoryDate is written as given, with no format check.
        /// </summary>
        private string WriteSubNode_DirectoryDownload(bool IsNightly, string DirectoryDate)
        {
            string strMsg;
            try
            {
                StringWriterWithEncoding writer1 = new StringWriterWithEncoding(new StringBuilder(), Encoding.UTF8);
                XmlTextWriter xmlTxtWriter1 = new XmlTextWriter(writer1);

                xmlTxtWriter1.WriteElementString("AccountID", "ACCOUNT_ID");
                xmlTxtWriter1.WriteElementString("DownloadType", "ProviderLocation");
                if (IsNightly) xmlTxtWriter1.WriteElementString("DirectoryDate", DirectoryDate);
                xmlTxtWriter1.WriteElementString("VersionID", "61");

                strMsg = writer1.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strMsg;
        }

        /// <summary>
        /// Produces a full DirectoryDownload request. The fragment from
        /// WriteSubNode_DirectoryDownload is wrapped with fixed From and To identifiers, and MsgID
        /// becomes the MessageID. The empty RelatesToMessageID argument leaves that element out.
        /// </summary>
        public string DirectoryDownloadRequest(string MsgID, bool IsNightly, string DirectoryDate)
        {
            string result = "";
            try
            {
                string SoftwareMsg = "";
                SoftwareMsg = WriteSubNode_DirectoryDownload(IsNightly, DirectoryDate);
                result = AddXMLWrapper("DirectoryDownload", SoftwareMsg, "HLSD61", "SSDR61", MsgID, "");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Reads a DirectoryDownloadResponse and copies the text of its URL element into Url.
        /// Header and Body are required as in the other readers, but no header values are returned.
        /// Url stays unchanged when the message has another type or no URL element, and the last
        /// URL wins if several are present.
        /// </summary>
        public void DirectoryDownloadResponse(string XmlMessage, ref string Url)
        {
            try
            {
                XmlDataDocument xmlDataDoc = new XmlDataDocument();
                xmlDataDoc.XmlResolver = null;
                try
                {
                    xmlDataDoc.LoadXml(XmlMessage);
                }
                catch (Exception ex) { throw ex; }
                string MsgType = "";

                bool isReqValid = false;
                XmlNode headerNode;
                XmlNode bodyNode;

                XmlNodeList Read;
                Read = xmlDataDoc.GetElementsByTagName("Header");
                headerNode = Read.Item(0);
                bodyNode = xmlDataDoc.GetElementsByTagName("Body").Item(0);

                if (Read.Count > 0)
                {
                    headerNode = Read.Item(0);
                    Read = xmlDataDoc.GetElementsByTagName("Body");
                    if (Read.Count > 0)
                    {
                        bodyNode = Read.Item(0);
                        MsgType = bodyNode.ChildNodes[0].Name.ToUpper().Trim();
                        isReqValid = true;
                    }
                }

                if (!isReqValid)
                {
                    throw new Exception("Invalid XML Message.");
                }

                // MsgType is already upper-cased, so it is compared with the upper-cased type
                // name.
                if (MsgType.ToUpper().Trim() == "DirectoryDownloadResponse".ToUpper())
                {
                    foreach (XmlNode xmlElement in bodyNode.ChildNodes[0].ChildNodes)
                    {
                        string strNodeName = xmlElement.Name.ToUpper().Trim();

                        if (strNodeName == "URL".ToUpper())
                        {
                            // The text is trimmed, and its entity text is cleaned by
                            // RemoveXMLEscapeChars, before it is handed back through Url.
                            Url = RemoveXMLEscapeChars(xmlElement.InnerText.Trim());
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
