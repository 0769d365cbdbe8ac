 /*
  * Holds four AK3 data fields as strings. The constructor sets the segment code, the backslash
  * segment separator, the asterisk data separator and the ordered name list, and GetSegment passes
  * this object to a General helper for the text.
  */
 namespace GARLADOR.Brivotor
{
    class AK3
    {
        #region "Constructor"
        public AK3()
        {
            _General = new General();

            _SegmentCode = "AK3";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";

            // This comma-separated string is held on the object the helper receives, and it lists
            // the four properties one to one with their declarations.
            _Component_Sequence = "SegmentIDCode,SegmentPositionInTranscationSet,LoopIdentifierCode,SegementSyntaxErrorCode";
        }
        #endregion

        #region "Properties" 
        public string SegmentIDCode { get; set; }
        public string SegmentPositionInTranscationSet { get; set; }
        public string LoopIdentifierCode { get; set; }
        public string SegementSyntaxErrorCode { get; set; }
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
