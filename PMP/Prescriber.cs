/*
 * Holds the prescriber's identifiers, name and address, prefixed "PRE", and renders them through
 * the shared General helper. Each instance owns its own helper, created in the parameterless
 * constructor, which the two-argument constructor reaches through chaining.
 */
using System;

namespace GARLADOR.PMP
{
    public class Prescriber
    {
        public Prescriber()
        {
            _General = new General();
            this._SEGMENTIDENTIFICATION_FieldPrefix = "PRE";
        }
        /// <summary>
        /// The separators are set after this() has run, so they overwrite nothing the chained
        /// constructor sets.
        /// </summary>
        public Prescriber(string FieldSep, string SegmentSep)
            : this()
        {
            this._FieldSeperator = FieldSep;
            this._SegmentSeperator = SegmentSep;
        }

        public string NPI { get; set; }
        public string DEANumber { get; set; }
        public string DEANumberSuffix { get; set; }
        public string PrescriberStateLicenseNo { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string Phone { get; set; }
        public string XDEANumber { get; set; }
        public string JurisdictionStateIssuingPrescriberLicenseNumber { get; set; }
        public string PrescriberAddress1 { get; set; }
        public string PrescriberAddress2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }

        public string _FieldSeperator { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _SEGMENTIDENTIFICATION_FieldPrefix { get; set; }

        private General _General { get; set; }

        /// <summary>
        /// Delegates to the helper; the caller supplies the Type argument instead of it being taken
        /// from this object.
        /// </summary>
        public string GetSegment(Type MyType)
        {
            return this._General.GetSegment(MyType, this);
        }
    }
}
