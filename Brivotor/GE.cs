 /*
  * Holds the two data fields of a GE segment, a count and a group control number, both as strings.
  * It renders them through a General helper made for each instance, which the constructor sets up
  * with the segment code, separators and name order.
  */
 namespace GARLADOR.Brivotor
{
    class GE
    {
        #region "Constructor"
        public GE()
        {
            _General = new General();

            _SegmentCode = "GE";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";

            // Two names in the order declared, spelled as the properties are.
            _Component_Sequence = "NumberOfTranscationSetsIncluded,GroupControlNumber";
        }
        #endregion

        #region "Properties" 
        public string NumberOfTranscationSetsIncluded { get; set; }
        public string GroupControlNumber { get; set; }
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
