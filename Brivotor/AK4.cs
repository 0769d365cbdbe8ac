 /*
  * Represents an AK4 segment with six string fields and builds its text through the helper:
  * GetSegment hands the supplied Type and this object to a General instance that the constructor
  * creates once per object. The segment code, separators and field-order list are public and
  * settable, so the constructor values are only defaults.
  */
 namespace GARLADOR.Brivotor
{
    class AK4
    {
        #region "Constructor"
        public AK4()
        {
            _General = new General();

            _SegmentCode = "AK4";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";

            // Six comma-separated names, one for each property below and in the same order.
            _Component_Sequence = "PositionInSegment,ElementPositionInSegment,ComponentDataElementPositionInComposite,DataElementReferenceNumber,DataElementSyntaxErrorCode,CopyOfBadDataElement";
        }
        #endregion

        #region "Properties" 
        public string PositionInSegment { get; set; }
        public string ElementPositionInSegment { get; set; }
        public string ComponentDataElementPositionInComposite { get; set; }
        public string DataElementReferenceNumber { get; set; }
        public string DataElementSyntaxErrorCode { get; set; }
        public string CopyOfBadDataElement { get; set; }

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
