/*
 * Stores five display-related field values as strings and builds segment text by delegation. The
 * constructor creates a General helper, sets the code "DSP", loads the five separators from
 * configuration and lists the field names in declared order. GetSegment passes the supplied type
 * and this instance to General.GetSegment.
 */
using System;


namespace GARLADOR.ZenreNor
{
    using System;


    /// <summary>
    /// This class represents the class of the type DSP
    /// 2.16
    /// </summary>
    public class DSP
    {
        public string SetIDDisplayData { get; set; }
        public string DisplayLevel { get; set; }
        public string DataLine { get; set; }
        public string LogicalBreakPoint { get; set; }
        public string ResultID { get; set; }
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

        /// <summary>
        /// Backing field for _Component_Sequence; set once in the constructor and open to change
        /// through the public setter.
        /// </summary>
        private string _ComponentSequence;
        public string _Component_Sequence
        {
            get { return _ComponentSequence; }
            set { _ComponentSequence = value; }
        }


        public DSP()
        {
            _General = new General();
            _SegmentCode = "DSP";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Five '#'-separated names; split on '#', SetIDDisplayData is first and ResultID
            // fifth.
            _Component_Sequence = "SetIDDisplayData#DisplayLevel#DataLine#LogicalBreakPoint#ResultID";
        }
    }
}
