/*
 * Holds one coordination-of-benefits other-payment group for a claim as string properties, and
 * pairs each value with a field-prefix property that the parameterless constructor fills with a
 * fixed code. Segment text comes from handing this instance and a caller-given type to a private
 * General, through GetSegment or GetSegmentForCOB. The separator constructor chains to the
 * parameterless one, so the prefixes are in place before the separators are stored. Values start
 * null and must be assigned by the caller before a segment is requested.
 */
using System;

namespace GARLADOR.ClaimProcess
{
    /// <summary>
    /// Summary description for Coordination_Of_Benefits_Other_Payments
    /// </summary>
    public class Coordination_Of_Benefits_Other_Payments_Child
    {
        /// <summary>
        /// Each prefix is assigned once here and keeps that value unless a caller reassigns it
        /// through its public setter.
        /// </summary>
        public Coordination_Of_Benefits_Other_Payments_Child()
        {
            // Every instance gets its own General, and both segment methods delegate to it.
            _General = new General();
            _OTHERPAYERCOVERAGETYPE_FieldPrefix = "5C";
            _OTHERPAYERIDQUALIFIER_FieldPrefix = "6C";
            _OTHERPAYERID_FieldPrefix = "7C";
            _OTHERPAYERDATE_FieldPrefix = "E8";
            _INTERNALCONTROLNUMBER_FieldPrefix = "A7";
            _OTHERPAYERAMOUNTPAIDCOUNT_FieldPrefix = "HB";
            _OTHERPAYERAMOUNTPAIDQUALIFIER_FieldPrefix = "HC";
            _OTHERPAYERAMOUNTPAID_FieldPrefix = "DV";
            _OTHERPAYERREJECTCOUNT_FieldPrefix = "5E";
            _OTHERPAYERREJECTCODE_FieldPrefix = "6E";
            _OTHERPAYERPATIENTRESPONSIBILITYAMOUNTCOUNT_FieldPrefix = "NR";
            _OTHERPAYERPATIENTRESPONSIBILITYAMOUNTQUALIFIER_FieldPrefix = "NP";
            _OTHERPAYERPATIENTRESPONSIBILITYAMOUNT_FieldPrefix = "NQ";
            _BENEFITSTAGECOUNT_FieldPrefix = "MU";
            _BENEFITSTAGEQUALIFIER_FieldPrefix = "MV";
            _BENEFITSTAGEAMOUNT_FieldPrefix = "MW";
        }

        /// <summary>
        /// Parameters come in field, group, segment order, which is not the order the properties
        /// are declared in. EligibilityVerificationProcess passes its separators in this same
        /// field, group, segment order.
        /// </summary>
        public Coordination_Of_Benefits_Other_Payments_Child(String FieldSep, String GroupSep, String SegmentSep)
            : this()
        {
            // These run after the chained constructor, so the General and all prefixes already
            // exist when the separators are set.
            this._FieldSeperator = FieldSep;
            this._SegmentSeperator = SegmentSep;
            this._GroupSeperator = GroupSep;
        }

        /// <summary>
        /// When only the parameterless constructor is used, all three separators stay null.
        /// </summary>
        public String _FieldSeperator { get; set; }
        public String _SegmentSeperator { get; set; }
        public String _GroupSeperator { get; set; }

        private General _General { get; set; }
        public String _InValidResponseFor { get; set; }


        /// <summary>
        /// MyType is passed on as given rather than taken from GetType(), so the caller decides
        /// which type General is told this object is.
        /// </summary>
        public String GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        /// <summary>
        /// Takes the same inputs as GetSegment but sends them to General's COB-specific builder
        /// instead.
        /// </summary>
        public String GetSegmentForCOB(Type MyType)
        {
            return _General.GetSegmentForCOB(MyType, this);
        }
       




        //Other Payer Coverage Type .Mandtry4       
        public String OTHERPAYERCOVERAGETYPE { get; set; }

        //Other Payer ID Qualifier .Mandtry5       
        public String OTHERPAYERIDQUALIFIER { get; set; }

        //Other Payer ID .Mandtry6       
        public String OTHERPAYERID { get; set; }


        //Other Payer Date.Mandtry09       
        public String OTHERPAYERDATE { get; set; }

        //Internal Control Number.Mandtry18       
        public String INTERNALCONTROLNUMBER { get; set; }

        //Other Payer Amount Paid Count.Mandtry25       
        public String OTHERPAYERAMOUNTPAIDCOUNT { get; set; }

        //Other Payer Amount Paid Qualifier.Mandtry26       
        public String OTHERPAYERAMOUNTPAIDQUALIFIER { get; set; }

        //Other Payer Amount Paid .Mandtry27       
        public String OTHERPAYERAMOUNTPAID { get; set; }

        //Other Payer Reject Count.Mandtry28       
        public String OTHERPAYERREJECTCOUNT { get; set; }

        //Other Payer Reject Code.Mandtry29       
        public String OTHERPAYERREJECTCODE { get; set; }

        //Other Payer patient responsibility amount count.Mandtry34       
        public String OTHERPAYERPATIENTRESPONSIBILITYAMOUNTCOUNT { get; set; }

        //Other Payer patient responsibility qualifier.Mandtry35       
        public String OTHERPAYERPATIENTRESPONSIBILITYAMOUNTQUALIFIER { get; set; }

        //Other Payer patient responsibility amount.Mandtry36       
        public String OTHERPAYERPATIENTRESPONSIBILITYAMOUNT { get; set; }


        //Benefit stage count.Mandatory55       
        public String BENEFITSTAGECOUNT { get; set; }

        //Benefit stage qualifier.Mandatory56       
        public String BENEFITSTAGEQUALIFIER { get; set; }

        //Benefit stage amount.Mandatory57       
        public String BENEFITSTAGEAMOUNT { get; set; }




        /// <summary>
        /// Each prefix belongs to the value property whose name matches once the leading underscore
        /// and the _FieldPrefix suffix are removed. For example, _OTHERPAYERID_FieldPrefix pairs
        /// with OTHERPAYERID.
        /// </summary>
        public String _OTHERPAYERCOVERAGETYPE_FieldPrefix { get; set; }
        public String _OTHERPAYERIDQUALIFIER_FieldPrefix { get; set; }
        public String _OTHERPAYERID_FieldPrefix { get; set; }

        public String _OTHERPAYERDATE_FieldPrefix { get; set; }
        public String _INTERNALCONTROLNUMBER_FieldPrefix { get; set; }
        public String _OTHERPAYERAMOUNTPAIDCOUNT_FieldPrefix { get; set; }
        public String _OTHERPAYERAMOUNTPAIDQUALIFIER_FieldPrefix { get; set; }
        public String _OTHERPAYERAMOUNTPAID_FieldPrefix { get; set; }
        public String _OTHERPAYERREJECTCOUNT_FieldPrefix { get; set; }
        public String _OTHERPAYERREJECTCODE_FieldPrefix { get; set; }
        public String _OTHERPAYERPATIENTRESPONSIBILITYAMOUNTCOUNT_FieldPrefix { get; set; }
        public String _OTHERPAYERPATIENTRESPONSIBILITYAMOUNTQUALIFIER_FieldPrefix { get; set; }
        public String _OTHERPAYERPATIENTRESPONSIBILITYAMOUNT_FieldPrefix { get; set; }

        public String _BENEFITSTAGECOUNT_FieldPrefix { get; set; }
        public String _BENEFITSTAGEQUALIFIER_FieldPrefix { get; set; }
        public String _BENEFITSTAGEAMOUNT_FieldPrefix { get; set; }

       
    }
}
