using System;
using GARLADOR.ClaimProcess.Classes;



namespace GARLADOR.ClaimProcess
{
    /// <summary>
    /// Additional information to be provided at the time  of billing .The following can be provided
    /// 1.Additional type of ID
    /// 2.Request Priod
    /// 3.Request Status.
    /// </summary>
    public class AdditionalDocInfo
    {
        #region Datamembers
        /// <summary>
        /// Field values for the additional-documentation segment. Each one is paired below with a
        /// two-character prefix that tags it in the built text.
        /// </summary>
        private string _SEGMENTIDENTIFICATIONValue;
        private string _ADDITIONALDOCUMENTATIONTYPEIDValue;
        private string _REQUESTPERIODBEGINDATEValue;
        private string _REQUESTPERIODRECERTREVISEDDATEValue;
        private string _REQUESTSTATUSValue;
        private string _LENGTHOFNEEDQUALIFIERValue;
        private string _LENGTHOFNEEDValue;
        private string _PRESCRIBERSUPPLIERDATESIGNEDValue;
        private string _SUPPORTINGDOCUMENTATIONValue;
        private string _QUESTIONNUMBERLETTERCOUNTValue;
        private string _QUESTIONNUMBERLETTERValue;
        private string _QUESTIONPERCENTRESPONSEValue;
        private string _QUESTIONDATERESPONSEValue;
        private string _QUESTIONDOLLARAMOUNTRESPONSEValue;
        private string _QUESTIONNUMERICRESPONSEValue;
        private string _QUESTIONALPHANUMERICRESPONSEValue;
        /// <summary>
        /// The two-character prefixes that label each field. The constructor assigns them.
        /// </summary>
        private string _SEGMENTIDENTIFICATION_FieldPrefixValue;
        private string _ADDITIONALDOCUMENTATIONTYPEID_FieldPrefixValue;
        private string _REQUESTPERIODBEGINDATE_FieldPrefixValue;
        private string _REQUESTPERIODRECERTREVISEDDATE_FieldPrefixValue;
        private string _REQUESTSTATUS_FieldPrefixValue;
        private string _LENGTHOFNEEDQUALIFIER_FieldPrefixValue;
        private string _LENGTHOFNEED_FieldPrefixValue;
        private string _PRESCRIBERSUPPLIERDATESIGNED_FieldPrefixValue;
        private string _SUPPORTINGDOCUMENTATION_FieldPrefixValue;
        private string _QUESTIONNUMBERLETTERCOUNT_FieldPrefixValue;
        private string _QUESTIONNUMBERLETTER_FieldPrefixValue;
        private string _QUESTIONPERCENTRESPONSE_FieldPrefixValue;
        private string _QUESTIONDATERESPONSE_FieldPrefixValue;
        private string _QUESTIONDOLLARAMOUNTRESPONSE_FieldPrefixValue;
        private string _QUESTIONNUMERICRESPONSE_FieldPrefixValue;
        private string _QUESTIONALPHANUMERICRESPONSE_FieldPrefixValue;
        /// <summary>
        /// Separators between fields, groups and segments. They stay null when the parameterless
        /// constructor is used.
        /// </summary>
        private string _FieldSeperatorValue;
        private string _SegmentSeperatorValue;
        private string _GroupSeperatorValue;
        private General _GeneralValue;
        private string _ClassNameValue;
        private string _InValidResponseForValue;
        #endregion

        #region Constructor

