// The wider pharmacy system's general helper that the parts call: database access and small utilities.
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Net;
using System.Net.Mail;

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
        /// Runs a stored procedure with one parameter and returns the rows it selects.
        /// </summary>
        public DataTable ReturnDataTable(string ProcedureName, string ParameterName, string Value)
        {
            try
            {
                DataTable dt = new DataTable();
                using (DbConnection con = OpenConnection())
                {
                    DbCommand cmd = con.CreateCommand();
                    cmd.CommandText = ProcedureName;
                    cmd.CommandType = CommandType.StoredProcedure;
                    AddParameter(cmd, ParameterName, Value);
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

        private static void AddParameter(DbCommand cmd, string Name, object Value)
        {
            DbParameter param = cmd.CreateParameter();
            param.ParameterName = Name;
            param.Value = Value ?? DBNull.Value;
            cmd.Parameters.Add(param);
        }

        /// <summary>
        /// Records an Rx transferred out to another pharmacy: a new rx_process row in the Rx's chain (a copy of
        /// the Rx) that holds the quantity transferred, the IsTransferOut flag, the pharmacy (TransferPharmacy's
        /// RecordID), the remark, the user and the chain's last do-not-fill fill; the original Rx is marked with
        /// the flag and the pharmacy. Returns the rows added ("0" when the Rx is not found), NewRxID the new row's id.
        /// </summary>
        public string TransferOutRx(string RxID, string TransferQty, string IsTransferOut, string UserID, string TransferPharmacyID,
            string Remark, string CreatedBy, string LastUpdateRxProcessID, out string NewRxID)
        {
            try
            {
                using (DbConnection con = OpenConnection())
                {
                    DbCommand cmd = con.CreateCommand();
                    cmd.CommandText = "INSERT INTO rx_process (RxGroupID, ParentRxID, RxPrintID, PatientID, DrugID, PrescriberID, InsurancePlanId, Written_Date, OrderedQty, Refills, Days, DAW, Siginfo, "
                        + "QtyFilled, Fill_Date, IsTransferOut, TransferPharmacyID, TransferRemark, TransferUserID, LastUpdateRxProcessID, CreatedBy) "
                        + "SELECT RxGroupID, ParentRxID, RxPrintID, PatientID, DrugID, PrescriberID, InsurancePlanId, Written_Date, OrderedQty, Refills, Days, DAW, Siginfo, "
                        + "@TransferQty, GETDATE(), @IsTransferOut, @TransferPharmacyID, @Remark, @UserID, @LastUpdateRxProcessID, @CreatedBy FROM rx_process WHERE RecordID = @RxID; "
                        + "SELECT SCOPE_IDENTITY()";
                    AddParameter(cmd, "@RxID", RxID);
                    AddParameter(cmd, "@TransferQty", TransferQty);
                    AddParameter(cmd, "@IsTransferOut", IsTransferOut);
                    AddParameter(cmd, "@TransferPharmacyID", TransferPharmacyID);
                    AddParameter(cmd, "@Remark", Remark);
                    AddParameter(cmd, "@UserID", UserID);
                    AddParameter(cmd, "@LastUpdateRxProcessID", LastUpdateRxProcessID);
                    AddParameter(cmd, "@CreatedBy", CreatedBy);
                    NewRxID = Convert.ToString(cmd.ExecuteScalar());
                    if (NewRxID == "" || NewRxID == "0")
                    {
                        NewRxID = "0";
                        return "0";
                    }
                    cmd.CommandText = "UPDATE rx_process SET IsTransferOut = @IsTransferOut, TransferPharmacyID = @TransferPharmacyID WHERE RecordID = @RxID";
                    cmd.ExecuteNonQuery();
                    return "1";
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs a SQL Server command's text, type and parameters on a command of the configured
        /// provider, hands the output parameters' values back to it and returns the rows affected.
        /// </summary>
        public string SetData(SqlCommand command)
        {
            try
            {
                using (DbConnection con = OpenConnection())
                {
                    DbCommand cmd = con.CreateCommand();
                    cmd.CommandText = command.CommandText;
                    cmd.CommandType = command.CommandType;
                    foreach (SqlParameter p in command.Parameters)
                    {
                        DbParameter param = cmd.CreateParameter();
                        param.ParameterName = p.ParameterName;
                        param.DbType = p.DbType;
                        param.Direction = p.Direction;
                        param.Value = p.Value ?? DBNull.Value;
                        cmd.Parameters.Add(param);
                    }
                    int rows = cmd.ExecuteNonQuery();
                    foreach (DbParameter param in cmd.Parameters)
                    {
                        if (param.Direction != ParameterDirection.Input) command.Parameters[param.ParameterName].Value = param.Value;
                    }
                    return rows.ToString();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// A short hex id made from a new GUID and the clock.
        /// </summary>
        public string GenerateUniqueStringId()
        {
            long iRoot = 1;
            foreach (byte b in Guid.NewGuid().ToByteArray())
            {
                iRoot *= b + 1;
            }
            return string.Format("{0:x}", iRoot - DateTime.Now.Ticks);
        }

        /// <summary>
        /// Sends a mail through the given SMTP server, logged in as the sender; ssl is "true" or
        /// "false".
        /// </summary>
        public bool SendMail(string To, string From, string Subject, string BCC, string CC, string Body, bool IsHtml,
            string Password, string SMTPServer, string SMTPPort, string ssl, string[] Attachments)
        {
            try
            {
                using (MailMessage mail = new MailMessage(From, To, Subject, Body))
                {
                    mail.IsBodyHtml = IsHtml;
                    if (BCC != "") mail.Bcc.Add(BCC);
                    if (CC != "") mail.CC.Add(CC);
                    foreach (string file in Attachments)
                    {
                        mail.Attachments.Add(new Attachment(file));
                    }
                    SmtpClient smtp = new SmtpClient(SMTPServer, Convert.ToInt32(SMTPPort));
                    smtp.EnableSsl = Convert.ToBoolean(ssl);
                    smtp.Credentials = new NetworkCredential(From, Password);
                    smtp.Send(mail);
                }
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The wider system keeps mail passwords encoded; that encoding is not part of these
        /// libraries, so the stored value is handed on as it is.
        /// </summary>
        public static string DecodePassword(string Password)
        {
            return Password;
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
        /// A cell of a table as trimmed text; "" for a null cell or an empty table (005's General.GetDataField).
        /// </summary>
        public static string GetDataField(DataTable Dt, string Field, int rowindex)
        {
            return new GARLADOR.ClaimProcess.General().GetDataField(Dt, Field, rowindex);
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
