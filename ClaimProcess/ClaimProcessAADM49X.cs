/*
 * Holds the values of two claim-response segments as plain string properties, and hands them
 * through GetSegment to a General instance that returns a string. ResponseInsuranceAdditionalInfo
 * and Workers_Compensation pair each data property with a _NAME_FieldPrefix property. Both
 * constructors of each class set the segment identification and every prefix code, and create the
 * General instance. The three-argument constructors also store the caller's field, group and
 * segment separators. Whatever values are set before GetSegment is called are the ones in the
 * object General receives. ClassInfo separately holds a class name and a properties string.
 */
using System;
using System.Data.SqlClient;
using GlobalData;
namespace GARLADOR.ClaimProcess
{
    /// <summary>
    /// this class is used to get, and set the Class name, and properties of the class
    /// </summary>
    public class ClassInfo
    {
        /// <summary>
        /// Both values start null and the accessors below read and write them with no check, so a
        /// caller that never sets them gets null back rather than an empty string.
        /// </summary>
        private string _className = null;
        private string _classProperties = null;
        /// <summary>
        /// get,set class name property
        /// </summary>
        public string ClassName
        {
            get
            {
                return _className;
            }
            set
            {
                _className = value;
            }
        }

        /// <summary>
        /// get,set class properties
        /// </summary>
        public string ClassProperties
        {
            get
            {
                return _classProperties;
            }
            set
            {
                _classProperties = value;
            }
        }
    }

    /// <summary>
    /// Data holder for one response segment whose identification both constructors set to "27".
    /// Every value and every field prefix is a public string, and the only behaviour is GetSegment,
    /// which hands this object to General.
    /// </summary>
    public class ResponseInsuranceAdditionalInfo
    {
        /// <summary>
        /// Separator strings between fields, segments and groups. They stay null under the
        /// parameterless constructor and are filled only by the three-argument one or by the public
        /// setters.
        /// </summary>
        private string _fieldSeperator = null;
        private string _segmentSeperator = null;
        private string _groupSeperator = null;
        /// <summary>
        /// Created by each constructor and reached only through the private _General property, so
        /// GetSegment finds it set on an object built by either constructor.
        /// </summary>
        private General _general = null;
        /// <summary>
        /// Starts null and nothing in this class assigns it; only outside code writing the public
        /// _InValidResponseFor property gives it a value.
        /// </summary>
        private string _inValidResponseFor = null;
        /// <summary>
        /// Segment identification value; both constructors store "27" here through the public
        /// property.
        /// </summary>
        private string _segmentIdentification = null;


        /// <summary>
        /// Segment data values. None is initialised, so each reads as null until a caller sets it,
        /// and each is kept as text with no type or length check.
        /// </summary>
        private string _medicarePartDCoverageCode;
        private string _cmsLowIncomeCostSharingLicsLevel;
        private string _contractNumber;
        private string _formularyId;
        private string _benefitId;
        private string _nextMedicarePartDEffectiveDate;
        private string _nextMedicarePartDTerminationDate;
        /// <summary>
        /// Field prefix codes, one per data value plus one for the segment identification; each
        /// constructor fills all eight with two-character codes.
        /// </summary>
        private string _segmentIdentificationFieldPrefix;
        private string _medicarePartDCoverageCodeFieldPrefix;
        private string _cmsLowIncomeCostSharingLicsLevelFieldPrefix;
        private string _contractNumberFieldPrefix;
        private string _formularyIdFieldPrefix;
        private string _benefitIdFieldPrefix;
        private string _nextMedicarePartDEffectiveDateFieldPrefix;
        private string _nextMedicarePartDTerminationDateFieldPrefix;
        /// <summary>
        /// Builds the object without separators. The identification and all prefix codes are set,
        /// but _FieldSeperator, _SegmentSeperator and _GroupSeperator remain null until assigned
        /// through their public properties.
        /// </summary>
        public ResponseInsuranceAdditionalInfo()
          
