 /*
  * Models a BAK segment as nine string fields and renders it through a General helper built in the
  * constructor. The constructor also sets the segment code, a backslash between segments, an
  * asterisk between data elements and the ordered list of field names. GetSegment passes all of
  * that state along with the caller's Type.
  */
 namespace GARLADOR.Brivotor
{
    class BAK
    {
        #region "Constructor"
        public BAK()
        {
            _General = new General();

            _SegmentCode = "BAK";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";

            // Nine entries, one per property in the order declared, with no property left out or
            // repeated.
            _Component_Sequence = "TranscationSetPurposeCode,AcknowledgmentType,PurchaseOrderNumber,Date,ReleaseNumber,RequestReferenceNumber,ContractNumber,ReferenceIdentification,TranscationTypeCode";
        }
        #endregion

        #region "Properties" 
        public string TranscationSetPurposeCode { get; set; }
        public string AcknowledgmentType { get; set; }
        public string PurchaseOrderNumber { get; set; }
        public string Date { get; set; }
        public string ReleaseNumber { get; set; }
        public string RequestReferenceNumber { get; set; }
        public string ContractNumber { get; set; }
        public string ReferenceIdentification { get; set; }
        public string TranscationTypeCode { get; set; }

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
