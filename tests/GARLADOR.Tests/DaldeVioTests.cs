// Tests of 004 DaldeVio: the Rx transfer-out and its SCRIPT message, the reply messages, the envelope, the clinical segments,
// and the SCRIPT XML RefillRequest and RxChangeRequest with their header.
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using GARLADOR.DaldeVio;
using Xunit;

namespace GARLADOR.Tests
{
    /// <summary>
    /// Each test seeds one patient with two prescriptions through the constructor, runs the
    /// production Process methods inside a separate AppDomain, and checks the text, XML or rows
    /// they produce against expected values built from that seed.
    /// </summary>
    public class DaldeVioTests
    {
        /// <summary>
        /// xUnit creates a new instance of this class for each test, so every test gets its own
        /// database object and the seeding below runs again before it.
        /// </summary>
        private readonly TestDatabase db = new TestDatabase();

        public DaldeVioTests()
        {
            // State 5 is the code the expected segments print as NY, 104 is the DAW code, 103 the
            // insurance relation and 301 the billing mode; the transmit codes are what the
            // expected messages print for them.
            db.Execute("insert into rx_master (RecordID, Code, TransmitCode) values (5, 'NY', 'NY'), (103, 'Cardholder', '1'), (104, 'No product selection', '0'), (301, 'CC', '')");
            // The store's own pharmacy, whose NCPDP 1234567 is the sending party in every message;
            // its row takes RecordID 1.
            db.Execute("insert into rx_pharmacy (Name, DEA, Address, City, State, Zip, NCPDP, NPI, Phone, Fax, State_License_DPS) values (@p0, @p1, @p2, @p3, 5, @p4, @p5, @p6, @p7, @p8, @p9)",
                "Main Street Pharmacy", "AB1234563", "1 Main St", "Albany", "12207", "1234567", "1112223330", "518-555-0100", "518-555-0109", "PH12345");
            db.Execute("insert into rx_user (FirstName, LastName) values ('Pat', 'Lee')");
            db.Execute("insert into RX_Miscellaneous (AutoRefillUserID) values (1)");
            // The only transfer-to pharmacy the seed knows; the tests expect ToPharmacyID 1 when
            // sending to 7654321 and a refusal for any other NCPDP.
            db.Execute("insert into TransferPharmacy (NCPDP) values ('7654321')");
            db.Execute("insert into rx_prescriber (LName, FName, NPI, DEA_Number, Address, AddressLine2, City, State, Zip, Office_Phone, Clinic_Name) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, 5, @p7, @p8, @p9)",
                "Brown", "Ann", "1555666777", "BB1234563", "9 Oak Ave", "Suite 2", "Albany", "12210", "518-555-0120", "Oak Clinic");
            db.Execute("insert into rx_nursinghome (Nursing_HomeName, Address1, Address2, City, State, Zip, Phone) values (@p0, @p1, @p2, 'Albany', 5, '12207', '518-555-0150')",
                "Sunny Acres", "1 Lake Rd", "Wing B");
            // Gender 878 is expected to come out as M; NursingID 1 ties the patient to the nursing
            // home row above, which the transfer message prints as its SK party.
            db.Execute("insert into rx_patient (LName, FName, DOB, Gender, Address, City, State, Zip, Phone, NursingID, SocialSecNo) values (@p0, @p1, @p2, 878, @p3, @p4, 5, @p5, @p6, 1, @p7)",
                "Roe", "Richard", "1961-07-04 00:00:00", "5 Pine Rd", "Troy", "12180", "518-555-0130", "123456789");
            db.Execute("insert into rx_drug (Drug_Name, NDC_ProductID, DrugStrength, DrugDosageForm, Compound_Drug, SupplyItem) values (@p0, @p1, @p2, @p3, 0, 0)",
                "Metformin 500 MG Tablet", "00093-1048-01", "500 MG", "TABLET");
            db.Execute("insert into SS_DosageFormCode (DosageCode, Definition) values ('C42998', 'TABLET')");
            db.Execute("insert into SS_UnitsOfMeasure (TransactionCode, Definition) values ('C48542', 'TABLET')");
            // Allergy type 1 is expected to name its class through this table (1:12:Sulfonamides
            // in PTT), while type 3 carries its own text instead.
            db.Execute("insert into Lexi_ALLERGY_CLASS (allergy_class_id, Search_name) values (12, 'Sulfonamides')");
            db.Execute("insert into Rx_PatientAlergyMaster (PatientID, AlergyType, AlergyID, AlergyText) values (1, 1, 12, null), (1, 3, 7, 'Penicillin')");
            db.Execute("insert into rx_billing (PatientID, PName, CreditCard, CvvNo, Exp_Date, BillingMode, Address, City, State, Zip, Phone, EmailID, Status, Description, IsPrimary) values (1, @p0, @p1, '123', '2027-12-31 00:00:00', 301, @p2, 'Troy', 5, '12180', '518-555-0130', @p3, 1, 'Visa', 1)",
                "Richard Roe", "4111111111111111", "5 Pine Rd", "rr@example.com");
            db.Execute("insert into rx_insurance (PlanName, plancode, Plan_bin, Processor_Control) values ('Medicaid', 'MCD', '610415', 'PCN1')");
            // Plan 1 of patient 1 is the InsurancePlanId every Rx row below points at, and it
            // becomes the INS segment.
            db.Execute("insert into rx_insuranceplan (Plan_ID, Patientid, CardID, PersonCode, Relation, GroupNo, Primaryplan, Cardholder_Name, Status) values (1, 1, 'C123', '01', 103, 'G1', '1', 'Richard Roe', 1)");
            // Rx 1 and 2 (100101, 100102): 60 a fill, 3 refills, the first fill done.
            for (int rx = 1; rx <= 2; rx++)
                db.Execute("insert into rx_process (ParentRxID, RxPrintID, PatientID, DrugID, PrescriberID, InsurancePlanId, OrderedQty, QtyFilled, Refills, Days, DAW, Siginfo, Written_Date, Fill_Date, RxStatus) "
                    + "values (@p0, @p1, 1, 1, 1, 1, 60, 60, 3, 30, 104, 'Take 1 tablet twice daily', '2024-03-01 00:00:00', '2024-03-02 00:00:00', 1)", rx, "10010" + rx);
            // Only Rx listed in the profile are transferred; a test removes a row here to make the
            // transfer pass over that Rx.
            db.Execute("insert into rx_patientprofile (RxID, ParentRxProfileID) values (1, 1), (2, 2)");
        }