        {
                this.SEGMENTIDENTIFICATION = "27";
                // The prefix list here matches the one in the three-argument constructor line for
                // line. A change to one list has to be copied to the other, or the two
                // constructors will yield objects with different prefixes.
                this._SEGMENTIDENTIFICATION_FieldPrefix = "AM";
                this._MEDICAREPARTDCOVERAGECODE_FieldPrefix = "UR";
                this._CMSLOWINCOMECOSTSHARINGLICSLEVEL_FieldPrefix = "UQ";
                this._CONTRACTNUMBER_FieldPrefix = "U1";
                this._FORMULARYID_FieldPrefix = "FF";
                this._BENEFITID_FieldPrefix = "U6";
                this._NEXTMEDICAREPARTDEFFECTIVEDATE_FieldPrefix = "US";
                this._NEXTMEDICAREPARTDTERMINATIONDATE_FieldPrefix = "UT";
           

            // Must run in every constructor because GetSegment calls through _General without a
            // null check.
            this._General = new General();
        }

        /// <summary>
        /// The argument order is field, group, segment. The body assigns them to the matching
        /// properties by name, so passing the segment separator second would store it as the group
        /// separator.
        /// </summary>
        public ResponseInsuranceAdditionalInfo(string FieldSep, string GroupSep, string SegmentSep)
        {
            // Separators are stored as given; null or empty strings are accepted here without any
            // check.
            _FieldSeperator = FieldSep;
            _SegmentSeperator = SegmentSep;
            _GroupSeperator = GroupSep;
            
            // From here on the body repeats the parameterless constructor's settings, so both
            // constructors produce the same identification, prefixes and General instance.
            this.SEGMENTIDENTIFICATION = "27";
            this._SEGMENTIDENTIFICATION_FieldPrefix = "AM";
            this._MEDICAREPARTDCOVERAGECODE_FieldPrefix = "UR";
            this._CMSLOWINCOMECOSTSHARINGLICSLEVEL_FieldPrefix = "UQ";
            this._CONTRACTNUMBER_FieldPrefix = "U1";
            this._FORMULARYID_FieldPrefix = "FF";
            this._BENEFITID_FieldPrefix = "U6";
            this._NEXTMEDICAREPARTDEFFECTIVEDATE_FieldPrefix = "US";
            this._NEXTMEDICAREPARTDTERMINATIONDATE_FieldPrefix = "UT";
           

            // Each object gets its own new General; instances do not share one.
            this._General = new General();
        }

        /// <summary>
        /// this property holds the seprated between Field 
        /// </summary>
        public string _FieldSeperator
        {
            get
            {
                return _fieldSeperator;
            }
            set
            {
                // The setter stores any value, including null. The separator in the object when
                // GetSegment is called is whatever was set last.
                _fieldSeperator = value;
            }
        }
        /// <summary>
        /// this property holds the Separter between the Segment
        /// </summary>
        public string _SegmentSeperator
        {
            get
            {
                return _segmentSeperator;
            }
            set
            {
                _segmentSeperator = value;
            }
        }

        /// <summary>
        /// this property holds the Seprator between the group fields 
        /// </summary>
        public string _GroupSeperator
        {
            get
            {
                return _groupSeperator;
            }
            set
            {
                _groupSeperator = value;
            }
        }


        /// <summary>
        /// Private wrapper over _general; it is set only by the constructors and read only by
        /// GetSegment.
        /// </summary>
        private General _General
        {
            get
            {
                return _general;
            }
            set
            {
                _general = value;
            }
        }

        /// <summary>
        /// Public slot that this class never reads or writes itself. Its value travels with the
        /// object to anything that receives it, such as the General call in GetSegment.
        /// </summary>
        public string _InValidResponseFor 
        {
            get
            {
                return _inValidResponseFor;
            }
            set
            {
                _inValidResponseFor = value;
            }
        }

