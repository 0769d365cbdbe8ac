/*
 * Models a TD4 segment with five string values and produces its text by giving this object and the
 * supplied Type to a General instance created at construction. The segment code, separators and
 * field order are fixed in the constructor. They are exposed as public settable properties, so
 * callers can change them before GetSegment.
 */
using GARLADOR.Brivotor;
using System;

namespace GARLADOR.Brivotor
{
    class TD4
    {


        public string SpecialHandlingCode
        {
            get;
            set;
        }

        public string HazardousMaterialCodeQualifier
        {
            get;
            set;
        }

        public string HazardousMaterialClassCode
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }
        public string YesNoConditionORReasonCode
        {
            get;
            set;
        }
        private General _General { get; set; }

        /// <summary>
        /// Creates the TD4 segment.
        /// </summary>
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        public string _SegmentCode { get; set; }
        public string _Component_Sequence { get; set; }

        public TD4()
        {
            _General = new General();
            _SegmentCode = "TD4";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";
            // There are five entries, one per data property, running from SpecialHandlingCode to
            // YesNoConditionORReasonCode.
            _Component_Sequence = "SpecialHandlingCode,HazardousMaterialCodeQualifier,HazardousMaterialClassCode,Description,YesNoConditionORReasonCode";
        }

        public string _DataSeperator { get; set; }

        public string _SegmentSeperator { get; set; }
    }

}
