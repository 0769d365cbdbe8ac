/*
 * Holds the values of one request segment as string properties. Each property is paired with a
 * two-character prefix property whose name adds a leading underscore and a _FieldPrefix suffix.
 * The default constructor fills every prefix and the segment identifier, and the three-argument
 * constructor runs it first and then stores the field, group and segment separators. GetSegment
 * hands this object and a caller-supplied Type to the General instance created in the constructor,
 * so the text returned comes from General's GetSegment. Every data property except
 * SEGMENTIDENTIFICATION stays null until a caller sets it.
 */
using System;

namespace GARLADOR.ClaimProcess
{
	public class PriorAuthorization
	{
		/// <summary>
		/// Among the data fields, only SEGMENTIDENTIFICATION gets a value here. The three
		/// separators are set only by the three-argument overload, so they remain null when this
		/// constructor is used alone.
		/// </summary>
		public PriorAuthorization()
		{
			SEGMENTIDENTIFICATION = "12";

			// GetSegment dereferences _General, so it must exist before that call. Both
			// constructors reach this line, the overload through this().
			_General=new General ();

			// Fourteen prefixes are assigned, one for each of the fourteen properties in the
			// Fields region. Each is set on the property whose name matches the data field's name
			// plus the underscore and suffix, which keeps the pairing one to one.
			_SEGMENTIDENTIFICATION_FieldPrefix="AM";
			_REQUESTTYPE_FieldPrefix="PA";
			_REQUESTPERIODDATEBEGIN_FieldPrefix="PB";
			_REQUESTPERIODDATEEND_FieldPrefix="PC";
			_BASISOFREQUEST_FieldPrefix="PD";
			_AUTHORIZEDREPRESENTATIVEFIRSTNAME_FieldPrefix="PE";
			_AUTHORIZEDREPRESENTATIVELASTNAME_FieldPrefix="PF";
			_AUTHORIZEDREPRESENTATIVESTREETADDRESS_FieldPrefix="PG";
			_AUTHORIZEDREPRESENTATIVECITYADDRESS_FieldPrefix="PH";
			_AUTHORIZEDREPRESENTATIVESTATEPROVINCEADDRESS_FieldPrefix="PJ";
			_AUTHORIZEDREPRESENTATIVEZIPPOSTALZONE_FieldPrefix="PK";
			_PRIORAUTHORIZATIONNUMBERASSIGNED_FieldPrefix="PY";
			_AUTHORIZATIONNUMBER_FieldPrefix="F3";
			_PRIORAUTHORIZATIONSUPPORTINGDOCUMENTATION_FieldPrefix="PP";
		}
#region Declarations
		/// <summary>
		/// The three separator strings are public and stay writable after construction. In this
		/// class they are assigned only by the three-argument constructor.
		/// </summary>
		private string _ZFieldSeperator;
		public string _FieldSeperator 
		{
			get
			{
				return _ZFieldSeperator;
			}
			set
			{
				_ZFieldSeperator=value;
			}
		}

		private string _ZSegmentSeperator;
		public string _SegmentSeperator 
		{
			get
			{
				return _ZSegmentSeperator;
			}
			set
			{
				_ZSegmentSeperator=value;
			}
		}

		private string _ZGroupSeperator;
		public string _GroupSeperator 
		{
			get
			{
				return _ZGroupSeperator;
			}
			set
			{
				_ZGroupSeperator=value;
			}
		}
		/// <summary>
		/// Arguments arrive in the order field, group, segment, but are stored as field, segment,
		/// group, so callers must pass the group separator second. this() runs first, so the
		/// prefixes, segment identifier and _General already exist when the separators are stored.
		/// </summary>
		public PriorAuthorization(string FieldSep, string GroupSep, string SegmentSep) : this()
		{
			_FieldSeperator=FieldSep;
			_SegmentSeperator=SegmentSep;
			_GroupSeperator=GroupSep;
		}
		#endregion

		#region Internal Functions

		private General _ZGeneral;
		private General _General
		{
			get
			{
				return _ZGeneral;
			}
			set
			{
				_ZGeneral=value;
			}
		}

