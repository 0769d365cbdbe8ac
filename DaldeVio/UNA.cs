/*
 * Holds the separator characters for a segment whose code is fixed to "UNA", reading most of them
 * from configuration when the object is built. The constructor creates one General helper, sets
 * the segment code and fills the six "Seperator" properties through General.ReadConfig. GetSegment
 * then hands this instance and a caller-supplied Type back to the same helper to produce the
 * segment string. The other separator properties are not touched by the constructor and must be
 * assigned by callers if they are needed.
 */
using System;

namespace GARLADOR.DaldeVio
{
    public class UNA
    {
        string _Segment_Code;
        public string _SegmentCode { get { return _Segment_Code; } set { _Segment_Code = value; } }

        string _Delimiters;
        /// <summary>
        /// This property and the ones through Segment_Terminator are not assigned in the
        /// constructor, so they stay null until a caller sets them.
        /// </summary>
        public string Delimiters_Component { get { return _Delimiters; } set { _Delimiters = value; } }

        string _Component_Data_Element_Separator;
        public string Component_Data_Element_Separator { get { return _Component_Data_Element_Separator; } set { _Component_Data_Element_Separator = value; } }

        string _Data_Element_Separator;
        public string Data_Element_Separator { get { return _Data_Element_Separator; } set { _Data_Element_Separator = value; } }

        string _Decimal_Notation;
        public string Decimal_Notation { get { return _Decimal_Notation; } set { _Decimal_Notation = value; } }

        string _Release_Indicator;
        public string Release_Indicator { get { return _Release_Indicator; } set { _Release_Indicator = value; } }

        string _Repetition_Separator;
        public string Repetition_Separator { get { return _Repetition_Separator; } set { _Repetition_Separator = value; } }

        string _Segment_Terminator;
        public string Segment_Terminator { get { return _Segment_Terminator; } set { _Segment_Terminator = value; } }

        /// <summary>
        /// The result comes entirely from General.GetSegment, which receives both MyType and this
        /// instance with its current property values.
        /// </summary>
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        string _Data_Seperator;
        public string _DataSeperator
        { get { return _Data_Seperator; } set { _Data_Seperator = value; } }

        string _Segment_Seperator;
        public string _SegmentSeperator
        { get { return _Segment_Seperator; } set { _Segment_Seperator = value; } }

        string _Component_Seperator;
        public string _ComponentSeperator
        { get { return _Component_Seperator; } set { _Component_Seperator = value; } }

        string _Repeat_Seperator;
        public string _RepeatSeperator
        { get { return _Repeat_Seperator; } set { _Repeat_Seperator = value; } }

        string _Release_Seperator;
        public string _ReleaseSeperator
        { get { return _Release_Seperator; } set { _Release_Seperator = value; } }

        string _Decimal_Seperator;
        public string _DecimalSeperator
        { get { return _Decimal_Seperator; } set { _Decimal_Seperator = value; } }
        /// <summary>
        /// Created once in the constructor and used by both the config reads and GetSegment.
        /// </summary>
        General _General;

        public UNA()
        {
            _General = new General();
            _SegmentCode = "UNA";
            // Each ReadConfig result is stored as returned, with no check for a missing or empty
            // value.
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _DataSeperator = _General.ReadConfig("DataSep");
            _DecimalSeperator = _General.ReadConfig("DecimalSep");
            _RepeatSeperator = _General.ReadConfig("RepeatSep");
            _ReleaseSeperator = _General.ReadConfig("ReleaseSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
        }
    }
}
