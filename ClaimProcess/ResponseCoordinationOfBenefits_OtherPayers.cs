/*
 * Holds one other-payers coordination segment: thirteen string value properties, each with a
 * two-character prefix property, plus the three separators. The parameterless constructor sets the
 * segment identification to "28", fills in every prefix and creates a private General helper. The
 * three-argument constructor chains to it and then records the separators. GetSegment gives a
 * caller-supplied Type and this object to General.GetSegment and returns its string. Apart from
 * the segment identification, all values start null because no constructor sets them.
 */
#region Imports
using System;
#endregion

namespace GARLADOR.ClaimProcess
{
    public class ResponseCoordinationOfBenefits_OtherPayers
    {
        #region Const
        /// <summary>
        /// Creates the defaults every instance needs before any caller code runs. The General
        /// helper built here is the only one this instance uses, because the _General setter is
        /// private and only this constructor assigns it.
        /// </summary>
        public ResponseCoordinationOfBenefits_OtherPayers()
        {
            SEGMENTIDENTIFICATION = "28";

            _General = new ClaimProcess.General();

            // Thirteen prefixes are assigned, one per value property, in the same order as the
            // properties below and all distinct within this class. "AM" for segment identification
            // is shared with the other segment classes. Adding a field needs a value property, a
            // prefix property and a line here.
            _SEGMENTIDENTIFICATION_FieldPrefix = "AM";
            _OTHERPAYERIDCOUNT_FieldPrefix = "NT";
            _OTHERPAYERCOVERAGETYPE_FieldPrefix = "5C";
            _OTHERPAYERIDQUALIFIER_FieldPrefix = "6C";
            _OTHERPAYERID_FieldPrefix = "7C";
            _OTHERPAYERPROCESSORCONTROLNUMBER_FieldPrefix = "MH";
            _OTHERPAYERCARDHOLDERID_FieldPrefix = "NU";
            _OTHERPAYERGROUPID_FieldPrefix = "MJ";
            _OTHERPAYERPERSONCODE_FieldPrefix = "UV";
            _OTHERPAYERHELPDESKPHONENUMBER_FieldPrefix = "UB";
            _OTHERPAYERPATIENTRELATIONSHIPCODE_FieldPrefix = "UW";
            _OTHERPAYERBENEFITEFFECTIVEDATE_FieldPrefix = "UX";
            _OTHERPAYERBENEFITTERMINATIONDATE_FieldPrefix = "UY";
        }

        /// <summary>
        /// The arguments come as field, group, segment but are assigned as field, segment, group,
        /// so the group separator is the middle argument. With ("f", "g", "s"), the group separator
        /// becomes "g" and the segment separator "s". this() runs first, so the prefixes and helper
        /// are already in place.
        /// </summary>
        public ResponseCoordinationOfBenefits_OtherPayers(string FieldSep, string GroupSep, string SegmentSep) : this()
        {
            _FieldSeperator = FieldSep;
            _SegmentSeperator = SegmentSep;
            _GroupSeperator = GroupSep;
        }
        #endregion

        #region Local Variables
        /// <summary>
        /// Separator backing fields. They are null unless the three-argument constructor or a
        /// property setter fills them.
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
        /// Helper that GetSegment delegates to. It is set once in the constructor and cannot be
        /// replaced from outside.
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
        /// No constructor sets it; it holds only what a caller stores.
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
        /// Makes the same General.GetSegment call as the response claim class. This instance is
        /// passed whole, so its values, prefixes and separators all reach the helper together with
        /// MyType.
        /// </summary>
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }
        #endregion

        #region Properties - Field Sequence
        /// <summary>
        /// Defaults to "28"; the public setter allows a caller to replace it after construction.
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
        /// The count is a plain string with no range check. This class holds a single set of
        /// other-payer fields whatever value is stored here.
        /// </summary>
        string _OTHERPAYERIDCOUNT;
        public string OTHERPAYERIDCOUNT
        {
            get
            {
                return _OTHERPAYERIDCOUNT;
            }
            set
            {
                _OTHERPAYERIDCOUNT = value;
            }
        }

        string _OTHERPAYERCOVERAGETYPE;
        public string OTHERPAYERCOVERAGETYPE
        {
            get
            {
                return _OTHERPAYERCOVERAGETYPE;
            }
            set
            {
                _OTHERPAYERCOVERAGETYPE = value;
            }
        }

