 /*
  * Models a GS segment as eight string fields, with date and time kept as text, and produces its
  * text by handing itself to a General helper created in the constructor. The segment code,
  * separators and name sequence are set there too, and GetSegment only passes on the caller's Type
  * and this object.
  */
 namespace GARLADOR.Brivotor
{
    class GS
    {
        #region "Constructor"
        public GS()
        {
            _General = new General();

            _SegmentCode = "GS";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";

            // Eight names, one per property and in the order declared, with GroupControlNumber
            // sixth.
            _Component_Sequence = "FunctionalIdentifierCode,ApplicationSendersCode,ApplicationReceiversCode,Date,Time,GroupControlNumber,ResponsibleAgencyCode,VersionReleaseIndustryIdentifierCode";
        }
        #endregion

        #region "Properties" 
        public string FunctionalIdentifierCode { get; set; }
        public string ApplicationSendersCode { get; set; }
        public string ApplicationReceiversCode { get; set; }
        public string Date { get; set; }
        public string Time { get; set; }
        public string GroupControlNumber { get; set; }
        public string ResponsibleAgencyCode { get; set; }
        public string VersionReleaseIndustryIdentifierCode { get; set; }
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
