 /*
  * Holds ten BCT data fields, among them a second catalog number, version and revision marked with
  * the suffix 1, and produces the segment text through a General helper that each instance creates
  * for itself. GetSegment only passes on the given Type and this object, so the output depends on
  * the values set here and in the constructor.
  */
 namespace GARLADOR.Brivotor
{
    class BCT
    {
        #region "Constructor"
        public BCT()
        {
            _General = new General();

            _SegmentCode = "BCT";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";

            // Ten names, with CatalogNumber1, CatalogVersionNumber1 and CatalogRevisionNumber1
            // placed after the unit code, matching where their properties are declared.
            _Component_Sequence = "CatalogPurposeCode,CatalogNumber,CatalogVersionNumber,CatalogRevisionNumber,UnitOrBasisForMeasurmentCode,CatalogNumber1,CatalogVersionNumber1,CatalogRevisionNumber1,Description,TransactionSetPurposeCode";
        }

        #endregion

        #region "Properties" 

        public string CatalogPurposeCode { get; set; }
        public string CatalogNumber { get; set; }
        public string CatalogVersionNumber { get; set; }
        public string CatalogRevisionNumber { get; set; }
        public string UnitOrBasisForMeasurmentCode { get; set; }
        public string CatalogNumber1 { get; set; }
        public string CatalogVersionNumber1 { get; set; }
        public string CatalogRevisionNumber1 { get; set; }
        public string Description { get; set; }
        public string TransactionSetPurposeCode { get; set; }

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
