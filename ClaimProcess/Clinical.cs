/*
 * Holds one clinical segment as string field values, each paired with a two-character prefix
 * property, together with the field, group and segment separators. The parameterless constructor
 * sets the segment identification to "13", assigns every prefix and creates a private General
 * helper. The three-argument constructor runs that constructor first and then stores the
 * separators. GetSegment passes a caller-supplied Type and this object to the helper's
 * GetSegmentForClinical and returns its string. Apart from the segment identification, no
 * constructor sets a field value, so every other value starts as null.
 */
#region Imports
using System;
#endregion

namespace GARLADOR.ClaimProcess
{
    public class Clinical
    {
        #region Const

        /// <summary>
        /// Sets the defaults every instance needs: the segment identification "13", a fresh General
        /// helper for GetSegment, and one prefix per field. _General has a private setter and only
        /// this constructor assigns it, so any constructed instance reaches GetSegment with a
        /// non-null helper.
        /// </summary>
        public Clinical()
        {
            SEGMENTIDENTIFICATION = "13";
            _General = new ClaimProcess.General();

            // Each value property below has its prefix assigned here, in the same order as the
            // properties. The prefixes are distinct within this class, and "AM" for segment
            // identification matches the other segment classes. Adding a field means adding a
            // value property, a prefix property and an assignment here.
            _SEGMENTIDENTIFICATION_FieldPrefix = "AM";
            _DIAGNOSISCODECOUNT_FieldPrefix = "VE";
            _DIAGNOSISCODEQUALIFIER_FieldPrefix = "WE";
            _DIAGNOSISCODE_FieldPrefix = "DO";
            _CLINICALINFORMATIONCOUNTER_FieldPrefix = "XE";
            _MEASUREMENTDATE_FieldPrefix = "ZE";
            _MEASUREMENTTIME_FieldPrefix = "H1";
            _MEASUREMENTDIMENSION_FieldPrefix = "H2";
            _MEASUREMENTUNIT_FieldPrefix = "H3";
            _MEASUREMENTVALUE_FieldPrefix = "H4";
        }

        /// <summary>
        /// The parameters arrive as field, group, segment, but the body assigns field, segment,
        /// group, so the group separator is the second argument. For example, new Clinical("a",
        /// "b", "c") gives _FieldSeperator "a", _GroupSeperator "b" and _SegmentSeperator "c". The
        /// chained this() call runs first, so the prefixes and helper already exist and nothing
        /// here overwrites them.
        /// </summary>
        public Clinical(string FieldSep, string GroupSep, string SegmentSep) : this()
        {
            _FieldSeperator = FieldSep;
            _SegmentSeperator = SegmentSep;
            _GroupSeperator = GroupSep;
        }

        #endregion

        #region Local Variables
        /// <summary>
        /// Backing stores for the three separators. They stay null after the parameterless
        /// constructor until a caller assigns the properties.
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
        /// The helper GetSegment delegates to. Each instance owns its own, created in the
        /// parameterless constructor.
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
        /// Neither constructor assigns this, so it stays null until a caller sets it.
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
        /// Returns whatever General.GetSegmentForClinical builds from MyType and this instance,
        /// including its values, prefixes and separators. The response segment classes call
        /// General.GetSegment, but this class calls the clinical-specific method.
        /// </summary>
        public string GetSegment(Type MyType)
        {
            return _General.GetSegmentForClinical(MyType, this);
        }
        #endregion

        #region Properties - Field Sequence
        /// <summary>
        /// Defaulted to "13" by the constructor; the public setter lets a caller replace it.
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
        /// The count is a string with no numeric check. Nothing links it to how many diagnosis
        /// fields are filled, and this class holds a single qualifier and a single code.
        /// </summary>
        string _DIAGNOSISCODECOUNT;
        public string DIAGNOSISCODECOUNT
        {
            get
            {
                return _DIAGNOSISCODECOUNT;
            }
            set
            {
                _DIAGNOSISCODECOUNT = value;
            }
        }

        /// <summary>
        /// Qualifier and code are stored separately with their own prefixes, WE and DO. Nothing
        /// here checks one against the other.
        /// </summary>
        string _DIAGNOSISCODEQUALIFIER;
        public string DIAGNOSISCODEQUALIFIER
        {
            get
            {
                return _DIAGNOSISCODEQUALIFIER;
            }
            set
            {
                _DIAGNOSISCODEQUALIFIER = value;
            }
        }

        string _DIAGNOSISCODE;
        public string DIAGNOSISCODE
        {
            get
            {
                return _DIAGNOSISCODE;
            }
            set
            {
                _DIAGNOSISCODE = value;
            }
        }

        /// <summary>
        /// Stored as text like every other field, so a value such as "01" keeps its leading zero.
        /// </summary>
        string _CLINICALINFORMATIONCOUNTER;
        public string CLINICALINFORMATIONCOUNTER
        {
            get
            {
                return _CLINICALINFORMATIONCOUNTER;
            }
            set
            {
                _CLINICALINFORMATIONCOUNTER = value;
            }
        }

