 /*
  * Holds eight BGN data fields as strings, including separate Date, Time and TimeCode fields. It
  * turns them into segment text by passing itself to a General helper, which the constructor makes
  * along with the segment code, separators and field-name order.
  */
 namespace GARLADOR.Brivotor
{
    class BGN
    {
        #region "Constructor"
        public BGN()
        {
            _General = new General();

            _SegmentCode = "BGN";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";

            // Eight names, one for each property and in the same order, with Time and TimeCode
            // directly after Date.
            _Component_Sequence = "TranscationSetPurposeCode,ReferenceIdentification,Date,Time,TimeCode,TransactionTypeCode,ActionCode,SecurityLevelCode";
        }
        #endregion

        #region "Properties" 
        public string TranscationSetPurposeCode { get; set; }
        public string ReferenceIdentification { get; set; }
        public string Date { get; set; }
        public string Time { get; set; }
        public string TimeCode { get; set; }
        public string TransactionTypeCode { get; set; }
        public string ActionCode { get; set; }
        public string SecurityLevelCode { get; set; }
        #endregion

        #region "Basic Properties"

        private General _General { get; set; }

        /// <summary>
        /// Uses the helper assigned in the constructor and passes on the Type argument as given.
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
