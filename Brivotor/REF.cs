/*
 * Represents a "REF" segment of four strings: a reference qualifier, the reference itself, a
 * description and a reference identifier. The constructor sets the "REF" code, separators and
 * field order, and GetSegment passes this instance and the caller's type to the General object it
 * created.
 */
using System;

namespace GARLADOR.Brivotor
{
    class REF
    {
        #region Properties
        public string ReferenceIdentificationQualifier { get; set; }
        public string ReferenceIdentification { get; set; }
        public string Description { get; set; }
        public string ReferenceIdentifier { get; set; }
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

        public REF()
        {
            _General = new General();
            _SegmentCode = "REF";
            _SegmentSeperator = "\\";
            _DataSeperator = "*";
            // Four names matching the properties one to one, in declared order.
            _Component_Sequence = "ReferenceIdentificationQualifier,ReferenceIdentification,Description,ReferenceIdentifier";

        }

        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }

    }
}
