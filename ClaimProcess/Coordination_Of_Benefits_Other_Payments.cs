using System;
using System.Collections.Generic;

namespace GARLADOR.ClaimProcess
{
    /// <summary>
    /// Holds the coordination-of-benefits segment. Each count field (4C, HB, 5E, NR, MU) sits
    /// beside the fields it counts, but each is an independent string that the class never keeps
    /// consistent.
    /// </summary>
    public class Coordination_Of_Benefits_Other_Payments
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
        public Coordination_Of_Benefits_Other_Payments()
        {
            // Same identification code as Coordination_Of_Benefits_Other_Payments_Main, so the two
            // classes cannot be told apart by SEGMENTIDENTIFICATION alone.
            SEGMENTIDENTIFICATION = "05";
            // Each instance gets its own helper. GetSegment depends on it being set here.
            _General = new General();
            _SEGMENTIDENTIFICATION_FieldPrefix = "AM";
            // Prefixes are assigned in segment order: the count, then payer details, then the
            // paid, reject, patient-responsibility and benefit-stage groups.
            _COORDINATIONOFBENEFITSOTHERPAYMENTSCOUNT_FieldPrefix = "4C";
            _OTHERPAYERCOVERAGETYPE_FieldPrefix = "5C";
            _OTHERPAYERIDQUALIFIER_FieldPrefix = "6C";
            _OTHERPAYERID_FieldPrefix = "7C";
            _OTHERPAYERDATE_FieldPrefix = "E8";
            _INTERNALCONTROLNUMBER_FieldPrefix = "A7";
            // HB, HC and DV form one group. Each holds a single string, so only one paid amount
            // and qualifier can be carried per instance.
            _OTHERPAYERAMOUNTPAIDCOUNT_FieldPrefix = "HB";
            _OTHERPAYERAMOUNTPAIDQUALIFIER_FieldPrefix = "HC";
            _OTHERPAYERAMOUNTPAID_FieldPrefix = "DV";
            // 5E and 6E are the reject count and code. Only one reject code string is held,
            // whatever count is set.
            _OTHERPAYERREJECTCOUNT_FieldPrefix = "5E";
            _OTHERPAYERREJECTCODE_FieldPrefix = "6E";
            // NR counts the NP and NQ pairs. For one qualifier and amount, NR would be "1", but
            // nothing here derives or checks it.
            _OTHERPAYERPATIENTRESPONSIBILITYAMOUNTCOUNT_FieldPrefix = "NR";
            _OTHERPAYERPATIENTRESPONSIBILITYAMOUNTQUALIFIER_FieldPrefix = "NP";
            _OTHERPAYERPATIENTRESPONSIBILITYAMOUNT_FieldPrefix = "NQ";
            // MU counts the MV and MW pairs in the same way. The caller must keep the count in
            // line with the values set.
            _BENEFITSTAGECOUNT_FieldPrefix = "MU";
            _BENEFITSTAGEQUALIFIER_FieldPrefix = "MV";
            _BENEFITSTAGEAMOUNT_FieldPrefix = "MW";
        }

