// The SCRIPT message body: the Base64 EDIFACT interchange, or a RefillRequest or an RxChangeRequest.
using System.Xml.Serialization;

namespace GARLADOR.DaldeVio.Classes
{
    /// <summary>
    /// When serialized, each non-null member is written: EDIFACTMessage, RefillRequest and
    /// RxChangeRequest alike.
    /// </summary>
    public class Body
    {
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create the object when
        /// reading. All three members stay null.
        /// </summary>
        public Body()
        {
        }

        /// <summary>
        /// Creates the transaction named by MessageType ("RefillRequest" or "RxChangeRequest").
        /// </summary>
        public Body(string MessageType)
        {
            // Exact, case-sensitive comparison. Any other MessageType, null included, leaves both
            // transactions null. The new transaction's own members are not created, so Request,
            // Pharmacy, Patient and the rest start null.
            if (MessageType == "RefillRequest")
                _RefillRequest = new RefillRequest();
            else if (MessageType == "RxChangeRequest")
                _RxChangeRequest = new RxChangeRequest();
        }

        /// <summary>
        /// Kept as a plain string; nothing in these classes encodes, decodes or checks it.
        /// </summary>
        string _EDIFACTMessage;
        public string EDIFACTMessage { get { return _EDIFACTMessage; } set { _EDIFACTMessage = value; } }

        RefillRequest _RefillRequest;
        public RefillRequest RefillRequest { get { return _RefillRequest; } set { _RefillRequest = value; } }

        RxChangeRequest _RxChangeRequest;
        public RxChangeRequest RxChangeRequest { get { return _RxChangeRequest; } set { _RxChangeRequest = value; } }
    }

    /// <summary>
    /// Has MedicationDispensed and lacks BenefitsCoordination and MedicationRequested, unlike
    /// RxChangeRequest. With no constructor, every member is null until assigned, and XmlSerializer
    /// leaves null members out.
    /// </summary>
    public class RefillRequest
    {
        Request _Request;
        public Request Request { get { return _Request; } set { _Request = value; } }

        Pharmacy _Pharmacy;
        public Pharmacy Pharmacy { get { return _Pharmacy; } set { _Pharmacy = value; } }

        Prescriber _Prescriber;
        public Prescriber Prescriber { get { return _Prescriber; } set { _Prescriber = value; } }

        Supervisor _Supervisor;
        public Supervisor Supervisor { get { return _Supervisor; } set { _Supervisor = value; } }

        Facility _Facility;
        public Facility Facility { get { return _Facility; } set { _Facility = value; } }

        Patient _Patient;
        public Patient Patient { get { return _Patient; } set { _Patient = value; } }

        MedicationPrescribed _MedicationPrescribed;
        public MedicationPrescribed MedicationPrescribed { get { return _MedicationPrescribed; } set { _MedicationPrescribed = value; } }

        MedicationDispensed _MedicationDispensed;
        public MedicationDispensed MedicationDispensed { get { return _MedicationDispensed; } set { _MedicationDispensed = value; } }

        Observation _Observation;
        public Observation Observation { get { return _Observation; } set { _Observation = value; } }
    }

    /// <summary>
    /// Carries MedicationPrescribed and MedicationRequested side by side, plus the patient's
    /// coverage. Every member starts null.
    /// </summary>
    public class RxChangeRequest
    {
        Request _Request;
        public Request Request { get { return _Request; } set { _Request = value; } }

        Pharmacy _Pharmacy;
        public Pharmacy Pharmacy { get { return _Pharmacy; } set { _Pharmacy = value; } }

        Prescriber _Prescriber;
        public Prescriber Prescriber { get { return _Prescriber; } set { _Prescriber = value; } }

        Supervisor _Supervisor;
        public Supervisor Supervisor { get { return _Supervisor; } set { _Supervisor = value; } }

        Facility _Facility;
        public Facility Facility { get { return _Facility; } set { _Facility = value; } }

        Patient _Patient;
        public Patient Patient { get { return _Patient; } set { _Patient = value; } }

        BenifitsCoordination _BenifitsCoordination;
        /// <summary>
        /// Gives the element the name BenefitsCoordination when writing and reading; without it
        /// XmlSerializer would use the property name. An assigned BenifitsCoordination brings its
        /// pre-created nested objects, which are written even when empty.
        /// </summary>
        [XmlElement("BenefitsCoordination")]
        public BenifitsCoordination BenifitsCoordination { get { return _BenifitsCoordination; } set { _BenifitsCoordination = value; } }

        MedicationPrescribed _MedicationPrescribed;
        public MedicationPrescribed MedicationPrescribed { get { return _MedicationPrescribed; } set { _MedicationPrescribed = value; } }

        MedicationRequested _MedicationRequested;
        public MedicationRequested MedicationRequested { get { return _MedicationRequested; } set { _MedicationRequested = value; } }

        Observation _Observation;
        public Observation Observation { get { return _Observation; } set { _Observation = value; } }
    }

    /// <summary>
    /// Used by both transactions. Both values are strings kept as given.
    /// </summary>
    public class Request
    {
        string _ReturnReceipt;
        public string ReturnReceipt { get { return _ReturnReceipt; } set { _ReturnReceipt = value; } }

        string _RequestReferenceNumber;
        public string RequestReferenceNumber { get { return _RequestReferenceNumber; } set { _RequestReferenceNumber = value; } }
    }
}
