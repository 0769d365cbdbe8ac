/*
 * Holds the values for an SE segment and turns them into text by passing itself to a General
 * instance. The constructor fixes the segment code, both separators and the order of the two data
 * fields. These stay public and settable, so callers may overwrite them before calling GetSegment.
 */
using GARLADOR.Brivotor;
using System;

namespace GARLADOR.Brivotor
{
   class SE
    {
        public string NumberOfIncludedSegments
        {
            get;
            set;
        }

        public string TransactionSetControlNumber
        {
            get;
            set;
        }
        private General _General { get; set; }

        /// <summary>
        /// Creates the SE segment.
        /// </summary>
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        public string _SegmentCode { get; set; }
        public string _Component_Sequence { get; set; }

        public SE()
        {
            _General = new General();
            _SegmentCode = "SE";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";
            // Entries repeat the property names exactly, in the order they are listed.
            _Component_Sequence = "NumberOfIncludedSegments,TransactionSetControlNumber";
        }

        public string _DataSeperator { get; set; }

        public string _SegmentSeperator { get; set; }
    }


}
