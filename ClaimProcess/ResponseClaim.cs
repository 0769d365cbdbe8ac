/*
 * Holds one response claim segment as string field values, each paired with a two-character
 * prefix, together with the field, group and segment separators. The parameterless constructor
 * sets the segment identification to "22", assigns every prefix and creates the private General
 * helper. The three-argument constructor runs it first and then stores the separators. GetSegment
 * hands a caller-supplied Type and this instance to General.GetSegment and returns the resulting
 * string. Apart from the segment identification, neither constructor sets a field value, so the
 * rest start as null.
 */
#region Imports
using System;
#endregion

namespace GARLADOR.ClaimProcess
{
    public class ResponseClaim
    {
        #region Const

        /// <summary>
        /// Every instance gets its own General helper here. _General's setter is private and
        /// nothing else assigns it, so GetSegment never finds it null after construction.
        /// </summary>
        public ResponseClaim()
        {
            SEGMENTIDENTIFICATION = "22";
            _General = new ClaimProcess.General();

            // Ten prefixes are assigned, one per value property, all distinct within this class
            // and in the same order as the properties. "AM" for segment identification matches the
            // other segment classes. A new field needs a value property, a prefix property and an
            // assignment here.
            _SEGMENTIDENTIFICATION_FieldPrefix = "AM";
            _PRESCRIPTIONSERVICEREFERENCENUMBERQUALIFIER_FieldPrefix = "EM";
            _PRESCRIPTIONSERVICEREFERENCENUMBER_FieldPrefix = "D2";
            _PREFERREDPRODUCTCOUNT_FieldPrefix = "9F";
            _PREFERREDPRODUCTIDQUALIFIER_FieldPrefix = "AP";
            _PREFERREDPRODUCTID_FieldPrefix = "AR";
            _PREFERREDPRODUCTINCENTIVE_FieldPrefix = "AS";
            _PREFERREDPRODUCTCOSTSHAREINCENTIVE_FieldPrefix = "AT";
            _PREFERREDPRODUCTDESCRIPTION_FieldPrefix = "AU";
            _MEDICAIDSUBROGATIONINTERNALCONTROLNUMBERTRANSACTIONCONTROLNUMBERICNTCN_FieldPrefix = "N4";
        }

        /// <summary>
        /// The arguments arrive as field, group, segment, while the body assigns field, segment,
        /// group, so the group separator is the second argument. For example, new
        /// ResponseClaim("x", "y", "z") leaves _GroupSeperator "y" and _SegmentSeperator "z". The
        /// chained this() call runs first, so the defaults it sets survive.
        /// </summary>
        public ResponseClaim(string FieldSep, string GroupSep, string SegmentSep) : this()
        {
            _FieldSeperator = FieldSep;
            _SegmentSeperator = SegmentSep;
            _GroupSeperator = GroupSep;
        }

        #endregion

        #region Local Variables
        /// <summary>
        /// Separator storage. It is null after the parameterless constructor until a caller assigns
        /// the properties.
        /// </summary>
        string _FieldSep;
        string _SegmentSep;
        string _GroupSep;
        #endregion

        #region Properties - General Values
        public string _FieldSeperator
        {
            get
            {
                return _FieldSep;
            }
            set
            {
                _FieldSep = value;
            }
        }
        public string _SegmentSeperator
        {
            get
            {
                return _SegmentSep;
            }
            set
            {
                _SegmentSep = value;
            }
        }
        public string _GroupSeperator
        {
            get
            {
                return _GroupSep;
            }
            set
            {
                _GroupSep = value;
            }
        }
        /// <summary>
        /// Private field behind a private setter, so only the constructor decides which General
        /// instance GetSegment uses.
        /// </summary>
        General __General;
        private General _General
        {
            get
            {
                return __General;
            }
            set
            {
                __General = value;
            }
        }
        /// <summary>
        /// Left null by both constructors; it holds a value only after a caller assigns one.
        /// </summary>
        string __InValidResponseFor;
        public string _InValidResponseFor
        {
            get
            {
                return __InValidResponseFor;
            }
            set
            {
                __InValidResponseFor = value;
            }
        }
        /// <summary>
        /// Passes MyType and this whole object, with its values, prefixes and separators, to
        /// General.GetSegment. The other-payers segment class makes the same call, while the
        /// clinical class uses a separate method.
        /// </summary>
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }
        #endregion

