// The HL7 v2.5 PV1 segment, with the fields that Process sets, in the pattern of the other segment classes.
using System;

namespace GARLADOR.ZenreNor
{
    /// <summary>
    /// Patient visit segment, fields 1 to 49 in order.
    /// </summary>
    public class PV1
    {
        /// <summary>
        /// Backing store for _SegmentCode. It is "PV1" after construction, and the public setter
        /// can change it.
        /// </summary>
        private string _segment_code;
        /// <summary>
        /// Each field is an unchecked string that stays null unless assigned. Position gives the
        /// field number, so SetId, the first, is PV1-1, and PatientClass is PV1-2.
        /// </summary>
        public string SetId { get; set; }
        public string PatientClass { get; set; }
        public string AssignedPatientLocation { get; set; }
        public string AdmissionType { get; set; }
        public string PreAdminNumber { get; set; }
        public string PriorPatientNumber { get; set; }
        /// <summary>
        /// AttendingDoctor is the 7th property and the 7th name in _Component_Sequence, so it
        /// stands for PV1-7. ReferingDoctor and ConsultingDoctor follow as 8 and 9.
        /// </summary>
        public string AttendingDoctor { get; set; }
        public string ReferingDoctor { get; set; }
        public string ConsultingDoctor { get; set; }
        public string HospitalService { get; set; }
        public string TemporaryLocation { get; set; }
        public string PreAdmitTestIndicator { get; set; }
        public string ReAdmissionIndicator { get; set; }
        public string AdmitSource { get; set; }
        public string AmbulatoryStatus { get; set; }
        public string VIPIndicators { get; set; }
        public string AdmittingDoctor { get; set; }
        public string PatientType { get; set; }
        /// <summary>
        /// VisitNumber is the 19th name, PV1-19.
        /// </summary>
        public string VisitNumber { get; set; }
        public string FinancialClass { get; set; }
        public string ChargePriceIndicator { get; set; }
        public string CourtestyCode { get; set; }
        public string CreditRating { get; set; }
        public string ContractCode { get; set; }
        public string ContractEffectiveDate { get; set; }
        public string ContractAmount { get; set; }
        public string ContractPeriod { get; set; }
        public string InsertCode { get; set; }
        public string TransferToBadDebtCode { get; set; }
        public string TransferToBadDebtDate { get; set; }
        public string BadDebtAgencyCode { get; set; }
        public string BadDebtTranferAmount { get; set; }
        public string BadDebtRecoveryAmount { get; set; }
        public string DeleteAccountIndicator { get; set; }
        public string DeleteAccountDate { get; set; }
        public string DischargeDisposition { get; set; }
        public string DischargedToLocation { get; set; }
        public string DietType { get; set; }
        public string ServicingFacility { get; set; }
        public string BedStatus { get; set; }
        public string AccountStatus { get; set; }
        public string PendingLocation { get; set; }
        public string PriorTemporaryLocation { get; set; }
        /// <summary>
        /// AdmitDateTime is the 44th name, PV1-44, and DischargeDateTime is PV1-45.
        /// </summary>
        public string AdmitDateTime { get; set; }
        public string DischargeDateTime { get; set; }
        public string CurrentPatientBalance { get; set; }
        public string TotalCharges { get; set; }
        public string TotalAdjustments { get; set; }
        /// <summary>
        /// TotalPayments closes the list as the 49th name, so PV1-49 is the last field this class
        /// carries.
        /// </summary>
        public string TotalPayments { get; set; }
        /// <summary>
        /// The constructor reads these five from configuration a single time. An instance keeps
        /// those values unless a caller assigns new ones through the setters.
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
        /// One General per PV1, made in the constructor. It is used for the separator reads there
        /// and for every later GetSegment call.
        /// </summary>
        private General _General { get; set; }
        /// <summary>
        /// Forwards MyType and this object to General.GetSegment and returns its string without
        /// changes. Nothing here checks whether MyType is typeof(PV1).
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
        public PV1()
        {
            // This must run before the ReadConfig calls, which go through _General. Reordering
            // these lines would make the first read throw NullReferenceException.
            _General = new General();
            _SegmentCode = "PV1";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // The names stand in the order of the property declarations, separated by '#'. Because
            // this is a string literal, renaming or moving a property compiles without complaint
            // while leaving this list out of step, so the two must be edited together.
            _Component_Sequence = "SetId#PatientClass#AssignedPatientLocation#AdmissionType#PreAdminNumber#PriorPatientNumber#AttendingDoctor#ReferingDoctor#ConsultingDoctor#HospitalService#TemporaryLocation#PreAdmitTestIndicator#ReAdmissionIndicator#AdmitSource#AmbulatoryStatus#VIPIndicators#AdmittingDoctor#PatientType#VisitNumber#FinancialClass#ChargePriceIndicator#CourtestyCode#CreditRating#ContractCode#ContractEffectiveDate#ContractAmount#ContractPeriod#InsertCode#TransferToBadDebtCode#TransferToBadDebtDate#BadDebtAgencyCode#BadDebtTranferAmount#BadDebtRecoveryAmount#DeleteAccountIndicator#DeleteAccountDate#DischargeDisposition#DischargedToLocation#DietType#ServicingFacility#BedStatus#AccountStatus#PendingLocation#PriorTemporaryLocation#AdmitDateTime#DischargeDateTime#CurrentPatientBalance#TotalCharges#TotalAdjustments#TotalPayments";
        }
    }
}
