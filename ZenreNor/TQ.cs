/*
 * Represents a timing/quantity segment whose eleven values are plain strings that stay null until
 * a caller sets them. The constructor builds a private General helper, fixes the segment code,
 * copies five separators out of configuration and records the property order as a '#'-joined
 * string. GetSegment then hands the caller's type and this object to that helper, which produces
 * the result.
 */
using System;
using GARLADOR.ZenreNor;
namespace GARLADOR.ZenreNor
{
    public class TQ
    {
        private string _segment_code;
        public string SequenceNumber { get; set; }
        public string Quantity { get; set; }
        public string RepeatPattern { get; set; }
        public string AdminTimes { get; set; }
        public string ServiceDuration { get; set; }
        public string ServiceDurationUnits { get; set; }
        public string StartDateTime { get; set; }
        public string EndDateTime { get; set; }
        public string ServicePriority { get; set; }
        public string PriorityIntegerOfCriticality { get; set; }
        public string Instructions { get; set; }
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
        /// <summary>
        /// Only forwards the call. MyType comes from the caller, not from GetType(), so the helper
        /// works with whatever type is passed in.
        /// </summary>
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
        /// TQ - Timing/Quantity
        /// </summary>
        public TQ()
        {
            _General = new General();
            _SegmentCode = "TQ1";
            // Each separator is read once, here. Strings are immutable, so later configuration
            // changes do not reach an instance that already exists, although the public setters
            // can override a value.
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Holds eleven '#'-separated names that follow the declaration order above, ending
            // with Instructions. Adding a value property means appending its exact name here as
            // well.
            _Component_Sequence = " SequenceNumber#Quantity#RepeatPattern#AdminTimes#ServiceDuration#ServiceDurationUnits#StartDateTime#EndDateTime#ServicePriority#PriorityIntegerOfCriticality#Instructions";
        }
    }
}
