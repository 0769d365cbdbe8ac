using System;

namespace GARLADOR.ClaimProcess
{
	// Summary description for Pharmacy.
	public class Pharmacy
	{
		/// <summary>
		/// Segment identification value. The constructor sets it to the pharmacy segment code "02",
		/// as the DUR/PPS classes fix their own segment code.
		/// </summary>
		string _SEGMENTIDENTIFICATION;
		string _PROVIDERIDQUALIFIER;
		string _PROVIDERID;
		/// <summary>
		/// Two-character field identifiers that are written ahead of each value. The constructor
		/// sets them, and they stay fixed per field.
		/// </summary>
		string m_SEGMENTIDENTIFICATION_FieldPrefix;
		string m_PROVIDERIDQUALIFIER_FieldPrefix;
		string m_PROVIDERID_FieldPrefix;
		/// <summary>
		/// Separators are set only by the three-argument constructor. After the parameterless
		/// constructor they stay null.
		/// </summary>
		string m_FieldSeperator;
		string m_SegmentSeperator;
		string m_GroupSeperator;
		General m_General;
		string m_ClassName;
		string m_InValidResponseFor;

		#region Constructor
		/// <summary>
		/// Sets the field identifiers and the segment value but no separators. Use the
		/// three-argument constructor when building outbound text.
		/// </summary>
		public Pharmacy()
		{
			_SEGMENTIDENTIFICATION_FieldPrefix = "AM";
			_PROVIDERIDQUALIFIER_FieldPrefix = "EY";
			_PROVIDERID_FieldPrefix = "E9";
			this.SEGMENTIDENTIFICATION = "02";
			_General = new General();
			// Stored upper-cased, as "PHARMACY".
			_ClassName = "Pharmacy".ToUpper();
		}

		/// <summary>
		/// For OUTBOUND - Filling Inputs
		/// </summary>
		public Pharmacy(string FieldSep, string GroupSep, string SegmentSep) : this()
		{
			_FieldSeperator = FieldSep;
			_SegmentSeperator = SegmentSep;
			_GroupSeperator = GroupSep;
		}
		#endregion Constructor
		#region Fields

		/// <summary>
		/// SEGMENTIDENTIFICATION : Property for SEGMENTIDENTIFICATION
		/// </summary>
		public string SEGMENTIDENTIFICATION
		{
			get { return _SEGMENTIDENTIFICATION; }
			set { _SEGMENTIDENTIFICATION = value; }
		}

		/// <summary>
		/// PROVIDERIDQUALIFIER : Property for PROVIDERIDQUALIFIER
		/// </summary>
		public string PROVIDERIDQUALIFIER
		{
			get { return _PROVIDERIDQUALIFIER; }
			set { _PROVIDERIDQUALIFIER = value; }
		}

		/// <summary>
		/// PROVIDERID : Property for PROVIDERID
		/// </summary>
		public string PROVIDERID
		{
			get { return _PROVIDERID; }
			set { _PROVIDERID = value; }
		}

		/// <summary>
		/// _SEGMENTIDENTIFICATION_FieldPrefix : Property for _SEGMENTIDENTIFICATION_FieldPrefix
		/// </summary>
		public string _SEGMENTIDENTIFICATION_FieldPrefix
		{
			get { return m_SEGMENTIDENTIFICATION_FieldPrefix; }
			set { m_SEGMENTIDENTIFICATION_FieldPrefix = value; }
		}

		/// <summary>
		/// _PROVIDERIDQUALIFIER_FieldPrefix : Property for _PROVIDERIDQUALIFIER_FieldPrefix
		/// </summary>
		public string _PROVIDERIDQUALIFIER_FieldPrefix
		{
			get { return m_PROVIDERIDQUALIFIER_FieldPrefix; }
			set { m_PROVIDERIDQUALIFIER_FieldPrefix = value; }
		}

		/// <summary>
		/// _PROVIDERID_FieldPrefix : Property for _PROVIDERID_FieldPrefix
		/// </summary>
		public string _PROVIDERID_FieldPrefix
		{
			get { return m_PROVIDERID_FieldPrefix; }
			set { m_PROVIDERID_FieldPrefix = value; }
		}

		/// <summary>
		/// _FieldSeperator : Property for _FieldSeperator
		/// </summary>
		public string _FieldSeperator
		{
			get { return m_FieldSeperator; }
			set { m_FieldSeperator = value; }
		}

		/// <summary>
		/// _SegmentSeperator : Property for _SegmentSeperator
		/// </summary>
		public string _SegmentSeperator
		{
			get { return m_SegmentSeperator; }
			set { m_SegmentSeperator = value; }
		}

		/// <summary>
		/// _GroupSeperator : Property for _GroupSeperator
		/// </summary>
		public string _GroupSeperator
		{
			get { return m_GroupSeperator; }
			set { m_GroupSeperator = value; }
		}

		/// <summary>
		/// _General : Property for _General
		/// </summary> 
		General _General
		{
			get { return m_General; }
			set { m_General = value; }
		}

		/// <summary>
		/// _ClassName : Property for _ClassName
		/// </summary>
		public string _ClassName
		{
			get { return m_ClassName; }
			set { m_ClassName = value; }
		}

		/// <summary>
		/// _InValidResponseFor : Property for _InValidResponseFor
		/// </summary>
		public string _InValidResponseFor
		{
			get { return m_InValidResponseFor; }
			set { m_InValidResponseFor = value; }
		}


		#endregion Fields
		#region Methods and Events

		/// <summary>
		/// Delegates to General, passing this instance, so the output reflects the current property
		/// values and prefixes.
		/// </summary>
		public string GetSegment(Type MyType)
		{
			return _General.GetSegment(MyType, this);
		}

		#endregion Methods and Events
	}
}