        /// <summary>
        /// Initialises a new instance of the <see cref="AdditionalDocInfo"/> class.
        /// </summary>
        /// <param name="FieldSep">The field sep.</param>
        /// <param name="GroupSep">The group sep.</param>
        /// <param name="SegmentSep">The segment sep.</param>
        public AdditionalDocInfo(string FieldSep, string GroupSep, string SegmentSep) : this()
        {

            _FieldSeperator = FieldSep;
            // The parameter order is field, group, segment. Note that the segment separator is
            // assigned before the group separator, so callers must pass the arguments in that
            // parameter order.
            _SegmentSeperator = SegmentSep;
            _GroupSeperator = GroupSep;

        }
        /// <summary>
        /// Initialises a new instance of the <see cref="AdditionalDocInfo"/> class.
        /// </summary>
        public AdditionalDocInfo()
        {
            // "AM" tags the segment identification field. Each later prefix tags the field its
            // property name matches.
            _SEGMENTIDENTIFICATION_FieldPrefix = "AM";
            _ADDITIONALDOCUMENTATIONTYPEID_FieldPrefix = "2Q";
            _REQUESTPERIODBEGINDATE_FieldPrefix = "2V";
            _REQUESTPERIODRECERTREVISEDDATE_FieldPrefix = "2W";
            _REQUESTSTATUS_FieldPrefix = "2U";
            _LENGTHOFNEEDQUALIFIER_FieldPrefix = "2S";
            _LENGTHOFNEED_FieldPrefix = "2R";
            _PRESCRIBERSUPPLIERDATESIGNED_FieldPrefix = "2T";
            _SUPPORTINGDOCUMENTATION_FieldPrefix = "2X";
            _QUESTIONNUMBERLETTERCOUNT_FieldPrefix = "2Z";
            _QUESTIONNUMBERLETTER_FieldPrefix = "4B";
            _QUESTIONPERCENTRESPONSE_FieldPrefix = "4D";
            _QUESTIONDATERESPONSE_FieldPrefix = "4G";
            _QUESTIONDOLLARAMOUNTRESPONSE_FieldPrefix = "4H";
            _QUESTIONNUMERICRESPONSE_FieldPrefix = "4J";
            _QUESTIONALPHANUMERICRESPONSE_FieldPrefix = "4K";
            // The segment identification value defaults to "14" and can be overwritten after
            // construction.
            SEGMENTIDENTIFICATION = "14";
            // GetSegment depends on this helper. Without it, GetSegment would throw
            // NullReferenceException.
            _General = new General();
            // Stored upper-cased, giving "ADDITIONALDOCINFO".
            _ClassName = "AdditionalDocInfo".ToUpper();
        }
        #endregion


