// The SCRIPT segment COO of the Rx transfer messages: coordination of benefits: payer, service type, cardholder, group, address, dates and contact.
using System;

namespace GARLADOR.DaldeVio
{
    /// <summary>
    /// The elements in the order of _Component_Sequence ('#' between the segment's data elements, ',' between the
    /// components of one; an empty name keeps an unused component's place).
    /// </summary>
    public class COO
    {
        /// <summary>
        /// Set to "COO" by the constructor and not named in _Component_Sequence.
        /// </summary>
        public string _SegmentCode { get; set; }
        /// <summary>
        /// ReferenceNumber and ReferenceQualifier make up the first element as its two components.
        /// </summary>
        public string ReferenceNumber { get; set; }
        public string ReferenceQualifier { get; set; }
        /// <summary>
        /// PartyName is named twice in _Component_Sequence: as the second element and as the first
        /// component of the fifth, beside FirstName, MiddleName, Suffix and Prefix. The sequence
        /// takes both positions from this one property.
        /// </summary>
        public string PartyName { get; set; }
        public string ServiceTypeCode { get; set; }
        public string CardHolderReferenceNumber { get; set; }
        public string CardHolderReferenceQualifier { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string Suffix { get; set; }
        public string Prefix { get; set; }
        public string GroupIDReferenceNumber { get; set; }
        public string GroupPartyName { get; set; }
        /// <summary>
        /// These six, from StreetAndNumberPOBox to PlaceLocation, form one element, the largest in
        /// the sequence.
        /// </summary>
        public string StreetAndNumberPOBox { get; set; }
        public string CityName { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string PlaceLocationQualifier { get; set; }
        public string PlaceLocation { get; set; }
        /// <summary>
        /// Date through PatientIdentifier are each a one-component element of their own.
        /// </summary>
        public string Date { get; set; }
        public string InsuranceTypeCode { get; set; }
        public string Address1 { get; set; }
        public string ReferenceNumber1 { get; set; }
        public string ConditionResponseCoded { get; set; }
        public string PatientIdentifier { get; set; }
        public string CommunicationNumber { get; set; }
        public string CodeListQualifier { get; set; }

        /// <summary>
        /// The constructor reads these from config once. Assigning one afterwards changes only this
        /// instance.
        /// </summary>
        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _ComponentSeperator { get; set; }
        public string _RepeatSeperator { get; set; }
        public string _ReleaseSeperator { get; set; }
        public string _DecimalSeperator { get; set; }
        private General _General { get; set; }

        /// <summary>
        /// Returns what General.GetSegment builds from MyType and this instance, so set the
        /// properties before calling.
        /// </summary>
        public string GetSegment(System.Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        /// <summary>
        /// Splitting on '#' gives 14 data elements. The seventh, split on ',', gives the six
        /// address components.
        /// </summary>
        public string _Component_Sequence { get; set; }

        public COO()
        {
            // Created before the ReadConfig calls, all of which go through it; a null _General
            // would make them throw.
            _General = new General();
            _SegmentCode = "COO";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _DataSeperator = _General.ReadConfig("DataSep");
            _DecimalSeperator = _General.ReadConfig("DecimalSep");
            _RepeatSeperator = _General.ReadConfig("RepeatSep");
            _ReleaseSeperator = _General.ReadConfig("ReleaseSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _Component_Sequence = "ReferenceNumber,ReferenceQualifier#PartyName#ServiceTypeCode#CardHolderReferenceNumber,CardHolderReferenceQualifier#PartyName,FirstName,MiddleName,Suffix,Prefix#GroupIDReferenceNumber,GroupPartyName#StreetAndNumberPOBox,CityName,State,PostalCode,PlaceLocationQualifier,PlaceLocation#Date#InsuranceTypeCode#Address1#ReferenceNumber1#ConditionResponseCoded#PatientIdentifier#CommunicationNumber,CodeListQualifier";
        }
    }
}
