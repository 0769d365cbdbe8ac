// The SCRIPT Pharmacy group and its Pharmacist.
namespace GARLADOR.DaldeVio.Classes
{
    /// <summary>
    /// No child is created here, so Identification, Pharmacist, Address and CommunicationNumbers
    /// must be assigned before their fields can be set. Each one left null is not written.
    /// </summary>
    public class Pharmacy
    {
        Identification _Identification;
        public Identification Identification { get { return _Identification; } set { _Identification = value; } }

        /// <summary>
        /// This property name already matches its Specialty element, so it needs no XmlElement
        /// attribute.
        /// </summary>
        string _Specialty;
        public string Specialty { get { return _Specialty; } set { _Specialty = value; } }

        Pharmacist _Pharmacist;
        public Pharmacist Pharmacist { get { return _Pharmacist; } set { _Pharmacist = value; } }

        string _StoreName;
        public string StoreName { get { return _StoreName; } set { _StoreName = value; } }

        Address _Address;
        public Address Address { get { return _Address; } set { _Address = value; } }

        CommunicationNumbers _CommunicationNumbers;
        public CommunicationNumbers CommunicationNumbers { get { return _CommunicationNumbers; } set { _CommunicationNumbers = value; } }
    }

    /// <summary>
    /// The pharmacist's name: the elements of Name.
    /// </summary>
    public class Pharmacist : Name
    {
    }
}
