/*
 * Carries the details of one prescription fill, prefixed "DSP", as plain string properties that a
 * caller fills and then renders through GetSegment. Every value, dates, times and quantities
 * included, is held as a string, so any formatting must happen before assignment or inside the
 * General helper. Separators come only from the two-argument constructor or from direct
 * assignment; the parameterless constructor leaves them null.
 */
using System;

namespace GARLADOR.PMP
{
    public class DispensingRecord
    {
        public DispensingRecord()
        {
            _General = new General();
            this._SEGMENTIDENTIFICATION_FieldPrefix = "DSP";
        }
        /// <summary>
        /// Runs the parameterless constructor first, so the helper and the "DSP" prefix exist
        /// before the separators are stored.
        /// </summary>
        public DispensingRecord(string FieldSep, string SegmentSep)
            : this()
        {
            this._FieldSeperator = FieldSep;
            this._SegmentSeperator = SegmentSep;
        }
        public string ReportingStatus { get; set; }
        public string PrescriptionNumber { get; set; }
        public string DateWritten { get; set; }
        public string RefillsAuthorized { get; set; }
        public string DateFilled { get; set; }
        public string RefillNumber { get; set; }
        public string ProductIDQualifier { get; set; }
        public string ProductID { get; set; }
        public string QuantityDispensed { get; set; }
        public string DaysSupply { get; set; }
        public string DrugDosageUnitsCode { get; set; }
        public string TransmissionFormofRxOriginCode { get; set; }
        public string PartialFillIndicator { get; set; }
        public string PharmacistNPI { get; set; }
        public string PharmacistStateLicenseNumber { get; set; }
        public string PaymentType { get; set; }
        public string DateSold { get; set; }
        public string RxNormProductQualifier { get; set; }
        public string RxNormCode { get; set; }
        public string ElectronicPrescriptionReferenceNo { get; set; }
        public string ElectronicPrescriptionOrderNo { get; set; }
        public string QuantityPrescribed { get; set; }
        public string RxSIG { get; set; }
        public string OpioidTreatmentType { get; set; }
        public string DiagnosisCode { get; set; }
        public string TimeWritten { get; set; }
        public string TimeFilled { get; set; }
        public string TimeSold { get; set; }
        public string TotalQuantityRemainingonPrescription { get; set; }
        public string TotalQuantityRemainingDrugDosageUnitsCode { get; set; }
        public string DiscountCard { get; set; }
        public string ClassificationCodeforAdditionalPaymentType { get; set; }
        public string DiscountCardforAdditionalPaymentType { get; set; }
        public string DEAScheduleStateDesignation { get; set; }
        public string LastNameInitialsPharmacist { get; set; }
        public string FirstNameofPharmacist { get; set; }
        /// <summary>
        /// _RXID sits among the segment's properties and reaches the helper with the rest of the
        /// object; whether it appears in the output is decided by General.GetSegment.
        /// </summary>
        public string _RXID { get; set; }
        public string _FieldSeperator { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _SEGMENTIDENTIFICATION_FieldPrefix { get; set; }

        private General _General { get; set; }

        /// <summary>
        /// Delegates to the shared helper with the caller-chosen Type and this instance; no
        /// checking or caching happens here.
        /// </summary>
        public string GetSegment(Type MyType)
        {
            return this._General.GetSegment(MyType, this);
        }

    }
}
