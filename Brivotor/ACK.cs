 /*
  * Holds the twelve data fields of an ACK segment as string properties and passes itself to a
  * General helper, which returns the segment text. The constructor sets the segment code, both
  * separators and a comma-separated list that names the data properties in output order.
  * GetSegment then passes the object, with that state, to the helper. The data properties stay
  * null until a caller sets them.
  */
 namespace GARLADOR.Brivotor
{
    class ACK
    {
        #region "Constructor"
        public ACK()
        {
            _General = new General();

            _SegmentCode = "ACK";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";

            // Each of the twelve names matches a data property below letter for letter, in the
            // order they are declared, so a name here and its property must be renamed together.
            _Component_Sequence = "LineItemStatusCode,Quantity,UnitOrBasisForMesurmentCode,DateTimeQualifier,Date,RequestReferenceNumber,ProductServiceIDQualifier,ProductServiceID,AgencyQualifierCode,SorceSubqualifier,IndusteryCode1,IndusteryCode2";
        }
        #endregion

        #region "Properties" 

        public string LineItemStatusCode { get; set; }
        public string Quantity { get; set; }
        public string UnitOrBasisForMesurmentCode { get; set; }
        public string DateTimeQualifier { get; set; }
        public string Date { get; set; }
        public string RequestReferenceNumber { get; set; }
        public string ProductServiceIDQualifier { get; set; }
        public string ProductServiceID { get; set; }
        public string AgencyQualifierCode { get; set; }
        public string SorceSubqualifier { get; set; }
        public string IndusteryCode1 { get; set; }
        public string IndusteryCode2 { get; set; }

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
