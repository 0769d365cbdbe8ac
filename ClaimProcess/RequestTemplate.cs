/*
 * Two classes model parts of a claim response. ResponseStatus fixes a segment identifier of "21"
 * and a two-character prefix for each of its string fields, then hands its own type and instance
 * to General.GetSegment to produce the segment text. MessageDestination treats the response header
 * as fixed-width text. ReadSegment slices the header into six fields by stored widths, GetSegment
 * joins them back in the same order, and TotalWidth reports the 22 characters those widths add up
 * to.
 */
using System;
using System.Collections.Generic;
using GARLADOR.BLL;
using GlobalData;


namespace GARLADOR.ClaimProcess
{
    public class ResponseStatus
    {
        #region "TYPE"
        /// <summary>
        /// Gives each of the seventeen fields its two-character prefix and sets
        /// SEGMENTIDENTIFICATION to "21". Every other value field stays null until a caller assigns
        /// it.
        /// </summary>
        public ResponseStatus()
        {
            SEGMENTIDENTIFICATION = "21";
            _General = new General();
            _SEGMENTIDENTIFICATION_FieldPrefix = "AM";
            _TRANSACTIONRESPONSESTATUS_FieldPrefix = "AN";
            _AUTHORIZATIONNUMBER_FieldPrefix = "F3";
            _REJECTCOUNT_FieldPrefix = "FA";
            _REJECTCODE_FieldPrefix = "FB";
            _REJECTFIELDOCCURRENCEINDICATOR_FieldPrefix = "4F";
            _APPROVEDMESSAGECODECOUNT_FieldPrefix = "5F";
            _APPROVEDMESSAGECODE_FieldPrefix = "6F";
            _ADDITIONALMESSAGEINFORMATIONCOUNT_FieldPrefix = "UF";
            _ADDITIONALMESSAGEINFORMATIONQUALIFIER_FieldPrefix = "UH";
            _ADDITIONALMESSAGEINFORMATION_FieldPrefix = "FQ";
            _ADDITIONALMESSAGEINFORMATIONCONTINUITY_FieldPrefix = "UG";
            _HELPDESKPHONENUMBERQUALIFIER_FieldPrefix = "7F";
            _HELPDESKPHONENUMBER_FieldPrefix = "8F";
            _TRANSACTIONREFERENCENUMBER_FieldPrefix = "K5";
            _INTERNALCONTROLNUMBER_FieldPrefix = "A7";
            _URL_FieldPrefix = "MA";
        }
        #endregion
        #region "Constructor"
        /// <summary>
        /// Chaining to this() sets the prefixes and creates _General before the separators are
        /// stored. The parameters come in the order field, group, segment, which differs from the
        /// order the properties are declared in.
        /// </summary>
        public ResponseStatus(string FieldSep, string GroupSep, string SegmentSep)
            : this()
        {
            _FieldSeperator = FieldSep;
            _SegmentSeperator = SegmentSep;
            _GroupSeperator = GroupSep;
        }
        #endregion
        #region "Property"
        public string _FieldSeperator { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _GroupSeperator { get; set; }
        private General _General { get; set; }
        public string _InValidResponseFor { get; set; }

        /// <summary>
        /// The caller chooses the Type that is passed on. The text is built entirely by General
        /// from that type and this instance, so prefixes and values must be set before calling.
        /// </summary>
        public string GetSegment(Type MyType)
        {
            return (_General.GetSegment(MyType, this));
        }
        #endregion
        #region "Field"
        public string SEGMENTIDENTIFICATION { get; set; }
        public string TRANSACTIONRESPONSESTATUS { get; set; }
        public string AUTHORIZATIONNUMBER { get; set; }
        public string REJECTCOUNT { get; set; }
        public string REJECTCODE { get; set; }
        public string REJECTFIELDOCCURRENCEINDICATOR { get; set; }
        public string APPROVEDMESSAGECODECOUNT { get; set; }
        public string APPROVEDMESSAGECODE { get; set; }
        public string ADDITIONALMESSAGEINFORMATIONCOUNT { get; set; }
        public string ADDITIONALMESSAGEINFORMATIONQUALIFIER { get; set; }
        public string ADDITIONALMESSAGEINFORMATION { get; set; }
        public string ADDITIONALMESSAGEINFORMATIONCONTINUITY { get; set; }
        public string HELPDESKPHONENUMBERQUALIFIER { get; set; }
        public string HELPDESKPHONENUMBER { get; set; }
        public string TRANSACTIONREFERENCENUMBER { get; set; }
        public string INTERNALCONTROLNUMBER { get; set; }
        public string URL { get; set; }
        #endregion
        #region "FieldPrefix"
        public string _SEGMENTIDENTIFICATION_FieldPrefix { get; set; }
        public string _TRANSACTIONRESPONSESTATUS_FieldPrefix { get; set; }
        public string _AUTHORIZATIONNUMBER_FieldPrefix { get; set; }
        public string _REJECTCOUNT_FieldPrefix { get; set; }
        public string _REJECTCODE_FieldPrefix { get; set; }
        public string _REJECTFIELDOCCURRENCEINDICATOR_FieldPrefix { get; set; }
        public string _APPROVEDMESSAGECODECOUNT_FieldPrefix { get; set; }
        public string _APPROVEDMESSAGECODE_FieldPrefix { get; set; }
        public string _ADDITIONALMESSAGEINFORMATIONCOUNT_FieldPrefix { get; set; }
        public string _ADDITIONALMESSAGEINFORMATIONQUALIFIER_FieldPrefix { get; set; }
        public string _ADDITIONALMESSAGEINFORMATION_FieldPrefix { get; set; }
        public string _ADDITIONALMESSAGEINFORMATIONCONTINUITY_FieldPrefix { get; set; }
        public string _HELPDESKPHONENUMBERQUALIFIER_FieldPrefix { get; set; }
        public string _HELPDESKPHONENUMBER_FieldPrefix { get; set; }
        public string _TRANSACTIONREFERENCENUMBER_FieldPrefix { get; set; }
        public string _INTERNALCONTROLNUMBER_FieldPrefix { get; set; }
        public string _URL_FieldPrefix { get; set; }
        #endregion
    }

