// Tests of 006 ZenreNor: the HL7 ADT and RDE messages and the segment builders behind them.
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using GARLADOR.ZenreNor;
using Xunit;

namespace GARLADOR.Tests
{
    /// <summary>
    /// Each test builds a new database holding one pharmacy, three eMAR receivers, three homes, two
    /// prescribers, three patients, one drug and four Rx rows with their timing, history and
    /// split-sig rows. It then checks whole messages or single segments.
    /// </summary>
    public class ZenreNorTests
    {
        private readonly TestDatabase db = new TestDatabase();
        private readonly Process process;
        /// <summary>
        /// Patient 1's expected PID. Names and address are upper-cased, state 5 becomes NY, the
        /// phone loses its dashes, and DOB 1950-03-05 becomes 19500305.
        /// </summary>
        private const string Pid = "PID|1||1||DOE^JANE^M||19500305|F|||12 ELM ST^APT 4^ALBANY^NY^12207||5185550101|||M|||123456789|";
        /// <summary>
        /// Patient 1's expected PV1. The location is wing, floor, room, bed and home name. The
        /// attending and alternate prescribers appear as NPI^LName^FName^MName, followed by diet
        /// and admission date 20240115.
        /// </summary>
        private const string Pv1 = "PV1||I|B^2^210^A^Oak Home||||1234567893^SMITH^JOHN^A|1987654321^LEE^ANN^||||||||||||||||||||||||||||||Low salt||||||20240115|||||";


