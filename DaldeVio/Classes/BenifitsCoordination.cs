// The SCRIPT BenefitsCoordination group (the class keeps the callers' spelling).
namespace GARLADOR.DaldeVio.Classes
{
    /// <summary>
    /// Written as the SCRIPT BenefitsCoordination group: the patient's coverage.
    /// </summary>
    public class BenifitsCoordination
    {
        /// <summary>
        /// Pre-creates the two nested objects so callers can set their fields directly. PayerName,
        /// CardholderID and GroupID start null.
        /// </summary>
        public BenifitsCoordination()
        {
            _PayerIdentification = new PayerIdentification();
            _CardHolderName = new Name();
        }

        /// <summary>
        /// Never null after construction, so XmlSerializer writes an element for it even when all
        /// three IDs stay null. Set it to null to leave it out.
        /// </summary>
        PayerIdentification _PayerIdentification;
        public PayerIdentification PayerIdentification { get { return _PayerIdentification; } set { _PayerIdentification = value; } }

        string _PayerName;
        public string PayerName { get { return _PayerName; } set { _PayerName = value; } }

        string _CardholderID;
        public string CardholderID { get { return _CardholderID; } set { _CardholderID = value; } }

        /// <summary>
        /// Like PayerIdentification, it is non-null from the constructor and is written as an
        /// element unless set to null.
        /// </summary>
        Name _CardHolderName;
        public Name CardHolderName { get { return _CardHolderName; } set { _CardHolderName = value; } }

        string _GroupID;
        public string GroupID { get { return _GroupID; } set { _GroupID = value; } }
    }

    /// <summary>
    /// Three independent strings, each null until set. Nothing here checks their format.
    /// </summary>
    public class PayerIdentification
    {
        string _BINLocationNumber;
        public string BINLocationNumber { get { return _BINLocationNumber; } set { _BINLocationNumber = value; } }

        string _ProcessorIdentificationNumber;
        public string ProcessorIdentificationNumber { get { return _ProcessorIdentificationNumber; } set { _ProcessorIdentificationNumber = value; } }

        string _PayerID;
        public string PayerID { get { return _PayerID; } set { _PayerID = value; } }
    }
}
