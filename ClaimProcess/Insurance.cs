namespace GARLADOR.ClaimProcess
{
    /// <summary>
    /// Holds the values for one insurance section and the two-character code placed before each
    /// value. None of the setters validate anything: length, format and null are all accepted as
    /// given, so any checks fall to the caller or the shared helper.
    /// </summary>
    public class Insurance
    {
        #region Fields

        /// <summary>
        /// Each value field has a matching prefix field further down, and the property names tie
        /// them together, so renaming one side alone breaks that pairing.
        /// </summary>
        private string _MEDICALREASONREFERENCE;


        // Field specific properties
        private string _MEDICALREASONVALUE;


        // Field specific properties
        private string _PRESCRIPTIONSERVICEREFERENCENUMBER;


        // Field specific properties
        private string _FILLNUMBER;


        // Field specific properties
        private string _ASSOCIATEDPRESCRIPTIONSERVICEREFERENCENUMBER;


        // Field specific properties
        private string _PRODUCTSERVICEID;


        // Field specific properties
        private string _QUANTITYDISPENSED;


        // Field specific properties
        private string _DAYSSUPPLY;


        // Field specific properties
        private string _PRESCRIBERIDREF;


        // Field specific properties
        private string _DISPENSEASWRITTENDAWPRODUCTSELECTIONCODE;


        // Field specific properties
        private string _COMPOUNDDOSAGEFORMDESCRIPTIONCODE;


        // Field specific properties
        private string _PRIORAUTHORIZATIONTYPECODE;


        // Field specific properties
        private string _SEGMENTIDENTIFICATION;


        // Field specific properties
        private string _CARDHOLDERID;


        // Field specific properties
        private string _CARDHOLDERFIRSTNAME;


        // Field specific properties
        private string _CARDHOLDERLASTNAME;


        // Field specific properties
        private string _HOMEPLAN;


        // Field specific properties
        private string _PLANID;


        // Field specific properties
        private string _ELIGIBILITYCLARIFICATIONCODE;


        // Field specific properties
        private string _GROUPID;


        // Field specific properties
        private string _PERSONCODE;


        // Field specific properties
        private string _PATIENTRELATIONSHIPCODE;


        // Field specific properties
        private string _OTHERPAYERBINNUMBER;


        // Field specific properties
        private string _OTHERPAYERPROCESSORCONTROLNUMBER;


        // Field specific properties
        private string _OTHERPAYERCARDHOLDERID;


        // Field specific properties
        private string _OTHERPAYERGROUPID;


        // Field specific properties
        private string _MEDIGAPID;


        // Field specific properties
        private string _MEDICAIDINDICATOR;


        // Field specific properties
        private string _PROVIDERACCEPTASSIGNMENTINDICATOR;


        // Field specific properties
        private string _CMSPARTDDEFINEDQUALIFIEDFACILITY;


        // Field specific properties
        private string _MEDICAIDIDNUMBER;


        // Field specific properties
        private string _MEDICAIDAGENCYNUMBER;


        // Field specific properties
        private string m_SEGMENTIDENTIFICATION_FieldPrefix;


        // Field specific properties
        private string m_MEDICALREASONREFERENCE_FieldPrefix;


        // Field specific properties
        private string m_MEDICALREASONVALUE_FieldPrefix;


        // Field specific properties
        private string m_PRESCRIPTIONSERVICEREFERENCENUMBER_FieldPrefix;


        // Field specific properties
        private string m_FILLNUMBER_FieldPrefix;


        // Field specific properties
        private string m_ASSOCIATEDPRESCRIPTIONSERVICEREFERENCENUMBER_FieldPrefix;


        // Field specific properties
        private string m_PRODUCTSERVICEID_FieldPrefix;


        // Field specific properties
        private string m_QUANTITYDISPENSED_FieldPrefix;


        // Field specific properties
        private string m_DAYSSUPPLY_FieldPrefix;


        // Field specific properties
        private string m_PRESCRIBERIDREF_FieldPrefix;


        // Field specific properties
        private string m_DISPENSEASWRITTENDAWPRODUCTSELECTIONCODE_FieldPrefix;


        // Field specific properties
        private string m_COMPOUNDDOSAGEFORMDESCRIPTIONCODE_FieldPrefix;


        // Field specific properties
        private string m_PRIORAUTHORIZATIONTYPECODE_FieldPrefix;


        // Field specific properties
        private string m_CARDHOLDERID_FieldPrefix;


        // Field specific properties
        private string m_CARDHOLDERFIRSTNAME_FieldPrefix;


        // Field specific properties
        private string m_CARDHOLDERLASTNAME_FieldPrefix;


        // Field specific properties
        private string m_HOMEPLAN_FieldPrefix;


        // Field specific properties
        private string m_PLANID_FieldPrefix;


        // Field specific properties
        private string m_ELIGIBILITYCLARIFICATIONCODE_FieldPrefix;


        // Field specific properties
        private string m_GROUPID_FieldPrefix;


        // Field specific properties
        private string m_PERSONCODE_FieldPrefix;


        // Field specific properties
        private string m_PATIENTRELATIONSHIPCODE_FieldPrefix;


        // Field specific properties
        private string m_OTHERPAYERBINNUMBER_FieldPrefix;


        // Field specific properties
        private string m_OTHERPAYERPROCESSORCONTROLNUMBER_FieldPrefix;


        // Field specific properties
        private string m_OTHERPAYERCARDHOLDERID_FieldPrefix;


        // Field specific properties
        private string m_OTHERPAYERGROUPID_FieldPrefix;


        // Field specific properties
        private string m_MEDIGAPID_FieldPrefix;


        // Field specific properties
        private string m_MEDICAIDINDICATOR_FieldPrefix;


        // Field specific properties
        private string m_PROVIDERACCEPTASSIGNMENTINDICATOR_FieldPrefix;


        // Field specific properties
        private string m_CMSPARTDDEFINEDQUALIFIEDFACILITY_FieldPrefix;


        // Field specific properties
        private string m_MEDICAIDIDNUMBER_FieldPrefix;


        // Field specific properties
        private string m_MEDICAIDAGENCYNUMBER_FieldPrefix;


        // These will be set by whoever is using the class, to delimit the fields and allow it to produce it's string w/o needing any arguments

        //The delimiter between fields
        private string m_FieldSeperator;


        // Sub class for misc functions
        private General m_General;


        // Field specific properties
        private string m_ClassName;


        // Field specific properties
        private string m_InValidResponseFor;

        #endregion // Fields

        #region & Constructors

        public Insurance()
        {
            // An empty prefix marks a field that carries no code of its own in this section; only
            // the cardholder, plan, group, other-payer and public-assistance fields get a
            // two-character code here.
            _SEGMENTIDENTIFICATION_FieldPrefix = "";
            _MEDICALREASONREFERENCE_FieldPrefix = "";
            _MEDICALREASONVALUE_FieldPrefix = "";
            _PRESCRIPTIONSERVICEREFERENCENUMBER_FieldPrefix = "";
            _FILLNUMBER_FieldPrefix = "";
            _ASSOCIATEDPRESCRIPTIONSERVICEREFERENCENUMBER_FieldPrefix = "";
            _PRODUCTSERVICEID_FieldPrefix = "";
            _QUANTITYDISPENSED_FieldPrefix = "";
            _DAYSSUPPLY_FieldPrefix = "";
            _PRESCRIBERIDREF_FieldPrefix = "";
            _DISPENSEASWRITTENDAWPRODUCTSELECTIONCODE_FieldPrefix = "";
            _COMPOUNDDOSAGEFORMDESCRIPTIONCODE_FieldPrefix = "";
            _PRIORAUTHORIZATIONTYPECODE_FieldPrefix = "";
            // These codes come before their values in the built text, so each one has to stay
            // unique within the section; if two fields shared a code, the receiver could not tell
            // them apart.
            _CARDHOLDERID_FieldPrefix = "C2";
            _CARDHOLDERFIRSTNAME_FieldPrefix = "CC";
            _CARDHOLDERLASTNAME_FieldPrefix = "CD";
            _HOMEPLAN_FieldPrefix = "CE";
            _PLANID_FieldPrefix = "FO";
            _ELIGIBILITYCLARIFICATIONCODE_FieldPrefix = "C9";
            _GROUPID_FieldPrefix = "C1";
            _PERSONCODE_FieldPrefix = "C3";
            _PATIENTRELATIONSHIPCODE_FieldPrefix = "C6";
            _OTHERPAYERBINNUMBER_FieldPrefix = "MG";
            _OTHERPAYERPROCESSORCONTROLNUMBER_FieldPrefix = "MH";
            _OTHERPAYERCARDHOLDERID_FieldPrefix = "NU";
            _OTHERPAYERGROUPID_FieldPrefix = "MJ";
            _MEDIGAPID_FieldPrefix = "2A";
            _MEDICAIDINDICATOR_FieldPrefix = "2B";
            _PROVIDERACCEPTASSIGNMENTINDICATOR_FieldPrefix = "2D";
            _CMSPARTDDEFINEDQUALIFIEDFACILITY_FieldPrefix = "G2";
            _MEDICAIDIDNUMBER_FieldPrefix = "N5";
            _MEDICAIDAGENCYNUMBER_FieldPrefix = "N6";
            // The segment identification starts as an empty string rather than null, so the
            // section can be built even when the caller never assigns it.
            SEGMENTIDENTIFICATION = "";

            // GetSegment depends on this helper, so it is created here; an instance that skips
            // this constructor would fail on the first GetSegment call.
            _General = new General();
            // The class name is stored in upper case, so anything that matches on it should
            // compare against "INSURANCE" and not the mixed-case type name.
            _ClassName = "Insurance".ToUpper();
        }


        /// <summary>
        /// Takes the separators at construction, so GetSegment needs no further arguments. The
        /// prefixes and helper are set up first by the chained parameterless constructor, so the
        /// three separators are the only thing added here.
        /// </summary>
        public Insurance(string FieldSep, string GroupSep, string SegmentSep)
            : this()
        {
            // Note the argument order: the group separator comes before the segment separator,
            // which is not the order the assignments below use. Calls that pass them positionally
            // have to follow the parameter list.
            _FieldSeperator = FieldSep;
            _SegmentSeperator = SegmentSep;
            _GroupSeperator = GroupSep;
        }
        #endregion // & Constructors

        #region Properties

        /// <summary>
        /// The value properties are plain pass-throughs with no trimming or padding, so whatever is
        /// assigned here is exactly what the helper receives.
        /// </summary>
        public string MEDICALREASONREFERENCE
        {
            get { return this._MEDICALREASONREFERENCE; }
            set { this._MEDICALREASONREFERENCE = value; }
        }


        // Field specific properties
        public string MEDICALREASONVALUE
        {
            get { return this._MEDICALREASONVALUE; }
            set { this._MEDICALREASONVALUE = value; }
        }


        // Field specific properties
        public string PRESCRIPTIONSERVICEREFERENCENUMBER
        {
            get { return this._PRESCRIPTIONSERVICEREFERENCENUMBER; }
            set { this._PRESCRIPTIONSERVICEREFERENCENUMBER = value; }
        }


        // Field specific properties
        public string FILLNUMBER
        {
            get { return this._FILLNUMBER; }
            set { this._FILLNUMBER = value; }
        }


        // Field specific properties
        public string ASSOCIATEDPRESCRIPTIONSERVICEREFERENCENUMBER
        {
            get { return this._ASSOCIATEDPRESCRIPTIONSERVICEREFERENCENUMBER; }
            set { this._ASSOCIATEDPRESCRIPTIONSERVICEREFERENCENUMBER = value; }
        }


        // Field specific properties
        public string PRODUCTSERVICEID
        {
            get { return this._PRODUCTSERVICEID; }
            set { this._PRODUCTSERVICEID = value; }
        }


        // Field specific properties
        public string QUANTITYDISPENSED
        {
            get { return this._QUANTITYDISPENSED; }
            set { this._QUANTITYDISPENSED = value; }
        }


        // Field specific properties
        public string DAYSSUPPLY
        {
            get { return this._DAYSSUPPLY; }
            set { this._DAYSSUPPLY = value; }
        }


        // Field specific properties
        public string PRESCRIBERIDREF
        {
            get { return this._PRESCRIBERIDREF; }
            set { this._PRESCRIBERIDREF = value; }
        }


        // Field specific properties
        public string DISPENSEASWRITTENDAWPRODUCTSELECTIONCODE
        {
            get { return this._DISPENSEASWRITTENDAWPRODUCTSELECTIONCODE; }
            set { this._DISPENSEASWRITTENDAWPRODUCTSELECTIONCODE = value; }
        }


        // Field specific properties
        public string COMPOUNDDOSAGEFORMDESCRIPTIONCODE
        {
            get { return this._COMPOUNDDOSAGEFORMDESCRIPTIONCODE; }
            set { this._COMPOUNDDOSAGEFORMDESCRIPTIONCODE = value; }
        }


        // Field specific properties
        public string PRIORAUTHORIZATIONTYPECODE
        {
            get { return this._PRIORAUTHORIZATIONTYPECODE; }
            set { this._PRIORAUTHORIZATIONTYPECODE = value; }
        }


        // Field specific properties
        public string SEGMENTIDENTIFICATION
        {
            // This is the only value the constructor initializes. All the other values start as
            // null until they are assigned.
            get { return this._SEGMENTIDENTIFICATION; }
            set { this._SEGMENTIDENTIFICATION = value; }
        }


        // Field specific properties
        public string CARDHOLDERID
        {
            get { return this._CARDHOLDERID; }
            set { this._CARDHOLDERID = value; }
        }


        // Field specific properties
        public string CARDHOLDERFIRSTNAME
        {
            get { return this._CARDHOLDERFIRSTNAME; }
            set { this._CARDHOLDERFIRSTNAME = value; }
        }


        // Field specific properties
        public string CARDHOLDERLASTNAME
        {
            get { return this._CARDHOLDERLASTNAME; }
            set { this._CARDHOLDERLASTNAME = value; }
        }


        // Field specific properties
        public string HOMEPLAN
        {
            get { return this._HOMEPLAN; }
            set { this._HOMEPLAN = value; }
        }


        // Field specific properties
        public string PLANID
        {
            get { return this._PLANID; }
            set { this._PLANID = value; }
        }


        // Field specific properties
        public string ELIGIBILITYCLARIFICATIONCODE
        {
            get { return this._ELIGIBILITYCLARIFICATIONCODE; }
            set { this._ELIGIBILITYCLARIFICATIONCODE = value; }
        }


        // Field specific properties
        public string GROUPID
        {
            get { return this._GROUPID; }
            set { this._GROUPID = value; }
        }


        // Field specific properties
        public string PERSONCODE
        {
            get { return this._PERSONCODE; }
            set { this._PERSONCODE = value; }
        }


        // Field specific properties
        public string PATIENTRELATIONSHIPCODE
        {
            get { return this._PATIENTRELATIONSHIPCODE; }
            set { this._PATIENTRELATIONSHIPCODE = value; }
        }


        // Field specific properties
        public string OTHERPAYERBINNUMBER
        {
            get { return this._OTHERPAYERBINNUMBER; }
            set { this._OTHERPAYERBINNUMBER = value; }
        }


        // Field specific properties
        public string OTHERPAYERPROCESSORCONTROLNUMBER
        {
            get { return this._OTHERPAYERPROCESSORCONTROLNUMBER; }
            set { this._OTHERPAYERPROCESSORCONTROLNUMBER = value; }
        }


        // Field specific properties
        public string OTHERPAYERCARDHOLDERID
        {
            get { return this._OTHERPAYERCARDHOLDERID; }
            set { this._OTHERPAYERCARDHOLDERID = value; }
        }


        // Field specific properties
        public string OTHERPAYERGROUPID
        {
            get { return this._OTHERPAYERGROUPID; }
            set { this._OTHERPAYERGROUPID = value; }
        }


        // Field specific properties
        public string MEDIGAPID
        {
            get { return this._MEDIGAPID; }
            set { this._MEDIGAPID = value; }
        }


        // Field specific properties
        public string MEDICAIDINDICATOR
        {
            get { return this._MEDICAIDINDICATOR; }
            set { this._MEDICAIDINDICATOR = value; }
        }


        // Field specific properties
        public string PROVIDERACCEPTASSIGNMENTINDICATOR
        {
            get { return this._PROVIDERACCEPTASSIGNMENTINDICATOR; }
            set { this._PROVIDERACCEPTASSIGNMENTINDICATOR = value; }
        }


        // Field specific properties
        public string CMSPARTDDEFINEDQUALIFIEDFACILITY
        {
            get { return this._CMSPARTDDEFINEDQUALIFIEDFACILITY; }
            set { this._CMSPARTDDEFINEDQUALIFIEDFACILITY = value; }
        }


        // Field specific properties
        public string MEDICAIDIDNUMBER
        {
            get { return this._MEDICAIDIDNUMBER; }
            set { this._MEDICAIDIDNUMBER = value; }
        }


        // Field specific properties
        public string MEDICAIDAGENCYNUMBER
        {
            get { return this._MEDICAIDAGENCYNUMBER; }
            set { this._MEDICAIDAGENCYNUMBER = value; }
        }


        // Field specific properties
        public string _SEGMENTIDENTIFICATION_FieldPrefix
        {
            get { return this.m_SEGMENTIDENTIFICATION_FieldPrefix; }
            set { this.m_SEGMENTIDENTIFICATION_FieldPrefix = value; }
        }


        // Field specific properties
        public string _MEDICALREASONREFERENCE_FieldPrefix
        {
            get { return this.m_MEDICALREASONREFERENCE_FieldPrefix; }
            set { this.m_MEDICALREASONREFERENCE_FieldPrefix = value; }
        }


        // Field specific properties
        public string _MEDICALREASONVALUE_FieldPrefix
        {
            get { return this.m_MEDICALREASONVALUE_FieldPrefix; }
            set { this.m_MEDICALREASONVALUE_FieldPrefix = value; }
        }


        // Field specific properties
        public string _PRESCRIPTIONSERVICEREFERENCENUMBER_FieldPrefix
        {
            get { return this.m_PRESCRIPTIONSERVICEREFERENCENUMBER_FieldPrefix; }
            set { this.m_PRESCRIPTIONSERVICEREFERENCENUMBER_FieldPrefix = value; }
        }


        // Field specific properties
        public string _FILLNUMBER_FieldPrefix
        {
            get { return this.m_FILLNUMBER_FieldPrefix; }
            set { this.m_FILLNUMBER_FieldPrefix = value; }
        }


        // Field specific properties
        public string _ASSOCIATEDPRESCRIPTIONSERVICEREFERENCENUMBER_FieldPrefix
        {
            get { return this.m_ASSOCIATEDPRESCRIPTIONSERVICEREFERENCENUMBER_FieldPrefix; }
            set { this.m_ASSOCIATEDPRESCRIPTIONSERVICEREFERENCENUMBER_FieldPrefix = value; }
        }


        // Field specific properties
        public string _PRODUCTSERVICEID_FieldPrefix
        {
            get { return this.m_PRODUCTSERVICEID_FieldPrefix; }
            set { this.m_PRODUCTSERVICEID_FieldPrefix = value; }
        }


        // Field specific properties
        public string _QUANTITYDISPENSED_FieldPrefix
        {
            get { return this.m_QUANTITYDISPENSED_FieldPrefix; }
            set { this.m_QUANTITYDISPENSED_FieldPrefix = value; }
        }


        // Field specific properties
        public string _DAYSSUPPLY_FieldPrefix
        {
            get { return this.m_DAYSSUPPLY_FieldPrefix; }
            set { this.m_DAYSSUPPLY_FieldPrefix = value; }
        }


        // Field specific properties
        public string _PRESCRIBERIDREF_FieldPrefix
        {
            get { return this.m_PRESCRIBERIDREF_FieldPrefix; }
            set { this.m_PRESCRIBERIDREF_FieldPrefix = value; }
        }


        // Field specific properties
        public string _DISPENSEASWRITTENDAWPRODUCTSELECTIONCODE_FieldPrefix
        {
            get { return this.m_DISPENSEASWRITTENDAWPRODUCTSELECTIONCODE_FieldPrefix; }
            set { this.m_DISPENSEASWRITTENDAWPRODUCTSELECTIONCODE_FieldPrefix = value; }
        }


        // Field specific properties
        public string _COMPOUNDDOSAGEFORMDESCRIPTIONCODE_FieldPrefix
        {
            get { return this.m_COMPOUNDDOSAGEFORMDESCRIPTIONCODE_FieldPrefix; }
            set { this.m_COMPOUNDDOSAGEFORMDESCRIPTIONCODE_FieldPrefix = value; }
        }


        // Field specific properties
        public string _PRIORAUTHORIZATIONTYPECODE_FieldPrefix
        {
            get { return this.m_PRIORAUTHORIZATIONTYPECODE_FieldPrefix; }
            set { this.m_PRIORAUTHORIZATIONTYPECODE_FieldPrefix = value; }
        }


        // Field specific properties
        public string _CARDHOLDERID_FieldPrefix
        {
            // The prefix properties are public and can be changed after construction, which
            // overrides the defaults set in the constructor for this instance only.
            get { return this.m_CARDHOLDERID_FieldPrefix; }
            set { this.m_CARDHOLDERID_FieldPrefix = value; }
        }


        // Field specific properties
        public string _CARDHOLDERFIRSTNAME_FieldPrefix
        {
            get { return this.m_CARDHOLDERFIRSTNAME_FieldPrefix; }
            set { this.m_CARDHOLDERFIRSTNAME_FieldPrefix = value; }
        }


        // Field specific properties
        public string _CARDHOLDERLASTNAME_FieldPrefix
        {
            get { return this.m_CARDHOLDERLASTNAME_FieldPrefix; }
            set { this.m_CARDHOLDERLASTNAME_FieldPrefix = value; }
        }


        // Field specific properties
        public string _HOMEPLAN_FieldPrefix
        {
            get { return this.m_HOMEPLAN_FieldPrefix; }
            set { this.m_HOMEPLAN_FieldPrefix = value; }
        }


        // Field specific properties
        public string _PLANID_FieldPrefix
        {
            get { return this.m_PLANID_FieldPrefix; }
            set { this.m_PLANID_FieldPrefix = value; }
        }


        // Field specific properties
        public string _ELIGIBILITYCLARIFICATIONCODE_FieldPrefix
        {
            get { return this.m_ELIGIBILITYCLARIFICATIONCODE_FieldPrefix; }
            set { this.m_ELIGIBILITYCLARIFICATIONCODE_FieldPrefix = value; }
        }


        // Field specific properties
        public string _GROUPID_FieldPrefix
        {
            get { return this.m_GROUPID_FieldPrefix; }
            set { this.m_GROUPID_FieldPrefix = value; }
        }


        // Field specific properties
        public string _PERSONCODE_FieldPrefix
        {
            get { return this.m_PERSONCODE_FieldPrefix; }
            set { this.m_PERSONCODE_FieldPrefix = value; }
        }


        // Field specific properties
        public string _PATIENTRELATIONSHIPCODE_FieldPrefix
        {
            get { return this.m_PATIENTRELATIONSHIPCODE_FieldPrefix; }
            set { this.m_PATIENTRELATIONSHIPCODE_FieldPrefix = value; }
        }


        // Field specific properties
        public string _OTHERPAYERBINNUMBER_FieldPrefix
        {
            get { return this.m_OTHERPAYERBINNUMBER_FieldPrefix; }
            set { this.m_OTHERPAYERBINNUMBER_FieldPrefix = value; }
        }


        // Field specific properties
        public string _OTHERPAYERPROCESSORCONTROLNUMBER_FieldPrefix
        {
            get { return this.m_OTHERPAYERPROCESSORCONTROLNUMBER_FieldPrefix; }
            set { this.m_OTHERPAYERPROCESSORCONTROLNUMBER_FieldPrefix = value; }
        }


        // Field specific properties
        public string _OTHERPAYERCARDHOLDERID_FieldPrefix
        {
            get { return this.m_OTHERPAYERCARDHOLDERID_FieldPrefix; }
            set { this.m_OTHERPAYERCARDHOLDERID_FieldPrefix = value; }
        }


        // Field specific properties
        public string _OTHERPAYERGROUPID_FieldPrefix
        {
            get { return this.m_OTHERPAYERGROUPID_FieldPrefix; }
            set { this.m_OTHERPAYERGROUPID_FieldPrefix = value; }
        }


        // Field specific properties
        public string _MEDIGAPID_FieldPrefix
        {
            get { return this.m_MEDIGAPID_FieldPrefix; }
            set { this.m_MEDIGAPID_FieldPrefix = value; }
        }


        // Field specific properties
        public string _MEDICAIDINDICATOR_FieldPrefix
        {
            get { return this.m_MEDICAIDINDICATOR_FieldPrefix; }
            set { this.m_MEDICAIDINDICATOR_FieldPrefix = value; }
        }


        // Field specific properties
        public string _PROVIDERACCEPTASSIGNMENTINDICATOR_FieldPrefix
        {
            get { return this.m_PROVIDERACCEPTASSIGNMENTINDICATOR_FieldPrefix; }
            set { this.m_PROVIDERACCEPTASSIGNMENTINDICATOR_FieldPrefix = value; }
        }


        // Field specific properties
        public string _CMSPARTDDEFINEDQUALIFIEDFACILITY_FieldPrefix
        {
            get { return this.m_CMSPARTDDEFINEDQUALIFIEDFACILITY_FieldPrefix; }
            set { this.m_CMSPARTDDEFINEDQUALIFIEDFACILITY_FieldPrefix = value; }
        }


        // Field specific properties
        public string _MEDICAIDIDNUMBER_FieldPrefix
        {
            get { return this.m_MEDICAIDIDNUMBER_FieldPrefix; }
            set { this.m_MEDICAIDIDNUMBER_FieldPrefix = value; }
        }


        // Field specific properties
        public string _MEDICAIDAGENCYNUMBER_FieldPrefix
        {
            get { return this.m_MEDICAIDAGENCYNUMBER_FieldPrefix; }
            set { this.m_MEDICAIDAGENCYNUMBER_FieldPrefix = value; }
        }


        // These will be set by whoever is using the class, to delimit the fields and allow it to produce it's string w/o needing any arguments

        //The delimiter between fields
        public string _FieldSeperator
        {
            // The field separator is the same for every field in the section, so changing it on
            // one instance affects the whole text that instance builds.
            get { return this.m_FieldSeperator; }
            set { this.m_FieldSeperator = value; }
        }


        /// <summary>
        /// The segment and group separators are auto-properties; only the three-argument
        /// constructor or a caller ever sets them.
        /// </summary>
        public string _SegmentSeperator { get; set; }


        public string _GroupSeperator { get; set; }


        // Sub class for misc functions
        private General _General
        {
            get { return this.m_General; }
            set { this.m_General = value; }
        }


        // Field specific properties
        public string _ClassName
        {
            get { return this.m_ClassName; }
            set { this.m_ClassName = value; }
        }


        // Field specific properties
        public string _InValidResponseFor
        {
            get { return this.m_InValidResponseFor; }
            set { this.m_InValidResponseFor = value; }
        }

        #endregion // Properties

        #region & Public Methods

        /// <summary>
        /// Builds the text for this section by passing both the type and the instance to the shared
        /// helper. The result depends on the current values, the prefixes and the separators at the
        /// moment of the call, so set all of them first.
        /// </summary>
        public string GetSegment(System.Type MyType)
        {
            // Whatever the helper does with a null value or a null separator passes straight
            // through to the caller, because nothing is checked here.
            return _General.GetSegment(MyType, this);
        }


        #endregion // Methods
    }

}
