// The SCRIPT segment PTT of the Rx transfer messages: patient: relationship, birth date, name, gender, identifier, address, telephone, then the pharmacy's own fields (patient type, allergies, labels, location).
using System;

namespace GARLADOR.DaldeVio
{
    /// <summary>
    /// The elements in the order of _Component_Sequence ('#' between the segment's data elements, ',' between the
    /// components of one; an empty name keeps an unused component's place).
    /// </summary>
    public class PTT
    {
        public string _SegmentCode { get; set; }
        /// <summary>
        /// RelationshipToCardHolder and CenturyDate are the single-component elements one and two;
        /// each '#' group of the sequence below is one element, 21 in all.
        /// </summary>
        public string RelationshipToCardHolder { get; set; }
        public string CenturyDate { get; set; }
        public string PartyName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string GenderCoded { get; set; }
        public string ReferenceNumber { get; set; }
        public string ReferenceQualifier { get; set; }
        public string StreetAndNumberPoBox { get; set; }
        public string CityName { get; set; }
        public string CountrySubEntityIdentification { get; set; }
        public string PostcodeIdentification { get; set; }
        public string PlaceLocationIdentifier { get; set; }
        public string PlaceLocation { get; set; }
        public string CommunicationNumber { get; set; }
        public string CodeListQualifier { get; set; }
        public string PatientType { get; set; }
        /// <summary>
        /// AllergyType, AllergyID and AllergyText are the components of element nine; several
        /// allergies go in as repeats joined by "#_V_S_#", so AllergyType X#_V_S_#Y with AllergyID
        /// 1#_V_S_#2 writes X:1, the repeat separator, then Y:2 (with ':' as DataSep).
        /// </summary>
        public string AllergyType { get; set; }
        public string AllergyID { get; set; }
        public string AllergyText { get; set; }
        public string PrintOnMar { get; set; }
        public string Delivery { get; set; }
        public string ChargeAcc { get; set; }
        public string RefillRemind { get; set; }
        public string MarTimingFormat { get; set; }
        public string DefaultLabel { get; set; }
        public string LocCode { get; set; }
        public string ResidenceCode { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// PatientID is element nineteen: set alone, it is written after PTT and nineteen
        /// ComponentSep characters, and the empty elements twenty and twenty-one after it are
        /// trimmed.
        /// </summary>
        public string PatientID { get; set; }
        public string PatientRefNo { get; set; }
        /// <summary>
        /// FacilityUnit, Room and Bed form the last element; a Bed with FacilityUnit and Room empty
        /// keeps two empty places before it, written as ::Bed with ':' as DataSep.
        /// </summary>
        public string FacilityUnit { get; set; }
        public string Room { get; set; }
        public string Bed { get; set; }

        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _ComponentSeperator { get; set; }
        public string _RepeatSeperator { get; set; }
        public string _ReleaseSeperator { get; set; }
        public string _DecimalSeperator { get; set; }
        private General _General { get; set; }

        public string GetSegment(System.Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        public string _Component_Sequence { get; set; }

        public PTT()
        {
            _General = new General();
            _SegmentCode = "PTT";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _DataSeperator = _General.ReadConfig("DataSep");
            _DecimalSeperator = _General.ReadConfig("DecimalSep");
            _RepeatSeperator = _General.ReadConfig("RepeatSep");
            _ReleaseSeperator = _General.ReadConfig("ReleaseSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            // Names are trimmed of surrounding spaces and looked up with GetProperty, which is
            // case-sensitive; a misspelled name writes an empty component instead of failing, so
            // this string must stay in step with the property names above.
            _Component_Sequence = "RelationshipToCardHolder#CenturyDate#PartyName,FirstName,MiddleName#GenderCoded#ReferenceNumber,ReferenceQualifier#StreetAndNumberPoBox,CityName,CountrySubEntityIdentification,PostcodeIdentification,PlaceLocationIdentifier,PlaceLocation#CommunicationNumber,CodeListQualifier#PatientType#AllergyType,AllergyID,AllergyText#PrintOnMar#Delivery#ChargeAcc#RefillRemind#MarTimingFormat#DefaultLabel#LocCode#ResidenceCode#Remarks#PatientID#PatientRefNo#FacilityUnit,Room,Bed";
        }
    }
}
