// The HL7 v2.5 RXD segment, with the fields that Process sets, in the pattern of the other segment classes.
using System;

namespace GARLADOR.ZenreNor
{
    /// <summary>
    /// Pharmacy/treatment dispense segment, fields 1 to 24 in order.
    /// </summary>
    public class RXD
    {
        /// <summary>
        /// Backing store for _SegmentCode, which holds "RXD" after construction unless a caller
        /// sets another value.
        /// </summary>
        private string _segment_code;
        /// <summary>
        /// Each field is a string with no checks, null until assigned. Position gives the field
        /// number, so DispenseSubIDCounter is RXD-1.
        /// </summary>
        public string DispenseSubIDCounter { get; set; }
        public string DispenseGiveCode { get; set; }
        public string DateTimeDispensed { get; set; }
        public string ActualDispenseAmount { get; set; }
        public string ActualDispenseUnits { get; set; }
        public string ActualDosageForm { get; set; }
        /// <summary>
        /// PrescriptionNumber is the 7th name here, RXD-7. RXE has a property with the same name at
        /// RXE-15, and the two are separate values.
        /// </summary>
        public string PrescriptionNumber { get; set; }
        public string NumberOfRefillsRemaining { get; set; }
        public string DispenseNotes { get; set; }
        public string DispensingProvider { get; set; }
        public string SubstitutionStatus { get; set; }
        public string TotalDailyDose { get; set; }
        public string DispenseToLocation { get; set; }
        public string NeedsHumanReview { get; set; }
        public string PharmacyTreatmentSupplierSpecialDispensingInstructions { get; set; }
        public string ActualStrength { get; set; }
        public string ActualStrengthUnit { get; set; }
        /// <summary>
        /// SubstanceLotNumber is the 18th property and the 18th name in _Component_Sequence, so it
        /// stands for RXD-18.
        /// </summary>
        public string SubstanceLotNumber { get; set; }
        public string SubstanceExpirationDate { get; set; }
        public string SubstanceManufacturerName { get; set; }
        public string Indication { get; set; }
        public string DispensePackageSize { get; set; }
        public string DispensePackageSizeUnit { get; set; }
        /// <summary>
        /// DispensePackageMethod, the 24th name, is the last field this class carries.
        /// </summary>
        public string DispensePackageMethod { get; set; }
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
        /// Created per instance in the constructor and used there and by GetSegment.
        /// </summary>
        private General _General { get; set; }
        /// <summary>
        /// Forwards MyType and this object to General.GetSegment and returns the result. Nothing
        /// here checks that MyType is typeof(RXD).
        /// </summary>
        public string GetSegment(System.Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }
        private string _ComponentSequence;
        public string _Component_Sequence
        {
            get { return this._ComponentSequence; }
            set { this._ComponentSequence = value; }
        }
        public RXD()
        {
            // This must come before the ReadConfig calls, which all go through _General. With
            // _General still null, they would throw NullReferenceException.
            _General = new General();
            _SegmentCode = "RXD";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // The property names in declaration order, separated by '#'. The list is not checked
            // against the properties, so it must be edited by hand whenever a property is renamed
            // or moved.
            _Component_Sequence = "DispenseSubIDCounter#DispenseGiveCode#DateTimeDispensed#ActualDispenseAmount#ActualDispenseUnits#ActualDosageForm#PrescriptionNumber#NumberOfRefillsRemaining#DispenseNotes#DispensingProvider#SubstitutionStatus#TotalDailyDose#DispenseToLocation#NeedsHumanReview#PharmacyTreatmentSupplierSpecialDispensingInstructions#ActualStrength#ActualStrengthUnit#SubstanceLotNumber#SubstanceExpirationDate#SubstanceManufacturerName#Indication#DispensePackageSize#DispensePackageSizeUnit#DispensePackageMethod";
        }
    }
}