        /// <summary>
        /// Runs a static method in an AppDomain whose configuration is DaldeVio.config (004's separators, which
        /// mean other things than 006's in the tests' App.config) and returns what it returns.
        /// </summary>
        private static string[] InDaldeVioDomain(Func<string[], string[]> job, params string[] args)
        {
            // The new domain reuses this domain's base directory, so DaldeVio.config must sit
            // beside the test assembly.
            AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
            setup.ConfigurationFile = Path.Combine(setup.ApplicationBase, "DaldeVio.config");
            // A separate domain is needed because configuration is read per domain; creating one
            // with its own ConfigurationFile is the way to give the code under test other settings
            // than the tests' App.config.
            AppDomain domain = AppDomain.CreateDomain("DaldeVio", null, setup);
            try
            {
                // Values cross the domain boundary by serialization, which is why the job has to
                // be a static method: an instance method's delegate would drag the
                // non-serializable test object with it.
                domain.SetData("job", job);
                domain.SetData("args", args);
                // RunJob runs inside the new domain and leaves its answer under "result", which is
                // read back here once the call returns.
                domain.DoCallBack(RunJob);
                return (string[])domain.GetData("result");
            }
            finally
            {
                // Unloading in finally drops the domain and its configuration even when the job
                // throws, so no later test inherits it.
                AppDomain.Unload(domain);
            }
        }

        private static void RunJob()
        {
            AppDomain domain = AppDomain.CurrentDomain;
            // The job is run with the domain's own configuration, and its string array is stored
            // for InDaldeVioDomain to fetch.
            domain.SetData("result", ((Func<string[], string[]>)domain.GetData("job"))((string[])domain.GetData("args")));
        }

        /// <summary>
        /// The segment text with the separators' tags and control characters shown as SCRIPT's printable ones.
        /// </summary>
        private static string Readable(string edifact)
        {
            // Both forms are mapped because some methods return the bracketed tags and others the
            // raw control characters; for example "STS<1d>010<1e>" and "STS\x1d010\x1e" both read
            // as "STS+010'".
            return edifact.Replace("<1c>", ":").Replace("<1d>", "+").Replace("<1e>", "'").Replace("<1f>", "*")
                .Replace('\x1c', ':').Replace('\x1d', '+').Replace('\x1e', '\'').Replace('\x1f', '*');
        }

        /// <summary>
        /// The Base64 EDIFACT text of an envelope, decoded.
        /// </summary>
        private static string Decoded(string xml)
        {
            // The group takes everything between the tags, which is enough because Base64 text
            // holds no '<'.
            Match m = Regex.Match(xml, "<EDIFACTMessage>([^<]*)</EDIFACTMessage>");
            // The whole XML is the failure message, so a test that finds no EDIFACT body shows
            // what came back.
            Assert.True(m.Success, xml);
            // Decoding reverses the envelope: Base64 to UTF-8 bytes to segment text, then its
            // separators made readable.
            return Readable(Encoding.UTF8.GetString(Convert.FromBase64String(m.Groups[1].Value)));
        }

        private DataTable Query(string sql)
        {
            // Reads through the production data class on the test's connection, in the test's own
            // domain.
            return new ClsGeneral(db.ConnectionString).ReturnDataTable(sql);
        }

