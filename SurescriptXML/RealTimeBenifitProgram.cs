/*
 * Builds a pharmacy benefit check request as XML text, and turns benefit service replies into an
 * HTML summary. CreateSendRTBPxmlMessage loads patient, prescriber, drug, insurance, pharmacy and
 * master rows through ClsGeneral and passes them to the WriteNode_ methods. Each of those returns
 * an XML fragment string, and the fragments are concatenated and wrapped by AddXMLWrapper in a
 * header and body envelope. The node writers call WriteSubNode_ helpers that return smaller
 * fragments, which are spliced in with WriteRaw. The dtMaster, dtSSMaster and dtPharmacy fields
 * and CurrentDate are shared state refreshed by CreateSendRTBPxmlMessage, so the state lookup in
 * WriteNode_Patient and the sent time in AddXMLWrapper rely on that call having run first.
 */
using System;
using System.Data;
using System.Text;
using System.IO;
using System.Xml;
using General = GARLADOR.ClaimProcess.General;

namespace GARLADOR.SurescriptXML
{

    /// <summary>
    /// An instance keeps per-call tables and the timestamp in fields, so concurrent calls on one
    /// instance would overwrite each other's state.
    /// </summary>
    public class RealTimeBenifitProgram
    {

        #region "Constructor"
        /// <summary>
        /// Sets CurrentDate from the server clock at once, so it holds a value even if
        /// AddXMLWrapper is used before any send call refreshes it.
        /// </summary>
        public RealTimeBenifitProgram(string ConnectionString)
        {
            _General = new General();
            gen = new ClsGeneral(ConnectionString);
            // ToUniversalTime treats a value of unspecified kind as local time, so the server date
            // is shifted by this process's local offset.
            CurrentDate = gen.ServerDate().ToUniversalTime();
        }
        #endregion


        #region Properties
        private General _General { get; set; }
        private ClsGeneral gen { get; set; }
        #endregion

        #region Variabiable
        /// <summary>
        /// Rows from rx_master, reloaded on each send. getMasterCode searches this table by
        /// recordid to turn a stored state id into its Code column. It stays null until
        /// CreateSendRTBPxmlMessage has run.
        /// </summary>
        DataTable dtMaster;
        /// <summary>
        /// Rows from ss_setting, loaded on each send and handed to AddXMLWrapper.
        /// </summary>
        DataTable dtSSMaster;
        /// <summary>
        /// All RX_Pharmacy rows; the node writers read only the first row.
        /// </summary>
        DataTable dtPharmacy;
        /// <summary>
        /// UTC timestamp used for SentTime in the header. It is also overwritten by
        /// GenerateUniqueStringId.
        /// </summary>
        public DateTime CurrentDate;
        #endregion

        #region Helper functions

        public enum MedicationType
        {
            Dispensed,
            Requested,
            Prescribed
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal; for example
        /// O'Neil becomes O''Neil. A null becomes the empty string, so the query then compares
        /// recordid with ''.
        /// </summary>
        private static string SqlText(string value)
        {
            if (value == null)
                return "";
            return value.Replace("'", "''");
        }

        #endregion