        /// <summary>
        /// Returns whatever General.GetSegment produces for the given Type and this object. The
        /// caller chooses the Type, and nothing here ties it to ResponseInsuranceAdditionalInfo.
        /// </summary>
        public string GetSegment (Type MyType)
	{
		return _General.GetSegment(MyType,this);
	}
    
        /// <summary>
        /// Both constructors set the identification to "27", but the setter is public, so outside
        /// code can overwrite it like any other value.
        /// </summary>
        public string SEGMENTIDENTIFICATION
        {
            get
            {
                return _segmentIdentification;
            }
            set
            {
                _segmentIdentification = value;
            }
        }

        /// <summary>
        /// Data properties follow one pattern: a plain getter and setter over a backing field, with
        /// a companion _NAME_FieldPrefix property further down that holds its prefix code.
        /// </summary>
        public string MEDICAREPARTDCOVERAGECODE
        {
            get
            {
                return _medicarePartDCoverageCode;
            }
            set
            {
                _medicarePartDCoverageCode = value;
            }
        }

        public string CMSLOWINCOMECOSTSHARINGLICSLEVEL
        {
            get
            {
                return _cmsLowIncomeCostSharingLicsLevel;
            }
            set
            {
                _cmsLowIncomeCostSharingLicsLevel = value;
            }
        }

        public string CONTRACTNUMBER
        {
            get
            {
                return _contractNumber;
            }
            set
            {
                _contractNumber = value;
            }
        }

        public string FORMULARYID
        {
            get
            {
                return _formularyId;
            }
            set
            {
                _formularyId = value;
            }
        }

        public string BENEFITID
        {
            get
            {
                return _benefitId;
            }
            set
            {
                _benefitId = value;
            }
        }

        /// <summary>
        /// Dates are held as strings; nothing here parses or checks their format, so whatever text
        /// is stored is what the object carries into GetSegment.
        /// </summary>
        public string NEXTMEDICAREPARTDEFFECTIVEDATE
        {
            get
            {
                return _nextMedicarePartDEffectiveDate;
            }
            set
            {
                _nextMedicarePartDEffectiveDate = value;
            }
        }

        public string NEXTMEDICAREPARTDTERMINATIONDATE
        {
            get
            {
                return _nextMedicarePartDTerminationDate;
            }
            set
            {
                _nextMedicarePartDTerminationDate = value;
            }
        }

        /// <summary>
        /// Prefix properties are public and settable, so the constructor defaults can be overridden
        /// per object after construction.
        /// </summary>
        public string _SEGMENTIDENTIFICATION_FieldPrefix
        {
            get
            {
                return _segmentIdentificationFieldPrefix;
            }
            set
            {
                _segmentIdentificationFieldPrefix = value;
            }
        }

        /// <summary>
        /// Each prefix property wraps the name of its data property in a leading underscore and a
        /// _FieldPrefix suffix, for example MEDICAREPARTDCOVERAGECODE and
        /// _MEDICAREPARTDCOVERAGECODE_FieldPrefix. Renaming one without the other breaks that
        /// pairing.
        /// </summary>
        public string _MEDICAREPARTDCOVERAGECODE_FieldPrefix
        {
            get
            {
                return _medicarePartDCoverageCodeFieldPrefix;
            }
            set
            {
                _medicarePartDCoverageCodeFieldPrefix = value;
            }
        }

        public string _CMSLOWINCOMECOSTSHARINGLICSLEVEL_FieldPrefix
        {
            get
            {
                return _cmsLowIncomeCostSharingLicsLevelFieldPrefix;
            }
            set
            {
                _cmsLowIncomeCostSharingLicsLevelFieldPrefix = value;
            }
        }
        public string _CONTRACTNUMBER_FieldPrefix
        {
            get
            {
                return _contractNumberFieldPrefix;
            }
            set
            {
                _contractNumberFieldPrefix = value;
            }
        }
        public string _FORMULARYID_FieldPrefix
        {
            get
            {
                return _formularyIdFieldPrefix;
            }
            set
            {
                _formularyIdFieldPrefix = value;
            }
        }