        #region Properties - Field Sequence
        /// <summary>
        /// Defaulted to "22" in the constructor; the public setter lets a caller replace it.
        /// </summary>
        string _SEGMENTIDENTIFICATION;
        public string SEGMENTIDENTIFICATION
        {
            get
            {
                return _SEGMENTIDENTIFICATION;
            }
            set
            {
                _SEGMENTIDENTIFICATION = value;
            }
        }

        /// <summary>
        /// Qualifier and reference number are separate strings with their own prefixes, EM and D2.
        /// Nothing here checks that they agree.
        /// </summary>
        string _PRESCRIPTIONSERVICEREFERENCENUMBERQUALIFIER;
        public string PRESCRIPTIONSERVICEREFERENCENUMBERQUALIFIER
        {
            get
            {
                return _PRESCRIPTIONSERVICEREFERENCENUMBERQUALIFIER;
            }
            set
            {
                _PRESCRIPTIONSERVICEREFERENCENUMBERQUALIFIER = value;
            }
        }

        string _PRESCRIPTIONSERVICEREFERENCENUMBER;
        public string PRESCRIPTIONSERVICEREFERENCENUMBER
        {
            get
            {
                return _PRESCRIPTIONSERVICEREFERENCENUMBER;
            }
            set
            {
                _PRESCRIPTIONSERVICEREFERENCENUMBER = value;
            }
        }

        /// <summary>
        /// The count is stored as a string like every other field, so no numeric range is enforced.
        /// It is not tied to how many product fields are filled, and this class holds only one set
        /// of preferred-product fields.
        /// </summary>
        string _PREFERREDPRODUCTCOUNT;
        public string PREFERREDPRODUCTCOUNT
        {
            get
            {
                return _PREFERREDPRODUCTCOUNT;
            }
            set
            {
                _PREFERREDPRODUCTCOUNT = value;
            }
        }

        string _PREFERREDPRODUCTIDQUALIFIER;
        public string PREFERREDPRODUCTIDQUALIFIER
        {
            get
            {
                return _PREFERREDPRODUCTIDQUALIFIER;
            }
            set
            {
                _PREFERREDPRODUCTIDQUALIFIER = value;
            }
        }

        string _PREFERREDPRODUCTID;
        public string PREFERREDPRODUCTID
        {
            get
            {
                return _PREFERREDPRODUCTID;
            }
            set
            {
                _PREFERREDPRODUCTID = value;
            }
        }

        /// <summary>
        /// Incentive and cost-share incentive are plain strings, so any amount formatting is
        /// whatever the caller stored.
        /// </summary>
        string _PREFERREDPRODUCTINCENTIVE;
        public string PREFERREDPRODUCTINCENTIVE
        {
            get
            {
                return _PREFERREDPRODUCTINCENTIVE;
            }
            set
            {
                _PREFERREDPRODUCTINCENTIVE = value;
            }
        }

        string _PREFERREDPRODUCTCOSTSHAREINCENTIVE;
        public string PREFERREDPRODUCTCOSTSHAREINCENTIVE
        {
            get
            {
                return _PREFERREDPRODUCTCOSTSHAREINCENTIVE;
            }
            set
            {
                _PREFERREDPRODUCTCOSTSHAREINCENTIVE = value;
            }
        }

        string _PREFERREDPRODUCTDESCRIPTION;
        public string PREFERREDPRODUCTDESCRIPTION
        {
            get
            {
                return _PREFERREDPRODUCTDESCRIPTION;
            }
            set
            {
                _PREFERREDPRODUCTDESCRIPTION = value;
            }
        }

        /// <summary>
        /// The longest-named field follows the same pattern as the others. Its prefix property is
        /// this name with _FieldPrefix appended, defaulted to "N4".
        /// </summary>
        string _MEDICAIDSUBROGATIONINTERNALCONTROLNUMBERTRANSACTIONCONTROLNUMBERICNTCN;
        public string MEDICAIDSUBROGATIONINTERNALCONTROLNUMBERTRANSACTIONCONTROLNUMBERICNTCN
        {
            get
            {
                return _MEDICAIDSUBROGATIONINTERNALCONTROLNUMBERTRANSACTIONCONTROLNUMBERICNTCN;
            }
            set
            {
                _MEDICAIDSUBROGATIONINTERNALCONTROLNUMBERTRANSACTIONCONTROLNUMBERICNTCN = value;
            }
        }
        #endregion

