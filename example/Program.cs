// Runs one job of each part in the build and prints what it returns.
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using GARLADOR.Cache;
using GARLADOR.ClaimProcess;
using GlobalData;

namespace GARLADOR.Example
{
    class Program
    {
        static void Main(string[] args)
        {
            string connectionString = CreateDatabase();

            // 001 PMP: the ASAP 4.1 report of the sample Rx filled in March 2024 (logged, not sent).
            string filePrefix = "PMP20240331";
            string report = new GARLADOR.PMP.PMBProcess(connectionString).GeneratePDMP_41CA("3", new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), false, "", ref filePrefix);
            Console.WriteLine("001 PMP: PDMP report");
            Console.WriteLine(Regex.Replace(report, "~(?!~)", "~" + Environment.NewLine));
            // 001 PMP: the ASAP 4.2 void record of the sample Rx (logged; no file, as the sample has no PMP settings).
            string voidPrefix = "VOID";
            string voidRecord = new GARLADOR.PMP.PMBProcess(connectionString).GenerateVoidRequest("4.2", 3, ref voidPrefix, "", true, false);
            Console.WriteLine("001 PMP: void record");
            Console.WriteLine(Regex.Replace(voidRecord, "~(?!~)", "~" + Environment.NewLine));

            // 002 SurescriptXML: a renewal request for the sample Rx 4 to its prescriber, read back as the prescriber's system reads it.
            string renewal = new GARLADOR.SurescriptXML.SendXMLMessage(connectionString).CreateSendRefillRenewalXmlMessage("RxRenewalRequest", "4", "RENEW0001", "123456", "6901234567001", "", "", "1", "3", "", "", "", "", "", "");
            Console.WriteLine("002 SurescriptXML: RxRenewalRequest");
            Console.WriteLine(renewal);
            string msgType = "";
            DataTable header = new DataTable(), facility = new DataTable(), prescriber = new DataTable(), patient = new DataTable(), cob = new DataTable(),
                observation = new DataTable(), drug = new DataTable(), response = new DataTable(), allergy = new DataTable(), pharmacy = new DataTable();
            new GARLADOR.SurescriptXML.ReadXMLMessage().ReadXMLDataMessage(renewal, ref msgType, ref header, ref facility, ref prescriber, ref patient, ref cob, ref observation, ref drug, ref response, ref allergy, ref pharmacy);
            Console.WriteLine("002 SurescriptXML: read back " + msgType + " for patient " + patient.Rows[0]["FirstName"] + " " + patient.Rows[0]["LastName"]);

            // 007 Brivotor: an X12 850 purchase order for two items.
            DataTable order = new DataTable();
            foreach (string c in new[] { "NDC", "UPC", "ItemNo", "OrdQty" })
                order.Columns.Add(c);
            order.Rows.Add("00093-5056-01", "", "AMX500", "2");
            order.Rows.Add("", "0300450449108", "LIS10", "5");
            DataTable settings = new DataTable();
            foreach (string c in new[] { "SenderISAQualifier", "SenderISAID", "VendorISAQualifier", "VendorISAID", "islive", "N1Qualifier", "CustomerAccountNumber" })
                settings.Columns.Add(c);
            settings.Rows.Add("ZZ", "MAINSTRX", "01", "WHOLESALER1", "0", "BY", "ACC99");
            Console.WriteLine("007 Brivotor: 850 purchase order");
            Console.WriteLine(new GARLADOR.Brivotor.Process(connectionString).GeneratePurchaseOrderRequest(order, "PO1001", settings).Replace("~", "~" + Environment.NewLine));

            // 006 ZenreNor: an HL7 admit message for the sample patient and a pharmacy order for her Rx.
            GARLADOR.ZenreNor.Process hl7 = new GARLADOR.ZenreNor.Process(connectionString);
            Console.WriteLine("006 ZenreNor: HL7 ADT^A01 admit message");
            Console.Write(hl7.GenerateADT_A01("1", "I", "ADT0001", ""));
            Console.WriteLine("006 ZenreNor: HL7 RDE pharmacy order");
            Console.Write(hl7.GenerateRDE("1", "STATION1", "RPH1", "I", "NW", "PO", "", "RDE0001", ""));

