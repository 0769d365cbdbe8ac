// The SCRIPT segment PVD of the Rx transfer messages: provider (the pharmacy, P2): identifiers, pharmacist, store name, address, telephone and fax.
using System;

namespace GARLADOR.DaldeVio
{
    /// <summary>
    /// The elements in the order of _Component_Sequence ('#' between the segment's data elements, ',' between the
    /// components of one; an empty name keeps an unused component's place).
    /// </summary>
    public class PVD_P2
    {
        public string _SegmentCode { get; set; }
        public string ProviderCoded { get; set; }
        public string Referencenumber { get; set; }
        public string ReferenceQualifier { get; set; }
        public string PartyName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        /// <summary>
        /// PharmacyStoreName takes element seven, the place ClinicPartyName has in PVD.
        /// </summary>
        public string PharmacyStoreName { get; set; }
        public string StreetAndNumberPoBox { get; set; }
        public string CityName { get; set; }
        public string CountrySubEntityIdentification { get; set; }
        public string PostcodeIdentification { get; set; }
        public string PlaceLocationIdentifier { get; set; }
        public string PlaceLocation { get; set; }
        public string CommunicationNumber { get; set; }
        public string CodeListQualifier { get; set; }

        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _ComponentSeperator { get; set; }
        public string _RepeatSeperator { get; set; }
        public string _ReleaseSeperator { get; set; }
        public string _DecimalSeperator { get; set; }
        private General _General { get; set; }

        /// <summary>
        /// With no values set, every element is empty and trimmed, so only the code and segment
        /// separator remain, for example PVD~ with '~' as SegmentSep.
        /// </summary>
        public string GetSegment(System.Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        public string _Component_Sequence { get; set; }

        public PVD_P2()
        {
            _General = new General();
            // The code written is PVD, the same as the PVD class, so the segment text does not
            // show which of the two classes built it.
            _SegmentCode = "PVD";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _DataSeperator = _General.ReadConfig("DataSep");
            _DecimalSeperator = _General.ReadConfig("DecimalSep");
            _RepeatSeperator = _General.ReadConfig("RepeatSep");
            _ReleaseSeperator = _General.ReadConfig("ReleaseSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            // The layout matches PVD's first nine elements, with no tenth agent element; with '+'
            // and ':' as separators, ProviderCoded A and ReferenceQualifier Q alone give PVD+A+:Q,
            // the empty Referencenumber keeping its place before Q.
            _Component_Sequence = "ProviderCoded#Referencenumber,ReferenceQualifier###PartyName,FirstName,MiddleName##PharmacyStoreName#StreetAndNumberPoBox,CityName,CountrySubEntityIdentification,PostcodeIdentification,PlaceLocationIdentifier,PlaceLocation#CommunicationNumber,CodeListQualifier";
        }
    }
}
