/*
 * Sends a claim request by one of two file-based routes and returns the reply text. If
 * ActiveTransmission is not RelayHealth, the request goes to Request.txt in
 * GlobalVariables.RSIDirectoryPath. An external tlsclient.exe, started through cmd, turns it into
 * out.txt, and that file's text becomes the result. For RelayHealth, the request is written
 * upper-cased to a new file in FilePath. GetRSIResponse then polls that same file until its
 * content differs from the request. Both routes use IsFileLocked to test whether a file can be
 * opened exclusively.
 */
using GlobalData;
using System;
using System.IO;
using System.Diagnostics;

namespace GARLADOR.ClaimProcess
{
    public class ClaimTransmit
    {
        /// <summary>
        /// Used only on the RelayHealth route, to produce the ID whose first eight characters name
        /// the request file.
        /// </summary>
        private General _General = new General();
        public string TransmitRSIClaim(string InputRequest, string FilePath, string ActiveTransmission)
        {
            // The match ignores case, so "relayhealth" and "RELAYHEALTH" both take the FilePath
            // route below. Any other value, including an empty one, runs tlsclient. A null
            // ActiveTransmission throws here, outside any try.
            if (ActiveTransmission.ToLower() != ("RelayHealth").ToLower())
            {
                string responseMsg = "";
                string final = "";
                GlobalVariables.ClaimResponse = "";
                string outFilePath = GlobalVariables.RSIDirectoryPath + @"\out.txt";
                string tlsrelaylog = GlobalVariables.RSIDirectoryPath + @"\tlsrelay.log";
                // Leftovers from a previous run are removed only when out.txt exists. Each file is
                // deleted only if it is non-empty. If tlsrelay.log is missing, reading its length
                // throws and the empty catch ends the cleanup quietly.
                if (File.Exists(outFilePath) == true)
                {
                    try
                    {
                        long outFilePathLength = new FileInfo(outFilePath).Length;
                        if (outFilePathLength > 0)
                        {
                            File.Delete(outFilePath);
                        }
                        long tlsrelaylogLength = new FileInfo(tlsrelaylog).Length;
                        if (tlsrelaylogLength > 0)
                        {
                            File.Delete(tlsrelaylog);
                        }
                    }
                    catch (Exception ex) { }
                }

                // The tool reads Request.txt, which holds InputRequest, and writes out.txt, both
                // relative to WorkingDirectory.
                File.WriteAllText(GlobalVariables.RSIDirectoryPath + @"\Request.txt", InputRequest);
                ProcessStartInfo processStartInfo = new ProcessStartInfo("cmd", @"/c tlsclient.exe -p tlsrelay.properties Request.txt out.txt");
                processStartInfo.WorkingDirectory = GlobalVariables.RSIDirectoryPath;
                // Standard output is redirected and drained below; the child runs without a
                // window.
                processStartInfo.RedirectStandardOutput = true;
                processStartInfo.UseShellExecute = false;
                processStartInfo.CreateNoWindow = true;
                Process process = new Process();
                process.StartInfo = processStartInfo;
                process.Start();
                // ReadToEnd returns only once the child's standard output closes. This keeps the
                // method waiting until the command ends, so out.txt is read after tlsclient has
                // finished with it.
                string retst = process.StandardOutput.ReadToEnd();
                process.Close();

                if (File.Exists(outFilePath))
                {
                    long tlsfileLength = new FileInfo(outFilePath).Length;
                    if (tlsfileLength > 0)
                        final = File.ReadAllText(outFilePath);
                }
                try
                {
                    // Anything under 8 characters counts as no reply, so an absent or empty
                    // out.txt gives "$hlserror$ No Response Generated ". Output that mentions a
                    // module that could not be found gives the same result, whatever its length.
                    if (final.Length < 8 || final.Contains(@"The specified module could not be found."))
                        return "$hlserror$ No Response Generated ";
                    else return final;
                }
                catch (Exception ex)
                {
                    GARLADOR.BLL.Errorlog.WriteError("AutoUpdator", "AutoUpdator_Load", ex.Message, ex);
                    return ex.Message;
                }
            }
            else
            {
                StreamWriter stErr = null;
                string filename = "";
                try
                {
                    // The first eight characters of the generated ID name the request file, e.g.
                    // FilePath + "12345678.txt". FilePath is joined without a separator, so it
                    // must already end with one. An ID shorter than eight characters makes
                    // Substring throw, which ends in the "Refresh RSI : " return.
                    string inputrequestid = _General.GenerateUniqueIntegerID().ToString().Substring(0, 8);
                    filename = FilePath + inputrequestid + ".txt";
                    DirectoryInfo directoryInfo = new DirectoryInfo(FilePath);
                    // Every file already in FilePath is deleted first; any file that cannot be
                    // deleted is skipped silently.
                    foreach (FileInfo file in directoryInfo.GetFiles())
                    {
                        try
                        { file.Delete(); }
                        catch { }
                    }
                    // The body runs at most once. If a file under the new name survived the
                    // clearing and cannot be opened exclusively, nothing is written and the caller
                    // gets "Refresh RSI".
                    while (IsFileLocked(filename))
                    {
                        return "Refresh RSI";
                    }

                    using (stErr = new StreamWriter(filename))
                    {
                        // The request is written upper-cased, and the same upper-cased text is
                        // passed to GetRSIResponse. An unchanged file therefore matches it exactly
                        // and is not taken as the reply.
                        stErr.Write(InputRequest.ToUpper());
                        stErr.Close();
                    }
                    if (stErr != null)
                    {
                        stErr.Close();
                        stErr = null;
                    }

                    return GetRSIResponse(FilePath, inputrequestid, InputRequest.ToUpper());
                }
                catch (Exception ex)
                {
                    // A timeout or I/O error from GetRSIResponse also ends here and is returned as
                    // text rather than thrown.
                    return "Refresh RSI : " + ex.Message;
                }
                finally
                {
                    if (stErr != null)
                    {
                        stErr.Close();
                        stErr = null;
                    }
                }
            }
        }

