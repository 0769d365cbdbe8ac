/*
 * Describes one ORC segment as a set of string fields plus the text settings needed to render it.
 * The constructor fills in the segment code, five separators read from configuration through a
 * General helper, and a '#'-separated list of the field property names in declaration order.
 * GetSegment then hands the class type and this object to that same helper and returns its string.
 * The helper has to exist before any ReadConfig call, which is why the constructor creates it
 * first.
 */
using System;

namespace GARLADOR.ZenreNor
{
    public class ORC
    {
        /// <summary>
        /// Backing store for _SegmentCode; the constructor sets it to "ORC", but it stays publicly
        /// writable afterwards.
        /// </summary>
        private string _segment_code;
        public string SetID { get; set; }
        public string PlacerOrder { get; set; }
        public string FillerOrder { get; set; }
        public string PlacerGroup { get; set; }
        public string OrderStatus { get; set; }
        public string ResponseFlag { get; set; }
        public string TimingQuantity { get; set; }
        public string Parent { get; set; }
        public string DateTimeOfTransaction { get; set; }
        public string EntertedBy { get; set; }
        public string VerifiedBy { get; set; }
        public string OrderingProvider { get; set; }
        public string EnterersLocation { get; set; }
        public string CallBackPhoneNumber { get; set; }
        public string OrderEffectiveDateTime { get; set; }
        public string OrderControlCodeReason { get; set; }
        public string EnteringOrganization { get; set; }
        public string EnteringDevice { get; set; }
        public string ActionBy { get; set; }
        /// <summary>
        /// Separators are held per object, so changing one here affects only this instance and not
        /// other segments.
        /// </summary>
        public string _SegmentSeperator { get; set; }
        public string _FieldSeperator { get; set; }
        public string _ComponentSeperator { get; set; }
        public string _SubComponentSeperator { get; set; }
        public string _RepetitionSeperator { get; set; }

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
        /// <summary>
        /// Returns whatever General.GetSegment builds; this class does no formatting itself.
        /// </summary>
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

        public ORC()
        {
            _General = new General();
            _SegmentCode = "ORC";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Nineteen entries in the order the field properties are declared; split on '#', SetID
            // is entry 0 and ActionBy is entry 18.
            _Component_Sequence = "SetID#PlacerOrder#FillerOrder#PlacerGroup#OrderStatus#ResponseFlag#TimingQuantity#Parent#DateTimeOfTransaction# EntertedBy#VerifiedBy#OrderingProvider#EnterersLocation#CallBackPhoneNumber#OrderEffectiveDateTime#OrderControlCodeReason#EnteringOrganization#EnteringDevice#ActionBy";
        }
    }
}