        public ZenreNorTests()
        {
            // RecordID 5 is the state. RecordID 1201 is the drug's unit of measure, and its
            // SortColumn1 TAB is the unit code in RXE, RXD and RXO.
            db.Execute("insert into rx_master (RecordID, Code, TransmitCode, SortColumn1) values (5, 'NY', 'NY', null), (1201, 'TABLET', null, 'TAB')");
            // The pharmacy NCPDP 3312345 becomes the MSH sending facility. Its NPI goes into RXD
            // and its digits-only phone into ORC.
            db.Execute("insert into rx_pharmacy (Name, DEA, State, NCPDP, NPI, Phone) values (@p0, @p1, @p2, @p3, @p4, @p5)",
                "Main Street Pharmacy", "AB1234563", 5, "3312345", "1112223330", "518-555-0100");
            // Receivers 1 to 3 in insertion order. Each TransmitName becomes the MSH receiving
            // application.
            db.Execute("insert into rx_Emar (TransmitName) values ('QUICKMAR'), ('MEDIMAR'), ('Yardi')");
            // A home's refemarID becomes the MSH receiving facility and its emarid picks the
            // receiver. The third home has neither, which MessagesFailWithoutEmarPatientOrRx
            // relies on.
            db.Execute("insert into rx_nursinghome (Nursing_HomeName, refemarID, emarid) values ('Sunny Acres', 'SA01', 1), ('Oak Home', 'OAK7', 2), ('No Emar Home', '', null)");
            db.Execute("insert into rx_prescriber (PrescriberName, LName, FName, MName, NPI, DEA_Number) values ('SMITH, JOHN', 'SMITH', 'JOHN', 'A', '1234567893', 'BS1234563'), ('LEE, ANN', 'LEE', 'ANN', '', '1987654321', null)");
            db.Execute("insert into rx_patient (LName, FName, MName, DOB, Gender, Address, AddressLine2, City, State, Zip, Phone, MaritalStatus, SocialSecNo, DiagnosisCode1, NursingID, NHWing, FloorNo, RoomNo, BedNo, AdmissionDate, Diet, AttendingPhysician, AlternatePhysician) " +
                "values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18, @p19, @p20, @p21, @p22)",
                "Doe", "Jane", "M", "1950-03-05 00:00:00", 879, "12 Elm St", "Apt 4", "Albany", 5, "12207", "518-555-0101", 881, "123456789", "Hypertension", 2, "B", "2", "210", "A", "2024-01-15 00:00:00", "Low salt", 1, 2);
            // Patient 2's home is gone, so the eMAR comes from the history; patient 3's home has none.
            db.Execute("insert into rx_patient (LName, FName, NursingID, AdmissionDate) values ('Roe', 'Rick', 9, '2024-02-01 00:00:00'), ('Poe', 'Pam', 3, null)");
            // Patient 2's home 9 does not exist, so this row supplies home 1 and receiver 1,
            // giving the "QUICKMAR|SA01" receiver of that test.
            db.Execute("insert into RX_Patient_History (RecordID, NursingID, emarid) values (2, 1, 1)");
            db.Execute("insert into rx_drug (Drug_Name, BrandDrugName, NDC_ProductID, DrugStrength, DrugDosageForm, Unit_Of_Measure, Manufacturer, Pkg_Size) values ('Lisinopril 10 MG Tablet', 'Zestril', '00093-1111-01', '10', 'TABLET', 1201, 'Teva', '100')");
            db.Execute("insert into Lexi_ALLERGY_CLASS (allergy_class_id, Search_name) values (7, 'Sulfonamides')");
            // The first allergy, type 2 with ID 1, resolves to drug 1's name. The second, type 1
            // with ID 7, resolves to the allergy class. AL1 shows both in lower case.
            db.Execute("insert into Rx_PatientAlergyMaster (PatientID, AlergyType, AlergyID, AlergyText) values (1, 2, 1, null), (1, 1, 7, null)");
            // Rx 1 to 4, one per receiver (rx_Emar 1 QUICKMAR, 2 MEDIMAR, 3 Yardi; Rx 4 QUICKMAR with a split sig).
            foreach (object[] rx in new[] { new object[] { "1001", 1, 1, 0, "1,1" }, new object[] { "1002", 2, 2, 206, "1,2" }, new object[] { "1003", 1, 3, 0, "1,1" }, new object[] { "1004", 1, 1, 0, "1,1" } })
                db.Execute("insert into rx_process (RxGroupID, PatientID, DrugID, PrescriberID, emarid, Fill_Date, DiscontinueDate, QtyFilled, Refills, Days, DAW, Siginfo, IsPRN, IsOtherTime, Timings, MarTextTiming, DispillQty, Barcode, Lot) " +
                    "values (@p0, 1, 1, @p1, @p2, '2024-03-01 09:30:00', '2024-06-01 00:00:00', 60, 2, 30, @p3, 'Take 1 tablet twice daily', 0, 0, '08:00 AM,08:00 PM', 0, @p4, '00093-1111', 'L123')", rx);
            // With zeros (Rx 1 and 3), each dose is daily, "D^1". Rx 2's values produce the
            // "W^MON,WED" of its first dose and the "D^3" of its second in the expected ORC.
            db.Execute("insert into Rx_DispillTiming (RxID, IntakeDay1, IntakeDay2, IntakexxDay2, days1) values (1, 0, 0, null, null), (2, 8, 2, 3, '1,3'), (3, 0, 0, null, null)");
            // Two history rows for Rx 1. The history order sends the 2024-02-15 row: its fill
            // date, sig "NEWEST SIG", quantity 45, refills 1 and barcode 222.
            db.Execute("insert into rx_history (RecordID, RxGroupID, PatientID, DrugID, PrescriberID, emarid, Fill_Date, DiscontinueDate, QtyFilled, Refills, Days, Siginfo, IsPRN, IsOtherTime, Timings, DispillQty, Barcode) values " +
                "(1, '1001', 1, 1, 1, 1, '2024-02-01 09:30:00', '2024-06-01 00:00:00', 30, 1, 30, 'OLD SIG', 0, 0, '08:00 AM', '1', '111'), (1, '1001', 1, 1, 1, 1, '2024-02-15 09:30:00', '2024-06-01 00:00:00', 45, 1, 30, 'NEWEST SIG', 0, 0, '08:00 AM', '1', '222')");
            // Rx 4's active split sig. QuickMarSplitSigSendsOneTimingSegmentPerSig expects each
            // sig in its own TQ1, with its own quantity, code, time and dates.
            db.Execute("insert into Rx_SplitSig (RxID, Active, Sig1, Sig1Time, Qty1, SigCode1, StartDate1, EndDate1, Sig2, Sig2Time, Qty2, SigCode2, StartDate2, EndDate2) values " +
                "(4, 1, 'Take 1 in the morning', '08:00 AM', '1', 'QD', '2024-03-01 00:00:00', '2024-03-15 00:00:00', 'Take 2 at bedtime', '09:00 PM', '2', 'QHS', '2024-03-16 00:00:00', '2024-04-01 00:00:00')");
            // Route PO maps to "Oral route", the description in the RXR sent to receiver 2.
            db.Execute("insert into hl7_master (TableNo, Code, Description, status) values ('0162', 'PO', 'Oral route', 1)");
            process = new Process(db.ConnectionString);
        }

