/*
 * Reads and writes one fixed-width text segment of 25 prescription and professional-service
 * fields. Each field is a string property paired with an int property of the same name with a
 * leading underscore, which holds that field's character width. GetSegment, TotalWidth and
 * ReadSegment all walk the fields in the same order, so the layout is defined by that shared
 * sequence plus the widths set in the constructor. Changing a field's position or width means
 * editing all three methods and the constructor together.
 */
namespace GARLADOR.ClaimProcess.Classes
{
    public class PrescriptionAndProfessionalService
    {
        private General _General { get; set; }
        /// <summary>
        /// Raw field text, kept exactly as sliced from or written into the segment. No numeric or
        /// date parsing is done here, so leading zeros and padding survive a read.
        /// </summary>
        public string MedicalReasonReference { get; set; }
        public string MedicalCondition { get; set; }
        public string NewRefillCode { get; set; }
        public string OriginalPrescriptionNumber { get; set; }
        public string RefillRepeatAuthorization { get; set; }
        public string CurrentRxNumber { get; set; }
        public string DINGPPIN { get; set; }
        public string SSC { get; set; }
        public string Quantity { get; set; }
        public string orderedqty { get; set; }
        public string DaysSupply { get; set; }
        public string PrescriberIdReference { get; set; }
        public string PrescriberId { get; set; }
        public string ProductSelection { get; set; }
        public string UnlistedCompound { get; set; }
        public string SpecialAuthNumOrCode { get; set; }
        public string InterventionAndExceptionCode { get; set; }
        public string DrugCost { get; set; }
        public string CostUpcharge { get; set; }
        public string ProfessionalFee { get; set; }
        public string CompoundingCharge { get; set; }
        public string CompoundingTime { get; set; }
        public string SpecialServiceFee { get; set; }
        public string PreviouslyPaid { get; set; }
        public string PhamacistId { get; set; }
        public string AdjudicaionDate { get; set; }
        /// <summary>
        /// Character widths of the matching string fields. They are public and settable, so a
        /// caller can change them after construction. Both TotalWidth and ReadSegment read them
        /// live.
        /// </summary>
        public int _MedicalReasonReference { get; set; }
        public int _MedicalCondition { get; set; }
        public int _NewRefillCode { get; set; }
        public int _OriginalPrescriptionNumber { get; set; }
        public int _RefillRepeatAuthorization { get; set; }
        public int _CurrentRxNumber { get; set; }
        public int _DINGPPIN { get; set; }
        public int _SSC { get; set; }
        public int _Quantity { get; set; }
        public int _DaysSupply { get; set; }
        public int _PrescriberIdReference { get; set; }
        public int _PrescriberId { get; set; }
        public int _ProductSelection { get; set; }
        public int _UnlistedCompound { get; set; }
        public int _SpecialAuthNumOrCode { get; set; }
        public int _InterventionAndExceptionCode { get; set; }
        public int _DrugCost { get; set; }
        public int _CostUpcharge { get; set; }
        public int _ProfessionalFee { get; set; }
        public int _CompoundingCharge { get; set; }
        public int _CompoundingTime { get; set; }
        public int _SpecialServiceFee { get; set; }
        public int _PreviouslyPaid { get; set; }
        public int _PhamacistId { get; set; }
        public int _AdjudicaionDate { get; set; }

        /// <summary>
        /// Sets the default layout widths, which sum to 120 characters. Because ReadSegment
        /// consumes fields left to right, each width also fixes where every later field starts.
        /// </summary>
        public PrescriptionAndProfessionalService()
        {
            _General = new General();
            _MedicalReasonReference = 1;
            _MedicalCondition = 6;
            _NewRefillCode = 1;
            _OriginalPrescriptionNumber = 9;
            _RefillRepeatAuthorization = 2;
            _CurrentRxNumber = 9;
            _DINGPPIN = 8;
            _SSC = 3;
            _Quantity = 6;
            _DaysSupply = 3;
            _PrescriberIdReference = 2;
            _PrescriberId = 10;
            _ProductSelection = 1;
            _UnlistedCompound = 1;
            _SpecialAuthNumOrCode = 8;
            _InterventionAndExceptionCode = 4;
            _DrugCost = 6;
            _CostUpcharge = 5;
            _ProfessionalFee = 5;
            _CompoundingCharge = 5;
            _CompoundingTime = 2;
            _SpecialServiceFee = 5;
            _PreviouslyPaid = 6;
            _PhamacistId = 6;
            _AdjudicaionDate = 6;
        }

        /// <summary>
        /// Builds the segment by plain concatenation in layout order. Nothing pads or trims values,
        /// so the result is TotalWidth long only if every string already has exactly its width. A
        /// null property adds nothing, shifting every later field left.
        /// </summary>
        public string GetSegment()
        {
            return MedicalReasonReference + MedicalCondition + NewRefillCode + OriginalPrescriptionNumber + RefillRepeatAuthorization + CurrentRxNumber + DINGPPIN + SSC + Quantity + DaysSupply + PrescriberIdReference + PrescriberId + ProductSelection + UnlistedCompound + SpecialAuthNumOrCode + InterventionAndExceptionCode + DrugCost + CostUpcharge + ProfessionalFee + CompoundingCharge + CompoundingTime + SpecialServiceFee + PreviouslyPaid + PhamacistId + AdjudicaionDate;
        }

