// Tests of 002 SurescriptXML: SCRIPT, directory and benefit-check messages built from the database, and incoming messages read back.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Linq;
using GARLADOR.SurescriptXML;
using Xunit;

namespace GARLADOR.Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test builds a fresh database from the
    /// constructor's seed rows. Messages are parsed with XDocument and checked through the At and
    /// Value helpers.
    /// </summary>
    public class SurescriptXMLTests
    {
        /// <summary>
        /// The pharmacy's NCPDP id and the prescriber's SPI serve both as seed data and as the From
        /// and To of the messages.
        /// </summary>
        private const string Pharmacy = "3312345", PrescriberSPI = "6901234567001";

        /// <summary>
        /// A NewRx as the prescriber's system sends it.
        /// </summary>
        private const string NewRx = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Message TransportVersion=\"20170715\" TransactionDomain=\"SCRIPT\">"
            + "<Header><To Qualifier=\"P\">3312345</To><From Qualifier=\"D\">6901234567001</From><MessageID>NEWRX1</MessageID>"
            + "<SentTime>2024-03-01T10:00:00.0Z</SentTime><PrescriberOrderNumber>ORD9</PrescriberOrderNumber></Header><Body><NewRx>"
            + "<Patient><HumanPatient><Name><LastName>Roe</LastName><FirstName>Richard</FirstName></Name><Gender>M</Gender>"
            + "<DateOfBirth><Date>1961-07-04</Date></DateOfBirth><Address><AddressLine1>5 Pine Rd</AddressLine1><City>Troy</City>"
            + "<StateProvince>NY</StateProvince><PostalCode>12180</PostalCode><CountryCode>US</CountryCode></Address></HumanPatient></Patient>"
            + "<Pharmacy><Identification><NCPDPID>3312345</NCPDPID><NPI>1112223330</NPI></Identification><BusinessName>Main Street Pharmacy</BusinessName>"
            + "<CommunicationNumbers><PrimaryTelephone><Number>5185550100</Number></PrimaryTelephone><Fax><Number>5185550109</Number></Fax></CommunicationNumbers></Pharmacy>"
            + "<Prescriber><NonVeterinarian><Identification><NPI>1234567893</NPI><DEANumber>BS1234563</DEANumber></Identification>"
            + "<Name><LastName>Smith</LastName><FirstName>John</FirstName></Name><Address><AddressLine1>9 Oak Ave</AddressLine1><City>Albany</City>"
            + "<StateProvince>NY</StateProvince><PostalCode>12210</PostalCode></Address></NonVeterinarian></Prescriber>"
            + "<MedicationPrescribed><DrugDescription>Lisinopril 10 MG Tablet</DrugDescription><DrugCoded><ProductCode><Code>00093111101</Code><Qualifier>ND</Qualifier></ProductCode>"
            + "<Strength><StrengthValue>10</StrengthValue></Strength></DrugCoded><Quantity><Value>60</Value><CodeListQualifier>38</CodeListQualifier></Quantity>"
            + "<DaysSupply>30</DaysSupply><WrittenDate><Date>2024-03-01</Date></WrittenDate><Substitutions>0</Substitutions><NumberOfRefills>2</NumberOfRefills>"
            + "<Sig><SigText>Take 1 tablet twice daily</SigText></Sig></MedicationPrescribed></NewRx></Body></Message>";

        /// <summary>
        /// The text that the NewRx's signature covers: prescriber, patient, then the drug, written date and refills.
        /// </summary>
        private const string NewRxPlainText = "SmithJohn9 Oak AveAlbanyNY12210" + "RoeRichard5 Pine RdTroyNY12180" + "Lisinopril 10 MG Tablet" + "10" + "60" + "Take 1 tablet twice daily" + "20240301" + "2";

        private readonly TestDatabase db = new TestDatabase();
        /// <summary>
        /// Connection string of this instance's database, handed to every sender under test.
        /// </summary>
        private readonly string cs;

        /// <summary>
        /// Seeds one of each record the messages read, each referenced as id 1, plus a second drug
        /// so a change request can ask for drug 2. The state column of pharmacy, prescriber and
        /// patient holds 5, and the messages show that rx_master row's Code, NY.
        /// </summary>
        public SurescriptXMLTests()
        {
            cs = db.ConnectionString;
            Insert("rx_master", "RecordID, Code", 5, "NY");
            Insert("rx_pharmacy", "Name, Address, City, State, Zip, NCPDP, NPI, Phone, Fax, StoreNumber",
                "Main Street Pharmacy", "1 Main St", "Albany", 5, "12207", Pharmacy, "1112223330", "518-555-0100", "518-555-0109", "17");
            Insert("rx_prescriber", "LName, FName, MName, NPI, Sure_Scripts_SPI, Address, City, State, Zip, Office_Phone, Fax_Phone",
                "Smith", "John", "A", "1234567893", PrescriberSPI, "9 Oak Ave", "Albany", 5, "12210", "518-555-0120", "518-555-0121");
            // Gender 879 is expected to come out as F. FloorNo, RoomNo and BedNo fill the patient
            // location in RxFill.
            Insert("rx_patient", "LName, FName, DOB, Gender, Address, City, State, Zip, Phone, SocialSecNo, FloorNo, RoomNo, BedNo",
                "Doe", "Jane", "1950-03-05 00:00:00", 879, "12 Elm St", "Albany", 5, "12207", "518-555-0101", "123456789", "2", "210", "A");
            // Unit_Of_Measure 1201 is expected to appear as quantity unit code C48542.
            Insert("rx_drug", "Drug_Name, NDC_ProductID, Unit_Of_Measure, Compound_Drug", "Lisinopril 10 MG Tablet", "00093111101", 1201, 0);
            Insert("rx_drug", "Drug_Name, NDC_ProductID, Unit_Of_Measure, Compound_Drug", "Lisinopril 20 MG Tablet", "00093222201", 1201, 0);
            // The insurance row, and the plan tying patient 1 to it, supply the payer BIN of the
            // benefit request.
            Insert("rx_insurance", "Plan_Bin, Processor_Control", "610415", "PCN0001");
            Insert("rx_insuranceplan", "Plan_ID, Patientid, CardID, GroupNo", 1, 1, "CARD555", "GRP100");
            Insert("ss_setting", "SureScriptMailboxID", "MBX100");
            Insert("rx_user", "State_License", "RPH777");
            // Rx 1 and its refill 2; the messages take the newest row of the chain.
            string rx = "ParentRxID, PatientID, DrugID, PrescriberID, InsurancePlanId, OrderedQty, Days, Written_Date, Fill_Date, DAW, Siginfo";
            // Both rows have ParentRxID 1 and differ only in fill date, so LastFillDate shows
            // which row a message used. DAW 205 is expected to appear as Substitutions 0.
            Insert("rx_process", rx, 1, 1, 1, 1, 1, 60, 30, "2024-03-01 00:00:00", "2024-03-02 00:00:00", 205, "Take 1 tablet twice daily");
            Insert("rx_process", rx, 1, 1, 1, 1, 1, 60, 30, "2024-03-01 00:00:00", "2024-04-01 00:00:00", 205, "Take 1 tablet twice daily");
        }

        private void Insert(string table, string columns, params object[] values)
        {
            // Parameter names @p0 to @pN-1 are generated from the number of values, so columns and
            // values must match in count and order. Table and column names are pasted into the SQL
            // text.
            db.Execute("insert into " + table + " (" + columns + ") values (" + string.Join(", ", values.Select((v, i) => "@p" + i)) + ")", values);
        }

        /// <summary>
        /// The element at a path of local names below the root, whatever its namespace.
        /// </summary>
        private static XElement At(XElement e, string path)
        {
            // Each step takes the first direct child with that local name, so the path must name
            // every level. First throws InvalidOperationException when no child matches, so a
            // missing element fails the test with that exception instead of an assertion message.
            foreach (string name in path.Split('/'))
                e = e.Elements().First(c => c.Name.LocalName == name);
            return e;
        }

        /// <summary>
        /// XElement.Value joins all descendant text, so paths should end at a leaf element.
        /// </summary>
        private static string Value(XElement e, string path) { return At(e, path).Value; }

        [Fact]
        public void RenewalRequestCarriesTheNewestFillOfTheRx()
        {
            // Arguments are positional: message type, Rx id, message id, sending pharmacy and
            // receiving SPI, then the order number and further values. Rx id 1 selects the chain
            // seeded above.
            string xml = new SendXMLMessage(cs).CreateSendRefillRenewalXmlMessage("RxRenewalRequest", "1", "MSG1", Pharmacy, PrescriberSPI, "", "ORD7", "1", "2", "", "", "", "", "", "");

            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>", xml);
            // XDocument.Parse throws on malformed output, so parsing is itself part of each check.
            XElement m = XDocument.Parse(xml).Root;
            // Qualifier D marks the prescriber as receiver; RxReferenceNumber echoes the Rx id
            // argument, and PrescriberOrderNumber echoes the order argument.
            Assert.Equal("D", At(m, "Header/To").Attribute("Qualifier").Value);
            Assert.Equal(PrescriberSPI, Value(m, "Header/To"));
            Assert.Equal(Pharmacy, Value(m, "Header/From"));
            Assert.Equal("1", Value(m, "Header/RxReferenceNumber"));
            Assert.Equal("ORD7", Value(m, "Header/PrescriberOrderNumber"));
            // The body element is named after the message-type argument.
            XElement body = At(m, "Body/RxRenewalRequest");
            Assert.Equal("Doe", Value(body, "Patient/HumanPatient/Name/LastName"));
            Assert.Equal("Jane", Value(body, "Patient/HumanPatient/Name/FirstName"));
            Assert.Equal("F", Value(body, "Patient/HumanPatient/Gender"));
            // The stored DOB, which carries a time, becomes a date-only value, and phone numbers
            // lose their dashes.
            Assert.Equal("1950-03-05", Value(body, "Patient/HumanPatient/DateOfBirth/Date"));
            Assert.Equal("NY", Value(body, "Patient/HumanPatient/Address/StateProvince"));
            Assert.Equal("5185550101", Value(body, "Patient/HumanPatient/CommunicationNumbers/PrimaryTelephone/Number"));
            Assert.Equal(Pharmacy, Value(body, "Pharmacy/Identification/NCPDPID"));
            Assert.Equal("Main Street Pharmacy", Value(body, "Pharmacy/BusinessName"));
            Assert.Equal("5185550109", Value(body, "Pharmacy/CommunicationNumbers/Fax/Number"));
            Assert.Equal("1234567893", Value(body, "Prescriber/NonVeterinarian/Identification/NPI"));
            Assert.Equal("Smith", Value(body, "Prescriber/NonVeterinarian/Name/LastName"));
            Assert.Equal("5185550121", Value(body, "Prescriber/NonVeterinarian/CommunicationNumbers/Fax/Number"));
            // Dispensed and prescribed medication carry the same drug, quantity, unit, days
            // supply, written date, substitutions and sig, taken from the rx rows.
            foreach (string med in new[] { "MedicationDispensed", "MedicationPrescribed" })
            {
                Assert.Equal("Lisinopril 10 MG Tablet", Value(body, med + "/DrugDescription"));
                Assert.Equal("00093111101", Value(body, med + "/DrugCoded/ProductCode/Code"));
                Assert.Equal("60", Value(body, med + "/Quantity/Value"));
                Assert.Equal("C48542", Value(body, med + "/Quantity/QuantityUnitOfMeasure/Code"));
                Assert.Equal("30", Value(body, med + "/DaysSupply"));
                Assert.Equal("2024-03-01", Value(body, med + "/WrittenDate/Date"));
                Assert.Equal("0", Value(body, med + "/Substitutions"));
                Assert.Equal("Take 1 tablet twice daily", Value(body, med + "/Sig/SigText"));
            }
            // This matches the second row's fill date, so the newest row of the chain was used.
            Assert.Equal("2024-04-01", Value(body, "MedicationDispensed/LastFillDate/Date"));
            // A renewal asks for refills on the prescribed drug only.
            Assert.Equal("2", Value(body, "MedicationPrescribed/NumberOfRefills"));
            Assert.Empty(At(body, "MedicationDispensed").Elements("NumberOfRefills"));
        }

        [Fact]
        public void FillMessageIdentifiesThePatientAndTheirLocation()
        {
            // RxFill follows the same positional pattern with no order number, and its last
            // argument becomes the dispensed medication's note.
            string xml = new SendXMLMessage(cs).CreateSendXmlMessageOther("RxFill", "1", "MSG2", Pharmacy, PrescriberSPI, "", "", "1", "", "", "", "", "", "Filled today");

            XElement m = XDocument.Parse(xml).Root;
            // Elements are in the SCRIPT namespace, which At ignores by matching local names only.
            Assert.Equal("http://www.ncpdp.org/schema/SCRIPT", m.Name.NamespaceName);
            // RxFill addresses its receiver with qualifier C, where the renewal used D.
            Assert.Equal("C", At(m, "Header/To").Attribute("Qualifier").Value);
            Assert.Equal("1", Value(m, "Header/RxReferenceNumber"));
            XElement patient = At(m, "Body/RxFill/Patient/HumanPatient");
            // The patient's record id 1 goes out as the EHR record number alongside the SSN.
            // Floor, room and bed map to FacilityUnit, Room and Bed.
            Assert.Equal("1", Value(patient, "Identification/MedicalRecordIdentificationNumberEHR"));
            Assert.Equal("123456789", Value(patient, "Identification/SocialSecurity"));
            Assert.Equal("2", Value(patient, "PatientLocation/FacilityUnit"));
            Assert.Equal("210", Value(patient, "PatientLocation/Room"));
            Assert.Equal("A", Value(patient, "PatientLocation/Bed"));
            Assert.Equal("Filled today", Value(m, "Body/RxFill/MedicationDispensed/Note"));
            Assert.Equal("60", Value(m, "Body/RxFill/MedicationPrescribed/Quantity/Value"));
        }

        [Fact]
        public void ChangeRequestCarriesTheRecordedAndTheRequestedMedication()
        {
            // The eighth argument is the Rx id. The only 2 among the arguments is the ninth, and
            // the values 90, 3, 90 and the new sig fill the requested quantity, refills and days
            // supply.
            string xml = new SendXMLMessage(cs).CreateRxChangeRequest("RxChangeRequest", "MSG3", Pharmacy, PrescriberSPI, "", "ORD7", "1", "1", "2", "1",
                "90", "Take 1 tablet daily", "", "", "3", "90", "");

            XElement body = At(XDocument.Parse(xml).Root, "Body/RxChangeRequest");
            Assert.Equal("T", Value(body, "MessageRequestCode"));
            Assert.Equal("Doe", Value(body, "Patient/HumanPatient/Name/LastName"));
            Assert.Equal("Smith", Value(body, "Prescriber/NonVeterinarian/Name/LastName"));
            // Both medications name drug 2 although the rx rows hold drug 1. The prescribed
            // quantity, days supply and sig stay those of the stored rx, while the requested ones
            // come from the arguments.
            Assert.Equal("Lisinopril 20 MG Tablet", Value(body, "MedicationPrescribed/DrugDescription"));
            Assert.Equal("60", Value(body, "MedicationPrescribed/Quantity/Value"));
            Assert.Equal("30", Value(body, "MedicationPrescribed/DaysSupply"));
            Assert.Equal("Take 1 tablet twice daily", Value(body, "MedicationPrescribed/Sig/SigText"));
            Assert.Equal("Lisinopril 20 MG Tablet", Value(body, "MedicationRequested/DrugDescription"));
            Assert.Equal("90", Value(body, "MedicationRequested/Quantity/Value"));
            Assert.Equal("90", Value(body, "MedicationRequested/DaysSupply"));
            Assert.Equal("3", Value(body, "MedicationRequested/NumberOfRefills"));
            Assert.Equal("Take 1 tablet daily", Value(body, "MedicationRequested/Sig/SigText"));
        }

        [Fact]
        public void AnUnknownRxIsAnswered()
        {
            // An Rx id with no row is answered with the string Invalid Rx# instead of XML, not
            // with an exception. The change request takes its Rx id in the eighth argument.
            SendXMLMessage send = new SendXMLMessage(cs);
            Assert.Equal("Invalid Rx#", send.CreateSendRefillRenewalXmlMessage("RxRenewalRequest", "99", "M", Pharmacy, PrescriberSPI, "", "", "1", "", "", "", "", "", "", ""));
            Assert.Equal("Invalid Rx#", send.CreateSendXmlMessageOther("RxFill", "99", "M", Pharmacy, PrescriberSPI, "", "", "1", "", "", "", "", "", ""));
            Assert.Equal("Invalid Rx#", send.CreateRxChangeRequest("RxChangeRequest", "M", Pharmacy, PrescriberSPI, "", "", "1", "99", "1", "1", "", "", "", "", "", "", ""));
        }

        [Fact]
        public void RenewalRequestNeedsThePrescribersSPIAndASig()
        {
            db.Execute("update rx_process set Siginfo = ''");
            // Assert.Throws matches System.Exception exactly. The sig message is checked only by
            // how it starts, so more text may follow.
            Exception sig = Assert.Throws<Exception>(() => new SendXMLMessage(cs).CreateSendRefillRenewalXmlMessage("RxRenewalRequest", "1", "M", Pharmacy, PrescriberSPI, "", "", "1", "", "", "", "", "", "", ""));
            Assert.StartsWith("SigInfo should not be empty", sig.Message);
            // The second call blanks the prescriber's SPI and passes sig text as its last
            // argument, so the SPI message is what comes back.
            db.Execute("update rx_prescriber set Sure_Scripts_SPI = ''");
            Exception spi = Assert.Throws<Exception>(() => new SendXMLMessage(cs).CreateSendRefillRenewalXmlMessage("RxRenewalRequest", "1", "M", Pharmacy, PrescriberSPI, "", "", "1", "", "", "", "", "", "", "Take 1"));
            Assert.Equal("There is no SureScripts SPI# entered for this Prescriber", spi.Message);
        }

        [Fact]
        public void CancelResponseCarriesTheAnswer()
        {
            // The reply type Denied selects the Denied branch with reason code AA and the
            // free-text reason. The cancel message's id goes to RelatesToMessageID.
            string xml = new SendXMLMessage(cs).CreateCancelRxResponse("CancelRxResponse", "MSG4", Pharmacy, PrescriberSPI, "CANCEL1", "ORD7", "Denied", "AA", "", "Patient unknown");

            XElement m = XDocument.Parse(xml).Root;
            Assert.Equal("CANCEL1", Value(m, "Header/RelatesToMessageID"));
            Assert.Equal("ORD7", Value(m, "Header/PrescriberOrderNumber"));
            Assert.Equal("AA", Value(m, "Body/CancelRxResponse/Response/Denied/ReasonCode"));
            Assert.Equal("Patient unknown", Value(m, "Body/CancelRxResponse/Response/Denied/DenialReason"));
        }

        [Fact]
        public void StatusAndVerifyRepliesCarryTheirCode()
        {
            SendXMLMessage send = new SendXMLMessage(cs);
            // Status gets code 000 with both trailing arguments empty. Verify takes its code and
            // note from its last two arguments, and both relate to the NewRx's message id.
            XElement status = XDocument.Parse(send.CreateStatusMessage("Status", Pharmacy, PrescriberSPI, "MSG5", "NEWRX1", "", "")).Root;
            Assert.Equal("NEWRX1", Value(status, "Header/RelatesToMessageID"));
            Assert.Equal("000", Value(status, "Body/Status/Code"));
            XElement verify = XDocument.Parse(send.CreateVerifyMessage("Verify", Pharmacy, PrescriberSPI, "MSG6", "NEWRX1", "010", "Received")).Root;
            Assert.Equal("010", Value(verify, "Body/Verify/VerifyStatus/Code"));
            Assert.Equal("Received", Value(verify, "Body/Verify/VerifyStatus/Note"));
        }

        [Fact]
        public void PasswordDigestIsBase64Sha1OfTheTextOfItsTransactionType()
        {
            // The expected digests are fixed Base64 strings, so any change to casing, text
            // encoding or the hashed fields breaks them. The two-argument form hashes the password
            // alone; the four-argument form also takes a message id and a sent time. Each form
            // gives different results for the two transaction types.
            Assert.Equal("LZe5AUJpqMtaHKqhbrYLHIvHA5u=", SendXMLMessage.GetPasswordDigest("Secret1", SendXMLMessage.TransactionType.Messaging));
            // Directory: the upper-cased text as UTF-16.
            Assert.Equal("KIKMHWhmhnKE+UN6+7p65r77nxC=", SendXMLMessage.GetPasswordDigest("Secret1", SendXMLMessage.TransactionType.Directory));
            Assert.Equal("Zi7Y9U1PoH9JBHGdPiJlgK4kNen=", SendXMLMessage.GetPasswordDigest("MSG1", "2024-03-01T10:00:00.0Z", "Secret1", SendXMLMessage.TransactionType.Messaging));
            Assert.Equal("ujVqY1LnLg4HYJfi2OuoltSsVwM=", SendXMLMessage.GetPasswordDigest("MSG1", "2024-03-01T10:00:00.0Z", "Secret1", SendXMLMessage.TransactionType.Directory));
        }

        [Fact]
        public void NewRxIsReadIntoItsTables()
        {
            string msgType = "";
            DataTable header = new DataTable(), facility = new DataTable(), prescriber = new DataTable(), patient = new DataTable(), cob = new DataTable(),
                observation = new DataTable(), drug = new DataTable(), response = new DataTable(), allergy = new DataTable(), pharmacy = new DataTable();
            // The reader fills ten tables passed by ref, one for each part of the message. It sets
            // the message type to the body element's name, upper-cased.
            new ReadXMLMessage().ReadXMLDataMessage(NewRx, ref msgType, ref header, ref facility, ref prescriber, ref patient, ref cob, ref observation, ref drug, ref response, ref allergy, ref pharmacy);

            Assert.Equal("NEWRX", msgType);
            Assert.Equal("NEWRX1", header.Rows[0]["MessageID"]);
            Assert.Equal("ORD9", header.Rows[0]["PrescriberOrderNumber"]);
            DataRow pt = patient.Rows[0];
            // Gender M comes back as Male, and the birth and written dates change from
            // year-month-day to slash-separated month/day/year.
            Assert.Equal(new object[] { "Roe", "Richard", "Male", "07/04/1961", "5 Pine Rd", "Troy", "NY", "12180" },
                new[] { "LastName", "FirstName", "Gender", "DOB", "Address1", "City", "State", "ZipCode" }.Select(c => pt[c]));
            DataRow pr = prescriber.Rows[0];
            Assert.Equal("PRESCRIBER", pr["PrescriberType"]);
            Assert.Equal("Smith", pr["LastName"]);
            // All of a prescriber's identifications share one row. Qualifiers are upper-cased, and
            // qualifiers and numbers are each joined with '|' in document order, so one index
            // pairs a qualifier with its number. Take(2) lets further entries follow.
            Assert.Equal(new[] { "NPI", "DEANUMBER" }, pr["IdentQualifier"].ToString().Split('|').Take(2));
            Assert.Equal(new[] { "1234567893", "BS1234563" }, pr["IdentNumber"].ToString().Split('|').Take(2));
            DataRow ph = pharmacy.Rows[0];
            Assert.Equal(new object[] { "3312345", "1112223330", "Main Street Pharmacy", "5185550100", "5185550109" },
                new[] { "NCPDPID", "NPI", "BusinessName", "PrimaryTelephone", "Fax" }.Select(c => ph[c]));
            DataRow d = drug.Rows[0];
            // The drug row records the medication element's name, upper-cased, as medType, with
            // coded product, strength, quantity and refills as text.
            Assert.Equal(new object[] { "MEDICATIONPRESCRIBED", "Lisinopril 10 MG Tablet", "00093111101", "ND", "10", "60", "30", "03/01/2024", "0", "2", "Take 1 tablet twice daily" },
                new[] { "medType", "DrugDescription", "ProductCode", "ProductQualifier", "StrengthValue", "Quantity", "DaysSupply", "WrittenDate", "Substitutions", "NumberOfRefills", "SigText" }.Select(c => d[c]));
        }

        [Fact]
        public void AMessageWithoutHeaderIsInvalid()
        {
            string msgType = "";
            DataTable header = null, status = null;
            // A message without a Header element makes the reader throw a plain Exception with
            // this message, here for elements in no namespace.
            Exception ex = Assert.Throws<Exception>(() => new ReadXMLMessage().ReadVerifyErrorStatusMessage("<Message><Body><Status/></Body></Message>", ref msgType, ref header, ref status));
            Assert.Equal("Invalid XML Message.", ex.Message);
        }

        [Fact]
        public void ErrorReplyIsReadIntoTheStatusTable()
        {
            string msgType = "";
            DataTable header = null, status = null;
            // The reader also accepts elements without a namespace and creates the tables itself,
            // since null was passed in. An Error body gives type ERROR and one status row with its
            // code and description.
            new ReadXMLMessage().ReadVerifyErrorStatusMessage("<Message><Header><MessageID>E1</MessageID><RelatesToMessageID>MSG1</RelatesToMessageID></Header>"
                + "<Body><Error><Code>900</Code><DescriptionCode>220</DescriptionCode><Description>Prescriber not found</Description></Error></Body></Message>",
                ref msgType, ref header, ref status);

            Assert.Equal("ERROR", msgType);
            Assert.Equal("MSG1", header.Rows[0]["RelatesToMessageID"]);
            Assert.Equal("900", status.Rows[0]["Code"]);
            Assert.Equal("Prescriber not found", status.Rows[0]["Description"]);
        }

        [Fact]
        public void FillIndicatorChangeIsRead()
        {
            string msgType = "", indicator = "";
            DataTable header = null;
            // The indicator text comes back through the ref string, and the reader assigns the
            // header table in place of the null passed in.
            new ReadXMLMessage().ReadRxFillIndicatorChangeMessage("<Message><Header><MessageID>F1</MessageID></Header><Body><RxFillIndicatorChange>"
                + "<RxFillIndicator>Cancel All Fill Statuses</RxFillIndicator></RxFillIndicatorChange></Body></Message>", ref msgType, ref header, ref indicator);

            Assert.Equal("RXFILLINDICATORCHANGE", msgType);
            Assert.Equal("F1", header.Rows[0]["MessageID"]);
            Assert.Equal("Cancel All Fill Statuses", indicator);
        }

        [Theory]
        [InlineData("RxRenewalRequest", "000", true)]
        [InlineData("RxFill", "010", true)]
        [InlineData("RxChangeRequest", "600", false)]
        [InlineData("NewRx", "000", false)]
        public void SendingSucceededWhenTheStatusCodeIs000Or010(string sent, string code, bool expected)
        {
            // The result depends on both the sent type and the reply code. A renewal or a fill
            // answered with 000 or 010 succeeds, a change request with 600 does not, and a NewRx
            // does not even with 000.
            string reply = "<Message><Header><MessageID>S1</MessageID></Header><Body><Status><Code>" + code + "</Code></Status></Body></Message>";
            Assert.Equal(expected, new ReadXMLMessage().WasMessageSentSuccessfully(sent, reply));
        }

        [Theory]
        [InlineData("mg", "C28253")]
        [InlineData("ml", "C28254")]
        [InlineData("kilogram", "C28252")]
        public void StrengthQualifierGivesItsUnitCode(string qualifier, string code)
        {
            // Reader and sender must map each strength qualifier to the same unit code.
            Assert.Equal(code, new ReadXMLMessage().GetStrengthDescription(qualifier));
            Assert.Equal(code, new SendXMLMessage(cs).GetStrengthDescription(qualifier));
        }

        [Fact]
        public void SignatureOfANewRxIsMadeAndVerified()
        {
            // A self-signed certificate: a PFX file, and in Mono's CurrentUser\My store with its private key.
            // Mono's key store gives no private key back for a key with a parameter that starts with a zero byte.
            RSACryptoServiceProvider key;
            RSAParameters parameters;
            // Keys are drawn again until every private parameter starts with a nonzero byte.
            do
            {
                key = new RSACryptoServiceProvider(2048);
                parameters = key.ExportParameters(true);
            }
            while (Array.Exists(new[] { parameters.D, parameters.P, parameters.Q, parameters.DP, parameters.DQ, parameters.InverseQ }, b => b[0] == 0));
            // A version 3 certificate signed by its own key, with issuer equal to subject. The
            // random subject name keeps it apart from other store entries, and it is valid from
            // one day before now to one day after.
            Mono.Security.X509.X509CertificateBuilder builder = new Mono.Security.X509.X509CertificateBuilder(3);
            builder.SerialNumber = new byte[] { 1, 2, 3, 4 };
            builder.IssuerName = builder.SubjectName = "CN=healthlink test " + Guid.NewGuid().ToString("N");
            builder.NotBefore = DateTime.UtcNow.AddDays(-1);
            builder.NotAfter = DateTime.UtcNow.AddDays(1);
            builder.SubjectPublicKey = key;
            builder.Hash = "SHA256";
            Mono.Security.X509.X509Certificate cert = new Mono.Security.X509.X509Certificate(builder.Sign(key));
            // The PFX holds the certificate and its password-protected private key for the
            // validator's file-path argument.
            Mono.Security.X509.PKCS12 pfx = new Mono.Security.X509.PKCS12();
            pfx.Password = "pfx-pass";
            pfx.AddCertificate(cert);
            pfx.AddPkcs8ShroudedKeyBag(key);
            string pfxPath = Path.Combine(Path.GetTempPath(), "garlador-" + Guid.NewGuid().ToString("N") + ".pfx");
            File.WriteAllBytes(pfxPath, pfx.GetBytes());
            // Attaching the key to the certificate lets Import put the private key into the
            // Personal store along with it.
            cert.RSA = key;
            Mono.Security.X509.X509Stores store = Mono.Security.X509.X509StoreManager.CurrentUser;
            store.Personal.Import(cert);
            try
            {
                // One validator method both signs and verifies; its boolean argument picks the
                // mode, and the out values return the digest, plain text, signature and
                // certificate data.
                DigitalSignatureValidator validator = new DigitalSignatureValidator();
                string digest, plainText, signature, x509Data;

                // Self-signing with the store's certificate, checked against the PFX file.
                Assert.True(validator.CreateAndVerifyDigitalSignature(NewRx, "", "", "", out digest, out plainText, true, "", pfxPath, "pfx-pass", out signature, out x509Data));
                // In signing mode the plain text is built from the message fields in the order of
                // NewRxPlainText. The digest is SHA-1 over its UTF-16 bytes, and the generated key
                // must verify the returned signature against it.
                Assert.Equal(NewRxPlainText, plainText);
                Assert.Equal(Convert.ToBase64String(new SHA1Managed().ComputeHash(Encoding.Unicode.GetBytes(NewRxPlainText))), digest);
                Assert.True(key.VerifyHash(Convert.FromBase64String(digest), CryptoConfig.MapNameToOID("SHA1"), Convert.FromBase64String(signature)));

                // A signed message as it arrives: digest and signature over the ASCII text, the certificate as X509Data.
                byte[] hash = new SHA1Managed().ComputeHash(Encoding.ASCII.GetBytes(NewRxPlainText));
                // These are the Base64 forms an incoming message carries, with the certificate as
                // its DER bytes.
                string sentDigest = Convert.ToBase64String(hash);
                string sentSignature = Convert.ToBase64String(key.SignHash(hash, CryptoConfig.MapNameToOID("SHA1")));
                string sentCertificate = Convert.ToBase64String(cert.RawData);
                // In verifying mode the digest, signature and certificate come from the arguments,
                // and the digest the validator reports equals the sent one.
                Assert.True(validator.CreateAndVerifyDigitalSignature(NewRx, sentDigest, sentSignature, sentCertificate, out digest, out plainText, false, "", "", "", out signature, out x509Data));
                Assert.Equal(sentDigest, digest);

                // A message changed after signing, and a signature that is not the key's, fail.
                Assert.False(validator.CreateAndVerifyDigitalSignature(NewRx.Replace("Roe", "Rowe"), sentDigest, sentSignature, sentCertificate, out digest, out plainText, false, "", "", "", out signature, out x509Data));
                // Renaming the patient changes the plain text, so its digest no longer matches the
                // sent one. A signature from a fresh key over the same hash fails against the
                // certificate's public key.
                string otherSignature = Convert.ToBase64String(new RSACryptoServiceProvider(2048).SignHash(hash, CryptoConfig.MapNameToOID("SHA1")));
                Assert.False(DigitalSignatureValidator.Verify(sentDigest, otherSignature, sentCertificate, NewRxPlainText, out digest));
            }
            finally
            {
                // Removes the certificate from the store and opens the key container named by the
                // certificate hash in hex. PersistKeyInCsp false makes Clear delete that stored
                // key, and the PFX file is deleted last.
                store.Personal.Remove(cert);
                new RSACryptoServiceProvider(new CspParameters { KeyContainerName = Mono.Security.Cryptography.CryptoConvert.ToHex(cert.Hash) }) { PersistKeyInCsp = false }.Clear();
                File.Delete(pfxPath);
            }
        }

        [Fact]
        public void PharmacyDirectoryRequestsCarryThePharmacy()
        {
            SendDirecotoryMessage send = new SendDirecotoryMessage(cs);
            foreach (string type in new[] { "AddOrganization", "UpdateOrganization" })
            {
                // Add and Update read the same rx_pharmacy row and differ only in the body
                // element's name. Both go to the fixed recipient SSDR61, with the store number and
                // digits-only phone numbers.
                string xml = type == "AddOrganization" ? send.AddPharmacy("DIR1") : send.UpdatePharmacy("DIR1");
                XElement m = XDocument.Parse(xml).Root;
                Assert.Equal("DirectoryMessage", m.Name.LocalName);
                Assert.Equal("SSDR61", Value(m, "Header/To"));
                XElement org = At(m, "Body/" + type + "/Organization");
                Assert.Equal(Pharmacy, Value(org, "Identification/NCPDPID"));
                Assert.Equal("1112223330", Value(org, "Identification/NPI"));
                Assert.Equal("17", Value(org, "Identification/StoreNumber"));
                Assert.Equal("Main Street Pharmacy", Value(org, "OrganizationName"));
                Assert.Equal("1 Main St", Value(org, "Address/AddressLine1"));
                Assert.Equal("NY", Value(org, "Address/StateProvince"));
                Assert.Equal("5185550100", Value(org, "CommunicationNumbers/PrimaryTelephone/Number"));
                Assert.Equal("5185550109", Value(org, "CommunicationNumbers/Fax/Number"));
            }
        }

        [Fact]
        public void LookupDirectoryRequestsCarryTheirKeys()
        {
            SendDirecotoryMessage send = new SendDirecotoryMessage(cs);
            // Each lookup puts its key into the identification block of the request.
            // GetProviderRequest with an empty SPI sends only NPI and DEANumber, in that order.
            Assert.Equal(Pharmacy, Value(XDocument.Parse(send.GetPharmacy(Pharmacy, "DIR2")).Root, "Body/GetOrganization/Organization/Identification/NCPDPID"));
            Assert.Equal(PrescriberSPI, Value(XDocument.Parse(send.GetProviderLocation(PrescriberSPI, "DIR3")).Root, "Body/GetProviderLocation/ProviderLocation/Identification/SPI"));
            XElement ids = At(XDocument.Parse(send.GetProviderRequest("", "1234567893", "BS1234563", "9 Oak Ave", "Albany", "NY", "12210", "DIR4")).Root,
                "Body/GetProviderLocation/ProviderLocation/Identification");
            Assert.Equal(new[] { "NPI:1234567893", "DEANumber:BS1234563" }, ids.Elements().Select(e => e.Name.LocalName + ":" + e.Value));

            ReadDirecotoryMessage read = new ReadDirecotoryMessage();
            // With the flag true the download request puts DirectoryDate between DownloadType and
            // VersionID; with false that element is left out.
            XElement nightly = XDocument.Parse(read.DirectoryDownloadRequest("DIR5", true, "2024-03-01")).Root;
            Assert.Equal("HLSD61", Value(nightly, "Header/From"));
            Assert.Equal(new[] { "AccountID", "DownloadType", "DirectoryDate", "VersionID" }, At(nightly, "Body/DirectoryDownload").Elements().Select(e => e.Name.LocalName));
            Assert.Equal("2024-03-01", Value(nightly, "Body/DirectoryDownload/DirectoryDate"));
            Assert.Empty(At(XDocument.Parse(read.DirectoryDownloadRequest("DIR6", false, "2024-03-01")).Root, "Body/DirectoryDownload").Elements("DirectoryDate"));
        }

        /// <summary>
        /// A directory block with two service levels, shared by both response reads, which join
        /// them as New|Refill.
        /// </summary>
        private const string DirectoryInformation = "<DirectoryInformation><AccountID>1001</AccountID><PortalID>P1</PortalID><ActiveStartTime>2024-01-01T00:00:00.0Z</ActiveStartTime>"
            + "<ServiceLevels><ServiceLevel><ServiceLevelName>New</ServiceLevelName></ServiceLevel><ServiceLevel><ServiceLevelName>Refill</ServiceLevelName></ServiceLevel></ServiceLevels></DirectoryInformation>";

        [Fact]
        public void DirectoryResponsesAreRead()
        {
            ReadDirecotoryMessage read = new ReadDirecotoryMessage();
            string msgType = "";
            DataTable header = null, provider = new DataTable();
            // Each response item becomes one provider row. Multi-valued fields are joined with '|'
            // in document order, with the qualifier columns naming the elements in the same order
            // as the values. The second item, holding only an AccountID, still yields a row.
            read.ReadGetProviderLocationXMLResponse("<DirectoryMessage><Header><MessageID>R1</MessageID></Header><Body><GetProviderLocationResponse><GetProviderLocationResponseItem>"
                + DirectoryInformation + "<ProviderLocation><Identification><SPI>" + PrescriberSPI + "</SPI><NPI>1234567893</NPI></Identification>"
                + "<Name><LastName>Smith</LastName><FirstName>John</FirstName></Name><Address><AddressLine1>9 Oak Ave</AddressLine1><City>Albany</City></Address>"
                + "<CommunicationNumbers><PrimaryTelephone><Number>5185550120</Number></PrimaryTelephone><ElectronicMail>js@example.org</ElectronicMail></CommunicationNumbers>"
                + "</ProviderLocation></GetProviderLocationResponseItem><GetProviderLocationResponseItem><DirectoryInformation><AccountID>1002</AccountID></DirectoryInformation>"
                + "<ProviderLocation><Identification><NPI>1922334455</NPI></Identification></ProviderLocation></GetProviderLocationResponseItem></GetProviderLocationResponse></Body></DirectoryMessage>", ref msgType, ref header, ref provider);

            // The type is the body element's name, upper-cased, as for SCRIPT messages.
            Assert.Equal("GETPROVIDERLOCATIONRESPONSE", msgType);
            DataRow p = provider.Rows[0];
            Assert.Equal(new object[] { "1001", "New|Refill", "Smith", "John", "9 Oak Ave", "Albany", PrescriberSPI + "|1234567893", "SPI|NPI", "5185550120|js@example.org", "PrimaryTelephone|ElectronicMail" },
                new[] { "AccountID", "ServiceLevel", "LastName", "FirstName", "Address1", "City", "IdentNumber", "IdentQualifier", "ComNumber", "ComQualifier" }.Select(c => p[c]));
            Assert.Equal("1002", provider.Rows[1]["AccountID"]);

            provider = new DataTable();
            // A new table is passed so the organization lands in row 0; the organization row also
            // carries PortalID and the NCPDP id as IdentNumber.
            read.GetOrganizationResponseXML("<DirectoryMessage><Header><MessageID>R2</MessageID></Header><Body><GetOrganizationResponse><GetOrganizationResponseItem>"
                + DirectoryInformation + "<Organization><Identification><NCPDPID>" + Pharmacy + "</NCPDPID></Identification><OrganizationName>Main Street Pharmacy</OrganizationName>"
                + "<Address><City>Albany</City></Address></Organization></GetOrganizationResponseItem></GetOrganizationResponse></Body></DirectoryMessage>", ref msgType, ref header, ref provider);

            Assert.Equal("GETORGANIZATIONRESPONSE", msgType);
            Assert.Equal(new object[] { "1001", "P1", "Main Street Pharmacy", "Albany", Pharmacy },
                new[] { "AccountID", "PortalID", "OrganizationName", "City", "IdentNumber" }.Select(c => provider.Rows[0][c]));

            string url = "";
            // The URL comes back unescaped: &amp; in the XML becomes & in the string.
            read.DirectoryDownloadResponse("<DirectoryMessage><Header><MessageID>R3</MessageID></Header><Body><DirectoryDownloadResponse>"
                + "<URL>https://directory.example.org/dl/61?a=1&amp;b=2</URL></DirectoryDownloadResponse></Body></DirectoryMessage>", ref url);
            Assert.Equal("https://directory.example.org/dl/61?a=1&b=2", url);
        }

        [Fact]
        public void BenefitRequestCarriesPlanDrugPatientAndPharmacy()
        {
            RealTimeBenifitProgram rtbp = new RealTimeBenifitProgram(cs);
            // Quantity 60 and days 30 come from the arguments and the receiver from PBM01. The
            // payer BIN comes from the seeded insurance row through the patient's plan.
            string xml = rtbp.CreateSendRTBPxmlMessage("", "1", "1", "1", "RTBP1", Pharmacy, "PBM01", "60", "30", "1");

            XElement m = XDocument.Parse(xml).Root;
            // Unlike the SCRIPT messages, the root is in the messaging namespace, and the test
            // compares the full name including that namespace.
            Assert.Equal("{http://www.surescripts.com/messaging}Message", m.Name.ToString());
            Assert.Equal("PBM01", Value(m, "Header/To"));
            XElement body = At(m, "Body/BenefitRequest");
            Assert.Equal("610415", Value(body, "BenefitsCoordination/PayerIdentification/BINLocationNumber"));
            XElement med = At(body, "MedicationRequestedInformation/MedicationRequested");
            Assert.Equal("00093111101", Value(med, "DrugCoded/ProductCode/Code"));
            Assert.Equal("60", Value(med, "Quantity/Value"));
            Assert.Equal("30", Value(med, "DaysSupply"));
            Assert.Equal("Doe", Value(body, "Patient/Name/LastName"));
            Assert.Equal("F", Value(body, "Patient/Gender"));
            Assert.Equal("NY", Value(body, "Patient/Address/StateProvince"));
            Assert.Equal(Pharmacy, Value(body, "Pharmacy/Identification/NCPDPID"));
            // The second argument is the patient id: left empty, it gives the string Invalid
            // Patient. instead of XML.
            Assert.Equal("Invalid Patient.", rtbp.CreateSendRTBPxmlMessage("", "", "1", "1", "RTBP2", Pharmacy, "PBM01", "60", "30", "1"));
        }

        [Fact]
        public void BenefitErrorReplyIsSummarised()
        {
            bool isError = false;
            // For an Error body the method returns an HTML summary and sets the flag. The
            // description stays entity-escaped in the HTML and is followed by a '|'.
            string html = new RealTimeBenifitProgram(cs).ReadVerifyErrorStatusMessage("<rfs-pmbc:Message xmlns:rfs-pmbc=\"http://www.surescripts.com/messaging\" xmlns:transport=\"http://www.ncpdp.org/schema/transport\">"
                + "<rfs-pmbc:Header><transport:MessageID>B1</transport:MessageID></rfs-pmbc:Header><rfs-pmbc:Body><rfs-pmbc:Error><transport:Code>601</transport:Code>"
                + "<transport:DescriptionCode>1000</transport:DescriptionCode><transport:Description>Plan &lt;unknown&gt;</transport:Description></rfs-pmbc:Error></rfs-pmbc:Body></rfs-pmbc:Message>", ref isError);

            Assert.True(isError);
            Assert.EndsWith("ERROR</h2><div style=\"color:Black; \"> <p><b>Code : </b>601</p><p><b>Description Code : </b>1000</p><p><b>Description : </b>Plan &lt;unknown&gt;|</p></div>", html);
            // Any other body comes back unchanged, and the flag is reset to false, even though the
            // first call left it true.
            string other = "<rfs-pmbc:Message xmlns:rfs-pmbc=\"http://www.surescripts.com/messaging\"><rfs-pmbc:Header/><rfs-pmbc:Body><rfs-pmbc:BenefitResponse/></rfs-pmbc:Body></rfs-pmbc:Message>";
            Assert.Equal(other, new RealTimeBenifitProgram(cs).ReadVerifyErrorStatusMessage(other, ref isError));
            Assert.False(isError);
        }
    }
}