        public string _BENEFITID_FieldPrefix
        {
            get
            {
                return _benefitIdFieldPrefix;
            }
            set
            {
                _benefitIdFieldPrefix = value;
            }
        }
        public string _NEXTMEDICAREPARTDEFFECTIVEDATE_FieldPrefix
        {
            get
            {
                return _nextMedicarePartDEffectiveDateFieldPrefix;
            }
            set
            {
                _nextMedicarePartDEffectiveDateFieldPrefix = value;
            }
        }
        public string _NEXTMEDICAREPARTDTERMINATIONDATE_FieldPrefix
        {
            get
            {
                return _nextMedicarePartDTerminationDateFieldPrefix;
            }
            set
            {
                _nextMedicarePartDTerminationDateFieldPrefix = value;
            }
        }
    }

    /// <summary>
    /// Same structure as ResponseInsuranceAdditionalInfo, but with twenty data values and
    /// identification "06". Its GetSegment likewise hands the object and a Type to its own General
    /// instance.
    /// </summary>
    public class Workers_Compensation
    {
        /// <summary>
        /// Separators are null under the parameterless constructor and set from the arguments by
        /// the three-argument one.
        /// </summary>
        private string _fieldSeperator = null;
        private string _segmentSeperator = null;
        private string _groupSeperator = null;
        private General _general = null;
        /// <summary>
        /// As in the other class, this starts null and is assigned only from outside through
        /// _InValidResponseFor.
        /// </summary>
        private string _inValidResponseFor = null;
        /// <summary>
        /// The identification and the twenty data values carry no initialiser, so each is null
        /// until set.
        /// </summary>
        private string _segmentIdentification;
        private string _dateOfInjury;
        private string _employerName;
        private string _employerStreetAddress;
        private string _employerCityAddress;
        private string _employerStateProvinceAddress;
        private string _employerZipPostalZone;
        private string _employerPhoneNumber;
        private string _employerContactName;
        private string _carrierId;
        private string _claimReferenceId;
        private string _billingEntityTypeIndicator;
        private string _payToQualifier;
        private string _payToId;
        private string _payToName;
        private string _payToStreetAddress;
        private string _payToCityAddress;
        private string _payToStateProvinceAddress;
        private string _payToZipPostalZone;
        private string _genericEquivalentProductIdQualifier;
        private string _genericEquivalentProductId;
        /// <summary>
        /// Twenty-one prefix codes, one for the identification and one per data value, all filled
        /// by both constructors.
        /// </summary>
        private string _segmentIdentificationFieldPrefix;
        private string _dateOfInjuryFieldPrefix;
        private string _employerNameFieldPrefix;
        private string _employerStreetAddressFieldPrefix;
        private string _employerCityAddressFieldPrefix;
        private string _employerStateProvinceAddressFieldPrefix;
        private string _employerZipPostalZoneFieldPrefix;
        private string _employerPhoneNumberFieldPrefix;
        private string _employerContactNameFieldPrefix;
        private string _carrierIdFieldPrefix;
        private string _claimReferenceIdFieldPrefix;
        private string _billingEntityTypeIndicatorFieldPrefix;
        private string _payToQualifierFieldPrefix;
        private string _payToIdFieldPrefix;
        private string _payToNameFieldPrefix;
        private string _payToStreetAddressFieldPrefix;
        private string _payToCityAddressFieldPrefix;
        private string _payToStateProvinceAddressFieldPrefix;
        private string _payToZipPostalZoneFieldPrefix;
        private string _genericEquivalentProductIdQualifierFieldPrefix;
        private string _genericEquivalentProductIdFieldPrefix;


