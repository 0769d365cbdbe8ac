 /*
  * Models a CSH segment as ten string fields, among them an amount and a percent stored as text,
  * and produces its text by handing itself to a General helper created for each instance. The
  * constructor sets the segment code, both separators and the ordered name list that the helper
  * receives.
  */
 namespace GARLADOR.Brivotor
{
    class CSH
    {
        #region "Constructor"
        public CSH()
        {
            _General = new General();

            _SegmentCode = "CSH";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";
            // Ten names matching the ten properties in order, with Percent and PercentQualifier as
            // the last two.
            _Component_Sequence = "SalesRequirementCode,ActionCode,Amount,AccountNumber,Date,AgencyQualifierCode,SpecialServicesCode,ProductServicesSubstitutionCode,Percent,PercentQualifier";
        }
        #endregion

        #region "Properties" 
        public string SalesRequirementCode { get; set; }
        public string ActionCode { get; set; }
        public string Amount { get; set; }
        public string AccountNumber { get; set; }
        public string Date { get; set; }
        public string AgencyQualifierCode { get; set; }
        public string SpecialServicesCode { get; set; }
        public string ProductServicesSubstitutionCode { get; set; }
        public string Percent { get; set; }
        public string PercentQualifier { get; set; }
        #endregion

        #region "Basic Properties"

        private General _General { get; set; }

        /// <summary>
        /// The helper built in the constructor receives the caller's Type together with this
        /// object.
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
