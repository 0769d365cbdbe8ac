/*
 * Keeps fourteen field values as strings and produces the segment text through a General helper.
 * The constructor creates the helper first, then sets the code "DG1", reads the segment, field,
 * component, subcomponent and repetition separators from configuration, and stores the field names
 * in declared order. GetSegment passes its type argument and this instance to General.GetSegment
 * and returns what it gives back.
 */
using System;

namespace GARLADOR.ZenreNor
{
    using System;


    /// <summary>
    /// This class represents the class of the type DG1
    /// 2.13
    /// </summary>
    public class DG1
    {
        public string SetIdDiagnosis { get; set; }
        public string DiagnosisCodingMethod { get; set; }
        public string DiagnosisCode { get; set; }
        public string DiagnosisDescription { get; set; }
        public string DiagnosisDateTime { get; set; }
        public string DiagnosisDrgType { get; set; }
        public string MajorDiagnosticCategory { get; set; }
        public string DiagnosticRelatedGroup { get; set; }
        public string DRGApprovalIndicator { get; set; }
        public string DRGGrouperReviewCode { get; set; }
        public string OutlierType { get; set; }
        /// <summary>
        /// Even count and cost values such as OutlierDays and OutlierCost are plain strings, so no
        /// parsing or range check happens in this class.
        /// </summary>
        public string OutlierDays { get; set; }
        public string OutlierCost { get; set; }
        public string GrouperVersionAndType { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _FieldSeperator { get; set; }
        public string _ComponentSeperator { get; set; }
        public string _SubComponentSeperator { get; set; }
        public string _RepetitionSeperator { get; set; }

        private string _segment_code;
        public string _SegmentCode
        {
            get { return _segment_code; }
            set { _segment_code = value; }
        }

        private General _General { get; set; }

        /// <summary>
        /// This function Returns A Segment Data For This Class
        /// </summary>
        /// <param name="MyType">Mesaage Type N/A</param>
        /// <returns>Segment Data.</returns>
        public string GetSegment(System.Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        private string _ComponentSequence;
        public string _Component_Sequence
        {
            get { return _ComponentSequence; }
            set { _ComponentSequence = value; }
        }


        public DG1()
        {
            // Created before the ReadConfig calls, which all run through it.
            _General = new General();
            _SegmentCode = "DG1";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Fourteen '#'-separated names; split on '#', SetIdDiagnosis is at index 0,
            // DRGApprovalIndicator at index 8 and GrouperVersionAndType at index 13, the same
            // order as the declarations.
            _Component_Sequence = "SetIdDiagnosis#DiagnosisCodingMethod#DiagnosisCode#DiagnosisDescription#DiagnosisDateTime#DiagnosisDrgType#MajorDiagnosticCategory#DiagnosticRelatedGroup#DRGApprovalIndicator#DRGGrouperReviewCode#OutlierType#OutlierDays#OutlierCost#GrouperVersionAndType";
        }
    }
}
