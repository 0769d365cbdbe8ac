// The PMP helper: 007's General, reading 001's resource file and writing ASAP segments.
using System;
using System.Data;
using System.Reflection;

namespace GARLADOR.PMP
{
    /// <summary>
    /// 007's General, whose parsers already build the GARLADOR.PMP segment classes, with the
    /// settings read from "GARLADOR.PMP.Resource" and the ASAP segment layout.
    /// </summary>
    public class General : GARLADOR.Brivotor.General
    {
        /// <summary>
        /// Reads a string from 001's embedded resource file; an unknown key throws
        /// NullReferenceException.
        /// </summary>
        public override string ReadConfig(string Key)
        {
            System.Resources.ResourceManager rManager = new System.Resources.ResourceManager("GARLADOR.PMP.Resource",
                                                                                        System.Reflection.Assembly.GetExecutingAssembly());

            return rManager.GetString(Key).ToString();
        }

        /// <summary>
        /// Builds one ASAP segment: "_SEGMENTIDENTIFICATION_FieldPrefix", then every property
        /// without an underscore in declaration order, each after "_FieldSeperator" (a blank field
        /// keeps its place), and "_SegmentSeperator" at the end. Trailing blank fields are left
        /// out, and a segment without any value gives an empty string.
        /// </summary>
        public override string GetSegment(Type MyType, object obj)
        {
            string FieldSep = MyType.GetProperty("_FieldSeperator").GetValue(obj, null).ToString();
            string SegSep = MyType.GetProperty("_SegmentSeperator").GetValue(obj, null).ToString();
            string Segment = "";

            foreach (PropertyInfo Prop in MyType.GetProperties())
            {
                if (!Prop.Name.Contains("_"))
                {
                    Segment = Segment + FieldSep + (Prop.GetValue(obj, null) == null ? string.Empty : Prop.GetValue(obj, null).ToString());
                }
            }
            while (Segment.EndsWith(FieldSep))
            {
                Segment = Segment.Substring(0, Segment.Length - FieldSep.Length);
            }

            if (Segment == string.Empty)
                return string.Empty;
            else
                return MyType.GetProperty("_SEGMENTIDENTIFICATION_FieldPrefix").GetValue(obj, null).ToString() + Segment + SegSep;
        }

        /// <summary>
        /// Drops line breaks and punctuation from a name, then trims it, as 002's messages do.
        /// </summary>
        public string RemoveSpecialCharac(string Name)
        {
            return GARLADOR.SurescriptXML.SendXMLMessage.RemoveSpecialCharac(Name);
        }

        /// <summary>
        /// SearchDataField with an empty string as the default value.
        /// </summary>
        public string SearchDataField(DataTable Dt, string FieldFor, string FValue, string FSearch)
        {
            return SearchDataField(Dt, FieldFor, FValue, FSearch, "");
        }
    }
}
