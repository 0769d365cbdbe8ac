/*
 * Holds the values of one claim segment as 43 string properties, each paired with a two-character
 * field prefix property that the parameterless constructor fills in. The segment identification
 * starts as "07", the value properties start unset, and the field, group and segment separators
 * are set only by the three-argument constructor. GetSegment hands the requested type and this
 * whole instance to a General object made in the constructor and returns its string unchanged.
 * Values, prefixes and separators are all public and settable, so whatever they hold at the time
 * of the call is what General receives.
 */
using System;
using GARLADOR;
using GARLADOR.ClaimProcess;
namespace GARLADOR.ClaimProcess
{
    /// <summary>
    /// Plain data holder with no validation: every setter stores its value as given, null included.
    /// The only behaviour beyond storage is delegating segment building through GetSegment.
    /// </summary>
    public  class Claim
    {
        //First Constructor--Start
        #region Constructor
        public Claim()
        {
            // Only this value property gets a default. The other 42 stay null until a caller sets
            // them, so a new Claim carries just the identification value.
            SEGMENTIDENTIFICATION = "07";
            // GetSegment calls through this object. Any new constructor must set it, directly or
            // by chaining to this one, or GetSegment will throw a NullReferenceException.
            _General = new General();

            // This block gives one prefix to each of the 43 value properties, in the same order
            // the value properties are declared below. Each prefix property is named by wrapping
            // the value property's name in a leading underscore and a trailing _FieldPrefix. A new
            // field needs a value property, a prefix property and an assignment here to keep that
            // pairing.
            _SEGMENTIDENTIFICATION_FieldPrefix = "AM";
            _PRESCRIPTIONSERVICEREFERENCENUMBERQUALIFIER_FieldPrefix = "EM";
            _PRESCRIPTIONSERVICEREFERENCENUMBER_FieldPrefix = "D2";
            _PRODUCTSERVICEIDQUALIFIER_FieldPrefix = "E1";
            _PRODUCTSERVICEID_FieldPrefix = "D7";
            _ASSOCIATEDPRESCRIPTIONSERVICEREFERENCENUMBER_FieldPrefix = "EN";
            _ASSOCIATEDPRESCRIPTIONSERVICEDATE_FieldPrefix = "EP";
            _PROCEDUREMODIFIERCODECOUNT_FieldPrefix = "SE";
            _PROCEDUREMODIFIERCODE_FieldPrefix = "ER";
            _QUANTITYDISPENSED_FieldPrefix = "E7";
            _FILLNUMBER_FieldPrefix = "D3";
            _DAYSSUPPLY_FieldPrefix = "D5";
            _COMPOUNDCODE_FieldPrefix = "D6";
            _DISPENSEASWRITTENDAWPRODUCTSELECTIONCODE_FieldPrefix = "D8";
            _DATEPRESCRIPTIONWRITTEN_FieldPrefix = "DE";
            _NUMBEROFREFILLSAUTHORIZED_FieldPrefix = "DF";
            _PRESCRIPTIONORIGINCODE_FieldPrefix = "DJ";
            _SUBMISSIONCLARIFICATIONCODECOUNT_FieldPrefix = "NX";
            _SUBMISSIONCLARIFICATIONCODE_FieldPrefix = "DK";
            _QUANTITYPRESCRIBED_FieldPrefix = "ET";
            _OTHERCOVERAGECODE_FieldPrefix = "C8";
            _SPECIALPACKAGINGINDICATOR_FieldPrefix = "DT";
            _ORIGINALLYPRESCRIBEDPRODUCTSERVICEIDQUALIFIER_FieldPrefix = "EJ";
            _ORIGINALLYPRESCRIBEDPRODUCTSERVICECODE_FieldPrefix = "EA";
            _ORIGINALLYPRESCRIBEDQUANTITY_FieldPrefix = "EB";
            _ALTERNATEID_FieldPrefix = "CW";
            _SCHEDULEDPRESCRIPTIONIDNUMBER_FieldPrefix = "EK";
            // This prefix is made of digits, but it is stored as a string like every other prefix.
            _UNITOFMEASURE_FieldPrefix = "28";
            _LEVELOFSERVICE_FieldPrefix = "DI";
            _PRIORAUTHORIZATIONTYPECODE_FieldPrefix = "EU";
            _PRIORAUTHORIZATIONNUMBERSUBMITTED_FieldPrefix = "EV";
            _INTERMEDIARYAUTHORIZATIONTYPEID_FieldPrefix = "EW";
            _INTERMEDIARYAUTHORIZATIONID_FieldPrefix = "EX";
            _DISPENSINGSTATUS_FieldPrefix = "HD";
            _QUANTITYINTENDEDTOBEDISPENSED_FieldPrefix = "HF";
            _DAYSSUPPLYINTENDEDTOBEDISPENSED_FieldPrefix = "HG";
            _DELAYREASONCODE_FieldPrefix = "NV";
            _TRANSACTIONREFERENCENUMBER_FieldPrefix = "K5";
            _PATIENTASSIGNMENTINDICATORDIRECTMEMBERREIMBURSEMENTINDICATOR_FieldPrefix = "MT";
            _ROUTEOFADMINISTRATION_FieldPrefix = "E2";
            _COMPOUNDTYPE_FieldPrefix = "G1";
            _MEDICAIDSUBROGATIONINTERNALCONTROLNUMBERTRANSACTIONCONTROLNUMBERICNTCN_FieldPrefix = "N4";
            // The prefix block ends here without setting any separator, so an instance built only
            // through this constructor has null separators.
            _PHARMACYSERVICETYPE_FieldPrefix = "U7";

        }
        /// <summary>
        /// Chains to the parameterless constructor first, so the default identification, the
        /// General object and all prefixes exist before the separators are stored. Callers pass the
        /// group separator second and the segment separator third.
        /// </summary>
        public Claim(string FieldSep, string GroupSep, string SegmentSep)
            :
            this()
        {
            // The assignments follow the parameter names, not the parameter order, so segment is
            // set before group. Each value is stored as passed, with no check for null or empty.
            _FieldSeperator = FieldSep;
            _SegmentSeperator = SegmentSep;
            _GroupSeperator = GroupSep;
        }
        #endregion
        // Constructor--End

