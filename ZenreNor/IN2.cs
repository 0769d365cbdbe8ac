// The HL7 v2.5 IN2 segment, with the fields that Process sets, in the pattern of the other segment classes.
using System;

namespace GARLADOR.ZenreNor
{
    /// <summary>
    /// Insurance additional information segment, fields 1 to 72 in order.
    /// </summary>
    public class IN2
    {
        /// <summary>
        /// Backing store for _SegmentCode. It holds "IN2" once the constructor has run, and a
        /// caller can replace it through the public setter.
        /// </summary>
        private string _segment_code;
        /// <summary>
        /// The fields are strings with no checks, and each stays null until it is set. The nth
        /// property is IN2-n, and _Component_Sequence lists the names in the same order, so
        /// InsuredEmployeeID, the first, is IN2-1.
        /// </summary>
        public string InsuredEmployeeID { get; set; }
        public string InsuredSocialSecurityNumber { get; set; }
        public string InsuredEmployerName { get; set; }
        public string EmployerInformationData { get; set; }
        public string MailClaimParty { get; set; }
        public string MedicareHealthInsCardNumber { get; set; }
        public string MedicaidCaseName { get; set; }
        public string MedicaidCaseNumber { get; set; }
        public string ChampusSponsorName { get; set; }
        public string ChampusIDNumber { get; set; }
        public string DependentOfChampusRecipient { get; set; }
        public string ChampusOrganization { get; set; }
        public string ChampusStation { get; set; }
        public string ChampusService { get; set; }
        public string ChampusRankGrade { get; set; }
        public string ChampusStatus { get; set; }
        public string ChampusRetireDate { get; set; }
        public string ChampusNonAvailCertOnFile { get; set; }
        public string BabyCoverage { get; set; }
        public string CombineBabyBill { get; set; }
        public string BloodDeductible { get; set; }
        public string SpecialCoverageApprovalName { get; set; }
        public string SpecialCoverageApprovalTitle { get; set; }
        public string NonCoveredInsuranceCode { get; set; }
        /// <summary>
        /// PayorID is the 25th property and the 25th name in the list, so it stands for IN2-25.
        /// PayorSubscriberID follows as IN2-26.
        /// </summary>
        public string PayorID { get; set; }
        public string PayorSubscriberID { get; set; }
        public string EligibilitySource { get; set; }
        public string RoomCoverageTypeAmount { get; set; }
        public string PolicyTypeAmount { get; set; }
        public string DailyDeductible { get; set; }
        public string LivingDependency { get; set; }
        /// <summary>
        /// AmbulatoryStatus is the 32nd name here, IN2-32. PV1 declares a property with the same
        /// name at PV1-15, but the two belong to different objects and are set separately.
        /// </summary>
        public string AmbulatoryStatus { get; set; }
        public string Citizenship { get; set; }
        public string PrimaryLanguage { get; set; }
        public string LivingArrangement { get; set; }
        public string PublicityIndicator { get; set; }
        public string ProtectionIndicator { get; set; }
        public string StudentIndicator { get; set; }
        public string Religion { get; set; }
        /// <summary>
        /// MotherMaidenName is 40th in both the declarations and the sequence, so it stands for
        /// IN2-40.
        /// </summary>
        public string MotherMaidenName { get; set; }
        public string Nationality { get; set; }
        public string EthnicGroup { get; set; }
        public string MaritalStatus { get; set; }
        public string InsuredEmploymentStartDate { get; set; }
        public string InsuredEmploymentStopDate { get; set; }
        public string JobTitle { get; set; }
        public string JobCodeClass { get; set; }
        public string JobStatus { get; set; }
        public string EmployerContactPersonName { get; set; }
        public string EmployerContactPersonPhoneNumber { get; set; }
        public string EmployerContactReason { get; set; }
        public string InsuredContactPersonName { get; set; }
        public string InsuredContactPersonTelephoneNumber { get; set; }
        public string InsuredContactPersonReason { get; set; }
        public string RelationshipToThePatientStartDate { get; set; }
        public string RelationshipToThePatientStopDate { get; set; }
        public string InsuranceCoContactReason { get; set; }
        public string InsuranceCoContactPhoneNumber { get; set; }
        public string PolicyScope { get; set; }
        public string PolicySource { get; set; }
        public string PatientMemberNumber { get; set; }
        public string GuarantorRelationshipToInsured { get; set; }
        public string InsuredTelephoneNumberHome { get; set; }
        public string InsuredEmployerTelephoneNumber { get; set; }
        public string MilitaryHandicappedProgram { get; set; }
        public string SuspendFlag { get; set; }
        public string CopayLimitFlag { get; set; }
        public string StoplossLimitFlag { get; set; }
        public string InsuredOrganizationNameAndID { get; set; }
        public string InsuredEmployerOrganizationNameAndID { get; set; }
        /// <summary>
        /// Race is the 71st name, IN2-71. HCFAPatientRelationshipToInsured closes the list as the
        /// 72nd, so this class carries no field beyond IN2-72.
        /// </summary>
        public string Race { get; set; }
        public string HCFAPatientRelationshipToInsured { get; set; }
        /// <summary>
        /// The constructor fills these five from configuration once. Later changes to the
        /// configuration do not reach an existing instance unless a caller assigns the new values
        /// here.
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
        /// This instance's own General, created in the constructor and never replaced by the code
        /// here. GetSegment relies on it being set.
        /// </summary>
        private General _General { get; set; }
        /// <summary>
        /// Passes the caller's Type together with this object to General.GetSegment and returns the
        /// result unchanged. The Type comes from the caller, and nothing here compares it with IN2.
        /// </summary>
        public string GetSegment(System.Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }
        /// <summary>
        /// Holds the '#'-separated list of field names that the constructor assigns.
        /// </summary>
        private string _ComponentSequence;
        public string _Component_Sequence
        {
            get { return this._ComponentSequence; }
            set { this._ComponentSequence = value; }
        }
        public IN2()
        {
            // Creating _General before anything else is required, because each ReadConfig call
            // below goes through it. With _General still null, the first call would throw
            // NullReferenceException.
            _General = new General();
            _SegmentCode = "IN2";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // The names follow the property declarations in order, separated by '#'. This is an
            // ordinary string literal, so the compiler does not catch a renamed, added or moved
            // property, and this list then has to be edited by hand to keep each name at its field
            // number.
            _Component_Sequence = "InsuredEmployeeID#InsuredSocialSecurityNumber#InsuredEmployerName#EmployerInformationData#MailClaimParty#MedicareHealthInsCardNumber#MedicaidCaseName#MedicaidCaseNumber#ChampusSponsorName#ChampusIDNumber#DependentOfChampusRecipient#ChampusOrganization#ChampusStation#ChampusService#ChampusRankGrade#ChampusStatus#ChampusRetireDate#ChampusNonAvailCertOnFile#BabyCoverage#CombineBabyBill#BloodDeductible#SpecialCoverageApprovalName#SpecialCoverageApprovalTitle#NonCoveredInsuranceCode#PayorID#PayorSubscriberID#EligibilitySource#RoomCoverageTypeAmount#PolicyTypeAmount#DailyDeductible#LivingDependency#AmbulatoryStatus#Citizenship#PrimaryLanguage#LivingArrangement#PublicityIndicator#ProtectionIndicator#StudentIndicator#Religion#MotherMaidenName#Nationality#EthnicGroup#MaritalStatus#InsuredEmploymentStartDate#InsuredEmploymentStopDate#JobTitle#JobCodeClass#JobStatus#EmployerContactPersonName#EmployerContactPersonPhoneNumber#EmployerContactReason#InsuredContactPersonName#InsuredContactPersonTelephoneNumber#InsuredContactPersonReason#RelationshipToThePatientStartDate#RelationshipToThePatientStopDate#InsuranceCoContactReason#InsuranceCoContactPhoneNumber#PolicyScope#PolicySource#PatientMemberNumber#GuarantorRelationshipToInsured#InsuredTelephoneNumberHome#InsuredEmployerTelephoneNumber#MilitaryHandicappedProgram#SuspendFlag#CopayLimitFlag#StoplossLimitFlag#InsuredOrganizationNameAndID#InsuredEmployerOrganizationNameAndID#Race#HCFAPatientRelationshipToInsured";
        }
    }
}
