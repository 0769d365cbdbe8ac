/*
 * Holds the six string fields of an RXC segment together with its code, separators and field-name
 * list. The constructor creates a General helper before reading the five separators through it,
 * then sets the code "RXC" and the '#'-joined names. GetSegment forwards the type and this object
 * to that helper.
 */
using System;

namespace GARLADOR.ZenreNor
{
    public class RXC
    {
        private string _segment_code;
        /// <summary>
        /// Each of the six field properties starts null until it is assigned.
        /// </summary>
        public string RXComponentType { get; set; }
        public string ComponentCode { get; set; }
        public string ComponentAmount { get; set; }
        public string ComponentUnits { get; set; }
        public string ComponentStrength { get; set; }
        public string ComponentStrengthUnits { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _FieldSeperator { get; set; }
        public string _ComponentSeperator { get; set; }
        public string _SubComponentSeperator { get; set; }
        public string _RepetitionSeperator { get; set; }

        /// <summary>
        /// Set to "RXC" in the constructor; the public setter lets a caller change it afterwards
        /// with no check.
        /// </summary>
        public string _SegmentCode
        {
            get
            {
                return _segment_code;
            }
            set
            {
                _segment_code = value;
            }
        }

        private General _General { get; set; }
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        private string _ComponentSequence;
        public string _Component_Sequence
        {
            get
            {
                return _ComponentSequence;
            }
            set
            {
                _ComponentSequence = value;
            }
        }

        public RXC()
        {
            _General = new General();
            _SegmentCode = "RXC";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Six names; split on '#', RXComponentType is index 0 and ComponentStrengthUnits is
            // index 5.
            _Component_Sequence = "RXComponentType#ComponentCode#ComponentAmount#ComponentUnits#ComponentStrength#ComponentStrengthUnits";
        }
    }
}
