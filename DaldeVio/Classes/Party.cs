// The SCRIPT groups that the parties of a message share: Identification, Name, Address, CommunicationNumbers.
namespace GARLADOR.DaldeVio.Classes
{
    /// <summary>
    /// Identification has no constructor, so every identifier is a null string until set, and each
    /// null one is omitted. A group with only NPI set writes just an NPI element.
    /// </summary>
    public class Identification
    {
        string _NCPDPID;
        public string NCPDPID { get { return _NCPDPID; } set { _NCPDPID = value; } }

        string _DEANumber;
        public string DEANumber { get { return _DEANumber; } set { _DEANumber = value; } }

        string _FileID;
        public string FileID { get { return _FileID; } set { _FileID = value; } }

        string _SocialSecurity;
        public string SocialSecurity { get { return _SocialSecurity; } set { _SocialSecurity = value; } }

        string _MutuallyDefined;
        public string MutuallyDefined { get { return _MutuallyDefined; } set { _MutuallyDefined = value; } }

        string _NPI;
        public string NPI { get { return _NPI; } set { _NPI = value; } }
    }

    /// <summary>
    /// Name is also the base of Pharmacist and PrescriberAgent, so a property added here appears
    /// inside those elements too.
    /// </summary>
    public class Name
    {
        string _LastName;
        public string LastName { get { return _LastName; } set { _LastName = value; } }

        string _FirstName;
        public string FirstName { get { return _FirstName; } set { _FirstName = value; } }

        string _MiddleName;
        public string MiddleName { get { return _MiddleName; } set { _MiddleName = value; } }

        string _Suffix;
        public string Suffix { get { return _Suffix; } set { _Suffix = value; } }

        string _Prefix;
        public string Prefix { get { return _Prefix; } set { _Prefix = value; } }
    }

    /// <summary>
    /// Every address part is a free string. ZipCode, for example, keeps whatever length and
    /// punctuation the caller gives, and any null part is left out.
    /// </summary>
    public class Address
    {
        string _AddressLine1;
        public string AddressLine1 { get { return _AddressLine1; } set { _AddressLine1 = value; } }

        string _AddressLine2;
        public string AddressLine2 { get { return _AddressLine2; } set { _AddressLine2 = value; } }

        string _City;
        public string City { get { return _City; } set { _City = value; } }

        string _State;
        public string State { get { return _State; } set { _State = value; } }

        string _ZipCode;
        public string ZipCode { get { return _ZipCode; } set { _ZipCode = value; } }

        string _PlaceLocationQualifier;
        public string PlaceLocationQualifier { get { return _PlaceLocationQualifier; } set { _PlaceLocationQualifier = value; } }
    }

    public class CommunicationNumbers
    {
        /// <summary>
        /// The single Communication is created here, so an assigned CommunicationNumbers always
        /// writes a Communication element. The property holds one object, not a list, so each group
        /// carries exactly one number.
        /// </summary>
        public CommunicationNumbers()
        {
            _Communication = new Communication();
        }

        Communication _Communication;
        public Communication Communication { get { return _Communication; } set { _Communication = value; } }
    }

    public class Communication
    {
        string _Number;
        /// <summary>
        /// Number and Qualifier are separate strings. Nothing here requires both to be set, so
        /// either can be written alone.
        /// </summary>
        public string Number { get { return _Number; } set { _Number = value; } }

        string _Qualifier;
        public string Qualifier { get { return _Qualifier; } set { _Qualifier = value; } }
    }
}