        /// <summary>
        /// Date and time are held as separate strings with their own prefixes, ZE and H1. No
        /// parsing or format check is done on either.
        /// </summary>
        string _MEASUREMENTDATE;
        public string MEASUREMENTDATE
        {
            get
            {
                return _MEASUREMENTDATE;
            }
            set
            {
                _MEASUREMENTDATE = value;
            }
        }

        string _MEASUREMENTTIME;
        public string MEASUREMENTTIME
        {
            get
            {
                return _MEASUREMENTTIME;
            }
            set
            {
                _MEASUREMENTTIME = value;
            }
        }

        /// <summary>
        /// Dimension, unit and value are three independent strings. The class does not tie a value
        /// to its unit or dimension.
        /// </summary>
        string _MEASUREMENTDIMENSION;
        public string MEASUREMENTDIMENSION
        {
            get
            {
                return _MEASUREMENTDIMENSION;
            }
            set
            {
                _MEASUREMENTDIMENSION = value;
            }
        }

        string _MEASUREMENTUNIT;
        public string MEASUREMENTUNIT
        {
            get
            {
                return _MEASUREMENTUNIT;
            }
            set
            {
                _MEASUREMENTUNIT = value;
            }
        }

        string _MEASUREMENTVALUE;
        public string MEASUREMENTVALUE
        {
            get
            {
                return _MEASUREMENTVALUE;
            }
            set
            {
                _MEASUREMENTVALUE = value;
            }
        }
        #endregion

        #region Properties - Field Prefix
        /// <summary>
        /// Prefix properties are public and settable, so the constructor values are only defaults
        /// that a caller may change after construction.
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

        string __DIAGNOSISCODECOUNT_FieldPrefix;
        public string _DIAGNOSISCODECOUNT_FieldPrefix
        {
            get
            {
                return __DIAGNOSISCODECOUNT_FieldPrefix;
            }
            set
            {
                __DIAGNOSISCODECOUNT_FieldPrefix = value;
            }
        }

        string __DIAGNOSISCODEQUALIFIER_FieldPrefix;
        public string _DIAGNOSISCODEQUALIFIER_FieldPrefix
        {
            get
            {
                return __DIAGNOSISCODEQUALIFIER_FieldPrefix;
            }
            set
            {
                __DIAGNOSISCODEQUALIFIER_FieldPrefix = value;
            }
        }

        string __DIAGNOSISCODE_FieldPrefix;
        public string _DIAGNOSISCODE_FieldPrefix
        {
            get
            {
                return __DIAGNOSISCODE_FieldPrefix;
            }
            set
            {
                __DIAGNOSISCODE_FieldPrefix = value;
            }
        }

        string __CLINICALINFORMATIONCOUNTER_FieldPrefix;
        public string _CLINICALINFORMATIONCOUNTER_FieldPrefix
        {
            get
            {
                return __CLINICALINFORMATIONCOUNTER_FieldPrefix;
            }
            set
            {
                __CLINICALINFORMATIONCOUNTER_FieldPrefix = value;
            }
        }

        string __MEASUREMENTDATE_FieldPrefix;
        public string _MEASUREMENTDATE_FieldPrefix
        {
            get
            {
                return __MEASUREMENTDATE_FieldPrefix;
            }
            set
            {
                __MEASUREMENTDATE_FieldPrefix = value;
            }
        }

        string __MEASUREMENTTIME_FieldPrefix;
        public string _MEASUREMENTTIME_FieldPrefix
        {
            get
            {
                return __MEASUREMENTTIME_FieldPrefix;
            }
            set
            {
                __MEASUREMENTTIME_FieldPrefix = value;
            }
        }

        string __MEASUREMENTDIMENSION_FieldPrefix;
        public string _MEASUREMENTDIMENSION_FieldPrefix
        {
            get
            {
                return __MEASUREMENTDIMENSION_FieldPrefix;
            }
            set
            {
                __MEASUREMENTDIMENSION_FieldPrefix = value;
            }
        }

        string __MEASUREMENTUNIT_FieldPrefix;
        public string _MEASUREMENTUNIT_FieldPrefix
        {
            get
            {
                return __MEASUREMENTUNIT_FieldPrefix;
            }
            set
            {
                __MEASUREMENTUNIT_FieldPrefix = value;
            }
        }

        /// <summary>
        /// Last prefix pair; its default "H4" completes the H1 to H4 run assigned to time,
        /// dimension, unit and value.
        /// </summary>
        string __MEASUREMENTVALUE_FieldPrefix;
        public string _MEASUREMENTVALUE_FieldPrefix
        {
            get
            {
                return __MEASUREMENTVALUE_FieldPrefix;
            }
            set
            {
                __MEASUREMENTVALUE_FieldPrefix = value;
            }
        }
        #endregion
    }
}
