// Runs one job of each part in the build and prints what it returns.
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using GARLADOR.Cache;

namespace GARLADOR.Example
{
    class Program
    {
        static void Main(string[] args)
        {
            string connectionString = CreateDatabase();

            // 001 PMP: the ASAP 4.1 report of the sample Rx filled in March 2024 (logged, not sent).
            string filePrefix = "PMP20240331";
            string report = new GARLADOR.PMP.PMBProcess(connectionString).GeneratePDMP_41CA("1", new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), false, "", ref filePrefix);
            Console.WriteLine("001 PMP: PDMP report");
            Console.WriteLine(Regex.Replace(report, "~(?!~)", "~" + Environment.NewLine));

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

            // 003 Cache: keep a table in the runtime cache and read it back.
            CacheData.Load(CacheType.Drug.ToString(), order);
            Console.WriteLine("003 Cache: " + CacheType.Drug);
            foreach (DataRow row in ((DataTable)HttpRuntime.Cache[CacheType.Drug.ToString()]).Rows)
                Console.WriteLine("  " + row["ItemNo"] + " " + row["OrdQty"]);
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