        // Properties --Start

        #region Class-Level Declarations
        public string _FieldSeperator { get; set; }
        /// <summary>
        /// This and the other two separator properties keep their values for the life of the
        /// instance unless reset. They are plain strings, so a multi-character separator is
        /// accepted.
        /// </summary>
        public string _SegmentSeperator { get; set; }
        public string _GroupSeperator { get; set; }
        /// <summary>
        /// Private, so outside code reaches General only through GetSegment. The instance is
        /// created once per Claim in the parameterless constructor.
        /// </summary>
        private General _General { get; set; }
        /// <summary>
        /// Neither constructor sets this, so it starts null.
        /// </summary>
        public string _InValidResponseFor { get; set; }
        #endregion

        #region "METHOD_AND_PROPERTIES"
/// <summary>
/// Passes the type argument and the current instance, not a copy of it. General therefore sees the
/// values, prefixes and separators as they are at the moment of the call, and they should be set
/// first. The returned string is passed back without change.
/// </summary>
public string GetSegment(System.Type MyType) {
			return _General.GetSegment(MyType, this);
		}
		/// <summary>
		/// Backing field for the identification. It is set to "07" at construction, and the public
		/// setter can replace it.
		/// </summary>
		private string _SEGMENTIDENTIFICATION;
public string SEGMENTIDENTIFICATION {
			get { return _SEGMENTIDENTIFICATION; }
			set { _SEGMENTIDENTIFICATION = value; }
		}
		/// <summary>
		/// Each value property from here down is a backing field with a pass-through getter and
		/// setter. Nothing trims, pads, checks length or checks format, so values reach GetSegment
		/// exactly as stored.
		/// </summary>
		private string _PRESCRIPTIONSERVICEREFERENCENUMBERQUALIFIER;
public string PRESCRIPTIONSERVICEREFERENCENUMBERQUALIFIER {
			get { return _PRESCRIPTIONSERVICEREFERENCENUMBERQUALIFIER; }
			set { _PRESCRIPTIONSERVICEREFERENCENUMBERQUALIFIER = value; }
		}
		private string _PRESCRIPTIONSERVICEREFERENCENUMBER;
public string PRESCRIPTIONSERVICEREFERENCENUMBER {
			get { return _PRESCRIPTIONSERVICEREFERENCENUMBER; }
			set { _PRESCRIPTIONSERVICEREFERENCENUMBER = value; }
		}
		private string _PRODUCTSERVICEIDQUALIFIER;
public string PRODUCTSERVICEIDQUALIFIER {
			get { return _PRODUCTSERVICEIDQUALIFIER; }
			set { _PRODUCTSERVICEIDQUALIFIER = value; }
		}
		private string _PRODUCTSERVICEID;
public string PRODUCTSERVICEID {
			get { return _PRODUCTSERVICEID; }
			set { _PRODUCTSERVICEID = value; }
		}
		private string _ASSOCIATEDPRESCRIPTIONSERVICEREFERENCENUMBER;
public string ASSOCIATEDPRESCRIPTIONSERVICEREFERENCENUMBER {
			get { return _ASSOCIATEDPRESCRIPTIONSERVICEREFERENCENUMBER; }
			set { _ASSOCIATEDPRESCRIPTIONSERVICEREFERENCENUMBER = value; }
		}
		private string _ASSOCIATEDPRESCRIPTIONSERVICEDATE;
public string ASSOCIATEDPRESCRIPTIONSERVICEDATE {
			get { return _ASSOCIATEDPRESCRIPTIONSERVICEDATE; }
			set { _ASSOCIATEDPRESCRIPTIONSERVICEDATE = value; }
		}
		/// <summary>
		/// This count is stored independently of PROCEDUREMODIFIERCODE. Setting one never changes
		/// the other, so keeping them consistent is up to the caller.
		/// </summary>
		private string _PROCEDUREMODIFIERCODECOUNT;
public string PROCEDUREMODIFIERCODECOUNT {
			get { return _PROCEDUREMODIFIERCODECOUNT; }
			set { _PROCEDUREMODIFIERCODECOUNT = value; }
		}
		private string _PROCEDUREMODIFIERCODE;
public string PROCEDUREMODIFIERCODE {
			get { return _PROCEDUREMODIFIERCODE; }
			set { _PROCEDUREMODIFIERCODE = value; }
		}
		/// <summary>
		/// Quantities are kept as strings with no numeric parsing, so "10" and "10.000" are stored
		/// and passed on exactly as written.
		/// </summary>
		private string _QUANTITYDISPENSED;
public string QUANTITYDISPENSED {
			get { return _QUANTITYDISPENSED; }
			set { _QUANTITYDISPENSED = value; }
		}
		private string _FILLNUMBER;
public string FILLNUMBER {
			get { return _FILLNUMBER; }
			set { _FILLNUMBER = value; }
		}
		private string _DAYSSUPPLY;
public string DAYSSUPPLY {
			get { return _DAYSSUPPLY; }
			set { _DAYSSUPPLY = value; }
		}
		private string _COMPOUNDCODE;
public string COMPOUNDCODE {
			get { return _COMPOUNDCODE; }
			set { _COMPOUNDCODE = value; }
		}
		private string _DISPENSEASWRITTENDAWPRODUCTSELECTIONCODE;
public string DISPENSEASWRITTENDAWPRODUCTSELECTIONCODE {
			get { return _DISPENSEASWRITTENDAWPRODUCTSELECTIONCODE; }
			set { _DISPENSEASWRITTENDAWPRODUCTSELECTIONCODE = value; }
		}
		/// <summary>
		/// Dates are kept as plain strings and never parsed here, so any layout or invalid date is
		/// accepted.
		/// </summary>
		private string _DATEPRESCRIPTIONWRITTEN;
public string DATEPRESCRIPTIONWRITTEN {
			get { return _DATEPRESCRIPTIONWRITTEN; }
			set { _DATEPRESCRIPTIONWRITTEN = value; }
		}
		private string _NUMBEROFREFILLSAUTHORIZED;
public string NUMBEROFREFILLSAUTHORIZED {
			get { return _NUMBEROFREFILLSAUTHORIZED; }
			set { _NUMBEROFREFILLSAUTHORIZED = value; }
		}
		private string _PRESCRIPTIONORIGINCODE;
public string PRESCRIPTIONORIGINCODE {
			get { return _PRESCRIPTIONORIGINCODE; }
			set { _PRESCRIPTIONORIGINCODE = value; }
		}
		/// <summary>
		/// As with the procedure modifier count, this count is not tied to
		/// SUBMISSIONCLARIFICATIONCODE. Nothing here recomputes it when that value changes.
		/// </summary>
		private string _SUBMISSIONCLARIFICATIONCODECOUNT;
public string SUBMISSIONCLARIFICATIONCODECOUNT {
			get { return _SUBMISSIONCLARIFICATIONCODECOUNT; }
			set { _SUBMISSIONCLARIFICATIONCODECOUNT = value; }
		}
		private string _SUBMISSIONCLARIFICATIONCODE;
public string SUBMISSIONCLARIFICATIONCODE {
			get { return _SUBMISSIONCLARIFICATIONCODE; }
			set { _SUBMISSIONCLARIFICATIONCODE = value; }
		}
		private string _QUANTITYPRESCRIBED;
public string QUANTITYPRESCRIBED {
			get { return _QUANTITYPRESCRIBED; }
			set { _QUANTITYPRESCRIBED = value; }
		}
		private string _OTHERCOVERAGECODE;
public string OTHERCOVERAGECODE {
			get { return _OTHERCOVERAGECODE; }
			set { _OTHERCOVERAGECODE = value; }
		}
		private string _SPECIALPACKAGINGINDICATOR;
public string SPECIALPACKAGINGINDICATOR {
			get { return _SPECIALPACKAGINGINDICATOR; }
			set { _SPECIALPACKAGINGINDICATOR = value; }
		}
		private string _ORIGINALLYPRESCRIBEDPRODUCTSERVICEIDQUALIFIER;
public string ORIGINALLYPRESCRIBEDPRODUCTSERVICEIDQUALIFIER {
			get { return _ORIGINALLYPRESCRIBEDPRODUCTSERVICEIDQUALIFIER; }
			set { _ORIGINALLYPRESCRIBEDPRODUCTSERVICEIDQUALIFIER = value; }
		}
		private string _ORIGINALLYPRESCRIBEDPRODUCTSERVICECODE;
public string ORIGINALLYPRESCRIBEDPRODUCTSERVICECODE {
			get { return _ORIGINALLYPRESCRIBEDPRODUCTSERVICECODE; }
			set { _ORIGINALLYPRESCRIBEDPRODUCTSERVICECODE = value; }
		}
		private string _ORIGINALLYPRESCRIBEDQUANTITY;
public string ORIGINALLYPRESCRIBEDQUANTITY {
			get { return _ORIGINALLYPRESCRIBEDQUANTITY; }
			set { _ORIGINALLYPRESCRIBEDQUANTITY = value; }
		}
		private string _ALTERNATEID;
public string ALTERNATEID {
			get { return _ALTERNATEID; }
			set { _ALTERNATEID = value; }
		}
		private string _SCHEDULEDPRESCRIPTIONIDNUMBER;
public string SCHEDULEDPRESCRIPTIONIDNUMBER {
			get { return _SCHEDULEDPRESCRIPTIONIDNUMBER; }
			set { _SCHEDULEDPRESCRIPTIONIDNUMBER = value; }
		}
		private string _UNITOFMEASURE;
public string UNITOFMEASURE {
			get { return _UNITOFMEASURE; }
			set { _UNITOFMEASURE = value; }
		}
		private string _LEVELOFSERVICE;
public string LEVELOFSERVICE {
			get { return _LEVELOFSERVICE; }
			set { _LEVELOFSERVICE = value; }
		}
		private string _PRIORAUTHORIZATIONTYPECODE;
public string PRIORAUTHORIZATIONTYPECODE {
			get { return _PRIORAUTHORIZATIONTYPECODE; }
			set { _PRIORAUTHORIZATIONTYPECODE = value; }
		}
		private string _PRIORAUTHORIZATIONNUMBERSUBMITTED;
public string PRIORAUTHORIZATIONNUMBERSUBMITTED {
			get { return _PRIORAUTHORIZATIONNUMBERSUBMITTED; }
			set { _PRIORAUTHORIZATIONNUMBERSUBMITTED = value; }
		}
		private string _INTERMEDIARYAUTHORIZATIONTYPEID;
public string INTERMEDIARYAUTHORIZATIONTYPEID {
			get { return _INTERMEDIARYAUTHORIZATIONTYPEID; }
			set { _INTERMEDIARYAUTHORIZATIONTYPEID = value; }
		}
		private string _INTERMEDIARYAUTHORIZATIONID;
public string INTERMEDIARYAUTHORIZATIONID {
			get { return _INTERMEDIARYAUTHORIZATIONID; }
			set { _INTERMEDIARYAUTHORIZATIONID = value; }
		}
		private string _DISPENSINGSTATUS;
public string DISPENSINGSTATUS {
			get { return _DISPENSINGSTATUS; }
			set { _DISPENSINGSTATUS = value; }
		}
		/// <summary>
		/// The intended quantity and days supply are stored separately from QUANTITYDISPENSED and
		/// DAYSSUPPLY. None of these four values is derived from another.
		/// </summary>
		private string _QUANTITYINTENDEDTOBEDISPENSED;
public string QUANTITYINTENDEDTOBEDISPENSED {
			get { return _QUANTITYINTENDEDTOBEDISPENSED; }
			set { _QUANTITYINTENDEDTOBEDISPENSED = value; }
		}
		private string _DAYSSUPPLYINTENDEDTOBEDISPENSED;
public string DAYSSUPPLYINTENDEDTOBEDISPENSED {
			get { return _DAYSSUPPLYINTENDEDTOBEDISPENSED; }
			set { _DAYSSUPPLYINTENDEDTOBEDISPENSED = value; }
		}
		private string _DELAYREASONCODE;
public string DELAYREASONCODE {
			get { return _DELAYREASONCODE; }
			set { _DELAYREASONCODE = value; }
		}
		private string _TRANSACTIONREFERENCENUMBER;
public string TRANSACTIONREFERENCENUMBER {
			get { return _TRANSACTIONREFERENCENUMBER; }
			set { _TRANSACTIONREFERENCENUMBER = value; }
		}
		private string _PATIENTASSIGNMENTINDICATORDIRECTMEMBERREIMBURSEMENTINDICATOR;
public string PATIENTASSIGNMENTINDICATORDIRECTMEMBERREIMBURSEMENTINDICATOR {
			get { return _PATIENTASSIGNMENTINDICATORDIRECTMEMBERREIMBURSEMENTINDICATOR; }
			set { _PATIENTASSIGNMENTINDICATORDIRECTMEMBERREIMBURSEMENTINDICATOR = value; }
		}
		private string _ROUTEOFADMINISTRATION;
public string ROUTEOFADMINISTRATION {
			get { return _ROUTEOFADMINISTRATION; }
			set { _ROUTEOFADMINISTRATION = value; }
		}
		private string _COMPOUNDTYPE;
public string COMPOUNDTYPE {
			get { return _COMPOUNDTYPE; }
			set { _COMPOUNDTYPE = value; }
		}
		private string _MEDICAIDSUBROGATIONINTERNALCONTROLNUMBERTRANSACTIONCONTROLNUMBERICNTCN;
public string MEDICAIDSUBROGATIONINTERNALCONTROLNUMBERTRANSACTIONCONTROLNUMBERICNTCN {
			get { return _MEDICAIDSUBROGATIONINTERNALCONTROLNUMBERTRANSACTIONCONTROLNUMBERICNTCN; }
			set { _MEDICAIDSUBROGATIONINTERNALCONTROLNUMBERTRANSACTIONCONTROLNUMBERICNTCN = value; }
		}
		/// <summary>
		/// Last of the 43 value properties. Its prefix is the last one assigned in the constructor.
		/// </summary>
		private string _PHARMACYSERVICETYPE;
public string PHARMACYSERVICETYPE {
			get { return _PHARMACYSERVICETYPE; }
			set { _PHARMACYSERVICETYPE = value; }
		}