        /// <summary>
        /// Asserts a whole message, given one segment a line; NOW stands for a timestamp taken from the clock.
        /// </summary>
        private static void AssertMessage(string actual, params string[] lines)
        {
            // Lines are joined with trailing newline, escaped, and then each NOW becomes fourteen
            // digits. \z anchors at the very end, so an extra or missing final newline fails.
            Assert.Matches("^" + Regex.Escape(string.Join(Environment.NewLine, lines) + Environment.NewLine).Replace("NOW", @"\d{14}") + @"\z", actual);
        }

        [Fact]
        public void AdmitMessageCarriesPatientVisitDiagnosisAndAllergies()
        {
            // Patient 1, patient class I, control ID CTRL1, and an empty fourth argument, so the
            // receiver comes from the patient's home.
            string actual = process.GenerateADT_A01("1", "I", "CTRL1", "");

            // Home 2 gives receiver 2 and facility OAK7. The DG1 and AL1 segments follow the
            // patient's diagnosis and two allergies.
            AssertMessage(actual,
                "MSH|^~\\&|advancedrx|3312345|MEDIMAR|OAK7|NOW||ADT^A01|CTRL1|T|2.5||||||ASCII|",
                Pid,
                Pv1,
                "DG1|1|||Hypertension|NOW|A||||||||",
                "AL1|1||^lisinopril 10 mg tablet|||",
                "AL1|2||^sulfonamides|||");
        }

