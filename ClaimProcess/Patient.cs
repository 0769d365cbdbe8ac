/*
 * Holds one patient's values as settable strings, each with a matching prefix string, plus three
 * separator strings and a private General helper. The parameterless constructor fills in the
 * prefixes, an empty segment identification, the helper and an upper-case class name. The
 * three-argument constructor runs the same setup first and then stores the separators. Date of
 * birth is kept as a DateTime, read and written as an eight-character year-month-day string.
 * GetSegment hands a caller-supplied Type and this instance to General.GetSegment and returns
 * whatever that call produces.
 */
using System;

namespace GARLADOR.ClaimProcess
{
    public class Patient
    {
        /// <summary>
        /// The constructor sets this to an empty string, so it starts non-null. The other value
        /// fields stay null until a caller assigns them.
        /// </summary>
        private string _SEGMENTIDENTIFICATION;
        public string SEGMENTIDENTIFICATION { get { return _SEGMENTIDENTIFICATION; } set { _SEGMENTIDENTIFICATION = value; } }

        private string _PATIENTIDQUALIFIER;
        public string PATIENTIDQUALIFIER { get { return _PATIENTIDQUALIFIER; } set { _PATIENTIDQUALIFIER = value; } }

        private string _GROUPID;
        public string GROUPID { get { return _GROUPID; } set { _GROUPID = value; } }

        private string _CARDHOLDERID;
        public string CARDHOLDERID { get { return _CARDHOLDERID; } set { _CARDHOLDERID = value; } }

        private string _PATIENTID;
        public string PATIENTID { get { return _PATIENTID; } set { _PATIENTID = value; } }

        /// <summary>
        /// The getter joins year, month and day in that order, each passed through
        /// _General.AddStringToLeft with width 4, 2 and 2 and fill "0". The year test turns an
        /// unset date into an empty string. default(DateTime) is 0001-01-01, year 1 is not above
        /// 1700, so the result is string.Empty rather than digits.
        /// </summary>
        public string DATEOFBIRTH
        {
            get { return _DOB.Year > 1700 ? _General.AddStringToLeft(_DOB.Year.ToString(), 4, "0") + _General.AddStringToLeft(_DOB.Month.ToString(), 2, "0") + _General.AddStringToLeft(_DOB.Day.ToString(), 2, "0") : string.Empty; }
            set
            {
                // The setter expects at least eight leading digits in year, month, day order and
                // ignores anything after them. For "20010915", Substring(0,4)=2001,
                // Substring(4,2)=09 and Substring(6,2)=15 give midnight on 2001-09-15. A shorter
                // string makes Substring throw. Non-digits make Convert.ToInt32 throw, and a month
                // of 13 makes the DateTime constructor throw. A null value throws on
                // value.ToString(). On any of these throws, _DOB keeps its previous value.
                _DOB = new DateTime(Convert.ToInt32(value.ToString().Substring(0, 4)), Convert.ToInt32(value.ToString().Substring(4, 2)), Convert.ToInt32(value.ToString().Substring(6, 2)));
            }
        }
        /// <summary>
        /// This backing field is exposed publicly through _DOB. Assigning _DOB directly skips the
        /// string parsing above, but DATEOFBIRTH still formats whatever is stored here.
        /// </summary>
        private DateTime __DOB;
        public DateTime _DOB { get { return __DOB; } set { __DOB = value; } }
 
        private string _RELATIONSHIP;
        public string RELATIONSHIP { get { return _RELATIONSHIP; } set { _RELATIONSHIP = value; } }

        private string _PATIENTFIRSTNAME;
        public string PATIENTFIRSTNAME { get { return _PATIENTFIRSTNAME; } set { _PATIENTFIRSTNAME = value; } }

        private string _PATIENTLASTNAME;
        public string PATIENTLASTNAME { get { return _PATIENTLASTNAME; } set { _PATIENTLASTNAME = value; } }

        private string _HEALTHCAREID;
        public string HEALTHCAREID { get { return _HEALTHCAREID; } set { _HEALTHCAREID = value; } }

        private string _PATIENTGENDERCODE;
        public string PATIENTGENDERCODE { get { return _PATIENTGENDERCODE; } set { _PATIENTGENDERCODE = value; } }

        private string _MEDICALREASONREFERENCE;
        public string MEDICALREASONREFERENCE { get { return _MEDICALREASONREFERENCE; } set { _MEDICALREASONREFERENCE = value; } }

