using System;
using System.Collections.Generic;

namespace GARLADOR.ClaimProcess
{
    /// <summary>
    /// Holds the prior-authorization response segment. There is one string field per value and a
    /// matching two-letter prefix property for each.
    /// </summary>
    public class ResponsePriorAuthorization
    {
        private string _FieldSeparator;
        private string _SegmentSeparator;
        private string _GroupSeparator;
        private General _GeneralInstance;
        private string _ResponseForInvalidSegment;

        #region Constructors
        /// <summary>
        /// Create instance of <Message></c> using default values
        /// </summary>
        public ResponsePriorAuthorization()
        {
            // Segment identification code for the prior-authorization segment. It is stored as
            // text, not as a number, so the leading digit is kept exactly as written.
            SEGMENTIDENTIFICATION= "26";
            // The helper is created per instance. GetSegment fails if this constructor was
            // bypassed and the helper was never set.
            _General = new General();
            _SEGMENTIDENTIFICATION_FieldPrefix = "AM";
            // The three date fields use PR, PS and PT. Their values are stored as text with no
            // format check, so a CCYYMMDD value such as 20210315 must be formatted by the caller.
            _PRIORAUTHORIZATIONPROCESSEDDATE_FieldPrefix = "PR";
            _PRIORAUTHORIZATIONEFFECTIVEDATE_FieldPrefix = "PS";
            _PRIORAUTHORIZATIONEXPIRATIONDATE_FieldPrefix = "PT";
            // Quantity, dollars and accumulated quantity are kept as strings. Any decimal
            // formatting, such as 12.50, is left to whoever sets the value.
            _PRIORAUTHORIZATIONQUANTITY_FieldPrefix = "RA";
            _PRIORAUTHORIZATIONDOLLARSAUTHORIZED_FieldPrefix = "RB";
            _PRIORAUTHORIZATIONNUMBEROFREFILLSAUTHORIZED_FieldPrefix = "PW";
            _PRIORAUTHORIZATIONQUANTITYACCUMULATED_FieldPrefix = "PX";
            // PY is the prefix for the assigned authorization number, which may begin with
            // letters, so it stays a string rather than a numeric type.
            _PRIORAUTHORIZATIONNUMBERASSIGNED_FieldPrefix = "PY";
        }

        /// <summary>
        /// Create instance of <Message></c> by defining tokens
        /// </summary>
        /// <param name="FieldSep">Field seperator can not be empty</param>
        /// <param name="GroupSep">Group seperator can be empty for defaults</param>
        /// <param name="SegmentSep">Segment seperator can not be empty</param>
        public ResponsePriorAuthorization(string FieldSep, string GroupSep, string SegmentSep) : this()
        {
            // Separators are stored after this() has run, so they never override the default
            // prefixes. Null or empty input is accepted without any check.
            _FieldSeperator = FieldSep;
            _SegmentSeperator = SegmentSep;
            _GroupSeperator = GroupSep;
        }
        #endregion

        public string _FieldSeperator
        {
            get { return _FieldSeparator; }
            set { _FieldSeparator = value; }
        }

        public string _SegmentSeperator
        {
            get { return _SegmentSeparator; }
            set { _SegmentSeparator = value; }
        }

        public string _GroupSeperator
        {
            get { return _GroupSeparator; }
            set { _GroupSeparator = value; }
        }

        private General _General
        {
            get { return _GeneralInstance; }
            set { _GeneralInstance = value; }
        }

        public string _InValidResponseFor
        {
            get { return _ResponseForInvalidSegment; }
            set { _ResponseForInvalidSegment = value; }
        }

        /// <summary>
        /// The whole instance is passed to the shared helper, which reads the segment's values and
        /// prefixes from it.
        /// </summary>
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        /// <summary>
        /// AM: Segment Identification Code
        ///     COM AM1 4 0336, m, an"Refer to Data Element Dictionary for acceptable code values."
        /// 
        /// </summary>
        private string _SegmentIdentification;
        public string SEGMENTIDENTIFICATION
        {
            get { return _SegmentIdentification; }
            set { _SegmentIdentification = value; }
        }