        /// <summary>
        /// The transfer message of Rx 100101 (Rx 1) of a patient in a nursing home, its date and time and message id left as patterns.
        /// </summary>
        private static string TransferMessage(string msgID, string qty, string refills, string note)
        {
            // Escaping comes first so the literal '+', '*', '.' and '?' match themselves; DATE,
            // TIME and MSGID contain no characters that escaping changes, so they can still be
            // swapped for digit patterns afterwards. A real message id such as 555 has no
            // placeholder and stays literal.
            return Regex.Escape("UNA:+.?*'UIB+UNOA:0++" + msgID + "+++1234567:P+7654321:P+DATE:TIME++1'"
                + "UIH+SCRIPT:010:006:TransferRX+100101+++DATE:TIME'"
                + "PVD+PC+1555666777:HPI*BB1234563:DH+++Brown:Ann++Oak Clinic+9 Oak Ave:Albany:NY:12210:AD2:Suite 2+5185550120:TE'"
                + "PVD+P2+1112223330:HPI*1234567:D3*AB1234563:DH*PH12345:0B+++Lee:Pat++Main Street Pharmacy+1 MAIN ST:Albany:NY:12207+5185550100:TE*5185550109:FX'"
                + "PTT+1+19610704+Roe:Richard+M+123456789:SY+5 Pine Rd:Troy:NY:12180+5185550130:TE+LTC+1:12:Sulfonamides*3:7:Penicillin'"
                + "BIL+1+RICHARD ROE+4111111111111111+123+12/31/2027+CC+301+5 PINE RD:TROY:NY:12180+518-555-0130:TE*RR@EXAMPLE.COM:EM++1+Visa+1'"
                + "INS+1+MEDICAID+MCD+610415+PCN1+C123+01+103+G1+1+RICHARD ROE++1'"
                + "PVD+SK++++Sunny Acres+++1 Lake Rd Wing B:Albany:NY:12207+5185550150:TE'"
                + "DRU+P:Metformin 500 MG Tablet:00093104801:ND:::::::::AA:C42998:AB:500 MG+:" + qty + ":38:AC:C48542+:Take 1 tablet twice daily"
                + "+85:20240301:102*ZDS:30:804*LD:20240302:102+0+P:" + refills + "+++" + note + "'"
                + "UIT+100101+7'UIZ++1'").Replace("DATE", @"\d{8}").Replace("TIME", @"\d{6}").Replace("MSGID", @"-?\d+");
        }

        private static string[] TransferRx(string[] args)
        {
            // args are the connection string, the receiving pharmacy's NCPDP and a comma-separated
            // list of Rx record ids; the user name is fixed, and the tests expect it in the note
            // and the remark.
            return new[] { new Process(args[0]).TransferDaldeVioRx(args[1], "Pat", args[2]) };
        }

        [Fact]
        public void TransferOutRecordsTheTransferStoresTheMessageAndReturnsIt()
        {
            // One Rx sent to the known pharmacy, so the call is expected to return the envelope it
            // stored.
            string xml = InDaldeVioDomain(TransferRx, db.ConnectionString, "7654321", "1")[0];

            string note = "Rx# 100101 Transfer From 1234567 to 7654321 and Transfered By - Pat.";
            // 60 a fill with 3 refills is 240; one fill of 60 leaves 180, which is 3 fills of 60:
            // the first fill plus 2.00 refills.
            Assert.Matches("^" + TransferMessage("MSGID", "60.00", "2.00", note) + "$", Decoded(xml));
            // The new row holds the 180 left of 60 x 4 and marks the chain transferred; nothing is left.
            DataTable rx = Query("select RecordID, ParentRxID, RxPrintID, QtyFilled, IsTransferOut, TransferPharmacyID, TransferRemark, TransferUserID, LastUpdateRxProcessID from rx_process order by RecordID");
            // The transfer adds one row; the two seeded rows stay.
            Assert.Equal(3, rx.Rows.Count);
            // Row 3 is a new child of chain 1 under the same print number, holding the 180 still
            // owed, flagged as transferred to pharmacy 1 by user 1 with the remark; its
            // last-update id is 0.
            Assert.Equal("3|1|100101|180.00|1|1|DaldeVio Transfer Out Rx To 7654321 By User - Pat|1|0", string.Join("|", rx.Rows[2].ItemArray));
            Assert.Equal("1", rx.Rows[0]["IsTransferOut"].ToString());
            // Rx 2 was not selected, so its flag stays unset.
            Assert.Equal("", rx.Rows[1]["IsTransferOut"].ToString());
            // With the transfer row counted, the stored procedure finds nothing left to refill on
            // chain 1.
            Assert.Equal(0m, Convert.ToDecimal(new ClsGeneral(db.ConnectionString).ReturnDataTable("RXP_RefillQtyAllowed", "@ParentRxID", "1").Rows[0]["TotalQTYRem"]));
            DataTable sent = Query("select RxID, TransferOutRecordID, ToPharmacyID, MsgType, IsSent, message from DaldeVio_TransferOutRxRequest");
            // The request row links Rx 1 to transfer row 3 and pharmacy 1, marked sent, and keeps
            // the same envelope the call returned, compared after trimming.
            Assert.Equal("1|3|1|TransferRX|True|" + xml.Trim(), string.Join("|", sent.Rows[0].ItemArray));
        }

