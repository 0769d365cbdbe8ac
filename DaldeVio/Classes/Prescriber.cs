// The SCRIPT Prescriber, Supervisor and Facility groups.
using System.Xml.Serialization;

namespace GARLADOR.DaldeVio.Classes
{
    /// <summary>
    /// Unlike Supervisor and Facility below, Prescriber creates none of its children.
    /// Identification, Name, Address, CommunicationNumbers and PrescriberAgent stay null until
    /// assigned and are omitted if left that way.
    /// </summary>
    public class Prescriber
    {
        Identification _Identification;
        public Identification Identification { get { return _Identification; } set { _Identification = value; } }

        string _Speciality;
        /// <summary>
        /// XmlElement("Specialty") writes this property under the element name Specialty, so the
        /// spelling Speciality never reaches the XML. Removing the attribute would rename the
        /// element to Speciality.
        /// </summary>
        [XmlElement("Specialty")]
        public string Speciality { get { return _Speciality; } set { _Speciality = value; } }

        string _ClinicName;
        public string ClinicName { get { return _ClinicName; } set { _ClinicName = value; } }

        Name _Name;
        public Name Name { get { return _Name; } set { _Name = value; } }

        Address _Address;
        public Address Address { get { return _Address; } set { _Address = value; } }

        CommunicationNumbers _CommunicationNumbers;
        public CommunicationNumbers CommunicationNumbers { get { return _CommunicationNumbers; } set { _CommunicationNumbers = value; } }

        /// <summary>
        /// PrescriberAgent derives from Name, so once assigned it writes a PrescriberAgent element
        /// with the Name fields inside.
        /// </summary>
        PrescriberAgent _PrescriberAgent;
        public PrescriberAgent PrescriberAgent { get { return _PrescriberAgent; } set { _PrescriberAgent = value; } }
    }

    /// <summary>
    /// The name of the person acting for the prescriber: the elements of Name.
    /// </summary>
    public class PrescriberAgent : Name
    {
    }

    public class Supervisor
    {
        /// <summary>
        /// Supervisor builds Identification, Name, Address and CommunicationNumbers up front, so an
        /// assigned Supervisor always writes all four elements, empty if the caller fills none of
        /// them. Only Specialty and ClinicName drop out by staying null.
        /// </summary>
        public Supervisor()
        {
            _Identification = new Identification();
            _Name = new Name();
            _Address = new Address();
            _CommunicationNumbers = new CommunicationNumbers();
        }

        Identification _Identification;
        public Identification Identification { get { return _Identification; } set { _Identification = value; } }

        string _Specialty;
        public string Specialty { get { return _Specialty; } set { _Specialty = value; } }

        Name _Name;
        public Name Name { get { return _Name; } set { _Name = value; } }

        string _ClinicName;
        public string ClinicName { get { return _ClinicName; } set { _ClinicName = value; } }

        Address _Address;
        public Address Address { get { return _Address; } set { _Address = value; } }

        CommunicationNumbers _CommunicationNumbers;
        public CommunicationNumbers CommunicationNumbers { get { return _CommunicationNumbers; } set { _CommunicationNumbers = value; } }
    }

    public class Facility
    {
        /// <summary>
        /// Facility likewise builds its three groups, so an assigned Facility always writes
        /// Identification, Address and CommunicationNumbers. FacilityName alone is omitted while
        /// null.
        /// </summary>
        public Facility()
        {
            _Identification = new Identification();
            _Address = new Address();
            _CommunicationNumbers = new CommunicationNumbers();
        }

        Identification _Identification;
        public Identification Identification { get { return _Identification; } set { _Identification = value; } }

        string _FacilityName;
        public string FacilityName { get { return _FacilityName; } set { _FacilityName = value; } }

        Address _Address;
        public Address Address { get { return _Address; } set { _Address = value; } }

        CommunicationNumbers _CommunicationNumbers;
        public CommunicationNumbers CommunicationNumbers { get { return _CommunicationNumbers; } set { _CommunicationNumbers = value; } }
    }
}
