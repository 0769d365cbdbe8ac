using System;
using System.Web;
using GlobalData;
using GARLADOR.BLL;

namespace GARLADOR.ClaimProcess
{
    public class Coupon
    {
        /// <summary>
        /// Sets the segment identifier to "09", matching the segment markers below, and gives each
        /// field a two-letter prefix stored in a property whose name ties it to that field.
        /// </summary>
        public Coupon()
        {

            this.SEGMENTIDENTIFICATION = "09";
            this._General = new General();
            this._SEGMENTIDENTIFICATION_FieldPrefix = "AM";
            this._COUPONTYPE_FieldPrefix = "KE";
            this._COUPONNUMBER_FieldPrefix = "ME";
            this._COUPONVALUEAMOUNT_FieldPrefix = "NE";
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the identifier and prefixes are set
        /// before the separators. The arguments arrive in the order field, group, segment.
        /// </summary>
        public Coupon(string FieldSep, string GroupSep, string SegmentSep)
            : this()
        {
            this._FieldSeperator = FieldSep;
            this._SegmentSeperator = SegmentSep;
            this._GroupSeperator = GroupSep;
        }

        public string _FieldSeperator { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _GroupSeperator { get; set; }
        private General _General { get; set; }
        public string _InValidResponseFor { get; set; }

        /// <summary>
        /// Passes this instance to the shared helper, so the segment is built from this coupon's
        /// current values, prefixes and separators.
        /// </summary>
        public string GetSegment(Type MyType)
        {
            return this._General.GetSegment(MyType, this);
        }
        //===============Seg 09 Start==========================
        public string SEGMENTIDENTIFICATION { get; set; }
        /// <summary>
        /// The three coupon values get no defaults in either constructor and stay null until the
        /// caller sets them.
        /// </summary>
        public String COUPONTYPE { get; set; }
        public string COUPONNUMBER { get; set; }
        public string COUPONVALUEAMOUNT { get; set; }
        public string _SEGMENTIDENTIFICATION_FieldPrefix { get; set; }
        public string _COUPONTYPE_FieldPrefix { get; set; }
        public string _COUPONNUMBER_FieldPrefix { get; set; }
        public string _COUPONVALUEAMOUNT_FieldPrefix { get; set; }

        //===============Seg 09 End==========================
    }

    public enum BillingType
    {
        /// <summary>
        /// Later members count up from 1, so Reversal is 2, Rebill is 3, and PAInquiry is 14.
        /// </summary>
        Billing = 1,
        Reversal,
        Rebill,
        ControlledSubstanceReporting,
        ControlledSubstanceReportingReversal,
        ControlledSubstanceReportingRebill,
        PredeterminationofBenefits,
        EligibilityVerification,
        InformationReporting,
        InformationReportingReversal,
        InformationReportingRebill,
        PARequestBilling,
        PAReversal,
        PAInquiry
    }

    public enum FieldDataType
    {
        /// <summary>
        /// Because numbering starts at 1, default(FieldDataType) is 0 and matches no named member.
        /// </summary>
        x = 1,
        Nine,
        XsdDateTime
    }
}