        [Fact]
        public void TransferOfTwoRxPassesOverOneOutOfTheProfileAndTransfersTheOtherWithItsDoNotFillQuantity()
        {
            // With Rx 1 out of the profile it is expected to be skipped although selected.
            db.Execute("delete from rx_patientprofile where RxID = @p0", 1);
            // A status-6 row of 60 in chain 2, which becomes RecordID 3, so the transfer row that
            // follows is RecordID 4.
            db.Execute("insert into rx_process (ParentRxID, RxPrintID, QtyFilled, RxStatus) values (@p0, @p1, @p2, @p3)", 2, "100102", 60, 6);
            // A print number with a dash, to show the dash is dropped from the message reference.
            db.Execute("update rx_process set RxPrintID = @p0 where RecordID = 2", "100102-01");

            // The list has a space after its comma, so the ids are expected to be read with the
            // spaces ignored.
            string xml = InDaldeVioDomain(TransferRx, db.ConnectionString, "7654321", "1, 2")[0];

            // The message reference leaves out the "-", in UIH as in UIT.
            Assert.Matches(@"UIH\+SCRIPT:010:006:TransferRX\+10010201\+.*UIT\+10010201\+7'", Decoded(xml));
            // 240 less the fill and the do-not-fill fill (RecordID 3) is 120; the latter's 60 goes with it.
            Assert.Equal("2|180.00|3", string.Join("|", Query("select ParentRxID, QtyFilled, LastUpdateRxProcessID from rx_process where RecordID = 4").Rows[0].ItemArray));
            // The skipped Rx is left unflagged.
            Assert.Equal("", Query("select IsTransferOut from rx_process where RecordID = 1").Rows[0][0].ToString());
        }

        [Fact]
        public void TransferOfTwoRxSelectedOutOfOrderTransfersEachUnderItsOwnNumberAndKeepsTheSigsFractions()
        {
            // The slash in the sig is expected to reach the DRU segment unchanged.
            db.Execute("update rx_process set Siginfo = @p0 where RecordID = 2", "Take 1/2 tablet twice daily");

            // Rx 2 is listed before Rx 1; the returned envelope is the first one's.
            string xml = InDaldeVioDomain(TransferRx, db.ConnectionString, "7654321", "2, 1")[0];

            Assert.Matches(@"UIH\+SCRIPT:010:006:TransferRX\+100102\+.*:Take 1/2 tablet twice daily\+", Decoded(xml));
            // The transfer rows are made in the order of the list: RecordID 3 for chain 2, then 4
            // for chain 1, each under its own print number.
            Assert.Equal("3|2|100102,4|1|100101", string.Join(",", Array.ConvertAll(Query("select RecordID, ParentRxID, RxPrintID from rx_process where RecordID > 2 order by RecordID").Select(), r => string.Join("|", r.ItemArray))));
            // The request rows follow the same order.
            Assert.Equal("2,1", string.Join(",", Array.ConvertAll(Query("select RxID from DaldeVio_TransferOutRxRequest order by RecordID").Select(), r => r[0].ToString())));
        }

        [Fact]
        public void TransferIsRefusedForAnUnknownPharmacyAnRxInTQAndAnRxWithNothingLeft()
        {
            // An NCPDP that is not in TransferPharmacy is refused before anything else is checked.
            Assert.Equal("Invalid Transfer Out Pharmacy..!!", InDaldeVioDomain(TransferRx, db.ConnectionString, "1111111", "1")[0]);
            // Status 2 is what the expected refusal calls T-Q.
            db.Execute("update rx_process set RxStatus = @p0 where RecordID = 1", 2);
            Assert.Equal("Since Rx# 100101 is in T-Q.\r\nNo Transfer In allowd..!!", InDaldeVioDomain(TransferRx, db.ConnectionString, "7654321", "1")[0]);
            // A filled quantity of 240 uses all of 60 x 4, so nothing is left to transfer.
            db.Execute("update rx_process set RxStatus = @p0, QtyFilled = @p1 where RecordID = 1", 1, 240);
            Assert.Equal("No Refills left for this Rx# 100101", InDaldeVioDomain(TransferRx, db.ConnectionString, "7654321", "1")[0]);
            // None of the refusals leaves a request row.
            Assert.Equal(0, Query("select * from DaldeVio_TransferOutRxRequest").Rows.Count);
        }

        private static string[] TransferMessages(string[] args)
        {
            Process process = new Process(args[0]);
            return new[]
            {
                process.GenerateTransferRX("7654321", "1234567", "1", "555", "TransferRX", "C42998", "C48542", "0", "30.00", "1.00", "Transfer note", "1"),
                process.DaldeVioTransferRx("Pat", "1", "1", "100101", "1234567", "7654321", "TransferRX", "1", "9", "150")
            };
        }

