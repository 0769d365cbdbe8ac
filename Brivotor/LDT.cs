/*
 * Represents an "LDT" segment with four string fields. The constructor fixes the code, separators
 * and field order, and GetSegment forwards this object and the given type to a per-instance
 * General helper.
 */
using System;

namespace GARLADOR.Brivotor
{
    class LDT
    {
        #region Properties
        public string LeadTimeCode { get; set; }
        public string Quantity { get; set; }
        public string UnitOfTimePeriodOrInterval { get; set; }
        public string Date { get; set; }
        #endregion

        #region Variables
        private General _General { get; set; }
        #endregion

        public string GetSegment(System.Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        #region Variables
        public string _SegmentCode { get; set; }
        public string _Component_Sequence { get; set; }
        #endregion

        public LDT()
        {
            _General = new General();
            _SegmentCode = "LDT";
            // The C# literal "\\" is a single backslash character.
            _SegmentSeperator = "\\";
            _DataSeperator = "*";
            // Four names in declaration order, so Date is the last entry.
            _Component_Sequence = "LeadTimeCode,Quantity,UnitOfTimePeriodOrInterval,Date";

        }

        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }

    }
}