    public class MessageDestination
    {
        /// <summary>
        /// These integers are character widths, not field values. Their sum is 6+2+2+2+2+8 = 22,
        /// which TotalWidth returns and ReadSegment consumes. Some width properties share names
        /// with the string properties that hold the text (for example _IIN and IIN), so check which
        /// one is meant when changing either.
        /// </summary>
        public MessageDestination()
        {
            _IIN = 6;
            _VERSIONRELEASENUMBERLength = 2;
            _TRANSACTIONCODELength = 2;
            _ProviderSoftwareId = 2;
            _SoftwareVersion = 2;
            _ActiveDeviceid = 8;
            _General = new General();
        }
        #region "Property"
        public string IIN { get; set; }
        public string VERSIONNUMBER { get; set; }
        public string TRANSACTIONCODE { get; set; }
        public string ProviderSoftwareId { get; set; }
        public string ProviderSoftwareVersion { get; set; }
        public string ActiveDeviceId { get; set; }
        public string DATEOFSERVICE { get; set; }
        /// <summary>
        /// The field initializer takes the local clock once, when the object is created, and does
        /// not update it afterwards.
        /// </summary>
        public DateTime _ServerDate = DateTime.Now;
        public int _IIN { get; set; }
        public int _VERSIONRELEASENUMBERLength { get; set; }
        public int _TRANSACTIONCODELength { get; set; }
        public int _ProviderSoftwareId { get; set; }
        public int _SoftwareVersion { get; set; }
        public int _ActiveDeviceid { get; set; }
        private General _General { get; set; }
        public string _ClassName { get; set; }
        #endregion
        #region "Method"
        /// <summary>
        /// Fields are joined with no separator or padding, and a null field adds nothing. The
        /// result matches TotalWidth only if each string already has its exact configured width.
        /// </summary>
        public string GetSegment()
        {
            return (IIN + VERSIONNUMBER + TRANSACTIONCODE + ProviderSoftwareId + ProviderSoftwareVersion + ActiveDeviceId);
        }
        public int TotalWidth()
        {
            return (_IIN + _VERSIONRELEASENUMBERLength + _TRANSACTIONCODELength + _ProviderSoftwareId + _SoftwareVersion + _ActiveDeviceid);
        }
        /// <summary>
        /// Each step copies the leading characters and then removes them, so the next Substring
        /// always starts at index 0. For a 22-character input this gives IIN from characters 0–5,
        /// version 6–7, transaction code 8–9, software id 10–11, software version 12–13 and device
        /// id 14–21. Input shorter than the total width makes Substring throw
        /// ArgumentOutOfRangeException. Any characters past the total width are ignored. Only the
        /// local copy of the string is trimmed; the caller's string is left unchanged.
        /// </summary>
        public void ReadSegment(string InputResponse)
        {
            IIN = InputResponse.Substring(0, _IIN);
            InputResponse = InputResponse.Remove(0, _IIN);
            VERSIONNUMBER = InputResponse.Substring(0, _VERSIONRELEASENUMBERLength);
            InputResponse = InputResponse.Remove(0, _VERSIONRELEASENUMBERLength);
            TRANSACTIONCODE = InputResponse.Substring(0, _TRANSACTIONCODELength);
            InputResponse = InputResponse.Remove(0, _TRANSACTIONCODELength);
            ProviderSoftwareId = InputResponse.Substring(0, _ProviderSoftwareId);
            InputResponse = InputResponse.Remove(0, _ProviderSoftwareId);
            ProviderSoftwareVersion = InputResponse.Substring(0, _SoftwareVersion);
            InputResponse = InputResponse.Remove(0, _SoftwareVersion);
            ActiveDeviceId = InputResponse.Substring(0, _ActiveDeviceid);
            InputResponse = InputResponse.Remove(0, _ActiveDeviceid);
        }
        #endregion
    }
}
