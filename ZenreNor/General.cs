// The HL7 part's General: its settings, and the writing of one positional segment from a segment object.
using System;
using System.Reflection;

namespace GARLADOR.ZenreNor
{
    /// <summary>
    /// Reads the separator settings and turns a segment object into one line of text.
    /// </summary>
    public class General
    {
        /// <summary>
        /// Reads a setting from the running program's appSettings; null when it is not set.
        /// </summary>
        public string ReadConfig(string Key)
        {
            return ClsGeneral.ReadConfig(Key);
        }

        /// <summary>
        /// The segment code, then every field named in _Component_Sequence ('#'-separated, names
        /// trimmed) in that order, each after the instance's field separator, and the instance's
        /// segment separator at the end. An empty or null field, or a name with no property or
        /// field, keeps its place as an empty field. Values are written as they are, so their
        /// components (^) and placeholders reach the caller unchanged.
        /// </summary>
        public string GetSegment(Type MyType, object obj)
        {
            string FieldSep = Convert.ToString(MyType.GetProperty("_FieldSeperator").GetValue(obj, null));
            string Segment = Convert.ToString(MyType.GetProperty("_SegmentCode").GetValue(obj, null));
            string Sequence = Convert.ToString(MyType.GetProperty("_Component_Sequence").GetValue(obj, null));
            foreach (string Name in Sequence.Split('#'))
            {
                PropertyInfo Prop = MyType.GetProperty(Name.Trim());
                FieldInfo Field = MyType.GetField(Name.Trim());
                object Value = Prop != null ? Prop.GetValue(obj, null) : Field != null ? Field.GetValue(obj) : null;
                Segment = Segment + FieldSep + Convert.ToString(Value);
            }
            return Segment + Convert.ToString(MyType.GetProperty("_SegmentSeperator").GetValue(obj, null));
        }
    }
}
