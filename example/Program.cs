// Runs one job of each part in the build and prints what it returns.
using System;
using System.Data;
using System.Web;
using GARLADOR.Cache;

namespace GARLADOR.Example
{
    class Program
    {
        static void Main(string[] args)
        {
            // 003 Cache: keep a table in the runtime cache and read it back.
            DataTable drugs = new DataTable();
            drugs.Columns.Add("NDC");
            drugs.Columns.Add("Name");
            drugs.Rows.Add("00093505601", "Amoxicillin 500 mg");
            drugs.Rows.Add("00378180310", "Lisinopril 10 mg");
            CacheData.Load(CacheType.Drug.ToString(), drugs);
            Console.WriteLine("003 Cache: " + CacheType.Drug);
            foreach (DataRow row in ((DataTable)HttpRuntime.Cache[CacheType.Drug.ToString()]).Rows)
                Console.WriteLine("  " + row["NDC"] + " " + row["Name"]);
        }
    }
}