        private string _PATIENTSTREETADDRESS;
        public string PATIENTSTREETADDRESS { get { return _PATIENTSTREETADDRESS; } set { _PATIENTSTREETADDRESS = value; } }

        private string _PATIENTCITYADDRESS;
        public string PATIENTCITYADDRESS { get { return _PATIENTCITYADDRESS; } set { _PATIENTCITYADDRESS = value; } }

        private string _PATIENTSTATEPROVINCEADDRESS;
        public string PATIENTSTATEPROVINCEADDRESS { get { return _PATIENTSTATEPROVINCEADDRESS; } set { _PATIENTSTATEPROVINCEADDRESS = value; } }

        private string _PATIENTZIPPOSTALZONE;
        public string PATIENTZIPPOSTALZONE { get { return _PATIENTZIPPOSTALZONE; } set { _PATIENTZIPPOSTALZONE = value; } }

        private string _PATIENTPHONENUMBER;
        public string PATIENTPHONENUMBER { get { return _PATIENTPHONENUMBER; } set { _PATIENTPHONENUMBER = value; } }

        private string _PLACEOFSERVICE;
        public string PLACEOFSERVICE { get { return _PLACEOFSERVICE; } set { _PLACEOFSERVICE = value; } }

        private string _EMPLOYERID;
        public string EMPLOYERID { get { return _EMPLOYERID; } set { _EMPLOYERID = value; } }

        private string _SMOKERNONSMOKERCODE;
        public string SMOKERNONSMOKERCODE { get { return _SMOKERNONSMOKERCODE; } set { _SMOKERNONSMOKERCODE = value; } }

        private string _PREGNANCYINDICATOR;
        public string PREGNANCYINDICATOR { get { return _PREGNANCYINDICATOR; } set { _PREGNANCYINDICATOR = value; } }

        private string _PATIENTEMAILADDRESS;
        public string PATIENTEMAILADDRESS { get { return _PATIENTEMAILADDRESS; } set { _PATIENTEMAILADDRESS = value; } }

        private string _PATIENTRESIDENCE;
        public string PATIENTRESIDENCE { get { return _PATIENTRESIDENCE; } set { _PATIENTRESIDENCE = value; } }

        /// <summary>
        /// Each value property has a _FieldPrefix partner named after it. The constructor assigns
        /// every one of them, either a two-character code or an empty string, so none starts null.
        /// </summary>
        private string __GROUPID_FieldPrefix;
        public string _GROUPID_FieldPrefix { get { return __GROUPID_FieldPrefix; } set { __GROUPID_FieldPrefix = value; } }

        private string __CARDHOLDERID_FieldPrefix;
        public string _CARDHOLDERID_FieldPrefix { get { return __CARDHOLDERID_FieldPrefix; } set { __CARDHOLDERID_FieldPrefix = value; } }

        private string __PATIENTID_FieldPrefix;
        public string _PATIENTID_FieldPrefix { get { return __PATIENTID_FieldPrefix; } set { __PATIENTID_FieldPrefix = value; } }

        private string __DATEOFBIRTH_FieldPrefix;
        public string _DATEOFBIRTH_FieldPrefix { get { return __DATEOFBIRTH_FieldPrefix; } set { __DATEOFBIRTH_FieldPrefix = value; } }

        private string __RELATIONSHIP_FieldPrefix;
        public string _RELATIONSHIP_FieldPrefix { get { return __RELATIONSHIP_FieldPrefix; } set { __RELATIONSHIP_FieldPrefix = value; } }

        private string __PATIENTFIRSTNAME_FieldPrefix;
        public string _PATIENTFIRSTNAME_FieldPrefix { get { return __PATIENTFIRSTNAME_FieldPrefix; } set { __PATIENTFIRSTNAME_FieldPrefix = value; } }

        private string __PATIENTLASTNAME_FieldPrefix;
        public string _PATIENTLASTNAME_FieldPrefix { get { return __PATIENTLASTNAME_FieldPrefix; } set { __PATIENTLASTNAME_FieldPrefix = value; } }

        private string __HEALTHCAREID_FieldPrefix;
        public string _HEALTHCAREID_FieldPrefix { get { return __HEALTHCAREID_FieldPrefix; } set { __HEALTHCAREID_FieldPrefix = value; } }

