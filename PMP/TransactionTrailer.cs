/*
 * Holds the closing segment of a transaction, prefixed "TT", with a control number and a segment
 * count, and renders it through the General helper.
 */
using System;

namespace GARLADOR.PMP
{
    public class TransactionTrailer
    {
        public TransactionTrailer()
        {
            _General = new General();
            this._SEGMENTIDENTIFICATION_FieldPrefix = "TT";
        }
        public TransactionTrailer(string FieldSep, string SegmentSep)
            : this()
        {
            this._FieldSeperator = FieldSep;
            this._SegmentSeperator = SegmentSep;
        }
        /// <summary>
        /// Both values are strings the caller must supply; nothing here reads them from the
        /// matching header or counts segments.
        /// </summary>
        public string TransactionControlNo { get; set; }
        public string SegmentCount { get; set; }

        public string _FieldSeperator { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _SEGMENTIDENTIFICATION_FieldPrefix { get; set; }

        private General _General { get; set; }

        public string GetSegment(Type MyType)
        {
            return this._General.GetSegment(MyType, this);
        }
    }
}
