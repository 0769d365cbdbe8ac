/*
 * Models a seventeen-field timing/quantity segment as string properties, with no parsing or
 * validation, so any text, including null, is accepted. Building an instance creates its own
 * General helper, sets the segment code, loads the five separators from configuration keys and
 * stores the field order. Output is produced only through GetSegment, which forwards the supplied
 * type and the whole object to the helper, so the value properties should be set before it is
 * called.
 */
using System;
using GARLADOR.ZenreNor;
namespace GARLADOR.ZenreNor
{
    public class TQ1
    {
        /// <summary>
        /// Backing field read and written only through _SegmentCode.
        /// </summary>
        private string _segment_code;
        public string SetID { get; set; }
        public string ServiceQuantity { get; set; }
        public string ServiceQuantityUnits { get; set; }
        public string RepeatPattern { get; set; }
        public string ExplicitTime { get; set; }
        public string ServiceDuration { get; set; }
        public string ServiceDurationUnits { get; set; }
        public string ServiceStartDateTime { get; set; }
        public string ServiceEndDateTime { get; set; }
        public string ServicePriority { get; set; }
        public string PriorityIntegerOfCriticality { get; set; }
        public string PriorityCriticalityUnits { get; set; }
        public string ServiceConditionText { get; set; }
        public string ServiceText { get; set; }
        public string Conjunction { get; set; }
        public string ServiceOccurrenceDuration { get; set; }
        public string ServiceTotalOccurrence { get; set; }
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
        /// Private and assigned only in the constructor, so GetSegment always has a helper on a
        /// constructed instance.
        /// </summary>
        private General _General { get; set; }
        public string GetSegment(System.Type MyType)
        {
            // Adds nothing of its own. The returned string is whatever General.GetSegment builds
            // from the type and this instance.
            return _General.GetSegment(MyType, this);
        }
        private string _ComponentSequence;
        public string _Component_Sequence
        {
            get { return this._ComponentSequence; }
            set { this._ComponentSequence = value; }
        }
        /// <summary>
        /// TQ1 - Timing/Quantity 1
        /// </summary>
        public TQ1()
        {
            _General = new General();
            _SegmentCode = "TQ1";
            // The keys "SegmentSep", "FieldSep", "ComponentSep", "SubComponentSep" and
            // "RepetitionSep" are shared word for word with the other segment classes, so renaming
            // one in configuration affects all of them.
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Seventeen names joined by '#', matching the property declarations one for one, from
            // SetID through ServiceTotalOccurrence.
            _Component_Sequence = " SetID#ServiceQuantity#ServiceQuantityUnits#RepeatPattern#ExplicitTime#ServiceDuration#ServiceDurationUnits#ServiceStartDateTime#ServiceEndDateTime#ServicePriority#PriorityIntegerOfCriticality#PriorityCriticalityUnits#ServiceConditionText#ServiceText#Conjunction#ServiceOccurrenceDuration#ServiceTotalOccurrence";
        }
    }
}
