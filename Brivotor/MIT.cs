/*
 * Models an "MIT" segment of four string fields. Its properties use explicit private backing
 * fields, but the accessors only read and write those fields, so they behave as auto-properties
 * would. The constructor sets the code, separators and the order of the four names, and GetSegment
 * hands the work to a General helper created for each instance.
 */
using System;

namespace GARLADOR.Brivotor
{
    class MIT
    {
        #region Properties
        /// <summary>
        /// The setter stores whatever is assigned, null included, with no trimming or length check.
        /// </summary>
        private string referenceIdenfication;
        public string ReferenceIdenfication
        {
            get
            {
                return referenceIdenfication;
            }
            set
            {
                referenceIdenfication = value;
            }
        }

        private string description;
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }
        /// <summary>
        /// PageWidth and PageLengthLines are strings, so the caller has to format any number before
        /// assigning it.
        /// </summary>
        private string pageWidth;
        public string PageWidth
        {
            get
            {
                return pageWidth;
            }
            set
            {
                pageWidth = value;
            }
        }
        private string pageLengthLines;
        public string PageLengthLines
        {
            get
            {
                return pageLengthLines;
            }
            set
            {
                pageLengthLines = value;
            }
        }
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

        public MIT()
        {
            _General = new General();
            _SegmentCode = "MIT";
            _SegmentSeperator = "\\";
            _DataSeperator = "*";
            // These names match the public property names, not the lower-case backing fields.
            _Component_Sequence = "ReferenceIdenfication,Description,PageWidth,PageLengthLines";

        }

        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }

    }
}
