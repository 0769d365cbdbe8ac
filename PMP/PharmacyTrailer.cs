/*
 * Holds the closing segment for a pharmacy's records, prefixed "TP", with a single count field,
 * and renders it through the General helper.
 */
using System;

namespace GARLADOR.PMP
{
    public class PharmacyTrailer
    {
        public PharmacyTrailer()
        {
            _General = new General();
            this._SEGMENTIDENTIFICATION_FieldPrefix = "TP";
        }
        public PharmacyTrailer(string FieldSep, string SegmentSep)
            : this()
        {
            this._FieldSeperator = FieldSep;
            this._SegmentSeperator = SegmentSep;
        }
        /// <summary>
        /// The count is a string that the caller must compute and set; nothing here counts
        /// segments.
        /// </summary>
        public string DetailSegmentCount { get; set; }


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
