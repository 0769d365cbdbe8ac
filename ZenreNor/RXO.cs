// The HL7 v2.5 RXO segment, with the fields that Process sets, in the pattern of the other segment classes.
using System;

namespace GARLADOR.ZenreNor
{
    /// <summary>
    /// Pharmacy/treatment order segment, fields 1 to 22 in order.
    /// </summary>
    public class RXO
    {
        /// <summary>
        /// Backing field of _SegmentCode; the constructor sets it to "RXO".
        /// </summary>
        private string _segment_code;
        public string RequestedGiveCode { get; set; }
        public string RequestedGiveAmountMinimum { get; set; }
        public string RequestedGiveAmountMaximum { get; set; }
        public string RequestedGiveUnits { get; set; }
        public string RequestedDosageForm { get; set; }
        public string ProviderPharmacyTreatmentInstructions { get; set; }
        public string ProviderAdministrationInstructions { get; set; }
        public string DeliverToLocation { get; set; }
        public string AllowSubstitutions { get; set; }
        public string RequestedDispenseCode { get; set; }
        public string RequestedDispenseAmount { get; set; }
        public string RequestedDispenseUnits { get; set; }
        public string NumberOfRefills { get; set; }
        public string OrderingProviderDEANumber { get; set; }
        public string PharmacistTreatmentProviderVerifierID { get; set; }
        public string NeedsHumanReview { get; set; }
        public string RequestedGivePerTimeUnit { get; set; }
        public string RequestedGiveStrength { get; set; }
        public string RequestedGiveStrengthUnits { get; set; }
        public string Indication { get; set; }
        public string RequestedGiveRateAmount { get; set; }
        public string RequestedGiveRateUnits { get; set; }
        /// <summary>
        /// The five separator properties get, at construction, the strings that General.ReadConfig
        /// returns for the keys SegmentSep, FieldSep, ComponentSep, SubComponentSep and
        /// RepetitionSep. They keep those values unless a caller sets them.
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
        /// Created first in the constructor, so it is not null once construction ends; GetSegment
        /// and the separator reads go through it.
        /// </summary>
        private General _General { get; set; }
        /// <summary>
        /// Hands the given type and this instance to General.GetSegment and returns its string
        /// unchanged.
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
        /// <summary>
        /// _General must be assigned before the ReadConfig calls below, which would otherwise be
        /// made on null.
        /// </summary>
        public RXO()
        {
            _General = new General();
            _SegmentCode = "RXO";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Holds the names of all 22 field properties, joined by '#', in the order they are
            // declared above: RequestedGiveCode first, RequestedGiveRateUnits last.
            _Component_Sequence = "RequestedGiveCode#RequestedGiveAmountMinimum#RequestedGiveAmountMaximum#RequestedGiveUnits#RequestedDosageForm#ProviderPharmacyTreatmentInstructions#ProviderAdministrationInstructions#DeliverToLocation#AllowSubstitutions#RequestedDispenseCode#RequestedDispenseAmount#RequestedDispenseUnits#NumberOfRefills#OrderingProviderDEANumber#PharmacistTreatmentProviderVerifierID#NeedsHumanReview#RequestedGivePerTimeUnit#RequestedGiveStrength#RequestedGiveStrengthUnits#Indication#RequestedGiveRateAmount#RequestedGiveRateUnits";
        }
    }
}
