 /*
  * Carries the two data fields of an AK1 segment and leaves building its text to a private General
  * helper created in the constructor, which also sets the code, separators and name sequence the
  * helper receives.
  */
 namespace GARLADOR.Brivotor
{
    class AK1
    {
        #region "Constructor"
        public AK1()
        {
            _General = new General();

            _SegmentCode = "AK1";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";

            _Component_Sequence = "FunctionalIdentifierCode,GroupControlNumber";
        }
        #endregion

        #region "Properties" 
        public string FunctionalIdentifierCode { get; set; }
        public string GroupControlNumber { get; set; }
        #endregion

        #region "Basic Properties"

        private General _General { get; set; }

        /// <summary>
        /// The Type argument goes to the helper unchanged, along with this instance, and nothing
        /// here checks it against the object's own type.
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