        /// <summary>
        /// Each row names the event, the expected MSH receiver and facility, the message type and
        /// the segment order. Only A01_Added takes its receiver and facility from its own arguments
        /// ("OTHERMAR" and "KEY9") rather than the home.
        /// </summary>
        [Theory]
        [InlineData("A01_Added", "OTHERMAR|KEY9", "ADT^A01", "MSH PID PV1 DG1 AL1 AL1")]
        [InlineData("A02", "MEDIMAR|OAK7", "ADT^A02", "MSH PID PV1")]
        [InlineData("A03", "MEDIMAR|OAK7", "ADT^A03", "MSH PID PV1")]
        [InlineData("A08", "MEDIMAR|OAK7", "ADT^A08", "MSH PID PV1 DG1 AL1 AL1")]
        [InlineData("A11", "MEDIMAR|OAK7", "ADT^A11^ADT_A11", "MSH PID PV1 DG1")]
        [InlineData("A13", "MEDIMAR|OAK7", "ADT^A13^ADT_A13", "MSH EVN PID PV1 DG1")]
        [InlineData("A21", "MEDIMAR|OAK7", "ADT^A21^ADT_A21", "MSH PID PV1")]
        [InlineData("A22", "MEDIMAR|OAK7", "ADT^A22^ADT_A22", "MSH EVN PID PV1")]
        public void EachAdtEventSendsItsSegmentsClearedOfMarkers(string adtEvent, string receiver, string messageType, string segments)
        {
            string actual =
                adtEvent == "A01_Added" ? process.GenerateADT_A01_Added("1", "I", "C1", "KEY9", "OTHERMAR") :
                adtEvent == "A02" ? process.GenerateADT_A02("1", "I", "C1") :
                adtEvent == "A03" ? process.GenerateADT_A03("1", "I", "C1") :
                adtEvent == "A08" ? process.GenerateADT_A08("1", "I", "C1") :
                adtEvent == "A11" ? process.GenerateADT_A11("1", "I", "C1") :
                adtEvent == "A13" ? process.GenerateADT_A13("1", "I", "C1") :
                adtEvent == "A21" ? process.GenerateADT_A21("1", "I", "C1") :
                process.GenerateADT_A22("1", "I", "C1");

            // RemoveEmptyEntries drops the empty string after the final newline.
            string[] lines = actual.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            // For example, "MSH PID PV1" for A02. Each segment is identified by its first three
            // characters.
            Assert.Equal(segments, string.Join(" ", lines.Select(l => l.Substring(0, 3))));
            Assert.Matches(@"^MSH\|\^~\\&\|advancedrx\|3312345\|" + Regex.Escape(receiver) + @"\|\d{14}\|\|" + Regex.Escape(messageType) + @"\|C1\|T\|2\.5\|\|\|\|\|\|ASCII\|$", lines[0]);
            Assert.Contains(Pid, lines);
            Assert.Contains(Pv1, lines);
            // The segment builders emit <BLANK> and <CR> markers (see
            // SegmentBuildersOutsideTheMessagesKeepTheirMarkersAndPlaces). Every ADT message must
            // come out with them removed.
            Assert.DoesNotContain("<BLANK>", actual);
            Assert.DoesNotContain("<CR>", actual);
            // EVN, when present, is the second segment and carries the event code and a timestamp.
            if (segments.Contains("EVN"))
                Assert.Matches(@"^EVN\|" + adtEvent + @"\|\d{14}\|\|$", lines[1]);
        }

        [Fact]
        public void PatientWithoutHomeTakesEmarFromHistoryAndHasNoKnownAllergies()
        {
            // Patient 2 has no middle name, address, diagnosis or allergy rows. The gender goes
            // out as U, the empty location and prescriber fields keep their "^" separators, and
            // AL1 reads "No Known Allergies".
            AssertMessage(process.GenerateADT_A01("2", "I", "CTRL1", ""),
                "MSH|^~\\&|advancedrx|3312345|QUICKMAR|SA01|NOW||ADT^A01|CTRL1|T|2.5||||||ASCII|",
                "PID|2||2||ROE^RICK|||U|||^^^^|||||||||",
                "PV1||I|^^^^||||^^^|^^^||||||||||||||||||||||||||||||||||||20240201|||||",
                "DG1|1||||NOW|A||||||||",
                "AL1|1||^No Known Allergies|||");
        }

        [Fact]
        public void MessagesFailWithoutEmarPatientOrRx()
        {
            // Patient 3's home has no receiver, and patient 99 does not exist. A02 with patient
            // "0" fails with its own message, while RDE reuses the A01 patient message.
            Assert.Equal("Invalid Emar settings..!!", Assert.Throws<Exception>(() => process.GenerateADT_A01("3", "I", "C1", "")).Message);
            Assert.Equal("Invalid Patient for ADT A01 Message..!!", Assert.Throws<Exception>(() => process.GenerateADT_A01("99", "I", "C1", "KEY9")).Message);
            Assert.Equal("invalid patientid", Assert.Throws<Exception>(() => process.GenerateADT_A02("0", "I", "C1")).Message);
            Assert.Equal("Invalid Patient for ADT A01 Message..!!", Assert.Throws<Exception>(() => process.GenerateRDE("99", "M1", "RPH1", "I", "NW", "PO", "", "C1", "")).Message);
        }

