 /*
  * Represents a G53 segment with a single data field and produces its text by passing itself to a
  * General helper created in the constructor.
  */
 namespace GARLADOR.Brivotor
{
    class G53
    {
        #region "Constructor"
        public G53()
        {
            _General = new General();

            _SegmentCode = "G53";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";

            // A sequence of one name, so it has no comma, and it must equal the name of the single
            // property.
            _Component_Sequence = "MaintenanceTypeCode";
        }
        #endregion

        #region "Properties" 
        public string MaintenanceTypeCode { get; set; }
        #endregion

        #region "Basic Properties"

        private General _General { get; set; }

        /// <summary>
        /// Passes on the Type argument as given.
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
