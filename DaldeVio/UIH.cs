// The SCRIPT segment UIH of the Rx transfer messages: message header: message type, version, release and function, reference number, initiator reference, date and time.
using System;

namespace GARLADOR.DaldeVio
{
    /// <summary>
    /// The elements in the order of _Component_Sequence ('#' between the segment's data elements, ',' between the
    /// components of one; an empty name keeps an unused component's place).
    /// </summary>
    public class UIH
    {
        public string _SegmentCode { get; set; }
        public string MessageType { get; set; }
        public string MessageVersionNumber { get; set; }
        public string MessageReleaseNumber { get; set; }
        public string MessageFunction { get; set; }
        public string AssociationAssignedCode { get; set; }
        public string MessageReferenceNumber { get; set; }
        public string InitiatorControlReference { get; set; }
        public string InitiatorReferenceIdentifier { get; set; }
        public string Date { get; set; }
        public string EventTime { get; set; }

        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _ComponentSeperator { get; set; }
        public string _RepeatSeperator { get; set; }
        public string _ReleaseSeperator { get; set; }
        public string _DecimalSeperator { get; set; }
        private General _General { get; set; }

        public string GetSegment(System.Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        public string _Component_Sequence { get; set; }

        public UIH()
        {
            _General = new General();
            _SegmentCode = "UIH";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _DataSeperator = _General.ReadConfig("DataSep");
            _DecimalSeperator = _General.ReadConfig("DecimalSep");
            _RepeatSeperator = _General.ReadConfig("RepeatSep");
            _ReleaseSeperator = _General.ReadConfig("ReleaseSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _Component_Sequence = "MessageType,MessageVersionNumber,MessageReleaseNumber,MessageFunction,AssociationAssignedCode#MessageReferenceNumber#InitiatorControlReference,InitiatorReferenceIdentifier##Date,EventTime";
        }
    }
}
