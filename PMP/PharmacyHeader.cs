/*
 * Holds the dispensing pharmacy's identifiers, address and contact details, prefixed "PHA", as
 * string properties that the General helper renders into one segment. A caller constructs it with
 * the separators, sets the properties, then calls GetSegment with the type to render.
 */
using System;

namespace GARLADOR.PMP
{
    public class PharmacyHeader
    {
        public PharmacyHeader()
        {
            _General = new General();
            this._SEGMENTIDENTIFICATION_FieldPrefix = "PHA";
        }
        /// <summary>
        /// Chains to this() so _General and the prefix are in place, then stores the separators
        /// unchanged, null included.
        /// </summary>
        public PharmacyHeader(string FieldSep, string SegmentSep)
            : this()
        {
            this._FieldSeperator = FieldSep;
            this._SegmentSeperator = SegmentSep;
        }
        public string NPI { get; set; }
        public string NCPDPProviderID { get; set; }
        public string DEA { get; set; }
        public string Pharmacy { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZIP { get; set; }
        public string Phone { get; set; }
        public string ContactName { get; set; }
        public string ChainSiteID { get; set; }
        public string LicenseNumber { get; set; }
        public string PharmacyDispenserType { get; set; }
        public string MailOrderPharmacy { get; set; }

        public string _FieldSeperator { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _SEGMENTIDENTIFICATION_FieldPrefix { get; set; }

        private General _General { get; set; }

        /// <summary>
        /// The result comes entirely from _General.GetSegment for the given type and this instance.
        /// </summary>
        public string GetSegment(Type MyType)
        {
            return this._General.GetSegment(MyType, this);
        }

    }
}