        #region "Properties"
        /// <summary>
        /// Gets or sets the SEGMENTIDENTIFICATION .
        /// </summary>
        /// <value>The SEGMENTIDENTIFICATION.</value>
        public string SEGMENTIDENTIFICATION
        {
            get { return _SEGMENTIDENTIFICATIONValue; }
            set { _SEGMENTIDENTIFICATIONValue = value; }
        }
        /// <summary>
        /// Gets or sets the ADDITIONALDOCUMENTATIONTYPEID.
        /// </summary>
        /// <value>The ADDITIONALDOCUMENTATIONTYPEID.</value>
        public string ADDITIONALDOCUMENTATIONTYPEID
        {
            get { return _ADDITIONALDOCUMENTATIONTYPEIDValue; }
            set { _ADDITIONALDOCUMENTATIONTYPEIDValue = value; }
        }
        /// <summary>
        /// Gets or sets the REQUESTPERIODBEGINDATE.
        /// </summary>
        /// <value>The REQUESTPERIODBEGINDATE.</value>
        public string REQUESTPERIODBEGINDATE
        {
            get { return _REQUESTPERIODBEGINDATEValue; }
            set { _REQUESTPERIODBEGINDATEValue = value; }
        }
        /// <summary>
        /// Gets or sets the REQUESTPERIODRECERTREVISEDDATE.
        /// </summary>
        /// <value>The REQUESTPERIODRECERTREVISEDDATE.</value>
        public string REQUESTPERIODRECERTREVISEDDATE
        {
            get { return _REQUESTPERIODRECERTREVISEDDATEValue; }
            set { _REQUESTPERIODRECERTREVISEDDATEValue = value; }
        }
        /// <summary>
        /// Gets or sets the REQUESTSTATUS.
        /// </summary>
        /// <value>The REQUESTSTATUS.</value>
        public string REQUESTSTATUS
        {
            get { return _REQUESTSTATUSValue; }
            set { _REQUESTSTATUSValue = value; }
        }
        /// <summary>
        /// Gets or sets the LENGTHOFNEEDQUALIFIER.
        /// </summary>
        /// <value>The LENGTHOFNEEDQUALIFIER.</value>
        public string LENGTHOFNEEDQUALIFIER
        {
            get { return _LENGTHOFNEEDQUALIFIERValue; }
            set { _LENGTHOFNEEDQUALIFIERValue = value; }
        }
        /// <summary>
        /// Gets or sets the LENGTHOFNEED.
        /// </summary>
        /// <value>The LENGTHOFNEED.</value>
        public string LENGTHOFNEED
        {
            get { return _LENGTHOFNEEDValue; }
            set { _LENGTHOFNEEDValue = value; }
        }
        /// <summary>
        /// Gets or sets the PRESCRIBERSUPPLIERDATESIGNED.
        /// </summary>
        /// <value>The PRESCRIBERSUPPLIERDATESIGNED.</value>
        public string PRESCRIBERSUPPLIERDATESIGNED
        {
            get { return _PRESCRIBERSUPPLIERDATESIGNEDValue; }
            set { _PRESCRIBERSUPPLIERDATESIGNEDValue = value; }
        }
        /// <summary>
        /// Gets or sets the SUPPORTINGDOCUMENTATION.
        /// </summary>
        /// <value>The SUPPORTINGDOCUMENTATION.</value>
        public string SUPPORTINGDOCUMENTATION
        {
            get { return _SUPPORTINGDOCUMENTATIONValue; }
            set { _SUPPORTINGDOCUMENTATIONValue = value; }
        }
        /// <summary>
        /// Gets or sets the QUESTIONNUMBERLETTERCOUNT.
        /// </summary>
        /// <value>The QUESTIONNUMBERLETTERCOUNT.</value>
        public string QUESTIONNUMBERLETTERCOUNT
        {
            get { return _QUESTIONNUMBERLETTERCOUNTValue; }
            set { _QUESTIONNUMBERLETTERCOUNTValue = value; }
        }
        /// <summary>
        /// Gets or sets the QUESTIONNUMBERLETTER.
        /// </summary>
        /// <value>The QUESTIONNUMBERLETTER.</value>
        public string QUESTIONNUMBERLETTER
        {
            get { return _QUESTIONNUMBERLETTERValue; }
            set { _QUESTIONNUMBERLETTERValue = value; }
        }
        /// <summary>
        /// Gets or sets the QUESTIONPERCENTRESPONSE.
        /// </summary>
        /// <value>The QUESTIONPERCENTRESPONSE.</value>
        public string QUESTIONPERCENTRESPONSE
        {
            get { return _QUESTIONPERCENTRESPONSEValue; }
            set { _QUESTIONPERCENTRESPONSEValue = value; }
        }
        /// <summary>
        /// Gets or sets the QUESTIONDATERESPONSE.
        /// </summary>
        /// <value>The QUESTIONDATERESPONSE.</value>
        public string QUESTIONDATERESPONSE
        {
            get { return _QUESTIONDATERESPONSEValue; }
            set { _QUESTIONDATERESPONSEValue = value; }
        }
        /// <summary>
        /// Gets or sets the QUESTIONDOLLARAMOUNTRESPONSE.
        /// </summary>
        /// <value>The QUESTIONDOLLARAMOUNTRESPONSE.</value>
        public string QUESTIONDOLLARAMOUNTRESPONSE
        {
            get { return _QUESTIONDOLLARAMOUNTRESPONSEValue; }
            set { _QUESTIONDOLLARAMOUNTRESPONSEValue = value; }
        }
        /// <summary>
        /// Gets or sets the QUESTIONNUMERICRESPONSE.
        /// </summary>
        /// <value>The QUESTIONNUMERICRESPONSE.</value>
        public string QUESTIONNUMERICRESPONSE
        {
            get { return _QUESTIONNUMERICRESPONSEValue; }
            set { _QUESTIONNUMERICRESPONSEValue = value; }
        }
        /// <summary>
        /// Gets or sets the QUESTIONALPHANUMERICRESPONSE.
        /// </summary>
        /// <value>The QUESTIONALPHANUMERICRESPONSE.</value>
        public string QUESTIONALPHANUMERICRESPONSE
        {
            get { return _QUESTIONALPHANUMERICRESPONSEValue; }
            set { _QUESTIONALPHANUMERICRESPONSEValue = value; }
        }
        /// <summary>
        /// Gets or sets the _ SEGMENTIDENTIFICATION field prefix.
        /// </summary>
        public string _SEGMENTIDENTIFICATION_FieldPrefix
        {
            // Holds the prefix written before the segment identification value, not the value
            // itself.
            get { return _SEGMENTIDENTIFICATION_FieldPrefixValue; }
            set { _SEGMENTIDENTIFICATION_FieldPrefixValue = value; }
        }
        /// <summary>
        /// Gets or sets the _ ADDITIONALDOCUMENTATIONTYPEID field prefix.
        /// </summary>
        public string _ADDITIONALDOCUMENTATIONTYPEID_FieldPrefix
        {
            get { return _ADDITIONALDOCUMENTATIONTYPEID_FieldPrefixValue; }
            set { _ADDITIONALDOCUMENTATIONTYPEID_FieldPrefixValue = value; }
        }
        /// <summary>
        /// Gets or sets the _ REQUESTPERIODBEGINDATE field prefix.
        /// </summary>
        public string _REQUESTPERIODBEGINDATE_FieldPrefix
        {
            get { return _REQUESTPERIODBEGINDATE_FieldPrefixValue; }
            set { _REQUESTPERIODBEGINDATE_FieldPrefixValue = value; }
        }
        /// <summary>
        /// Gets or sets the _ REQUESTPERIODRECERTREVISEDDATE field prefix.
        /// </summary>
        public string _REQUESTPERIODRECERTREVISEDDATE_FieldPrefix
        {
            get { return _REQUESTPERIODRECERTREVISEDDATE_FieldPrefixValue; }
            set { _REQUESTPERIODRECERTREVISEDDATE_FieldPrefixValue = value; }
        }
        /// <summary>
        /// Gets or sets the _ REQUESTSTATUS field prefix.
        /// </summary>
        public string _REQUESTSTATUS_FieldPrefix
        {
            get { return _REQUESTSTATUS_FieldPrefixValue; }
            set { _REQUESTSTATUS_FieldPrefixValue = value; }
        }
        /// <summary>
        /// Gets or sets the _ LENGTHOFNEEDQUALIFIER field prefix.
        /// </summary>
        public string _LENGTHOFNEEDQUALIFIER_FieldPrefix
        {
            get { return _LENGTHOFNEEDQUALIFIER_FieldPrefixValue; }
            set { _LENGTHOFNEEDQUALIFIER_FieldPrefixValue = value; }
        }
        /// <summary>
        /// Gets or sets the _ LENGTHOFNEED field prefix.
        /// </summary>
        public string _LENGTHOFNEED_FieldPrefix
        {
            get { return _LENGTHOFNEED_FieldPrefixValue; }
            set { _LENGTHOFNEED_FieldPrefixValue = value; }
        }
        /// <summary>
        /// Gets or sets the _ PRESCRIBERSUPPLIERDATESIGNED field prefix.
        /// </summary>
        public string _PRESCRIBERSUPPLIERDATESIGNED_FieldPrefix
        {
            get { return _PRESCRIBERSUPPLIERDATESIGNED_FieldPrefixValue; }
            set { _PRESCRIBERSUPPLIERDATESIGNED_FieldPrefixValue = value; }
        }
        /// <summary>
        /// Gets or sets the _ SUPPORTINGDOCUMENTATION field prefix.
        /// </summary>
        public string _SUPPORTINGDOCUMENTATION_FieldPrefix
        {
            get { return _SUPPORTINGDOCUMENTATION_FieldPrefixValue; }
            set { _SUPPORTINGDOCUMENTATION_FieldPrefixValue = value; }
        }
        /// <summary>
        /// Gets or sets the _ QUESTIONNUMBERLETTERCOUNT field prefix.
        /// </summary>
        public string _QUESTIONNUMBERLETTERCOUNT_FieldPrefix
        {
            get { return _QUESTIONNUMBERLETTERCOUNT_FieldPrefixValue; }
            set { _QUESTIONNUMBERLETTERCOUNT_FieldPrefixValue = value; }
        }
        /// <summary>
        /// Gets or sets the _ QUESTIONNUMBERLETTER field prefix.
        /// </summary>
        public string _QUESTIONNUMBERLETTER_FieldPrefix
        {
            get { return _QUESTIONNUMBERLETTER_FieldPrefixValue; }
            set { _QUESTIONNUMBERLETTER_FieldPrefixValue = value; }
        }
        /// <summary>
        /// Gets or sets the _ QUESTIONPERCENTRESPONSE field prefix.
        /// </summary>
        public string _QUESTIONPERCENTRESPONSE_FieldPrefix
        {
            get { return _QUESTIONPERCENTRESPONSE_FieldPrefixValue; }
            set { _QUESTIONPERCENTRESPONSE_FieldPrefixValue = value; }
        }
        /// <summary>
        /// Gets or sets the _ QUESTIONDATERESPONSE field prefix.
        /// </summary>
        public string _QUESTIONDATERESPONSE_FieldPrefix
        {
            get { return _QUESTIONDATERESPONSE_FieldPrefixValue; }
            set { _QUESTIONDATERESPONSE_FieldPrefixValue = value; }
        }
        /// <summary>
        /// Gets or sets the _ QUESTIONDOLLARAMOUNTRESPONSE field prefix.
        /// </summary>
        public string _QUESTIONDOLLARAMOUNTRESPONSE_FieldPrefix
        {
            get { return _QUESTIONDOLLARAMOUNTRESPONSE_FieldPrefixValue; }
            set { _QUESTIONDOLLARAMOUNTRESPONSE_FieldPrefixValue = value; }
        }
        /// <summary>
        /// Gets or sets the _ QUESTIONNUMERICRESPONSE field prefix.
        /// </summary>
        public string _QUESTIONNUMERICRESPONSE_FieldPrefix
        {
            get { return _QUESTIONNUMERICRESPONSE_FieldPrefixValue; }
            set { _QUESTIONNUMERICRESPONSE_FieldPrefixValue = value; }
        }
        /// <summary>
        /// Gets or sets the _ QUESTIONALPHANUMERICRESPONSE field prefix.
        /// </summary>
        public string _QUESTIONALPHANUMERICRESPONSE_FieldPrefix
        {
            get { return _QUESTIONALPHANUMERICRESPONSE_FieldPrefixValue; }
            set { _QUESTIONALPHANUMERICRESPONSE_FieldPrefixValue = value; }
        }
        /// <summary>
        /// Gets or sets the _ field seperator.
        /// </summary>
        public string _FieldSeperator
        {
            // Null unless it is set through the three-argument constructor or this setter.
            get { return _FieldSeperatorValue; }
            set { _FieldSeperatorValue = value; }
        }
        /// <summary>
        /// Gets or sets the _ segment seperator.
        /// </summary>
        public string _SegmentSeperator
        {
            get { return _SegmentSeperatorValue; }
            set { _SegmentSeperatorValue = value; }
        }
        /// <summary>
        /// Gets or sets the _ group seperator.
        /// </summary>
        public string _GroupSeperator
        {
            get { return _GroupSeperatorValue; }
            set { _GroupSeperatorValue = value; }
        }
        #endregion


        #region "General class"
        /// <summary>
        /// The helper is private and is created once per instance in the constructor.
        /// </summary>
        private General _General
        {
            get { return _GeneralValue; }
            set { _GeneralValue = value; }
        }
        #endregion
        /// <summary>
        /// Gets or sets the name of the _ class.
        /// </summary>
        public string _ClassName
        {
            get { return _ClassNameValue; }
            set { _ClassNameValue = value; }
        }
        /// <summary>
        /// Gets or sets the invalid response for.
        /// </summary>
        public string _InValidResponseFor
        {
            // Not assigned anywhere in this class, so it stays null unless a caller sets it.
            get { return _InValidResponseForValue; }
            set { _InValidResponseForValue = value; }
        }

        #region "Function"
        /// <summary>
        /// Gets the segment.
        /// </summary>
        /// <param name="MyType">Type of my.</param>
        public string GetSegment(System.Type MyType)
        {
            return _General.GetSegmentForAdditionalDocument(MyType, this);
        }
        #endregion
    }

}
