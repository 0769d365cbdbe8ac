 /*
  * Stores the five data fields of an AK9 segment, including three count fields kept as strings
  * rather than numbers, and produces the segment text by passing itself to a General helper made
  * for each instance. The constructor must run first, since it is the only place the private
  * helper is assigned.
  */
 namespace GARLADOR.Brivotor
{
    class AK9
    {
        #region "Constructor"
        public AK9()
        {
            _General = new General();

            _SegmentCode = "AK9";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";

            // Five names in the order they are declared, each spelled exactly as its property.
            _Component_Sequence = "FunctionalGroupAcknowledgmentCode,NumberOfTranscationSetIncluded,NumberOfReceivedTranscationSet,NumberOfAcceptedTranscationSet,FunctionalGroupSyntaxErrorCode";
        }
        #endregion

        #region "Properties" 
        public string FunctionalGroupAcknowledgmentCode { get; set; }
        public string NumberOfTranscationSetIncluded { get; set; }
        public string NumberOfReceivedTranscationSet { get; set; }
        public string NumberOfAcceptedTranscationSet { get; set; }
        public string FunctionalGroupSyntaxErrorCode { get; set; }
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