        /// <summary>
        /// Sets the identification to "06", creates General and fills every prefix code, leaving
        /// the separators null.
        /// </summary>
        public Workers_Compensation()
        {
                // Held as a string, so the leading zero of "06" is kept, which a numeric type
                // would drop.
                this.SEGMENTIDENTIFICATION = "06";
            // General is created before the prefixes here, unlike in the other class. The order
            // does not matter because each setter only stores its value.
            this._General = new General();
                // The identification prefix uses the same two letters as
                // ResponseInsuranceAdditionalInfo, while every other code here differs from that
                // class's codes.
                this._SEGMENTIDENTIFICATION_FieldPrefix = "AM";
                this._DATEOFINJURY_FieldPrefix = "DY";
                this._EMPLOYERNAME_FieldPrefix = "CF";
                this._EMPLOYERSTREETADDRESS_FieldPrefix = "CG";
                this._EMPLOYERCITYADDRESS_FieldPrefix = "CH";
                this._EMPLOYERSTATEPROVINCEADDRESS_FieldPrefix = "CI";
                this._EMPLOYERZIPPOSTALZONE_FieldPrefix = "CJ";
                this._EMPLOYERPHONENUMBER_FieldPrefix = "CK";
                this._EMPLOYERCONTACTNAME_FieldPrefix = "CL";
                this._CARRIERID_FieldPrefix = "CR";
                this._CLAIMREFERENCEID_FieldPrefix = "DZ";
                // This list duplicates the one in the three-argument constructor; keep both in
                // step when adding or changing a code.
                this._BILLINGENTITYTYPEINDICATOR_FieldPrefix = "TR";
                this._PAYTOQUALIFIER_FieldPrefix = "TS";
                this._PAYTOID_FieldPrefix = "TT";
                this._PAYTONAME_FieldPrefix = "TU";
                this._PAYTOSTREETADDRESS_FieldPrefix = "TV";
                this._PAYTOCITYADDRESS_FieldPrefix = "TW";
                this._PAYTOSTATEPROVINCEADDRESS_FieldPrefix = "TX";
                this._PAYTOZIPPOSTALZONE_FieldPrefix = "TY";
                this._GENERICEQUIVALENTPRODUCTIDQUALIFIER_FieldPrefix = "TZ";
                this._GENERICEQUIVALENTPRODUCTID_FieldPrefix = "UA";

        }

        /// <summary>
        /// The argument order is field, group, segment, the same as in
        /// ResponseInsuranceAdditionalInfo; each is stored under the property with the matching
        /// name.
        /// </summary>
        public Workers_Compensation(string FieldSep, string GroupSep, string SegmentSep)
        {
            _FieldSeperator = FieldSep;
           _SegmentSeperator = SegmentSep;
           _GroupSeperator = GroupSep;
           // After the separators, the body repeats the parameterless constructor, so both
           // overloads leave the same identification, General instance and prefixes.
           this.SEGMENTIDENTIFICATION = "06";
            this._General = new General();
                this._SEGMENTIDENTIFICATION_FieldPrefix = "AM";
                this._DATEOFINJURY_FieldPrefix = "DY";
                this._EMPLOYERNAME_FieldPrefix = "CF";
                this._EMPLOYERSTREETADDRESS_FieldPrefix = "CG";
                this._EMPLOYERCITYADDRESS_FieldPrefix = "CH";
                this._EMPLOYERSTATEPROVINCEADDRESS_FieldPrefix = "CI";
                this._EMPLOYERZIPPOSTALZONE_FieldPrefix = "CJ";
                this._EMPLOYERPHONENUMBER_FieldPrefix = "CK";
                this._EMPLOYERCONTACTNAME_FieldPrefix = "CL";
                this._CARRIERID_FieldPrefix = "CR";
                this._CLAIMREFERENCEID_FieldPrefix = "DZ";
                this._BILLINGENTITYTYPEINDICATOR_FieldPrefix = "TR";
                this._PAYTOQUALIFIER_FieldPrefix = "TS";
                this._PAYTOID_FieldPrefix = "TT";
                this._PAYTONAME_FieldPrefix = "TU";
                this._PAYTOSTREETADDRESS_FieldPrefix = "TV";
                this._PAYTOCITYADDRESS_FieldPrefix = "TW";
                this._PAYTOSTATEPROVINCEADDRESS_FieldPrefix = "TX";
                this._PAYTOZIPPOSTALZONE_FieldPrefix = "TY";
                this._GENERICEQUIVALENTPRODUCTIDQUALIFIER_FieldPrefix = "TZ";
                this._GENERICEQUIVALENTPRODUCTID_FieldPrefix = "UA";
        }