		private string _ZInValidResponseFor;
		public string _InValidResponseFor
		{
			get
			{
				return _ZInValidResponseFor;
			}
			set
			{
				_ZInValidResponseFor=value;
			}
		}
		/// <summary>
		/// The returned text is whatever General.GetSegment builds from MyType and this instance.
		/// This method adds nothing before or after the call, and it fails if _General has been
		/// left null.
		/// </summary>
		public string GetSegment(Type MyType)
		{
			return _General.GetSegment(MyType,this);
		}
		#endregion

		#region Fields
		/// <summary>
		/// The default constructor sets this to "12" and pairs it with the prefix "AM". A caller
		/// may overwrite it like any other field.
		/// </summary>
		private string _ZSEGMENTIDENTIFICATION;
		public string SEGMENTIDENTIFICATION
		{
			get
			{
				return _ZSEGMENTIDENTIFICATION;
			}
			set
			{
				_ZSEGMENTIDENTIFICATION=value;
			}
		}
				
		/// <summary>
		/// Each property from here to the end of this region is a plain string that starts null and
		/// has a matching prefix property below. None is trimmed, padded or checked on assignment.
		/// </summary>
		private string _ZREQUESTTYPE;
		public string REQUESTTYPE
		{
			get
			{
				return _ZREQUESTTYPE;
			}
			set
			{
				_ZREQUESTTYPE=value;
			}
		}

		private string _ZREQUESTPERIODDATEBEGIN;
		public string REQUESTPERIODDATEBEGIN
		{
			get
			{
				return _ZREQUESTPERIODDATEBEGIN;
			}
			set
			{
				_ZREQUESTPERIODDATEBEGIN=value;
			}
		}
				
		private string _ZREQUESTPERIODDATEEND;
		public string REQUESTPERIODDATEEND
		{
			get
			{
				return _ZREQUESTPERIODDATEEND;
			}
			set
			{
				_ZREQUESTPERIODDATEEND=value;
			}
		}
		
		private string _ZBASISOFREQUEST;
		public string BASISOFREQUEST
		{
			get
			{
				return _ZBASISOFREQUEST;
			}
			set
			{
				_ZBASISOFREQUEST=value;
			}
		}
				
		private string _ZAUTHORIZEDREPRESENTATIVEFIRSTNAME;
		public string AUTHORIZEDREPRESENTATIVEFIRSTNAME
		{
			get
			{
				return _ZAUTHORIZEDREPRESENTATIVEFIRSTNAME;
			}
			set
			{
				_ZAUTHORIZEDREPRESENTATIVEFIRSTNAME=value;
			}
		}
				
		private string _ZAUTHORIZEDREPRESENTATIVELASTNAME;
		public string AUTHORIZEDREPRESENTATIVELASTNAME
		{
			get
			{
				return _ZAUTHORIZEDREPRESENTATIVELASTNAME;
			}
			set
			{
				_ZAUTHORIZEDREPRESENTATIVELASTNAME=value;
			}
		}
				
		private string _ZAUTHORIZEDREPRESENTATIVESTREETADDRESS;
		public string AUTHORIZEDREPRESENTATIVESTREETADDRESS
		{
			get
			{
				return _ZAUTHORIZEDREPRESENTATIVESTREETADDRESS;
			}
			set
			{
				_ZAUTHORIZEDREPRESENTATIVESTREETADDRESS=value;
			}
		}
				
		private string _ZAUTHORIZEDREPRESENTATIVECITYADDRESS;
		public string AUTHORIZEDREPRESENTATIVECITYADDRESS
		{
			get
			{
				return _ZAUTHORIZEDREPRESENTATIVECITYADDRESS;
			}
			set
			{
				_ZAUTHORIZEDREPRESENTATIVECITYADDRESS=value;
			}
		}
		
		private string _ZAUTHORIZEDREPRESENTATIVESTATEPROVINCEADDRESS;
		public string AUTHORIZEDREPRESENTATIVESTATEPROVINCEADDRESS
		{
			get
			{
				return _ZAUTHORIZEDREPRESENTATIVESTATEPROVINCEADDRESS;
			}
			set
			{
				_ZAUTHORIZEDREPRESENTATIVESTATEPROVINCEADDRESS=value;
			}
		}
				
