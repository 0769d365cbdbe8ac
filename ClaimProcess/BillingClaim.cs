/*
 * Builds one claim out of separately held segment objects, all given the same field, group and
 * segment separators when the claim is created. The constructor creates most segments and then
 * presets one pharmacy value. The three separator properties only read and write this object's own
 * fields.
 */
namespace GARLADOR.ClaimProcess
{
    public class BillingClaim
    {
        /// <summary>
        /// Backing field for _FieldSeperator, filled from the constructor argument.
        /// </summary>
        private string fieldSeperator;
        private string groupSeperator;
        private string segmentSeperator;
        public Claim Claim;
        /// <summary>
        /// COBOP_child, arrCOBOP_child and COBOP_main are never created by the constructor, so they
        /// stay null until assigned from outside and must be checked before use.
        /// </summary>
        public Coordination_Of_Benefits_Other_Payments_Child COBOP_child;
        public Coordination_Of_Benefits_Other_Payments COBOP;
        public Coordination_Of_Benefits_Other_Payments_Child[] arrCOBOP_child;
        public Coordination_Of_Benefits_Other_Payments_Main COBOP_main;
        public AdditionalDocInfo AdditionalDocInfo;
        public Clinical Clinical;
        public Compound Compound;
        public Coupon Coupon;
        public DUR_PPS DURPPS;
        public Facility Facility;
        public Narrative Narrative;
        public Pharmacy Pharmacy;
        public Prescriber Prescriber;
        public Pricing Pricing;
        public Workers_Compensation WorkerCompensation;

        public BillingClaim(string FieldSeperator, string GroupSeperator, string SegmentSeperator)
        {
            // Changing a separator property later only replaces this object's copy, because each
            // segment below was handed the constructor arguments themselves rather than these
            // properties.
            this._FieldSeperator = FieldSeperator;
            this._SegmentSeperator = SegmentSeperator;
            this._GroupSeperator = GroupSeperator;
            // Every segment gets the separators in the order field, group, segment, matching this
            // constructor's parameter order.
            this.Claim = new Claim(FieldSeperator, GroupSeperator, SegmentSeperator);
            this.Pricing = new Pricing(FieldSeperator, GroupSeperator, SegmentSeperator);
            this.Pharmacy = new Pharmacy(FieldSeperator, GroupSeperator, SegmentSeperator);
            this.Prescriber = new Prescriber(FieldSeperator, GroupSeperator, SegmentSeperator);
            this.COBOP = new Coordination_Of_Benefits_Other_Payments(FieldSeperator, GroupSeperator, SegmentSeperator);
            this.WorkerCompensation = new Workers_Compensation(FieldSeperator, GroupSeperator, SegmentSeperator);
            this.DURPPS = new DUR_PPS(FieldSeperator, GroupSeperator, SegmentSeperator);
            this.Coupon = new Coupon(FieldSeperator, GroupSeperator, SegmentSeperator);
            this.Compound = new Compound(FieldSeperator, GroupSeperator, SegmentSeperator);
            this.Clinical = new Clinical(FieldSeperator, GroupSeperator, SegmentSeperator);
            this.AdditionalDocInfo = new AdditionalDocInfo(FieldSeperator, GroupSeperator, SegmentSeperator);
            this.Facility = new Facility(FieldSeperator, GroupSeperator, SegmentSeperator);
            this.Narrative = new Narrative(FieldSeperator, GroupSeperator, SegmentSeperator);
            // This runs after Pharmacy is constructed, so "05" replaces whatever
            // PROVIDERIDQUALIFIER the Pharmacy constructor left.
            this.Pharmacy.PROVIDERIDQUALIFIER = "05";
        }

        /// <summary>
        /// Plain get and set with no checks, so null or an empty string is stored as given.
        /// </summary>
        public string _FieldSeperator
        {
            get
            {
                return this.fieldSeperator;
            }
            set
            {
                this.fieldSeperator = value;
            }
        }

        public string _SegmentSeperator
        {
            get
            {
                return this.segmentSeperator;
            }
            set
            {
                this.segmentSeperator = value;
            }
        }

        public string _GroupSeperator
        {
            get
            {
                return this.groupSeperator;
            }
            set
            {
                this.groupSeperator = value;
            }
        }
    }
}
