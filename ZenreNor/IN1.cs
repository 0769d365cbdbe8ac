// The HL7 v2.5 IN1 segment, with the fields that Process sets, in the pattern of the other segment classes.
using System;

namespace GARLADOR.ZenreNor
{
    /// <summary>
    /// Insurance segment, fields 1 to 44 in order.
    /// </summary>
    public class IN1
    {
        /// <summary>
        /// Backing store for _SegmentCode. The constructor sets it to "IN1", and the public setter
        /// lets a caller change it afterwards.
        /// </summary>
        private string _segment_code;
        /// <summary>
        /// Each field is a plain string with no parsing or checks, and a field that is never
        /// assigned stays null. A field's number is its place among these properties, which is also
        /// its place in _Component_Sequence, so SetIDInsurance, the first, stands for IN1-1.
        /// </summary>
        public string SetIDInsurance { get; set; }
        public string InsurancePlanID { get; set; }
        public string InsuranceCompanyID { get; set; }
        public string InsuranceCompanyName { get; set; }
        public string InsuranceCompanyAddress { get; set; }
        public string InsuranceCoContactPers { get; set; }
        public string InsuranceCoPhoneNumber { get; set; }
        public string GroupNumber { get; set; }
        public string GroupName { get; set; }
        public string InsuredGroupEmpID { get; set; }
        public string InsuredGroupEmpName { get; set; }
        public string PlanEffectiveDate { get; set; }
        public string PlanExpirationDate { get; set; }
        public string AuthorizationInformation { get; set; }
        public string PlanType { get; set; }
        public string NameOfInsured { get; set; }
        public string InsuredRelationToPat { get; set; }
        public string InsuredDateOfBirth { get; set; }
        public string InsuredAddress { get; set; }
        public string AssignmentOfBenefits { get; set; }
        public string CoordinationOfBenefits { get; set; }
        public string CoordOfBenPriority { get; set; }
        public string NoticeOfAdmissionCode { get; set; }
        public string NoticeOfAdmissionDate { get; set; }
        public string RptOfEligibilityCode { get; set; }
        public string RptOfEligibilityDate { get; set; }
        public string ReleaseInformationCode { get; set; }
        public string PreAdmitCertPAC { get; set; }
        public string VerificationDate { get; set; }
        public string VerificationBy { get; set; }
        public string TypeOfAgreementCode { get; set; }
        public string BillingStatus { get; set; }
        public string LifetimeReserveDays { get; set; }
        public string DelayBeforeLRDay { get; set; }
        public string CompanyPlanCode { get; set; }
        /// <summary>
        /// PolicyNumber is both the 36th property and the 36th name in _Component_Sequence, so it
        /// stands for IN1-36.
        /// </summary>
        public string PolicyNumber { get; set; }
        public string PolicyDeductible { get; set; }
        public string PolicyLimitAmount { get; set; }
        public string PolicyLimitDays { get; set; }
        public string RoomRateSemiPrivate { get; set; }
        public string RoomRatePrivate { get; set; }
        public string InsuredEmployStatus { get; set; }
        /// <summary>
        /// InsuredSex is the 43rd property, IN1-43, and InsuredEmployerAddr after it closes the
        /// list at 44.
        /// </summary>
        public string InsuredSex { get; set; }
        public string InsuredEmployerAddr { get; set; }
        /// <summary>
        /// The five separators are copied from configuration once, in the constructor. An instance
        /// that already exists does not see later changes to the configuration, but a caller may
        /// overwrite any separator through these setters.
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
        /// Each IN1 creates its own General in the constructor. That object serves both the
        /// configuration reads there and every GetSegment call.
        /// </summary>
        private General _General { get; set; }
        /// <summary>
        /// Hands this instance and the caller's Type to General.GetSegment and returns that string
        /// as is. Nothing here checks that MyType is typeof(IN1).
        /// </summary>
        public string GetSegment(System.Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }
        /// <summary>
        /// Backing store for the ordered list of field names, which the constructor sets to IN1's
        /// names.
        /// </summary>
        private string _ComponentSequence;
        public string _Component_Sequence
        {
            get { return this._ComponentSequence; }
            set { this._ComponentSequence = value; }
        }
        public IN1()
        {
            // This must come first, because the ReadConfig calls below and GetSegment all go
            // through _General. While _General is still null they would throw
            // NullReferenceException.
            _General = new General();
            _SegmentCode = "IN1";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // The property names in field order, separated by '#' rather than by any of the
            // configured separators. The compiler does not tie this string to the property names,
            // so renaming or reordering a property without editing this list puts the two out of
            // step.
            _Component_Sequence = "SetIDInsurance#InsurancePlanID#InsuranceCompanyID#InsuranceCompanyName#InsuranceCompanyAddress#InsuranceCoContactPers#InsuranceCoPhoneNumber#GroupNumber#GroupName#InsuredGroupEmpID#InsuredGroupEmpName#PlanEffectiveDate#PlanExpirationDate#AuthorizationInformation#PlanType#NameOfInsured#InsuredRelationToPat#InsuredDateOfBirth#InsuredAddress#AssignmentOfBenefits#CoordinationOfBenefits#CoordOfBenPriority#NoticeOfAdmissionCode#NoticeOfAdmissionDate#RptOfEligibilityCode#RptOfEligibilityDate#ReleaseInformationCode#PreAdmitCertPAC#VerificationDate#VerificationBy#TypeOfAgreementCode#BillingStatus#LifetimeReserveDays#DelayBeforeLRDay#CompanyPlanCode#PolicyNumber#PolicyDeductible#PolicyLimitAmount#PolicyLimitDays#RoomRateSemiPrivate#RoomRatePrivate#InsuredEmployStatus#InsuredSex#InsuredEmployerAddr";
        }
    }
}