        /// <summary>
        /// Separator properties accept any string, including null, with no check.
        /// </summary>
        public string _FieldSeperator
        {
            get
            {
                return _fieldSeperator;
            }
            set
            {
                _fieldSeperator = value;
            }
        }
        
        public string _SegmentSeperator
        {
            get
            {
                return _segmentSeperator;
            }
            set
            {
                _segmentSeperator = value;
            }
        }

        public string _GroupSeperator
        {
            get
            {
                return _groupSeperator;
            }
            set
            {
                _groupSeperator = value;
            }
        }


        /// <summary>
        /// Private and written only by the constructors, so GetSegment below can rely on it being
        /// set.
        /// </summary>
        private General _General
        {
            get
            {
                return _general;
            }
            set
            {
                _general = value;
            }
        }


        public string _InValidResponseFor
        {
            get
            {
                return _inValidResponseFor;
            }
            set
            {
                _inValidResponseFor = value;
            }
        }

        /// <summary>
        /// Passes the caller's Type and this object to General.GetSegment and returns its string
        /// unchanged. Nothing here checks the Type or catches anything the call throws.
        /// </summary>
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        /// <summary>
        /// The public setter allows replacing the "06" set by the constructors.
        /// </summary>
        public string SEGMENTIDENTIFICATION
        {
            get
            {
                return _segmentIdentification;
            }
            set
            {
                _segmentIdentification = value;
            }
        }

        /// <summary>
        /// Like every data property here, the date is plain text with no parsing or format check.
        /// </summary>
        public string DATEOFINJURY
        {
            get
            {
                return _dateOfInjury;
            }
            set
            {
                _dateOfInjury = value;
            }
        }

        /// <summary>
        /// Employer name and address parts are separate properties, each with its own prefix code,
        /// so each can be set or left null independently.
        /// </summary>
        public string EMPLOYERNAME
        {
            get
            {
                return _employerName;
            }
            set
            {
                _employerName = value;
            }
        }

        public string EMPLOYERSTREETADDRESS
        {
            get
            {
                return _employerStreetAddress;
            }
            set
            {
                _employerStreetAddress = value;
            }
        }

        public string EMPLOYERCITYADDRESS
        {
            get
            {
                return _employerCityAddress;
            }
            set
            {
                _employerCityAddress = value;
            }
        }

        public string EMPLOYERSTATEPROVINCEADDRESS
        {
            get
            {
                return _employerStateProvinceAddress;
            }
            set
            {
                _employerStateProvinceAddress = value;
            }
        }

        public string EMPLOYERZIPPOSTALZONE
        {
            get
            {
                return _employerZipPostalZone;
            }
            set
            {
                _employerZipPostalZone = value;
            }
        }

        public string EMPLOYERPHONENUMBER
        {
            get
            {
                return _employerPhoneNumber;
            }
            set
            {
                _employerPhoneNumber = value;
            }
        }

        public string EMPLOYERCONTACTNAME
        {
            get
            {
                return _employerContactName;
            }
            set
            {
                _employerContactName = value;
            }
        }

        /// <summary>
        /// Identifiers are stored as strings, so leading zeros or letters in them survive
        /// unchanged.
        /// </summary>
        public string CARRIERID
        {
            get
            {
                return _carrierId;
            }
            set
            {
                _carrierId = value;
            }
        }

