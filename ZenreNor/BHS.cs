/*
 * Carries twelve batch-level fields as strings and produces the segment text through a General
 * helper. The constructor creates that helper first, then sets the code "BHS", reads the segment,
 * field, component, subcomponent and repetition separators from configuration, and stores the
 * ordered list of field names. GetSegment passes its type argument and this instance on to
 * General.GetSegment and returns that result unchanged.
 */
using System;

namespace GARLADOR.ZenreNor
{
    /// <summary>
    /// This class represents the class of the type BHS
    /// 2.9
    /// </summary>
    public class BHS
    {
        /// <summary>
        /// Field content of the segment itself, separate from the _FieldSeperator property below;
        /// nothing in this class copies one into the other.
        /// </summary>
        public string BatchFieldSeparator { get; set; }
        public string BatchEncodingCharacters { get; set; }
        public string BatchSendingApplication { get; set; }
        public string BatchSendingFacility { get; set; }
        public string BatchRcvingApplication { get; set; }
        public string BatchReceivingFacility { get; set; }
        public string BatchCreationDateTime { get; set; }
        public string BatchSecurity { get; set; }
        public string BatchNameIdType { get; set; }
        public string BatchComment { get; set; }
        public string BatchControlID { get; set; }
        public string ReferenceBatchCntrlID { get; set; }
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


        public BHS()
        {
            // Created before the ReadConfig calls below, which would otherwise run on a null
            // reference.
            _General = new General();
            _SegmentCode = "BHS";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Twelve '#'-separated names matching the properties above in order; split on '#',
            // BatchFieldSeparator sits at index 0 and ReferenceBatchCntrlID at index 11.
            _Component_Sequence = "BatchFieldSeparator#BatchEncodingCharacters#BatchSendingApplication#BatchSendingFacility#BatchRcvingApplication#BatchReceivingFacility#BatchCreationDateTime#BatchSecurity#BatchNameIdType#BatchComment#BatchControlID#ReferenceBatchCntrlID";
        }
    }
}
