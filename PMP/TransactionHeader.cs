/*
 * Holds the opening segment of a transaction, prefixed "TH", with its version, control number,
 * creation date and time and related fields kept as strings, and renders it through the General
 * helper.
 */
using System;

namespace GARLADOR.PMP
{
    public class TransactionHeader
    {
        public TransactionHeader()
        {
            _General = new General();
            this._SEGMENTIDENTIFICATION_FieldPrefix = "TH";
        }
        public TransactionHeader(string FieldSep, string SegmentSep)
            : this()
        {
            this._FieldSeperator = FieldSep;
            this._SegmentSeperator = SegmentSep;
        }

        public string VersionNo { get; set; }
        public string TransControlNo { get; set; }
        public string TransType { get; set; }
        public string ResponseID { get; set; }
        public string CreationDate { get; set; }
        public string CreationTime { get; set; }
        public string FileType { get; set; }
        public string RoutingNo { get; set; }
        /// <summary>
        /// SegmentTerminator is separate from _SegmentSeperator; the constructors set only the
        /// latter, so the caller must assign this one.
        /// </summary>
        public string SegmentTerminator { get; set; }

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
