/*
 * Holds a single string value, DataElementName, along with the same separator, segment code and
 * field order settings as the other segment classes. The constructor fills them through its own
 * General helper, and GetSegment returns whatever that helper builds from the passed type and this
 * object.
 */
using System;
using GARLADOR.ZenreNor;
namespace GARLADOR.ZenreNor
{
    public class Z
    {
        private string _segment_code;
        public string DataElementName { get; set; }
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
        /// Assigned once in the constructor and never exposed outside the class.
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
        /// Z - Z Class
        /// </summary>
        public Z()
        {
            // Must precede the ReadConfig calls that use it.
            _General = new General();
            _SegmentCode = "Z";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // With one entry there is no '#' at all; the list is just the single property name.
            _Component_Sequence = "DataElementName";
        }
    }
}
