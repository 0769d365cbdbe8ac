/*
 * Keeps four field values as strings and produces segment text through a General helper. The
 * constructor sets the code "EVN", reads five separators from configuration and records the field
 * names in order. GetSegment hands the given type and this instance to General.GetSegment, so the
 * values set at call time are the ones passed on.
 */
using System;


namespace GARLADOR.ZenreNor
{
    using System;


    /// <summary>
    /// This class represents the class of the type EVN
    /// 2.18
    /// </summary>
    public class EVN
    {
        public string EventTypeCode { get; set; }
        /// <summary>
        /// Date and time values are held as plain strings; this class applies no format check to
        /// them.
        /// </summary>
        public string DateTimeOfEvent { get; set; }
        public string DateTimePlannedEvent { get; set; }
        public string EventReasonCode { get; set; }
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


        public EVN()
        {
            _General = new General();
            _SegmentCode = "EVN";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Four '#'-separated names; split on '#', EventTypeCode comes first and
            // EventReasonCode fourth.
            _Component_Sequence = "EventTypeCode#DateTimeOfEvent#DateTimePlannedEvent#EventReasonCode";
        }
    }
}