		private string _ZAUTHORIZEDREPRESENTATIVEZIPPOSTALZONE;
		public string AUTHORIZEDREPRESENTATIVEZIPPOSTALZONE
		{
			get
			{
				return _ZAUTHORIZEDREPRESENTATIVEZIPPOSTALZONE;
			}
			set
			{
				_ZAUTHORIZEDREPRESENTATIVEZIPPOSTALZONE=value;
			}
		}
				
		/// <summary>
		/// This field and AUTHORIZATIONNUMBER are separate properties with separate prefixes, "PY"
		/// and "F3", so a value set on one is not reflected in the other.
		/// </summary>
		private string _ZPRIORAUTHORIZATIONNUMBERASSIGNED;
		public string PRIORAUTHORIZATIONNUMBERASSIGNED
		{
			get
			{
				return _ZPRIORAUTHORIZATIONNUMBERASSIGNED;
			}
			set
			{
				_ZPRIORAUTHORIZATIONNUMBERASSIGNED=value;
			}
		}
			
		private string _ZAUTHORIZATIONNUMBER;
		public string AUTHORIZATIONNUMBER
		{
			get
			{
				return _ZAUTHORIZATIONNUMBER;
			}
			set
			{
				_ZAUTHORIZATIONNUMBER=value;
			}
		}
				
		private string _ZPRIORAUTHORIZATIONSUPPORTINGDOCUMENTATION;
		public string PRIORAUTHORIZATIONSUPPORTINGDOCUMENTATION
		{
			get
			{
				return _ZPRIORAUTHORIZATIONSUPPORTINGDOCUMENTATION;
			}
			set
			{
				_ZPRIORAUTHORIZATIONSUPPORTINGDOCUMENTATION=value;
			}
		}
			
		#endregion

		#region FieldPrefixes
		/// <summary>
		/// Each prefix property mirrors the data property of the same name, with an underscore
		/// before it and _FieldPrefix after it. The constructor's values are only per-instance
		/// defaults and stay writable, so changing one affects only that object.
		/// </summary>
		private string _ZSEGMENTIDENTIFICATION_FieldPrefix;
		public string _SEGMENTIDENTIFICATION_FieldPrefix
		{
			get
			{
				return _ZSEGMENTIDENTIFICATION_FieldPrefix;
			}
			set
			{
				_ZSEGMENTIDENTIFICATION_FieldPrefix=value;
			}
		}
				
		private string _ZREQUESTTYPE_FieldPrefix;
		public string _REQUESTTYPE_FieldPrefix
		{
			get
			{
				return _ZREQUESTTYPE_FieldPrefix;
			}
			set
			{
				_ZREQUESTTYPE_FieldPrefix=value;
			}
		}

		private string _ZREQUESTPERIODDATEBEGIN_FieldPrefix;
		public string _REQUESTPERIODDATEBEGIN_FieldPrefix
		{
			get
			{
				return _ZREQUESTPERIODDATEBEGIN_FieldPrefix;
			}
			set
			{
				_ZREQUESTPERIODDATEBEGIN_FieldPrefix=value;
			}
		}
				
		private string _ZREQUESTPERIODDATEEND_FieldPrefix;
		public string _REQUESTPERIODDATEEND_FieldPrefix
		{
			get
			{
				return _ZREQUESTPERIODDATEEND_FieldPrefix;
			}
			set
			{
				_ZREQUESTPERIODDATEEND_FieldPrefix=value;
			}
		}
		
		private string _ZBASISOFREQUEST_FieldPrefix;
		public string _BASISOFREQUEST_FieldPrefix
		{
			get
			{
				return _ZBASISOFREQUEST_FieldPrefix;
			}
			set
			{
				_ZBASISOFREQUEST_FieldPrefix=value;
			}
		}
				
		private string _ZAUTHORIZEDREPRESENTATIVEFIRSTNAME_FieldPrefix;
		public string _AUTHORIZEDREPRESENTATIVEFIRSTNAME_FieldPrefix
		{
			get
			{
				return _ZAUTHORIZEDREPRESENTATIVEFIRSTNAME_FieldPrefix;
			}
			set
			{
				_ZAUTHORIZEDREPRESENTATIVEFIRSTNAME_FieldPrefix=value;
			}
		}
				
