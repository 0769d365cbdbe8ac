// The SCRIPT XML message (NCPDP SCRIPT 10.6) and its header, serialized by ObjectXMLSerializer.
using System.Xml.Serialization;

namespace GARLADOR.DaldeVio.Classes
{
    /// <summary>
    /// The message root. Its namespace is written as the Type attribute; the callers turn that
    /// attribute into the xmlns declaration and add version "010" and release "006" to it.
    /// In all these classes a constructor creates the children that the callers fill in place;
    /// a child that the callers build and hand over stays null until set, so an optional group
    /// that they leave out is not written.
    /// </summary>
    public class Message
    {
        /// <summary>
        /// Only Header is built here. Body starts null, so a Message serialized before a caller
        /// assigns Body has no Body element, and code that writes into message.Body must set it
        /// first or get a NullReferenceException.
        /// </summary>
        public Message()
        {
            _Header = new Header();
        }

        /// <summary>
        /// The backing field holds whatever namespace text the caller assigns. Nothing here checks
        /// or formats it.
        /// </summary>
        string _xmlns;
        /// <summary>
        /// XmlAttribute("Type") turns the property into an attribute on the Message element rather
        /// than a child element, so the C# name xmlns never appears in the output. While the value
        /// is null the attribute is omitted.
        /// </summary>
        [XmlAttribute("Type")]
        public string xmlns { get { return _xmlns; } set { _xmlns = value; } }

        Header _Header;
        /// <summary>
        /// The setter can replace the Header built by the constructor, and setting it to null drops
        /// the Header element from the output.
        /// </summary>
        public Header Header { get { return _Header; } set { _Header = value; } }

        Body _Body;
        public Body Body { get { return _Body; } set { _Body = value; } }
    }

    /// <summary>
    /// The message header, in the element order of the SCRIPT 10.6 header. To and From get their
    /// Qualifier attribute from the callers.
    /// </summary>
    public class Header
    {
        /// <summary>
        /// Each string here becomes an element named after its property and written verbatim. A
        /// null string is left out, while an empty string still produces an empty element, so
        /// unused fields should stay null.
        /// </summary>
        string _To;
        public string To { get { return _To; } set { _To = value; } }

        string _From;
        public string From { get { return _From; } set { _From = value; } }

        string _MessageID;
        public string MessageID { get { return _MessageID; } set { _MessageID = value; } }

        string _RelatesToMessageID;
        public string RelatesToMessageID { get { return _RelatesToMessageID; } set { _RelatesToMessageID = value; } }

        /// <summary>
        /// The send time is stored as text. Nothing here formats or checks it, so the caller's
        /// string is what goes out.
        /// </summary>
        string _SentTime;
        public string SentTime { get { return _SentTime; } set { _SentTime = value; } }

        /// <summary>
        /// Security, SenderSoftware, Mailbox and DigitalSignature are never created by Header, so
        /// each stays null and unwritten until a caller assigns an instance. Writing a member such
        /// as header.Security.Sender before that throws NullReferenceException.
        /// </summary>
        Security _Security;
        public Security Security { get { return _Security; } set { _Security = value; } }

        SenderSoftware _SenderSoftware;
        public SenderSoftware SenderSoftware { get { return _SenderSoftware; } set { _SenderSoftware = value; } }

        Mailbox _Mailbox;
        public Mailbox Mailbox { get { return _Mailbox; } set { _Mailbox = value; } }

        string _TestMessage;
        public string TestMessage { get { return _TestMessage; } set { _TestMessage = value; } }

        string _TertiaryIdentifier;
        public string TertiaryIdentifier { get { return _TertiaryIdentifier; } set { _TertiaryIdentifier = value; } }

        DigitalSignature _DigitalSignature;
        public DigitalSignature DigitalSignature { get { return _DigitalSignature; } set { _DigitalSignature = value; } }

        string _PrescriberOrderNumber;
        public string PrescriberOrderNumber { get { return _PrescriberOrderNumber; } set { _PrescriberOrderNumber = value; } }
    }

    public class SenderSoftware
    {
        string _SenderSoftwareDeveloper;
        public string SenderSoftwareDeveloper { get { return _SenderSoftwareDeveloper; } set { _SenderSoftwareDeveloper = value; } }

        string _SenderSoftwareProduct;
        public string SenderSoftwareProduct { get { return _SenderSoftwareProduct; } set { _SenderSoftwareProduct = value; } }

        string _SenderSoftwareVersionRelease;
        public string SenderSoftwareVersionRelease { get { return _SenderSoftwareVersionRelease; } set { _SenderSoftwareVersionRelease = value; } }
    }

    public class Security
    {
        /// <summary>
        /// UsernameToken is created here, so any Security placed in a Header writes a UsernameToken
        /// element even when Nonce and Created stay null. Sender and Receiver remain null, and are
        /// not written, until assigned.
        /// </summary>
        public Security()
        {
            _UsernameToken = new UsernameToken();
        }

        UsernameToken _UsernameToken;
        public UsernameToken UsernameToken { get { return _UsernameToken; } set { _UsernameToken = value; } }

        Sender _Sender;
        public Sender Sender { get { return _Sender; } set { _Sender = value; } }

        Receiver _Receiver;
        public Receiver Receiver { get { return _Receiver; } set { _Receiver = value; } }
    }

    public class UsernameToken
    {
        /// <summary>
        /// Nonce and Created are plain strings written as given. No encoding or timestamp format is
        /// applied in this class.
        /// </summary>
        string _Nonce;
        public string Nonce { get { return _Nonce; } set { _Nonce = value; } }

        string _Created;
        public string Created { get { return _Created; } set { _Created = value; } }
    }

    /// <summary>
    /// Sender and Receiver have the same two members but are separate types. Each is serialized
    /// under its own element name, and either can be set without the other.
    /// </summary>
    public class Sender
    {
        string _SecondaryIdentification;
        public string SecondaryIdentification { get { return _SecondaryIdentification; } set { _SecondaryIdentification = value; } }

        string _TertiaryIdentification;
        public string TertiaryIdentification { get { return _TertiaryIdentification; } set { _TertiaryIdentification = value; } }
    }

    public class Receiver
    {
        string _SecondaryIdentification;
        public string SecondaryIdentification { get { return _SecondaryIdentification; } set { _SecondaryIdentification = value; } }

        string _TertiaryIdentification;
        public string TertiaryIdentification { get { return _TertiaryIdentification; } set { _TertiaryIdentification = value; } }
    }

    public class Mailbox
    {
        string _MailboxID;
        public string MailboxID { get { return _MailboxID; } set { _MailboxID = value; } }

        string _DeliveredID;
        public string DeliveredID { get { return _DeliveredID; } set { _DeliveredID = value; } }

        string _AdditionalTraceNumber;
        public string AdditionalTraceNumber { get { return _AdditionalTraceNumber; } set { _AdditionalTraceNumber = value; } }

        string _AcknowledgementID;
        public string AcknowledgementID { get { return _AcknowledgementID; } set { _AcknowledgementID = value; } }
    }

    /// <summary>
    /// The digest, signature and certificate data are held as strings exactly as the caller
    /// supplies them. No signing, hashing or encoding happens in this class.
    /// </summary>
    public class DigitalSignature
    {
        string _DigestValue;
        public string DigestValue { get { return _DigestValue; } set { _DigestValue = value; } }

        string _SignatureValue;
        public string SignatureValue { get { return _SignatureValue; } set { _SignatureValue = value; } }

        string _X509Data;
        public string X509Data { get { return _X509Data; } set { _X509Data = value; } }
    }
}
