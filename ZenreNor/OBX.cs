/*
 * Holds the observation fields of a segment coded "OBX", plus separator strings and a '#'-joined
 * name list, set up by the constructor through a per-instance General helper. GetSegment passes
 * this object to that helper to get the segment text. The name list has twelve entries: the eleven
 * string properties and the public field ObservationSubid.
 */
using System;
namespace GARLADOR.ZenreNor
{
    public class OBX
    {
        #region Attribute Declaration
        /// <summary>
        /// A public field rather than a property, yet it is named fourth in _Component_Sequence,
        /// between ObservationIdentifier and observationResult.
        /// </summary>
        public string ObservationSubid;
        private string _segment_code;
        private string _ComponentSequence;
        #endregion
        #region Properties
        public string SetID { get; set; }
        public string ValueType { get; set; }
        public string ObservationIdentifier { get; set; }

        /// <summary>
        /// The lower-case name is used as written, and the name list spells it the same way, so the
        /// two must stay in step if either is renamed.
        /// </summary>
        public string observationResult { get; set; }
        public string Units { get; set; }
        public string ReferenceRange { get; set; }
        public string AbnormalFlags { get; set; }
        public string Probability { get; set; }
        public string NatureOfAbnormalTest { get; set; }
        public string ObserveResultStatus { get; set; }
        public string DateLastNormalValue { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _FieldSeperator { get; set; }
        public string _ComponentSeperator { get; set; }
        public string _SubComponentSeperator { get; set; }
        public string _RepetitionSeperator { get; set; }
        public string _SegmentCode
        {
            get { return _segment_code; }
            set { _segment_code = value; }
        }
        private General _General { get; set; }
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }
        public OBX()
        {
            _General = new General();
            _SegmentCode = "OBX";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Twelve names. The order follows declaration order, except that ObservationSubid,
            // declared first as a field, sits fourth.
            _Component_Sequence = "SetID#ValueType#ObservationIdentifier#ObservationSubid#observationResult#Units#ReferenceRange#AbnormalFlags#Probability#NatureOfAbnormalTest#ObserveResultStatus#DateLastNormalValue";
        }
        public string _Component_Sequence
        {
            get { return _ComponentSequence; }
            set
            {
                _ComponentSequence = value;
            }
        }
        #endregion
    }
}
