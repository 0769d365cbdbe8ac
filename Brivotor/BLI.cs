 /*
  * Represents a BLI segment as eight string fields, with quantity and unit price kept as text
  * rather than numbers, and renders it through a General helper that each instance creates in its
  * constructor. GetSegment passes on the given Type and this object, so the output reflects
  * whatever field values and segment settings hold at the time of the call.
  */
 namespace GARLADOR.Brivotor
{
    class BLI
    {
        #region "Constructor"

        public BLI()
        {
            _General = new General();

            _SegmentCode = "BLI";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";

            // Eight names, one per property in the order declared, including the exact spelling
            // PriceIDentifierCode.
            _Component_Sequence = "ProductServiceIDQualifier,ProductServiceID,Quantity,UnitOfBasisForMeasurmentCode,PriceIDentifierCode,UnitPrice,ProductOptionCode,FrequencyCode";
        }

        #endregion

        #region "Properties" 
        public string ProductServiceIDQualifier { get; set; }
        public string ProductServiceID { get; set; }
        public string Quantity { get; set; }
        public string UnitOfBasisForMeasurmentCode { get; set; }
        public string PriceIDentifierCode { get; set; }
        public string UnitPrice { get; set; }
        public string ProductOptionCode { get; set; }
        public string FrequencyCode { get; set; }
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