        [Fact]
        public void QuickMarOrderHasTheBrandInItsSigAndEndsWithDiagnosisAndZqm()
        {
            // For receiver 1 the sig gains the upper-cased brand. DispillQty "1,1" and Timings
            // "08:00 AM,08:00 PM" become "1~0800~D^1#1~2000~D^1". The message ends with DG1 and a
            // ZQM holding the barcode 00093-1111 without its hyphen.
            AssertMessage(process.GenerateRDE("1", "M1", "RPH1", "I", "NW", "PO", "", "CTRL2", ""),
                "MSH|^~\\&|advancedrx|3312345|QUICKMAR|OAK7|NOW||RDE^O11|CTRL2|T|2.5||||||ASCII|",
                Pid,
                Pv1,
                "ORC|NW|1|1001|1001|||1~0800~D^1#1~2000~D^1||20240301093000|RPH1|RPH1|1234567893^SMITH^JOHN^A|NY|5185550100|NOW||Main Street Pharmacy|M1|RPH1",
                "RXE||00093111101^Lisinopril 10 MG Tablet|10|||TABLET|Take 1 tablet twice daily ( Brand - ZESTRIL )||G|60.00||2|BS1234563^SMITH^JOHN^A||1001|2|||||||||10|||||",
                "TQ1|1|1|QD|08:00 AM,08:00 PM|||20240301093000|20240601000000|||Take 1 tablet twice daily ( Brand - ZESTRIL )",
                "DG1|1|||Hypertension|NOW|A||||||||",
                "ZQM|1||000931111|N|N|");
        }

        [Fact]
        public void OtherReceiverOrderHasRouteNoteDispenseAndOneTimingPerDayGroup()
        {
            // For receiver 2 the type is "RDE" without "^O11" and RXE repeats the timing first.
            // RXR, NTE and RXD follow, then one TQ1 per "#"-separated timing group, numbered 1 and
            // 2.
            AssertMessage(process.GenerateRDE("2", "M1", "RPH1", "I", "NW", "PO", "", "CTRL3", ""),
                "MSH|^~\\&|advancedrx|3312345|MEDIMAR|OAK7|NOW||RDE|CTRL3|T|2.5||||||ASCII|",
                Pid,
                Pv1,
                "ORC|NW|2|1002|1002|||1~0800~W^MON,WED#2~2000~D^3||20240301093000|RPH1|RPH1|1987654321^LEE^ANN^|NY|5185550100|NOW||Main Street Pharmacy|M1|RPH1",
                "RXE|1~0800~W^MON,WED#2~2000~D^3|00093111101^Lisinopril 10 MG Tablet|10|||TABLET|Take 1 tablet twice daily||N|60.00||2|1987654321^LEE^ANN^||1002|2|||||||||10|||||",
                "RXR|PO|Oral route||",
                "NTE|1|P|",
                "RXD|1|000931111|20240301093000|60.00|TAB|TABLET|1002|2||1112223330^RPH1|N|60.00||N|Take 1 tablet twice daily|10|TAB|L123|20240301|Teva||100|TAB|",
                "TQ1|1|60.00|TABLET||1~0800~W^MON,WED|30|00093111101^Lisinopril 10 MG Tablet|20240301093000|20240601000000|T|T|||Take 1 tablet twice daily|C||1",
                "TQ1|2|60.00|TABLET||2~2000~D^3|30|00093111101^Lisinopril 10 MG Tablet|20240301093000|20240601000000|T|T|||Take 1 tablet twice daily|C||1");
        }

