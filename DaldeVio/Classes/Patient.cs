// The SCRIPT Patient group, with its PatientLocation and DateOfBirth.
namespace GARLADOR.DaldeVio.Classes
{
    /// <summary>
    /// Patient has no constructor, so Identification, Name, DateOfBirth, Address,
    /// CommunicationNumbers and PatientLocation all start null. A caller must assign each one
    /// before writing into it, and any left null is omitted from the output.
    /// </summary>
    public class Patient
    {
        string _PatientRelationship;
        public string PatientRelationship { get { return _PatientRelationship; } set { _PatientRelationship = value; } }

        Identification _Identification;
        public Identification Identification { get { return _Identification; } set { _Identification = value; } }

        Name _Name;
        public Name Name { get { return _Name; } set { _Name = value; } }

        /// <summary>
        /// Gender is a free string, written as given with no check against a list of codes.
        /// </summary>
        string _Gender;
        public string Gender { get { return _Gender; } set { _Gender = value; } }

        DateOfBirth _DateOfBirth;
        public DateOfBirth DateOfBirth { get { return _DateOfBirth; } set { _DateOfBirth = value; } }

        Address _Address;
        public Address Address { get { return _Address; } set { _Address = value; } }

        CommunicationNumbers _CommunicationNumbers;
        public CommunicationNumbers CommunicationNumbers { get { return _CommunicationNumbers; } set { _CommunicationNumbers = value; } }

        PatientLocation _PatientLocation;
        public PatientLocation PatientLocation { get { return _PatientLocation; } set { _PatientLocation = value; } }
    }

    public class PatientLocation
    {
        /// <summary>
        /// FacilityUnit, Bed and Room are independent strings, and only those that are set are
        /// written.
        /// </summary>
        string _FacilityUnit;
        public string FacilityUnit { get { return _FacilityUnit; } set { _FacilityUnit = value; } }

        string _Bed;
        public string Bed { get { return _Bed; } set { _Bed = value; } }

        string _Room;
        public string Room { get { return _Room; } set { _Room = value; } }
    }

    public class DateOfBirth
    {
        string _Date;
        /// <summary>
        /// The birth date is kept as text and written verbatim.
        /// </summary>
        public string Date { get { return _Date; } set { _Date = value; } }
    }
}
