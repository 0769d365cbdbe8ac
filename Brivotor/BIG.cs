/*
 * Holds the eight data fields of a BIG segment and produces the segment text by passing itself,
 * with the caller's Type, to a General helper created in the constructor. The code, the backslash
 * and asterisk separators and the name sequence are public settable properties, so a caller may
 * change them after construction.
 */
using System;



namespace GARLADOR.Brivotor
{
    public class BIG
    {   //BIG*20080614*25971Rev1****PL~
        #region "Constructor"
        public BIG()
        {
            _General = new General();

            _SegmentCode = "BIG";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";

            // Eight names in the order declared. In the sample line above, three empty elements
            // sit between the invoice number and the sixth element, TransactionTypeCode.
            _Component_Sequence = "Date,InvoiceNumber,PurchaseOrderNumber,ReleaseNumber,ChangeOrderSequenceNumber,TransactionTypeCode,TransactionSetPurposeCode,ActionCode";
        }
        #endregion

        #region "Properties" 
        public string Date { get; set; }
        public string InvoiceNumber { get; set; }
        public string PurchaseOrderNumber { get; set; }
        public string ReleaseNumber { get; set; }
        public string ChangeOrderSequenceNumber { get; set; }
        public string TransactionTypeCode { get; set; }
        public string TransactionSetPurposeCode { get; set; }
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