        [Fact]
        public void YardiOrderIsAnO11WithDispenseUnitsAndOneWrittenTimingSegment()
        {
            string[] lines = process.GenerateRDE("3", "M1", "RPH1", "I", "NW", "PO", "", "C1", "").Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            Assert.Contains("|Yardi|OAK7|", lines[0]);
            Assert.Contains("||RDE^O11|C1|", lines[0]);
            // Unlike receiver 1's RXE, this one carries the unit code TAB after the quantity.
            Assert.Equal("RXE|1~0800~D^1#1~2000~D^1|00093111101^Lisinopril 10 MG Tablet|10|||TABLET|Take 1 tablet twice daily||G|60.00|TAB|2|BS1234563^SMITH^JOHN^A||1003|2|||||||||10|||||", lines[4]);
            // One TQ1 joins both dose times as "0800,2000", with quantity and form as "1^TABLET".
            Assert.Equal("TQ1|1|1^TABLET||0800,2000|30|00093111101^Lisinopril 10 MG Tablet|20240301093000|20240601000000|R|T|Take 1 tablet twice daily|||C||1", lines.Last());
        }

        [Fact]
        public void QuickMarSplitSigSendsOneTimingSegmentPerSig()
        {
            string[] lines = process.GenerateRDE("4", "M1", "RPH1", "I", "NW", "PO", "", "C1", "").Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            // The two TQ1 segments take everything from the split-sig row, not from rx_process:
            // quantity, code, time, start and end date, and sig text.
            Assert.Equal(new[] {
                "TQ1|1|1|QD|08:00 AM|||20240301000000|20240315000000|||Take 1 in the morning",
                "TQ1|2|2|QHS|09:00 PM|||20240316000000|20240401000000|||Take 2 at bedtime" }, lines.Where(l => l.StartsWith("TQ1")));
        }

        [Fact]
        public void QuickMarPrnOrderWithTimingsSendsOnePrnTimingSegment()
        {
            // Only Rx 1 becomes PRN.
            db.Execute("update rx_process set IsPRN = 1 where RecordID = 1");
            string[] lines = process.GenerateRDE("1", "M1", "RPH1", "I", "NW", "PO", "", "C1", "").Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            // PRN replaces the dose times with "PRN" in a single TQ1, though Rx 1 still has two
            // timings.
            Assert.Equal(new[] { "TQ1|1|1||PRN|||20240301093000|20240601000000|||Take 1 tablet twice daily ( Brand - ZESTRIL )" }, lines.Where(l => l.StartsWith("TQ1")));
        }

        [Fact]
        public void HistoryOrderSendsTheNewestHistoryRowAsDiscontinued()
        {
            // Passing "rx_history" as the order control sends ORC|DC with the newest history row's
            // fill date, quantity 45, refills 1 and barcode 222. TQ1 keeps the Rx's own start
            // time, 20240301093000, and its end becomes NOW.
            AssertMessage(process.GenerateRDE("1", "M1", "RPH1", "I", "rx_history", "PO", "", "CTRL4", ""),
                "MSH|^~\\&|advancedrx|3312345|QUICKMAR|OAK7|NOW||RDE^O11|CTRL4|T|2.5||||||ASCII|",
                Pid,
                Pv1,
                "ORC|DC|1|1001|1001|||1~0800~D^1||20240215093000|RPH1|RPH1|1234567893^SMITH^JOHN^A|NY|5185550100|NOW||Main Street Pharmacy|M1|RPH1",
                "RXE||00093111101^Lisinopril 10 MG Tablet|10|||TABLET|NEWEST SIG ( Brand - ZESTRIL )||G|45.00||1|BS1234563^SMITH^JOHN^A||1001|1|||||||||10|||||",
                "TQ1|1|1|QD|08:00 AM|||20240301093000|NOW|||NEWEST SIG ( Brand - ZESTRIL )",
                "DG1|1|||Hypertension|NOW|A||||||||",
                "ZQM|1||222|N|N|");

            // Without a history row the Rx itself is sent as discontinued, to the receiver it names.
            string fallback = process.GenerateRDE("2", "M1", "RPH1", "I", "rx_history", "PO", "", "C1", "");
            Assert.Contains("|MEDIMAR|OAK7|", fallback);
            Assert.Contains(Environment.NewLine + "ORC|DC|2|1002|", fallback);
        }