        [Fact]
        public void TransferMessageOfOneRxHoldsItsPartiesDrugAndTheQuantityLeft()
        {
            string[] r = InDaldeVioDomain(TransferMessages, db.ConnectionString);

            Assert.Matches("^" + TransferMessage("555", "30.00", "1.00", "Transfer note") + "$", Readable(r[0]));
            // 150 left of 60 a fill: the first fill of 60 and 1.5 refills.
            Assert.Matches("^" + TransferMessage("MSGID", "60.00", "1.50", "Rx# 100101 Transfer From 1234567 to 7654321 and Transfered By - Pat.") + "$", Decoded(r[1]));
            // The call is expected to record its request against Rx 1, transfer row 9 and pharmacy
            // 1.
            Assert.Equal("1|9|1|TransferRX", string.Join("|", Query("select RxID, TransferOutRecordID, ToPharmacyID, MsgType from DaldeVio_TransferOutRxRequest").Rows[0].ItemArray));
        }

        private static string[] Replies(string[] args)
        {
            // Each reply gets the same parties and Rx reference, with its own message id, type,
            // relates-to id and order number, so the header pattern can be filled in per message.
            Process process = new Process(args[0]);
            return new[]
            {
                process.STATUSMsg("7654321", "1234567", "100101", "M1", "STATUS", "R1", "O1", "010", "", ""),
                process.ErrorMsg("7654321", "1234567", "100101", "M2", "REFRES", "R2", "O2", "D", "AA", "Patient unknown"),
                process.VerifyMsg("7654321", "1234567", "100101", "M3", "VERIFY", "R3", "O3", "010", "", ""),
                process.ErrorMsg("7654321", "1234567", "100101", "M4", "ERROR", "R4", "O4", "900", "008", "Patient not found")
            };
        }

        [Fact]
        public void ReplyMessagesAreTheHeaderAndTheirStatusOrResponse()
        {
            string[] r = InDaldeVioDomain(Replies, db.ConnectionString);

            // The relates-to id fills the UIB slot after the message id, and the order number the
            // UIH slot after the Rx reference; ID, REL, TYPE and ORDER are placeholders filled per
            // reply below.
            string header = Regex.Escape("UNA:+.?*'UIB+UNOA:0++ID:REL+++7654321:P+1234567:D+DATE:TIME'UIH+SCRIPT:010:006:TYPE+100101+ORDER++DATE:TIME'")
                .Replace("DATE", @"\d{8}").Replace("TIME", @"\d{6}");
            Assert.Matches("^" + header.Replace("ID", "M1").Replace("REL", "R1").Replace("TYPE", "STATUS").Replace("ORDER", "O1") + "STS\\+010'$", Readable(r[0]));
            Assert.Matches("^" + header.Replace("ID", "M2").Replace("REL", "R2").Replace("TYPE", "REFRES").Replace("ORDER", "O2") + Regex.Escape("RES+D+AA++Patient unknown'") + "$", Readable(r[1]));
            Assert.Matches("^" + header.Replace("ID", "M3").Replace("REL", "R3").Replace("TYPE", "VERIFY").Replace("ORDER", "O3") + "STS\\+010'$", Readable(r[2]));
            Assert.Matches("^" + header.Replace("ID", "M4").Replace("REL", "R4").Replace("TYPE", "ERROR").Replace("ORDER", "O4") + Regex.Escape("STS+900+008+Patient not found'") + "$", Readable(r[3]));
        }

        private static string[] ClinicalSegments(string[] args)
        {
            Process process = new Process(args[0]);
            return new[]
            {
                process.GenerateALGRequest("", ""), process.GenerateCOORequest("", ""), process.GenerateDIARequest("", ""),
                process.GenerateOBSRequest("", ""), process.GenerateSIGRequest("", ""), process.ALGDetail + process.SIGDetail
            };
        }

        [Fact]
        public void ClinicalSegmentBuildersGiveTheirBlankSegments()
        {
            string[] r = InDaldeVioDomain(ClinicalSegments, db.ConnectionString);

            Assert.Equal("ALG'|COO'|DIA'|OBS'|SIG'|ALG'SIG'", Readable(string.Join("|", r)));
        }

        private static string[] Envelope(string[] args)
        {
            // The segment text is passed with bracketed tags; the expected Base64 below is of the
            // control-character form, so the envelope converts the tags before encoding.
            return new[] { new Process(args[0]).XMLRequestString("7654321", "1234567", "M1", "R1", "UNA<1c><1d>.?<1f><1e>STS<1d>010<1e>", "O1") };
        }

