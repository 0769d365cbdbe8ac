 /*
  * Models an ISA segment as sixteen string fields covering authorization and security data, sender
  * and receiver identifiers, date, time, control values and a component separator. It produces its
  * text by passing itself to a General helper created in the constructor. The constructor also
  * sets the segment code, the backslash and asterisk separators and the ordered field-name list,
  * and GetSegment passes these on with the caller's Type. The component separator is just another
  * data field here and is distinct from the two separator settings.
  */
 namespace GARLADOR.Brivotor
{
    class ISA
    {
        #region "Constructor"
        public ISA()
        {
            _General = new General();

            _SegmentCode = "ISA";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";

            // Sixteen names in the order declared, each an exact property name, ending with
            // ComponentElementSeperator.
            _Component_Sequence = "AuthorizationInformationQualifier,AuthorizationInformation,SecurityInformationQualifier,SecurityInformation,InterchangeIDQualifierSender,InterchangeSenderID,InterchangeIDQualifierReceiver,InterchangeReceiverID,InterchangeDate,InterchangeTime,InterchangeControlStandardsIdentifier,InterchangeControlVersionNumber,InterchangeControlNumber,AcknowledgmentRequested,UsageIndicator,ComponentElementSeperator";
        }
        #endregion

        #region "Properties" 
        public string AuthorizationInformationQualifier { get; set; }
        public string AuthorizationInformation { get; set; }
        public string SecurityInformationQualifier { get; set; }
        public string SecurityInformation { get; set; }
        public string InterchangeIDQualifierSender { get; set; }
        public string InterchangeSenderID { get; set; }
        public string InterchangeIDQualifierReceiver { get; set; }
        public string InterchangeReceiverID { get; set; }
        public string InterchangeDate { get; set; }
        public string InterchangeTime { get; set; }
        public string InterchangeControlStandardsIdentifier { get; set; }
        public string InterchangeControlVersionNumber { get; set; }
        public string InterchangeControlNumber { get; set; }
        public string AcknowledgmentRequested { get; set; }
        public string UsageIndicator { get; set; }
        public string ComponentElementSeperator { get; set; }
        #endregion

        #region "Basic Properties"

        private General _General { get; set; }

        public string GetSegment(System.Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        #endregion

        #region "Required Segment Properties. DO NOT CHANGE NAMES OF PROPERTIES!"

        public string _SegmentCode { get; set; }
        public string _Component_Sequence { get; set; }
        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }
        #endregion

    }
}