        /// <summary>
        /// PR (F6208)
        ///     PRIOR AUTHORIZATION PROCESSED DATE
        ///     COM PR 8 9272, m, DT 
        ///         "Use format CCYYMMDD"
        /// </summary>
        private string _PriorAuthorizationProcessedDate;
        /// <summary>
        /// The value is stored without checking its length or format.
        /// </summary>
        public string PRIORAUTHORIZATIONPROCESSEDDATE
        {
            get { return _PriorAuthorizationProcessedDate; }
            set { _PriorAuthorizationProcessedDate = value; }
        }

        /// <summary>
        /// PS (F6240)
        ///     PRIOR AUTHORIZATION EFFECTIVE DATE
        ///     COM PS 8 0380, m, DT 
        ///         "Use format CCYYMMDD"
        /// </summary>
        private string _PriorAuthorizationEffectiveDate;
        public string PRIORAUTHORIZATIONEFFECTIVEDATE
        {
            get { return _PriorAuthorizationEffectiveDate; }
            set { _PriorAuthorizationEffectiveDate = value; }
        }

        /// <summary>
        /// PT (F6241)
        ///     PRIOR AUTHORIZATION EXPIRATION DATE
        ///     COM PT 8 0762, m, DT 
        ///         "Use format CCYYMMDD"
        /// </summary>
        private string _PriorAuthorizationExpirationDate;
        public string PRIORAUTHORIZATIONEXPIRATIONDATE
        {
            get { return _PriorAuthorizationExpirationDate; }
            set { _PriorAuthorizationExpirationDate = value; }
        }

        /// <summary>
        /// RA (F6223)
        ///     PRIOR AUTHORIZATION QUANTITY
        ///     COM RA 10 9330, m, R 
        /// </summary>
        private string _PriorAuthorizationQuantity;
        public string PRIORAUTHORIZATIONQUANTITY
        {
            get { return _PriorAuthorizationQuantity; }
            set { _PriorAuthorizationQuantity = value; }
        }

        /// <summary>
        /// RB (F6226)
        ///     PRIOR AUTHORIZATION DOLLARS AUTHORIZED
        ///     COM RB 10 9092, m, R 
        ///         "Used for discounted cost of the drug and fees."
        /// </summary>
        private string _PriorAuthorizationDollarsAuthorized;
        /// <summary>
        /// The value is stored without conversion, so the caller controls rounding and decimal
        /// places.
        /// </summary>
        public string PRIORAUTHORIZATIONDOLLARSAUTHORIZED
        {
            get { return _PriorAuthorizationDollarsAuthorized; }
            set { _PriorAuthorizationDollarsAuthorized = value; }
        }

        /// <summary>
        /// PW (F6245)
        ///     PRIOR AUTHORIZATION NUMBER OF REFILLS AUTHORIZED
        ///     COM PW 2 9236, m, N0 
        /// </summary>
        private string _PriorAuthorizationNumberOfRefillsAuthorized;
        /// <summary>
        /// Refill count is kept as text, so a value like "02" keeps its leading zero.
        /// </summary>
        public string PRIORAUTHORIZATIONNUMBEROFREFILLSAUTHORIZED
        {
            get { return _PriorAuthorizationNumberOfRefillsAuthorized; }
            set { _PriorAuthorizationNumberOfRefillsAuthorized = value; }
        }

        /// <summary>
        /// PX (F6246)
        ///     PRIOR AUTHORIZATION QUANTITY ACCUMULATED
        ///     COM PX 10 9316, m, R 
        ///         Quantity billed by pharmacy balanced against previous usage.
        /// </summary>
        private string _PriorAuthorizationQuantityAccumulated;
        public string PRIORAUTHORIZATIONQUANTITYACCUMULATED
        {
            get { return _PriorAuthorizationQuantityAccumulated; }
            set { _PriorAuthorizationQuantityAccumulated = value; }
        }

