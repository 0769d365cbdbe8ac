using System;
using System.Collections.Generic;

namespace GARLADOR.ClaimProcess
{
    /// <summary>
    /// Reduced form of the coordination-of-benefits segment that carries only the identification
    /// code and the 4C count, with the same "05" code as the full class.
    /// </summary>
    public class Coordination_Of_Benefits_Other_Payments_Main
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
        public Coordination_Of_Benefits_Other_Payments_Main()
        {
            // Shares "05" with Coordination_Of_Benefits_Other_Payments, so callers must pick the
            // class by type, not by this code.
            SEGMENTIDENTIFICATION = "05";
            // The helper is created here. GetSegment depends on it.
            _General = new General();
            _SEGMENTIDENTIFICATION_FieldPrefix = "AM";
            // Only the AM and 4C prefixes are set, so only these two fields have prefixes for the
            // helper to use.
            _COORDINATIONOFBENEFITSOTHERPAYMENTSCOUNT_FieldPrefix = "4C";
        }

        /// <summary>
        /// Create instance of <Message></c> by defining tokens
        /// </summary>
        /// <param name="FieldSep">Field seperator can not be empty</param>
        /// <param name="GroupSep">Group seperator can be empty for defaults</param>
        /// <param name="SegmentSep">Segment seperator can not be empty</param>
        public Coordination_Of_Benefits_Other_Payments_Main(string FieldSep, string GroupSep, string SegmentSep) : this()
        {
            // Separators are stored after the default prefixes are set. Empty or null input is
            // kept as given.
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
        /// The type and this instance go to General, which builds the text from just the
        /// identification code and the count.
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
        /// 4C (30905)
        ///     COORDINATION OF BENEFITS OTHER PAYMENTS COUNT
        /// 	COM 4C 1 7079, r, 1/1000000, N0
        /// </summary>
        private string _CoordinationOfBenefitsOtherPaymentsCount;
        /// <summary>
        /// The count is text and is not checked against the number of payer entries sent elsewhere.
        /// </summary>
        public string COORDINATIONOFBENEFITSOTHERPAYMENTSCOUNT
        {
            get { return _CoordinationOfBenefitsOtherPaymentsCount; }
            set { _CoordinationOfBenefitsOtherPaymentsCount = value; }
        }
        private string _SegmentIdentificationFieldPrefix;
        public string _SEGMENTIDENTIFICATION_FieldPrefix
        {
            get { return _SegmentIdentificationFieldPrefix; }
            set { _SegmentIdentificationFieldPrefix = value; }
        }
        private string _CoordinationOfBenefitsOtherPaymentsCountFieldPrefix;
        public string _COORDINATIONOFBENEFITSOTHERPAYMENTSCOUNT_FieldPrefix
        {
            get { return _CoordinationOfBenefitsOtherPaymentsCountFieldPrefix; }
            set { _CoordinationOfBenefitsOtherPaymentsCountFieldPrefix = value; }
        }
    }
}
