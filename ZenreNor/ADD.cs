/*
 * Holds one segment's data as string properties and produces its text through a helper object. The
 * constructor creates a General instance, sets the segment code to "ADD", reads five separators
 * from configuration and records the single field name AddendumContPointer. GetSegment then passes
 * the type it is given, together with this whole instance, to General.GetSegment.
 */
using System;

namespace GARLADOR.ZenreNor
{
    /// <summary>
    /// This class represents the class of the type ADD
    /// 2.44
    /// </summary>
    public class ADD
    {
        public string AddendumContPointer { get; set; }
        /// <summary>
        /// Filled from configuration in the constructor; the public setters let a caller replace
        /// any separator afterwards, before GetSegment runs.
        /// </summary>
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


        public ADD()
        {
            // Must come first: each ReadConfig call below goes through this instance, and
            // GetSegment relies on it later.
            _General = new General();
            _SegmentCode = "ADD";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            _Component_Sequence = "AddendumContPointer";
        }
    }
}
