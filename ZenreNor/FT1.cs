/*
 * Holds twenty-two transaction fields as strings and produces segment text through a General
 * helper. The constructor creates the helper, sets the code "FT1", reads five separators from
 * configuration and records the field names in declared order. GetSegment forwards the supplied
 * type and this instance to General.GetSegment, so every field value set before the call travels
 * with the instance.
 */
using System;


namespace GARLADOR.ZenreNor
{
    using System;


    /// <summary>
    /// This class represents the class of the type FT1
    /// 2.20
    /// </summary>
    public class FT1
    {
        public string SetIDFinancialTrans { get; set; }
        public string TransactionID { get; set; }
        public string TransactionBatchID { get; set; }
        public string TransactionDate { get; set; }
        public string TransactionPostingDate { get; set; }
        public string TransactionType { get; set; }
        public string TransactionCode { get; set; }
        public string TransactionDescription { get; set; }
        public string TransactionDescAlt { get; set; }
        /// <summary>
        /// Quantities and amounts are plain strings, so no arithmetic, parsing or range check
        /// happens in this class.
        /// </summary>
        public string TransactionQuantity { get; set; }
        public string TransactionAmountExt { get; set; }
        public string TransactionAmountUnit { get; set; }
        public string DepartmentCode { get; set; }
        public string InsurancePlanID { get; set; }
        public string InsuranceAmount { get; set; }
        public string PatientLocation { get; set; }
        public string FeeSchedule { get; set; }
        public string PatientType { get; set; }
        public string DiagnosisCode { get; set; }
        public string PerformedByCode { get; set; }
        public string OrderedByCode { get; set; }
        public string UnitCost { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _FieldSeperator { get; set; }
        public string _ComponentSeperator { get; set; }
        public string _SubComponentSeperator { get; set; }
        public string _RepetitionSeperator { get; set; }

        private string _segment_code;
        public string _SegmentCode
        {
            get { return _segment_code; }
            set { _segment_code = value; }
        }

        /// <summary>
        /// Private and assigned only in the constructor, so GetSegment never finds it unset.
        /// </summary>
        private General _General { get; set; }

        /// <summary>
        /// This function Returns A Segment Data For This Class
        /// </summary>
        /// <param name="MyType">Mesaage Type N/A</param>
        /// <returns>Segment Data.</returns>
        public string GetSegment(System.Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        private string _ComponentSequence;
        public string _Component_Sequence
        {
            get { return _ComponentSequence; }
            set { _ComponentSequence = value; }
        }


        public FT1()
        {
            // Must come first, because each ReadConfig call that follows runs through it.
            _General = new General();
            _SegmentCode = "FT1";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Twenty-two '#'-separated names matching the properties above; split on '#',
            // SetIDFinancialTrans is at index 0, TransactionAmountExt at index 10 and UnitCost at
            // index 21. Renaming a property without changing this string leaves the two out of
            // step.
            _Component_Sequence = "SetIDFinancialTrans#TransactionID#TransactionBatchID#TransactionDate#TransactionPostingDate#TransactionType#TransactionCode#TransactionDescription#TransactionDescAlt#TransactionQuantity#TransactionAmountExt#TransactionAmountUnit#DepartmentCode#InsurancePlanID#InsuranceAmount#PatientLocation#FeeSchedule#PatientType#DiagnosisCode#PerformedByCode#OrderedByCode#UnitCost";
        }
    }
}