        /// <summary>
        /// PY (F6248)
        ///     PRIOR AUTHORIZATION NUMBER ASSIGNED
        ///     COM (16G) PY 25 1693, m, AN 
        ///         "May begin with alpha characters."
        /// </summary>
        private string _PriorAuthorizationNumberAssigned;
        public string PRIORAUTHORIZATIONNUMBERASSIGNED
        {
            get { return _PriorAuthorizationNumberAssigned; }
            set { _PriorAuthorizationNumberAssigned = value; }
        }

        private string _SegmentIdentificationFieldPrefix;
        public string _SEGMENTIDENTIFICATION_FieldPrefix
        {
            get { return _SegmentIdentificationFieldPrefix; }
            set { _SegmentIdentificationFieldPrefix = value; }
        }
        private string _PriorAuthorizationProcessedDateFieldPrefix;
        public string _PRIORAUTHORIZATIONPROCESSEDDATE_FieldPrefix
        {
            get { return _PriorAuthorizationProcessedDateFieldPrefix; }
            set { _PriorAuthorizationProcessedDateFieldPrefix = value; }
        }
        private string _PriorAuthorizationEffectiveDateFieldPrefix;
        public string _PRIORAUTHORIZATIONEFFECTIVEDATE_FieldPrefix
        {
            get { return _PriorAuthorizationEffectiveDateFieldPrefix; }
            set { _PriorAuthorizationEffectiveDateFieldPrefix = value; }
        }
        private string _PriorAuthorizationExpirationDateFieldPrefix;
        public string _PRIORAUTHORIZATIONEXPIRATIONDATE_FieldPrefix
        {
            get { return _PriorAuthorizationExpirationDateFieldPrefix; }
            set { _PriorAuthorizationExpirationDateFieldPrefix = value; }
        }
        private string _PriorAuthorizationQuantityFieldPrefix;
        public string _PRIORAUTHORIZATIONQUANTITY_FieldPrefix
        {
            get { return _PriorAuthorizationQuantityFieldPrefix; }
            set { _PriorAuthorizationQuantityFieldPrefix = value; }
        }
        private string _PriorAuthorizationDollarsAuthorizedFieldPrefix;
        public string _PRIORAUTHORIZATIONDOLLARSAUTHORIZED_FieldPrefix
        {
            get { return _PriorAuthorizationDollarsAuthorizedFieldPrefix; }
            set { _PriorAuthorizationDollarsAuthorizedFieldPrefix = value; }
        }
        private string _PriorAuthorizationNumberOfRefillsAuthorizedFieldPrefix;
        public string _PRIORAUTHORIZATIONNUMBEROFREFILLSAUTHORIZED_FieldPrefix
        {
            get { return _PriorAuthorizationNumberOfRefillsAuthorizedFieldPrefix; }
            set { _PriorAuthorizationNumberOfRefillsAuthorizedFieldPrefix = value; }
        }
        private string _PriorAuthorizationQuantityAccumulatedFieldPrefix;
        public string _PRIORAUTHORIZATIONQUANTITYACCUMULATED_FieldPrefix
        {
            get { return _PriorAuthorizationQuantityAccumulatedFieldPrefix; }
            set { _PriorAuthorizationQuantityAccumulatedFieldPrefix = value; }
        }
        private string _PriorAuthorizationNumberAssignedFieldPrefix;
        public string _PRIORAUTHORIZATIONNUMBERASSIGNED_FieldPrefix
        {
            get { return _PriorAuthorizationNumberAssignedFieldPrefix; }
            set { _PriorAuthorizationNumberAssignedFieldPrefix = value; }
        }
    }
}
