// The HL7 v2.5 PV2 segment, with the fields that Process sets, in the pattern of the other segment classes.
using System;

namespace GARLADOR.ZenreNor
{
    /// <summary>
    /// Patient visit additional information segment, fields 1 to 37 in order.
    /// </summary>
    public class PV2
    {
        /// <summary>
        /// Backing store for _SegmentCode. It is set to "PV2" by the constructor, and the public
        /// setter can change it.
        /// </summary>
        private string _segment_code;
        /// <summary>
        /// Fields are plain strings with no checks, and each stays null until it is set. The nth
        /// property is PV2-n, so PriorPendingLocation, the first, is PV2-1.
        /// </summary>
        public string PriorPendingLocation { get; set; }
        public string AccommodationCode { get; set; }
        public string AdmitReason { get; set; }
        public string TransferReason { get; set; }
        public string PatientValuables { get; set; }
        public string PatientValuablesLocation { get; set; }
        public string VisitUserCode { get; set; }
        /// <summary>
        /// ExpectedAdmitDate is the 8th property and the 8th name in _Component_Sequence, so it
        /// stands for PV2-8. ExpectedDischargeDate follows as PV2-9.
        /// </summary>
        public string ExpectedAdmitDate { get; set; }
        public string ExpectedDischargeDate { get; set; }
        public string EstimatedLengthOfInpatientStay { get; set; }
        public string ActualLengthOfInpatientStay { get; set; }
        public string VisitDescription { get; set; }
        public string ReferralSourceCode { get; set; }
        public string PreviousServiceDate { get; set; }
        public string EmploymentIllnessRelatedIndicator { get; set; }
        public string PurgeStatusCode { get; set; }
        public string PurgeStatusDate { get; set; }
        public string SpecialProgramCode { get; set; }
        public string RetentionIndicator { get; set; }
        public string ExpectedNumberOfInsurancePlans { get; set; }
        public string VisitPublicityCode { get; set; }
        public string VisitProtectionIndicator { get; set; }
        public string ClinicOrganizationName { get; set; }
        public string PatientStatusCode { get; set; }
        public string VisitPriorityCode { get; set; }
        public string PreviousTreatmentDate { get; set; }
        public string ExpectedDischargeDisposition { get; set; }
        public string SignatureOnFileDate { get; set; }
        public string FirstSimilarIllnessDate { get; set; }
        public string PatientChargeAdjustmentCode { get; set; }
        public string RecurringServiceCode { get; set; }
        public string BillingMediaCode { get; set; }
        public string ExpectedSurgeryDateTime { get; set; }
        public string MilitaryPartnershipCode { get; set; }
        public string MilitaryNonAvailabilityCode { get; set; }
        /// <summary>
        /// NewbornBabyIndicator is 36th, PV2-36. BabyDetainedIndicator closes the list as PV2-37.
        /// </summary>
        public string NewbornBabyIndicator { get; set; }
        public string BabyDetainedIndicator { get; set; }
        /// <summary>
        /// The constructor copies these from configuration once. An instance keeps them unless a
        /// caller overwrites them here.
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
        /// Each PV2 builds its own General in the constructor. The separator reads there and
        /// GetSegment both go through it.
        /// </summary>
        private General _General { get; set; }
        /// <summary>
        /// Returns whatever General.GetSegment gives back for the caller's Type and this instance.
        /// The Type is the caller's choice and is not compared with PV2 here.
        /// </summary>
        public string GetSegment(System.Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }
        /// <summary>
        /// Backing store for the list of field names, in field order.
        /// </summary>
        private string _ComponentSequence;
        public string _Component_Sequence
        {
            get { return this._ComponentSequence; }
            set { this._ComponentSequence = value; }
        }
        public PV2()
        {
            // This must precede the ReadConfig calls, since they go through _General. While
            // _General is null those calls would throw NullReferenceException.
            _General = new General();
            _SegmentCode = "PV2";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // The names match the property declarations one for one and in the same order,
            // separated by '#'. A property renamed or moved without a matching edit here compiles
            // but leaves the list out of step.
            _Component_Sequence = "PriorPendingLocation#AccommodationCode#AdmitReason#TransferReason#PatientValuables#PatientValuablesLocation#VisitUserCode#ExpectedAdmitDate#ExpectedDischargeDate#EstimatedLengthOfInpatientStay#ActualLengthOfInpatientStay#VisitDescription#ReferralSourceCode#PreviousServiceDate#EmploymentIllnessRelatedIndicator#PurgeStatusCode#PurgeStatusDate#SpecialProgramCode#RetentionIndicator#ExpectedNumberOfInsurancePlans#VisitPublicityCode#VisitProtectionIndicator#ClinicOrganizationName#PatientStatusCode#VisitPriorityCode#PreviousTreatmentDate#ExpectedDischargeDisposition#SignatureOnFileDate#FirstSimilarIllnessDate#PatientChargeAdjustmentCode#RecurringServiceCode#BillingMediaCode#ExpectedSurgeryDateTime#MilitaryPartnershipCode#MilitaryNonAvailabilityCode#NewbornBabyIndicator#BabyDetainedIndicator";
        }
    }
}
