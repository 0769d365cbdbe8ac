// The wider pharmacy system's general helper that the parts call: database access and small utilities.
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace GARLADOR
{
    public class ClsGeneral
    {
        private string ConnectionString { get; set; }
        /// <summary>
        /// The ADO.NET provider named by the "DbProvider" setting; SQL Server when none is set.
        /// </summary>
        private DbProviderFactory Factory { get; set; }

        public ClsGeneral(string ConnectionString)
        {
            this.ConnectionString = ConnectionString;
            Factory = DbProviderFactories.GetFactory(ReadConfig("DbProvider") ?? "System.Data.SqlClient");
        }

        private DbConnection OpenConnection()
        {
            DbConnection con = Factory.CreateConnection();
            con.ConnectionString = ConnectionString;
            con.Open();
            return con;
        }

        /// <summary>
        /// Runs a query and returns its rows.
        /// </summary>
        public DataTable ReturnDataTable(string sql)
        {
            try
            {
                DataTable dt = new DataTable();
                using (DbConnection con = OpenConnection())
                {
                    DbCommand cmd = con.CreateCommand();
                    cmd.CommandText = sql;
                    DbDataAdapter da = Factory.CreateDataAdapter();
                    da.SelectCommand = cmd;
                    da.Fill(dt);
                }
                return dt;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The database server's clock.
        /// </summary>
        public DateTime ServerDate()
        {
            return Convert.ToDateTime(ReturnDataTable("Select getdate()").Rows[0][0]);
        }

        /// <summary>
        /// Right-pads input with strtoadd, one copy per missing character, up to len.
        /// </summary>
        public static string AddStringToRight(string input, int len, string strtoadd)
        {
            for (int k = input.Length; k < len; k++)
            {
                input = input + strtoadd;
            }
            return input;
        }

        /// <summary>
        /// True when the text reads as a number.
        /// </summary>
        public static bool IsNumeric(string value)
        {
            double number;
            return double.TryParse(value, out number);
        }

        /// <summary>
        /// Reads a setting from the running program's appSettings; null when it is not set.
        /// </summary>
        public static string ReadConfig(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }
}
