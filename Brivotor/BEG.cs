 /*
  * Represents a BEG segment with twelve string properties and renders it by handing itself to a
  * General helper created in the constructor. The constructor sets the segment code, the
  * separators and a comma-separated sequence of eleven of the property names, in the order they
  * are declared.
  */
 namespace GARLADOR.Brivotor
{
    class BEG
    {
        #region "Constructor"
        public BEG()
        {
            _General = new General();

            _SegmentCode = "BEG";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";

            // The names keep the property spellings exactly, including ReleaseNumner and the
            // Transcation prefix.
            _Component_Sequence = "TranscationSetPurposeCode,PurchaseOrderTypeCode,PurchaseOrderNumber,ReleaseNumner,Date,ContractNumber,AcknowledgmentType,ContractTypeCode,PurchaseCategory,SecurityLevelCode,TranscationTypeCode";
        }
        #endregion

        #region "Properties" 

        public string TranscationSetPurposeCode { get; set; }
        public string PurchaseOrderTypeCode { get; set; }
        public string PurchaseOrderNumber { get; set; }
        public string ReleaseNumner { get; set; }
        public string Date { get; set; }
        public string ContractNumber { get; set; }
        public string AcknowledgmentType { get; set; }
        public string InvoiceTypeCode { get; set; }
        public string ContractTypeCode { get; set; }
        public string PurchaseCategory { get; set; }
        public string SecurityLevelCode { get; set; }
        public string TranscationTypeCode { get; set; }
        #endregion

        #region "Basic Properties"

        private General _General { get; set; }

        /// <summary>
        /// Passes the call straight to the helper, and this class adds no formatting of its own.
        /// </summary>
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
