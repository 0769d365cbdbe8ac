/*
 * Models a BIA segment as six string fields and leaves producing its text to a General helper
 * created with each instance. The constructor supplies the segment code, the separators and the
 * ordered field names, and the helper receives them through GetSegment.
 */
using System;



namespace GARLADOR.Brivotor
{
    public class BIA
    {  //BIA*00*OW*14330*20080616*1635*PL~
        #region "Constructor"
        public BIA()
        {
            _General = new General();

            _SegmentCode = "BIA";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";

            // Six names matching the six properties in order, which is also the order of the six
            // elements in the sample line above the constructor.
            _Component_Sequence = "TransactionSetPurposeCode,ReportTypeCode,ReferenceIdentification,Date,Time,ActionCode";
        }
        #endregion

        #region "Properties" 
        public string TransactionSetPurposeCode { get; set; }
        public string ReportTypeCode { get; set; }
        public string ReferenceIdentification { get; set; }
        public string Date { get; set; }
        public string Time { get; set; }
        public string ActionCode { get; set; }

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