        /// <summary>
        /// Returns the full request XML, or the text "Invalid Patient." when PatientID is null or
        /// empty, in which case no query runs. Exceptions from the queries or node writers
        /// propagate, such as the one raised for a missing drug row. InsurancePlanID must be
        /// non-null because it is trimmed before quoting.
        /// </summary>
        public string CreateSendRTBPxmlMessage(string RelatesMsgID, string PatientID, String DrugID, string InsurancePlanID, string MsgID, string From, string To, String Qty, String DaysSupply, string UserID)
        {
            string Return;

            try
            {
                // Refreshes the shared timestamp so the SentTime written later by AddXMLWrapper
                // reflects this call.
                CurrentDate = gen.ServerDate().ToUniversalTime();

                if (PatientID == null)
                    Return = "Invalid Patient.";

                if (PatientID == "")
                    Return = "Invalid Patient.";

                if (PatientID != null && PatientID.Length > 0)
                {
                    string BIN = "";
                    string PCN = "";
                    string GroupNo = "";
                    string CardID = "";
                    DataTable dtPatient = gen.ReturnDataTable("select * from rx_patient where recordid =  '" + SqlText(PatientID) + "'");

                    // The prescriber is taken from the patient's RX_Process row with the highest
                    // RecordID; with no such row the table is empty.
                    DataTable dtPrescriber = gen.ReturnDataTable("select * from rx_Prescriber where recordid in (select top 1 PrescriberId from RX_Process where PatientID='" + SqlText(PatientID) + "' order by RecordID desc)");

                    DataTable dtDrug = gen.ReturnDataTable("select * from rx_Drug where recordid =  '" + SqlText(DrugID) + "'");

                    // These three tables go into fields instead of locals because getMasterCode,
                    // reached through WriteSubNode_Address, reads dtMaster directly. They are
                    // reloaded on every call.
                    dtSSMaster = gen.ReturnDataTable("select * from ss_setting");
                    dtMaster = gen.ReturnDataTable("select * from rx_master");
                    dtPharmacy = gen.ReturnDataTable("select * from RX_Pharmacy");

                    DataTable dtUser = gen.ReturnDataTable("select * from RX_User where recordID = '" + SqlText(UserID) + "'");

                    // Joins the plan to its insurer to get BIN and PCN. With no matching row all
                    // four values stay empty, and the payer identification element is left out
                    // later.
                    DataTable dtInsPlan = gen.ReturnDataTable("select ins.Plan_Bin BIN,ins.Processor_Control PCN,insp.CardID,insp.GroupNo from RX_InsurancePlan insp left outer join RX_Insurance ins on ins.RecordID=insp.Plan_ID where insp.RecordID='" + SqlText(InsurancePlanID.Trim()) + "'");
                    if (dtInsPlan.Rows.Count > 0)
                    {
                        CardID = dtInsPlan.Rows[0]["CardID"].ToString().Trim();
                        BIN = dtInsPlan.Rows[0]["BIN"].ToString().Trim();
                        PCN = dtInsPlan.Rows[0]["PCN"].ToString().Trim();
                        GroupNo = dtInsPlan.Rows[0]["GroupNo"].ToString().Trim();
                    }

                    // The fragment order fixes element order inside BenefitRequest: formulary and
                    // benefits coordination, then medication, patient, pharmacy and prescriber.
                    // PBMMemberID is passed as empty, so no member id element is produced.
                    string strNodeString = "";
                    strNodeString += WriteNode_BenefitsCoordination("", CardID, BIN, PCN, GroupNo);
                    strNodeString += WriteNode_Medication(dtDrug, Qty, DaysSupply);
                    strNodeString += WriteNode_Patient(dtPatient);
                    strNodeString += WriteNode_Pharmacy(dtPharmacy, dtUser);
                    strNodeString += WriteNode_Prescriber(dtPrescriber, dtPharmacy);
                    // An empty RelatesMsgID suppresses the RelatesToMessageID element in the
                    // wrapper.
                    Return = AddXMLWrapper(dtSSMaster, strNodeString, From, To, MsgID, RelatesMsgID);
                }
                else
                    Return = "Invalid Patient.";
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Return;
        }
        /// <summary>
        /// Writes the XML declaration, then the root element with fixed version attributes and
        /// namespace prefix declarations. It then writes the transport header and a body whose
        /// BenefitRequest element receives strMessageBody verbatim. WriteRaw neither checks nor
        /// escapes the body, so the fragments must already be well-formed.
        /// </summary>
        public string AddXMLWrapper(DataTable dtSSSetting, string strMessageBody, string From, string To, string strMessageID, string RelatesMsgID)
        {
            string XmlMessage;

            try
            {
                XmlMessage = "";
                StringWriterWithEncoding tw = new StringWriterWithEncoding(new System.Text.StringBuilder(), System.Text.Encoding.UTF8);
                XmlTextWriter writer = new XmlTextWriter(tw);
                writer.WriteStartDocument();   //XML Declaration"                   
                writer.WriteStartElement("pmbc:Message");
                writer.WriteAttributeString("TransactionDomain", "SCRIPT");
                writer.WriteAttributeString("DatatypesVersion", "v2013101");
                writer.WriteAttributeString("TransactionVersion", "rfs-pmbc-0.1.0");
                writer.WriteAttributeString("ECLVersion", "v2013101");
                writer.WriteAttributeString("StructuresVersion", "v2013101");
                writer.WriteAttributeString("TransportVersion", "v2013101");

                // Namespace prefixes are declared as plain xmlns attributes on the root, because
                // each element name below is written with its prefix inside the name string.
                writer.WriteAttributeString("xmlns:datatypes", "http://www.ncpdp.org/schema/datatypes");
                writer.WriteAttributeString("xmlns:script", "http://www.ncpdp.org/schema/script");
                writer.WriteAttributeString("xmlns:structures", "http://www.ncpdp.org/schema/structures");
                writer.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                writer.WriteAttributeString("xmlns:transport", "http://www.ncpdp.org/schema/transport");
                writer.WriteAttributeString("xmlns:ecl", "http://www.ncpdp.org/schema/ecl");
                writer.WriteAttributeString("xmlns:pmbc", "http://www.surescripts.com/messaging");
                writer.WriteAttributeString("xsi:schemaLocation", "http://www.surescripts.com/messaging rfs-pmbc-v3.xsd");
                

                /*Header Section*/
                writer.WriteStartElement("pmbc:Header");
                // To carries qualifier ZZZ and From carries P; WriteValue writes the given ids as
                // text, escaped by the writer.
                writer.WriteStartElement("transport:To");
                writer.WriteAttributeString("Qualifier", "ZZZ");
                writer.WriteValue(To);
                writer.WriteEndElement();
                writer.WriteStartElement("transport:From");
                writer.WriteAttributeString("Qualifier", "P");
                writer.WriteValue(From);
                writer.WriteEndElement();
                writer.WriteElementString("transport:MessageID", strMessageID);

                // Only the empty string suppresses this element; a null RelatesMsgID passes the
                // test.
                if (RelatesMsgID != "")
                    writer.WriteElementString("transport:RelatesToMessageID", RelatesMsgID);

                // Uses the shared CurrentDate instead of reading the clock. The value is whatever
                // the constructor, CreateSendRTBPxmlMessage or GenerateUniqueStringId stored last.
                string SentTime = FormatDateTimeToUTC(CurrentDate);
                writer.WriteElementString("transport:SentTime", SentTime);
                writer.WriteStartElement("transport:SenderSoftware");
                writer.WriteElementString("transport:SenderSoftwareDeveloper", "Northwind Rx Software (LLC)");
                writer.WriteElementString("transport:SenderSoftwareProduct", "AdvancedRx");
                writer.WriteElementString("transport:SenderSoftwareVersionRelease", "1.X");
                writer.WriteEndElement();
                writer.WriteEndElement();

                /*Body Section*/
                writer.WriteStartElement("pmbc:Body");
                writer.WriteStartElement("pmbc:BenefitRequest");
                writer.WriteRaw(strMessageBody);
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.WriteEndDocument(); //close Element "message"
                // Close flushes the writer into tw, so the text is read only after it.
                writer.Close();
                XmlMessage = tw.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return XmlMessage;
        }


        /// <summary>
        /// Produces the MedicationRequestedInformation fragment from the first drug row, using the
        /// caller's quantity and days supply. A null table or a table with zero rows raises an
        /// exception instead of returning an empty fragment.
        /// </summary>
        public string WriteNode_Medication(DataTable dtDrug, String Qty, String DaySupply)
        {
            string strNodeString;

            try
            {
                strNodeString = "";

                StringWriterWithEncoding tw = new StringWriterWithEncoding(new System.Text.StringBuilder(), System.Text.Encoding.UTF8);
                XmlTextWriter writer = new XmlTextWriter(tw);

                if (dtDrug == null)
                {
                    throw new Exception("Error while Retrieving DRUG Record");
                }

                if (dtDrug.Rows.Count <= 0)
                {
                    throw new Exception("Drug Record# was not found in the Drug File");
                }

                writer.WriteStartElement("pmbc:MedicationRequestedInformation");
                writer.WriteStartElement("pmbc:MedicationRequested");
                writer.WriteStartElement("pmbc:DrugCoded");

                // Hyphens are removed before measuring, so a 13-character value with two hyphens
                // counts as 11 characters and is sent with qualifier ND. Shorter values fall back
                // to the UPC with qualifier UP. When both are missing, DrugCoded is written empty.
                if (dtDrug.Rows[0]["ndc_ProductID"].ToString().Replace("-", "").Trim().Length >= 11)
                {
                    writer.WriteRaw(WriteSubNode_ProductCode("ND", InsertXMLEscapeChars(dtDrug.Rows[0]["ndc_ProductID"].ToString().Replace("-", "").Trim())));
                }
                else
                {
                    if (dtDrug.Rows[0]["UPC"].ToString().Trim().Length > 0)
                        writer.WriteRaw(WriteSubNode_ProductCode("UP", InsertXMLEscapeChars(dtDrug.Rows[0]["UPC"].ToString().Trim())));
                }

                writer.WriteEndElement();
                // The quantity always carries code list qualifier 38, so WriteSubNode_Quantity
                // always emits its element, even for an empty Qty. The unit code comes from the
                // drug's Unit_Of_Measure through GetPotencyUnitCode. Qty must be non-null since it
                // is trimmed there.
                writer.WriteRaw(WriteSubNode_Quantity(Qty, "38", GetPotencyUnitCode(dtDrug.Rows[0]["Unit_Of_Measure"].ToString().Trim())));
                // WriteElementString escapes text itself; InsertXMLEscapeChars returns its
                // argument unchanged.
                writer.WriteElementString("pmbc:DaysSupply", InsertXMLEscapeChars(DaySupply));
                writer.WriteEndElement();
                writer.WriteEndElement();
                strNodeString = tw.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strNodeString;
        }

        /// <summary>
        /// Builds the Pharmacy fragment from the first pharmacy row, which must exist because
        /// Rows[0] is read directly. Address, city, state and zip are only required to be
        /// non-blank, and none of them is written. dtUser is only tested for null.
        /// </summary>
        public string WriteNode_Pharmacy(DataTable dtPharmacy, DataTable dtUser)
        {
            string strNodeString;
            try
            {
                StringWriterWithEncoding tw = new StringWriterWithEncoding(new System.Text.StringBuilder(), System.Text.Encoding.UTF8);
                XmlTextWriter writer = new XmlTextWriter(tw);

                strNodeString = "";

                if (dtUser == null)
                {
                    throw new Exception("Error while Retrieving USER Record.");
                }

                if (dtPharmacy == null)
                {
                    throw new Exception("Cannot send message because the Pharmacy Info was not found");
                }

                if ((dtPharmacy.Rows[0]["Address"].ToString().Trim().Length == 0))
                {
                    throw new Exception("Cannot send message because the Pharmacy Address was not found");
                }

                if ((dtPharmacy.Rows[0]["City"].ToString().Trim().Length == 0))
                {
                    throw new Exception("Cannot send message because the Pharmacy City was not found");
                }

                if ((dtPharmacy.Rows[0]["State"].ToString().Trim().Length == 0))
                {
                    throw new Exception("Cannot send message because the Pharmacy State was not found");
                }

                if ((dtPharmacy.Rows[0]["Zip"].ToString().Trim().Length == 0))
                {
                    throw new Exception("Cannot send message because the Pharmacy Zip Code was not found");
                }

                writer.WriteStartElement("pmbc:Pharmacy");

                writer.WriteStartElement("structures:Identification");
                writer.WriteElementString("datatypes:NCPDPID", InsertXMLEscapeChars(dtPharmacy.Rows[0]["NCPDP"].ToString().Trim()));
                // NPI is omitted when blank, while NCPDPID is written even when its value is
                // empty.
                if (dtPharmacy.Rows[0]["NPI"].ToString().Trim().Length > 0)
                {
                    writer.WriteElementString("datatypes:NPI", InsertXMLEscapeChars(dtPharmacy.Rows[0]["NPI"].ToString().Trim()));
                }
                writer.WriteEndElement();

                writer.WriteElementString("structures:BusinessName", InsertXMLEscapeChars(dtPharmacy.Rows[0]["Name"].ToString().Trim()));

                writer.WriteStartElement("structures:CommunicationNumbers");
                // Hyphens are stripped from the phone, and the number is sent as a primary
                // telephone through qualifier TE.
                writer.WriteRaw(WriteSubNode_Communication(dtPharmacy.Rows[0]["Phone"].ToString().Replace("-", "").Trim(), "TE"));
                writer.WriteEndElement();

                writer.WriteEndElement();
                strNodeString = tw.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strNodeString;
        }

        /// <summary>
        /// Builds the Prescriber fragment from the first row of dtPharmacy. It writes that row's
        /// NPI and uses the row's Name as the first name under a fixed last name.
        /// </summary>
        public string WriteNode_Prescriber(DataTable dtPrescriber, DataTable dtPharmacy)
        {
            string strNodeString;
            try
            {
                StringWriterWithEncoding tw = new StringWriterWithEncoding(new System.Text.StringBuilder(), System.Text.Encoding.UTF8);
                XmlTextWriter writer = new XmlTextWriter(tw);

                strNodeString = "";

                writer.WriteStartElement("pmbc:Prescriber");

                int IDCount = 0;
                writer.WriteStartElement("pmbc:Identification");
                // When NPI is blank the Identification element is still written, with no children.
                if (dtPharmacy.Rows[0]["NPI"].ToString().Trim().Length > 0)
                {
                    writer.WriteElementString("datatypes:NPI", InsertXMLEscapeChars(dtPharmacy.Rows[0]["NPI"].ToString().Trim()));
                    IDCount++;
                }
                writer.WriteEndElement();

                writer.WriteRaw(WriteSubNode_Name("pmbc:Name", "NorthwindRxSoftware", dtPharmacy.Rows[0]["Name"].ToString().Trim(), "", "", ""));

                writer.WriteEndElement();
                strNodeString = tw.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strNodeString;
        }


        /// <summary>
        /// Builds the Patient fragment from the first patient row: name, gender, date of birth and
        /// address. The table needs at least one row because Rows[0] is read directly.
        /// </summary>
        public string WriteNode_Patient(DataTable dtPatient)
        {
            string strNodeString;
            try
            {
                StringWriterWithEncoding tw = new StringWriterWithEncoding(new System.Text.StringBuilder(), System.Text.Encoding.UTF8);
                XmlTextWriter writer = new XmlTextWriter(tw);

                strNodeString = "";


                if (dtPatient.Rows[0]["RecordID"] == null)
                {
                    throw new Exception("Patient was not found");
                }

                writer.WriteStartElement("pmbc:Patient");
                writer.WriteRaw(WriteSubNode_Name("pmbc:Name", dtPatient.Rows[0]["LName"].ToString().Trim(), dtPatient.Rows[0]["Fname"].ToString().Trim(), dtPatient.Rows[0]["MNAme"].ToString(), "", ""));

                // The stored gender is a code. 878 is sent as M and 879 as F; any other value
                // leaves out the Gender element.
                string gender = dtPatient.Rows[0]["Gender"].ToString().Trim();
                if (gender == "878")
                {
                    writer.WriteElementString("pmbc:Gender", "M");
                }
                else if (gender == "879")
                {
                    writer.WriteElementString("pmbc:Gender", "F");
                }

                // Convert.ToDateTime parses the DOB text with the current culture and throws on an
                // empty or unparseable value. Only the date part is sent, as yyyy-MM-dd.
                writer.WriteRaw(WriteSubNode_Date("pmbc:DateOfBirth", Convert.ToDateTime(dtPatient.Rows[0]["DOB"].ToString()), false, false));

                // The STATE column holds a key into dtMaster, which WriteSubNode_Address swaps for
                // the Code column; dtMaster must therefore already be loaded.
                writer.WriteRaw(WriteSubNode_Address(dtPatient.Rows[0]["Address"].ToString(), dtPatient.Rows[0]["AddressLine2"].ToString(), dtPatient.Rows[0]["CITY"].ToString(), dtPatient.Rows[0]["STATE"].ToString(), dtPatient.Rows[0]["ZIP"].ToString()));

                writer.WriteEndElement();
                strNodeString = tw.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strNodeString;

        }



        /// <summary>
        /// Writes three sibling elements as one fragment: a formulary list with a fixed formulary
        /// id, BenefitsCoordination, and a fixed DrugDBSourceCode. Inside BenefitsCoordination the
        /// BIN goes under PayerIdentification and PBMMemberID sits beside it, each only when
        /// non-blank. The BenefitsCoordination element is written even when both are blank. BIN and
        /// PBMMemberID must be non-null since they are trimmed.
        /// </summary>
        public string WriteNode_BenefitsCoordination(string PBMMemberID, string CardID, string BIN, string PCN, string GroupNo)
        {
            string strNodeString = "";
            try
            {
                StringWriterWithEncoding tw = new StringWriterWithEncoding(new System.Text.StringBuilder(), System.Text.Encoding.UTF8);
                XmlTextWriter writer = new XmlTextWriter(tw);
                writer.WriteStartElement("pmbc:BenefitCheckFormularyLists");
                writer.WriteElementString("pmbc:FormularyID", "T9X40904FS");
                writer.WriteEndElement();

                writer.WriteStartElement("pmbc:BenefitsCoordination");

                if (BIN.Trim().Length > 0)
                {
                    writer.WriteStartElement("pmbc:PayerIdentification");
                    writer.WriteElementString("datatypes:BINLocationNumber", InsertXMLEscapeChars(BIN.Trim()));
                    writer.WriteEndElement();
                }

                if (PBMMemberID.Trim().Length > 0)
                    writer.WriteElementString("pmbc:PBMMemberID", InsertXMLEscapeChars(PBMMemberID.Trim()));

                writer.WriteEndElement();
                writer.WriteElementString("pmbc:DrugDBSourceCode", "FDB");

                strNodeString = tw.ToString();

            }
            catch (Exception ex)
            {
                throw ex;

            }
            return strNodeString;

        }

        #region "XML Subnodes"
        /// <summary>
        /// Returns a ProductCode fragment with an optional Code and the Qualifier. A blank
        /// qualifier yields the empty string, so no element at all; a blank code still writes the
        /// qualifier. Both arguments must be non-null because they are trimmed.
        /// </summary>
        private string WriteSubNode_ProductCode(string Qualifier, string Code)
        {
            string strNodeString;
            try
            {
                StringWriterWithEncoding tw = new StringWriterWithEncoding(new System.Text.StringBuilder(), System.Text.Encoding.UTF8);
                XmlTextWriter writer = new XmlTextWriter(tw);
                Qualifier = Qualifier.Trim();
                Code = Code.Trim();

                if (Qualifier.Length <= 0)
                {
                    strNodeString = "";
                }
                else
                {
                    writer.WriteStartElement("pmbc:ProductCode");
                    if (Code.Length > 0)
                    {
                        writer.WriteElementString("datatypes:Code", InsertXMLEscapeChars(Code));
                    }
                    writer.WriteElementString("datatypes:Qualifier", InsertXMLEscapeChars(Qualifier));
                    writer.WriteEndElement();
                    strNodeString = tw.ToString();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strNodeString;
        }

        /// <summary>
        /// Returns a Quantity fragment with Value, CodeListQualifier and, when present, a unit
        /// code. It is empty only when both value and qualifier are blank. With value "" and
        /// qualifier "38" the element is still written, with an empty Value.
        /// </summary>
        private string WriteSubNode_Quantity(string QuantityValue, string CodeListQualifier, string QuantityUnitOfMeasureCode)
        {
            string strNodeString;
            try
            {
                StringWriterWithEncoding tw = new StringWriterWithEncoding(new System.Text.StringBuilder(), System.Text.Encoding.UTF8);
                XmlTextWriter writer = new XmlTextWriter(tw);
                QuantityValue = QuantityValue.Trim();
                CodeListQualifier = CodeListQualifier.Trim();
                QuantityUnitOfMeasureCode = QuantityUnitOfMeasureCode.Trim();

                if (QuantityValue.Length <= 0 && !(CodeListQualifier.Length > 0))
                {
                    strNodeString = "";
                }
                else
                {
                    writer.WriteStartElement("pmbc:Quantity");
                    writer.WriteElementString("datatypes:Value", InsertXMLEscapeChars(QuantityValue));
                    writer.WriteElementString("datatypes:CodeListQualifier", InsertXMLEscapeChars(CodeListQualifier));

                    if (QuantityUnitOfMeasureCode.Length > 0)
                    {
                        writer.WriteStartElement("datatypes:QuantityUnitOfMeasure");
                        writer.WriteElementString("datatypes:Code", InsertXMLEscapeChars(QuantityUnitOfMeasureCode));
                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                    strNodeString = tw.ToString();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strNodeString;
        }

        /// <summary>
        /// Returns an Address fragment. Line breaks in the two address lines are flattened, hyphens
        /// are dropped from the zip, and each part is cut to a maximum length before writing. The
        /// fragment is empty when all five parts are blank; otherwise a CountryCode of US is always
        /// added.
        /// </summary>
        private string WriteSubNode_Address(string strAddress1, string strAddress2, string strCity, string strState, string strZipCode)
        {
            string strNodeString;
            try
            {
                StringWriterWithEncoding tw = new StringWriterWithEncoding(new System.Text.StringBuilder(), System.Text.Encoding.UTF8);
                XmlTextWriter writer = new XmlTextWriter(tw);
                // A CR LF pair becomes a space, while a lone CR or LF is removed, so "Suite
                // 4\r\nRear" becomes "Suite 4 Rear" and "A\nB" becomes "AB".
                strAddress1 = strAddress1.Replace("\r\n", " ").Replace("\r", "").Replace("\n", "").Trim();
                strAddress2 = strAddress2.Replace("\r\n", " ").Replace("\r", "").Replace("\n", "").Trim();
                strCity = strCity.Trim();
                strState = strState.Trim();
                strZipCode = strZipCode.Replace("-", "").Trim();

                // Lines, city and state keep at most 35 characters and the zip at most 10; a
                // 40-character line keeps its first 35.
                if (strAddress1.Trim().Length > 35)
                    strAddress1 = strAddress1.Substring(0, 35);

                if (strAddress2.Trim().Length > 35)
                    strAddress2 = strAddress2.Substring(0, 35);

                if (strCity.Trim().Length > 35)
                    strCity = strCity.Substring(0, 35);

                if (strState.Trim().Length > 35)
                    strState = strState.Substring(0, 35);

                if (strZipCode.Trim().Length > 10)
                    strZipCode = strZipCode.Substring(0, 10);

                if (strAddress1.Length <= 0 && strAddress2.Length <= 0 && strCity.Length <= 0 && strState.Length <= 0 && !(strZipCode.Length > 0))
                {
                    strNodeString = "";
                }
                else
                {
                    //Get State Code
                    strState = getMasterCode(dtMaster, strState.Trim(), "Code");

                    // By this point the state has been replaced with its master Code. An id with
                    // no match in dtMaster becomes empty, and StateProvince is then left out.
                    writer.WriteStartElement("pmbc:Address");

                    if (strAddress1.Length > 0)
                    {
                        writer.WriteElementString("pmbc:AddressLine1", InsertXMLEscapeChars(strAddress1));
                    }
                    if (strAddress2.Length > 0)
                    {
                        writer.WriteElementString("pmbc:AddressLine2", InsertXMLEscapeChars(strAddress2));
                    }
                    if (strCity.Length > 0)
                    {
                        writer.WriteElementString("pmbc:City", InsertXMLEscapeChars(strCity));
                    }
                    if (strState.Length > 0)
                    {
                        writer.WriteElementString("pmbc:StateProvince", InsertXMLEscapeChars(strState));
                    }
                    if (strZipCode.Length > 0)
                    {
                        writer.WriteElementString("pmbc:PostalCode", InsertXMLEscapeChars(strZipCode));
                    }

                    writer.WriteElementString("pmbc:CountryCode", InsertXMLEscapeChars("US"));
                    writer.WriteEndElement();
                    strNodeString = tw.ToString();
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strNodeString;

        }

        /// <summary>
        /// Returns a communication fragment. EM becomes a bare ElectronicMail element holding the
        /// value. FX, TE, CP and WP become Fax, PrimaryTelephone, OtherTelephone and WorkTelephone
        /// wrappers around a Number element. Any other qualifier is used verbatim as the wrapper
        /// element name. The fragment is empty only when both qualifier and number are blank.
        /// </summary>
        private string WriteSubNode_Communication(string strNumber, string strQualifier)
        {
            string strNodeString;

            try
            {
                StringWriterWithEncoding tw = new StringWriterWithEncoding(new System.Text.StringBuilder(), System.Text.Encoding.UTF8);
                XmlTextWriter writer = new XmlTextWriter(tw);
                strQualifier = strQualifier.Trim();
                strNumber = strNumber.Replace("-", "").Trim();

                // The & operator evaluates both sides; since both are plain length tests, the
                // result matches that of &&.
                if (strQualifier.Length <= 0 & strNumber.Length <= 0)
                {
                    strNodeString = "";
                }
                else
                {
                    if (strQualifier == "EM")
                    {
                        strQualifier = "datatypes:ElectronicMail";
                        writer.WriteElementString(strQualifier, InsertXMLEscapeChars(strNumber));
                    }
                    else
                    {// Telephone Numbers
                        if (strQualifier == "FX")
                            strQualifier = "datatypes:Fax";

                        if (strQualifier == "TE")
                            strQualifier = "datatypes:PrimaryTelephone";

                        if (strQualifier == "CP")
                            strQualifier = "datatypes:OtherTelephone";

                        if (strQualifier == "WP")
                            strQualifier = "datatypes:WorkTelephone";

                        writer.WriteStartElement(strQualifier);
                        writer.WriteElementString("datatypes:Number", InsertXMLEscapeChars(strNumber));
                        writer.WriteEndElement();
                    }

                    strNodeString = tw.ToString();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strNodeString;
        }

        /// <summary>
        /// Returns a named element holding one of two forms. Without blnAlsoShowTime it holds a
        /// Date as yyyy-MM-dd. With it, it holds a DateTime in the default culture-dependent
        /// ToString form, first converted to UTC when blnConvertToUTC is set. Since no value lies
        /// below DateTime.MinValue, only MinValue itself yields an empty fragment.
        /// </summary>
        private string WriteSubNode_Date(string strNodeName, DateTime dtDateTime, bool blnAlsoShowTime, bool blnConvertToUTC)
        {
            string strNodeString;

            try
            {
                StringWriterWithEncoding tw = new StringWriterWithEncoding(new System.Text.StringBuilder(), System.Text.Encoding.UTF8);
                XmlTextWriter writer = new XmlTextWriter(tw);

                if (DateTime.Compare(dtDateTime, DateTime.MinValue) <= 0)
                {
                    strNodeString = "";
                }
                else
                {
                    writer.WriteStartElement(strNodeName);
                    if (!blnAlsoShowTime)
                    {
                        writer.WriteElementString("datatypes:Date", dtDateTime.ToString("yyyy-MM-dd"));
                    }
                    else if (blnConvertToUTC)
                    {
                        writer.WriteElementString("datatypes:DateTime", dtDateTime.ToUniversalTime().ToString());
                    }
                    else
                    {
                        writer.WriteElementString("datatypes:DateTime", dtDateTime.ToString());
                    }


                    writer.WriteEndElement();
                    strNodeString = tw.ToString();
                }
            }
            catch (Exception ex)
            {
                throw ex;

            }
            return strNodeString;
        }

        /// <summary>
        /// Writes one element named by the trimmed qualifier, with the number as its text. It
        /// returns empty when the number is blank or GetRefDefinition gives an empty result, which
        /// happens only for a blank qualifier.
        /// </summary>
        private string
        WriteSubNode_Identification(string strIDQualifier, string strIDNumber)
        {
            string strNodeString;

            try
            {
                StringWriterWithEncoding tw = new StringWriterWithEncoding(new System.Text.StringBuilder(), System.Text.Encoding.UTF8);
                XmlTextWriter writer = new XmlTextWriter(tw);
                strIDQualifier = strIDQualifier.Trim();
                strIDNumber = strIDNumber.Trim();

                if (!(GetRefDefinition(strIDQualifier, true).Length > 0 & strIDNumber.Length > 0))
                {
                    strNodeString = "";
                }
                else
                {
                    writer.WriteElementString(strIDQualifier, InsertXMLEscapeChars(strIDNumber));

                    strNodeString = tw.ToString();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strNodeString;
        }

        /// <summary>
        /// Strips asterisks from all name parts, then returns a named element with LastName and
        /// FirstName children, each only when non-blank. Any non-blank part keeps the element, so a
        /// name whose only non-blank part is the middle name yields the element with no children.
        /// </summary>
        private string WriteSubNode_Name(string strNodeName, string strLastName, string strFirstName, string strMiddleName, string strSuffix, string strPrefix)
        {
            string strNodeString;

            try
            {
                StringWriterWithEncoding tw = new StringWriterWithEncoding(new System.Text.StringBuilder(), System.Text.Encoding.UTF8);
                XmlTextWriter writer = new XmlTextWriter(tw);
                strNodeName = strNodeName.Trim();
                strLastName = strLastName.Replace("*", "").Trim();
                strFirstName = strFirstName.Replace("*", "").Trim();
                strMiddleName = strMiddleName.Replace("*", "").Trim();
                strSuffix = strSuffix.Replace("*", "").Trim();
                strPrefix = strPrefix.Replace("*", "").Trim();

                if (!(strNodeName.Length > 0 & (strLastName.Length > 0 | strFirstName.Length > 0 | strMiddleName.Length > 0 | strSuffix.Length > 0 | strPrefix.Length > 0)))
                {
                    strNodeString = "";
                }
                else
                {
                    writer.WriteStartElement(strNodeName);
                    if (strLastName.Length > 0)
                    {
                        writer.WriteElementString("datatypes:LastName", InsertXMLEscapeChars(strLastName));
                    }
                    if (strFirstName.Length > 0)
                    {
                        writer.WriteElementString("datatypes:FirstName", InsertXMLEscapeChars(strFirstName));
                    }
                    writer.WriteEndElement();
                    strNodeString = tw.ToString();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strNodeString;
        }
        #endregion

        /// <summary>
        /// Returns its argument unchanged. Text escaping is done by XmlTextWriter's
        /// WriteElementString and WriteValue.
        /// </summary>
        private string InsertXMLEscapeChars(string strXMLString)
        {
            string functionReturnValue;

            try
            {
                functionReturnValue = strXMLString;
            }
            catch (Exception ex)
            {
                throw ex;

            }
            return functionReturnValue;

        }

        /// <summary>
        /// Finds the dtMaster row whose recordid equals State, with single quotes doubled for the
        /// DataTable filter syntax, and returns that row's colname value trimmed. A blank State or
        /// no match gives the empty string. dtMaster must be loaded whenever State is non-blank.
        /// </summary>
        private string getMasterCode(DataTable dtMaster, string State, string colname)
        {
            if (State == "") return "";
            DataRow[] drMaster = dtMaster.Select("recordid='" + State.Replace("'", "''") + "'");
            if (drMaster.Length > 0)
            {
                return drMaster[0][colname].ToString().Trim();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Maps the stored unit-of-measure text to a unit code; for example "124" gives C64933. Any
        /// unmatched value, including empty, falls to the default branch and gets C38046.
        /// </summary>
        public static string GetPotencyUnitCode(string intUnitMeasureIndex)
        {
            string functionReturnValue;

            try
            {
                functionReturnValue = "C38046";
                switch (intUnitMeasureIndex)
                {
                    case "124":
                        functionReturnValue = "C64933";
                        break;
                    case "1200":
                        functionReturnValue = "C48480";
                        break;
                    case "126":
                        functionReturnValue = "C28254";
                        break;
                    case "125":
                        functionReturnValue = "C48155";
                        break;
                    case "1201":
                        functionReturnValue = "C48542";
                        break;
                    case "7":
                        functionReturnValue = "C48544";
                        break;
                    case "8":
                        functionReturnValue = "C48541";
                        break;
                    case "9":
                        functionReturnValue = "C48491";
                        break;
                    case "11":
                        functionReturnValue = "C65060";
                        break;
                    case "12":
                        functionReturnValue = "C48537";
                        break;
                    case "13":
                        functionReturnValue = "C48551";
                        break;
                    case "14":
                        functionReturnValue = "C48473";
                        break;
                    case "15":
                        functionReturnValue = "C48540";
                        break;
                    case "16":
                        functionReturnValue = "C48539";
                        break;
                    case "17":
                        functionReturnValue = "C91163";
                        break;
                    default:
                        functionReturnValue = "C38046";
                        break;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return functionReturnValue;
        }

        // Returns THE CODE for the given CODE TYPE
        private static string GetRefDefinition(string strRefQual, bool blnReturnXMLVersion)
        {
            /*refer docs: NCPDP_SCRIPT_Data_Dictionary_v10_181_Errata_20120504.pdf 
             * and NCPDP_SCRIPT_Implementation_Guide_005_05_2012_Errata_20120504.pdf
            */

            try
            {
                // The result is the input upper-cased and trimmed, so it is empty only for a blank
                // qualifier.
                string functionReturnValue = "";
                string strDefinition = strRefQual.ToUpper().Trim();

                return strDefinition;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region DateTime

        /// <summary>
        /// Formats as year-month-day, a literal T, 24-hour time to tenths of a second, then a
        /// literal Z. The value is written as given, so the Z is correct only when the caller
        /// passes a UTC time, as CurrentDate is.
        /// </summary>
        public static string FormatDateTimeToUTC(DateTime Date)
        {
            if (Date.ToString() == "")
                return "";
            else
                return Date.ToString("yyyy-MM-ddTHH:mm:ss.fZ");
        }
        /// <summary>
        /// Parses that same pattern as UTC and returns only the date, as MM/dd/yyyy. Input with any
        /// other number of fraction digits throws FormatException.
        /// </summary>
        public static string FormatUTCToDateTime(string Date)
        {
            if (Date.ToString() == "")
                return "";
            else
                return System.DateTime.ParseExact(Date, "yyyy-MM-ddTHH:mm:ss.fZ", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal).ToString("MM/dd/yyyy");
        }

        /// <summary>
        /// Builds a compact year-month-day string by passing each part to _General.AddStringToLeft,
        /// with widths 4, 2 and 2 and filler "0".
        /// </summary>
        public string FormatDate(DateTime Date)
        {
            return _General.AddStringToLeft(Date.Year.ToString(), 4, "0") + _General.AddStringToLeft(Date.Month.ToString(), 2, "0") + _General.AddStringToLeft(Date.Day.ToString(), 2, "0");
        }

        /// <summary>
        /// Same pattern for hour, minute and second on the 24-hour clock, each with width 2.
        /// </summary>
        public string FormatTime(DateTime Date)
        {
            return _General.AddStringToLeft(Date.Hour.ToString(), 2, "0") + _General.AddStringToLeft(Date.Minute.ToString(), 2, "0") + _General.AddStringToLeft(Date.Second.ToString(), 2, "0");
        }
        #endregion
        #region UniqueID Generator


        /// <summary>
        /// Reads the first 8 of the GUID's 16 bytes as a signed 64-bit integer, so the result can
        /// be negative.
        /// </summary>
        public long GenerateUniqueIntegerID()
        {
            byte[] guidArray = System.Guid.NewGuid().ToByteArray();
            return BitConverter.ToInt64(guidArray, 0);
        }

        /// <summary>
        /// Multiplies (byte + 1) over all 16 GUID bytes, subtracts the current UTC tick count and
        /// prints the difference in lowercase hex. Because this also refreshes CurrentDate, a later
        /// AddXMLWrapper call uses this time as SentTime.
        /// </summary>
        public string GenerateUniqueStringId()
        {
            CurrentDate = gen.ServerDate().ToUniversalTime();
            try
            {
                long i = 1;
                foreach (byte b in System.Guid.NewGuid().ToByteArray())
                {
                    // Sixteen factors of up to 256 exceed the long range. Under default unchecked
                    // arithmetic the product wraps around instead of throwing; a zero byte
                    // contributes a factor of 1.
                    i *= ((int)(b) + 1);
                }
                // Hex formatting of a negative long prints its two's complement, 16 hex digits
                // long.
                return string.Format("{0:x}", i - CurrentDate.Ticks);
            }
            catch (Exception)
            {
                // Errors inside the try give null instead of an exception. The server date call
                // above sits outside the try and can still throw.
                return null;
            }


        }
        #endregion

        /// <summary>
        /// Encodes the text as UTF-8 bytes and then as Base64. DecodeFrom64 reverses this, throwing
        /// FormatException on text that is not valid Base64.
        /// </summary>
        public string EncodeTo64(string toEncode)
        {
            byte[] toEncodeAsBytes
                  = System.Text.Encoding.UTF8.GetBytes(toEncode.ToCharArray());
            string returnValue
                  = System.Convert.ToBase64String(toEncodeAsBytes);
            return returnValue;
        }

        public string DecodeFrom64(string encodedData)
        {
            byte[] encodedDataAsBytes
                = System.Convert.FromBase64String(encodedData);
            string returnValue =
               System.Text.Encoding.UTF8.GetString(encodedDataAsBytes);
            return returnValue;
        }


        /// <summary>
        /// Returns the trimmed field, or four spaces when it is blank, so the result is never
        /// empty.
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
        /// Deletes line breaks and a fixed set of punctuation, including hyphen, period, slash and
        /// quotes, then trims. Inner spaces stay, so "A-B, C." becomes "AB C".
        /// </summary>
        public static string RemoveSpecialCharac(string Name)
        {
            Name = Name.Replace("\r\n", "").Replace("\r", "").Replace("\n", "").Replace("*", "").Replace("(", "").Replace(")", "").Replace(",", "").Replace("%", "").Replace("`", "").Replace("~", "").Replace("^", "").Replace("&", "").Replace("$", "").Replace("!", "").Replace("-", "").Replace("@", "").Replace("$", "").Replace("!", "").Replace("'", "").Replace("\"", "").Replace(";", "").Replace(":", "").Replace("<", "").Replace(">", "").Replace(".", "").Replace("/", "").Replace("\\", "").Replace("{", "").Replace("}", "").Replace("[", "").Replace("]", "").Replace("|", "").Replace("=", "").Replace("+", "");
            return Name.Trim();
        }
        /// <summary>
        /// Parses a reply, and resets isError to false on entry. If the body's first child is
        /// Error, Status or Verify, it sets isError and returns an HTML summary: a green heading
        /// plus the HTML-encoded code, description code and free text. For any other body element
        /// it returns the raw XML. A reply that does not parse, or lacks rfs-pmbc Header and Body
        /// elements, raises an exception.
        /// </summary>
        public string ReadVerifyErrorStatusMessage(string XmlMessage, ref bool isError)
        {

            string strSummary = "";
            isError = false;
            try
            {
                XmlDataDocument XmldataDocument = new XmlDataDocument();
                // With XmlResolver null, LoadXml does not fetch external DTDs or entities
                // referenced by the reply.
                XmldataDocument.XmlResolver = null;
                try
                {
                    XmldataDocument.LoadXml(XmlMessage);
                }
                catch (Exception ex)
                {
                    strSummary = XmlMessage;
                    throw ex;
                }


                string strNodeName = "";
                bool blnValidMessage = false;
                XmlNode messageHeaderNode;
                XmlNode messageBodyNode;
                XmlNodeList nodeList;

                // Tags are matched by full qualified name, including the rfs-pmbc prefix, so a
                // reply using another prefix for the same namespace is treated as invalid.
                nodeList = XmldataDocument.GetElementsByTagName("rfs-pmbc:Header");
                messageHeaderNode = nodeList.Item(0);
                messageBodyNode = XmldataDocument.GetElementsByTagName("rfs-pmbc:Body").Item(0);
                if (nodeList.Count > 0)
                {
                    messageHeaderNode = nodeList.Item(0);
                    nodeList = XmldataDocument.GetElementsByTagName("rfs-pmbc:Body");
                    if (nodeList.Count > 0)
                    {
                        messageBodyNode = nodeList.Item(0);
                        // The first child of Body names the reply type. Its prefix is removed and
                        // it is upper-cased, so rfs-pmbc:Error becomes ERROR.
                        strNodeName = messageBodyNode.ChildNodes[0].Name.ToUpper().Replace("RFS-PMBC:", "").Trim();
                        strSummary += "<h2 style=\"background-color: YellowGreen; color:Black; \">&nbsp;&nbsp;&nbsp;&nbsp;" + System.Net.WebUtility.HtmlEncode(strNodeName) + "</h2>";
                        blnValidMessage = true;
                    }
                }

                if (!blnValidMessage)
                {
                    strSummary = XmlMessage;
                    throw new Exception("Invalid XML Message.");
                }
                else
                {
                    if (strNodeName.Length > 0)
                    {
                        // Only these three types are summarised. ReadNode_Status collects their
                        // child values into the three ref strings.
                        if (strNodeName == "ERROR" || strNodeName == "STATUS" || strNodeName == "VERIFY")
                        {
                            isError = true;
                            string strCode = "";
                            string strDescription = "";
                            string strFreeText = "";
                            ReadNode_Status(messageBodyNode.ChildNodes[0], ref strCode, ref strDescription, ref strFreeText);
                            strSummary += "<div style=\"color:Black; \"> <p><b>Code : </b>" + System.Net.WebUtility.HtmlEncode(strCode.Trim()) + "</p>";
                            strSummary += "<p><b>Description Code : </b>" + System.Net.WebUtility.HtmlEncode(strDescription.Trim()) + "</p>";
                            strSummary += "<p><b>Description : </b>" + System.Net.WebUtility.HtmlEncode(strFreeText.Trim()) + "</p></div>";
                        }
                        else
                            strSummary = XmlMessage;


                    }
                    else
                        strSummary = XmlMessage;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strSummary;
        }

        /// <summary>
        /// Replaces &amp;amp;, &amp;lt; and &amp;gt; in that order, so "a &amp;lt; b &amp;amp; c"
        /// becomes "a &lt; b &amp; c". A null argument throws on the first Replace.
        /// </summary>
        public static string RemoveXMLEscapeChars(string strXMLString)
        {

            string functionReturnValue;

            try
            {
                functionReturnValue = strXMLString;
                strXMLString = strXMLString.Replace("&amp;", "&");
                strXMLString = strXMLString.Replace("&lt;", "<");
                strXMLString = strXMLString.Replace("&gt;", ">");
                functionReturnValue = strXMLString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return functionReturnValue;

        }


        /// <summary>
        /// Walks the children of a status node, matching names upper-cased with any transport
        /// prefix removed. Code, DescriptionCode, and FreeText or Description fill the three ref
        /// strings. A VerifyStatus child that has children is walked recursively with the same
        /// refs. A later match replaces an earlier one, so the last occurrence wins, and free text
        /// gets a trailing "|". Other children are skipped.
        /// </summary>
        private void ReadNode_Status(XmlNode statusNode, ref string strCode, ref string strDescription, ref string strFreeText)
        {
            try
            {
                if (statusNode.HasChildNodes)
                {
                    foreach (XmlNode childNode in statusNode.ChildNodes)
                    {
                        //childNode name is LocationCode,descriptioncode,freetext
                        string strChildNodeName = childNode.Name.ToUpper().Replace("TRANSPORT:", "").Trim();


                        if (strChildNodeName == "CODE")
                        {
                            strCode = RemoveXMLEscapeChars(childNode.InnerText.Trim());
                        }
                        else if (strChildNodeName == "DescriptionCode".ToUpper())
                        {
                            strDescription = RemoveXMLEscapeChars(childNode.InnerText.Trim());
                        }
                        else if (strChildNodeName == "FreeText".ToUpper() || strChildNodeName == "Description".ToUpper())
                        {
                            strFreeText = RemoveXMLEscapeChars(childNode.InnerText.Trim()) + "|";
                        }
                        else if (strChildNodeName == "VERIFYSTATUS" && childNode.HasChildNodes)
                        {
                            ReadNode_Status(childNode, ref strCode, ref strDescription, ref strFreeText);
                        }
                        else
                        {
                            //UNHANDLED CASES
                        }
                    }//end of foreach childNode statusNode
                }//end of if childNode is not null statusNode
            }//end of try
            catch (Exception ex)
            {
                throw ex;
            }

        }
    }
}
