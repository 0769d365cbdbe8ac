/*
 * Models parts of a claim response. ResponsePatient and ResponseInsurance each hold a set of
 * string field values, each paired with a two-letter field prefix. Their constructors fill in a
 * default segment identifier and default prefixes. Building the segment text is handed off to
 * General.GetSegment, which receives the caller's Type and the instance itself. ProviderInfo is a
 * fixed-width record with three values and their character widths: GetSegment joins the values end
 * to end, and ReadSegment cuts them back out of a response string in the same order.
 */
using System;
using System.Collections.Generic;
using GlobalData;
using System.Web;
using GARLADOR.ClaimProcess;
using GARLADOR.BLL;

namespace GARLADOR.ClaimProcess
{
    public class ResponsePatient
    {
        /// <summary>
        /// All three stay null when the parameterless constructor is used, until they are set
        /// through the three-argument constructor or the _…Seperator properties.
        /// </summary>
        private string groupSeparator, fieldSeparator, segmentSeparator;
        private General general;
        /// <summary>
        /// This value is only stored and exposed; nothing in this class reads it.
        /// </summary>
        private string invalidResponseFor;

        // Segment Identifier Code, M, N0, AN2, ID = “29”, Value indicating this is the Patient segment
        private string segmentIdentification;
        private string patientFirstName;
        private string patientLastName;
        private string dateOfBirth;
        /// <summary>
        /// Each prefix field pairs with the value field of the same name. The parameterless
        /// constructor gives all four a default, and the setters can replace them later.
        /// </summary>
        private string segmentIdentificationPrefix;
        private string patientFirstNamePrefix;
        private string patientLastNamePrefix;
        private string dateOfBirthPrefix;

        public ResponsePatient()
        {
            segmentIdentification = "29";

            // Each instance creates its own General, so instances share no formatter state through
            // this field.
            _General = new General();
            segmentIdentificationPrefix = "AM";
            patientFirstNamePrefix = "CA";
            patientLastNamePrefix = "CB";
            // This default goes through the property setter rather than the field. Both write
            // dateOfBirthPrefix, so the effect is the same.
            _DATEOFBIRTH_FieldPrefix = "C4";
        }

        /// <summary>
        /// Chaining to the parameterless constructor sets the segment identifier, the prefixes and
        /// General first, then stores the separators. The arguments come in the order field, group,
        /// segment, which differs from the order the fields are declared in.
        /// </summary>
        public ResponsePatient(string FieldSep, string GroupSep, string SegmentSep)
            : this()
        {
            fieldSeparator = FieldSep;
            segmentSeparator = SegmentSep;
            groupSeparator = GroupSep;
        }

        public string _FieldSeperator
        {
            get { return fieldSeparator; }
            set { fieldSeparator = value; }
        }
        public string _SegmentSeperator
        {
            get { return segmentSeparator; }
            set { segmentSeparator = value; }
        }
        public string _GroupSeperator
        {
            get { return groupSeparator; }
            set { groupSeparator = value; }
        }

        private General _General
        {
            get { return general; }
            set { general = value; }
        }

        public string _InValidResponseFor
        {
            get { return invalidResponseFor; }
            set { invalidResponseFor = value; }
        }

        /// <summary>
        /// The caller chooses the Type to pass, and this instance goes along with it. The resulting
        /// string therefore depends on General and on whatever field and prefix values are current
        /// at the time of the call.
        /// </summary>
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }


        public string SEGMENTIDENTIFICATION
        {
            get { return segmentIdentification; }
            set { segmentIdentification = value; }
        }

        public string PATIENTFIRSTNAME
        {
            get { return patientFirstName; }
            set { patientFirstName = value; }
        }

        public string PATIENTLASTNAME
        {
            get { return patientLastName; }
            set { patientLastName = value; }
        }

        public string DATEOFBIRTH
        {
            get { return dateOfBirth; }
            set { dateOfBirth = value; }
        }

        public string _SEGMENTIDENTIFICATION_FieldPrefix
        {
            get { return segmentIdentificationPrefix; }
            set { segmentIdentificationPrefix = value; }
        }

        public string _PATIENTFIRSTNAME_FieldPrefix
        {
            get { return patientFirstNamePrefix; }
            set { patientFirstNamePrefix = value; }
        }

        public string _PATIENTLASTNAME_FieldPrefix
        {
            get { return patientLastNamePrefix; }
            set { patientLastNamePrefix = value; }
        }

