/*
 * Holds the four route values of an RXR segment as strings, together with five separator strings
 * read from configuration when the object is built. A caller fills Route, Site,
 * AdministrationDevice and AdministrationMethod, then calls GetSegment, which passes the type and
 * this instance to a General helper owned by the object. The constructor must run first because it
 * creates that helper.
 */
using GARLADOR.ZenreNor;
using System;
namespace GARLADOR.ZenreNor
{
    public class RXR
    {
        /// <summary>
        /// Backing store for _SegmentCode. The constructor sets it to "RXR", and the public setter
        /// can change it on any instance.
        /// </summary>
        private string _segment_code;
        public string Route { get; set; }
        public string Site { get; set; }
        public string AdministrationDevice { get; set; }
        public string AdministrationMethod { get; set; }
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
        /// RXR - Pharmacy/Treatment Route
        /// </summary>
        public RXR()
        {
            // Created before the ReadConfig calls below, because each of them goes through this
            // instance.
            _General = new General();
            _SegmentCode = "RXR";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Names the four value properties exactly and in declaration order, joined by '#'.
            // Keep it in step if a property is renamed or reordered.
            _Component_Sequence = "Route#Site#AdministrationDevice#AdministrationMethod";
        }
    }
}
