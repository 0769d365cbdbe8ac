/*
 * Holds an acknowledgment, prefixed "ACK", with its type and any reject reason and message, and
 * renders it through the General helper like the other segment classes.
 */
using System;

namespace GARLADOR.PMP
{
    public class ResponseSegment
    {
        public ResponseSegment()
        {
            _General = new General();
            this._SEGMENTIDENTIFICATION_FieldPrefix = "ACK";
        }
        /// <summary>
        /// Chains to this() for the helper and the "ACK" prefix before storing the separators.
        /// </summary>
        public ResponseSegment(string FieldSep, string SegmentSep)
            : this()
        {
            this._FieldSeperator = FieldSep;
            this._SegmentSeperator = SegmentSep;
        }

        public string AcknowledgmentType { get; set; }
        public string ReasonforReject { get; set; }
        public string MessageExplainingReject { get; set; }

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