        [Fact]
        public void SegmentBuildersOutsideTheMessagesKeepTheirMarkersAndPlaces()
        {
            // Insurance row 1's plan code, BIN and processor control fill IN1's second field.
            db.Execute("insert into rx_insurance (plancode, Plan_bin, Processor_Control) values ('PLAN1', '610014', 'PCN9')");
            // The ID "1" gives IN1 with 41 <BLANK> fields and a closing <CR>. "2", with no such
            // row, gives an empty string.
            Assert.Equal("IN1|1|1^PLAN1^610014^PCN9|610014" + string.Concat(Enumerable.Repeat("|<BLANK>", 41)) + "<CR>", process.GenerateIN1("1"));
            Assert.Equal("", process.GenerateIN1("2"));
            Assert.Equal("PD1" + string.Concat(Enumerable.Repeat("|<BLANK>", 12)) + "<CR>", process.GeneratePID1("1"));
            // OBX's fourth field is a public field, not a property.
            Assert.Equal("OBX" + string.Concat(Enumerable.Repeat("|<BLANK>", 12)) + "<CR>", process.GenerateOBX());
            Assert.Equal("", process.GenerateNK1());
            // An empty argument still gives route PO, text "Oral" and two blanks.
            Assert.Equal("RXR|PO|Oral|<BLANK>|<BLANK><CR>", process.GenerateRXR(""));

            DataTable rx = new DataTable();
            foreach (string c in new[] { "NDC_ProductID", "Drug_Name", "DrugStrength", "Unit_Of_Measure", "DrugDosageForm", "Siginfo", "daw", "qtyfilled", "refills" })
                rx.Columns.Add(c);
            // The row's unit 1201 resolves to TAB, the hyphens leave the NDC, and DAW 212 appears
            // as N. The sig fills two fields, each with a leading "^".
            rx.Rows.Add("00093-1111-01", "Lisinopril", "10", "1201", "TABLET", "Take 1", "212", "60", "2");
            DataTable pharmacy = new DataTable();
            pharmacy.Columns.Add("DEA");
            pharmacy.Rows.Add("AB1234563");
            // The pharmacy table supplies only the DEA, AB1234563.
            Assert.Equal("RXO|00093111101^Lisinopril|10|<BLANK>|TAB|TABLET|^Take 1|^Take 1|<BLANK>|N|TABLET|60|TAB|2|AB1234563|RPH1|N|<BLANK>|10|<BLANK>|<BLANK>|<BLANK>|<BLANK><CR>",
                process.GenerateRXO(rx, "RPH1", pharmacy));
        }

        [Fact]
        public void LookupsGiveTheCodeOrTheirDefault()
        {
            DataTable master = new DataTable();
            master.Columns.Add("recordid", typeof(long));
            master.Columns.Add("TransmitCode");
            master.Rows.Add(5L, " NY ");
            // The TransmitCode is trimmed. An absent ID ("6") or a non-numeric one ("x") gives an
            // empty string rather than throwing.
            Assert.Equal("NY", process.GetMasterCodeValue(master, "5"));
            Assert.Equal("", process.GetMasterCodeValue(master, "6"));
            Assert.Equal("", process.GetMasterCodeValue(master, "x"));
            // As asserted, 125 maps to GRAM and 1200 to CAPSULE, and an unlisted code such as 999
            // falls back to EACH.
            Assert.Equal("GRAM", process.GetUnitOfMeasureCode("125"));
            Assert.Equal("CAPSULE", process.GetUnitOfMeasureCode("1200"));
            Assert.Equal("EACH", process.GetUnitOfMeasureCode("999"));
            // The segment name resolves to an instance of the class of that name.
            Assert.IsType<MSH>(process.GetClassobjectByName("MSH"));
        }
    }
}