        [Fact]
        public void EnvelopeWrapsTheSegmentTextWithItsSeparatorsAsControlCharacters()
        {
            string xml = InDaldeVioDomain(Envelope, db.ConnectionString)[0];

            // The layout is matched exactly, spacing and CRLF line ends included; only the sent
            // time is a pattern, with one fractional digit.
            string expected = Regex.Escape("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n"
                + "<Message   version= \"010\" release= \"006\" xmlns=\"http://www.surescripts.com/messaging\">\r\n"
                + "  <Header>\r\n    <To Qualifier=\"D\">7654321</To>\r\n    <From Qualifier=\"P\">1234567</From>\r\n"
                + "    <MessageID>M1</MessageID>\r\n    <RelatesToMessageID>R1</RelatesToMessageID>\r\n    <SentTime>SENT</SentTime>\r\n"
                + "    <SenderSoftware>\r\n      <SenderSoftwareDeveloper>Sample Rx Vendor</SenderSoftwareDeveloper>\r\n"
                + "      <SenderSoftwareProduct>AdvancedRx</SenderSoftwareProduct>\r\n      <SenderSoftwareVersionRelease>1.0.0</SenderSoftwareVersionRelease>\r\n"
                + "    </SenderSoftware>\r\n    <TestMessage>1</TestMessage>\r\n    <PrescriberOrderNumber>O1</PrescriberOrderNumber>\r\n  </Header>\r\n"
                + "  <Body>\r\n    <EDIFACTMessage>" + Convert.ToBase64String(Encoding.UTF8.GetBytes("UNA\u001c\u001d.?\u001f\u001eSTS\u001d010\u001e")) + "</EDIFACTMessage>\r\n"
                + "  </Body>\r\n</Message>").Replace("SENT", @"\d{4}-\d\d-\d\dT\d\d:\d\d:\d\d\.\dZ");
            Assert.Matches("^" + expected + "$", xml);
        }

        /// <summary>
        /// The rows' values that only the SCRIPT XML messages read: the prescriber's SPI, the pharmacist, the patient's
        /// social security number, room and bed, and Rx 1's search id.
        /// </summary>
        private void ScriptXmlData()
        {
            db.Execute("update rx_prescriber set Sure_Scripts_SPI = @p0", "1555666777001");
            // The contact name is expected back as the pharmacist's first name before the comma
            // and last name after it.
            db.Execute("update rx_pharmacy set ContactName = @p0", "Pat,Lee");
            db.Execute("update rx_patient set socialsecurityno = @p0, RoomNo = @p1, BedNo = @p2", "123456789", "12", "A");
            // The change request can find Rx 1 by this search id, in this form or with a dash
            // before the last two digits.
            db.Execute("update rx_process set rxsearchid = @p0 where RecordID = 1", "10010100");
        }

        private static string[] ScriptXml(string[] args)
        {
            Process process = new Process(args[0]);
            // args are the connection string, REFREQ or any other type for the change request, the
            // Rx id, and "1" to ask for all the optional groups.
            bool isMax = args[3] == "1";
            return new[] { args[1] == "REFREQ" ? process.GenerateXmlREFREQ(args[0], args[2], isMax) : process.GenerateXmlRXCHG(args[0], args[2], isMax) };
        }

        private static readonly XNamespace ns = "http://www.surescripts.com/messaging";

        /// <summary>
        /// The message parsed, with its root's version and release checked.
        /// </summary>
        private XElement Message(string type, string rxID, bool isMax)
        {
            // Message parsing throws on an empty answer, so tests of an unknown Rx call
            // InDaldeVioDomain directly instead.
            XElement message = XDocument.Parse(InDaldeVioDomain(ScriptXml, db.ConnectionString, type, rxID, isMax ? "1" : "0")[0]).Root;
            Assert.Equal("010|006", message.Attribute("version").Value + "|" + message.Attribute("release").Value);
            return message;
        }

        /// <summary>
        /// The values of the elements at the paths under e, joined by '|'; "-" for an element that is not there.
        /// </summary>
        private static string Values(XElement e, params string[] paths)
        {
            string[] values = new string[paths.Length];
            for (int i = 0; i < paths.Length; i++)
            {
                XElement at = e;
                foreach (string name in paths[i].Split('/'))
                    at = at == null ? null : at.Element(ns + name);
                // Value joins all descendant text, so a path should end at a leaf to compare one
                // field.
                values[i] = at == null ? "-" : at.Value;
            }
            return string.Join("|", values);
        }

        /// <summary>
        /// Each path list is split on spaces and lined up, position by position, with a '|'-joined
        /// expected string.
        /// </summary>
        private const string PharmacyPaths = "Identification/NCPDPID Identification/NPI StoreName Address/AddressLine1 Address/City Address/ZipCode CommunicationNumbers/Communication/Number";
        private const string PharmacyValues = "1234567|1112223330|Main Street Pharmacy|1 Main St|Albany|12207|5185550100";
        private const string PrescriberPaths = "Identification/NPI Identification/DEANumber Name/LastName Name/FirstName Address/AddressLine1 Address/ZipCode CommunicationNumbers/Communication/Number";
        private const string PatientPaths = "Name/LastName Name/FirstName Gender DateOfBirth/Date Address/AddressLine1 Address/City Address/ZipCode CommunicationNumbers/Communication/Number";
        private const string DrugPaths = "DrugDescription DrugCoded/ProductCode Quantity/Value Directions Refills/Qualifier Refills/Value";