		private string _ZAUTHORIZEDREPRESENTATIVELASTNAME_FieldPrefix;
		public string _AUTHORIZEDREPRESENTATIVELASTNAME_FieldPrefix
		{
			get
			{
				return _ZAUTHORIZEDREPRESENTATIVELASTNAME_FieldPrefix;
			}
			set
			{
				_ZAUTHORIZEDREPRESENTATIVELASTNAME_FieldPrefix=value;
			}
		}
				
		private string _ZAUTHORIZEDREPRESENTATIVESTREETADDRESS_FieldPrefix;
		public string _AUTHORIZEDREPRESENTATIVESTREETADDRESS_FieldPrefix
		{
			get
			{
				return _ZAUTHORIZEDREPRESENTATIVESTREETADDRESS_FieldPrefix;
			}
			set
			{
				_ZAUTHORIZEDREPRESENTATIVESTREETADDRESS_FieldPrefix=value;
			}
		}
				
		private string _ZAUTHORIZEDREPRESENTATIVECITYADDRESS_FieldPrefix;
		public string _AUTHORIZEDREPRESENTATIVECITYADDRESS_FieldPrefix
		{
			get
			{
				return _ZAUTHORIZEDREPRESENTATIVECITYADDRESS_FieldPrefix;
			}
			set
			{
				_ZAUTHORIZEDREPRESENTATIVECITYADDRESS_FieldPrefix=value;
			}
		}
		
		private string _ZAUTHORIZEDREPRESENTATIVESTATEPROVINCEADDRESS_FieldPrefix;
		public string _AUTHORIZEDREPRESENTATIVESTATEPROVINCEADDRESS_FieldPrefix
		{
			get
			{
				return _ZAUTHORIZEDREPRESENTATIVESTATEPROVINCEADDRESS_FieldPrefix;
			}
			set
			{
				_ZAUTHORIZEDREPRESENTATIVESTATEPROVINCEADDRESS_FieldPrefix=value;
			}
		}
				
		private string _ZAUTHORIZEDREPRESENTATIVEZIPPOSTALZONE_FieldPrefix;
		public string _AUTHORIZEDREPRESENTATIVEZIPPOSTALZONE_FieldPrefix
		{
			get
			{
				return _ZAUTHORIZEDREPRESENTATIVEZIPPOSTALZONE_FieldPrefix;
			}
			set
			{
				_ZAUTHORIZEDREPRESENTATIVEZIPPOSTALZONE_FieldPrefix=value;
			}
		}
				
		private string _ZPRIORAUTHORIZATIONNUMBERASSIGNED_FieldPrefix;
		public string _PRIORAUTHORIZATIONNUMBERASSIGNED_FieldPrefix
		{
			get
			{
				return _ZPRIORAUTHORIZATIONNUMBERASSIGNED_FieldPrefix;
			}
			set
			{
				_ZPRIORAUTHORIZATIONNUMBERASSIGNED_FieldPrefix=value;
			}
		}
			
		private string _ZAUTHORIZATIONNUMBER_FieldPrefix;
		public string _AUTHORIZATIONNUMBER_FieldPrefix
		{
			get
			{
				return _ZAUTHORIZATIONNUMBER_FieldPrefix;
			}
			set
			{
				_ZAUTHORIZATIONNUMBER_FieldPrefix=value;
			}
		}
				
		/// <summary>
		/// This is the last prefix in the set; the constructor assigns its default "PP" last.
		/// </summary>
		private string _ZPRIORAUTHORIZATIONSUPPORTINGDOCUMENTATION_FieldPrefix;
		public string _PRIORAUTHORIZATIONSUPPORTINGDOCUMENTATION_FieldPrefix
		{
			get
			{
				return _ZPRIORAUTHORIZATIONSUPPORTINGDOCUMENTATION_FieldPrefix;
			}
			set
			{
				_ZPRIORAUTHORIZATIONSUPPORTINGDOCUMENTATION_FieldPrefix=value;
			}
		}
#endregion

	}
}