        private string __PATIENTGENDERCODE_FieldPrefix;
        public string _PATIENTGENDERCODE_FieldPrefix { get { return __PATIENTGENDERCODE_FieldPrefix; } set { __PATIENTGENDERCODE_FieldPrefix = value; } }

        private string __MEDICALREASONREFERENCE_FieldPrefix;
        public string _MEDICALREASONREFERENCE_FieldPrefix { get { return __MEDICALREASONREFERENCE_FieldPrefix; } set { __MEDICALREASONREFERENCE_FieldPrefix = value; } }

        private string __SEGMENTIDENTIFICATION_FieldPrefix;
        public string _SEGMENTIDENTIFICATION_FieldPrefix { get { return __SEGMENTIDENTIFICATION_FieldPrefix; } set { __SEGMENTIDENTIFICATION_FieldPrefix = value; } }

        private string __PATIENTIDQUALIFIER_FieldPrefix;
        public string _PATIENTIDQUALIFIER_FieldPrefix { get { return __PATIENTIDQUALIFIER_FieldPrefix; } set { __PATIENTIDQUALIFIER_FieldPrefix = value; } }

        private string __PATIENTSTREETADDRESS_FieldPrefix;
        public string _PATIENTSTREETADDRESS_FieldPrefix { get { return __PATIENTSTREETADDRESS_FieldPrefix; } set { __PATIENTSTREETADDRESS_FieldPrefix = value; } }

        private string __PATIENTCITYADDRESS_FieldPrefix;
        public string _PATIENTCITYADDRESS_FieldPrefix { get { return __PATIENTCITYADDRESS_FieldPrefix; } set { __PATIENTCITYADDRESS_FieldPrefix = value; } }

        private string __PATIENTSTATEPROVINCEADDRESS_FieldPrefix;
        public string _PATIENTSTATEPROVINCEADDRESS_FieldPrefix { get { return __PATIENTSTATEPROVINCEADDRESS_FieldPrefix; } set { __PATIENTSTATEPROVINCEADDRESS_FieldPrefix = value; } }

        private string __PATIENTZIPPOSTALZONE_FieldPrefix;
        public string _PATIENTZIPPOSTALZONE_FieldPrefix { get { return __PATIENTZIPPOSTALZONE_FieldPrefix; } set { __PATIENTZIPPOSTALZONE_FieldPrefix = value; } }

        private string __PATIENTPHONENUMBER_FieldPrefix;
        public string _PATIENTPHONENUMBER_FieldPrefix { get { return __PATIENTPHONENUMBER_FieldPrefix; } set { __PATIENTPHONENUMBER_FieldPrefix = value; } }

        private string __PLACEOFSERVICE_FieldPrefix;
        public string _PLACEOFSERVICE_FieldPrefix { get { return __PLACEOFSERVICE_FieldPrefix; } set { __PLACEOFSERVICE_FieldPrefix = value; } }

        private string __EMPLOYERID_FieldPrefix;
        public string _EMPLOYERID_FieldPrefix { get { return __EMPLOYERID_FieldPrefix; } set { __EMPLOYERID_FieldPrefix = value; } }

        private string __SMOKERNONSMOKERCODE_FieldPrefix;
        public string _SMOKERNONSMOKERCODE_FieldPrefix { get { return __SMOKERNONSMOKERCODE_FieldPrefix; } set { __SMOKERNONSMOKERCODE_FieldPrefix = value; } }

        private string __PREGNANCYINDICATOR_FieldPrefix;
        public string _PREGNANCYINDICATOR_FieldPrefix { get { return __PREGNANCYINDICATOR_FieldPrefix; } set { __PREGNANCYINDICATOR_FieldPrefix = value; } }

        private string __PATIENTEMAILADDRESS_FieldPrefix;
        public string _PATIENTEMAILADDRESS_FieldPrefix { get { return __PATIENTEMAILADDRESS_FieldPrefix; } set { __PATIENTEMAILADDRESS_FieldPrefix = value; } }

        private string __PATIENTRESIDENCE_FieldPrefix;
        public string _PATIENTRESIDENCE_FieldPrefix { get { return __PATIENTRESIDENCE_FieldPrefix; } set { __PATIENTRESIDENCE_FieldPrefix = value; } }