        /// <summary>
        /// Sums the widths in the same order as the layout. With the constructor defaults this is
        /// 1+6+1+9+2+9+8+3+6+3+2+10+1+1+8+4+6+5+5+5+2+5+6+6+6 = 120.
        /// </summary>
        public int TotalWidth()
        {
            return _MedicalReasonReference + _MedicalCondition + _NewRefillCode + _OriginalPrescriptionNumber + _RefillRepeatAuthorization + _CurrentRxNumber + _DINGPPIN + _SSC + _Quantity + _DaysSupply + _PrescriberIdReference + _PrescriberId + _ProductSelection + _UnlistedCompound + _SpecialAuthNumOrCode + _InterventionAndExceptionCode + _DrugCost + _CostUpcharge + _ProfessionalFee + _CompoundingCharge + _CompoundingTime + _SpecialServiceFee + _PreviouslyPaid + _PhamacistId + _AdjudicaionDate;
        }

        /// <summary>
        /// Parses a segment by repeatedly taking the next width's worth of characters from the
        /// front and then removing them. Input must be at least TotalWidth long, and characters
        /// beyond that are ignored. Properties assigned before a failure keep their new values, so
        /// the object can be left partly updated.
        /// </summary>
        public void ReadSegment(string InputResponse)
        {
            // Each Substring throws ArgumentOutOfRangeException when fewer characters remain than
            // the field's width. A null InputResponse throws before any field is set.
            MedicalReasonReference = InputResponse.Substring(0, _MedicalReasonReference);
            InputResponse = InputResponse.Remove(0, _MedicalReasonReference);
            MedicalCondition = InputResponse.Substring(0, _MedicalCondition);
            InputResponse = InputResponse.Remove(0, _MedicalCondition);
            NewRefillCode = InputResponse.Substring(0, _NewRefillCode);
            InputResponse = InputResponse.Remove(0, _NewRefillCode);
            OriginalPrescriptionNumber = InputResponse.Substring(0, _OriginalPrescriptionNumber);
            InputResponse = InputResponse.Remove(0, _OriginalPrescriptionNumber);
            RefillRepeatAuthorization = InputResponse.Substring(0, _RefillRepeatAuthorization);
            InputResponse = InputResponse.Remove(0, _RefillRepeatAuthorization);
            CurrentRxNumber = InputResponse.Substring(0, _CurrentRxNumber);
            InputResponse = InputResponse.Remove(0, _CurrentRxNumber);
            // With default widths, the earlier fields total 1+6+1+9+2+9 = 28. DINGPPIN is
            // therefore characters 28 to 35 of the original input.
            DINGPPIN = InputResponse.Substring(0, _DINGPPIN);
            InputResponse = InputResponse.Remove(0, _DINGPPIN);
            SSC = InputResponse.Substring(0, _SSC);
            InputResponse = InputResponse.Remove(0, _SSC);
            Quantity = InputResponse.Substring(0, _Quantity);
            InputResponse = InputResponse.Remove(0, _Quantity);
            DaysSupply = InputResponse.Substring(0, _DaysSupply);
            InputResponse = InputResponse.Remove(0, _DaysSupply);
            PrescriberIdReference = InputResponse.Substring(0, _PrescriberIdReference);
            InputResponse = InputResponse.Remove(0, _PrescriberIdReference);
            // PrescriberId starts at offset 50 of the original input, after 28+8+3+6+3+2, and
            // covers 10 characters.
            PrescriberId = InputResponse.Substring(0, _PrescriberId);
            InputResponse = InputResponse.Remove(0, _PrescriberId);
            ProductSelection = InputResponse.Substring(0, _ProductSelection);
            InputResponse = InputResponse.Remove(0, _ProductSelection);
            UnlistedCompound = InputResponse.Substring(0, _UnlistedCompound);
            InputResponse = InputResponse.Remove(0, _UnlistedCompound);
            SpecialAuthNumOrCode = InputResponse.Substring(0, _SpecialAuthNumOrCode);
            InputResponse = InputResponse.Remove(0, _SpecialAuthNumOrCode);
            InterventionAndExceptionCode = InputResponse.Substring(0, _InterventionAndExceptionCode);
            InputResponse = InputResponse.Remove(0, _InterventionAndExceptionCode);
            DrugCost = InputResponse.Substring(0, _DrugCost);
            InputResponse = InputResponse.Remove(0, _DrugCost);
            CostUpcharge = InputResponse.Substring(0, _CostUpcharge);
            InputResponse = InputResponse.Remove(0, _CostUpcharge);
            ProfessionalFee = InputResponse.Substring(0, _ProfessionalFee);
            InputResponse = InputResponse.Remove(0, _ProfessionalFee);
            CompoundingCharge = InputResponse.Substring(0, _CompoundingCharge);
            InputResponse = InputResponse.Remove(0, _CompoundingCharge);
            CompoundingTime = InputResponse.Substring(0, _CompoundingTime);
            InputResponse = InputResponse.Remove(0, _CompoundingTime);
            SpecialServiceFee = InputResponse.Substring(0, _SpecialServiceFee);
            InputResponse = InputResponse.Remove(0, _SpecialServiceFee);
            PreviouslyPaid = InputResponse.Substring(0, _PreviouslyPaid);
            InputResponse = InputResponse.Remove(0, _PreviouslyPaid);
            PhamacistId = InputResponse.Substring(0, _PhamacistId);
            InputResponse = InputResponse.Remove(0, _PhamacistId);
            // The last field ends at offset 120 with default widths. The final Remove only
            // shortens the local copy of the input; the caller's string is unchanged.
            AdjudicaionDate = InputResponse.Substring(0, _AdjudicaionDate);
            InputResponse = InputResponse.Remove(0, _AdjudicaionDate);
        }
    }
}
