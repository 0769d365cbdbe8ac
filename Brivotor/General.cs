/*
 * Builds outgoing segment-delimited messages from objects' properties, parses incoming messages
 * back into objects by reflection, and turns parsed objects into readable text. Separators, the
 * escape character, the date culture and the mapping from segment codes to class names come from
 * the embedded resource through ReadConfig, and each call looks them up again. On the way out
 * GetSegment joins an object's non-empty data properties. On the way in, ExtractSegmentRequest or
 * ExtractDetailedSectionRequest cut a request into segments and hand each one to CreateClass,
 * while CreateClassByName and CreateClassByName2 fill "GARLADOR.ClaimProcess." types by matching
 * each field's prefix code. Parsed objects then go to CheckResponseStatus, GetFieldResponse or
 * WriteResponse, which uses FormateResponse to swap codes for labels, and most methods treat a
 * property whose name holds an underscore as metadata rather than data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Collections;
using System.Globalization;//for date time formatting

namespace GARLADOR.Brivotor
{
    /// <summary>
    /// Helper for building, parsing and showing segment-delimited messages; most delimiters and
    /// class-name mappings are read from the "GARLADOR.Brivotor.Resource" resource file.
    /// </summary>
    public class General
    {
        public CultureInfo Culture;
        /// <summary>
        /// Joins several values written to one property in SetClassProperty, and joins the names of
        /// repeated prefix codes that CreateClassByName and CreateClassByName2 store in
        /// "_InValidResponseFor".
        /// </summary>
        private string ValueSeperator = "#_V_S_#";

        /// <summary>
        /// ReadConfig is virtual, so an override in a derived class already runs here, before the
        /// derived constructor body. A culture name that the runtime does not recognise makes the
        /// CultureInfo constructor throw.
        /// </summary>
        public General()
        {
            Culture = new CultureInfo(ReadConfig("DateCulture"));
        }

        /// <summary>
        /// Prepends strtoadd once for each character input is short of len; for example, "42" with
        /// len 5 and "0" gives "00042". A strtoadd longer than one character makes the result
        /// longer than len, and input at or over len is returned unchanged.
        /// </summary>
        public string AddStringToLeft(string input, int len, string strtoadd)
        {
           
            int i = input.Length - len;
            if (input.Length < len)
            {                
                for (int k = input.Length; k < len; k++)
                {
                    input = strtoadd + input;
                }
            }

            return input;
        }

        /// <summary>
        /// Mirror of AddStringToLeft: appends strtoadd once per missing character, so "42" with len
        /// 5 and " " gives "42   ".
        /// </summary>
        public string AddStringToRight(string input, int len, string strtoadd)
        {
            if (input.Length < len)
            {
                for (int k = input.Length; k < len; k++)
                {
                    input = input + strtoadd;
                }
            }

            return input;
        }

        /// <summary>
        /// Turns hex placeholders into the control characters with the same codes (0x1E = 30, 0x1C
        /// = 28, 0x1D = 29), then wraps the whole text between the characters with codes 2 and 3.
        /// </summary>
        public string GetSeperator(string Request)
        {
            Request = Request.Replace("<1e>", Convert.ToChar(30).ToString()).Replace("<1c>", Convert.ToChar(28).ToString()).Replace("<1d>", Convert.ToChar(29).ToString());
            return Convert.ToChar(2) + Request + Convert.ToChar(3);
        }

        /// <summary>
        /// Requires a readable "_SegmentCode" property that is non-null on obj; otherwise
        /// GetProperty or GetValue yields null and the ToString call throws. Only properties
        /// without an underscore in their name become fields, in the order GetProperties returns
        /// them. Blank values are dropped entirely, so later fields shift left instead of leaving
        /// empty slots.
        /// </summary>
        public virtual string GetSegment(Type MyType, object obj)
        {
            object MyClsObj = Activator.CreateInstance(MyType);

            PropertyInfo[] MyProp = MyType.GetProperties();
            PropertyInfo MyFieldPrefix = MyType.GetProperty("_SegmentCode");

            string SegmentName = MyFieldPrefix.GetValue(obj, null).ToString();

            // These use the keys "SegmentSep" and "DataSep", while the parsing methods read
            // "SegSep" and "FieldSep".
            string SegSep = ReadConfig("SegmentSep");
            string FieldSep = ReadConfig("DataSep");

            string Segment = "";
            string TmpSegment = "";

            #region For Non-Group Segment

            foreach (PropertyInfo Prop in MyProp)
            {
                TmpSegment = "";
                
                if (Prop.Name.ToLower().Contains("_Component_Sequence".ToLower()))
                {
                    continue;
                }

                if (!Prop.Name.Contains("_"))
                {
                    TmpSegment = Prop.GetValue(obj, null) == null ? string.Empty : Prop.GetValue(obj, null).ToString();
                   
                    if (TmpSegment.Trim() != string.Empty)
                    {
                        TmpSegment = TmpSegment.Replace(FieldSep, FieldSep);
                        TmpSegment = TmpSegment.Replace(SegSep, SegSep);
                        TmpSegment = TmpSegment + FieldSep;
                        
                        Segment = Segment + TmpSegment;
                    }
                }
            }

            // Strips every trailing field separator. For example, with a field separator of * and
            // a segment separator of ~, values "A" and "B" give "A*B*", which is trimmed to "A*B",
            // and the method returns the segment code followed by "*A*B~".
            while (true)
            {
                if (Segment.Length == 0)
                {
                    break;
                }
                if (Segment.Substring((Segment.Length - FieldSep.Length), FieldSep.Length).Trim() == FieldSep)
                {
                    // Stops once only a single separator would remain, so the check below can
                    // recognise a segment that held nothing but separators.
                    if ((Segment.Length - FieldSep.Length) > 0)
                    {
                        Segment = Segment.Substring(0, (Segment.Length - FieldSep.Length));
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
            }

            // When no property had a value, Segment is "" rather than FieldSep, so the result is
            // still the code, one field separator and the segment separator.
            if (Segment == FieldSep)
                return string.Empty;
            else
                return SegmentName + FieldSep + Segment.Trim() + SegSep;

            #endregion
        }

        /// <summary>
        /// Removes every trailing ComSep first, then every trailing DataSep, by testing whether the
        /// last occurrence sits exactly at the end. For example, "A*B::" with ComSep ":" and
        /// DataSep "*" becomes "A*B", while "A*:" becomes "A".
        /// </summary>
        private string RemoveExtraSeperatorfromLast(string str, string DataSep, string ComSep)
        {
            int Comindex = str.LastIndexOf(ComSep);
            int Clindex = str.Length - ComSep.Length;
            while (true)
            {
                if (Comindex == Clindex)
                {
                    str = str.Substring(0, str.Length - ComSep.Length);
                    Comindex = str.LastIndexOf(ComSep);
                    Clindex = str.Length - ComSep.Length;
                }
                else
                {
                    break;
                }

            }

            int Dataindex = str.LastIndexOf(DataSep);
            int Clindex1 = str.Length - DataSep.Length;
            while (true)
            {

                if (Dataindex == Clindex1)
                {
                    str = str.Substring(0, str.Length - DataSep.Length);
                    Dataindex = str.LastIndexOf(DataSep);
                    Clindex1 = str.Length - DataSep.Length;
                }
                else
                {
                    break;
                }
            }
            return str;
        }


        /// <summary>
        /// Creates a new ResourceManager on every call. GetString returns null for a missing key,
        /// so the ToString call then throws rather than returning an empty value.
        /// </summary>
        public virtual string ReadConfig(string Key)
        {
            System.Resources.ResourceManager rManager = new System.Resources.ResourceManager("GARLADOR.Brivotor.Resource", 
                                                                                        System.Reflection.Assembly.GetExecutingAssembly());

            return rManager.GetString(Key).ToString();//Key for the string from Label stored resource file
        }

        /// <summary>
        /// Returns null for a blank request but an empty list when the split gives fewer pieces
        /// than there are configured markers. Each non-blank piece is paired in turn with the next
        /// marker from the comma-separated list stored under SegmentName, and pieces beyond the
        /// number of markers are ignored.
        /// </summary>
        public ArrayList ExtractSegmentRequest(string SegmentRequest, string SegmentName)
        {

            if (SegmentRequest.Trim() == "")
                return null;

            string PMPSegments = ReadConfig(SegmentName);
            string Segsep = ReadConfig("SegSep");
            string FieldSep = ReadConfig("FieldSep");

            int j = 0;
            int Pos = 0;
            #region Logic for Request
            string ClsName;
            string[] ResArr = PMPSegments.Split(Convert.ToChar(","));//Will extract all segments from config file
            // Splitting on all markers at once drops the markers themselves, so the piece before
            // the first marker is usually empty and is skipped below.
            string[] MyClassArr = SegmentRequest.Split(ResArr, StringSplitOptions.None);//Will separate segment from <segment Name> <value>
            ArrayList Classes = new ArrayList();
            if (MyClassArr.Length >= ResArr.Length)
            {
                foreach (string MyClass in MyClassArr)
                {
                    if (MyClass.Trim() != "")
                    {
                        if (j >= ResArr.Length)
                        {
                            break;
                        }
                        // A short piece of three characters or fewer takes the configured marker
                        // at index j as its name, and Pos is not moved forward for it.
                        if (MyClass.Length <= 3)
                        {
                            ClsName = (ResArr[j]).ToString();
                        }
                        else
                        {
                            // The piece is looked for after the previous one, so the same text
                            // earlier in the request is not taken for it.
                            Pos = SegmentRequest.IndexOf(MyClass, Pos);
                            // The name is the text that actually precedes the piece, cut to the
                            // length of marker j. For example, with markers "AAA,BBB" and the
                            // request "AAAxyz1BBBxyz2", "xyz1" is found at 3, giving "AAA", and
                            // Pos becomes 7; "xyz2" is found at 10, giving "BBB", and Pos becomes
                            // 14.
                            ClsName = SegmentRequest.Substring(Pos - ResArr[j].Length, ResArr[j].Length);
                            Pos = Pos + MyClass.Length;
                        }
                        // Separator characters inside a marker are stripped to form the resource
                        // key, while the full marker stays in front of the text so that
                        // CreateClass can remove it.
                        Classes.Add(CreateClass(ClsName.Replace(Segsep, "").Replace(FieldSep, ""), ClsName + MyClass));
                        j = j + 1;
                    }
                }
            }
            #endregion
            return Classes;
        }

        public ArrayList ExtractDetailedSectionRequest(string SegmentRequest)
        {

            if (SegmentRequest.Trim() == "")
                return null;

            string Segsep = ReadConfig("SegSep");
            string FieldSep = ReadConfig("FieldSep");

            #region Logic for Request
            // Convert.ToChar needs the configured segment separator to be exactly one character,
            // otherwise it throws.
            string[] MyClassArr = SegmentRequest.Split(Convert.ToChar(Segsep));
            string ClsName = "";
            string ClsString = "";
            ArrayList Classes = new ArrayList();
            foreach (string MyClass in MyClassArr)
            {
                if (MyClass.Trim() != "")
                {
                    ClsString = MyClass.Replace(Segsep, "");
                    // The first four characters of each segment are taken as its code, so a
                    // non-blank segment shorter than four characters makes Substring throw.
                    ClsName = ClsString.Substring(0, 4);
                    Classes.Add(CreateClass(ClsName.Replace(Segsep, "").Replace(FieldSep, ""), ClsString));
                }
            }
            #endregion
            return Classes;
        }

        /// <summary>
        /// Fills the "GARLADOR.PMP." type mapped from ClassName with the field values in property
        /// order. Escaped separators are masked first so they survive the split and are restored in
        /// each value.
        /// </summary>
        public object CreateClass(string ClassName, string ClassPrperties)
        {
            // Type.GetType with only a namespace-qualified name finds types in the executing
            // assembly or the core library; a miss returns null, and Activator.CreateInstance then
            // throws.
            Type MyType = Type.GetType("GARLADOR.PMP." + ReadConfig(ClassName));
            string Segsep = ReadConfig("SegSep");
            string FieldSep = ReadConfig("FieldSep");
            string EscChar = ReadConfig("EscCharacter");
            // The segment escape is masked before the field escape. For example, with * as the
            // field separator, ~ as the segment separator and ? as the escape, "AB*x*y?*z~"
            // becomes "AB*x*y#f_i_e_l_d#z~", then "x*y#f_i_e_l_d#z~" once "AB*" is removed.
            ClassPrperties = ClassPrperties.Replace(EscChar + Segsep, "#s_e_g#").Replace(EscChar + FieldSep, "#f_i_e_l_d#");
            if (!"TH,TP,PAT".Contains(ClassName))
            {
                //Removing Segment Name / Code
                ClassPrperties = ClassPrperties.Replace(ClassName + FieldSep, "");
            }
            else
            {
                //Removing First Field Seperator
                ClassPrperties = ClassPrperties.Replace(ClassName + FieldSep, "");
            }
            // String.Replace above removes every occurrence of code plus separator, not only the
            // leading one. Splitting the example on * gives "x" and "y#f_i_e_l_d#z~".
            string[] Pr = ClassPrperties.Split(Convert.ToChar(FieldSep));
            object MyObj = Activator.CreateInstance(MyType);
            string Prop = ClassPrperties.ToUpper();
            PropertyInfo[] MyProp = MyType.GetProperties();
            int i = 0;
            foreach (PropertyInfo P in MyProp)
            {
                // Properties must be public, writable and of type string, because each one
                // receives a string through SetValue.
                if (!P.Name.Contains("_") && !P.Name.Contains("SEGMENTIDENTIFICATION"))
                {
                    if (i >= Pr.Length)
                    {
                        break;
                    }
                    // In the example the second piece loses its "~" and has its mask restored,
                    // giving "y*z".
                    P.SetValue(MyObj, Pr[i].ToString().Replace(Segsep, "").Replace("#s_e_g#", Segsep).Replace("#f_i_e_l_d#", FieldSep), null);
                    // A piece holding the segment separator is the last field of the segment, so
                    // filling stops there even when properties remain.
                    if (Pr[i].ToString().Contains(Segsep))
                        break;
                    i++;
                }
            }
            return MyObj;
        }

        /// <summary>
        /// Each property whose name contains "_FieldPrefix" holds a prefix code. When that code
        /// equals PropertyName, ignoring case, the value goes to the property named without
        /// "_FieldPrefix" and without any underscores, so "_XY_FieldPrefix" targets "XY". If that
        /// target does not exist, GetProperty returns null and the call throws.
        /// </summary>
        public object SetClassProperty(object MyClsObj, string PropertyName, string pValue)
        {
            PropertyInfo MyProp1;
            PropertyInfo[] MyProp = MyClsObj.GetType().GetProperties();
            string PrefixName = "";
            string CurrVal = "";
            foreach (PropertyInfo Prop in MyProp)
            {
                PrefixName = "";
                CurrVal = "";
                if (Prop.Name.Contains("_FieldPrefix") && !Prop.Name.Contains("SEGMENTIDENTIFICATION"))
                {
                    PrefixName = Prop.GetValue(MyClsObj, null) == null ? string.Empty : Prop.GetValue(MyClsObj, null).ToString().Trim();
                    if (PropertyName.ToUpper() == PrefixName.ToUpper())
                    {
                        MyProp1 = MyClsObj.GetType().GetProperty(Prop.Name.Replace("_FieldPrefix", "").Replace("_", ""));
                        CurrVal = MyProp1.GetValue(MyClsObj, null) == null ? string.Empty : MyProp1.GetValue(MyClsObj, null).ToString().Trim();
                        // A second value for the same code is appended after ValueSeperator, so
                        // writing "a" and then "b" leaves "a#_V_S_#b".
                        if (string.IsNullOrEmpty(CurrVal))
                        {
                            MyProp1.SetValue(MyClsObj, pValue.ToString(), null);
                        }
                        else
                        {
                            MyProp1.SetValue(MyClsObj, CurrVal + ValueSeperator + pValue.ToString(), null);
                        }

                    }
                }
            }
            return MyClsObj;
        }

        /// <summary>
        /// Creates an instance from the "GARLADOR.ClaimProcess." namespace using the class name
        /// mapped under the upper-cased key.
        /// </summary>
        public object GetClassobjectByName(string ClassName)
        {
            // The key is upper-cased before the lookup, so the resource entries must use
            // upper-case keys.
            ClassName = ReadConfig(ClassName.ToUpper());

            Type MyType = Type.GetType("GARLADOR.ClaimProcess." + ClassName);
            object MyObj = Activator.CreateInstance(MyType);
            return MyObj;
        }

        public ArrayList ExtractResponse2(string Response)
        {
            ArrayList MyArr = new ArrayList();

            return MyArr;
        }

        /// <summary>
        /// Only objects whose full type name contains "responsestatus", ignoring case, are
        /// examined. The first non-empty TRANSACTIONRESPONSESTATUS-like property decides the
        /// result: "R" in any case gives false and every other value gives true. If no such value
        /// is found the result is false, and a null entry in the list throws.
        /// </summary>
        public bool CheckResponseStatus(ArrayList MyArr)
        {
            //this will check Approved /Rejected status
            object MyObj;
            PropertyInfo[] MyProp;
            string PropResult = "";
            foreach (object MySecObj in MyArr)
            {
                if (MySecObj.GetType().ToString().ToLower().Contains("responsestatus"))
                {
                    MyObj = Activator.CreateInstance(MySecObj.GetType());
                    MyProp = MySecObj.GetType().GetProperties();
                    foreach (PropertyInfo Prop in MyProp)
                    {
                        PropResult = "";
                        if (Prop.Name.ToUpper().Contains("TRANSACTIONRESPONSESTATUS"))
                        {
                            PropResult = Prop.GetValue(MySecObj, null) == null ? string.Empty : Prop.GetValue(MySecObj, null).ToString().Trim();
                        }
                        if (!string.IsNullOrEmpty(PropResult))
                        {
                            if (PropResult.ToUpper() == "R")
                            {
                                return false;
                            }
                            else
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Property names are matched after trimming and ignoring case, and codes are matched after
        /// trimming. An unknown name or an unknown code returns Value untrimmed and unchanged.
        /// </summary>
        public string FormateResponse(string PropName, string Value)
        {
            try
            {
                if(PropName.Trim().ToUpper()== "TransType".ToUpper())
                {
                    switch(Value.Trim())
                    {
                        case "01":
                            return "SendRequest";
                        case "02":
                            return "Acknowledgment";
                        case "03":
                            return "ErrorReceiving";
                        case "04":
                            return "Void";
                        default:
                            return Value;                            
                    }
                }
                if (PropName.Trim().ToUpper() == "CreationDate".ToUpper())
                {
                    // Slashes are inserted after the fourth and sixth characters and the result is
                    // parsed in the current culture. If parsing throws, the catch returns Value,
                    // which by then already holds the slashed text.
                    Value = Value.Substring(0, 4) + "/" + Value.Substring(4, 2) + "/" + Value.Substring(6);
                    return Convert.ToDateTime(Value).ToString("MM/dd/yyyy");
                }
                if (PropName.Trim().ToUpper() == "CreationTime".ToUpper())
                {
                    Value = Value.Substring(0, 2) + ":" + Value.Substring(2, 2);
                    // Four digits become a 12-hour time; for example, "1430" becomes "14:30" and
                    // is shown as "02:30 PM", using the current culture's AM/PM designator.
                    return Convert.ToDateTime(Value).ToString("hh:mm tt");
                }
                if (PropName.Trim().ToUpper() == "FileType".ToUpper())
                {
                    switch (Value.Trim())
                    {
                        case "T":
                            return "Test";                            
                        case "P":
                            return "Production";
                        default:
                            return Value;
                    }
                }
                if (PropName.Trim().ToUpper() == "IDQualifier".ToUpper())
                {
                    switch (Value.Trim())
                    {
                        case "01":
                            return "Military ID";
                        case "02":
                            return "State Issued ID";
                        case "03":
                            return "Unique System ID";
                        case "04":
                            return "Permanent Resident Card";
                        case "05":
                            return "Passport ID";
                        case "06":
                            return "Driverʼs License ID";
                        case "07":
                            return "Social Security Number";
                        case "08":
                            return " Tribal ID";
                        case "99":
                            return "Other"; 
                        default:
                            return Value;
                    }
                }
                if (PropName.Trim().ToUpper() == "DATEOFBIRTH".ToUpper())
                {
                    Value = Value.Substring(0, 4) + "/" + Value.Substring(4, 2) + "/" + Value.Substring(6);
                    return Convert.ToDateTime(Value).ToString("MM/dd/yyyy");
                }               
                if (PropName.Trim().ToUpper() == "SpeciesCode".ToUpper())
                {
                    switch (Value.Trim())
                    {
                        case "01":
                            return "Human";
                        case "02":
                            return "Veterinary Patient";
                        default:
                            return Value;
                    }
                }
                if (PropName.Trim().ToUpper() == "PatientLocationCode".ToUpper())
                {
                    switch (Value.Trim())
                    {
                        case "01":
                            return "Home";
                        case "02":
                            return "INTER-CARE";
                        case "03":
                            return "NURSING HOME";
                        case "04":
                            return "LONGTERM-EXTEND CARE";
                        case "05":
                            return "REST HOME";
                        case "06":
                            return "BOARDING HOME";
                        default:
                            return Value;
                    }
                }
                if (PropName.Trim().ToUpper() == "ReportingStatus".ToUpper())
                {
                    switch (Value.Trim())
                    {
                        case "00":
                            return "New Record";
                        case "01":
                            return "Revise";
                        case "02":
                            return "Void";
                        default:
                            return Value;
                    }
                }
                if (PropName.Trim().ToUpper() == "DateWritten".ToUpper())
                {
                    // Values of five characters or fewer become empty. Longer values only get
                    // slashes inserted and are not parsed, so their text is not checked as a date.
                    if (Value.Length <= 5)
                        return "";
                    Value = Value.Substring(0, 4) + "/" + Value.Substring(4, 2) + "/" + Value.Substring(6);
                    return Value.ToString();
                }
                if (PropName.Trim().ToUpper() == "DateFilled".ToUpper())
                {
                    if (Value.Length <= 5)
                        return "";
                    Value = Value.Substring(0, 4) + "/" + Value.Substring(4, 2) + "/" + Value.Substring(6);
                    return Value.ToString(); 
                }
                if (PropName.Trim().ToUpper() == "ProductIDQualifier".ToUpper())
                {
                    switch (Value.Trim())
                    {
                        case "01":
                            return "NDC";
                        case "02":
                            return "UPC";
                        case "03":
                            return "HRI";
                        case "04":
                            return "UPN";
                        case "05":
                            return "DIN";
                        case "06":
                            return "Compound";
                        default:
                            return Value;
                    }
                }
                if (PropName.Trim().ToUpper() == "DrugDosageUnitsCode".ToUpper())
                {
                    switch (Value.Trim())
                    {
                        case "01":
                            return "Each";
                        case "02":
                            return "Milliliters";
                        case "03":
                            return "Grams";
                        default:
                            return Value;
                    }
                }
                if (PropName.Trim().ToUpper() == "TransmissionFormofRxOriginCode".ToUpper())
                {
                    switch (Value.Trim())
                    {
                        case "01":
                            return "Written Prescription";
                        case "02":
                            return "Telephone Prescription";
                        case "03":
                            return "Telephone Emergency Prescription";
                        case "04":
                            return "Fax Prescription";
                        case "05":
                            return "Electronic Prescription";
                        case "99":
                            return "Other";
                        default:
                            return Value;
                    }
                }
                if (PropName.Trim().ToUpper() == "PartialFillIndicator".ToUpper())
                {
                    switch (Value.Trim())
                    {
                        case "00":
                            return "Not a Partial Fill";
                        case "01":
                            return "First Partial Fill";
                        default:
                            return Value;
                    }
                }
                if (PropName.Trim().ToUpper() == "PaymentType".ToUpper())
                {
                    switch (Value.Trim())
                    {
                        case "01":
                            return "Private Pay";
                        case "02":
                            return "Medicaid";
                        case "03":
                            return "Medicare";
                        case "04":
                            return "Commercial Insurance";
                        case "05":
                            return "Military Installations and VA";
                        case "06":
                            return "Workersʼ Compensation";
                        case "07":
                            return "Indian Nations";
                        case "08":
                            return "Other";
                        default:
                            return Value;
                    }
                }
                if (PropName.Trim().ToUpper() == "CompoundDrugDosageUnitsCode".ToUpper())
                {
                    switch (Value.Trim())
                    {
                        case "01":
                            return "Each";
                        case "02":
                            return "Milliliters";
                        case "03":
                            return "Grams";
                        default:
                            return Value;
                    }
                }
                // "A" and "C" both map to "Approved". The final else belongs to this test alone,
                // and it is also where every other unmatched name ends up.
                if (PropName.Trim().ToUpper() == "AcknowledgmentType".ToUpper())
                {
                    switch (Value.Trim())
                    {
                        case "A":
                            return "Approved";
                        case "C":
                            return "Approved";
                        case "R":
                            return "Rejected";
                        default:
                            return Value;
                    }
                }
                else
                {
                    return Value;
                }
            }
            catch
            {
                return Value;
            }
        }

        /// <summary>
        /// Each object contributes a header with its short type name, then one "Name : label" line
        /// for every property without an underscore, with null values shown as empty, then a dashed
        /// rule. The objects follow the order of the list.
        /// </summary>
        public string WriteResponse(ArrayList MyArr)
        {
            object MyObj;
            PropertyInfo[] MyProp;
            string PropName = "";
            string MyPropValue = "";
            string MyPropValue1 = "";
            string ResponseValue = "";
            foreach (object MySecObj in MyArr)
            {
                MyObj = Activator.CreateInstance(MySecObj.GetType());
                MyProp = MySecObj.GetType().GetProperties();
                ResponseValue += "\r\n \r\n" + MySecObj.GetType().Name + " : " + "\r\n\r\n";
                foreach (PropertyInfo Prop in MyProp)
                {
                    MyPropValue = "";
                    MyPropValue1 = "";
                    if (!Prop.Name.Contains("_"))
                    {
                        MyPropValue = Prop.GetValue(MySecObj, null) == null ? string.Empty : Prop.GetValue(MySecObj, null).ToString().Trim();
                        MyPropValue1 = FormateResponse(Prop.Name, MyPropValue);
                        ResponseValue += Prop.Name + " : " + MyPropValue1 + "\r\n";
                    }
                }
                ResponseValue += "--------------------------------------------\r\n";
            }
            return ResponseValue;
        }

        public ArrayList GetClassInfo2(ArrayList ClassName, string ClsResponse)
        {
            ArrayList MyArr = new ArrayList();
            
            return MyArr;
        }

        public ArrayList GetClassInfo(ArrayList ClassName, string ClsResponse)
        {
            ArrayList MyArr = new ArrayList();
            
            return MyArr;
        }

        /// <summary>
        /// Upper-cases the whole text before splitting on fieldsep, so the stored values come out
        /// upper-case as well. Each non-blank piece is compared through its first two characters
        /// with every prefix code, so prefix codes longer than two characters never match, and a
        /// piece shorter than two characters makes Substring throw.
        /// </summary>
        public object CreateClassByName2(string ClassName, string ClassPrperties, string segsep, string fieldsep, string grpsep)
        {
            Type MyType = Type.GetType("GARLADOR.ClaimProcess." + ClassName);
            object MyObj = Activator.CreateInstance(MyType);
            PropertyInfo[] MyProp = MyType.GetProperties();
            PropertyInfo MyProp1;
            ArrayList Properties = new ArrayList();
            string[] propValues;
            string prefixValue = "";
            string UnknownfieldCode = "";
            string[] Pr1 = new string[1] { fieldsep.ToUpper() };
            string[] Pr = ClassPrperties.ToUpper().Split(Pr1, StringSplitOptions.None);
            propValues = new string[Pr.Length];

            foreach (string ClassPropValue in Pr)
            {
                if (ClassPropValue.Trim() == string.Empty)
                {
                    continue;
                }

                foreach (PropertyInfo Prop in MyProp)
                {
                    prefixValue = "";
                    if (Prop.Name.Contains("_FieldPrefix") && !Prop.Name.Contains("SEGMENTIDENTIFICATION"))
                    {
                        prefixValue = Prop.GetValue(MyObj, null) == null ? string.Empty : Prop.GetValue(MyObj, null).ToString().Trim();
                        if (ClassPropValue.Substring(0, 2).ToUpper().Equals(prefixValue.ToUpper()))
                        {
                            // IsValidTag is false only when the prefix appears more than once
                            // anywhere in the raw text. Such property names are collected and
                            // written to "_InValidResponseFor", yet their values are still
                            // assigned.
                            if (!IsValidTag(prefixValue, ClassPrperties))
                                UnknownfieldCode = UnknownfieldCode + Prop.Name.Replace("_FieldPrefix", "").Replace("_", "") + ValueSeperator;

                            MyProp1 = MyType.GetProperty(Prop.Name.Replace("_FieldPrefix", "").Replace("_", ""));
                            // The value is the piece after its two-character prefix.
                            MyProp1.SetValue(MyObj, ClassPropValue.Substring(2), null);
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(UnknownfieldCode))
            {
                MyProp1 = MyType.GetProperty("_InValidResponseFor");
                MyProp1.SetValue(MyObj, UnknownfieldCode.ToString(), null);
            }

            return MyObj;
        }

        /// <summary>
        /// Parses prefix-tagged text without separators. Each found prefix is swapped for the
        /// "#_F_S_#" marker, and the text between markers is assigned to properties in the order
        /// the prefixes stand in the text.
        /// </summary>
        public object CreateClassByName(string ClassName, string ClassPrperties)
        {
            Type MyType = Type.GetType("GARLADOR.ClaimProcess." + ClassName);
            object MyObj = Activator.CreateInstance(MyType);
            string Prop = ClassPrperties.ToUpper();
            PropertyInfo[] MyProp = MyType.GetProperties();
            PropertyInfo MyProp1;
            ArrayList Properties = new ArrayList();
            ArrayList Positions = new ArrayList();
            string[] propValues;
            string prefixValue = "";
            string UnknownfieldCode = "";
            
            string[] ResOneDelimiterArr = new string[1]{"#_F_S_#"};

            foreach (PropertyInfo P in MyProp)
            {
                prefixValue = "";
                if (P.Name.Contains("_FieldPrefix") && !P.Name.Contains("SEGMENTIDENTIFICATION"))
                {
                    prefixValue = P.GetValue(MyObj, null) == null ? string.Empty : P.GetValue(MyObj, null).ToString().Trim();
                    // Prop is changed by the marker replacements made for earlier properties, so
                    // later prefixes are searched in the partly replaced text.
                    if (Prop.Contains(prefixValue.ToUpper()))
                    {
                        if (!IsValidTag(prefixValue,ClassPrperties))
                            UnknownfieldCode = UnknownfieldCode + P.Name.Replace("_FieldPrefix", "").Replace("_", "") + ValueSeperator;

                        Properties.Add(P.Name.Replace("_FieldPrefix", "").Replace("_", ""));
                        // Positions are taken from the untouched upper-cased input, so they can be
                        // compared across properties no matter what Prop already holds.
                        Positions.Add(ClassPrperties.ToUpper().IndexOf(prefixValue.ToUpper()));
                        Prop = ReplaceFirstOccurance(Prop, prefixValue, ResOneDelimiterArr[0]);
                    }
                }
            }

            // The piece before the first marker is skipped, hence the i + 1 offset. The properties
            // are paired with the pieces in the order their prefixes occur in the text.
            propValues = Prop.Split(ResOneDelimiterArr, StringSplitOptions.None);
            object[] PropertiesInText = Properties.ToArray();
            // Array.Sort reorders the property names by their positions. For example, prefix "BB"
            // at 4 and "AA" at 0 in "AA12BB34" give the order AA, BB; the marked text splits into
            // "", "12" and "34", so the AA property gets "12" and the BB property gets "34".
            Array.Sort(Positions.ToArray(), PropertiesInText);
            for (int i = 0; i < Properties.Count; i++)
            {
                MyProp1 = MyType.GetProperty(PropertiesInText[i].ToString());
                // Each value is all the upper-cased text up to the next marker, so the number of
                // pieces must exceed the number of matched properties, or the index goes out of
                // range.
                MyProp1.SetValue(MyObj, propValues[i + 1].ToString(), null);
            }
            if (!string.IsNullOrEmpty(UnknownfieldCode))
            {
                MyProp1 = MyType.GetProperty("_InValidResponseFor");
                MyProp1.SetValue(MyObj, UnknownfieldCode.ToString(), null);
            }

            return MyObj;
        }

        /// <summary>
        /// Compares the first and last case-insensitive positions, so it is true when Tag occurs
        /// exactly once, and also when it does not occur at all, because both searches then return
        /// -1.
        /// </summary>
        public bool IsValidTag(string Tag, string Input)
        {
            return ((Input.ToUpper().IndexOf(Tag.ToUpper()) == Input.ToUpper().LastIndexOf(Tag.ToUpper())));
        }

        /// <summary>
        /// When ToReplace occurs at most once, the case-sensitive String.Replace is used. Otherwise
        /// the first case-insensitive match is cut out and ByWith is inserted there, so "ABxAB"
        /// with "AB" and "#" gives "#xAB".
        /// </summary>
        public string ReplaceFirstOccurance(string Input, string ToReplace, string ByWith)
        {
            int pos = 0;
            string OutPut = Input;
            if (IsValidTag(ToReplace,Input))
                OutPut = Input.Replace(ToReplace, ByWith);
            else
            {
                pos = Input.ToUpper().IndexOf(ToReplace.ToUpper());
                Input = Input.Remove(pos, ToReplace.Length);
                OutPut = Input.Insert(pos, ByWith);
            }
            return OutPut;
        }

        public int CountOccurance(string Input, string Str)
        {
            int pos = 0;
            int Count = 0;
            if (IsValidTag(Str, Input))
                Count = 1;
            else
            {
                // Removes the first match on each pass and counts the passes, so overlapping
                // matches count once: "aa" in "aaa" is removed at 0, leaving "a", for a count of
                // 1.
                while (Input.Contains(Str))
                {
                    pos = Input.ToUpper().IndexOf(Str.ToUpper());
                    Input = Input.Remove(pos, Str.Length);
                    Count++;
                }
            }
            return Count;
        }

        /// <summary>
        /// Returns the cell trimmed, or empty for DBNull, a null table or a table with no rows.
        /// rowindex and Field must exist in a non-empty table, otherwise the indexers throw.
        /// </summary>
        public string GetDataField(DataTable Dt, string Field,int rowindex)
        {
            if (Dt != null && Dt.Rows.Count > 0)
            {
                if (Dt.Rows[rowindex][Field] == DBNull.Value)//Null Check
                    return string.Empty;
                else
                    return Dt.Rows[rowindex][Field].ToString().Trim() == string.Empty ? string.Empty : Dt.Rows[rowindex][Field].ToString().Trim();
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// A DBNull or blank cell gives "0001-01-01", but a null or empty table gives an empty
        /// string, so callers see two different "no date" results.
        /// </summary>
        public string GetDateField(DataTable Dt, string Field,int rowindex)
        {
            if (Dt != null && Dt.Rows.Count > 0)
            {
                if (Dt.Rows[rowindex][Field] == DBNull.Value)//Null Check
                    return "0001-01-01";
                else 
                    return Dt.Rows[rowindex][Field].ToString().Trim() == string.Empty ? "0001-01-01" : Dt.Rows[rowindex][Field].ToString().Trim();
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Reads the first eight bytes of a new GUID as an Int64, so the result can be negative.
        /// </summary>
        public long GenerateUniqueIntegerID()
        {
            byte[] buffer = Guid.NewGuid().ToByteArray();
            return BitConverter.ToInt64(buffer, 0);
        }

        public string GenerateUniqueStringId()
        {
            Int64 iRoot = 1;
            foreach (var i in Guid.NewGuid().ToByteArray())
            {
                // Each factor lies between 1 and 256, so the product soon leaves the Int64 range;
                // in C#'s default unchecked context it wraps instead of throwing.
                iRoot *= i + 1;
            }
            // Subtracting the current Ticks and formatting with "x" gives lower-case hex, and a
            // negative result prints as its full 16-digit two's complement form.
            return string.Format("{0:x}", iRoot - DateTime.Now.Ticks);
        }

        /// <summary>
        /// A blank FValue, a null or empty table, or no matching row all return DefaultValue;
        /// otherwise the trimmed FSearch cell of the first matching row is returned.
        /// Dt.Columns[FieldFor] must exist, or reading its DataType throws.
        /// </summary>
        public string SearchDataField(DataTable Dt, string FieldFor, string FValue, string FSearch, string DefaultValue)
        {

            if (FValue.Trim() == string.Empty)
                return DefaultValue;
            else if (Dt != null && Dt.Rows.Count > 0)
            {
                DataRow[] MyDr;
                // FieldFor.GetType() is always String, so only string columns get a quoted filter
                // with single quotes doubled; for any other column type, FValue is inserted into
                // the Select expression as written.
                if (Dt.Columns[FieldFor].DataType.Equals(FieldFor.GetType()))
                {
                    MyDr = Dt.Select(FieldFor + "='" + FValue.Replace("'", "''") + "'");
                }
                else
                {
                    MyDr = Dt.Select(FieldFor + "=" + FValue);
                }
                if (MyDr != null && MyDr.Length > 0)
                {
                    // A DBNull cell is not null, so it gives the empty string from DBNull.ToString
                    // rather than DefaultValue.
                    return MyDr[0][FSearch] == null ? DefaultValue : MyDr[0][FSearch].ToString().Trim();
                }
                else
                {
                    return DefaultValue;
                }
            }
            else
                return DefaultValue;

        }

        /// <summary>
        /// Searches objects whose full type name contains classname, ignoring case and surrounding
        /// spaces, for a property without an underscore whose name equals fieldname. The first such
        /// property found decides: its value with CRLF pairs removed, after prefix, or "" when the
        /// value is empty. An object without that property is passed over.
        /// </summary>
        public string GetFieldResponse(ArrayList MyArr, string classname, string fieldname, string prefix)
        {
            object MyObj;
            PropertyInfo[] MyProp;
            
            string PropResult = "";
            foreach (object MySecObj in MyArr)
            {
                if (MySecObj.GetType().ToString().Trim().ToLower().Contains(classname.Trim().ToLower()))
                {
                    MyObj = Activator.CreateInstance(MySecObj.GetType());
                    MyProp = MySecObj.GetType().GetProperties();
                    foreach (PropertyInfo Prop in MyProp)
                    {
                        PropResult = "";
                        if (!Prop.Name.Contains("_") && Prop.Name.Trim().ToLower() == fieldname.Trim().ToLower())
                        {
                            PropResult = Prop.GetValue(MySecObj, null) == null ? string.Empty : Prop.GetValue(MySecObj, null).ToString().Trim();
                            if (!string.IsNullOrEmpty(PropResult))
                            {
                                return prefix + PropResult.Replace("\r\n","");
                            }
                            else
                            {
                                return "";
                            }
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Strings shorter than 11 characters are returned unchanged, and a null input throws
        /// inside the try, so the catch returns null.
        /// </summary>
        public static string FromatDrugNDC(string DrugNDC)
        {
            try
            {
                if (DrugNDC.Length < 11)
                {
                    return DrugNDC;
                }
                else
                {
                    string first5Char = "";
                    string mid4Char = "";
                    string last2Char = "";

                    // Only the first 11 characters are used and anything after them is dropped;
                    // for example, "12345678901" becomes "12345-6789-01".
                    first5Char = DrugNDC.Substring(0, 5);
                    mid4Char = DrugNDC.Substring(5, 4);
                    last2Char = DrugNDC.Substring(9, 2);

                    DrugNDC = "";

                    DrugNDC = first5Char + "-" + mid4Char + "-" + last2Char;
                    return DrugNDC;
                }
            }
            catch
            {
                return DrugNDC;
            }
        }
    }
}
