/*
 * Stores six order-related values as strings that remain null until assigned, with the segment
 * code fixed to "ZQM" at construction. The constructor also creates a General helper, pulls five
 * separators from configuration through it and records the field order. GetSegment forwards the
 * caller's type and this object to that helper, so the returned text reflects the property values
 * at the moment of the call.
 */
using System;
using GARLADOR.ZenreNor;
namespace GARLADOR.ZenreNor
{
    public class ZQM
    {
        /// <summary>
        /// Backing field exposed only through _SegmentCode.
        /// </summary>
        private string _segment_code;
        public string InternalOrderID { get; set; }
        public string OldPrescriptionNumber { get; set; }
        public string BarCode { get; set; }
        public string RecordSite { get; set; }
        public string SelfAdmin { get; set; }
        public string VitalsToRecord { get; set; }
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
        private General _General { get; set; }
        public string GetSegment(System.Type MyType)
        {
            // Passing this means the helper sees every public property of the instance, including
            // the separators and the sequence string.
            return _General.GetSegment(MyType, this);
        }
        private string _ComponentSequence;
        public string _Component_Sequence
        {
            get { return this._ComponentSequence; }
            set { this._ComponentSequence = value; }
        }
        /// <summary>
        /// ZQM - ORC field expansion
        /// </summary>
        public ZQM()
        {
            _General = new General();
            _SegmentCode = "ZQM";
            // Read once per object; a later configuration change needs a new instance or explicit
            // property sets.
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Six names joined by '#', from InternalOrderID to VitalsToRecord, matching the
            // declarations above exactly.
            _Component_Sequence = "InternalOrderID#OldPrescriptionNumber#BarCode#RecordSite#SelfAdmin#VitalsToRecord";

        }
    }
}
