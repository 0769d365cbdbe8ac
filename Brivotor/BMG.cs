 /*
  * Holds the three data fields of a BMG segment and leaves building its text to a General helper,
  * which the constructor sets up together with the segment code, separators and field order.
  */
 namespace GARLADOR.Brivotor
{
    class BMG
    {
        #region "Constructor"
        public BMG()
        {
            _General = new General();

            _SegmentCode = "BMG";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";

            // Three names, matching the properties TranscationSetPurposeCode, Description and
            // TranscationTypeCode in that order.
            _Component_Sequence = "TranscationSetPurposeCode,Description,TranscationTypeCode";
        }
        #endregion

        #region "Properties" 
        public string TranscationSetPurposeCode { get; set; }
        public string Description { get; set; }
        public string TranscationTypeCode { get; set; }
        #endregion

        #region "Basic Properties"

        private General _General { get; set; }

        /// <summary>
        /// Passes the call to the helper with no checks of its own.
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
