/*
 * Carries twelve file-level fields as strings and produces the segment text through General. The
 * constructor creates that helper first, then sets the code "FHS", reads the segment, field,
 * component, subcomponent and repetition separators from configuration, and stores the field names
 * in order. GetSegment passes its type argument and this instance to General.GetSegment and
 * returns the result unchanged.
 */
using System;

namespace GARLADOR.ZenreNor
{
    using System;


    /// <summary>
    /// This class represents the class of the type FHS
    /// 2.19
    /// </summary>
    public class FHS
    {
        /// <summary>
        /// Field content of the segment, separate from the _FieldSeperator property below; nothing
        /// here keeps the two in step.
        /// </summary>
        public string FileFieldSeparators { get; set; }
        public string FileEncodingCharacters { get; set; }
        public string FileSendingApplication { get; set; }
        public string FileSendingFacility { get; set; }
        public string FileRcvingApplication { get; set; }
        public string FileReceivingFacility { get; set; }
        public string FileCreationDateTime { get; set; }
        public string FileSecurity { get; set; }
        public string FileNameIDType { get; set; }
        public string FileComment { get; set; }
        public string FileControlID { get; set; }
        public string ReferenceFileCntrlID { get; set; }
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


        public FHS()
        {
            // Created before the ReadConfig calls below, which all go through it.
            _General = new General();
            _SegmentCode = "FHS";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Twelve '#'-separated names in declared order; split on '#', FileFieldSeparators is
            // at index 0 and ReferenceFileCntrlID at index 11.
            _Component_Sequence = "FileFieldSeparators#FileEncodingCharacters#FileSendingApplication#FileSendingFacility#FileRcvingApplication#FileReceivingFacility#FileCreationDateTime#FileSecurity#FileNameIDType#FileComment#FileControlID#ReferenceFileCntrlID";
        }
    }
}
