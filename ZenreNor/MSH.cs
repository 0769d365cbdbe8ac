// The HL7 v2.5 MSH segment, with the fields that Process sets, in the pattern of the other segment classes.
using System;

namespace GARLADOR.ZenreNor
{
    /// <summary>
    /// Message header. MSH-1 is the field separator itself, which General.GetSegment writes after the
    /// code, so the first name below is MSH-2. MSH-15 (accept acknowledgment type) is never set and is
    /// held by its name in _Component_Sequence only, so that the later fields keep their places.
    /// </summary>
    public class MSH
    {
        private string _segment_code;
        public string EncodingCharacter { get; set; }
        public string SendingApplication { get; set; }
        public string SendingFacility { get; set; }
        public string ReceivingApplication { get; set; }
        public string ReceivingFacility { get; set; }
        public string DateTimeOfMessage { get; set; }
        public string Security { get; set; }
        public string MessageType { get; set; }
        public string MessageControlID { get; set; }
        public string ProcessingID { get; set; }
        public string VersionID { get; set; }
        public string SequenceNumber { get; set; }
        public string ContinuationPointer { get; set; }
        public string ApplicationAcknowledgmentType { get; set; }
        public string CountryCode { get; set; }
        public string CharacterSet { get; set; }
        public string PrincipalLanguageOfMessage { get; set; }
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
        public MSH()
        {
            _General = new General();
            _SegmentCode = "MSH";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            _Component_Sequence = "EncodingCharacter#SendingApplication#SendingFacility#ReceivingApplication#ReceivingFacility#DateTimeOfMessage#Security#MessageType#MessageControlID#ProcessingID#VersionID#SequenceNumber#ContinuationPointer#AcceptAcknowledgmentType#ApplicationAcknowledgmentType#CountryCode#CharacterSet#PrincipalLanguageOfMessage";
        }
    }
}