        /// <summary>
        /// Create instance of <Message></c> by defining tokens
        /// </summary>
        /// <param name="FieldSep">Field seperator can not be empty</param>
        /// <param name="GroupSep">Group seperator can be empty for defaults</param>
        /// <param name="SegmentSep">Segment seperator can not be empty</param>
        public Coordination_Of_Benefits_Other_Payments(string FieldSep, string GroupSep, string SegmentSep) : this()
        {
            // Runs after this(), so all nineteen prefixes are already set before the separators
            // are stored. Null or empty separators are not rejected.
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
        /// Passes this instance to General to build the segment text. Null values and prefixes
        /// reach the helper unchanged.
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
        /// The count is stored as text and is not tied to the number of payer entries actually
        /// filled in.
        /// </summary>
        public string COORDINATIONOFBENEFITSOTHERPAYMENTSCOUNT
        {
            get { return _CoordinationOfBenefitsOtherPaymentsCount; }
            set { _CoordinationOfBenefitsOtherPaymentsCount = value; }
        }

        /// <summary>
        /// 5C (30911)
        ///     OTHER PAYER COVERAGE TYPE
        ///     COM 5C 2 8411, r, 1/1000000, an
        /// </summary>
        private string _OtherPayerCoverageType;
        public string OTHERPAYERCOVERAGETYPE
        {
            get { return _OtherPayerCoverageType; }
            set { _OtherPayerCoverageType = value; }
        }

        /// <summary>
        /// 6C (30912)
        ///     OTHER PAYER ID QUALIFIER
        /// 	COM 6C 2 8713, r, 1/1000000, an
        ///         Other Payer ID Qualifiers
        ///         Qualifier Description
        ///         PI   Payor Identification
        /// </summary>
        private string _OtherPayerIdQualifier;
        public string OTHERPAYERIDQUALIFIER
        {
            get { return _OtherPayerIdQualifier; }
            set { _OtherPayerIdQualifier = value; }
        }

        /// <summary>
        /// 7C (30913)
        ///     OTHER PAYER ID
        /// 	COM 7C 25 8712, r, 1/1000000, an
        /// </summary>
        private string _OtherPayerId;
        public string OTHERPAYERID
        {
            get { return _OtherPayerId; }
            set { _OtherPayerId = value; }
        }

        /// <summary>
        /// E8 (F5843)
        ///     OTHER PAYER DATE
        /// 	COM E8 8 8988, r, 1/1000000, DT 
        ///         "YYYYMMDD"
        /// </summary>
        private string _OtherPayerDate;
        /// <summary>
        /// The value is stored without any check that it is an eight-digit YYYYMMDD date.
        /// </summary>
        public string OTHERPAYERDATE
        {
            get { return _OtherPayerDate; }
            set { _OtherPayerDate = value; }
        }

        /// <summary>
        /// A7 (F6108)
        ///     INTERNAL CONTROL NUMBER
        /// 	COM A7 18 8696, r, 1/1000000, an
        ///         "nnnnnn.nnn"
        /// </summary>
        private string _InternalControlNumber;
        public string INTERNALCONTROLNUMBER
        {
            get { return _InternalControlNumber; }
            set { _InternalControlNumber = value; }
        }

        /// <summary>
        /// HB (F5847)
        ///     OTHER PAYER AMOUNT PAID COUNT
        /// 	COM (NHIN) HB 1 7434, o, 1, N0 
        ///         "(ONLY ONE ALLOWABLE OCCURRENCE OF HB PER CLAIM REQUEST)"
        /// </summary>
        private string _OtherPayerAmountPaidCount;
        public string OTHERPAYERAMOUNTPAIDCOUNT
        {
            get { return _OtherPayerAmountPaidCount; }
            set { _OtherPayerAmountPaidCount = value; }
        }

        /// <summary>
        /// HC (F5848)
        ///     OTHER PAYER AMOUNT PAID QUALIFIER
        /// 	COM (NHIN) HC 3 1525, o, 1, N0 
        ///         "27"
        /// </summary>
        private string _OtherPayerAmountPaidQualifier;
        public string OTHERPAYERAMOUNTPAIDQUALIFIER
        {
            get { return _OtherPayerAmountPaidQualifier; }
            set { _OtherPayerAmountPaidQualifier = value; }
        }

        /// <summary>
        /// DV (F5846)
        ///     OTHER PAYER AMOUNT PAID
        /// 	COM (NHIN) DV 10 5602, o, 1, R 
        ///         "(Provide only if HB VALUE >0)"
        /// </summary>
        private string _OtherPayerAmountPaid;
        /// <summary>
        /// Holds one amount as text. The rule that it is provided only when HB is above zero is not
        /// enforced here.
        /// </summary>
        public string OTHERPAYERAMOUNTPAID
        {
            get { return _OtherPayerAmountPaid; }
            set { _OtherPayerAmountPaid = value; }
        }

        /// <summary>
        /// 5E (30918)
        ///     OTHER PAYER REJECT COUNT
        /// 	COM 5E 1 7078, r, 3, N0
        /// </summary>
        private string _OtherPayerRejectCount;
        public string OTHERPAYERREJECTCOUNT
        {
            get { return _OtherPayerRejectCount; }
            set { _OtherPayerRejectCount = value; }
        }

        /// <summary>
        /// 6E (30917)
        ///     OTHER PAYER REJECT CODE
        /// 	COM 6E 3 F6386, o, 1, an
        /// </summary>
        private string _OtherPayerRejectCode;
        public string OTHERPAYERREJECTCODE
        {
            get { return _OtherPayerRejectCode; }
            set { _OtherPayerRejectCode = value; }
        }

        /// <summary>
        /// NR (33707)
        ///     OTHER PAYER PATIENT RESPONSIBILITY AMOUNT COUNT
        /// 	COM NR NB 7527, r, N0 
        ///         "Total number of occurrences of NP and NQ in segment."
        /// </summary>
        private string _OtherPayerPatientResponsibilityAmountCount;
        /// <summary>
        /// Must equal the number of NP and NQ occurrences. This class holds one of each, so
        /// consistency is left to the caller.
        /// </summary>
        public string OTHERPAYERPATIENTRESPONSIBILITYAMOUNTCOUNT
        {
            get { return _OtherPayerPatientResponsibilityAmountCount; }
            set { _OtherPayerPatientResponsibilityAmountCount = value; }
        }

        /// <summary>
        /// NP (33706)
        ///     OTHER PAYER PATIENT RESPONSIBILITY AMOUNT QUALIFIER
        /// 	COM NP n 1525, o, <Number>, N0 
        ///         "SEE BELOW"
        /// </summary>
        private string _OtherPayerPatientResponsibilityAmountQualifier;
        public string OTHERPAYERPATIENTRESPONSIBILITYAMOUNTQUALIFIER
        {
            get { return _OtherPayerPatientResponsibilityAmountQualifier; }
            set { _OtherPayerPatientResponsibilityAmountQualifier = value; }
        }

        /// <summary>
        /// NQ (33705)
        ///     OTHER PAYER PATIENT RESPONSIBILITY AMOUNT
        /// 	COM NQ N1 5639, o, <Count(NR)>, R 
        ///         "SEE BELOW"
        /// </summary>
        private string _OtherPayerPatientResponsibilityAmount;
        public string OTHERPAYERPATIENTRESPONSIBILITYAMOUNT
        {
            get { return _OtherPayerPatientResponsibilityAmount; }
            set { _OtherPayerPatientResponsibilityAmount = value; }
        }

        /// <summary>
        /// MU (F6237)
        ///     BENEFITS STAGE COUNT
        /// 	COM MU NB 5349, o, N0 
        ///         "Total number of occurrences of MV and MW in segment"
        /// </summary>
        private string _BenefitsStageCount;
        /// <summary>
        /// Must equal the number of MV and MW occurrences. It is not computed from those fields.
        /// </summary>
        public string BENEFITSTAGECOUNT
        {
            get { return _BenefitsStageCount; }
            set { _BenefitsStageCount = value; }
        }

        /// <summary>
        /// MV (F6238)
        ///     BENEFITS STAGE QUALIFIER
        /// 	COM MV n 5348, o, <Count(MU)>, N0 
        ///         "Code indicating stage of benefits processing. Value "17" used when claims adjudicated by actors processing to coordinate benefits upon receipt of an other payer claim."
        /// </summary>
        private string _BenefitsStageQualifier;
        public string BENEFITSTAGEQUALIFIER
        {
            get { return _BenefitsStageQualifier; }
            set { _BenefitsStageQualifier = value; }
        }

        /// <summary>
        /// MW (F6239)
        ///     BENEFITS STAGE AMOUNT
        /// 	COM MW N1 5350, o, <Count(MU)>, R 
        ///         "Amount of benefits accruing on behalf of the patient as a result of this claim/service being processed through a particular stage of benefits processing as identified by MV."
        /// </summary>
        private string _BenefitsStageAmount;
        public string BENEFITSTAGEAMOUNT
        {
            get { return _BenefitsStageAmount; }
            set { _BenefitsStageAmount = value; }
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
        private string _OtherPayerCoverageTypeFieldPrefix;
        public string _OTHERPAYERCOVERAGETYPE_FieldPrefix
        {
            get { return _OtherPayerCoverageTypeFieldPrefix; }
            set { _OtherPayerCoverageTypeFieldPrefix = value; }
        }
        private string _OtherPayerIdQualifierFieldPrefix;
        public string _OTHERPAYERIDQUALIFIER_FieldPrefix
        {
            get { return _OtherPayerIdQualifierFieldPrefix; }
            set { _OtherPayerIdQualifierFieldPrefix = value; }
        }
        private string _OtherPayerIdFieldPrefix;
        public string _OTHERPAYERID_FieldPrefix
        {
            get { return _OtherPayerIdFieldPrefix; }
            set { _OtherPayerIdFieldPrefix = value; }
        }
        private string _OtherPayerDateFieldPrefix;
        public string _OTHERPAYERDATE_FieldPrefix
        {
            get { return _OtherPayerDateFieldPrefix; }
            set { _OtherPayerDateFieldPrefix = value; }
        }
        private string _InternalControlNumberFieldPrefix;
        public string _INTERNALCONTROLNUMBER_FieldPrefix
        {
            get { return _InternalControlNumberFieldPrefix; }
            set { _InternalControlNumberFieldPrefix = value; }
        }
        private string _OtherPayerAmountPaidCountFieldPrefix;
        public string _OTHERPAYERAMOUNTPAIDCOUNT_FieldPrefix
        {
            get { return _OtherPayerAmountPaidCountFieldPrefix; }
            set { _OtherPayerAmountPaidCountFieldPrefix = value; }
        }
        private string _OtherPayerAmountPaidQualifierFieldPrefix;
        public string _OTHERPAYERAMOUNTPAIDQUALIFIER_FieldPrefix
        {
            get { return _OtherPayerAmountPaidQualifierFieldPrefix; }
            set { _OtherPayerAmountPaidQualifierFieldPrefix = value; }
        }
        private string _OtherPayerAmountPaidFieldPrefix;
        public string _OTHERPAYERAMOUNTPAID_FieldPrefix
        {
            get { return _OtherPayerAmountPaidFieldPrefix; }
            set { _OtherPayerAmountPaidFieldPrefix = value; }
        }
        private string _OtherPayerRejectCountFieldPrefix;
        public string _OTHERPAYERREJECTCOUNT_FieldPrefix
        {
            get { return _OtherPayerRejectCountFieldPrefix; }
            set { _OtherPayerRejectCountFieldPrefix = value; }
        }
        private string _OtherPayerRejectCodeFieldPrefix;
        public string _OTHERPAYERREJECTCODE_FieldPrefix
        {
            get { return _OtherPayerRejectCodeFieldPrefix; }
            set { _OtherPayerRejectCodeFieldPrefix = value; }
        }
        private string _OtherPayerPatientResponsibilityAmountCountFieldPrefix;
        public string _OTHERPAYERPATIENTRESPONSIBILITYAMOUNTCOUNT_FieldPrefix
        {
            get { return _OtherPayerPatientResponsibilityAmountCountFieldPrefix; }
            set { _OtherPayerPatientResponsibilityAmountCountFieldPrefix = value; }
        }
        private string _OtherPayerPatientResponsibilityAmountQualifierFieldPrefix;
        public string _OTHERPAYERPATIENTRESPONSIBILITYAMOUNTQUALIFIER_FieldPrefix
        {
            get { return _OtherPayerPatientResponsibilityAmountQualifierFieldPrefix; }
            set { _OtherPayerPatientResponsibilityAmountQualifierFieldPrefix = value; }
        }
        private string _OtherPayerPatientResponsibilityAmountFieldPrefix;
        public string _OTHERPAYERPATIENTRESPONSIBILITYAMOUNT_FieldPrefix
        {
            get { return _OtherPayerPatientResponsibilityAmountFieldPrefix; }
            set { _OtherPayerPatientResponsibilityAmountFieldPrefix = value; }
        }
        private string _BenefitsStageCountFieldPrefix;
        public string _BENEFITSTAGECOUNT_FieldPrefix
        {
            get { return _BenefitsStageCountFieldPrefix; }
            set { _BenefitsStageCountFieldPrefix = value; }
        }
        private string _BenefitsStageQualifierFieldPrefix;
        public string _BENEFITSTAGEQUALIFIER_FieldPrefix
        {
            get { return _BenefitsStageQualifierFieldPrefix; }
            set { _BenefitsStageQualifierFieldPrefix = value; }
        }
        private string _BenefitsStageAmountFieldPrefix;
        public string _BENEFITSTAGEAMOUNT_FieldPrefix
        {
            get { return _BenefitsStageAmountFieldPrefix; }
            set { _BenefitsStageAmountFieldPrefix = value; }
        }
    }
}