        [Fact]
        public void RefillRequestOfAnRxHoldsItsPharmacyPrescriberPatientAndDrug()
        {
            ScriptXmlData();

            XElement message = Message("REFREQ", "1", false);

            // The message goes to the prescriber's SPI and comes from the pharmacy's NCPDP.
            Assert.Equal("1555666777001|1234567", Values(message, "Header/To", "Header/From"));
            XElement request = message.Element(ns + "Body").Element(ns + "RefillRequest");
            Assert.Equal(PharmacyValues, Values(request.Element(ns + "Pharmacy"), PharmacyPaths.Split(' ')));
            Assert.Equal("1555666777|BB1234563|Brown|Ann|9 Oak Ave|12210|5185550120", Values(request.Element(ns + "Prescriber"), PrescriberPaths.Split(' ')));
            Assert.Equal("Roe|Richard|M|1961-07-04|5 Pine Rd|Troy|12180|5185550130", Values(request.Element(ns + "Patient"), PatientPaths.Split(' ')));
            // The refill request writes the refill qualifier as PRN; the change request writes R.
            string drug = "Metformin 500 MG Tablet|00093-1048-01|60.00|Take 1 tablet twice daily|PRN|3";
            // The written date is a local time, with the server's offset.
            Assert.Matches("^" + Regex.Escape(drug + "|2024-03-01T00:00:00.000") + @"[+-]\d\d:\d\d\|2024-03-02$", Values(request.Element(ns + "MedicationPrescribed"), (DrugPaths + " WrittenDate/DateTime LastFillDate/Date").Split(' ')));
            Assert.Equal(drug + "|2024-03-02", Values(request.Element(ns + "MedicationDispensed"), (DrugPaths + " LastFillDate/Date").Split(' ')));
            // The optional groups are left out.
            Assert.Equal("-|-|-|-|-|-", Values(request, "Request", "Supervisor", "Facility", "Observation", "Pharmacy/Pharmacist", "Patient/Identification"));
        }

        [Fact]
        public void RefillRequestWithAllGroupsAddsThePharmacistSupervisorFacilityAndPatientsLocation()
        {
            ScriptXmlData();

            XElement message = Message("REFREQ", "1", true);

            // The test expects this mailbox id whenever all groups are asked for.
            Assert.Equal("1195", Values(message, "Header/Mailbox/MailboxID"));
            XElement request = message.Element(ns + "Body").Element(ns + "RefillRequest");
            Assert.Equal("Lee|Pat|Oak Clinic|Brown|Ann", Values(request, "Pharmacy/Pharmacist/LastName", "Pharmacy/Pharmacist/FirstName", "Prescriber/ClinicName", "Prescriber/PrescriberAgent/LastName", "Prescriber/PrescriberAgent/FirstName"));
            // Without a supervisor row of its own, the prescriber's data is expected to fill the
            // supervisor.
            Assert.Equal("1555666777|Brown|Ann|Oak Clinic|9 Oak Ave|12210|5185550120", Values(request.Element(ns + "Supervisor"),
                "Identification/NPI", "Name/LastName", "Name/FirstName", "ClinicName", "Address/AddressLine1", "Address/ZipCode", "CommunicationNumbers/Communication/Number"));
            Assert.Equal("Sunny Acres|1 Lake Rd|Wing B|Albany|12207|5185550150", Values(request.Element(ns + "Facility"),
                "FacilityName", "Address/AddressLine1", "Address/AddressLine2", "Address/City", "Address/ZipCode", "CommunicationNumbers/Communication/Number"));
            Assert.Equal("123456789|Roe|Richard|A|12", Values(request.Element(ns + "Patient"), "Identification/SocialSecurity", "Name/LastName", "Name/FirstName", "PatientLocation/Bed", "PatientLocation/Room"));
            Assert.Equal("Metformin 500 MG Tablet|00093-1048-01|60.00", Values(request.Element(ns + "MedicationDispensed"), "DrugDescription", "DrugCoded/ProductCode", "Quantity/Value"));
        }

        [Fact]
        public void RxChangeRequestOfAnRxFoundByItsSearchIdHoldsItsPharmacyPrescriberPatientAndDrug()
        {
            ScriptXmlData();

            XElement message = Message("RXCHG", "100101-00", false);

            Assert.Equal("1555666777001|1234567", Values(message, "Header/To", "Header/From"));
            XElement request = message.Element(ns + "Body").Element(ns + "RxChangeRequest");
            Assert.Equal(PharmacyValues, Values(request.Element(ns + "Pharmacy"), PharmacyPaths.Split(' ')));
            // Without the optional groups the change request leaves out the prescriber's first
            // name and the patient's address and phone.
            Assert.Equal("1555666777|BB1234563|Brown|-|9 Oak Ave|12210|5185550120", Values(request.Element(ns + "Prescriber"), PrescriberPaths.Split(' ')));
            Assert.Equal("Roe|Richard|M|1961-07-04|-|-|-|-", Values(request.Element(ns + "Patient"), PatientPaths.Split(' ')));
            Assert.Equal("Metformin 500 MG Tablet|00093-1048-01|60.00|Take 1 tablet twice daily|R|3", Values(request.Element(ns + "MedicationPrescribed"), DrugPaths.Split(' ')));
            // The requested medication and the benefits coordination come only with all groups.
            Assert.Equal("-|-|-|-", Values(request, "Supervisor", "Facility", "MedicationRequested", "BenefitsCoordination"));
        }