            // 005 ClaimProcess: a claim request and an eligibility request for the sample Rx; the eligibility
            // request goes through the claims switch's relay client (its stand-in, copied to ClaimsRelay).
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            Console.WriteLine("005 ClaimProcess: claim request");
            Console.WriteLine(new ClaimBillingProcess(BillingType.Billing, connectionString).GenerateRequest(new[] { "2" }, "").Replace("\x02", "<STX>").Replace("\x03", "<ETX>"));
            EligibilityVerificationProcess eligibility = new EligibilityVerificationProcess(connectionString);
            eligibility.insuranceid = "1";
            eligibility.CountryCode = "USA";
            eligibility.Addresstype = "H";
            string request = eligibility.GenerateRequest();
            Console.WriteLine("005 ClaimProcess: eligibility request");
            Console.WriteLine(request);
            Environment.SetEnvironmentVariable("PATH", Path.Combine(dir, "ClaimsRelay") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            GlobalVariables.RSIDirectoryPath = Directory.CreateDirectory(Path.Combine(dir, "rsi")).FullName;
            string reply = eligibility.TransmitRequest(request, "", "");
            Console.WriteLine("005 ClaimProcess: reply " + reply);
            Console.WriteLine(eligibility.WriteResponse(eligibility.ExtactResponse1(reply)));

            // 004 DaldeVio: the sample Rx 4 transferred out to the pharmacy 7654321, and its RefillRequest, in an AppDomain of its own:
            // DaldeVio.config holds 004's separators, which mean other things than 006's in App.config.
            AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
            setup.ConfigurationFile = Path.Combine(dir, "DaldeVio.config");
            AppDomain daldeVio = AppDomain.CreateDomain("DaldeVio", null, setup);
            daldeVio.SetData("connectionString", connectionString);
            daldeVio.DoCallBack(TransferRxOut);
            daldeVio.DoCallBack(RefillRequest);
            AppDomain.Unload(daldeVio);

            // 003 Cache: keep a table in the runtime cache and read it back.
            CacheData.Load(CacheType.Drug.ToString(), order);
            Console.WriteLine("003 Cache: " + CacheType.Drug);
            foreach (DataRow row in ((DataTable)HttpRuntime.Cache[CacheType.Drug.ToString()]).Rows)
                Console.WriteLine("  " + row["ItemNo"] + " " + row["OrdQty"]);
        }

        /// <summary>
        /// 004's job: transfers Rx 4 out and prints the SCRIPT segments of the message's EDIFACT text, one a line,
        /// their control characters shown as SCRIPT's printable separators.
        /// </summary>
        static void TransferRxOut()
        {
            string xml = new GARLADOR.DaldeVio.Process((string)AppDomain.CurrentDomain.GetData("connectionString")).TransferDaldeVioRx("7654321", "Pat", "4");
            Match edifact = Regex.Match(xml, "<EDIFACTMessage>([^<]*)</EDIFACTMessage>");
            Console.WriteLine("004 DaldeVio: Rx transfer-out message (separators shown as : + * ')");
            Console.Write(!edifact.Success ? xml + Environment.NewLine : Encoding.UTF8.GetString(Convert.FromBase64String(edifact.Groups[1].Value))
                .Replace('\u001c', ':').Replace('\u001d', '+').Replace('\u001f', '*').Replace("\u001e", "'" + Environment.NewLine));
        }

        /// <summary>
        /// 004's SCRIPT XML job: the RefillRequest of Rx 4 to its prescriber, with the mandatory groups only.
        /// </summary>
        static void RefillRequest()
        {
            string connectionString = (string)AppDomain.CurrentDomain.GetData("connectionString");
            Console.WriteLine("004 DaldeVio: RefillRequest");
            Console.WriteLine(new GARLADOR.DaldeVio.Process(connectionString).GenerateXmlREFREQ(connectionString, "4", false));
        }

        /// <summary>
        /// Makes example.db beside the program from db/schema.sql and sample.sql, through the
        /// provider that App.config names.
        /// </summary>
        static string CreateDatabase()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string file = Path.Combine(dir, "example.db");
            if (File.Exists(file)) File.Delete(file);
            string connectionString = "Data Source=" + file;
            DbProviderFactory factory = DbProviderFactories.GetFactory(ConfigurationManager.AppSettings["DbProvider"]);
            using (DbConnection con = factory.CreateConnection())
            {
                con.ConnectionString = connectionString;
                con.Open();
                foreach (string script in new[] { "schema.sql", "sample.sql" })
                    foreach (string batch in Regex.Split(File.ReadAllText(Path.Combine(dir, script)), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                        if (batch.Trim() != "")
                        {
                            DbCommand cmd = con.CreateCommand();
                            cmd.CommandText = batch;
                            cmd.ExecuteNonQuery();
                        }
            }
            return connectionString;
        }
    }
}