        /// <summary>
        /// Qualifier and ID are separate strings with separate prefixes, 6C and 7C. Nothing here
        /// keeps them consistent with each other.
        /// </summary>
        string _OTHERPAYERIDQUALIFIER;
        public string OTHERPAYERIDQUALIFIER
        {
            get
            {
                return _OTHERPAYERIDQUALIFIER;
            }
            set
            {
                _OTHERPAYERIDQUALIFIER = value;
            }
        }

        string _OTHERPAYERID;
        public string OTHERPAYERID
        {
            get
            {
                return _OTHERPAYERID;
            }
            set
            {
                _OTHERPAYERID = value;
            }
        }

        /// <summary>
        /// Processor control number, cardholder ID and group ID are independent strings. No length
        /// or character checks are made on set.
        /// </summary>
        string _OTHERPAYERPROCESSORCONTROLNUMBER;
        public string OTHERPAYERPROCESSORCONTROLNUMBER
        {
            get
            {
                return _OTHERPAYERPROCESSORCONTROLNUMBER;
            }
            set
            {
                _OTHERPAYERPROCESSORCONTROLNUMBER = value;
            }
        }

        string _OTHERPAYERCARDHOLDERID;
        public string OTHERPAYERCARDHOLDERID
        {
            get
            {
                return _OTHERPAYERCARDHOLDERID;
            }
            set
            {
                _OTHERPAYERCARDHOLDERID = value;
            }
        }

        string _OTHERPAYERGROUPID;
        public string OTHERPAYERGROUPID
        {
            get
            {
                return _OTHERPAYERGROUPID;
            }
            set
            {
                _OTHERPAYERGROUPID = value;
            }
        }

        string _OTHERPAYERPERSONCODE;
        public string OTHERPAYERPERSONCODE
        {
            get
            {
                return _OTHERPAYERPERSONCODE;
            }
            set
            {
                _OTHERPAYERPERSONCODE = value;
            }
        }

        /// <summary>
        /// The phone number is kept as a string, so leading zeros and any punctuation pass through
        /// unchanged.
        /// </summary>
        string _OTHERPAYERHELPDESKPHONENUMBER;
        public string OTHERPAYERHELPDESKPHONENUMBER
        {
            get
            {
                return _OTHERPAYERHELPDESKPHONENUMBER;
            }
            set
            {
                _OTHERPAYERHELPDESKPHONENUMBER = value;
            }
        }

        /// <summary>
        /// The relationship code is stored as text, so a value like "01" keeps its leading zero.
        /// </summary>
        string _OTHERPAYERPATIENTRELATIONSHIPCODE;
        public string OTHERPAYERPATIENTRELATIONSHIPCODE
        {
            get
            {
                return _OTHERPAYERPATIENTRELATIONSHIPCODE;
            }
            set
            {
                _OTHERPAYERPATIENTRELATIONSHIPCODE = value;
            }
        }

        /// <summary>
        /// Effective and termination dates are strings with no date parsing and no ordering check
        /// between the two. Each is stored exactly as given.
        /// </summary>
        string _OTHERPAYERBENEFITEFFECTIVEDATE;
        public string OTHERPAYERBENEFITEFFECTIVEDATE
        {
            get
            {
                return _OTHERPAYERBENEFITEFFECTIVEDATE;
            }
            set
            {
                _OTHERPAYERBENEFITEFFECTIVEDATE = value;
            }
        }

        string _OTHERPAYERBENEFITTERMINATIONDATE;
        public string OTHERPAYERBENEFITTERMINATIONDATE
        {
            get
            {
                return _OTHERPAYERBENEFITTERMINATIONDATE;
            }
            set
            {
                _OTHERPAYERBENEFITTERMINATIONDATE = value;
            }
        }
        #endregion

        #region Properties - Field Prefix
        /// <summary>
        /// Prefixes are public and settable; the constructor only supplies their starting values.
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

        /// <summary>
        /// Each prefix property's name is its value property's name with a leading underscore and
        /// _FieldPrefix appended. That pattern pairs them throughout this region.
        /// </summary>
        string __OTHERPAYERIDCOUNT_FieldPrefix;
        public string _OTHERPAYERIDCOUNT_FieldPrefix
        {
            get
            {
                return __OTHERPAYERIDCOUNT_FieldPrefix;
            }
            set
            {
                __OTHERPAYERIDCOUNT_FieldPrefix = value;
            }
        }

