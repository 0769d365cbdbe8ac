/*
 * Carries the twenty-three UB1 data items as untyped strings. Numeric-looking values such as
 * covered days or blood pints are stored as text, and nothing checks or converts them. Each object
 * owns a General helper: the constructor uses it to fetch five separator strings by configuration
 * key, and GetSegment later hands it the caller's type together with this object. The order of the
 * value properties is written out once in _Component_Sequence, so the declarations and that string
 * have to agree.
 */
using GARLADOR.ZenreNor;
using System;
namespace GARLADOR.ZenreNor
{
    public class UB1
    {
        private string _segment_code;
        /// <summary>
        /// The trailing numbers in this and the following property names are part of the names as
        /// written, and they appear unchanged in the '#' list.
        /// </summary>
        public string SetIdUB82 { get; set; }
        public string BloodDeductible { get; set; }
        public string BloodFurnPintsOf40 { get; set; }
        public string BloodReplacedPints41 { get; set; }
        public string BloodNotRplcdPints42 { get; set; }
        public string CoInsuranceDays25 { get; set; }
        public string ConditionCode { get; set; }
        public string CoveredDays23 { get; set; }
        public string NonCoveredDays24 { get; set; }
        public string ValueAmountCode { get; set; }
        public string NumberOfGraceDays90 { get; set; }
        public string SpecProgIndicator44 { get; set; }
        public string PSROURAprovlInd87 { get; set; }
        public string PSROURAprvdStayFm88 { get; set; }
        public string PSROURAprvdStayTo89 { get; set; }
        public string Occurrence2832 { get; set; }
        public string OccurrenceSpan33 { get; set; }
        public string OccurSpanStartDate33 { get; set; }
        public string OccurSpanEndDate33 { get; set; }
        public string UB82Locator2 { get; set; }
        public string UB82Locator9 { get; set; }
        public string UB82Locator27 { get; set; }
        public string UB82Locator45 { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _FieldSeperator { get; set; }
        public string _ComponentSeperator { get; set; }
        public string _SubComponentSeperator { get; set; }
        /// <summary>
        /// Like the other four separators, this is public and settable, so a caller can change it
        /// on one object without touching configuration.
        /// </summary>
        public string _RepetitionSeperator { get; set; }
        public string _SegmentCode
        {
            get { return this._segment_code; }
            set { this._segment_code = value; }
        }
        /// <summary>
        /// Adds no logic; the segment text comes entirely from the helper.
        /// </summary>
        private General _General { get; set; }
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
        /// UB1 - UB-82 data
        /// </summary>
        public UB1()
        {
            // Must come first, because the five ReadConfig calls below dereference it.
            _General = new General();
            _SegmentCode = "UB1";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Twenty-three '#'-joined names in the same order as the declarations, starting with
            // SetIdUB82 and ending with UB82Locator45. Reordering properties without editing this
            // string makes the two disagree.
            _Component_Sequence = "SetIdUB82#BloodDeductible#BloodFurnPintsOf40#BloodReplacedPints41#BloodNotRplcdPints42#CoInsuranceDays25#ConditionCode#CoveredDays23#NonCoveredDays24#ValueAmountCode#NumberOfGraceDays90#SpecProgIndicator44#PSROURAprovlInd87#PSROURAprvdStayFm88#PSROURAprvdStayTo89#Occurrence2832#OccurrenceSpan33#OccurSpanStartDate33#OccurSpanEndDate33#UB82Locator2#UB82Locator9#UB82Locator27#UB82Locator45";
        }
    }
}
