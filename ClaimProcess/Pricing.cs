/*
 * Holds one pricing segment as seventeen string values, each paired by name with a two-character
 * prefix string, plus three separator strings, and hands the whole object to a General instance to
 * produce the segment text. The parameterless constructor sets the identification value, creates
 * the General helper and assigns all seventeen prefixes. The three-argument constructor chains to
 * it and then stores the separators. Amounts are kept as text exactly as assigned, and nothing
 * here parses, formats or validates them. Any value left unset stays null when GetSegment runs.
 */
using System;
using GlobalData;

namespace GARLADOR.ClaimProcess
{
    public class Pricing
    {
        public Pricing()
        {
            // Only this value, not its prefix string, differs from the Facility defaults.
            SEGMENTIDENTIFICATION = "11";

            _General = new General();

            _SEGMENTIDENTIFICATION_FieldPrefix = "AM";
            // Each remaining prefix is set once here and can be replaced through its public setter
            // before GetSegment is called. A prefix set to null or empty is passed on to General
            // as it stands.
            _INGREDIENTCOSTSUBMITTED_FieldPrefix = "D9";
            _DISPENSINGFEESUBMITTED_FieldPrefix = "DC";
            _PROFESSIONALSERVICEFEESUBMITTED_FieldPrefix = "BE";
            _PATIENTPAIDAMOUNTSUBMITTED_FieldPrefix = "DX";
            _INCENTIVEAMOUNTSUBMITTED_FieldPrefix = "E3";
            // Count, qualifier and amount for other amounts claimed are three separate single
            // strings, so one instance can hold only one qualifier and amount pair alongside its
            // count.
            _OTHERAMOUNTCLAIMEDSUBMITTEDCOUNT_FieldPrefix = "H7";
            _OTHERAMOUNTCLAIMEDSUBMITTEDQUALIFIER_FieldPrefix = "H8";
            _OTHERAMOUNTCLAIMEDSUBMITTED_FieldPrefix = "H9";
            _FLATSALESTAXAMOUNTSUBMITTED_FieldPrefix = "HA";
            _PERCENTAGESALESTAXAMOUNTSUBMITTED_FieldPrefix = "GE";
            _PERCENTAGESALESTAXRATESUBMITTED_FieldPrefix = "HE";
            _PERCENTAGESALESTAXBASISSUBMITTED_FieldPrefix = "JE";
            _USUALANDCUSTOMARYCHARGE_FieldPrefix = "DQ";
            _GROSSAMOUNTDUE_FieldPrefix = "DU";
            _BASISOFCOSTDETERMINATION_FieldPrefix = "DN";
            _MEDICAIDPAIDAMOUNT_FieldPrefix = "N3";
        }
        /// <summary>
        /// Parameters come in field, group, segment order but are stored field, segment, group, so
        /// a caller that swaps the last two arguments gets swapped separators. Chaining to this()
        /// runs first, so the prefixes are already in place.
        /// </summary>
        public Pricing(string FieldSep, string GroupSep, string SegmentSep)
            : this()
        {
            this._FieldSeperator = FieldSep;
            this._SegmentSeperator = SegmentSep;
            this._GroupSeperator = GroupSep;
        }
        private string fieldSeperator;
        public string _FieldSeperator
        {
            get { return this.fieldSeperator; }
            set { this.fieldSeperator = value; }
        }
        private string segmentSeperator;
        public string _SegmentSeperator
        {
            get { return this.segmentSeperator; }
            set { this.segmentSeperator = value; }
        }
        private string groupSeperator;

        public string _GroupSeperator
        {
            get { return this.groupSeperator; }
            set { this.groupSeperator = value; }
        }

        private General general;
        private General _General
        {
            get { return this.general; }
            set { this.general = value; }
        }

        private string inValidResponseFor;
        public string _InValidResponseFor
        {
            get { return this.inValidResponseFor; }
            set { this.inValidResponseFor = value; }
        }

        /// <summary>
        /// Delegates entirely to General, passing the supplied Type and this instance. Nothing here
        /// checks that the Type matches Pricing, and the returned string is not altered.
        /// </summary>
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        /// <summary>
        /// All amounts and rates are plain strings, so no decimal format, sign or range is enforced
        /// in this class. Whatever text a caller assigns, including null, is what General receives.
        /// </summary>
        public string SEGMENTIDENTIFICATION { get; set; }
        public string INGREDIENTCOSTSUBMITTED { get; set; }
        public string DISPENSINGFEESUBMITTED { get; set; }
        public string PROFESSIONALSERVICEFEESUBMITTED { get; set; }
        public string PATIENTPAIDAMOUNTSUBMITTED { get; set; }
        public string INCENTIVEAMOUNTSUBMITTED { get; set; }
        public string OTHERAMOUNTCLAIMEDSUBMITTEDCOUNT { get; set; }
        public string OTHERAMOUNTCLAIMEDSUBMITTEDQUALIFIER { get; set; }
        public string OTHERAMOUNTCLAIMEDSUBMITTED { get; set; }
        public string FLATSALESTAXAMOUNTSUBMITTED { get; set; }
        public string PERCENTAGESALESTAXAMOUNTSUBMITTED { get; set; }
        public string PERCENTAGESALESTAXRATESUBMITTED { get; set; }
        public string PERCENTAGESALESTAXBASISSUBMITTED { get; set; }
        public string USUALANDCUSTOMARYCHARGE { get; set; }
        public string GROSSAMOUNTDUE { get; set; }
        public string BASISOFCOSTDETERMINATION { get; set; }
        public string MEDICAIDPAIDAMOUNT { get; set; }

        /// <summary>
        /// Each prefix property matches a data property by name with the underscore and
        /// _FieldPrefix added, and all seventeen receive their values in the parameterless
        /// constructor.
        /// </summary>
        public string _SEGMENTIDENTIFICATION_FieldPrefix { get; set; }
        public string _INGREDIENTCOSTSUBMITTED_FieldPrefix { get; set; }
        public string _DISPENSINGFEESUBMITTED_FieldPrefix { get; set; }
        public string _PROFESSIONALSERVICEFEESUBMITTED_FieldPrefix { get; set; }
        public string _PATIENTPAIDAMOUNTSUBMITTED_FieldPrefix { get; set; }
        public string _INCENTIVEAMOUNTSUBMITTED_FieldPrefix { get; set; }
        public string _OTHERAMOUNTCLAIMEDSUBMITTEDCOUNT_FieldPrefix { get; set; }
        public string _OTHERAMOUNTCLAIMEDSUBMITTEDQUALIFIER_FieldPrefix { get; set; }
        public string _OTHERAMOUNTCLAIMEDSUBMITTED_FieldPrefix { get; set; }
        public string _FLATSALESTAXAMOUNTSUBMITTED_FieldPrefix { get; set; }
        public string _PERCENTAGESALESTAXAMOUNTSUBMITTED_FieldPrefix { get; set; }
        public string _PERCENTAGESALESTAXRATESUBMITTED_FieldPrefix { get; set; }
        public string _PERCENTAGESALESTAXBASISSUBMITTED_FieldPrefix { get; set; }
        public string _USUALANDCUSTOMARYCHARGE_FieldPrefix { get; set; }
        public string _GROSSAMOUNTDUE_FieldPrefix { get; set; }
        public string _BASISOFCOSTDETERMINATION_FieldPrefix { get; set; }
        public string _MEDICAIDPAIDAMOUNT_FieldPrefix { get; set; }
    }
}
