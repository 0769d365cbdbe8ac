/*
 * Holds the seven URD values as strings that default to null, plus configurable separators and the
 * segment code "URD". Construction creates a General helper, reads the separators through it and
 * records the field order. GetSegment then delegates to the same helper, passing the caller's type
 * and this instance.
 */
using GARLADOR.ZenreNor;
using System;
namespace GARLADOR.ZenreNor
{
    public class URD
    {
        /// <summary>
        /// Private store behind _SegmentCode; it changes only through that property.
        /// </summary>
        private string _segment_code;
        public string RUDateTime { get; set; }
        public string ReportPriority { get; set; }
        public string RUWhoSubjectDefinition { get; set; }
        public string RUWhatSubjectDefinition { get; set; }
        public string RUWhatDepartmentCode { get; set; }
        public string RUDisplayPrintLocs { get; set; }
        public string RUResultsLevel { get; set; }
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
        private General _General { get; set; }
        /// <summary>
        /// The result depends entirely on General.GetSegment; this method does no formatting
        /// itself.
        /// </summary>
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
        /// URD - Results/update defination segment
        /// </summary>
        public URD()
        {
            _General = new General();
            _SegmentCode = "URD";
            // Values are fixed when the object is built. A new instance is needed to pick up
            // changed configuration, or the properties can be set directly.
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Seven names joined by '#', from RUDateTime to RUResultsLevel, exactly as declared
            // above.
            _Component_Sequence = "RUDateTime#ReportPriority#RUWhoSubjectDefinition#RUWhatSubjectDefinition#RUWhatDepartmentCode#RUDisplayPrintLocs#RUResultsLevel";
        }
    }
}
