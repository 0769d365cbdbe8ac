using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Collections;
using GARLADOR.BLL;

namespace GARLADOR.ClaimProcess
{
    public class General
    {
        public System.Globalization.CultureInfo Culture;
        String ValueSeperator = "#_V_S_#";
        public string Messagesegment = "";
        public General()
        {
            Culture = new System.Globalization.CultureInfo(ReadConfig("DateCulture"));
        }

        public string IsValidDataType(string val, string checkField)
        {
            try
            {
                // Empty and repeated values always pass. An unknown format code also passes.
                if (val == "")
                    return "";
                if (val.Contains(ValueSeperator))
                    return "";

                if (checkField == "A")
                {
                    if (!Regex.IsMatch(val, "^[a-zA-Z]+$"))
                    {
                        return "Should be Contain only Alphabatical Char.";
                    }
                }
                else if (checkField == "N")
                {
                    try
                    {
                        if (String.IsNullOrEmpty(val))
                            return "";

                        decimal chk = decimal.Parse(val);
                        return "";
                    }
                    catch
                    {
                        return "Should be Numeric Value.";
                    }
                }
                else if (checkField == "D")
                {
                    try
                    {
                        if (String.IsNullOrEmpty(val))
                            return "";

                        decimal chk = decimal.Parse(val);
                        return "";
                    }
                    catch
                    {
                        return "Should be Numeric Value.";
                    }
                }

                return "";
            }
            catch
            {
                return "";
            }
        }

        public string ValidateSegment(Type MyType, object obj, DataTable dt)
        {
            String ERRMessage = String.Empty;
            String strTemp = "";

            object ObjTemp = Activator.CreateInstance(MyType);
            PropertyInfo[] MyPops = MyType.GetProperties();
            foreach (PropertyInfo pops in MyPops)
            {
                strTemp = "";
                // Component sequence properties are skipped for validation.
                if (pops.Name.ToLower().Contains("_Component_Sequence".ToLower()))
                {
                }
                else if (!pops.Name.Contains("_"))
                {
                    strTemp = pops.GetValue(obj, null) == null ? String.Empty : pops.GetValue(obj, null).ToString().Trim();

                    DataRow[] foundRows = dt.Select("FieldName ='" + pops.Name + "' and class='" + MyType.Name.ToString().Trim() + "'");

                    if (foundRows.Length < 1)
                    { }
                    else
                    {
                        // Repeated values are not checked or padded.
                        if (strTemp.Contains(ValueSeperator))
                        { continue; }

                        // Length rule for a field. For example, with a table length of 3, "ABCD"
                        // adds an error line, while "AB" is padded to 3 characters.
                        if (strTemp.Length > Convert.ToInt32(foundRows[0]["Length"].ToString().Trim().ToUpper()))
                        {

                            ERRMessage = ERRMessage + " - " + foundRows[0]["FieldDisplayName"].ToString().Trim()
                                + " length not allowed more than " + foundRows[0]["Length"].ToString().Trim() + " characters.\r\n";
                        }

                        String DataTypeString = IsValidDataType(strTemp, foundRows[0]["Format"].ToString().Trim().ToUpper());
                        if (DataTypeString != "")
                        {
                            ERRMessage = ERRMessage + " - " + foundRows[0]["FieldDisplayName"].ToString().Trim()
                                + " should be " + DataTypeString + " datatype.\r\n";
                        }

                        // Messagesegment grows on every call and is never reset in this class, so
                        // it accumulates across segments on the same instance.
                        if (foundRows[0]["Format"].ToString().Trim().ToUpper() == "A/N" || foundRows[0]["Format"].ToString().Trim().ToUpper() == "A")
                        {
                            Messagesegment = Messagesegment + FormatedValue("", "", true, strTemp, Convert.ToInt32(foundRows[0]["Length"].ToString().Trim()), FieldDataType.x, Convert.ToInt32(foundRows[0]["Length"].ToString().Trim()));
                        }
                        else if (foundRows[0]["Format"].ToString().Trim().ToUpper() == "N")
                        {
                            Messagesegment = Messagesegment + FormatedValue("", "", true, strTemp, Convert.ToInt32(foundRows[0]["Length"].ToString().Trim()), FieldDataType.Nine, Convert.ToInt32(foundRows[0]["Length"].ToString().Trim()));
                        }
                        else if (foundRows[0]["Format"].ToString().Trim().ToUpper() == "D")
                        {
                            Messagesegment = Messagesegment + FormatedValue("", "", true, strTemp, Convert.ToInt32(foundRows[0]["Length"].ToString().Trim()), FieldDataType.Nine, Convert.ToInt32(foundRows[0]["Length"].ToString().Trim()));
                        }
                        else if (foundRows[0]["Format"].ToString().Trim().ToUpper() == "Q")
                        {
                            Messagesegment = Messagesegment + FormatedValue("", "", true, strTemp, Convert.ToInt32(foundRows[0]["Length"].ToString().Trim()), FieldDataType.Nine, Convert.ToInt32(foundRows[0]["Length"].ToString().Trim()));
                        }

                    }
                }
            }
            return ERRMessage;
        }


        public string FormatamountForRead(string str, string prefix, DataTable DtMaster)
        {
            DataRow[] drA = DtMaster.Select("Type ='Amount_Format'");
            DataRow[] drAN = DtMaster.Select("Type ='Amount_Format_Negative'");
            String strLastChar = "";
            String cConvCharF = "";
            String decvalF = "";

            // The last character is a signed digit code from the Amount_Format tables. The
            // character before it becomes the first decimal digit. For example, with "123E", if E
            // maps to code 5 in the positive table, the result is 12.35.
            if (str.Length >= 2)
            {
                strLastChar = str.Substring(str.Length - 1, 1);
                foreach (DataRow dr in drA)
                {
                    if (dr["TransmitCode"].ToString().Trim().ToUpper() == strLastChar.Trim().ToUpper())
                    {
                        strLastChar = dr["Code"].ToString();
                        decvalF = "+";
                        break;
                    }
                }

                // The negative table is consulted only when the positive table has no match. A
                // match there makes the amount negative.
                if (decvalF == "")
                {
                    foreach (DataRow dr in drAN)
                    {
                        if (dr["TransmitCode"].ToString().Trim().ToUpper() == strLastChar.Trim().ToUpper())
                        {
                            decvalF = "-";
                            strLastChar = dr["Code"].ToString();
                            break;
                        }
                    }
                }


                // A positive sign is dropped, so the string passed to Convert.ToDecimal carries
                // only a minus sign when there is one.
                if (decvalF == "+")
                    decvalF = "";

                cConvCharF = "." + str.Substring(str.Length - 2, 1);

                return prefix + " $ " + Convert.ToDecimal(decvalF + str.Substring(0, str.Length - 2) + cConvCharF + strLastChar);
            }
            else if (str.Length == 1)
            {
                strLastChar = str.Substring(str.Length - 1, 1);

                decvalF = "";
                foreach (DataRow dr in drA)
                {
                    if (dr["TransmitCode"].ToString().Trim().ToUpper() == strLastChar.Trim().ToUpper())
                    {
                        strLastChar = dr["Code"].ToString();
                        decvalF = "+";
                        break;
                    }
                }

                if (decvalF == "")
                {
                    foreach (DataRow dr in drAN)
                    {
                        if (dr["TransmitCode"].ToString().Trim().ToUpper() == strLastChar.Trim().ToUpper())
                        {
                            decvalF = "-";
                            strLastChar = dr["Code"].ToString();
                            break;
                        }
                    }
                }


                if (decvalF == "+")
                    decvalF = "";
                // The one character is the cents digit, as in the longer form, so "E" gives 0.05.
                return prefix + " $ " + Convert.ToDecimal(decvalF + ".0" + strLastChar);
            }
            else if (str == "")
                return "";
            else
                return prefix + Convert.ToDecimal(str);
        }

        public string AddStringToLeft(string input, int len, string strtoadd)
        {
            // Pads on the left up to len and never truncates. For example, ("7", 3, "0") gives
            // "007". A multi-character pad adds one copy per missing character.
            int n = input.Length - len;
            if (input.Length < len)
            {
                for (int i = input.Length; i < len; i++)
                {
                    input = strtoadd + input;
                }
            }
            return input;
        }

        public string AddStringToRight(string input, int len, string strtoadd)
        {
            if (input.Length < len)
            {
                for (int i = input.Length; i < len; i++)
                {
                    input = input + strtoadd;
                }
            }
            return input;
        }

        public string GetSeperator(string Request)
        {
            // Turns literal tags into control characters 30, 28 and 29, then wraps the request in
            // characters 2 and 3.
            Request = Request.Replace("<1e>", char.ConvertFromUtf32(30))
                    .Replace("<1c>", char.ConvertFromUtf32(28))
                    .Replace("<1d>", char.ConvertFromUtf32(29));
            return char.ConvertFromUtf32(2) + Request + char.ConvertFromUtf32(3);
        }


        public string RemoveSpecialCharac(string Name, int digitlimit)
        {
            Name = (Name.Replace("\r\n", "").Replace("\r", "").Replace("\n", "")
                .Replace("*", "")
                .Replace("(", "")
                .Replace(")", "")
                .Replace(".", "")
                .Replace(",", "")
                .Replace("%", "")
                .Replace("`", "")
                .Replace("~", "")
                .Replace("^", "")
                .Replace("&", "")
                .Replace("$", "")
                .Replace("!", "")
                .Replace("-", "")
                .Replace("@", "")
                .Replace("$", "")
                .Replace("!", "")
                .Replace("'", "")
                .Replace("\"", "")
                .Replace(";", "")
                .Replace(":", "")
                .Replace("<", "")
                .Replace(">", "")
                .Replace(".", "")
                .Replace("/", "")
                .Replace("\\", "")
                .Replace("{", "")
                .Replace("}", "")
                .Replace("[", "")
                .Replace("]", "")
                .Replace("|", "")
                .Replace("=", "")
                .Replace("+", ""));

            // Truncation happens before Trim, so the result can be shorter than digitlimit.
            if (Name.Length > digitlimit)
            {
                Name = Name.Substring(0, digitlimit);
            }
            return Name.Trim();
        }

