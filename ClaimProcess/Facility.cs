/*
 * Holds one segment's values as strings, each paired by name with a two-character prefix string,
 * plus three separator strings, and hands the whole object to a General instance to build the
 * segment text. The parameterless constructor fixes the identification value and every prefix. The
 * three-argument constructor runs it first and then stores the separators. Data values stay null
 * until a caller sets them, and GetSegment reads nothing itself, so General sees whatever is
 * assigned at call time.
 */
using System;
using GlobalData;

namespace GARLADOR.ClaimProcess
{
    public class Facility
    {
        public Facility()
        {
            SEGMENTIDENTIFICATION = "15";

            // Each instance gets its own General here, and only this constructor assigns it, so
            // GetSegment works without further setup.
            _General = new General();

            _SEGMENTIDENTIFICATION_FieldPrefix = "AM";
            _FACILITYID_FieldPrefix = "8C";
            _FACILITYNAME_FieldPrefix = "3Q";
            _FACILITYSTREETADDRESS_FieldPrefix = "3U";
            _FACILITYCITYADDRESS_FieldPrefix = "5J";
            _FACILITYSTATEPROVINCEADDRESS_FieldPrefix = "3V";
            _FACILITYZIPPOSTALZONE_FieldPrefix = "6D";
        }

        /// <summary>
        /// Arguments arrive in field, group, segment order while the body stores them field,
        /// segment, group, so callers must pass the group separator second. Chaining to this()
        /// keeps the identification value and prefixes set.
        /// </summary>
        public Facility(string FieldSep, string GroupSep, string SegmentSep)
            : this()
        {
            this._FieldSeperator = FieldSep;
            this._SegmentSeperator = SegmentSep;
            this._GroupSeperator = GroupSep;
        }
        private string fieldSeperator;
        public string _FieldSeperator
        {
            get { return this.fieldSeperator; }
            set { this.fieldSeperator = value; }
        }
        private string segmentSeperator;
        public string _SegmentSeperator
        {
            get { return this.segmentSeperator; }
            set { this.segmentSeperator = value; }
        }
        private string groupSeperator;

        public string _GroupSeperator
        {
            get { return this.groupSeperator; }
            set { this.groupSeperator = value; }
        }

        private General general;
        private General _General
        {
            get { return this.general; }
            set { this.general = value; }
        }

        private string inValidResponseFor;
        public string _InValidResponseFor
        {
            get { return this.inValidResponseFor; }
            set { this.inValidResponseFor = value; }
        }

        /// <summary>
        /// Passes the caller-chosen Type together with this instance to General.GetSegment and
        /// returns its string unchanged. The Type is not checked against this class here.
        /// </summary>
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        public string SEGMENTIDENTIFICATION { get; set; }
        public string FACILITYID { get; set; }
        public string FACILITYNAME { get; set; }
        public string FACILITYSTREETADDRESS { get; set; }
        public string FACILITYCITYADDRESS { get; set; }
        public string FACILITYSTATEPROVINCEADDRESS { get; set; }
        public string FACILITYZIPPOSTALZONE { get; set; }

        /// <summary>
        /// Every prefix property pairs by name with the data property above it. The constructor
        /// gives each one a value, and the identification prefix string is the same one Pricing
        /// uses.
        /// </summary>
        public string _SEGMENTIDENTIFICATION_FieldPrefix { get; set; }
        public string _FACILITYID_FieldPrefix { get; set; }
        public string _FACILITYNAME_FieldPrefix { get; set; }
        public string _FACILITYSTREETADDRESS_FieldPrefix { get; set; }
        public string _FACILITYCITYADDRESS_FieldPrefix { get; set; }
        public string _FACILITYSTATEPROVINCEADDRESS_FieldPrefix { get; set; }
        public string _FACILITYZIPPOSTALZONE_FieldPrefix { get; set; }
    }
}
