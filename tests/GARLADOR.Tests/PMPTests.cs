// Tests of 001 PMP: the ASAP 4.1 report, its transaction log and read-back, the FTP/HTTP file check and the file names.
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using GARLADOR.PMP;
using Xunit;

namespace GARLADOR.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test and calls Dispose after it. So each test gets its
    /// own database, process and temp folder, and no test sees another's log rows or report files.
    /// </summary>
    public class PMPTests : IDisposable
    {
        private readonly TestDatabase db = new TestDatabase();
        private readonly PMBProcess process;
        /// <summary>
        /// Ends with the directory separator, so the tests and the report writer can build file
        /// paths by plain concatenation, as dir + prefix does.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "garlador-pmp-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        /// <summary>
        /// DATE and TIME are placeholders that AssertRequest turns into digit patterns, since the
        /// report stamps the current date and time. Phone numbers appear without their dashes, and
        /// the state appears as the TransmitCode of rx_master row 5.
        /// </summary>
        private const string Header = "TH|4.1|PMP0301|||DATE|TIME|T||~~" +
            "IS|5185550100|Main Street Pharmacy|#20240301#-#20240331#~" +
            "PHA|1234567893|3312345|AB1234563|Main Street Pharmacy|1 Main St||Albany|NY|12207|5185550100|PH12345~";
        /// <summary>
        /// In the segments for RX1001, the patient's last name loses its apostrophe and gender 2
        /// becomes F through rx_master. The NDC loses its dashes, and AddRx's QtyFilled 30, Days 10
        /// and Refills 2 show as 30.00, 10 and 2.
        /// </summary>
        private const string Rx1 = "PAT||01|123456789||||ONeil|Mary||||2 Elm St||Albany|NY|12208|5185550111|19800402|F|01|01~" +
            "DSP|00|RX1001|20240301|2|20240305|0|01|00406051201|30.00|10|01|01|02||RPH777|02|20240305~" +
            "PRE|1922334455|BS1234563||MD555|Smith|John||5185550199~";
        /// <summary>
        /// Differs from Rx1 in the Rx number, the fill date and two DSP codes. A null plan gives 04
        /// where plan 1 gives 01, and Rx_Origin 180 gives 01 where 177 gives 02.
        /// </summary>
        private const string Rx2 = "PAT||01|123456789||||ONeil|Mary||||2 Elm St||Albany|NY|12208|5185550111|19800402|F|01|01~" +
            "DSP|00|RX1002|20240301|2|20240310|0|01|00406051201|30.00|10|01|04|02||RPH777|01|20240310~" +
            "PRE|1922334455|BS1234563||MD555|Smith|John||5185550199~";

        /// <summary>
        /// Seeds one pharmacy, patient, prescriber, drug, plan and user, which the rx_process rows
        /// reference as id 1. It also adds three prescriptions whose fill dates put RX1001 and
        /// RX1002 inside the tests' one-month range and RX1003 outside it.
        /// </summary>
        public PMPTests()
        {
            Directory.CreateDirectory(dir);
            db.Execute("insert into rx_master (RecordID, Code, TransmitCode) values (5, 'New York', 'NY'), (1, 'Male', 'M'), (2, 'Female', 'F')");
            db.Execute("insert into rx_pharmacy (Name, DEA, Address, City, State, Zip, Phone, NPI, NCPDP, ContactName, State_License_DPS) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)",
                "Main Street Pharmacy", "AB1234563", "1 Main St", "Albany", 5, "12207", "518-555-0100", "1234567893", "3312345", "Ann Lee", "PH12345");
            db.Execute("insert into rx_patient (LName, FName, Address, City, State, Zip, Phone, DOB, Gender, SocialSecurityNo, PatientIDQaulifier, LocationCode) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11)",
                "O'Neil", "Mary", "2 Elm St", "Albany", 5, "12208", "518-555-0111", "1980-04-02 00:00:00", 2, "123456789", 123, 73);
            db.Execute("insert into rx_prescriber (LName, FName, NPI, DEA_Number, State_License, Office_Phone) values (@p0, @p1, @p2, @p3, @p4, @p5)",
                "Smith", "John", "1922334455", "BS1234563", "MD555", "518-555-0199");
            db.Execute("insert into rx_drug (NDC_ProductID, Control_Class, Unit_Of_Measure) values (@p0, @p1, @p2)", "00406-0512-01", "2", 124);
            db.Execute("insert into rx_insurance (PlanName) values (@p0)", "Medicaid");
            db.Execute("insert into rx_user (State_License) values (@p0)", "RPH777");
            AddRx("RX1001", 1, 177, "2024-03-05 00:00:00");
            AddRx("RX1002", null, 180, "2024-03-10 00:00:00");
            AddRx("RX1003", 1, 177, "2024-04-20 00:00:00");
            process = new PMBProcess(db.ConnectionString);
        }

        /// <summary>
        /// planId is an object so a test can pass null for a prescription without a plan. All other
        /// rx_process columns are fixed, so the report fields they feed are the same for every
        /// seeded prescription.
        /// </summary>
        private void AddRx(string rxPrintId, object planId, int origin, string fillDate)
        {
            db.Execute("insert into rx_process (RxPrintID, PatientID, DrugID, PrescriberID, Plan_ID, RxStatus, Written_Date, Fill_Date, RxRefillID, Refills, QtyFilled, Days, Rx_Origin, CreatedBy) values (@p0, 1, 1, 1, @p1, 1, '2024-03-01 00:00:00', @p2, 0, 2, 30, 10, @p3, 1)",
                rxPrintId, planId, fillDate, origin);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Regex.Escape leaves the letters of DATE and TIME untouched, so they can be swapped
        /// afterwards for eight- and six-digit patterns. The anchors make the whole request match,
        /// not just a part of it.
        /// </summary>
        private static void AssertRequest(string expected, string request)
        {
            Assert.Matches("^" + Regex.Escape(expected).Replace("DATE", @"\d{8}").Replace("TIME", @"\d{6}") + "$", request);
        }

        /// <summary>
        /// Ordered by RecordID, so row indexes follow the order in which the prescriptions were
        /// logged.
        /// </summary>
        private DataTable Log()
        {
            return new ClsGeneral(db.ConnectionString).ReturnDataTable("select * from RX_PMPProcess order by RecordID");
        }

        [Fact]
        public void ReportOfTheRxInTheRangeIsLoggedWrittenAndFlaggedSent()
        {
            db.Execute("insert into RX_PhrmRxProsessing (PMPFTPURL) values ('')");
            string prefix = "PMP0301";

            // Prescriptions 1, 2 and 3 are asked for, with irregular spaces in the list, and
            // RX1003 falls outside the range, so two are reported. TP 8 counts PHA, six detail
            // segments and TP; TT 11 adds TH, IS and TT.
            string request = process.GeneratePDMP_41CA("1, 2,3", new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), true, dir, ref prefix);

            AssertRequest(Header + Rx1 + Rx2 + "TP|8~TT|PMP0301|11~", request);
            // The prefix is passed by ref and comes back as the written file's name, with .dat
            // appended.
            Assert.Equal("PMP0301.dat", prefix);
            Assert.Equal(request, File.ReadAllText(dir + prefix));
            DataTable log = Log();
            Assert.Equal(2, log.Rows.Count);
            Assert.Equal(new[] { "1", "2" }, new[] { log.Rows[0]["RXID"].ToString(), log.Rows[1]["RXID"].ToString() });
            Assert.Equal(Rx2, log.Rows[1]["TransDetail"]);
            // Each logged prescription row holds the same control number and the full request.
            // With the fourth argument true, each is flagged as sent.
            foreach (DataRow row in log.Rows)
            {
                Assert.Equal("PMP0301", row["TransControlNo"]);
                Assert.Equal(request, row["CompleteRequest"]);
                Assert.True((bool)row["IsSent"]);
            }
        }

        [Fact]
        public void NoRxInTheRangeGivesTheZeroReportLoggedUnderRxZero()
        {
            string prefix = "PMP0401";

            // Prescription 3 lies outside the range, so the report carries a placeholder PAT and
            // DSP. That gives TP 4 (PHA, PAT, DSP, TP) and TT 7. The log row uses RXID 0, and with
            // the fourth argument false nothing is written to dir.
            string request = process.GeneratePDMP_41CA("3", new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), false, dir, ref prefix);

            AssertRequest(Header.Replace("PMP0301", "PMP0401") + "PAT|||||||Report|Zero~DSP|||||DATE~TP|4~TT|PMP0401|7~", request);
            Assert.Equal("0", Log().Rows[0]["RXID"].ToString());
            Assert.Empty(Directory.GetFiles(dir));
        }

        [Fact]
        public void CompoundIsSentAsProduct06WithAnIngredientSegmentEach()
        {
            // Drug 1 becomes a compound whose ingredients are drugs 2, 3 and 4; drug 4 has
            // Control_Class 0.
            db.Execute("update rx_drug set Compound_Drug = 1, NDC_ProductID = '12345678901'");
            db.Execute("insert into rx_drug (NDC_ProductID, Control_Class, Unit_Of_Measure) values ('11111111111', '2', 126), ('22222222222', '4', 125), ('33333333333', '0', 124)");
            db.Execute("insert into Rx_DrugCmdDtlCost (RefRecordID, DrugId, Quantity, NDC_productID) values (1, 2, 5, '11111111111'), (1, 3, 12.5, '22222222222'), (1, 4, 50, '33333333333')");
            string prefix = "PMP0302";

            string request = process.GeneratePDMP_41CA("1", new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), false, dir, ref prefix);

            // The test expects product qualifier 06, the compound's code with its first five
            // digits read as 99999, and quantity 12.500, equal to its largest ingredient.
            Assert.Contains("DSP|00|RX1001|20240301|2|20240305|0|06|99999678901|12.500|10|", request);
            Assert.Equal("06", ((int)ProductIDQualifier.Compound).ToString("00"));
            // Only two CDI segments appear: the Control_Class 0 ingredient is absent, and the 12.5
            // ingredient comes first, numbered 1. The trailer counts rise by two over a single
            // plain Rx, to TP 7 and TT 10.
            Assert.Contains("~CDI|1|01|22222222222|12.500|03~CDI|2|01|11111111111|5.000|02~", request);
            Assert.EndsWith("TP|7~TT|PMP0302|10~", request);
        }

        [Fact]
        public void RxWithAnImpossibleBirthDateStopsTheReport()
        {
            db.Execute("update rx_patient set DOB = '1850-01-01 00:00:00'");
            string prefix = "PMP0303";

            // Assert.Throws needs exactly System.Exception, not a subclass. The empty log shows
            // that the birth-date check fails before any row is written.
            Exception ex = Assert.Throws<Exception>(() => process.GeneratePDMP_41CA("1", new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), false, dir, ref prefix));

            Assert.Equal("Invalid Date of Birth..!!", ex.Message);
            Assert.Equal(0, Log().Rows.Count);
        }

        [Fact]
        public void LoggedTransactionAndResponseReadBackIntoSegments()
        {
            string prefix = "PMP0301";
            string request = process.GeneratePDMP_41CA("1", new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), false, dir, ref prefix);

            // ReadData finds a logged transaction by its control number and returns the named
            // column.
            Assert.Equal(request, process.ReadData("PMP0301", "CompleteRequest"));
            Assert.Equal("RX1001", process.ReadData("PMP0301", "RxPrintId"));
            // ExtractRequest parses the logged request back into one typed object per segment, in
            // the order they were written.
            ArrayList segments = process.ExtractRequest("PMP0301");
            Assert.Equal(new[] { "TransactionHeader", "InformationSource", "PharmacyHeader", "Patient", "DispensingRecord", "Prescriber", "PharmacyTrailer", "TransactionTrailer" },
                segments.ToArray().Select(s => s.GetType().Name));
            Assert.Equal("PMP0301", ((TransactionHeader)segments[0]).TransControlNo);
            Assert.Equal("ONeil", ((Patient)segments[3]).LastName);
            Assert.Equal("19800402", ((Patient)segments[3]).DATEOFBIRTH);
            Assert.Equal("00406051201", ((DispensingRecord)segments[4]).ProductID);
            // Detail count 5 is PHA, PAT, DSP, PRE and TP; the segment count 8 adds TH, IS and TT.
            Assert.Equal("5", ((PharmacyTrailer)segments[6]).DetailSegmentCount);
            Assert.Equal("8", ((TransactionTrailer)segments[7]).SegmentCount);
            // WriteToText renders segments as "name : value" lines ending in CRLF. The birth date
            // comes out slash-separated, and the payment type comes out as the plan's name.
            string text = process.WriteToText(segments);
            Assert.Contains("DATEOFBIRTH : 04/02/1980\r\n", text);
            Assert.Contains("PaymentType : Medicaid\r\n", text);
            // ExtractSegmentRequest parses a footer string on its own. Even the malformed TT of
            // the second call still yields both trailer objects.
            ArrayList footer = process.ExtractSegmentRequest("TP|5~TT|PMP0301|8~", "FooterRequest");
            Assert.Equal("PMP0301", ((TransactionTrailer)footer[1]).TransactionControlNo);
            footer = process.ExtractSegmentRequest("TP|1234~TT|1234~", "FooterRequest");
            Assert.Equal(new[] { "PharmacyTrailer", "TransactionTrailer" }, footer.ToArray().Select(s => s.GetType().Name));

            // Process with PMPProcess.Add logs a transaction directly and returns 1. The stored
            // complete request is the header, detail and summary arguments joined in that order.
            Assert.Equal("1", process.Process("PMPProcess.Add", "0", "TCN9", "7", "RX7", "H~", "D~", "S~", "", "01", "0"));
            Assert.Equal("H~D~S~", process.ReadData("TCN9", "CompleteRequest"));

            // A response is attached by updating the log row. ExtractResponse parses it with the
            // ACK segment second, and WriteToText spells the R acknowledgment as Rejected.
            db.Execute("update RX_PMPProcess set Response = @p0 where TransControlNo = 'PMP0301'", "TH|4.1|PMP0301|02||20240306|1200|T||~~ACK|R|01|Invalid DEA~TT|PMP0301|3~");
            ArrayList response = process.ExtractResponse("PMP0301");
            ResponseSegment ack = (ResponseSegment)response[1];
            Assert.Equal(new[] { "R", "01", "Invalid DEA" }, new[] { ack.AcknowledgmentType, ack.ReasonforReject, ack.MessageExplainingReject });
            Assert.Contains("AcknowledgmentType : Rejected\r\n", process.WriteToText(response));
        }

        private static int FreePort()
        {
            // Port 0 lets the OS pick a free loopback port. The listener is stopped at once so the
            // server under test can bind that port.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void FileOnAnHttpServerExistsOnlyWhenServed()
        {
            string url = "http://127.0.0.1:" + FreePort() + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            // Serves until the listener stops; GetContext then throws, which ends the thread. Only
            // /report.dat gets 200 with a nonzero length, and every other path gets 404 with no
            // body.
            Thread server = new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); } catch (Exception) { return; }
                    context.Response.StatusCode = context.Request.Url.AbsolutePath == "/report.dat" ? 200 : 404;
                    context.Response.ContentLength64 = context.Response.StatusCode == 200 ? 42 : 0;
                    context.Response.Close();
                }
            });
            server.Start();
            try
            {
                // ftpFileExist also takes http URLs: true for the served file and false for the
                // path answered with 404.
                Assert.True(process.ftpFileExist(url + "report.dat", "user", "secret"));
                Assert.False(process.ftpFileExist(url + "missing.dat", "user", "secret"));
            }
            finally
            {
                // Stopping the listener in finally makes the blocked GetContext throw, so the
                // server thread ends even when an assertion fails.
                listener.Stop();
            }
        }

        [Fact]
        public void FileOnAnFtpServerExistsOnlyWhenThere()
        {
            File.WriteAllText(dir + "report.dat", "TH|4.1~");
            int port = FreePort();
            // Runs ftpserver.py from the test output directory with python3, passing it the port,
            // the directory to serve and the login.
            Process ftp = Process.Start(new ProcessStartInfo("/usr/bin/python3", "ftpserver.py " + port + " " + dir + " user secret")
            { UseShellExecute = false, RedirectStandardError = true, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory });
            try
            {
                // Waits up to about ten seconds, 100 tries at 100 ms, until the server accepts a
                // TCP connection; if it never does, the assertions below fail.
                for (int i = 0; i < 100; i++)
                {
                    try { new TcpClient("127.0.0.1", port).Close(); break; }
                    catch (SocketException) { Thread.Sleep(100); }
                }
                string url = "ftp://127.0.0.1:" + port + "/";
                Assert.True(process.ftpFileExist(url + "report.dat", "user", "secret"));
                Assert.False(process.ftpFileExist(url + "missing.dat", "user", "secret"));
            }
            finally
            {
                // Killing the server and waiting for it means the process is gone before Dispose
                // deletes the directory it serves.
                ftp.Kill();
                ftp.WaitForExit();
            }
        }

        [Fact]
        public void LocalFileNameIsThePrefixFor41AndTheFirstFreeLetterOtherwise()
        {
            // Only RPTa.dat exists. For 4.1 the name is the prefix plus .dat, whatever already
            // exists; for other versions the first letter with no existing file is appended, so a
            // is skipped for b. A prefix that already ends in .dat has it stripped first, which
            // gives RPTaa.dat.
            File.WriteAllText(dir + "RPTa.dat", "");

            Assert.Equal("RPT.dat", process.GetLocalNonExistingFileName("4.1", dir, "RPT"));
            Assert.Equal("RPTb.dat", process.GetLocalNonExistingFileName("4.2", dir, "RPT"));
            Assert.Equal("RPTaa.dat", process.GetLocalNonExistingFileName("4.2", dir, "RPTa.dat"));
        }
    }
}