        string __OTHERPAYERCOVERAGETYPE_FieldPrefix;
        public string _OTHERPAYERCOVERAGETYPE_FieldPrefix
        {
            get
            {
                return __OTHERPAYERCOVERAGETYPE_FieldPrefix;
            }
            set
            {
                __OTHERPAYERCOVERAGETYPE_FieldPrefix = value;
            }
        }

        string __OTHERPAYERIDQUALIFIER_FieldPrefix;
        public string _OTHERPAYERIDQUALIFIER_FieldPrefix
        {
            get
            {
                return __OTHERPAYERIDQUALIFIER_FieldPrefix;
            }
            set
            {
                __OTHERPAYERIDQUALIFIER_FieldPrefix = value;
            }
        }

        string __OTHERPAYERID_FieldPrefix;
        public string _OTHERPAYERID_FieldPrefix
        {
            get
            {
                return __OTHERPAYERID_FieldPrefix;
            }
            set
            {
                __OTHERPAYERID_FieldPrefix = value;
            }
        }

        string __OTHERPAYERPROCESSORCONTROLNUMBER_FieldPrefix;
        public string _OTHERPAYERPROCESSORCONTROLNUMBER_FieldPrefix
        {
            get
            {
                return __OTHERPAYERPROCESSORCONTROLNUMBER_FieldPrefix;
            }
            set
            {
                __OTHERPAYERPROCESSORCONTROLNUMBER_FieldPrefix = value;
            }
        }

        string __OTHERPAYERCARDHOLDERID_FieldPrefix;
        public string _OTHERPAYERCARDHOLDERID_FieldPrefix
        {
            get
            {
                return __OTHERPAYERCARDHOLDERID_FieldPrefix;
            }
            set
            {
                __OTHERPAYERCARDHOLDERID_FieldPrefix = value;
            }
        }

        string __OTHERPAYERGROUPID_FieldPrefix;
        public string _OTHERPAYERGROUPID_FieldPrefix
        {
            get
            {
                return __OTHERPAYERGROUPID_FieldPrefix;
            }
            set
            {
                __OTHERPAYERGROUPID_FieldPrefix = value;
            }
        }

        string __OTHERPAYERPERSONCODE_FieldPrefix;
        public string _OTHERPAYERPERSONCODE_FieldPrefix
        {
            get
            {
                return __OTHERPAYERPERSONCODE_FieldPrefix;
            }
            set
            {
                __OTHERPAYERPERSONCODE_FieldPrefix = value;
            }
        }

        string __OTHERPAYERHELPDESKPHONENUMBER_FieldPrefix;
        public string _OTHERPAYERHELPDESKPHONENUMBER_FieldPrefix
        {
            get
            {
                return __OTHERPAYERHELPDESKPHONENUMBER_FieldPrefix;
            }
            set
            {
                __OTHERPAYERHELPDESKPHONENUMBER_FieldPrefix = value;
            }
        }

        string __OTHERPAYERPATIENTRELATIONSHIPCODE_FieldPrefix;
        public string _OTHERPAYERPATIENTRELATIONSHIPCODE_FieldPrefix
        {
            get
            {
                return __OTHERPAYERPATIENTRELATIONSHIPCODE_FieldPrefix;
            }
            set
            {
                __OTHERPAYERPATIENTRELATIONSHIPCODE_FieldPrefix = value;
            }
        }

        string __OTHERPAYERBENEFITEFFECTIVEDATE_FieldPrefix;
        public string _OTHERPAYERBENEFITEFFECTIVEDATE_FieldPrefix
        {
            get
            {
                return __OTHERPAYERBENEFITEFFECTIVEDATE_FieldPrefix;
            }
            set
            {
                __OTHERPAYERBENEFITEFFECTIVEDATE_FieldPrefix = value;
            }
        }

        /// <summary>
        /// Final prefix pair, defaulted to "UY" and matching OTHERPAYERBENEFITTERMINATIONDATE.
        /// </summary>
        string __OTHERPAYERBENEFITTERMINATIONDATE_FieldPrefix;
        public string _OTHERPAYERBENEFITTERMINATIONDATE_FieldPrefix
        {
            get
            {
                return __OTHERPAYERBENEFITTERMINATIONDATE_FieldPrefix;
            }
            set
            {
                __OTHERPAYERBENEFITTERMINATIONDATE_FieldPrefix = value;
            }
        }
        #endregion
    }
}
