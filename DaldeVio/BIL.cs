// The SCRIPT segment BIL of the Rx transfer messages: the pharmacy's billing account of the patient, one a row: name, card, billing type, address, telephone and e-mail, remark, status.
using System;

namespace GARLADOR.DaldeVio
{
    /// <summary>
    /// The elements in the order of _Component_Sequence ('#' between the segment's data elements, ',' between the
    /// components of one; an empty name keeps an unused component's place).
    /// </summary>
    public class BIL
    {
        public string _SegmentCode { get; set; }
        public string BillingRepeaterID { get; set; }
        public string PartyName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string NameSuffix { get; set; }
        public string NamePrefix { get; set; }
        public string CreditCardNo { get; set; }
        public string CvvNo { get; set; }
        public string ExpDate { get; set; }
        public string BillingType { get; set; }
        public string BillingTypeQualifier { get; set; }
        public string StreetAndNumberPoBox { get; set; }
        public string CityName { get; set; }
        public string CountrySubEntityIdentification { get; set; }
        public string PostcodeIdentification { get; set; }
        public string CommunicationNumber { get; set; }
        public string CodeListQualifier { get; set; }
        public string Remark { get; set; }
        public string Status { get; set; }
        public string Description { get; set; }
        public string Primary { get; set; }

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

        public BIL()
        {
            _General = new General();
            _SegmentCode = "BIL";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _DataSeperator = _General.ReadConfig("DataSep");
            _DecimalSeperator = _General.ReadConfig("DecimalSep");
            _RepeatSeperator = _General.ReadConfig("RepeatSep");
            _ReleaseSeperator = _General.ReadConfig("ReleaseSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _Component_Sequence = "BillingRepeaterID#PartyName,FirstName,MiddleName,NameSuffix,NamePrefix#CreditCardNo#CvvNo#ExpDate#BillingType#BillingTypeQualifier#StreetAndNumberPoBox,CityName,CountrySubEntityIdentification,PostcodeIdentification#CommunicationNumber,CodeListQualifier#Remark#Status#Description#Primary";
        }
    }
}
