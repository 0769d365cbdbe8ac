/*
 * Carries the five URS values as strings next to five separator settings taken from configuration.
 * The constructor prepares everything GetSegment needs: the General helper, the segment code, the
 * separators and the '#'-joined field order. GetSegment just passes the caller's type and this
 * object to the helper, so callers set the value properties and then call it.
 */
using GARLADOR.ZenreNor;
using System;
namespace GARLADOR.ZenreNor
{
    public class URS
    {
        /// <summary>
        /// Backing field for _SegmentCode, set to "URS" during construction.
        /// </summary>
        private string _segment_code;
        public string RUWhereSubjectDef { get; set; }
        public string RUWhenStartDteTime { get; set; }
        public string RUWhenEndDteTime { get; set; }
        public string RUWhatUserQualifier { get; set; }
        public string RUOthResultsDef { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _FieldSeperator { get; set; }
        public string _ComponentSeperator { get; set; }
        public string _SubComponentSeperator { get; set; }
        public string _RepetitionSeperator { get; set; }
        public string _SegmentCode
        {
            get { return this._segment_code; }
            set { this._segment_code = value; }
        }
        /// <summary>
        /// Each URS instance creates its own helper rather than sharing one.
        /// </summary>
        private General _General { get; set; }
        public string GetSegment(System.Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }
        private string _ComponentSequence;
        public string _Component_Sequence
        {
            get { return this._ComponentSequence; }
            set { this._ComponentSequence = value; }
        }
        /// <summary>
        /// URS - Results/update selection criteria segment
        /// </summary>
        public URS()
        {
            // Built before the separator reads, which all call ReadConfig on it.
            _General = new General();
            _SegmentCode = "URS";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Five '#'-separated names in declaration order. Splitting on '#' gives
            // RUWhereSubjectDef first and RUOthResultsDef last.
            _Component_Sequence = "RUWhereSubjectDef#RUWhenStartDteTime#RUWhenEndDteTime#RUWhatUserQualifier#RUOthResultsDef";
        }
    }
}