        public string CLAIMREFERENCEID
        {
            get
            {
                return _claimReferenceId;
            }
            set
            {
                _claimReferenceId = value;
            }
        }

        /// <summary>
        /// Indicator and qualifier values are free text here; no set of allowed codes is enforced.
        /// </summary>
        public string BILLINGENTITYTYPEINDICATOR
        {
            get
            {
                return _billingEntityTypeIndicator;
            }
            set
            {
                _billingEntityTypeIndicator = value;
            }
        }

        /// <summary>
        /// The pay-to group mirrors the employer group: one property per item, each with its own
        /// prefix.
        /// </summary>
        public string PAYTOQUALIFIER
        {
            get
            {
                return _payToQualifier;
            }
            set
            {
                _payToQualifier = value;
            }
        }

        public string PAYTOID
        {
            get
            {
                return _payToId;
            }
            set
            {
                _payToId = value;
            }
        }

        public string PAYTONAME
        {
            get
            {
                return _payToName;
            }
            set
            {
                _payToName = value;
            }
        }

        public string PAYTOSTREETADDRESS
        {
            get
            {
                return _payToStreetAddress;
            }
            set
            {
                _payToStreetAddress = value;
            }
        }

        public string PAYTOCITYADDRESS
        {
            get
            {
                return _payToCityAddress;
            }
            set
            {
                _payToCityAddress = value;
            }
        }

        public string PAYTOSTATEPROVINCEADDRESS
        {
            get
            {
                return _payToStateProvinceAddress;
            }
            set
            {
                _payToStateProvinceAddress = value;
            }
        }

        public string PAYTOZIPPOSTALZONE
        {
            get
            {
                return _payToZipPostalZone;
            }
            set
            {
                _payToZipPostalZone = value;
            }
        }

        /// <summary>
        /// The qualifier and the product id are independent properties; nothing here requires one
        /// to be set when the other is.
        /// </summary>
        public string GENERICEQUIVALENTPRODUCTIDQUALIFIER
        {
            get
            {
                return _genericEquivalentProductIdQualifier;
            }
            set
            {
                _genericEquivalentProductIdQualifier = value;
            }
        }

        public string GENERICEQUIVALENTPRODUCTID
        {
            get
            {
                return _genericEquivalentProductId;
            }
            set
            {
                _genericEquivalentProductId = value;
            }
        }


        /// <summary>
        /// Prefix properties use the _NAME_FieldPrefix form of each data property's name. When
        /// renaming a data property, rename its prefix property as well so the pairing stays
        /// visible.
        /// </summary>
        public string _SEGMENTIDENTIFICATION_FieldPrefix
        {
            get
            {
                return _segmentIdentificationFieldPrefix;
            }
            set
            {
                _segmentIdentificationFieldPrefix = value;
            }
        }
        /// <summary>
        /// Prefixes are public and writable, so a caller can change a code for one object without
        /// touching the constructor defaults.
        /// </summary>
        public string _DATEOFINJURY_FieldPrefix
        {
            get
            {
                return _dateOfInjuryFieldPrefix;
            }
            set
            {
                _dateOfInjuryFieldPrefix = value;
            }
        }

        public string _EMPLOYERNAME_FieldPrefix
        {
            get
            {
                return _employerNameFieldPrefix;
            }
            set
            {
                _employerNameFieldPrefix = value;
            }
        }

        public string _EMPLOYERSTREETADDRESS_FieldPrefix
        {
            get
            {
                return _employerStreetAddressFieldPrefix;
            }
            set
            {
                _employerStreetAddressFieldPrefix = value;
            }
        }

        public string _EMPLOYERCITYADDRESS_FieldPrefix
        {
            get
            {
                return _employerCityAddressFieldPrefix;
            }
            set
            {
                _employerCityAddressFieldPrefix = value;
            }
        }

