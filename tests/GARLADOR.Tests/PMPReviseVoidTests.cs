// Tests of 001 PMP: the revise and void records of one Rx, live or deleted, and their zero reports, for each ASAP version through the dispatchers.
using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using GARLADOR.PMP;
using Xunit;

namespace GARLADOR.Tests
{
    /// <summary>
    /// Each test gets a new instance, so a new database file, seeded by the constructor with one
    /// row each of pharmacy, patient, prescriber, drug, plan, user and Rx, and a new temp directory
    /// into which the dispatcher writes the reports it sends. Dispose removes that directory.
    /// </summary>
    public class PMPReviseVoidTests : IDisposable
    {
        private readonly TestDatabase db = new TestDatabase();
        private readonly PMBProcess process;
        /// <summary>
        /// Ends with a directory separator because AssertSent finds a sent report by appending the
        /// prefix straight to this path.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "garlador-pmp-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        /// <summary>
        /// In the expected IS and PHA segments, fields are split by "|" and segments end in "~".
        /// The phone is stored as 518-555-0100 and shows here as 5185550100. The text ends on an
        /// open field, because the contact field that follows differs by version.
        /// </summary>
        private const string Pha = "IS|5185550100|Main Street Pharmacy~PHA|1234567893|3312345|AB1234563|Main Street Pharmacy|1 Main St||Albany|NY|12207|5185550100|";
        /// <summary>
        /// The patient is stored as O'Neil, and the expected segment has ONeil with no apostrophe.
        /// DOB 1980-04-02 becomes 19800402, and state 5 and gender 2 become NY and F through the
        /// rx_master rows.
        /// </summary>
        private const string Pat = "PAT||01|123456789||||ONeil|Mary||||2 Elm St||Albany|NY|12208|5185550111|19800402|F|01|01~";
        /// <summary>
        /// Shared tail of every expected DSP after its status code: Rx number, written date,
        /// refills, fill date, then the hyphenated NDC 00406-0512-01 with its hyphens gone,
        /// quantity 30.00 and days 10.
        /// </summary>
        private const string Dsp = "|RX1001|20240301|2|20240305|0|01|00406051201|30.00|10|01|01|";
        private const string Pre = "PRE|1922334455|BS1234563||MD555|Smith|John||5185550199~";
        /// <summary>
        /// Only versions 4.2a, 4.2b and 5.0 expect this AIR segment, as their InlineData rows show.
        /// </summary>
        private const string Air = "AIR||||01|123456789|01|ONeil|Mary|||01~";

        public PMPReviseVoidTests()
        {
            Directory.CreateDirectory(dir);
            // RecordID 5 is the state used by the pharmacy and patient rows, and RecordID 2 is the
            // patient's gender. Their TransmitCode values NY and F are what the reports carry.
            db.Execute("insert into rx_master (RecordID, Code, TransmitCode) values (5, 'New York', 'NY'), (1, 'Male', 'M'), (2, 'Female', 'F')");
            // ContactName and State_License_DPS feed the contact field. 4.1 and 4.2 send the name,
            // 4.1ca sends the licence, and later versions send both.
            db.Execute("insert into rx_pharmacy (Name, DEA, Address, City, State, Zip, Phone, NPI, NCPDP, ContactName, State_License_DPS) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)",
                "Main Street Pharmacy", "AB1234563", "1 Main St", "Albany", 5, "12207", "518-555-0100", "1234567893", "3312345", "Ann Lee", "PH12345");
            db.Execute("insert into rx_patient (LName, FName, Address, City, State, Zip, Phone, DOB, Gender, SocialSecurityNo, PatientIDQaulifier, LocationCode) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11)",
                "O'Neil", "Mary", "2 Elm St", "Albany", 5, "12208", "518-555-0111", "1980-04-02 00:00:00", 2, "123456789", 123, 73);
            db.Execute("insert into rx_prescriber (LName, FName, NPI, DEA_Number, State_License, Office_Phone) values (@p0, @p1, @p2, @p3, @p4, @p5)",
                "Smith", "John", "1922334455", "BS1234563", "MD555", "518-555-0199");
            // Control_Class "2" makes this a controlled drug. NonControlledRxGivesTheZeroReport
            // sets it to '0'.
            db.Execute("insert into rx_drug (NDC_ProductID, Control_Class, Unit_Of_Measure) values (@p0, @p1, @p2)", "00406-0512-01", "2", 124);
            db.Execute("insert into rx_insurance (PlanName) values (@p0)", "Medicaid");
            // Reached through the Rx's CreatedBy 1. Its licence RPH777 is the pharmacist field of
            // DSP while the Rx row exists.
            db.Execute("insert into rx_user (State_License) values (@p0)", "RPH777");
            // The Rx that every test refers to as 1. Its written and fill dates, refills, quantity
            // and days are the values traced in Dsp.
            db.Execute("insert into rx_process (RxPrintID, PatientID, DrugID, PrescriberID, Plan_ID, RxStatus, Written_Date, Fill_Date, RxRefillID, Refills, QtyFilled, Days, Rx_Origin, CreatedBy) values (@p0, 1, 1, 1, 1, 1, '2024-03-01 00:00:00', '2024-03-05 00:00:00', 0, 2, 30, 10, 177, 1)", "RX1001");
            db.Execute("insert into RX_PhrmRxProsessing (PMPFTPURL) values ('')");
            process = new PMBProcess(db.ConnectionString);
        }

