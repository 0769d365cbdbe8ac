/*
 * Holds the three prior-identifier fields of a segment coded "MRG", the five separator strings
 * read through General.ReadConfig at construction, and a '#'-joined list of the three field
 * property names. After setting the fields, a caller gets the segment text from GetSegment, which
 * passes this object and the given Type to the per-instance General helper.
 */
using System;
namespace GARLADOR.ZenreNor
{
    public class MRG
    {
        #region Attribute Declaration
        private string _segment_code;
        private string _ComponentSequence;
        #endregion
        #region Properties
        public string PriorPatientIDInt { get; set; }
        public string PriorAltPatientID { get; set; }
        public string PriorPatientAccount { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _FieldSeperator { get; set; }
        public string _ComponentSeperator { get; set; }
        public string _SubComponentSeperator { get; set; }
        public string _RepetitionSeperator { get; set; }
        public string _SegmentCode
        {
            get { return _segment_code; }
            set { _segment_code = value; }
        }
        private General _General { get; set; }
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }
        public MRG()
        {
            // Created first because each ReadConfig call that follows goes through it.
            _General = new General();
            _SegmentCode = "MRG";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Three names, matching the three value properties in declaration order.
            _Component_Sequence = "PriorPatientIDInt#PriorAltPatientID#PriorPatientAccount";
        }
        public string _Component_Sequence
        {
            get { return _ComponentSequence; }
            set
            {
                _ComponentSequence = value;
            }
        }
        #endregion
    }
}