        /// <summary>
        /// The three separators are assigned only by the three-argument constructor. An instance
        /// built with the parameterless constructor leaves them null.
        /// </summary>
        private string __FieldSeperator;
        public string _FieldSeperator { get { return __FieldSeperator; } set { __FieldSeperator = value; } }

        private string __SegmentSeperator;
        public string _SegmentSeperator { get { return __SegmentSeperator; } set { __SegmentSeperator = value; } }

        private string __GroupSeperator;
        public string _GroupSeperator { get { return __GroupSeperator; } set { __GroupSeperator = value; } }

        /// <summary>
        /// The helper is created in the parameterless constructor, which the other constructor also
        /// runs, so it is never null after construction. Its setter is private, so outside code
        /// cannot replace it. Both DATEOFBIRTH's getter and GetSegment depend on it.
        /// </summary>
        private General __General;
        private General _General { get { return __General; } set { __General = value; } }

        /// <summary>
        /// The constructor sets this to "PATIENT", the upper-cased literal.
        /// </summary>
        private string __ClassName;
        public string _ClassName { get { return __ClassName; } set { __ClassName = value; } }

        /// <summary>
        /// Nothing in this class assigns this value, so it stays null unless a caller sets it.
        /// </summary>
        private string __InValidResponseFor;
        public string _InValidResponseFor { get { return __InValidResponseFor; } set { __InValidResponseFor = value; } }



        /// <summary>
        /// Only the prefixes, SEGMENTIDENTIFICATION, the helper and the class name are set here.
        /// Every other value property, and the date (0001-01-01), keep their defaults.
        /// </summary>
        public Patient()
        {
            // The segment identification prefix is empty, unlike the address, phone, service,
            // employer, smoker, pregnancy, email and residence prefixes that follow. Those each
            // get a two-character code.
            _SEGMENTIDENTIFICATION_FieldPrefix = "";
            _PATIENTIDQUALIFIER_FieldPrefix = "CX";
            _PATIENTSTREETADDRESS_FieldPrefix = "CM";
            _PATIENTCITYADDRESS_FieldPrefix = "CN";
            _PATIENTSTATEPROVINCEADDRESS_FieldPrefix = "CO";
            _PATIENTZIPPOSTALZONE_FieldPrefix = "CP";
            _PATIENTPHONENUMBER_FieldPrefix = "CQ";
            _PLACEOFSERVICE_FieldPrefix = "C7";
            _EMPLOYERID_FieldPrefix = "CZ";
            _SMOKERNONSMOKERCODE_FieldPrefix = "1C";
            _PREGNANCYINDICATOR_FieldPrefix = "2C";
            _PATIENTEMAILADDRESS_FieldPrefix = "HN";
            _PATIENTRESIDENCE_FieldPrefix = "4X";

            // The ten fields from group id through medical reason reference all get empty prefixes
            // rather than codes.
            _GROUPID_FieldPrefix = "";
            _CARDHOLDERID_FieldPrefix = "";
            _PATIENTID_FieldPrefix = "";
            _DATEOFBIRTH_FieldPrefix = "";
            _RELATIONSHIP_FieldPrefix = "";
            _PATIENTFIRSTNAME_FieldPrefix = "";
            _PATIENTLASTNAME_FieldPrefix = "";
            _HEALTHCAREID_FieldPrefix = "";
            _PATIENTGENDERCODE_FieldPrefix = "";
            _MEDICALREASONREFERENCE_FieldPrefix = "";

            SEGMENTIDENTIFICATION = "";
            // The helper must exist before DATEOFBIRTH is read or GetSegment is called; both
            // dereference it.
            _General = new General();
            _ClassName = "Patient".ToUpper();
        }

        /// <summary>
        /// The parameter order is field, group, segment, which differs from the order the
        /// assignments below use. Callers must pass the group separator second. Because of the :
        /// this() chain, the prefixes and helper are in place before the separators are stored.
        /// </summary>
        public Patient(string FieldSep, string GroupSep, string SegmentSep)
            : this()
        {
            _FieldSeperator = FieldSep;
            _SegmentSeperator = SegmentSep;
            _GroupSeperator = GroupSep;
        }


        /// <summary>
        /// MyType is passed through unchanged together with this instance. Nothing here checks that
        /// MyType matches Patient. The returned string comes entirely from General.GetSegment.
        /// </summary>
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

    }
}
