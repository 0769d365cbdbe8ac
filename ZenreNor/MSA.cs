/*
 * Holds the five acknowledgement fields of a segment coded "MSA", plus the separator strings and a
 * '#'-joined list of the field property names. The constructor must run first, since it creates
 * the General helper that both the separator reads and GetSegment go through. Any field left unset
 * stays null when GetSegment passes this object to that helper.
 */
using System;
namespace GARLADOR.ZenreNor
{
    public class MSA
    {
        #region Attribute Declaration
        private string _segment_code;
        private string _ComponentSequence;
        #endregion
        #region Properties
        public string AcknowledgementCode { get; set; }
        public string MessageControlID { get; set; }
        public string TextMessage { get; set; }
        public string ExpectedSequenceNumber { get; set; }
        public string DelayedAckType { get; set; }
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
        /// <summary>
        /// Returns whatever General.GetSegment yields for the passed Type and this instance; the
        /// Type argument is forwarded unchanged and is not checked against MSA.
        /// </summary>
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }
        public MSA()
        {
            _General = new General();
            _SegmentCode = "MSA";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Five names, in the same order as the value properties declared above.
            _Component_Sequence = "AcknowledgementCode#MessageControlID#TextMessage#ExpectedSequenceNumber#DelayedAckType";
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
