// The Rx transfer part's General: its settings, left padding, and the writing of one EDIFACT segment from a segment object.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace GARLADOR.DaldeVio
{
    /// <summary>
    /// Reads the separator settings and turns a segment object into its EDIFACT text.
    /// </summary>
    public class General
    {
        /// <summary>
        /// Process joins the repeats of one element with this (its valueSep).
        /// </summary>
        private const string ValueSep = "#_V_S_#";

        /// <summary>
        /// Reads a setting from the running program's appSettings; null when it is not set.
        /// </summary>
        public string ReadConfig(string Key)
        {
            return ClsGeneral.ReadConfig(Key);
        }

        /// <summary>
        /// Left-pads input with strtoadd up to len (005's General.AddStringToLeft).
        /// </summary>
        public string AddStringToLeft(string input, int len, string strtoadd)
        {
            return new GARLADOR.ClaimProcess.General().AddStringToLeft(input, len, strtoadd);
        }

        /// <summary>
        /// The segment code, then each '#'-separated group of _Component_Sequence (an EDIFACT data element)
        /// after the instance's _ComponentSeperator, its ','-separated names (the element's components)
        /// joined by the instance's _DataSeperator; the segment separator ends it. A name with no value or
        /// no property keeps its place empty; empty components and elements at the end are left out, as
        /// EDIFACT has it. Where values hold repeats joined by "#_V_S_#", the element is written once per
        /// repeat, the repeats joined by the repeat separator.
        /// </summary>
        public string GetSegment(Type MyType, object obj)
        {
            string DataSep = Value(MyType, obj, "_DataSeperator");
            string ComponentSep = Value(MyType, obj, "_ComponentSeperator");
            string Elements = "";
            foreach (string Group in Value(MyType, obj, "_Component_Sequence").Split('#'))
            {
                string[] Names = Group.Split(',');
                string[][] Values = new string[Names.Length][];
                int Repeats = 1;
                for (int i = 0; i < Names.Length; i++)
                {
                    Values[i] = Value(MyType, obj, Names[i].Trim()).Split(new[] { ValueSep }, StringSplitOptions.None);
                    Repeats = Math.Max(Repeats, Values[i].Length);
                }
                List<string> Occurrences = new List<string>();
                for (int r = 0; r < Repeats; r++)
                {
                    List<string> Components = new List<string>();
                    foreach (string[] v in Values)
                        Components.Add(r < v.Length ? v[r] : "");
                    Occurrences.Add(TrimEnd(string.Join(DataSep, Components.ToArray()), DataSep));
                }
                Elements = Elements + ComponentSep + string.Join(Value(MyType, obj, "_RepeatSeperator"), Occurrences.ToArray());
            }
            return Value(MyType, obj, "_SegmentCode") + TrimEnd(Elements, ComponentSep) + Value(MyType, obj, "_SegmentSeperator");
        }

        /// <summary>
        /// DRU's segment, written by the same rules.
        /// </summary>
        public string GetSegmentDRU(Type MyType, object obj)
        {
            return GetSegment(MyType, obj);
        }

        private static string Value(Type MyType, object obj, string Name)
        {
            PropertyInfo Prop = Name == "" ? null : MyType.GetProperty(Name);
            return Prop == null ? "" : Convert.ToString(Prop.GetValue(obj, null));
        }

        private static string TrimEnd(string Text, string Sep)
        {
            while (Sep != "" && Text.EndsWith(Sep))
                Text = Text.Substring(0, Text.Length - Sep.Length);
            return Text;
        }
    }
}
