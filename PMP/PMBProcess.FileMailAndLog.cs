/*
 * Writes the assembled PMP request to a local file, marks a transmission as sent and emails a
 * notice, runs the RXP_PMPProcess stored procedure, and reads stored transactions back from
 * rx_pmpprocess by transaction control number, either as rebuilt request text or as segment lists.
 * It also checks whether a remote file exists over HTTP or FTP. The methods share the class's gen
 * helper, the FDate and TDate range and the CompleteRequest text, so those must be set before
 * WriteFile, SendMail or Process run. SendMail marks rows sent and mails a notice only after
 * SendReport succeeds.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Collections;
using GARLADOR.DAL;
using System.Linq;
using GlobalData;

namespace GARLADOR.PMP
{
    public partial class PMBProcess
    {
        #region Process PMP Business

        /// <summary>
        /// Gets a file name from GetLocalNonExistingFileName, which also receives the caller's
        /// name, and returns it through the ref parameter so the caller learns the name actually
        /// used. It never returns false; any failure surfaces as an exception.
        /// </summary>
        private bool WriteFile(string PdmpVersion, string Path, ref string filename)
        {
            try
            {
                filename = GetLocalNonExistingFileName(PdmpVersion, Path, filename);
                // Path and filename are joined by plain concatenation, so Path must already end
                // with a directory separator. StreamWriter creates or overwrites the file, and
                // Close flushes CompleteRequest to disk.
                TextWriter tw = new StreamWriter(Path + filename);
                tw.Write(CompleteRequest);
                tw.Close();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns true only when the report was sent, the rows were flagged and the notice mail
        /// was accepted. FilePrefix is passed by reference, so any change SendReport makes to it
        /// reaches the caller.
        /// </summary>
        private bool SendMail(string PdmpVersion, string TransControlNo, string AllRxId, ref string FilePrefix, string DirectoryPath)
        {
            try
            {
                if (SendReport(PdmpVersion, TransControlNo, ref FilePrefix, DirectoryPath))
                {
                    // Flags every RX_PMPProcess row with this control number as sent before any
                    // mail is tried, so a later mail failure still leaves IsSent=1 while the
                    // method returns false.
                    gen.ReturnDataTable("update RX_PMPProcess set IsSent=1 where TransControlNo='" + EscapeSqlLiteral(TransControlNo) + "'");
                    // Only the first settings row is used. CurrentDate is the server date in SQL
                    // style 101, mm/dd/yyyy.
                    DtMis = gen.ReturnDataTable("select top 1 convert(varchar,getdate(),101) as CurrentDate,* from RX_Miscellaneous");
                    if (DtMis.Rows.Count > 0)
                    {
                        // Sender address, password, server and port must all be non-blank.
                        // Otherwise no mail goes out and false is returned, even though the report
                        // itself was sent.
                        if (DtMis.Rows[0]["EmailFrom"].ToString().Trim() != "" && DtMis.Rows[0]["EmailPassword"].ToString().Trim() != "" && DtMis.Rows[0]["SMTPServer"].ToString().Trim() != "" && DtMis.Rows[0]["SMTPPort"].ToString().Trim() != "")
                        {
                            // HTML body with lines joined by <br/>. The date range uses MM/dd/yyyy
                            // to match the server date above.
                            Body = "Transaction Control No. : " + TransControlNo +
                                "<br/>Sent Date : " + DtMis.Rows[0]["CurrentDate"].ToString() +
                                "<br/>RxId : " + AllRxId +
                                "<br/>From Date : " + FDate.ToString("MM/dd/yyyy") +
                                "<br/>To Date : " + TDate.ToString("MM/dd/yyyy");
                            // The recipient is the PMPEmail column of the first dtFTP row. The
                            // stored password is passed through ClsGeneral.DecodePassword before
                            // it is handed to gen.SendMail, along with an empty string array.
                            if (gen.SendMail(dtFTP.Rows[0]["PMPEmail"].ToString(), DtMis.Rows[0]["EmailFrom"].ToString().Trim(),
                                    "PDMP Report Sent",
                                    DtMis.Rows[0]["BCCTo"].ToString().Trim(), DtMis.Rows[0]["CCTo"].ToString().Trim(),
                                     Body, true, ClsGeneral.DecodePassword(DtMis.Rows[0]["EmailPassword"].ToString().Trim()),
                                    DtMis.Rows[0]["SMTPServer"].ToString().Trim(),
                                    DtMis.Rows[0]["SMTPPort"].ToString().Trim(), "true",
                                    new string[] { }))
                            {

                                return true;
                            }
                        }
                    }
                    return false;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion



        #region Database Operations

        /// <summary>
        /// Doubles each single quote so the value stays inside one quoted T-SQL literal; for
        /// example, O'Neil becomes O''Neil. Null becomes an empty string.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        public string Process(string Function, string RecordId, string TransControlNo, string RXID,
            string RxPrintId, string TransHeader, string TransDetail,
            string TransSummary, string CompleteRequest,
            string Type, string IsSent)
        {
            SqlCommand myCommand;
            try
            {
                myCommand = DBAccess.GetCommand("RXP_PMPProcess");
                myCommand.CommandType = CommandType.StoredProcedure;
                // RecordId and RXID must be numeric strings: Convert.ToInt64 throws on text such
                // as "abc" and turns null into 0.
                myCommand.Parameters.Add("@RecordID", SqlDbType.BigInt).Value = Convert.ToInt64(RecordId);
                myCommand.Parameters.Add("@TransControlNo", SqlDbType.VarChar).Value = TransControlNo;
                myCommand.Parameters.Add("@RXID", SqlDbType.BigInt).Value = Convert.ToInt64(RXID);
                myCommand.Parameters.Add("@RxPrintId", SqlDbType.VarChar).Value = RxPrintId;
                myCommand.Parameters.Add("@TransHeader", SqlDbType.VarChar).Value = TransHeader;
                myCommand.Parameters.Add("@TransDetail", SqlDbType.VarChar).Value = TransDetail;
                myCommand.Parameters.Add("@TransSummary", SqlDbType.VarChar).Value = TransSummary;
                myCommand.Parameters.Add("@CompleteRequest", SqlDbType.VarChar).Value = CompleteRequest;
                myCommand.Parameters.Add("@Type", SqlDbType.VarChar).Value = Type;
                // @AllRxId and @RefTCN are always sent empty from this method.
                myCommand.Parameters.Add("@AllRxId", SqlDbType.VarChar).Value = "";
                // The date range comes from the FDate and TDate fields, not from the arguments.
                myCommand.Parameters.Add("@FromDate", SqlDbType.DateTime).Value = FDate;
                myCommand.Parameters.Add("@ToDate", SqlDbType.DateTime).Value = TDate;
                myCommand.Parameters.Add("@IsSent", SqlDbType.VarChar).Value = IsSent;
                // When no user id is set, "0" is sent as the creator.
                myCommand.Parameters.Add("@CreatedBy", SqlDbType.VarChar).Value = GlobalVariables.UserRID == null ? "0" : GlobalVariables.UserRID.ToString();
                myCommand.Parameters.Add("@RefTCN", SqlDbType.VarChar).Value = "";

                myCommand.Parameters.Add("@func", SqlDbType.VarChar).Value = Function;


                // @ErrorCode is an output parameter, so the 0 assigned here is not sent to the
                // server.
                myCommand.Parameters.Add("@ErrorCode", SqlDbType.BigInt).Value = 0;
                myCommand.Parameters["@ErrorCode"].Direction = ParameterDirection.Output;
                return gen.SetData(myCommand);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }


        /// <summary>
        /// Splits the Response value that GetDataField returns for index 0 using the ResponseSeg
        /// layout.
        /// </summary>
        public ArrayList ExtractResponse(string TCN)
        {
            DataTable dt1 = null;
            try
            {
                dt1 = gen.ReturnDataTable("select * from rx_pmpprocess where transcontrolno = '" + EscapeSqlLiteral(TCN) + "'");

                return _General.ExtractSegmentRequest(_General.GetDataField(dt1, "Response", 0), "ResponseSeg");

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public ArrayList ExtractSegmentRequest(string SegmentRequest, string SegmentName)
        {
            return _General.ExtractSegmentRequest(SegmentRequest, SegmentName);
        }

        /// <summary>
        /// Any field other than CompleteRequest is read through GetDataField at index 0.
        /// CompleteRequest is rebuilt instead, because its detail is spread across every row that
        /// shares the control number.
        /// </summary>
        public string ReadData(string TCN, string field)
        {
            DataTable dt1 = null;

            try
            {
                dt1 = gen.ReturnDataTable("select * from rx_pmpprocess where transcontrolno = '" + EscapeSqlLiteral(TCN) + "'");
                if (field != "CompleteRequest")
                {
                    return _General.GetDataField(dt1, field, 0);
                }
                else
                {
                    string RowValue = _General.GetDataField(dt1, "TransHeader", 0);
                    string summary = _General.GetDataField(dt1, "TransSummary", 0);
                    string detail = "";
                    // Detail rows are joined in the order the query returns them, since no ORDER
                    // BY is given. For example, header H, details D1 and D2, and summary S give
                    // H+D1+D2+S.
                    foreach (DataRow dr in dt1.Rows)
                    {
                        detail += dr["TransDetail"].ToString();
                    }
                    return RowValue + detail + summary;

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Builds the segment list in file order: header segments first, then the detail segments
        /// of each row in turn, then footer segments.
        /// </summary>
        public ArrayList ExtractRequest(string TCN)
        {
            DataTable dt1 = null;

            try
            {
                ArrayList al = new ArrayList();
                dt1 = gen.ReturnDataTable("select * from rx_pmpprocess where transcontrolno = '" + EscapeSqlLiteral(TCN) + "'");

                ArrayList g1 = new ArrayList();

                g1 = _General.ExtractSegmentRequest(_General.GetDataField(dt1, "TransHeader", 0), "HeaderRequest");

                ArrayList g3 = new ArrayList();

                g3 = _General.ExtractSegmentRequest(_General.GetDataField(dt1, "TransSummary", 0), "FooterRequest");

                ArrayList g2;
                ArrayList g4 = new ArrayList();
                foreach (DataRow dr in dt1.Rows)
                {
                    g2 = new ArrayList();
                    g2 = _General.ExtractDetailedSectionRequest(dr["TransDetail"].ToString());
                    // A row whose detail yields null is skipped, and the remaining rows are still
                    // collected.
                    if (g2 == null)
                        continue;
                    foreach (object st in g2)
                    {
                        g4.Add(st);
                    }
                }

                // A null header or footer result is left out, so the list may hold only detail
                // segments, or nothing.
                if (g1 != null)
                {
                    foreach (object st in g1)
                    {
                        al.Add(st);
                    }
                }
                if (g4 != null)
                {
                    foreach (object st in g4)
                    {
                        al.Add(st);
                    }
                }
                if (g3 != null)
                {
                    foreach (object st in g3)
                    {
                        al.Add(st);
                    }
                }
                return al;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// A null list gives an empty string. Otherwise, _General.WriteResponse formats the
        /// segments.
        /// </summary>
        public string WriteToText(ArrayList myarr)
        {
            try
            {
                if (myarr == null) return "";
                return _General.WriteResponse(myarr);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }


        #endregion

        #region FIle Upload - Ftp Utility

        /// <summary>
        /// A path containing "http" in any letter case is probed with an HTTP HEAD request; any
        /// other path is probed with an FTP SIZE command. The file counts as present only when the
        /// reported length is positive, so an empty file, an unknown length (-1) or any request
        /// error returns false.
        /// </summary>
        public bool ftpFileExist(string ftpFilePathOnServer, string userName, string password)
        {
            try
            {
                if (ftpFilePathOnServer.ToLower().Contains("http"))
                {
                    try
                    {
                        HttpWebRequest request;
                        request = (HttpWebRequest)WebRequest.Create(ftpFilePathOnServer);
                        //create new NetworkCredential instance
                        request.Credentials = new NetworkCredential(userName, password);
                        request.KeepAlive = true;
                        request.Method = "HEAD";
                        long size;
                        // The using block disposes the response right after its length is read.
                        using (WebResponse response = request.GetResponse()) size = response.ContentLength;
                        if (size > 0)
                        {
                            return true;
                        }
                        return false;
                    }
                    catch
                    {
                        return false;
                    }
                }
                else
                {
                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftpFilePathOnServer);
                    // Sets binary transfer and passive mode for the FTP request.
                    request.UseBinary = true;
                    request.UsePassive = true;
                    //create new NetworkCredential instance
                    request.Credentials = new NetworkCredential(userName, password);
                    request.KeepAlive = true;
                    // SIZE asks the server for the file length, which the FTP response reports as
                    // ContentLength.
                    request.Method = "SIZE";
                    try
                    {
                        long size;
                        using (WebResponse response = request.GetResponse()) size = response.ContentLength;
                        if (size > 0)
                        {
                            return true;
                        }
                        return false;
                    }
                    catch
                    {
                        return false;
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