        public string _EMPLOYERSTATEPROVINCEADDRESS_FieldPrefix
        {
            get
            {
                return _employerStateProvinceAddressFieldPrefix;
            }
            set
            {
                _employerStateProvinceAddressFieldPrefix = value;
            }
        }

        public string _EMPLOYERZIPPOSTALZONE_FieldPrefix
        {
            get
            {
                return _employerZipPostalZoneFieldPrefix;
            }
            set
            {
                _employerZipPostalZoneFieldPrefix = value;
            }
        }

        public string _EMPLOYERPHONENUMBER_FieldPrefix
        {
            get
            {
                return _employerPhoneNumberFieldPrefix;
            }
            set
            {
                _employerPhoneNumberFieldPrefix = value;
            }
        }

        public string _EMPLOYERCONTACTNAME_FieldPrefix
        {
            get
            {
                return _employerContactNameFieldPrefix;
            }
            set
            {
                _employerContactNameFieldPrefix = value;
            }
        }

        public string _CARRIERID_FieldPrefix
        {
            get
            {
                return _carrierIdFieldPrefix;
            }
            set
            {
                _carrierIdFieldPrefix = value;
            }
        }

        public string _CLAIMREFERENCEID_FieldPrefix
        {
            get
            {
                return _claimReferenceIdFieldPrefix;
            }
            set
            {
                _claimReferenceIdFieldPrefix = value;
            }
        }

        public string _BILLINGENTITYTYPEINDICATOR_FieldPrefix
        {
            get
            {
                return _billingEntityTypeIndicatorFieldPrefix;
            }
            set
            {
                _billingEntityTypeIndicatorFieldPrefix = value;
            }
        }

        public string _PAYTOQUALIFIER_FieldPrefix
        {
            get
            {
                return _payToQualifierFieldPrefix;
            }
            set
            {
                _payToQualifierFieldPrefix = value;
            }
        }

        public string _PAYTOID_FieldPrefix
        {
            get
            {
                return _payToIdFieldPrefix;
            }
            set
            {
                _payToIdFieldPrefix = value;
            }
        }

        public string _PAYTONAME_FieldPrefix
        {
            get
            {
                return _payToNameFieldPrefix;
            }
            set
            {
                _payToNameFieldPrefix = value;
            }
        }

        public string _PAYTOSTREETADDRESS_FieldPrefix
        {
            get
            {
                return _payToStreetAddressFieldPrefix;
            }
            set
            {
                _payToStreetAddressFieldPrefix = value;
            }
        }

        public string _PAYTOCITYADDRESS_FieldPrefix
        {
            get
            {
                return _payToCityAddressFieldPrefix;
            }
            set
            {
                _payToCityAddressFieldPrefix = value;
            }
        }

        public string _PAYTOSTATEPROVINCEADDRESS_FieldPrefix
        {
            get
            {
                return _payToStateProvinceAddressFieldPrefix;
            }
            set
            {
                _payToStateProvinceAddressFieldPrefix = value;
            }
        }

        public string _PAYTOZIPPOSTALZONE_FieldPrefix
        {
            get
            {
                return _payToZipPostalZoneFieldPrefix;
            }
            set
            {
                _payToZipPostalZoneFieldPrefix = value;
            }
        }


        public string _GENERICEQUIVALENTPRODUCTIDQUALIFIER_FieldPrefix
        {
            get
            {
                return _genericEquivalentProductIdQualifierFieldPrefix;
            }
            set
            {
                _genericEquivalentProductIdQualifierFieldPrefix = value;
            }
        }

        /// <summary>
        /// Last prefix property of the class. A new data value needs its own prefix property like
        /// this one and an assignment in both constructors.
        /// </summary>
        public string _GENERICEQUIVALENTPRODUCTID_FieldPrefix
        {
            get
            {
                return _genericEquivalentProductIdFieldPrefix;
            }
            set
            {
                _genericEquivalentProductIdFieldPrefix = value;
            }
        }


    }
}