		/// <summary>
		/// Prefix properties are auto-properties with public setters, filled in by the
		/// parameterless constructor. Changing one affects only this instance, because every Claim
		/// gets its own set of prefix strings at construction.
		/// </summary>
		public string _SEGMENTIDENTIFICATION_FieldPrefix { get; set; }
		public string _PRESCRIPTIONSERVICEREFERENCENUMBERQUALIFIER_FieldPrefix { get; set; }
		public string _PRESCRIPTIONSERVICEREFERENCENUMBER_FieldPrefix { get; set; }
		public string _PRODUCTSERVICEIDQUALIFIER_FieldPrefix { get; set; }
		public string _PRODUCTSERVICEID_FieldPrefix { get; set; }
		public string _ASSOCIATEDPRESCRIPTIONSERVICEREFERENCENUMBER_FieldPrefix { get; set; }
		public string _ASSOCIATEDPRESCRIPTIONSERVICEDATE_FieldPrefix { get; set; }
		public string _PROCEDUREMODIFIERCODECOUNT_FieldPrefix { get; set; }
		public string _PROCEDUREMODIFIERCODE_FieldPrefix { get; set; }
		public string _QUANTITYDISPENSED_FieldPrefix { get; set; }
		public string _FILLNUMBER_FieldPrefix { get; set; }
		public string _DAYSSUPPLY_FieldPrefix { get; set; }
		public string _COMPOUNDCODE_FieldPrefix { get; set; }
		public string _DISPENSEASWRITTENDAWPRODUCTSELECTIONCODE_FieldPrefix { get; set; }
		public string _DATEPRESCRIPTIONWRITTEN_FieldPrefix { get; set; }
		public string _NUMBEROFREFILLSAUTHORIZED_FieldPrefix { get; set; }
		public string _PRESCRIPTIONORIGINCODE_FieldPrefix { get; set; }
		public string _SUBMISSIONCLARIFICATIONCODECOUNT_FieldPrefix { get; set; }
		public string _SUBMISSIONCLARIFICATIONCODE_FieldPrefix { get; set; }
		public string _QUANTITYPRESCRIBED_FieldPrefix { get; set; }
		public string _OTHERCOVERAGECODE_FieldPrefix { get; set; }
		public string _SPECIALPACKAGINGINDICATOR_FieldPrefix { get; set; }
		public string _ORIGINALLYPRESCRIBEDPRODUCTSERVICEIDQUALIFIER_FieldPrefix { get; set; }
		public string _ORIGINALLYPRESCRIBEDPRODUCTSERVICECODE_FieldPrefix { get; set; }
		public string _ORIGINALLYPRESCRIBEDQUANTITY_FieldPrefix { get; set; }
		public string _ALTERNATEID_FieldPrefix { get; set; }
		public string _SCHEDULEDPRESCRIPTIONIDNUMBER_FieldPrefix { get; set; }
		public string _UNITOFMEASURE_FieldPrefix { get; set; }
		public string _LEVELOFSERVICE_FieldPrefix { get; set; }
		public string _PRIORAUTHORIZATIONTYPECODE_FieldPrefix { get; set; }
		public string _PRIORAUTHORIZATIONNUMBERSUBMITTED_FieldPrefix { get; set; }
		public string _INTERMEDIARYAUTHORIZATIONTYPEID_FieldPrefix { get; set; }
		public string _INTERMEDIARYAUTHORIZATIONID_FieldPrefix { get; set; }
		public string _DISPENSINGSTATUS_FieldPrefix { get; set; }
		public string _QUANTITYINTENDEDTOBEDISPENSED_FieldPrefix { get; set; }
		public string _DAYSSUPPLYINTENDEDTOBEDISPENSED_FieldPrefix { get; set; }
		public string _DELAYREASONCODE_FieldPrefix { get; set; }
		public string _TRANSACTIONREFERENCENUMBER_FieldPrefix { get; set; }
		public string _PATIENTASSIGNMENTINDICATORDIRECTMEMBERREIMBURSEMENTINDICATOR_FieldPrefix { get; set; }
		public string _ROUTEOFADMINISTRATION_FieldPrefix { get; set; }
		public string _COMPOUNDTYPE_FieldPrefix { get; set; }
		public string _MEDICAIDSUBROGATIONINTERNALCONTROLNUMBERTRANSACTIONCONTROLNUMBERICNTCN_FieldPrefix { get; set; }
		/// <summary>
		/// Pairs with PHARMACYSERVICETYPE. It holds "U7" unless a caller changes it after
		/// construction.
		/// </summary>
		public string _PHARMACYSERVICETYPE_FieldPrefix { get; set; }

        #endregion
    }
}