        public void Dispose()
        {
            // Recursive, since send tests leave report files in the directory.
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// The request matches the expected text, with TCN the same control number in TH and TT, DATE
        /// and TIME today's; the dispatcher has written it to the file named by the prefix.
        /// </summary>
        private void AssertSent(string expected, string request, string prefix)
        {
            // Escaping first turns each "|" into "\|". The replacements then run in order.
            // "TT\|TCN" becomes a backreference before the bare "TCN" in TH becomes the named
            // group, so the TT control number must equal the one captured in TH. For example,
            // "TH|4.2|TCN|01||DATE|TIME" becomes
            // "TH\|4\.2\|(?<tcn>[^|]+)\|01\|\|\d{8}\|\d{4}(\d\d)?".
            Assert.Matches("^" + Regex.Escape(expected).Replace("DATE", @"\d{8}").Replace("TIME", @"\d{4}(\d\d)?")
                .Replace("TT\\|TCN", @"TT\|\k<tcn>").Replace("TCN", "(?<tcn>[^|]+)") + "$", request);
            // The prefix was passed by ref to the generator, so the file read here is the one
            // named by whatever the dispatcher left in it.
            Assert.Equal(request, File.ReadAllText(dir + prefix));
        }

        /// <summary>
        /// Each row gives the version passed in, the version expected in TH, and the contact field,
        /// partial-fill code, DSP tail and AIR that version adds. Only 4.2a and 5.0 append
        /// "|||||30.00" to DSP.
        /// </summary>
        [Theory]
        [InlineData("4.1", "4.1", "Ann Lee", "00", "", "")]
        [InlineData("4.1ca", "4.1", "PH12345", "02", "", "")]
        [InlineData("4.2", "4.2", "Ann Lee", "00", "", "")]
        [InlineData("4.2a", "4.2A", "Ann Lee||PH12345", "00", "|||||30.00", Air)]
        [InlineData("4.2b", "4.2B", "Ann Lee||PH12345", "00", "", Air)]
        [InlineData("5.0", "5.0", "Ann Lee||PH12345", "00", "|||||30.00", Air)]
        public void RevisedRxIsSentWithStatus01(string version, string thVersion, string contact, string partialFill, string dspEnd, string air)
        {
            string prefix = "REV";

            // Arguments: version, Rx 1, the file prefix by ref, the output directory, and true to
            // send.
            string request = process.GenerateReverseRequest(version, 1, ref prefix, dir, true);

            // The trailing counts follow the segments. Without AIR, TP is 5 (PHA, PAT, DSP, PRE,
            // TP) and TT is 8 (TH through TT). AIR raises them to 6 and 9. The TH's last field
            // holds the segment terminator itself, hence "~~". DSP|01 marks a revision.
            AssertSent("TH|" + thVersion + "|TCN|01||DATE|TIME|T||~~" + Pha + contact + "~" + Pat +
                "DSP|01" + Dsp + partialFill + "||RPH777|02|20240305" + dspEnd + "~" + Pre + air + (air == "" ? "TP|5~TT|TCN|8~" : "TP|6~TT|TCN|9~"), request, prefix);
        }

        /// <summary>
        /// Same versions as the revise theory, but a void never carries the "|||||30.00" DSP tail.
        /// </summary>
        [Theory]
        [InlineData("4.1", "4.1", "Ann Lee", "00", "")]
        [InlineData("4.1ca", "4.1", "PH12345", "02", "")]
        [InlineData("4.2", "4.2", "Ann Lee", "00", "")]
        [InlineData("4.2a", "4.2A", "Ann Lee||PH12345", "00", Air)]
        [InlineData("4.2b", "4.2B", "Ann Lee||PH12345", "00", Air)]
        [InlineData("5.0", "5.0", "Ann Lee||PH12345", "00", Air)]
        public void VoidedRxIsSentWithStatus02(string version, string thVersion, string contact, string partialFill, string air)
        {
            string prefix = "VOID";

            // The last argument is false while the Rx row exists. The deleted-Rx test passes true
            // after moving the row to rx_history.
            string request = process.GenerateVoidRequest(version, 1, ref prefix, dir, true, false);

            // DSP|02 marks a void. Everything else matches the revise layout, including the
            // counts.
            AssertSent("TH|" + thVersion + "|TCN|01||DATE|TIME|T||~~" + Pha + contact + "~" + Pat +
                "DSP|02" + Dsp + partialFill + "||RPH777|02|20240305~" + Pre + air + (air == "" ? "TP|5~TT|TCN|8~" : "TP|6~TT|TCN|9~"), request, prefix);
        }

        /// <summary>
        /// Without the send flag the report is only built: no file, and the log is not flagged sent. A
        /// report that fails on a bad date leaves the next one's segment counts as they were.
        /// </summary>
        [Fact]
        public void UnsentAndFailedReportsLeaveTheNextOneAsItWas()
        {
            string revisePrefix = "REV", voidPrefix = "VOID";
            // With send false, the report text is still returned.
            Assert.StartsWith("TH|4.2|", process.GenerateReverseRequest("4.2", 1, ref revisePrefix, dir, false));
            Assert.StartsWith("TH|4.2|", process.GenerateVoidRequest("4.2", 1, ref voidPrefix, dir, false, false));
            // Nothing was written, so neither call sent a file.
            Assert.Empty(Directory.GetFiles(dir));
            Assert.Empty(new ClsGeneral(db.ConnectionString).ReturnDataTable("select * from RX_PMPProcess where IsSent = 1").Rows);

            // A written date of 1899-12-31 makes both generators throw.
            db.Execute("update rx_process set Written_Date = '1899-12-31 00:00:00'");
            // Assert.Throws requires exactly Exception, not a subclass.
            Assert.Throws<Exception>(() => process.GenerateReverseRequest("4.2", 1, ref revisePrefix, dir, true));
            Assert.Throws<Exception>(() => process.GenerateVoidRequest("4.2", 1, ref voidPrefix, dir, true, false));
            db.Execute("update rx_process set Written_Date = '2024-03-01 00:00:00'");
            // After two failed sends, a good report still counts 5 and 8. The failures left no
            // extra segments counted toward this one.
            Assert.Matches(@"~TP\|5~TT\|[^|]+\|8~$", process.GenerateReverseRequest("4.2", 1, ref revisePrefix, dir, true));
            Assert.Matches(@"~TP\|5~TT\|[^|]+\|8~$", process.GenerateVoidRequest("4.2", 1, ref voidPrefix, dir, true, false));
        }

        /// <summary>
        /// A deleted Rx is gone from rx_process and stands in rx_history, one row a change: the void
        /// reports its latest row; its pharmacist, read from rx_process, is no longer known.
        /// </summary>
        [Theory]
        [InlineData("4.1", "4.1", "Ann Lee", "00", "")]
        [InlineData("4.1ca", "4.1", "PH12345", "02", "")]
        [InlineData("4.2", "4.2", "Ann Lee", "00", "")]
        [InlineData("4.2a", "4.2A", "Ann Lee||PH12345", "00", Air)]
        [InlineData("4.2b", "4.2B", "Ann Lee||PH12345", "00", Air)]
        [InlineData("5.0", "5.0", "Ann Lee||PH12345", "00", Air)]
        public void VoidOfADeletedRxReportsItsLastHistoryRow(string version, string thVersion, string contact, string partialFill, string air)
        {
            const string columns = "RecordID, RxPrintID, PatientID, DrugID, PrescriberID, Plan_ID, Written_Date, Fill_Date, RxRefillID, Refills, QtyFilled, Days, Rx_Origin";
            // An older history row for the same RecordID 1, with RX1000, fill date 2024-03-04 and
            // quantity 20. The expected void shows none of these values.
            db.Execute("insert into rx_history (" + columns + ") values (1, @p0, 1, 1, 1, 1, '2024-03-01 00:00:00', '2024-03-04 00:00:00', 0, 2, 20, 10, 177)", "RX1000");
            // Copies the live Rx into history, so the void reports RX1001, fill date 20240305 and
            // 30.00 from this row.
            db.Execute("insert into rx_history (" + columns + ") select " + columns + " from rx_process");
            db.Execute("delete from rx_process");
            string prefix = "VOID";

            // True here, as the Rx is no longer in rx_process.
            string request = process.GenerateVoidRequest(version, 1, ref prefix, dir, true, true);

            // The pharmacist licence field is empty ("|||02" where a live Rx gives "||RPH777|02").
            AssertSent("TH|" + thVersion + "|TCN|01||DATE|TIME|T||~~" + Pha + contact + "~" + Pat +
                "DSP|02" + Dsp + partialFill + "|||02|20240305~" + Pre + air + (air == "" ? "TP|5~TT|TCN|8~" : "TP|6~TT|TCN|9~"), request, prefix);
        }

        /// <summary>
        /// An Rx that is not a controlled substance is neither revised nor voided: both send a zero
        /// report, logged under Rx 0; from 4.2 on it holds an empty prescriber segment.
        /// </summary>
        [Theory]
        [InlineData("4.1", "4.1", "Ann Lee", "")]
        [InlineData("4.1ca", "4.1", "PH12345", "")]
        [InlineData("4.2", "4.2", "Ann Lee", "PRE|~")]
        [InlineData("4.2a", "4.2A", "Ann Lee||PH12345", "PRE|~")]
        [InlineData("4.2b", "4.2B", "Ann Lee||PH12345", "PRE|~")]
        [InlineData("5.0", "5.0", "Ann Lee||PH12345", "PRE|~")]
        public void NonControlledRxGivesTheZeroReport(string version, string thVersion, string contact, string pre)
        {
            // A class of '0' marks the drug as not controlled.
            db.Execute("update rx_drug set Control_Class = '0'");
            string revisePrefix = "REV", voidPrefix = "VOID";
            // The zero report replaces patient and Rx with a PAT named "Report Zero" and a DSP
            // holding only two dates, and it has no AIR in any version. Its counts are TP 4 and TT
            // 7 for 4.1 and 4.1ca (PHA, PAT, DSP, TP), or 5 and 8 with the empty PRE.
            string expected = "TH|" + thVersion + "|TCN|01||DATE|TIME|T||~~" + Pha + contact + "~" +
                "PAT|||||||Report|Zero~DSP|||||DATE||||||||||||DATE~" + pre + (pre == "" ? "TP|4~TT|TCN|7~" : "TP|5~TT|TCN|8~");

            AssertSent(expected, process.GenerateReverseRequest(version, 1, ref revisePrefix, dir, true), revisePrefix);
            // The void sends exactly the same zero report text as the revise.
            AssertSent(expected, process.GenerateVoidRequest(version, 1, ref voidPrefix, dir, true, false), voidPrefix);
            DataTable log = new ClsGeneral(db.ConnectionString).ReturnDataTable("select RXID from RX_PMPProcess");
            // Both log rows carry RXID 0 rather than the Rx's own ID 1.
            Assert.Equal(new[] { "0", "0" }, new[] { log.Rows[0][0].ToString(), log.Rows[1][0].ToString() });
        }
    }
}
