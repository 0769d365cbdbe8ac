/*
 * Carries the fifteen terms fields of an "ITD" segment as plain strings, so dates, percents and
 * amounts are kept exactly as assigned and never parsed. The constructor records the "ITD" code, a
 * backslash segment separator, "*" between data elements and the field order. GetSegment passes
 * this instance to its own General helper.
 */
using System;

namespace GARLADOR.Brivotor
{
    class ITD
    {
        #region Properties
        public string TermsTypeCode { get; set; }
        public string TermsBasisDateCode { get; set; }
        public string TermsDiscountPercent { get; set; }
        public string TermsDiscountDueDate { get; set; }
        public string TermsDiscountDaysDue { get; set; }
        public string TermsNetDueDate { get; set; }
        public string TermsNetDays { get; set; }
        public string TermsDiscountAmount { get; set; }
        public string TermsDeferredDueDate { get; set; }
        public string DeferredAmountDue { get; set; }
        public string PercentOfInvoicePayable { get; set; }
        public string Description { get; set; }
        public string DayOfMonth { get; set; }
        public string PaymentMethodCode { get; set; }
        public string Percent { get; set; }
        #endregion

        #region Variables
        private General _General { get; set; }
        #endregion

        public string GetSegment(System.Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        #region Variables
        public string _SegmentCode { get; set; }
        public string _Component_Sequence { get; set; }
        #endregion

        public ITD()
        {
            _General = new General();
            _SegmentCode = "ITD";
            _SegmentSeperator = "\\";
            _DataSeperator = "*";
            // Fifteen names, one for each property above, from TermsTypeCode first to Percent
            // last, with no spaces after the commas.
            _Component_Sequence = "TermsTypeCode,TermsBasisDateCode,TermsDiscountPercent,TermsDiscountDueDate,TermsDiscountDaysDue,TermsNetDueDate,TermsNetDays,TermsDiscountAmount,TermsDeferredDueDate,DeferredAmountDue,PercentOfInvoicePayable,Description,DayOfMonth,PaymentMethodCode,Percent";

        }

        /// <summary>
        /// The setter is public, so a caller can replace the "*" set by the constructor on one
        /// instance without affecting any other instance.
        /// </summary>
        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }

    }
}