        [Fact]
        public void RxChangeRequestWithAllGroupsAddsThePatientsAddressFacilityAndTheRequestedMedication()
        {
            ScriptXmlData();

            XElement message = Message("RXCHG", "10010100", true);

            XElement request = message.Element(ns + "Body").Element(ns + "RxChangeRequest");
            Assert.Equal("1555666777|BB1234563|Brown|Ann|9 Oak Ave|12210|5185550120", Values(request.Element(ns + "Prescriber"), PrescriberPaths.Split(' ')));
            Assert.Equal("Roe|Richard|M|1961-07-04|5 Pine Rd|Troy|12180|5185550130", Values(request.Element(ns + "Patient"), PatientPaths.Split(' ')));
            Assert.Equal("123456789|A|12", Values(request.Element(ns + "Patient"), "Identification/SocialSecurity", "PatientLocation/Bed", "PatientLocation/Room"));
            Assert.Equal("Sunny Acres|1 Lake Rd|Wing B|5185550150", Values(request.Element(ns + "Facility"), "FacilityName", "Address/AddressLine1", "Address/AddressLine2", "CommunicationNumbers/Communication/Number"));
            Assert.Equal("Lee|Pat|1555666777", Values(request, "Pharmacy/Pharmacist/LastName", "Pharmacy/Pharmacist/FirstName", "Supervisor/Identification/NPI"));
            Assert.Equal("Metformin 500 MG Tablet|3", Values(request.Element(ns + "MedicationPrescribed"), "DrugDescription", "Refills/Value"));
            Assert.NotNull(request.Element(ns + "MedicationRequested"));
            Assert.NotNull(request.Element(ns + "BenefitsCoordination"));
        }

        [Fact]
        public void RefillRequestJoinsAnAddressOnOneLineCutAt35AndDefaultsTheGenderAndABlankBirthDate()
        {
            // The two address lines are expected to be joined with a space and cut at 35
            // characters: "Building 7, Suite 1200 1 Main Stree" is exactly 35 long.
            db.Execute("update rx_pharmacy set Address = @p0", "Building 7, Suite 1200\r\n1 Main Street  North");
            // Gender 879 is expected to come out as F and a null birth date as the 1900-01-01
            // default.
            db.Execute("update rx_patient set Gender = @p0, DOB = null", 879);

            XElement request = Message("REFREQ", "1", false).Element(ns + "Body").Element(ns + "RefillRequest");

            Assert.Equal("Building 7, Suite 1200 1 Main Stree", Values(request, "Pharmacy/Address/AddressLine1"));
            Assert.Equal("F|1900-01-01", Values(request, "Patient/Gender", "Patient/DateOfBirth/Date"));
        }

        private static string[] Header(string[] args)
        {
            ClsGeneral gen = new ClsGeneral(args[0]);
            DaldeVio.Classes.Message message = new DaldeVio.Classes.Message();
            // Header is built for Rx 1 from full pharmacy and prescriber tables, without the
            // optional parts, and its fields are read back as strings because the message object
            // stays inside the domain.
            new Process(args[0]).GenerateXMLHeader("1", message, gen.ReturnDataTable("select * from rx_pharmacy"), gen.ReturnDataTable("select * from rx_prescriber"), false);
            DaldeVio.Classes.Header h = message.Header;
            return new[] { message.xmlns, h.To, h.From, h.MessageID, h.SentTime, h.SenderSoftware.SenderSoftwareDeveloper + "|" + h.SenderSoftware.SenderSoftwareProduct + "|" + h.SenderSoftware.SenderSoftwareVersionRelease,
                (h.RelatesToMessageID == null && h.Mailbox == null && h.Security == null).ToString() };
        }

        [Fact]
        public void HeaderIsAddressedFromThePharmacyToThePrescribersSpiAndSentNow()
        {
            ScriptXmlData();

            string[] r = InDaldeVioDomain(Header, db.ConnectionString);

            Assert.Equal("http://www.surescripts.com/messaging|1555666777001|1234567", string.Join("|", r, 0, 3));
            // The message id is expected to be a whole number, possibly negative.
            Assert.Matches(@"^-?\d+$", r[3]);
            // The server's time in UTC.
            Assert.Matches(@"^\d{4}-\d\d-\d\dT\d\d:\d\d:\d\d\.\d{3}\+00:00$", r[4]);
            // The parse checks the value is a real instant near now, so a fixed or wrongly offset
            // time fails.
            Assert.InRange(DateTimeOffset.Parse(r[4]), DateTimeOffset.UtcNow.AddMinutes(-5), DateTimeOffset.UtcNow);
            Assert.Equal("Sample Rx Vendor's|AdvancedRx|1.0|True", r[5] + "|" + r[6]);
        }

        [Fact]
        public void ScriptXmlOfAnUnknownRxIsEmpty()
        {
            // Rx 99 does not exist, and both request types are expected to return an empty string
            // rather than throw.
            Assert.Equal("", InDaldeVioDomain(ScriptXml, db.ConnectionString, "REFREQ", "99", "0")[0]);
            Assert.Equal("", InDaldeVioDomain(ScriptXml, db.ConnectionString, "RXCHG", "99", "0")[0]);
        }
    }
}
