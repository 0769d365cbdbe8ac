/*
 * Carries an "N9" segment as seven strings: a reference qualifier and identification, a free-form
 * description, a date, a time, a time code and a reference identifier. The constructor fixes the
 * segment code, separators and field order, and GetSegment hands this instance to its General
 * helper.
 */
using System;

namespace GARLADOR.Brivotor
{
    class N9
    {
        #region Properties
        public string ReferenceIdentificationQualifier { get; set; }
        public string ReferenceIdentification { get; set; }
        public string FreeFormDescription { get; set; }
        /// <summary>
        /// Date and Time are plain strings with no format imposed, so the caller has to supply them
        /// already formatted.
        /// </summary>
        public string Date { get; set; }
        public string Time { get; set; }
        public string TimeCode { get; set; }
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

        public N9()
        {
            _General = new General();
            _SegmentCode = "N9";
            _SegmentSeperator = "\\";
            _DataSeperator = "*";
            _Component_Sequence = "ReferenceIdentificationQualifier,ReferenceIdentification,FreeFormDescription,Date,Time,TimeCode,ReferenceIdentifier";

        }

        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }

    }
}