        public string _DATEOFBIRTH_FieldPrefix
        {
            get { return dateOfBirthPrefix; }
            set { dateOfBirthPrefix = value; }
        }
    }

    /// <summary>
    /// Same pattern as ResponsePatient, but with eight data fields instead of three. By default its
    /// segment identifier is "25", and the segment prefix is again "AM".
    /// </summary>
    public class ResponseInsurance
    {
        /// <summary>
        /// As in ResponsePatient, these stay null unless the three-argument constructor or the
        /// property setters assign them.
        /// </summary>
        private string segmentSeparator, fieldSeparator, groupSeparator;
        private General general;
        private string invalidResponseFor;

        private string segmentIdentification;
        private string groupId;
        private string planId;
        private string networkReimbursementId;
        private string payerIdQualifier;
        private string payerId;
        private string medicaidIdNumber;
        private string medicaidAgencyNumber;
        private string cardholderId;
        private string segmentIdentificationPrefix;
        private string groupIdPrefix;
        private string planIdPrefix;
        private string networkReimbursementIdPrefix;
        private string payerIdQualifierPrefix;
        private string payerIdPrefix;
        private string medicaidIdNumberPrefix;
        private string medicaidAgencyNumberPrefix;
        private string cardholderIdPrefix;

        public ResponseInsurance()
        {

            // All prefixes except the segment prefix are set through their properties. The segment
            // prefix and the identifier are written to the fields directly.
            segmentIdentification = "25";
            segmentIdentificationPrefix = "AM";
            _GROUPID_FieldPrefix = "C1";
            _PLANID_FieldPrefix = "FO";
            _NETWORKREIMBURSEMENTID_FieldPrefix = "2F";
            _PAYERIDQUALIFIER_FieldPrefix = "J7";
            _PAYERID_FieldPrefix = "J8";
            _MEDICAIDIDNUMBER_FieldPrefix = "N5";
            _MEDICAIDAGENCYNUMBER_FieldPrefix = "N6";
            _CARDHOLDERID_FieldPrefix = "C2";

            // General is created after the prefixes, unlike in ResponsePatient. The order does not
            // matter here because the setters only assign fields.
            general = new General();
        }

        /// <summary>
        /// The arguments are again field, group, segment. Defaults from the parameterless
        /// constructor are applied before the separators are stored.
        /// </summary>
        public ResponseInsurance(string FieldSep, string GroupSep, string SegmentSep)
            : this()
        {
            fieldSeparator = FieldSep;
            segmentSeparator = SegmentSep;
            groupSeparator = GroupSep;

        }

        public string _FieldSeperator
        {
            get { return fieldSeparator; }
            set { fieldSeparator = value; }
        }
        public string _SegmentSeperator
        {
            get { return segmentSeparator; }
            set { segmentSeparator = value; }
        }
        public string _GroupSeperator
        {
            get { return groupSeparator; }
            set { groupSeparator = value; }
        }
        private General _General
        {
            get { return general; }
            set { general = value; }
        }

        public string _InValidResponseFor
        {
            get { return invalidResponseFor; }
            set { invalidResponseFor = value; }
        }

        /// <summary>
        /// Hands the Type and this instance to this object's own General to build the segment text.
        /// </summary>
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);

        }

        public string SEGMENTIDENTIFICATION
        {
            get { return segmentIdentification; }
            set { segmentIdentification = value; }
        }

        public string GROUPID
        {
            get { return groupId; }
            set { groupId = value; }
        }

        public string PLANID
        {
            get { return planId; }
            set { planId = value; }
        }

        public string NETWORKREIMBURSEMENTID
        {
            get { return networkReimbursementId; }
            set { networkReimbursementId = value; }
        }

        public string PAYERIDQUALIFIER
        {
            get { return payerIdQualifier; }
            set { payerIdQualifier = value; }
        }

        public string PAYERID
        {
            get { return payerId; }
            set { payerId = value; }
        }

        public string MEDICAIDIDNUMBER
        {
            get { return medicaidIdNumber; }
            set { medicaidIdNumber = value; }
        }

        public string MEDICAIDAGENCYNUMBER
        {
            get { return medicaidAgencyNumber; }
            set { medicaidAgencyNumber = value; }
        }

        public string CARDHOLDERID
        {
            get { return cardholderId; }
            set { cardholderId = value; }
        }
        public string _SEGMENTIDENTIFICATION_FieldPrefix
        {
            get { return segmentIdentificationPrefix; }
            set { segmentIdentificationPrefix = value; }
        }

        public string _GROUPID_FieldPrefix
        {
            get { return groupIdPrefix; }
            set { groupIdPrefix = value; }
        }

        public string _PLANID_FieldPrefix
        {
            get { return planIdPrefix; }
            set { planIdPrefix = value; }
        }

        public string _NETWORKREIMBURSEMENTID_FieldPrefix
        {
            get { return networkReimbursementIdPrefix; }
            set { networkReimbursementIdPrefix = value; }
        }

        public string _PAYERIDQUALIFIER_FieldPrefix
        {
            get { return payerIdQualifierPrefix; }
            set { payerIdQualifierPrefix = value; }
        }

        public string _PAYERID_FieldPrefix
        {
            get { return payerIdPrefix; }
            set { payerIdPrefix = value; }
        }

        public string _MEDICAIDIDNUMBER_FieldPrefix
        {
            get { return medicaidIdNumberPrefix; }
            set { medicaidIdNumberPrefix = value; }
        }

        public string _MEDICAIDAGENCYNUMBER_FieldPrefix
        {
            get { return medicaidAgencyNumberPrefix; }
            set { medicaidAgencyNumberPrefix = value; }
        }

        public string _CARDHOLDERID_FieldPrefix
        {
            get { return cardholderIdPrefix; }
            set { cardholderIdPrefix = value; }
        }
    }

    /// <summary>
    /// A fixed-width record with no separators and no prefixes. Each value's position is given
    /// purely by the widths of the values before it.
    /// </summary>
    public class ProviderInfo
    {
        private string pharmacyIdCode, providerTransDate, traceNumber;
        /// <summary>
        /// Widths are counted in characters. The underscore-prefixed int properties read and write
        /// these widths, not the string values.
        /// </summary>
        private int pharmacyIdCodeWidth, providerTransDateWidth, traceNumberWidth;
        private General general;
        /// <summary>
        /// Only stored and exposed; no method in this class reads it.
        /// </summary>
        private string className;

        public ProviderInfo()
        {
            // The defaults are 10, 6 and 6 characters, which gives a TotalWidth of 22.
            _PharmacyIdCode = 10;
            _ProviderTransDate = 6;
            _TraceNumber = 6;
            general = new General();
        }

        public String PharmacyIdCode
        {
            get { return pharmacyIdCode; }
            set { pharmacyIdCode = value; }
        }

        public String ProviderTransDate
        {
            get { return providerTransDate; }
            set { providerTransDate = value; }
        }

        public String TraceNumber
        {
            get { return traceNumber; }
            set { traceNumber = value; }
        }

        public int _PharmacyIdCode
        {
            get { return pharmacyIdCodeWidth; }
            set { pharmacyIdCodeWidth = value; }
        }

        public int _ProviderTransDate
        {
            get { return providerTransDateWidth; }
            set { providerTransDateWidth = value; }
        }

        public int _TraceNumber
        {
            get { return traceNumberWidth; }
            set { traceNumberWidth = value; }
        }

        private General _General
        {
            get { return general; }
            set { general = value; }
        }

        public String _ClassName
        {
            get { return className; }
            set { className = value; }
        }

        /// <summary>
        /// Joins the three values with no padding or trimming. The length matches TotalWidth only
        /// if each value already has exactly its width, and a null value adds nothing.
        /// </summary>
        public String GetSegment()
        {
            return PharmacyIdCode + ProviderTransDate + TraceNumber;
        }

        /// <summary>
        /// Adds the three widths. With the defaults this is 10 + 6 + 6 = 22. It is the minimum
        /// input length ReadSegment needs.
        /// </summary>
        public int TotalWidth()
        {
            return _PharmacyIdCode + _ProviderTransDate + _TraceNumber;
        }

        /// <summary>
        /// Reads the values in order, each time taking the next width's worth of characters and
        /// removing them from the local copy. For example, with the default widths, the
        /// 22-character input "ABCDEFGHIJ123456XYZ789" gives PharmacyIdCode "ABCDEFGHIJ",
        /// ProviderTransDate "123456" and TraceNumber "XYZ789". Characters past the total width are
        /// ignored. The caller's string is not changed, because Remove returns a new string.
        /// </summary>
        public void ReadSegment(string InputResponse)
        {
            // Substring throws ArgumentOutOfRangeException if the input is shorter than the width
            // being read. A null input throws before any field is assigned.
            PharmacyIdCode = InputResponse.Substring(0, _PharmacyIdCode);
            InputResponse = InputResponse.Remove(0, _PharmacyIdCode);

            // This offset depends on the previous Remove. Without it, the date would be read from
            // position 0 again.
            ProviderTransDate = InputResponse.Substring(0, _ProviderTransDate);
            InputResponse = InputResponse.Remove(0, _ProviderTransDate);

            TraceNumber = InputResponse.Substring(0, _TraceNumber);
            InputResponse = InputResponse.Remove(0, _TraceNumber);
        }
    }
}