        #region Properties - Field Prefix
        /// <summary>
        /// Prefix properties are public and settable. The constructor values are only starting
        /// points, and a caller can change any of them later.
        /// </summary>
        string __SEGMENTIDENTIFICATION_FieldPrefix;
        public string _SEGMENTIDENTIFICATION_FieldPrefix
        {
            get
            {
                return __SEGMENTIDENTIFICATION_FieldPrefix;
            }
            set
            {
                __SEGMENTIDENTIFICATION_FieldPrefix = value;
            }
        }

        string __PRESCRIPTIONSERVICEREFERENCENUMBERQUALIFIER_FieldPrefix;
        public string _PRESCRIPTIONSERVICEREFERENCENUMBERQUALIFIER_FieldPrefix
        {
            get
            {
                return __PRESCRIPTIONSERVICEREFERENCENUMBERQUALIFIER_FieldPrefix;
            }
            set
            {
                __PRESCRIPTIONSERVICEREFERENCENUMBERQUALIFIER_FieldPrefix = value;
            }
        }

        string __PRESCRIPTIONSERVICEREFERENCENUMBER_FieldPrefix;
        public string _PRESCRIPTIONSERVICEREFERENCENUMBER_FieldPrefix
        {
            get
            {
                return __PRESCRIPTIONSERVICEREFERENCENUMBER_FieldPrefix;
            }
            set
            {
                __PRESCRIPTIONSERVICEREFERENCENUMBER_FieldPrefix = value;
            }
        }

        string __PREFERREDPRODUCTCOUNT_FieldPrefix;
        public string _PREFERREDPRODUCTCOUNT_FieldPrefix
        {
            get
            {
                return __PREFERREDPRODUCTCOUNT_FieldPrefix;
            }
            set
            {
                __PREFERREDPRODUCTCOUNT_FieldPrefix = value;
            }
        }

        string __PREFERREDPRODUCTIDQUALIFIER_FieldPrefix;
        public string _PREFERREDPRODUCTIDQUALIFIER_FieldPrefix
        {
            get
            {
                return __PREFERREDPRODUCTIDQUALIFIER_FieldPrefix;
            }
            set
            {
                __PREFERREDPRODUCTIDQUALIFIER_FieldPrefix = value;
            }
        }

        string __PREFERREDPRODUCTID_FieldPrefix;
        public string _PREFERREDPRODUCTID_FieldPrefix
        {
            get
            {
                return __PREFERREDPRODUCTID_FieldPrefix;
            }
            set
            {
                __PREFERREDPRODUCTID_FieldPrefix = value;
            }
        }

        string __PREFERREDPRODUCTINCENTIVE_FieldPrefix;
        public string _PREFERREDPRODUCTINCENTIVE_FieldPrefix
        {
            get
            {
                return __PREFERREDPRODUCTINCENTIVE_FieldPrefix;
            }
            set
            {
                __PREFERREDPRODUCTINCENTIVE_FieldPrefix = value;
            }
        }

        string __PREFERREDPRODUCTCOSTSHAREINCENTIVE_FieldPrefix;
        public string _PREFERREDPRODUCTCOSTSHAREINCENTIVE_FieldPrefix
        {
            get
            {
                return __PREFERREDPRODUCTCOSTSHAREINCENTIVE_FieldPrefix;
            }
            set
            {
                __PREFERREDPRODUCTCOSTSHAREINCENTIVE_FieldPrefix = value;
            }
        }

        string __PREFERREDPRODUCTDESCRIPTION_FieldPrefix;
        public string _PREFERREDPRODUCTDESCRIPTION_FieldPrefix
        {
            get
            {
                return __PREFERREDPRODUCTDESCRIPTION_FieldPrefix;
            }
            set
            {
                __PREFERREDPRODUCTDESCRIPTION_FieldPrefix = value;
            }
        }

        /// <summary>
        /// Last prefix property, pairing with the last value property above.
        /// </summary>
        string __MEDICAIDSUBROGATIONINTERNALCONTROLNUMBERTRANSACTIONCONTROLNUMBERICNTCN_FieldPrefix;
        public string _MEDICAIDSUBROGATIONINTERNALCONTROLNUMBERTRANSACTIONCONTROLNUMBERICNTCN_FieldPrefix
        {
            get
            {
                return __MEDICAIDSUBROGATIONINTERNALCONTROLNUMBERTRANSACTIONCONTROLNUMBERICNTCN_FieldPrefix;
            }
            set
            {
                __MEDICAIDSUBROGATIONINTERNALCONTROLNUMBERTRANSACTIONCONTROLNUMBERICNTCN_FieldPrefix = value;
            }
        }
        #endregion
    }
}