        public void WriteError(string ClassFile, string FunctionName, string ErrorMessage, Exception EX)
        {
            String Contentdata = "";
            try
            {
                var st = new StackTrace(EX, true);
                var stackFrames = st.GetFrames();

                String strPath = AppDomain.CurrentDomain.BaseDirectory + "Error";
                String strFolderPath = strPath;
                String strFile = @"\";

                // Errors go to one file per day, named dd-MM-yyyy.txt, in an Error folder under
                // the application base directory.
                String strFullPath = strFolderPath + strFile + DateTime.Now.Date.ToString("dd-MM-yyyy") + ".txt";



                Contentdata = "Class Name : " + ClassFile.Trim() + "\r\nFunction Name : " + FunctionName.Trim() + "\r\nError Message : " + ErrorMessage.Trim()
                + "\r\nDate : " + DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss tt") + "\r\n";


                // Line and file details appear only when symbol files are present.
                foreach (StackFrame stackFrame in stackFrames)
                {
                    Contentdata += "Stack Trace : " + stackFrame.GetFileName() + " | " + stackFrame.GetMethod().Name + " | "
                        + stackFrame.GetFileLineNumber() + " | "
                        + stackFrame.GetFileColumnNumber() + "\r\n";
                }

                Contentdata += "\r\n=========================================================\r\n\r\n";
                if (!Directory.Exists(strPath))
                    Directory.CreateDirectory(strPath);

                if (!File.Exists(strFullPath))
                    File.WriteAllText(strFullPath, Contentdata);
                else
                    File.AppendAllText(strFullPath, Contentdata);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public string GetSegmentForCOB(Type MyType, object obj)
        {
            object ObjTemp = Activator.CreateInstance(MyType, new object[] { "", "", "" });
            PropertyInfo[] MyPops = MyType.GetProperties();
            PropertyInfo SegSeprop = MyType.GetProperty("_FieldSeperator");
            String Fieldsep = SegSeprop.GetValue(obj, null).ToString();
            String[] spchar = { ValueSeperator };

            String strInput = "";
            String strFieldPrefix = "";
            String[] strFieldVal;

            PropertyInfo _SegmentSeperatorop = MyType.GetProperty("_SegmentSeperator");
            String _SegmentSeperator = _SegmentSeperatorop.GetValue(obj, null).ToString();

            String SegmentContent = "";
            String strTemp = "";
            String strContent = "";
            String strIns = "";
            String[] strOPAIQ = null;
            String[] strOPAI = null;
            String[] strOPPRAQ = null;
            String[] strOPPRA = null;
            String[] strBSQ = null;
            String[] strBS = null;
            int i = 0;

            PropertyInfo _FieldPrefixop;
            foreach (PropertyInfo pops in MyPops)
            {
                strTemp = "";
                strInput = "";
                strFieldVal = null;
                strFieldPrefix = "";

                // Properties whose names contain an underscore hold metadata such as prefixes and
                // separators and are never written as fields.
                if (!pops.Name.Contains("_"))
                {
                    strTemp = pops.GetValue(obj, null) == null ? String.Empty : pops.GetValue(obj, null).ToString().Trim();
                }

                if (!String.IsNullOrEmpty(strTemp))
                {
                    if (pops.Name == "SEGMENTIDENTIFICATION")
                    {
                        _FieldPrefixop = MyType.GetProperty("_" + pops.Name + "_FieldPrefix");
                        strIns = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + strTemp;
                    }
                    else
                    {
                        strInput = strTemp;

                        _FieldPrefixop = MyType.GetProperty("_" + pops.Name + "_FieldPrefix");
                        strFieldPrefix = "";

                        strFieldVal = strInput.ToUpper().Trim().Split(spchar, StringSplitOptions.None);

                        if (pops.Name == "OTHERPAYERAMOUNTPAIDQUALIFIER")
                        {
                            strOPAIQ = new String[strFieldVal.Length];
                            i = 0;
                            foreach (String s in strFieldVal)
                            {
                                strFieldPrefix = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                strOPAIQ[i] = strFieldPrefix;
                                i++;
                            }
                            SegmentContent += "$OTHERPAYERAMOUNTPAIDQUALIFIER$";
                        }
                        else if (pops.Name == "OTHERPAYERAMOUNTPAID")
                        {
                            strOPAI = new String[strFieldVal.Length];

                            i = 0;
                            foreach (String s in strFieldVal)
                            {
                                strFieldPrefix = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                strOPAI[i] = strFieldPrefix;
                                i++;
                            }

                        }
                        else if (pops.Name == "OTHERPAYERPATIENTRESPONSIBILITYAMOUNTQUALIFIER")
                        {
                            strOPPRAQ = new String[strFieldVal.Length];
                            i = 0;
                            foreach (String s in strFieldVal)
                            {
                                strFieldPrefix = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                strOPPRAQ[i] = strFieldPrefix;
                                i++;
                            }
                            SegmentContent += "$OTHERPAYERPATIENTRESPONSIBILITYAMOUNTQUALIFIER$";
                        }
                        else if (pops.Name == "OTHERPAYERPATIENTRESPONSIBILITYAMOUNT")
                        {
                            strOPPRA = new String[strFieldVal.Length];

                            i = 0;
                            foreach (String s in strFieldVal)
                            {
                                strFieldPrefix = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                strOPPRA[i] = strFieldPrefix;
                                i++;
                            }
                        }
                        else if (pops.Name == "BENEFITSTAGEQUALIFIER")
                        {
                            strBSQ = new String[strFieldVal.Length];

                            i = 0;
                            foreach (String s in strFieldVal)
                            {
                                strFieldPrefix = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                strBSQ[i] = strFieldPrefix;
                                i++;
                            }
                            SegmentContent += "$BENEFITSTAGEQUALIFIER$";
                        }
                        else if (pops.Name == "BENEFITSTAGEAMOUNT")
                        {
                            strBS = new String[strFieldVal.Length];

                            i = 0;
                            foreach (String s in strFieldVal)
                            {
                                strFieldPrefix = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                strBS[i] = strFieldPrefix;
                                i++;
                            }
                        }
                        else
                        {
                            if (strInput.ToUpper().Trim().Contains(spchar[0]))
                            {
                                foreach (String s in strFieldVal)
                                {
                                    strFieldPrefix = strFieldPrefix + Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                }
                                SegmentContent += strFieldPrefix;
                            }
                            else
                            {
                                SegmentContent = SegmentContent + Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + strTemp;
                            }
                        }
                    }
                }
            }
            i = 0;
            strContent = "";

            if (strOPAIQ != null)
            {
                foreach (String s in strOPAIQ)
                {
                    // Each amount array must have at least as many entries as its qualifier array,
                    // or the index goes out of range.
                    strContent = strContent + s + strOPAI[i];
                    i++;
                }
            }
            SegmentContent = SegmentContent.Replace("$OTHERPAYERAMOUNTPAIDQUALIFIER$", strContent);
            i = 0;
            strContent = "";

            if (strOPPRAQ != null)
            {
                foreach (String s in strOPPRAQ)
                {
                    strContent = strContent + s + strOPPRA[i];
                    i++;
                }
            }
            SegmentContent = SegmentContent.Replace("$OTHERPAYERPATIENTRESPONSIBILITYAMOUNTQUALIFIER$", strContent);
            i = 0;
            strContent = "";

            if (strBSQ != null)
            {
                foreach (String s in strBSQ)
                {
                    strContent = strContent + s + strBS[i];
                    i++;
                }
            }
            SegmentContent = SegmentContent.Replace("$BENEFITSTAGEQUALIFIER$", strContent);




            // This segment is prefixed only with the identification field, with no segment
            // separator in front of it.
            return SegmentContent.Trim() == string.Empty ? string.Empty : strIns + SegmentContent.Trim();
        }



        public string GetSegment(Type MyType, object obj)
        {
            object ObjTemp = Activator.CreateInstance(MyType, new object[] { "", "", "" });
            PropertyInfo[] MyPops = MyType.GetProperties();
            PropertyInfo SegSeprop = MyType.GetProperty("_FieldSeperator");

            String Fieldsep = SegSeprop.GetValue(obj, null).ToString();
            String[] spchar = { ValueSeperator };

            String strInput = "";
            String strFieldPrefix = "";
            String[] strFieldVal;


            PropertyInfo _SegmentSeperatorop = MyType.GetProperty("_SegmentSeperator");
            String _SegmentSeperator = _SegmentSeperatorop.GetValue(obj, null).ToString();

            String SegmentContent = "";
            String strTemp = "";
            String strIns = "";

            PropertyInfo _FieldPrefixop;
            foreach (PropertyInfo pops in MyPops)
            {
                strTemp = "";
                strInput = "";
                strFieldVal = null;
                strFieldPrefix = "";

                if (!pops.Name.Contains("_"))
                {
                    strTemp = pops.GetValue(obj, null) == null ? String.Empty : pops.GetValue(obj, null).ToString().Trim();
                }

                if (!String.IsNullOrEmpty(strTemp))
                {
                    if (pops.Name == "SEGMENTIDENTIFICATION")
                    {
                        _FieldPrefixop = MyType.GetProperty("_" + pops.Name + "_FieldPrefix");
                        strIns = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + strTemp;
                    }
                    else
                    {
                        strInput = strTemp;

                        _FieldPrefixop = MyType.GetProperty("_" + pops.Name + "_FieldPrefix");
                        // A repeated value is written as one prefixed field per part, all
                        // upper-cased.
                        if (strInput.ToUpper().Trim().Contains(spchar[0]))
                        {
                            strFieldPrefix = "";
                            strFieldVal = strInput.ToUpper().Trim().Split(spchar, StringSplitOptions.None);
                            foreach (String s in strFieldVal)
                            {
                                strFieldPrefix = strFieldPrefix + Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                            }
                            SegmentContent += strFieldPrefix;
                        }
                        else
                        {
                            SegmentContent = SegmentContent + Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + strTemp;
                        }
                    }
                }
            }

            // Returns "" when only the identification field was set, so empty segments are left
            // out of the message.
            return SegmentContent.Trim() == string.Empty ? string.Empty : _SegmentSeperator + strIns + SegmentContent.Trim();
        }

        public string GetSegmentForAdditionalDocument(Type MyType, object obj)
        {

            object ObjTemp = Activator.CreateInstance(MyType, new object[] { "", "", "" });
            PropertyInfo[] MyPops = MyType.GetProperties();
            PropertyInfo SegSeprop = MyType.GetProperty("_FieldSeperator");
            String Fieldsep = SegSeprop.GetValue(obj, null).ToString();
            String[] spchar = { ValueSeperator };

            String strInput = "";
            String strFieldPrefix = "";
            String[] strFieldVal;

            PropertyInfo _SegmentSeperatorop = MyType.GetProperty("_SegmentSeperator");
            String _SegmentSeperator = _SegmentSeperatorop.GetValue(obj, null).ToString();

            String SegmentContent = "";
            String strTemp = "";
            String strContent = "";
            String strIns = "";
            String[] strQD = null;
            String[] strPR = null;
            String[] strDAR = null;
            String[] strAR = null;
            String[] strA = null;
            String[] stra = null;
            String stra1 = "";
            int i = 0;

            PropertyInfo _FieldPrefixop;
            foreach (PropertyInfo pops in MyPops)
            {
                strTemp = "";
                strInput = "";
                strFieldVal = null;
                strFieldPrefix = "";

                if (!pops.Name.Contains("_"))
                {
                    strTemp = pops.GetValue(obj, null) == null ? String.Empty : pops.GetValue(obj, null).ToString().Trim();
                }

                if (!String.IsNullOrEmpty(strTemp))
                {
                    if (pops.Name == "SEGMENTIDENTIFICATION")
                    {
                        _FieldPrefixop = MyType.GetProperty("_" + pops.Name + "_FieldPrefix");
                        strIns = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + strTemp;
                    }
                    else
                    {
                        strInput = strTemp;

                        _FieldPrefixop = MyType.GetProperty("_" + pops.Name + "_FieldPrefix");
                        strFieldPrefix = "";

                        strFieldVal = strInput.ToUpper().Trim().Split(spchar, StringSplitOptions.None);

                        if (pops.Name == "QUESTIONNUMBERLETTER")
                        {
                            strQD = new String[strFieldVal.Length];

                            i = 0;
                            foreach (String s in strFieldVal)
                            {
                                // Empty repeat entries are kept as "" so indexes stay aligned
                                // across the question arrays.
                                if (!String.IsNullOrEmpty(s))
                                {
                                    strFieldPrefix = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                }
                                else
                                {
                                    strFieldPrefix = "";
                                }
                                strQD[i] = strFieldPrefix;
                                i++;
                            }
                            SegmentContent += "$QUESTIONNUMBERLETTER$";
                        }
                        else if (pops.Name == "QUESTIONPERCENTRESPONSE")
                        {
                            strPR = new String[strFieldVal.Length];

                            i = 0;
                            foreach (String s in strFieldVal)
                            {
                                if (!String.IsNullOrEmpty(s))
                                {
                                    strFieldPrefix = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                }
                                else
                                {
                                    strFieldPrefix = "";
                                }
                                strPR[i] = strFieldPrefix;
                                i++;
                            }
                        }
                        else if (pops.Name == "QUESTIONDATERESPONSE")
                        {
                            strDAR = new String[strFieldVal.Length];

                            i = 0;
                            foreach (String s in strFieldVal)
                            {
                                if (!String.IsNullOrEmpty(s))
                                {
                                    strFieldPrefix = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                }
                                else
                                {
                                    strFieldPrefix = "";
                                }
                                strDAR[i] = strFieldPrefix;
                                i++;
                            }
                        }
                        else if (pops.Name == "QUESTIONDOLLARAMOUNTRESPONSE")
                        {
                            strAR = new String[strFieldVal.Length];
                            i = 0;
                            foreach (String s in strFieldVal)
                            {
                                if (!String.IsNullOrEmpty(s))
                                {
                                    strFieldPrefix = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                }
                                else
                                {
                                    strFieldPrefix = "";
                                }
                                strAR[i] = strFieldPrefix;
                                i++;
                            }
                        }
                        else if (pops.Name == "QUESTIONNUMERICRESPONSE")
                        {
                            strA = new String[strFieldVal.Length];
                            i = 0;
                            foreach (String s in strFieldVal)
                            {
                                if (!String.IsNullOrEmpty(s))
                                {
                                    strFieldPrefix = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                }
                                else
                                {
                                    strFieldPrefix = "";
                                }
                                strA[i] = strFieldPrefix;
                                i++;
                            }
                        }
                        else if (pops.Name == "QUESTIONALPHANUMERICRESPONSE")
                        {
                            stra = new String[strFieldVal.Length];
                            i = 0;
                            foreach (String s in strFieldVal)
                            {
                                if (!String.IsNullOrEmpty(s))
                                {
                                    strFieldPrefix = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                }
                                else
                                {
                                    strFieldPrefix = "";
                                }
                                stra[i] = strFieldPrefix;
                                i++;
                            }
                        }
                        else if (pops.Name == "QUESTIONNUMBERLETTERCOUNT")
                        {
                            // Only the count prefix is stored here. The number itself is filled in
                            // after the loop, from the count of non-empty question entries.
                            stra1 = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString();
                            SegmentContent += "$QUESTIONNUMBERLETTERCOUNT$";
                        }
                        else
                        {
                            if (strInput.ToUpper().Trim().Contains(spchar[0]))
                            {
                                foreach (String s in strFieldVal)
                                {
                                    strFieldPrefix = strFieldPrefix + Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                }
                                SegmentContent += strFieldPrefix;
                            }
                            else
                            {
                                SegmentContent = SegmentContent + Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + strTemp;
                            }
                        }
                    }
                }
            }
            i = 0;
            int iq = 0;
            strContent = "";

            if (strQD != null)
            {
                foreach (String s in strQD)
                {
                    // Empty question entries are skipped and not counted in i, while iq walks
                    // every entry, so each question is paired with the answers at its own index.
                    if (!String.IsNullOrEmpty(s))
                    {
                        strContent = strContent
                                    + s
                                    + GetArrayValue(strPR, iq)
                                    + GetArrayValue(strDAR, iq)
                                    + GetArrayValue(strAR, iq)
                                    + GetArrayValue(strA, iq)
                                    + GetArrayValue(stra, iq);
                        i++;
                    }
                    iq++;
                }
            }

            SegmentContent = SegmentContent
                                .Replace("$QUESTIONNUMBERLETTER$", strContent)
                                .Replace("$QUESTIONNUMBERLETTERCOUNT$", i <= 0 ? "" : stra1 + i.ToString());

            return SegmentContent.Trim() == string.Empty ? string.Empty : _SegmentSeperator + strIns + SegmentContent.Trim();


        }


        /// <summary>
        /// Returns "" for a null array or an index past its end, so shorter parallel arrays just
        /// omit the trailing fields.
        /// </summary>
        private String GetArrayValue(String[] arr, int count)
        {
            try
            {
                if (arr == null)
                    return "";
                else
                {
                    if (arr.Length - 1 < count)
                    {
                        return "";
                    }

                    else
                    {
                        return arr[count].Trim();
                    }
                }
            }
            catch { return ""; }

        }


        public string GetSegmentForClinical(Type MyType, object obj)
        {
            object ObjTemp = Activator.CreateInstance(MyType, new object[] { "", "", "" });
            PropertyInfo[] MyPops = MyType.GetProperties();
            PropertyInfo SegSeprop = MyType.GetProperty("_FieldSeperator");
            String Fieldsep = SegSeprop.GetValue(obj, null).ToString();
            String[] spchar = { ValueSeperator };

            String strInput = "";
            String strFieldPrefix = "";
            String[] strFieldVal;

            PropertyInfo _SegmentSeperatorop = MyType.GetProperty("_SegmentSeperator");
            String _SegmentSeperator = _SegmentSeperatorop.GetValue(obj, null).ToString();

            String SegmentContent = "";
            String strTemp = "";
            String strIns = "";
            String[] strDQ = null;
            String[] strMD = null;
            String[] strMT = null;
            String[] strMTime = null;
            String[] strMDI = null;
            String[] strMU = null;
            String[] strMV1 = null;
            String strMDC2 = "";
            int i = 0;
            String strCIC1 = "";

            PropertyInfo _FieldPrefixop;
            foreach (PropertyInfo pops in MyPops)
            {
                strTemp = "";
                strInput = "";
                strFieldVal = null;
                strFieldPrefix = "";

                if (!pops.Name.Contains("_"))
                {
                    strTemp = pops.GetValue(obj, null) == null ? String.Empty : pops.GetValue(obj, null).ToString().Trim();
                }

                if (!String.IsNullOrEmpty(strTemp))
                {
                    if (pops.Name == "SEGMENTIDENTIFICATION")
                    {
                        _FieldPrefixop = MyType.GetProperty("_" + pops.Name + "_FieldPrefix");
                        strIns = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + strTemp;
                    }
                    else
                    {
                        strInput = strTemp;

                        _FieldPrefixop = MyType.GetProperty("_" + pops.Name + "_FieldPrefix");
                        strFieldPrefix = "";

                        strFieldVal = strInput.ToUpper().Trim().Split(spchar, StringSplitOptions.None);

                        if (pops.Name == "DIAGNOSISCODEQUALIFIER")
                        {
                            strDQ = new String[strFieldVal.Length];

                            i = 0;
                            foreach (String s in strFieldVal)
                            {
                                if (!String.IsNullOrEmpty(s))
                                {
                                    strFieldPrefix = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                }
                                else
                                {
                                    strFieldPrefix = "";
                                }
                                strDQ[i] = strFieldPrefix;
                                i++;
                            }
                            SegmentContent += "$DIAGNOSISCODEQUALIFIER$";
                        }
                        else if (pops.Name == "DIAGNOSISCODE")
                        {
                            strMD = new String[strFieldVal.Length];

                            i = 0;
                            foreach (String s in strFieldVal)
                            {
                                if (!String.IsNullOrEmpty(s))
                                {
                                    strFieldPrefix = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                }
                                else
                                {
                                    strFieldPrefix = "";
                                }
                                strMD[i] = strFieldPrefix;
                                i++;
                            }
                        }
                        else if (pops.Name == "DIAGNOSISCODECOUNT")
                        {
                            strMDC2 = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString();
                            SegmentContent += "$DIAGNOSISCODECOUNT$";
                        }
                        else if (pops.Name == "CLINICALINFORMATIONCOUNTER")
                        {
                            strCIC1 = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString();
                            SegmentContent += "$CLINICALINFORMATIONCOUNTER$";
                        }
                        else if (pops.Name == "MEASUREMENTDATE")
                        {
                            strMT = new String[strFieldVal.Length];
                            i = 0;
                            foreach (String s in strFieldVal)
                            {
                                if (!String.IsNullOrEmpty(s))
                                {
                                    strFieldPrefix = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                }
                                else
                                {
                                    strFieldPrefix = "";
                                }
                                strMT[i] = strFieldPrefix;
                                i++;
                            }
                        }
                        else if (pops.Name == "MEASUREMENTTIME")
                        {
                            strMTime = new String[strFieldVal.Length];
                            i = 0;
                            foreach (String s in strFieldVal)
                            {
                                if (!String.IsNullOrEmpty(s))
                                {
                                    strFieldPrefix = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                }
                                else
                                {
                                    strFieldPrefix = "";
                                }
                                strMTime[i] = strFieldPrefix;
                                i++;
                            }
                        }
                        else if (pops.Name == "MEASUREMENTDIMENSION")
                        {
                            strMDI = new String[strFieldVal.Length];
                            i = 0;
                            foreach (String s in strFieldVal)
                            {
                                if (!String.IsNullOrEmpty(s))
                                {
                                    strFieldPrefix = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                }
                                else
                                {
                                    strFieldPrefix = "";
                                }
                                strMDI[i] = strFieldPrefix;
                                i++;
                            }
                        }
                        else if (pops.Name == "MEASUREMENTUNIT")
                        {
                            strMU = new String[strFieldVal.Length];
                            i = 0;
                            foreach (String s in strFieldVal)
                            {
                                if (!String.IsNullOrEmpty(s))
                                {
                                    strFieldPrefix = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                }
                                else
                                {
                                    strFieldPrefix = "";
                                }
                                strMU[i] = strFieldPrefix;
                                i++;
                            }
                        }
                        else if (pops.Name == "MEASUREMENTVALUE")
                        {
                            strMV1 = new String[strFieldVal.Length];
                            i = 0;
                            foreach (String s in strFieldVal)
                            {
                                if (!String.IsNullOrEmpty(s))
                                {
                                    strFieldPrefix = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                }
                                else
                                {
                                    strFieldPrefix = "";
                                }
                                strMV1[i] = strFieldPrefix;
                                i++;
                            }
                        }
                        else
                        {
                            if (strInput.ToUpper().Trim().Contains(spchar[0]))
                            {
                                foreach (String s in strFieldVal)
                                {
                                    strFieldPrefix = strFieldPrefix + Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                }
                                SegmentContent += strFieldPrefix;
                            }
                            else
                            {
                                SegmentContent = SegmentContent + Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + strTemp;
                            }
                        }
                    }
                }
            }
            i = 0;
            int idq = 0;
            strTemp = "";
            if (strDQ != null)
            {
                foreach (String s in strDQ)
                {
                    // Empty qualifier entries are skipped. i counts the qualifiers actually
                    // written and becomes the diagnosis count value; idq walks every entry, so
                    // each qualifier is paired with the diagnosis code at its own index.
                    if (s.Trim() != "")
                    {
                        strTemp = strTemp + s + GetArrayValue(strMD, idq);
                        i++;
                    }
                    idq++;
                }
            }
            if (i > 0)
            {
                SegmentContent = SegmentContent
                        .Replace("$DIAGNOSISCODEQUALIFIER$", strTemp)
                        .Replace("$DIAGNOSISCODECOUNT$", strMDC2 + i.ToString());
            }
            else
            {
                SegmentContent = SegmentContent
                        .Replace("$DIAGNOSISCODEQUALIFIER$", "")
                        .Replace("$DIAGNOSISCODECOUNT$", "");
            }

            i = 0;
            strTemp = "";
            int icount = 0;
            String str1 = "";
            String str2 = "";
            String str3 = "";
            String str4 = "";
            String str5 = "";
            if (strMT != null)
            {
                foreach (String s in strMT)
                {
                    str1 = s;

                    str2 = GetArrayValue(strMTime, icount);
                    str3 = GetArrayValue(strMDI, icount);
                    str4 = GetArrayValue(strMU, icount);
                    str5 = GetArrayValue(strMV1, icount);
                    // A measurement group is written when any of its five parts is present. Its
                    // counter is numbered from 1 over the written groups only, while icount still
                    // walks every index.
                    if (!String.IsNullOrEmpty(str1) || !String.IsNullOrEmpty(str2) || !String.IsNullOrEmpty(str3) || !String.IsNullOrEmpty(str4) || !String.IsNullOrEmpty(str5))
                    {

                        strTemp = strTemp + strCIC1 + (i + 1).ToString() + str1 + str2 + str3 + str4 + str5;
                        i++;

                    }

                    icount++;
                }
            }

            SegmentContent = SegmentContent
                                .Replace("$CLINICALINFORMATIONCOUNTER$", strTemp);

            return SegmentContent.Trim() == string.Empty ? string.Empty : _SegmentSeperator + strIns + SegmentContent.Trim();


        }
        public string GetSegmentForCompund(Type MyType, object obj)
        {

            object ObjTemp = Activator.CreateInstance(MyType, new object[] { "", "", "" });
            PropertyInfo[] MyPops = MyType.GetProperties();
            PropertyInfo SegSeprop = MyType.GetProperty("_FieldSeperator");
            String Fieldsep = SegSeprop.GetValue(obj, null).ToString();
            String[] spchar = { ValueSeperator };

            String strInput = "";
            String strFieldPrefix = "";
            String[] strFieldVal;

            PropertyInfo _SegmentSeperatorop = MyType.GetProperty("_SegmentSeperator");
            String _SegmentSeperator = _SegmentSeperatorop.GetValue(obj, null).ToString();

            String SegmentContent = "";
            String strTemp = "";
            String strContent = "";
            String strIns = "";
            String[] strCPQ = null;
            String[] strCPI = null;
            String[] strCIQ = null;
            String[] strCDC = null;
            String[] strBC = null;
            String[] strMCC = null;
            String[] strMC = null;
            int i = 0;

            PropertyInfo _FieldPrefixop;
            foreach (PropertyInfo pops in MyPops)
            {
                strTemp = "";
                strInput = "";
                strFieldVal = null;
                strFieldPrefix = "";

                if (!pops.Name.Contains("_"))
                {
                    strTemp = pops.GetValue(obj, null) == null ? String.Empty : pops.GetValue(obj, null).ToString().Trim();
                }

                if (!String.IsNullOrEmpty(strTemp))
                {
                    if (pops.Name == "SEGMENTIDENTIFICATION")
                    {
                        _FieldPrefixop = MyType.GetProperty("_" + pops.Name + "_FieldPrefix");
                        strIns = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + strTemp;
                    }
                    else
                    {
                        strInput = strTemp;

                        _FieldPrefixop = MyType.GetProperty("_" + pops.Name + "_FieldPrefix");
                        strFieldPrefix = "";

                        strFieldVal = strInput.ToUpper().Trim().Split(spchar, StringSplitOptions.None);

                        if (pops.Name == "COMPOUNDPRODUCTIDQUALIFIER")
                        {
                            strCPQ = new String[strFieldVal.Length];

                            i = 0;
                            foreach (String s in strFieldVal)
                            {
                                if (!String.IsNullOrEmpty(s))
                                {
                                    strFieldPrefix = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                }
                                else
                                {
                                    strFieldPrefix = "";
                                }
                                strCPQ[i] = strFieldPrefix;
                                i++;
                            }
                            SegmentContent += "$COMPOUNDPRODUCTIDQUALIFIER$";
                        }
                        else if (pops.Name == "COMPOUNDPRODUCTID")
                        {
                            strCPI = new String[strFieldVal.Length];

                            i = 0;
                            foreach (String s in strFieldVal)
                            {
                                if (!String.IsNullOrEmpty(s))
                                {
                                    strFieldPrefix = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                }
                                else
                                {
                                    strFieldPrefix = "";
                                }
                                strCPI[i] = strFieldPrefix;
                                i++;
                            }
                        }
                        else if (pops.Name == "COMPOUNDINGREDIENTQUANTITY")
                        {
                            strCIQ = new String[strFieldVal.Length];

                            i = 0;
                            foreach (String s in strFieldVal)
                            {
                                if (!String.IsNullOrEmpty(s))
                                {
                                    strFieldPrefix = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                }
                                else
                                {
                                    strFieldPrefix = "";
                                }
                                strCIQ[i] = strFieldPrefix;
                                i++;
                            }
                        }
                        else if (pops.Name == "COMPOUNDINGREDIENTDRUGCOST")
                        {
                            strCDC = new String[strFieldVal.Length];

                            i = 0;
                            foreach (String s in strFieldVal)
                            {
                                if (!String.IsNullOrEmpty(s))
                                {
                                    strFieldPrefix = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                }
                                else
                                {
                                    strFieldPrefix = "";
                                }
                                strCDC[i] = strFieldPrefix;
                                i++;
                            }
                        }
                        else if (pops.Name == "COMPOUNDINGREDIENTBASISOFCOSTDETERMINATION")
                        {
                            strBC = new String[strFieldVal.Length];

                            i = 0;
                            foreach (String s in strFieldVal)
                            {
                                if (!String.IsNullOrEmpty(s))
                                {
                                    strFieldPrefix = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                }
                                else
                                {
                                    strFieldPrefix = "";
                                }
                                strBC[i] = strFieldPrefix;
                                i++;
                            }
                        }
                        else if (pops.Name == "COMPOUNDINGREDIENTMODIFIERCODECOUNT")
                        {
                            strMCC = new String[strFieldVal.Length];

                            i = 0;
                            foreach (String s in strFieldVal)
                            {
                                if (!String.IsNullOrEmpty(s))
                                {
                                    // Each present entry gets a count of 1, whatever its value.
                                    strFieldPrefix = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + "1";
                                }
                                else
                                {
                                    strFieldPrefix = "";
                                }
                                strMCC[i] = strFieldPrefix;
                                i++;
                            }
                        }
                        else if (pops.Name == "COMPOUNDINGREDIENTMODIFIERCODE")
                        {
                            strMC = new String[strFieldVal.Length];

                            i = 0;
                            foreach (String s in strFieldVal)
                            {
                                if (!String.IsNullOrEmpty(s))
                                {
                                    strFieldPrefix = Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                }
                                else
                                {
                                    strFieldPrefix = "";
                                }
                                strMC[i] = strFieldPrefix;
                                i++;
                            }
                        }
                        else
                        {
                            if (strInput.ToUpper().Trim().Contains(spchar[0]))
                            {
                                foreach (String s in strFieldVal)
                                {
                                    strFieldPrefix = strFieldPrefix + Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + s.Trim();
                                }
                                SegmentContent += strFieldPrefix;
                            }
                            else
                            {
                                SegmentContent = SegmentContent + Fieldsep + _FieldPrefixop.GetValue(obj, null).ToString() + strTemp;
                            }
                        }
                    }
                }

            }

            i = 0;
            strContent = "";


            if (strCPQ != null)
            {
                foreach (String s in strCPQ)
                {
                    strContent = strContent
                                + s
                                + GetArrayValue(strCPI, i)
                                + GetArrayValue(strCIQ, i)
                                + GetArrayValue(strCDC, i)
                                + GetArrayValue(strBC, i)
                                + getarray(strMCC == null ? "" : strMCC[0], strMC, i);
                    i++;
                }
            }

            SegmentContent = SegmentContent
                                .Replace("$COMPOUNDPRODUCTIDQUALIFIER$", strContent);

            return SegmentContent.Trim() == string.Empty ? string.Empty : _SegmentSeperator + strIns + SegmentContent.Trim();
        }

        private String getarray(String countfield, String[] arr, int Icount)
        {
            try
            {
                if (arr == null)
                    return "";
                else
                {
                    if (arr.Length - 1 < Icount)
                    {
                        return "";
                    }
                    else
                    {
                        // An empty modifier drops its count field too.
                        if (arr[Icount].ToString().Trim() == "")
                        {
                            return "";
                        }
                        return countfield + arr[Icount].ToString();
                    }


                }
            }
            catch
            {
                return "";
            }
        }
        public string FormatedValue(string Seperator, string FieldPrefix, bool IsTruncated, string Input, int InputLength, FieldDataType FieldDataType, int FieldLength)
        {
            string Datatype_X_SpaceChar = ReadConfig("Datatype_X_SpaceChar");
            string Datatype_Nine_SpaceChar = ReadConfig("Datatype_Nine_SpaceChar");

            // When IsTruncated is false, the value is passed through unpadded and an empty value
            // drops the whole field, separator and prefix included. When true, the value is padded
            // to FieldLength.
            if (!IsTruncated)
            {
                if (String.IsNullOrEmpty(Input))
                {
                    return String.Empty;
                }
                else
                {
                    return Seperator + FieldPrefix + Input;
                }

            }
            else
            {
                // Alphanumeric values are padded on the right and numeric values on the left, with
                // the fill characters taken from the resources.
                if (FieldDataType == FieldDataType.x)
                {
                    return Seperator + FieldPrefix + AddStringToRight(Input, FieldLength, Datatype_X_SpaceChar);// Fill Input data in Field Length
                }
                else if (FieldDataType == FieldDataType.Nine)
                {
                    return Seperator + FieldPrefix + AddStringToLeft(Input, FieldLength, Datatype_Nine_SpaceChar);
                }
                else
                {
                    return Seperator + FieldPrefix + Input;
                }
            }
        }

        public string ReadConfig(string Key)
        {
            try
            {
                // Settings come from the embedded resource. A missing key or any lookup failure
                // gives "".
                System.Resources.ResourceManager _Resource = new System.Resources.ResourceManager("GARLADOR.ClaimProcess.Resource", System.Reflection.Assembly.GetExecutingAssembly());
                if (_Resource.GetString(Key) != null)
                {
                    return _Resource.GetString(Key).ToString();
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                return "";
            }

        }

        public System.Collections.ArrayList ExtactResponse_old(string Response)
        {
            System.Collections.ArrayList ClassNameInfo = new System.Collections.ArrayList();
            System.Collections.ArrayList NFinalInfo = new System.Collections.ArrayList();
            System.Collections.ArrayList ObjTemp = new System.Collections.ArrayList();
            String sg = Response.Trim();
            String strfoundClass = "";
            String[] ClassName;
            ResponseHeader obj00;

            sg = sg.Replace(ReadConfig("STX"), "");
            sg = sg.Replace(ReadConfig("ETX"), "");

            obj00 = new ResponseHeader();
            if (sg.Length > obj00.TotalWidth())
            {
                strfoundClass = sg.Substring(0, obj00.TotalWidth());
                obj00.ReadSegment(strfoundClass);
                sg = sg.Replace(strfoundClass, "");
                NFinalInfo.Add(obj00);
            }

            ClassName = (ReadConfig("SegmentID").Trim().ToUpper()).Split(Convert.ToChar(","));

            int indx;

            foreach (String s in ClassName)
            {
                strfoundClass = "AM" + AddStringToLeft(s, 2, "0");

                if (sg.Contains(strfoundClass))
                {
                    ClassNameInfo.Add(strfoundClass);
                }
            }
            ObjTemp = GetClassInfo(ClassNameInfo, sg);

            for (indx = 0; indx < ObjTemp.Count; indx++)
            {
                NFinalInfo.Add(CreateClassByName(((ClassInfo)ObjTemp[indx]).ClassName.ToString(), ((ClassInfo)ObjTemp[indx]).ClassProperties.ToString()));

            }

            return NFinalInfo;
        }
        public System.Collections.ArrayList TestingResponse()
        {
            System.Collections.ArrayList ObjTemp = new System.Collections.ArrayList();
            String str1 = "Response_DUR_PPS,ResponseClaim";
            Type MyType;
            object ObjTemp1;
            PropertyInfo[] MyPops;
            System.Collections.ArrayList NFinalInfo = new System.Collections.ArrayList();
            foreach (String s in str1.Split(','))
            {
                MyType = Type.GetType("GARLADOR.ClaimProcess." + s);
                ObjTemp1 = Activator.CreateInstance(MyType);

                MyPops = MyType.GetProperties();

                foreach (PropertyInfo pops in MyPops)
                {
                    pops.SetValue(ObjTemp1, "123546879115689", null);
                }

                ObjTemp.Add(ObjTemp1);

            }

            return ObjTemp;
        }

        public System.Collections.ArrayList ExtactResponse1(string Response)
        {
            System.Collections.ArrayList ClassNameInfo = new System.Collections.ArrayList();
            System.Collections.ArrayList NFinalInfo = new System.Collections.ArrayList();
            System.Collections.ArrayList ObjTemp = new System.Collections.ArrayList();

            GARLADOR.ClaimProcess.Classes.ResponseEligibility obj = new GARLADOR.ClaimProcess.Classes.ResponseEligibility();

            obj.ReadSegment(Response);
            NFinalInfo.Add(obj);
            return NFinalInfo;
        }

        public System.Collections.ArrayList ExtactResponse(string Response)
        {
            System.Collections.ArrayList ClassNameInfo = new System.Collections.ArrayList();
            System.Collections.ArrayList NFinalInfo = new System.Collections.ArrayList();
            System.Collections.ArrayList ObjTemp = new System.Collections.ArrayList();

            GARLADOR.ClaimProcess.Classes.ResponseClaimElements obj = new GARLADOR.ClaimProcess.Classes.ResponseClaimElements();

            obj.ReadSegment(Response);
            NFinalInfo.Add(obj);
            return NFinalInfo;
        }

        public System.Collections.ArrayList ExtactResponseForDetail(string Response)
        {
            System.Collections.ArrayList ClassNameInfo = new System.Collections.ArrayList();
            System.Collections.ArrayList NFinalInfo = new System.Collections.ArrayList();
            System.Collections.ArrayList ObjTemp = new System.Collections.ArrayList();

            GARLADOR.ClaimProcess.Classes.ResponseOfDetailRecords obj = new GARLADOR.ClaimProcess.Classes.ResponseOfDetailRecords();

            obj.ReadSegment(Response);
            NFinalInfo.Add(obj);
            return NFinalInfo;
        }


        public System.Collections.ArrayList ExtactResponseForDetailedRecord(string Response)
        {
            System.Collections.ArrayList ClassNameInfo = new System.Collections.ArrayList();
            System.Collections.ArrayList NFinalInfo = new System.Collections.ArrayList();
            System.Collections.ArrayList ObjTemp = new System.Collections.ArrayList();

            GARLADOR.ClaimProcess.Classes.ResponseOfDetailedRecordRecords obj = new GARLADOR.ClaimProcess.Classes.ResponseOfDetailedRecordRecords();

            obj.ReadSegment(Response);
            NFinalInfo.Add(obj);
            return NFinalInfo;
        }
        public bool IsResponseAccepted(string Response, string Type, String RxID, bool iscob, String PatientInsPlanID, ClsGeneral gen)
        {
            return CheckResponseStatus(ExtactResponse(Response), Type, RxID, iscob, PatientInsPlanID, gen);
        }
        public System.Collections.ArrayList ExtactRequest1(string Request, DateTime serverdate)
        {
            System.Collections.ArrayList ClassNameInfo = new System.Collections.ArrayList();
            System.Collections.ArrayList NFinalInfo = new System.Collections.ArrayList();
            System.Collections.ArrayList ObjTemp = new System.Collections.ArrayList();
            String sg = Request.Trim();
            String strfoundClass = "";
            String strSegments = "";
            String[] ClassName;

            ClassName = ReadConfig("SegmentID").Trim().ToUpper().Split(Convert.ToChar(","));

            MessageDestination objmd;
            GARLADOR.ClaimProcess.ProviderInfo objp;
            GARLADOR.ClaimProcess.Classes.BeneficiaryInformationUpdate objb;
            object ObjTemp1;
            String SegSep = ReadConfig("SegSep");
            String FieldSep = ReadConfig("FieldSep");
            String GroupSep = ReadConfig("GroupSep");
            sg = sg.Replace(char.ConvertFromUtf32(2), "")
                    .Replace(char.ConvertFromUtf32(3), "");
            objmd = new MessageDestination();
            objp = new GARLADOR.ClaimProcess.ProviderInfo();
            objb = new GARLADOR.ClaimProcess.Classes.BeneficiaryInformationUpdate();

            objmd._ServerDate = serverdate;
            if (sg.Length > objmd.TotalWidth())
            {
                // The fixed-width headers are cut off in order. Each one is read only when the
                // remaining text is longer than its width, the last one when it is at least its
                // width. Replace removes every copy of the header text, not just the leading one.
                strfoundClass = sg.Substring(0, objmd.TotalWidth());
                objmd.ReadSegment(strfoundClass);
                sg = sg.Replace(strfoundClass, "");
                NFinalInfo.Add(objmd);
            }

            if (sg.Length > objp.TotalWidth())
            {
                strfoundClass = sg.Substring(0, objp.TotalWidth());
                objp.ReadSegment(strfoundClass);
                sg = sg.Replace(strfoundClass, "");
                NFinalInfo.Add(objp);
            }

            if (sg.Length >= objb.TotalWidth())
            {
                strfoundClass = sg.Substring(0, objb.TotalWidth());
                objb.ReadSegment(strfoundClass);
                sg = sg.Replace(strfoundClass, "");
                NFinalInfo.Add(objb);
            }
            foreach (char c in sg.ToCharArray())
            {
                // Each control character is mapped to its configured separator text, so the split
                // below works on readable tokens. Characters 30, 29 and 28 become the segment,
                // group and field separators.
                if ((byte)c == 30)
                {
                    strSegments += SegSep;
                }
                else if ((byte)c == 29)
                {
                    strSegments += GroupSep;
                }
                else if ((byte)c == 28)
                {
                    strSegments += FieldSep;
                }
                else
                {
                    strSegments += c.ToString();
                }

            }
            strSegments = strSegments.ToUpper();
            // If there is no segment separator, the payload is read as one run of text cut at the
            // known segment ids (the else branch below).
            if (strSegments.ToUpper().Contains(SegSep.ToUpper()))
            {
                SegSep = SegSep.ToUpper();
                FieldSep = FieldSep.ToUpper();
                GroupSep = GroupSep.ToUpper();
                String[] LoopVal = { SegSep };
                String[] LoopVal1 = { FieldSep };
                String strClassName = "";
                foreach (String strTemp in strSegments.ToUpper().Split(LoopVal, StringSplitOptions.None))
                {
                    if (strTemp != string.Empty)
                    {
                        ObjTemp1 = null;
                        strClassName = "";
                        foreach (String strTemp1 in strTemp.ToUpper().Split(LoopVal1, StringSplitOptions.None))
                        {
                            if (strTemp1 != string.Empty)
                            {
                                // Group-separator tags are dropped from each field before the
                                // field is read.
                                strClassName = strTemp1.Replace("<1D>", "").Replace("<1d>", "");
                                if (ObjTemp1 == null)
                                {
                                    // The first non-empty field of four characters that contains
                                    // "AM" picks the class. Fields before it are ignored.
                                    if (strClassName.Contains("AM") && strClassName.Length == 4)
                                    {
                                        ObjTemp1 = GetClassobjectByName(strClassName);
                                    }
                                }
                                else
                                {
                                    // After the class is chosen, each field is a two-character
                                    // prefix followed by its value.
                                    SetClassProperty(ObjTemp1, strClassName.Substring(0, 2), strClassName.Remove(0, 2));
                                }
                            }
                        }
                        if (ObjTemp1 != null)
                            NFinalInfo.Add(ObjTemp1);
                    }
                }
            }
            else
            {
                foreach (String s in ClassName)
                {
                    strfoundClass = "AM" + AddStringToLeft(s, 2, "0");
                    if (sg.Contains(strfoundClass))
                    {
                        ClassNameInfo.Add(strfoundClass);
                    }
                }
                ObjTemp = GetClassInfo(ClassNameInfo, sg);
                for (int i = 0; i < ObjTemp.Count; i++)
                {
                    NFinalInfo.Add(CreateClassByName(((ClassInfo)ObjTemp[i]).ClassName.ToString(), ((ClassInfo)ObjTemp[i]).ClassProperties.ToString()));

                }
            }
            return NFinalInfo;

        }
        public System.Collections.ArrayList ExtactRequest(string Request, DateTime serverdate)
        {
            System.Collections.ArrayList ClassNameInfo = new System.Collections.ArrayList();
            System.Collections.ArrayList NFinalInfo = new System.Collections.ArrayList();
            System.Collections.ArrayList ObjTemp = new System.Collections.ArrayList();
            String sg = Request.Trim();
            String strfoundClass = "";
            String strSegments = "";
            String[] ClassName;

            ClassName = ReadConfig("SegmentID").Trim().ToUpper().Split(Convert.ToChar(","));

            MessageDestination objmd;
            GARLADOR.ClaimProcess.ProviderInfo objp;
            GARLADOR.ClaimProcess.Classes.BeneficiaryInfo objb;
            GARLADOR.ClaimProcess.Classes.PrescriptionAndProfessionalService objbpp;
            object ObjTemp1;
            String SegSep = ReadConfig("SegSep");
            String FieldSep = ReadConfig("FieldSep");
            String GroupSep = ReadConfig("GroupSep");
            sg = sg.Replace(char.ConvertFromUtf32(2), "")
                    .Replace(char.ConvertFromUtf32(3), "");
            objmd = new MessageDestination();
            objp = new GARLADOR.ClaimProcess.ProviderInfo();
            objb = new GARLADOR.ClaimProcess.Classes.BeneficiaryInfo();
            objbpp = new GARLADOR.ClaimProcess.Classes.PrescriptionAndProfessionalService();

            objmd._ServerDate = serverdate;

            if (sg.Length > objmd.TotalWidth())
            {
                strfoundClass = sg.Substring(0, objmd.TotalWidth());
                objmd.ReadSegment(strfoundClass);
                sg = sg.Replace(strfoundClass, "");
                NFinalInfo.Add(objmd);
            }

            if (sg.Length > objp.TotalWidth())
            {
                strfoundClass = sg.Substring(0, objp.TotalWidth());
                objp.ReadSegment(strfoundClass);
                sg = sg.Replace(strfoundClass, "");
                NFinalInfo.Add(objp);
            }

            if (sg.Length > objb.TotalWidth())
            {
                strfoundClass = sg.Substring(0, objb.TotalWidth());
                objb.ReadSegment(strfoundClass);
                sg = sg.Replace(strfoundClass, "");
                NFinalInfo.Add(objb);
            }

            // Unlike the headers before it, this block is read only when the remaining text is
            // exactly its width.
            if (sg.Length == objbpp.TotalWidth())
            {
                strfoundClass = sg.Substring(0, objbpp.TotalWidth());
                objbpp.ReadSegment(strfoundClass);
                sg = sg.Replace(strfoundClass, "");
                NFinalInfo.Add(objbpp);
            }

            foreach (char c in sg.ToCharArray())
            {
                if ((byte)c == 30)
                {
                    strSegments += SegSep;
                }
                else if ((byte)c == 29)
                {
                    strSegments += GroupSep;
                }
                else if ((byte)c == 28)
                {
                    strSegments += FieldSep;
                }
                else
                {
                    strSegments += c.ToString();
                }

            }
            strSegments = strSegments.ToUpper();
            if (strSegments.ToUpper().Contains(SegSep.ToUpper()))
            {
                SegSep = SegSep.ToUpper();
                FieldSep = FieldSep.ToUpper();
                GroupSep = GroupSep.ToUpper();
                String[] LoopVal = { SegSep };
                String[] LoopVal1 = { FieldSep };
                String strClassName = "";
                foreach (String strTemp in strSegments.ToUpper().Split(LoopVal, StringSplitOptions.None))
                {
                    if (strTemp != string.Empty)
                    {
                        ObjTemp1 = null;
                        strClassName = "";
                        foreach (String strTemp1 in strTemp.ToUpper().Split(LoopVal1, StringSplitOptions.None))
                        {
                            if (strTemp1 != string.Empty)
                            {
                                strClassName = strTemp1.Replace("<1D>", "").Replace("<1d>", "");
                                if (ObjTemp1 == null)
                                {
                                    if (strClassName.Contains("AM") && strClassName.Length == 4)
                                    {
                                        ObjTemp1 = GetClassobjectByName(strClassName);
                                    }
                                }
                                else
                                {
                                    SetClassProperty(ObjTemp1, strClassName.Substring(0, 2), strClassName.Remove(0, 2));
                                }
                            }
                        }
                        if (ObjTemp1 != null)
                            NFinalInfo.Add(ObjTemp1);
                    }
                }
            }
            else
            {
                foreach (String s in ClassName)
                {
                    strfoundClass = "AM" + AddStringToLeft(s, 2, "0");
                    if (sg.Contains(strfoundClass))
                    {
                        ClassNameInfo.Add(strfoundClass);
                    }
                }
                ObjTemp = GetClassInfo(ClassNameInfo, sg);
                for (int i = 0; i < ObjTemp.Count; i++)
                {
                    NFinalInfo.Add(CreateClassByName(((ClassInfo)ObjTemp[i]).ClassName.ToString(), ((ClassInfo)ObjTemp[i]).ClassProperties.ToString()));

                }
            }
            return NFinalInfo;

        }
        public System.Collections.ArrayList ExtactRequestForDetail(string Request, DateTime serverdate)
        {
            System.Collections.ArrayList ClassNameInfo = new System.Collections.ArrayList();
            System.Collections.ArrayList NFinalInfo = new System.Collections.ArrayList();
            System.Collections.ArrayList ObjTemp = new System.Collections.ArrayList();
            String sg = Request.Trim();
            String strfoundClass = "";
            String strSegments = "";
            String[] ClassName;

            ClassName = ReadConfig("SegmentID").Trim().ToUpper().Split(Convert.ToChar(","));

            GARLADOR.ClaimProcess.Classes.RequestForDetailRecords objp;
            object ObjTemp1;
            String SegSep = ReadConfig("SegSep");
            String FieldSep = ReadConfig("FieldSep");
            String GroupSep = ReadConfig("GroupSep");
            sg = sg.Replace(char.ConvertFromUtf32(2), "")
                    .Replace(char.ConvertFromUtf32(3), "");
            objp = new GARLADOR.ClaimProcess.Classes.RequestForDetailRecords();
            if (sg.Length >= objp.TotalWidth())
            {
                strfoundClass = sg.Substring(0, objp.TotalWidth());
                objp.ReadSegment(strfoundClass);
                sg = sg.Replace(strfoundClass, "");
                NFinalInfo.Add(objp);
            }

            foreach (char c in sg.ToCharArray())
            {
                if ((byte)c == 30)
                {
                    strSegments += SegSep;
                }
                else if ((byte)c == 29)
                {
                    strSegments += GroupSep;
                }
                else if ((byte)c == 28)
                {
                    strSegments += FieldSep;
                }
                else
                {
                    strSegments += c.ToString();
                }

            }
            strSegments = strSegments.ToUpper();
            if (strSegments.ToUpper().Contains(SegSep.ToUpper()))
            {
                SegSep = SegSep.ToUpper();
                FieldSep = FieldSep.ToUpper();
                GroupSep = GroupSep.ToUpper();
                String[] LoopVal = { SegSep };
                String[] LoopVal1 = { FieldSep };
                String strClassName = "";
                foreach (String strTemp in strSegments.ToUpper().Split(LoopVal, StringSplitOptions.None))
                {
                    if (strTemp != string.Empty)
                    {
                        ObjTemp1 = null;
                        strClassName = "";
                        foreach (String strTemp1 in strTemp.ToUpper().Split(LoopVal1, StringSplitOptions.None))
                        {
                            if (strTemp1 != string.Empty)
                            {
                                strClassName = strTemp1.Replace("<1D>", "").Replace("<1d>", "");
                                if (ObjTemp1 == null)
                                {
                                    if (strClassName.Contains("AM") && strClassName.Length == 4)
                                    {
                                        ObjTemp1 = GetClassobjectByName(strClassName);
                                    }
                                }
                                else
                                {
                                    SetClassProperty(ObjTemp1, strClassName.Substring(0, 2), strClassName.Remove(0, 2));
                                }
                            }
                        }
                        if (ObjTemp1 != null)
                            NFinalInfo.Add(ObjTemp1);
                    }
                }
            }
            else
            {
                foreach (String s in ClassName)
                {
                    strfoundClass = "AM" + AddStringToLeft(s, 2, "0");
                    if (sg.Contains(strfoundClass))
                    {
                        ClassNameInfo.Add(strfoundClass);
                    }
                }
                ObjTemp = GetClassInfo(ClassNameInfo, sg);
                for (int i = 0; i < ObjTemp.Count; i++)
                {
                    NFinalInfo.Add(CreateClassByName(((ClassInfo)ObjTemp[i]).ClassName.ToString(), ((ClassInfo)ObjTemp[i]).ClassProperties.ToString()));

                }
            }
            return NFinalInfo;

        }
        public object SetClassProperty(object MyClsObj, String PropertyName, String pValue)
        {
            PropertyInfo[] PropTemp = MyClsObj.GetType().GetProperties() ;
            String strTemp = "";
            String strFieldPrefix = "";
            foreach (PropertyInfo pops in PropTemp)
            {
                strTemp = "";
                strFieldPrefix = "";
                if (pops.Name.Contains("_FieldPrefix") && !pops.Name.Contains("SEGMENTIDENTIFICATION"))
                {
                    strTemp = pops.GetValue(MyClsObj, null) == null ? String.Empty : pops.GetValue(MyClsObj, null).ToString().Trim();
                    if (PropertyName.ToUpper() == strTemp.ToUpper())
                    {
                        // The value property's name is the prefix property's name with
                        // "_FieldPrefix" and every underscore removed. For example,
                        // "_ABC_FieldPrefix" becomes "ABC".
                        PropertyInfo _FieldPrefixop = MyClsObj.GetType().GetProperty(pops.Name.Replace("_FieldPrefix", "").Replace("_", ""));
                        strFieldPrefix = _FieldPrefixop.GetValue(MyClsObj, null) == null ? String.Empty : _FieldPrefixop.GetValue(MyClsObj, null).ToString().Trim();
                        if (String.IsNullOrEmpty(strFieldPrefix))
                        {
                            _FieldPrefixop.SetValue(MyClsObj, pValue.ToString(), null);
                        }
                        else
                        {
                            // A prefix seen again is stored with ValueSeperator between the
                            // values. This is how repeating fields reach the segment builders. For
                            // example, values "01" then "02" are stored as "01#_V_S_#02".
                            _FieldPrefixop.SetValue(MyClsObj, strFieldPrefix + ValueSeperator + pValue.ToString(), null);
                        }
                    }
                }
            }
            return MyClsObj;
        }
        public object GetClassobjectByName(String ClassName)
        {
            if (ClassName.Trim() == "")
                return null;
            // The segment id is mapped to a class name through the resources. An unknown id has
            // no type to create and gives null, as a blank one does.
            ClassName = ReadConfig(ClassName.ToUpper());
            Type MyType = Type.GetType("GARLADOR.ClaimProcess." + ClassName);
            if (MyType == null)
                return null;
            object ObjTemp1 = Activator.CreateInstance(MyType);
            return ObjTemp1;
        }

        public System.Collections.ArrayList ExtactResponse2(string Response)
        {
            System.Collections.ArrayList ClassNameInfo = new System.Collections.ArrayList();
            System.Collections.ArrayList NFinalInfo = new System.Collections.ArrayList();
            System.Collections.ArrayList ObjTemp = new System.Collections.ArrayList();
            String sg = "";
            String strfoundClass = "";
            String[] ClassName;
            ResponseHeader obj00;

            // Control characters are turned into literal tags before parsing, unlike the request
            // path, which maps them to configured separators.
            foreach (char c in Response.ToCharArray())
            {
                if ((byte)c == 30)
                {
                    sg += "<1E>";
                }
                else if ((byte)c == 29)
                {
                    sg += "<1D>";
                }
                else if ((byte)c == 28)
                {
                    sg += "<1C>";
                }
                else
                {
                    sg += c.ToString();
                }

            }
            sg = sg.Replace(ReadConfig("STX"), "");
            sg = sg.Replace(ReadConfig("ETX"), "");

            obj00 = new ResponseHeader();
            if (sg.Length > obj00.TotalWidth())
            {
                strfoundClass = sg.Substring(0, obj00.TotalWidth());
                obj00.ReadSegment(strfoundClass);
                sg = sg.Replace(strfoundClass, "");
                NFinalInfo.Add(obj00);
            }

            ClassName = (ReadConfig("SegmentID").Trim().ToUpper()).Split(Convert.ToChar(","));

            int indx;
            foreach (String s in ClassName)
            {
                strfoundClass = "AM" + AddStringToLeft(s, 2, "0");

                if (sg.Contains(strfoundClass))
                {
                    ClassNameInfo.Add(strfoundClass);
                }


            }
            ObjTemp = GetClassInfo(ClassNameInfo, sg);

            for (indx = 0; indx < ObjTemp.Count; indx++)
            {
                NFinalInfo.Add(CreateClassByName(((ClassInfo)ObjTemp[indx]).ClassName.ToString(), ((ClassInfo)ObjTemp[indx]).ClassProperties.ToString()));

            }

            return NFinalInfo;
        }

        public bool CheckResponseStatus(System.Collections.ArrayList MyArr, String Type, String RxID, bool iscob, String PatientInsPlanID, ClsGeneral gen)
        {
            if (MyArr == null)
                return false;

            // The first non-empty property whose name contains RESPONSESTATUS decides the result.
            // A, B, C, D and V count as accepted, and anything else is rejected.
            foreach (object obj in MyArr)
            {
                PropertyInfo[] MyPops = obj.GetType().GetProperties();
                String strTemp = "";

                foreach (PropertyInfo pops in MyPops)
                {
                    strTemp = "";
                    if (pops.Name.ToUpper().Contains("RESPONSESTATUS"))
                    {
                        strTemp = pops.GetValue(obj, null) == null ? String.Empty : pops.GetValue(obj, null).ToString().Trim();
                    }
                    if (!String.IsNullOrEmpty(strTemp))
                    {
                        if (strTemp.ToUpper() == "A")
                        {
                            return true;
                        }
                        else if (strTemp.ToUpper() == "B")
                        {
                            return true;
                        }
                        else if (strTemp.ToUpper() == "C")
                        {
                            return true;
                        }
                        else if (strTemp.ToUpper() == "D")
                        {
                            return true;
                        }
                        else if (strTemp.ToUpper() == "V")
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }

                    }
                }
            }
            return false;
        }

        public String WriteResponse(System.Collections.ArrayList MyArr)
        {

            object ObjTemp;
            PropertyInfo[] MyPops;
            String strTemp = "";
            String strTemp1 = "";
            String strContent = "";
            foreach (object obj in MyArr)
            {

                ObjTemp = Activator.CreateInstance(obj.GetType());
                MyPops = obj.GetType().GetProperties();
                strContent += "\r\n \r\n" + obj.GetType().Name + " : \r\n\r\n";
                foreach (PropertyInfo pops in MyPops)
                {

                    strTemp1 = "";
                    if (!pops.Name.Contains("_"))
                    {
                        strTemp1 = pops.GetValue(obj, null) == null ? String.Empty : pops.GetValue(obj, null).ToString().Trim();
                    }

                    if (!String.IsNullOrEmpty(strTemp1))
                    {
                        strContent = strContent + pops.Name + " : " + strTemp1 + "\r\n";
                    }

                }

                PropertyInfo obj1 = obj.GetType().GetProperty("_InValidResponseFor");
                if (obj1 == null)
                {
                    strTemp = "";
                }
                else
                {
                    strTemp = obj1.GetValue(obj, null) == null ? String.Empty : obj1.GetValue(obj, null).ToString().Trim();
                }

                // Repeated prefixes recorded during parsing are reported after that object's
                // fields.
                if (!String.IsNullOrEmpty(strTemp))
                {
                    strContent = strContent + "\r\n Warning Repeated Data found for : " + obj1.GetValue(obj, null).ToString() + "\r\n";
                }

                strContent += "--------------------------------------------\r\n";
            }

            return strContent;
        }

        public System.Collections.ArrayList GetClassInfo2(System.Collections.ArrayList ClassName, string ClsResponse)
        {
            ClassInfo obj;
            String x = "";
            String[] SplitVal = new string[1];
            String y = "";
            String z = "";
            System.Collections.ArrayList RObj = new System.Collections.ArrayList();
            int FValue = 0;
            bool isFind;
            foreach (String singleClass in ClassName)
            {
                FValue = 1;
                isFind = false;
                SplitVal[0] = singleClass;

                foreach (String SingleCls in ClsResponse.Split(SplitVal, StringSplitOptions.None))
                {
                    x = SingleCls.ToString();
                    if (x != "")
                    {
                        foreach (String mclassName in ClassName)
                        {
                            if (singleClass != mclassName)
                            {
                                if (x.Contains(mclassName))
                                {
                                    y = x.Substring(x.IndexOf(mclassName));
                                    z = ReplaceFirstOccurance(x, y, "");
                                    obj = new ClassInfo();
                                    obj.ClassName = ReadConfig(singleClass);
                                    obj.ClassProperties = ReplaceFirstOccurance(z, singleClass, "");
                                    RObj.Add(obj);
                                    isFind = true;
                                    break;
                                }
                            }
                            if (!isFind && FValue == ClassName.Count)
                            {
                                obj = new ClassInfo();

                                obj.ClassName = ReadConfig(singleClass);
                                obj.ClassProperties = ReplaceFirstOccurance(x, singleClass, "");
                                RObj.Add(obj);
                                isFind = true;
                                break;
                            }
                            FValue = FValue + 1;
                        }
                    }
                }
            }
            return RObj;
        }
        public System.Collections.ArrayList GetClassInfo(System.Collections.ArrayList ClassName, string ClsResponse)
        {
            ClassInfo obj;
            String x = "";
            String[] SplitVal = new string[1];
            String y = "";
            String z = "";
            System.Collections.ArrayList RObj = new System.Collections.ArrayList();
            int FValue =0;
            bool isFind ;
            foreach (String singleClass in ClassName)
            {
                FValue = 1;
                isFind = false;
                SplitVal[0] = singleClass;
                // Takes the text after the first occurrence of this segment id. The id must be
                // present, or index 1 throws.
                x = ClsResponse.Split(SplitVal, StringSplitOptions.None)[1].ToString();
                foreach (String mclassName in ClassName)
                {
                    if (singleClass != mclassName)
                    {
                        // The segment's body ends where the nearest other known segment id begins.
                        if (x.Contains(mclassName) && !ClassName.Cast<String>().Any(o => o != singleClass && x.Contains(o) && x.IndexOf(o) < x.IndexOf(mclassName)))
                        {
                            y = x.Substring(x.IndexOf(mclassName));
                            z = ReplaceFirstOccurance(x, y, "");
                            obj = new ClassInfo();
                            obj.ClassName = ReadConfig(singleClass);
                            obj.ClassProperties = ReplaceFirstOccurance(z, singleClass, "");
                            RObj.Add(obj);
                            isFind = true;
                            break;
                        }
                    }
                    // If no other id is found in the remaining text, this is the last segment and
                    // the rest of the text belongs to it.
                    if (!isFind && FValue == ClassName.Count)
                    {
                        obj = new ClassInfo();

                        obj.ClassName = ReadConfig(singleClass);
                        obj.ClassProperties = ReplaceFirstOccurance(x, singleClass, "");
                        RObj.Add(obj);
                        isFind = true;
                        break;
                    }
                    FValue = FValue + 1;
                }
            }
            return RObj;

        }
        public object CreateClassByName2(String ClassName, String ClassPrperties, String segsep, String fieldsep, String grpsep)
        {
            Type MyType = Type.GetType("GARLADOR.ClaimProcess." + ClassName);
            object ObjTemp = Activator.CreateInstance(MyType);

            PropertyInfo[] MyPops = MyType.GetProperties();
            PropertyInfo _FieldPrefixop;
            System.Collections.ArrayList colname = new System.Collections.ArrayList();
            String[] FldArr;
            String strTemp = "";
            String IsLngRes = "";
            string[] spchar = { fieldsep.ToUpper() };
            foreach (String s in ClassPrperties.ToUpper().Split(spchar, StringSplitOptions.None))
            {
                if (s.Trim() == string.Empty)
                {
                    continue;
                }
                foreach (PropertyInfo pops in MyPops)
                {
                    strTemp = "";
                    if (pops.Name.Contains("_FieldPrefix") && !pops.Name.Contains("SEGMENTIDENTIFICATION"))
                    {
                        strTemp = pops.GetValue(ObjTemp, null) == null ? String.Empty : pops.GetValue(ObjTemp, null).ToString().Trim();
                        if (s.Substring(0, 2).ToUpper().Equals(strTemp.ToUpper()))
                        {
                            if (!IsValidTag(strTemp, ClassPrperties))
                                IsLngRes = IsLngRes + pops.Name.Replace("_FieldPrefix", "").Replace("_", "") + ValueSeperator;
                            _FieldPrefixop = MyType.GetProperty(pops.Name.Replace("_FieldPrefix", "").Replace("_", ""));
                            _FieldPrefixop.SetValue(ObjTemp, s.Substring(2), null);
                        }
                    }
                }
            }

            if (!String.IsNullOrEmpty(IsLngRes))
            {
                _FieldPrefixop = MyType.GetProperty("_InValidResponseFor");
                _FieldPrefixop.SetValue(ObjTemp, IsLngRes.ToString(), null);
            }

            return ObjTemp;

        }

        public object CreateClassByName(String ClassName, String ClassPrperties)
        {
            Type MyType = Type.GetType("GARLADOR.ClaimProcess." + ClassName);
            object ObjTemp = Activator.CreateInstance(MyType);
            String strClassPrperties = ClassPrperties.ToUpper();
            PropertyInfo[] MyPops = MyType.GetProperties();
            PropertyInfo prop;
            System.Collections.ArrayList colname = new System.Collections.ArrayList();
            System.Collections.ArrayList colpos = new System.Collections.ArrayList();
            String[] FldArr;
            String strFieldPrefix = "";
            String strTemp = "";
            String IsLngRes = "";
            String[] SchArr = { "#_F_S_#" };
            foreach (PropertyInfo pops in MyPops)
            {
                strFieldPrefix = "";
                if (pops.Name.Contains("_FieldPrefix") && !pops.Name.Contains("SEGMENTIDENTIFICATION"))
                {
                    strFieldPrefix = pops.GetValue(ObjTemp, null) == null ? String.Empty : pops.GetValue(ObjTemp, null).ToString().Trim();
                    // Each prefix found in the text is swapped, first occurrence only, for the
                    // "#_F_S_#" marker. The text is then split on that marker.
                    if (strClassPrperties.Contains(strFieldPrefix.ToUpper()))
                    {
                        // A prefix that appears more than once is added to _InValidResponseFor.
                        // Only its first occurrence is used as a field boundary.
                        if (!IsValidTag(strFieldPrefix, ClassPrperties))
                            IsLngRes = IsLngRes + pops.Name.Replace("_FieldPrefix", "").Replace("_", "") + ValueSeperator;
                        colname.Add(pops.Name.Replace("_FieldPrefix", "").Replace("_", ""));
                        colpos.Add(ClassPrperties.ToUpper().IndexOf(strFieldPrefix.ToUpper()));
                        strClassPrperties = ReplaceFirstOccurance(strClassPrperties, strFieldPrefix, SchArr[0]);
                    }
                }
            }
            FldArr = strClassPrperties.Split(SchArr, StringSplitOptions.None);
            // Values are assigned by position after the split, the properties taken in the order
            // their prefixes stand in the text. Piece 0 is the text before the first marker.
            object[] colnames = colname.ToArray();
            Array.Sort(colpos.ToArray(), colnames);
            for (int i = 0; i < colname.Count; i++)
            {
                prop = MyType.GetProperty(colnames[i].ToString());
                // The separators before the next prefix (control characters, or the <1C>, <1D>
                // and <1E> tags) are not part of the value.
                prop.SetValue(ObjTemp, Regex.Replace(FldArr[i + 1].ToString(), @"[\x1C-\x1E]|<1[CDE]>", ""), null);
            }
            
     

            
            if (!String.IsNullOrEmpty(IsLngRes))
            {
                prop = MyType.GetProperty("_InValidResponseFor");
                prop.SetValue(ObjTemp, IsLngRes.ToString(), null);
            }
         
            return ObjTemp;
        }
        public bool IsValidTag(String Tag, String Input)
        {
            // True when the tag occurs at most once, including zero times, since IndexOf and
            // LastIndexOf then both return -1.
            return ((Input.ToUpper().IndexOf(Tag.ToUpper())) == (Input.ToUpper().LastIndexOf(Tag.ToUpper())));
        }
        public String ReplaceFirstOccurance(String Input, String ToReplace, String ByWith)
        {
            int pos = 0;
            String ResultString = Input;
            // A tag that occurs once is replaced with a plain Replace. Otherwise only the first
            // case-insensitive match is removed and the replacement inserted at that position.
            if (IsValidTag(ToReplace, Input))
                ResultString = Input.Replace(ToReplace, ByWith);
            else
            {
                pos = Input.ToUpper().IndexOf(ToReplace.ToUpper());
                Input = Input.Remove(pos, ToReplace.Length);
                ResultString = Input.Insert(pos, ByWith);
            }
            return ResultString;
        }
        public int CountOccurance(String Input, String Str)
        {
            int pos = 0;
            int lenthTag = 0;
            // Returns 1 when the tag occurs once or not at all. Otherwise it counts by removing
            // matches one at a time.
            if (IsValidTag(Str, Input))
                lenthTag = 1;
            else
            {
                while (Input.Contains(Str))
                {
                    pos = Input.ToUpper().IndexOf(Str.ToUpper());
                    Input = Input.Remove(pos, Str.Length);
                    lenthTag = lenthTag + 1;
                }
            }
            return lenthTag;
        }

        public String GetVersionCode(BillingType BillingType)
        {
            switch (BillingType)
            {
                case BillingType.EligibilityVerification:
                    return "E1";
                case BillingType.Billing:
                    return "B1";
                case BillingType.Reversal:
                    return "B2";
                case BillingType.Rebill:
                    return "B3";
                case BillingType.ControlledSubstanceReporting:
                    return "C1";
                case BillingType.ControlledSubstanceReportingReversal:
                    return "C2";
                case BillingType.ControlledSubstanceReportingRebill:
                    return "C3";
                case BillingType.PredeterminationofBenefits:
                    return "D1";
                case BillingType.InformationReporting:
                    return "N1";
                case BillingType.InformationReportingRebill:
                    return "N3";
                case BillingType.InformationReportingReversal:
                    return "N2";
                case BillingType.PAInquiry:
                    return "P3";
                case BillingType.PARequestBilling:
                    return "P1";
                case BillingType.PAReversal:
                    return "P2";
                default:
                    // Any transaction type not listed maps to "00".
                    return "00";
            }

        }

        public String GetDataField(DataTable Dt, String Field, int rowindex)
        {
            try
            {
                if (Dt != null && Dt.Rows.Count > 0)
                {
                    // A null or blank cell gives "". A missing table or an empty table also gives
                    // "".
                    if (Dt.Rows[rowindex][Field] == System.DBNull.Value)
                        return String.Empty;
                    return (Dt.Rows[rowindex][Field].ToString().Trim() == String.Empty ? String.Empty : Dt.Rows[rowindex][Field].ToString().Trim());
                }
                else
                    return String.Empty;
            }
            catch
            {
                throw;
            }
        }
        public double GetDataFieldCost(DataTable Dt, String Field, int rowindex)
        {
            try
            {
                if (Dt != null && Dt.Rows.Count > 0)
                {
                    // A null or blank cell gives 0, and so does a missing or empty table.
                    if (Dt.Rows[rowindex][Field] == System.DBNull.Value)
                        return 0;
                    return Convert.ToDouble(Dt.Rows[rowindex][Field].ToString().Trim() == String.Empty ? "0" : Dt.Rows[rowindex][Field].ToString().Trim());
                }
                else
                    return 0;
            }
            catch
            {
                throw;
            }
        }
        public String GetDateField(DataTable Dt, String Field, int rowindex)
        {
            try
            {
                if (Dt != null && Dt.Rows.Count > 0)
                {
                    // A null or blank cell gives "0001-01-01", but a missing table gives "".
                    if (Dt.Rows[rowindex][Field] == System.DBNull.Value)
                        return "0001-01-01";
                    return (Dt.Rows[rowindex][Field].ToString().Trim() == String.Empty ? "0001-01-01" : Dt.Rows[rowindex][Field].ToString().Trim());
                }
                else
                    return String.Empty;
            }
            catch
            {
                throw;
            }
        }

        public long GenerateUniqueIntegerID()
        {
            byte[] buffer = Guid.NewGuid().ToByteArray();

            // Get an Int64 from first eight bytes in buffer
            return BitConverter.ToInt64(buffer, 0);
        }

        public String GenerateUniqueStringId()
        {
            long i = 1;
            Guid g;
            byte b;
            g = Guid.NewGuid();
            byte[] bytes = g.ToByteArray();
            for (int j = 0; j < bytes.Length; j++)
            {
                b = bytes[j];
                // The product of the byte values plus one overflows long without an error, since
                // arithmetic is unchecked by default. The result minus the current ticks is
                // returned in hex.
                i *= ((int)b + 1);
            }
            return String.Format("{0:x}", i - DateTime.Now.Ticks);
        }

        public String SearchDataField(DataTable Dt, String FieldFor, String FValue, String FSearch, String DefaultValue)
        {
            // The passed default is replaced, so every miss returns "".
            DefaultValue = "";
            if (FValue.Trim() == String.Empty)
                return DefaultValue;

            if (Dt != null && Dt.Rows.Count > 0)
            {
                DataRow[] dr;
                // A string column gets a quoted value with single quotes doubled. Other column
                // types get the raw value.
                if (Dt.Columns[FieldFor].DataType.Equals(FieldFor.GetType()))
                {
                    dr = Dt.Select(FieldFor + "='" + FValue.Replace("'", "''") + "'");
                }
                else
                {
                    dr = Dt.Select(FieldFor + "=" + FValue);
                }
                if (dr != null && dr.Length > 0)
                {
                    return (dr[0][FSearch] == null ? DefaultValue : dr[0][FSearch].ToString().Trim());
                }
                else
                {
                    return DefaultValue;
                }
            }
            else
                return DefaultValue;
        }

        public String FormatAmount(DataTable Dt, String FValue)
        {
            DataRow[] dr1 = null;
            if (FValue.Trim() == "")
                FValue = "0";

            // The amount is first rounded to two decimals, then split at the point. For example,
            // "12.345" gives "12.35", so dec is "12" and str2 is "5".
            FValue = String.Format("{0:0.00}", Convert.ToDouble(FValue));
            String dec = FValue.Remove(FValue.LastIndexOf(Convert.ToChar(".")));

            String str1 = FValue.Substring(FValue.LastIndexOf(Convert.ToChar(".")) + 1, 2);
            String str2 = str1.Remove(0, 1);

            if (Dt != null && Dt.Rows.Count > 0)
            {
                if (Convert.ToDouble(FValue) >= 0)
                    dr1 = Dt.Select("Type ='Amount_Format'");
                if (Convert.ToDouble(FValue) < 0)
                    dr1 = Dt.Select("Type ='Amount_Format_Negative'");

                // The second decimal digit is looked up in the sign table matching the amount's
                // sign. A zero integer part is left out.
                foreach (DataRow dr in dr1)
                {

                    if (dr["Code"].ToString() == str2.Trim())
                    {
                        str2 = dr["TransmitCode"].ToString();
                    }
                }
            }
            dec = (Convert.ToDecimal(dec) == 0) ? "" : dec;

            return (dec + str1.Remove(1) + str2);
        }

        public Double FormatAmount1(DataTable Dt, Double FValue)
        {
            // Implied two-decimal amounts. For example, 1234 becomes 12.34.
            FValue = FValue / 100;
            FValue = Math.Round(FValue, 3);
            return FValue;
        }
        public String GetFieldResponse(System.Collections.ArrayList MyArr, String classname, String fieldname, String prefix)
        {

            object ObjTemp;
            PropertyInfo[] MyPops;
            String strTemp = "";
            foreach (object obj in MyArr)
            {
                // The class is matched by a case-insensitive substring of the full type name. The
                // first matching property ends the search, even when it is empty.
                if (obj.GetType().ToString().Trim().ToLower().Contains(classname.Trim().ToLower()))
                {
                    ObjTemp = Activator.CreateInstance(obj.GetType());
                    MyPops = obj.GetType().GetProperties();
                    foreach (PropertyInfo pops in MyPops)
                    {
                        strTemp = "";
                        if (!pops.Name.Contains("_"))
                        {
                            if (pops.Name.Trim().ToLower() == fieldname.Trim().ToLower())
                            {
                                strTemp = pops.GetValue(obj, null) == null ? String.Empty : pops.GetValue(obj, null).ToString().Trim();
                                if (!String.IsNullOrEmpty(strTemp))
                                {
                                    return prefix + strTemp.Replace("\r\n", "");
                                }
                                else
                                {
                                    return "";
                                }
                            }
                        }
                    }
                }
            }
            return "";
        }
    }
}