        /// <summary>
        /// Waits for a reply under that name when no request was written there: any text is the reply.
        /// </summary>
        public string GetRSIResponse(string FilePath, string filename)
        {
            return GetRSIResponse(FilePath, filename, null);
        }

        /// <summary>
        /// Polls, pausing briefly between polls, until FilePath + filename + ".txt" exists, can be
        /// opened exclusively and no longer holds Request, the request written under that name. It
        /// then empties the whole folder and returns the reply. If no reply comes within a minute,
        /// it throws a TimeoutException.
        /// </summary>
        public string GetRSIResponse(string FilePath, string filename, string Request)
        {
            string responseMsg = "";
            StreamReader afterr = null;
            try
            {
                filename = FilePath + filename + ".txt";
                // The deadline is fixed on entry. With a 100 ms pause before each check, about 600
                // polls fit in the minute.
                DateTime WaitUntil = DateTime.Now.AddMinutes(1);
                while (true)
                {
                    System.Threading.Thread.Sleep(100);
                    if (DateTime.Now > WaitUntil)
                        throw new TimeoutException("No reply in " + filename + " within a minute");
                    if (File.Exists(filename))
                    {
                        // The file is read only after an exclusive open succeeds. A file held open
                        // elsewhere is passed over until the next poll.
                        if (!IsFileLocked(filename))
                        {
                            using (afterr = new StreamReader(filename))
                            {
                                responseMsg = afterr.ReadToEnd();
                                afterr.Close();
                            }
                            // Until the link answers, the file still holds the request.
                            if (responseMsg == Request)
                                continue;
                            // Once the text differs from the request, the whole FilePath folder is
                            // emptied, reply file included. responseMsg already holds the reply
                            // text.
                            DirectoryInfo directoryInfo = new DirectoryInfo(FilePath);
                            foreach (FileInfo file in directoryInfo.GetFiles())
                            {
                                try
                                {
                                    file.Delete();
                                }
                                catch { }
                            }
                            break;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (afterr != null)
                {
                    afterr.Close();
                    afterr = null;
                }
            }
            return responseMsg;
        }

        /// <summary>
        /// A missing file counts as unlocked. Any exception from the exclusive ReadWrite open
        /// counts as locked, whether a sharing violation or, for example, access denied. The test
        /// stream is closed before returning.
        /// </summary>
        public bool IsFileLocked(string filename)
        {
            FileStream stream = null;

            try
            {
                if (!File.Exists(filename)) return false;

                FileInfo file = new FileInfo(filename);
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (Exception ex)
            {
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
            return false;
        }
    }
}
