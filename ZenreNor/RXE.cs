// The HL7 v2.5 RXE segment, with the fields that Process sets, in the pattern of the other segment classes.
using System;

namespace GARLADOR.ZenreNor
{
    /// <summary>
    /// Pharmacy/treatment encoded order segment, fields 1 to 30 in order.
    /// </summary>
    public class RXE
    {
        /// <summary>
        /// Backing store for _SegmentCode. The constructor gives it "RXE", and a caller may replace
        /// it through the setter.
        /// </summary>
        private string _segment_code;
        /// <summary>
        /// Fields are unchecked strings that stay null unless set, and their order gives the field
        /// number. QuantityTiming, the first, is RXE-1, and GiveCode is RXE-2.
        /// </summary>
        public string QuantityTiming { get; set; }
        public string GiveCode { get; set; }
        public string GiveAmountMinimum { get; set; }
        public string GiveAmountMaximum { get; set; }
        public string GiveUnits { get; set; }
        public string GiveDosageForm { get; set; }
        public string ProviderAdministrationInstructions { get; set; }
        public string DeliverToLocation { get; set; }
        public string SubstitutionStatus { get; set; }
        public string DispenseAmount { get; set; }
        public string DispenseUnits { get; set; }
        public string NumberOfRefills { get; set; }
        public string OrderingProviderDEANumber { get; set; }
        public string PharmacistTreatmentSupplierVerifierID { get; set; }
        /// <summary>
        /// PrescriptionNumber is the 15th property and the 15th name in _Component_Sequence, so it
        /// stands for RXE-15. In RXD the same name sits at RXD-7.
        /// </summary>
        public string PrescriptionNumber { get; set; }
        public string NumberOfRefillsRemaining { get; set; }
        public string NumberOfRefillsDosesDispensed { get; set; }
        public string DTofMostRecentRefillORDoseDispensed { get; set; }
        public string TotalDailyDose { get; set; }
        public string NeedsHumanReview { get; set; }
        public string PharmacyTreatmentSupplierSpecialDispensingInstructions { get; set; }
        public string GivePerTimeUnit { get; set; }
        public string GiveRateAmount { get; set; }
        public string GiveRateUnits { get; set; }
        public string GiveStrength { get; set; }
        public string GiveStrengthUnits { get; set; }
        /// <summary>
        /// GiveIndication is the 27th name, RXE-27. DispenseMethod closes the list as RXE-30.
        /// </summary>
        public string GiveIndication { get; set; }
        public string DispensePackageSize { get; set; }
        public string DispensePackageSizeUnit { get; set; }
        public string DispenseMethod { get; set; }
        /// <summary>
        /// These are copied from configuration once per instance, in the constructor. After that,
        /// only a caller assigning through these setters changes them.
        /// </summary>
        public string _SegmentSeperator { get; set; }
        public string _FieldSeperator { get; set; }
        public string _ComponentSeperator { get; set; }
        public string _SubComponentSeperator { get; set; }
        public string _RepetitionSeperator { get; set; }
        public string _SegmentCode
        {
            get { return this._segment_code; }
            set { this._segment_code = value; }
        }
        /// <summary>
        /// Each RXE holds its own General, made in the constructor and used by GetSegment.
        /// </summary>
        private General _General { get; set; }
        /// <summary>
        /// Hands the caller's Type and this instance to General.GetSegment and returns its string
        /// unchanged. MyType is not compared with RXE here.
        /// </summary>
        public string GetSegment(System.Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }
        /// <summary>
        /// Backing store for the '#'-separated field order list.
        /// </summary>
        private string _ComponentSequence;
        public string _Component_Sequence
        {
            get { return this._ComponentSequence; }
            set { this._ComponentSequence = value; }
        }
        public RXE()
        {
            // _General has to exist before the ReadConfig calls that follow, or the first of them
            // would throw NullReferenceException.
            _General = new General();
            _SegmentCode = "RXE";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // One name per property, in declaration order, separated by '#'. The compiler does not
            // link these names to the properties, so a rename or reorder there needs the same
            // change here to keep each name at its field number.
            _Component_Sequence = "QuantityTiming#GiveCode#GiveAmountMinimum#GiveAmountMaximum#GiveUnits#GiveDosageForm#ProviderAdministrationInstructions#DeliverToLocation#SubstitutionStatus#DispenseAmount#DispenseUnits#NumberOfRefills#OrderingProviderDEANumber#PharmacistTreatmentSupplierVerifierID#PrescriptionNumber#NumberOfRefillsRemaining#NumberOfRefillsDosesDispensed#DTofMostRecentRefillORDoseDispensed#TotalDailyDose#NeedsHumanReview#PharmacyTreatmentSupplierSpecialDispensingInstructions#GivePerTimeUnit#GiveRateAmount#GiveRateUnits#GiveStrength#GiveStrengthUnits#GiveIndication#DispensePackageSize#DispensePackageSizeUnit#DispenseMethod";
        }
    }
}
