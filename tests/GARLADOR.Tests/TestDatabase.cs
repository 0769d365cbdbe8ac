// Test helper: a fresh stand-in database file made from db/schema.sql, and parameterised statements on it.
using System;
using System.Configuration;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;

namespace GARLADOR.Tests
{
    /// <summary>
    /// Each instance is a new database file under the temp directory, built from schema.sql beside
    /// the test binaries, through the ADO.NET provider named by the DbProvider app setting.
    /// </summary>
    public class TestDatabase
    {
        public string ConnectionString { get; private set; }
        /// <summary>
        /// A field initializer, so the factory exists before the constructor body calls Execute.
        /// </summary>
        private readonly DbProviderFactory factory = DbProviderFactories.GetFactory(ConfigurationManager.AppSettings["DbProvider"]);

        public TestDatabase()
        {
            ConnectionString = "Data Source=" + Path.Combine(Path.GetTempPath(), "garlador-" + Guid.NewGuid().ToString("N") + ".db");
            string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql"));
            // Multiline makes ^ and $ match at each line, so only a line holding just GO (any
            // case) splits the script. For example, "create table a(x int)\nGO\ncreate table b(y
            // int)" runs as two statements. Blank batches are skipped.
            foreach (string batch in Regex.Split(schema, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                if (batch.Trim() != "") Execute(batch);
        }

        /// <summary>
        /// Runs one statement with its values bound to @p0, @p1, ...
        /// </summary>
        public void Execute(string sql, params object[] values)
        {
            // Each call opens and closes its own connection, so calls share nothing but the file.
            using (DbConnection con = factory.CreateConnection())
            {
                con.ConnectionString = ConnectionString;
                con.Open();
                DbCommand cmd = con.CreateCommand();
                cmd.CommandText = sql;
                // Values bind by position: values[0] becomes @p0, and so on. A null becomes
                // DBNull.Value.
                for (int i = 0; i < values.Length; i++)
                {
                    DbParameter p = cmd.CreateParameter();
                    p.ParameterName = "@p" + i;
                    p.Value = values[i] ?? DBNull.Value;
                    cmd.Parameters.Add(p);
                }
                cmd.ExecuteNonQuery();
            }
        }
    }
}
