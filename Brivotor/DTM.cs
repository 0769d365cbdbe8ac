 /*
  * Models a DTM segment as six string fields that hold a date, a time and a period together with
  * their qualifiers. GetSegment passes this object and the caller's Type to a General helper that
  * the constructor creates along with the segment code and separators.
  */
 namespace GARLADOR.Brivotor
{
    class DTM
    {
        #region "Constructor"
        public DTM()
        {
            _General = new General();

            _SegmentCode = "DTM";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";

            // Six names, one per property in the same order, starting with DateTimeQualifier and
            // ending with DateTimePeriod.
            _Component_Sequence = "DateTimeQualifier,Date,Time,TimeCode,DateTimePeriodFormatQualifier,DateTimePeriod";

        }

        #endregion

        #region "Properties" 
        public string DateTimeQualifier { get; set; }
        public string Date { get; set; }
        public string Time { get; set; }
        public string TimeCode { get; set; }
        public string DateTimePeriodFormatQualifier { get; set; }
        public string DateTimePeriod { get; set; }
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
