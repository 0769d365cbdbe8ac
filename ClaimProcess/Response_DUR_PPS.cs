/*
 * Holds one DUR/PPS response entry as string properties and turns it into segment text by passing
 * itself, with the caller's Type, to General.GetSegment. Unlike DUR_PPS, it has no child array,
 * and nothing in this class adds or strips a header. The no-argument constructor sets the segment
 * code "24" and eleven field prefixes. The three-argument constructor chains to it and then stores
 * the separators.
 */
using System;   
namespace GARLADOR.ClaimProcess 
{
	///<summary>
	/// Summary description for Response_DUR_PPS.
	///</summary>
	public class Response_DUR_PPS
	{
		#region Field Variables
		/// <summary>
		/// Separators stay null until the three-argument constructor or the public setters fill
		/// them; the no-argument constructor leaves them unset.
		/// </summary>
		string m_FieldSeperator;
		string m_SegmentSeperator;
		string m_GroupSeperator;
		/// <summary>
		/// Created per instance by the constructor, and the accessor is private. GetSegment
		/// dereferences it, and both constructor paths create it before any call can happen.
		/// </summary>
		General m_General;
		string m_InValidResponseFor;

		#region SPECIFIC VAR
			/// <summary>
			/// Response value fields. All start null except the segment code, which the constructor
			/// sets to "24" rather than the "08" used by DUR_PPS.
			/// </summary>
			string _SEGMENTIDENTIFICATION;
			/// <summary>
			/// This is the counterpart of the code counter in DUR_PPS, but it has a different name
			/// and the prefix "J6" instead of "7E". The two classes therefore do not line up field
			/// for field.
			/// </summary>
			string _DURPPSRESPONSECODECOUNTER;
			/// <summary>
			/// Shares both its name and the "E4" prefix with DUR_PPS.
			/// </summary>
			string _REASONFORSERVICECODE;
			string _CLINICALSIGNIFICANCECODE;
			string _OTHERPHARMACYINDICATOR;
			/// <summary>
			/// Kept as a string; no date parsing or format check happens here.
			/// </summary>
			string _PREVIOUSDATEOFFILL;
			/// <summary>
			/// Kept as a string, so no numeric range or decimal handling applies in this class.
			/// </summary>
			string _QUANTITYOFPREVIOUSFILL;
			string _DATABASEINDICATOR;
			string _OTHERPRESCRIBERINDICATOR;
			string _DURFREETEXTMESSAGE;
			string _DURADDITIONALTEXT;
		#endregion SPECIFIC VAR

		#region Field Prefix
			/// <summary>
			/// Two-character field prefixes assigned once by the no-argument constructor. Each has
			/// a public setter, so an instance can carry prefixes that differ from these defaults.
			/// </summary>
			string m_SEGMENTIDENTIFICATION_FieldPrefix;
			string m_DURPPSRESPONSECODECOUNTER_FieldPrefix;
			string m_REASONFORSERVICECODE_FieldPrefix;
			string m_CLINICALSIGNIFICANCECODE_FieldPrefix;
			string m_OTHERPHARMACYINDICATOR_FieldPrefix;
			string m_PREVIOUSDATEOFFILL_FieldPrefix;
			string m_QUANTITYOFPREVIOUSFILL_FieldPrefix;
			string m_DATABASEINDICATOR_FieldPrefix;
			string m_OTHERPRESCRIBERINDICATOR_FieldPrefix;
			string m_DURFREETEXTMESSAGE_FieldPrefix;
			string m_DURADDITIONALTEXT_FieldPrefix;
		#endregion Field Prefix

		#endregion Field Variables

		#region Constructor
			/// <summary>
			/// Sets the segment code first, then creates the helper and every prefix. Because both
			/// constructors end up here, every instance has these defaults.
			/// </summary>
			public Response_DUR_PPS()
			{
				this.SEGMENTIDENTIFICATION= "24";
				_General = new General();
				// "AM" is the same segment-identification prefix that DUR_PPS and Pharmacy use;
				// only the segment code differs among them here.
				_SEGMENTIDENTIFICATION_FieldPrefix = "AM";
				_DURPPSRESPONSECODECOUNTER_FieldPrefix = "J6";
				_REASONFORSERVICECODE_FieldPrefix = "E4";
				_CLINICALSIGNIFICANCECODE_FieldPrefix = "FS";
				_OTHERPHARMACYINDICATOR_FieldPrefix = "FT";
				_PREVIOUSDATEOFFILL_FieldPrefix = "FU";
				_QUANTITYOFPREVIOUSFILL_FieldPrefix = "FV";
				_DATABASEINDICATOR_FieldPrefix = "FW";
				_OTHERPRESCRIBERINDICATOR_FieldPrefix = "FX";
				_DURFREETEXTMESSAGE_FieldPrefix = "FY";
				_DURADDITIONALTEXT_FieldPrefix = "NS";

			}

			/// <summary>
			/// For OUTBOUND - Filling Inputs
			/// </summary>
			public Response_DUR_PPS(string FieldSep, string GroupSep, string SegmentSep) : this()
			{
				// Parameters arrive as field, group, segment but are assigned as field, segment,
				// group, so positional callers must follow the parameter list.
				_FieldSeperator = FieldSep;
				_SegmentSeperator = SegmentSep;
				_GroupSeperator = GroupSep;
			}
		#endregion Constructor

		#region Property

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
			/// _InValidResponseFor : Property for _InValidResponseFor
			/// </summary>
			public string _InValidResponseFor
			{
				get { return m_InValidResponseFor; }
				set { m_InValidResponseFor = value; }
			}


		#endregion Property

		#region Methods and Events

			public string GetSegment(Type MyType)
			{
				// Passes this instance itself, not a child collection, so one response entry means
				// one call. MyType is forwarded unchanged, and the result is returned as is with
				// no check.
				return _General.GetSegment(MyType, this);
			}

			#region SPECIFIC

				/// <summary>
				/// SEGMENTIDENTIFICATION : Property for SEGMENTIDENTIFICATION
				/// </summary>
				public string SEGMENTIDENTIFICATION
				{
					// The public setter lets callers overwrite the "24" default; the new value is
					// held as given.
					get { return _SEGMENTIDENTIFICATION; }
					set { _SEGMENTIDENTIFICATION = value; }
				}

				/// <summary>
				/// DURPPSRESPONSECODECOUNTER : Property for DURPPSRESPONSECODECOUNTER
				/// </summary>
				public string DURPPSRESPONSECODECOUNTER
				{
					get { return _DURPPSRESPONSECODECOUNTER; }
					set { _DURPPSRESPONSECODECOUNTER = value; }
				}

				/// <summary>
				/// REASONFORSERVICECODE : Property for REASONFORSERVICECODE
				/// </summary>
				public string REASONFORSERVICECODE
				{
					get { return _REASONFORSERVICECODE; }
					set { _REASONFORSERVICECODE = value; }
				}

				/// <summary>
				/// CLINICALSIGNIFICANCECODE : Property for CLINICALSIGNIFICANCECODE
				/// </summary>
				public string CLINICALSIGNIFICANCECODE
				{
					// Like the other code values, it is stored as received, and no list of allowed
					// values is enforced here.
					get { return _CLINICALSIGNIFICANCECODE; }
					set { _CLINICALSIGNIFICANCECODE = value; }
				}

				/// <summary>
				/// OTHERPHARMACYINDICATOR : Property for OTHERPHARMACYINDICATOR
				/// </summary>
				public string OTHERPHARMACYINDICATOR
				{
					// This and the other indicator properties are strings, not booleans or enums,
					// so any text, including null or empty, is accepted.
					get { return _OTHERPHARMACYINDICATOR; }
					set { _OTHERPHARMACYINDICATOR = value; }
				}

				/// <summary>
				/// PREVIOUSDATEOFFILL : Property for PREVIOUSDATEOFFILL
				/// </summary>
				public string PREVIOUSDATEOFFILL
				{
					get { return _PREVIOUSDATEOFFILL; }
					set { _PREVIOUSDATEOFFILL = value; }
				}

				/// <summary>
				/// QUANTITYOFPREVIOUSFILL : Property for QUANTITYOFPREVIOUSFILL
				/// </summary>
				public string QUANTITYOFPREVIOUSFILL
				{
					get { return _QUANTITYOFPREVIOUSFILL; }
					set { _QUANTITYOFPREVIOUSFILL = value; }
				}

				/// <summary>
				/// DATABASEINDICATOR : Property for DATABASEINDICATOR
				/// </summary>
				public string DATABASEINDICATOR
				{
					get { return _DATABASEINDICATOR; }
					set { _DATABASEINDICATOR = value; }
				}

				/// <summary>
				/// OTHERPRESCRIBERINDICATOR : Property for OTHERPRESCRIBERINDICATOR
				/// </summary>
				public string OTHERPRESCRIBERINDICATOR
				{
					get { return _OTHERPRESCRIBERINDICATOR; }
					set { _OTHERPRESCRIBERINDICATOR = value; }
				}

				/// <summary>
				/// DURFREETEXTMESSAGE : Property for DURFREETEXTMESSAGE
				/// </summary>
				public string DURFREETEXTMESSAGE
				{
					// The free-text and additional-text values are stored without length limits or
					// trimming in this class.
					get { return _DURFREETEXTMESSAGE; }
					set { _DURFREETEXTMESSAGE = value; }
				}

				/// <summary>
				/// DURADDITIONALTEXT : Property for DURADDITIONALTEXT
				/// </summary>
				public string DURADDITIONALTEXT
				{
					get { return _DURADDITIONALTEXT; }
					set { _DURADDITIONALTEXT = value; }
				}



				#region Field Prefix

					/// <summary>
					/// _SEGMENTIDENTIFICATION_FieldPrefix : Property for _SEGMENTIDENTIFICATION_FieldPrefix
					/// </summary>
					public string _SEGMENTIDENTIFICATION_FieldPrefix
					{
						get { return m_SEGMENTIDENTIFICATION_FieldPrefix; }
						set { m_SEGMENTIDENTIFICATION_FieldPrefix = value; }
					}

					/// <summary>
					/// _DURPPSRESPONSECODECOUNTER_FieldPrefix : Property for _DURPPSRESPONSECODECOUNTER_FieldPrefix
					/// </summary>
					public string _DURPPSRESPONSECODECOUNTER_FieldPrefix
					{
						get { return m_DURPPSRESPONSECODECOUNTER_FieldPrefix; }
						set { m_DURPPSRESPONSECODECOUNTER_FieldPrefix = value; }
					}

					/// <summary>
					/// _REASONFORSERVICECODE_FieldPrefix : Property for _REASONFORSERVICECODE_FieldPrefix
					/// </summary>
					public string _REASONFORSERVICECODE_FieldPrefix
					{
						get { return m_REASONFORSERVICECODE_FieldPrefix; }
						set { m_REASONFORSERVICECODE_FieldPrefix = value; }
					}

					/// <summary>
					/// _CLINICALSIGNIFICANCECODE_FieldPrefix : Property for _CLINICALSIGNIFICANCECODE_FieldPrefix
					/// </summary>
					public string _CLINICALSIGNIFICANCECODE_FieldPrefix
					{
						get { return m_CLINICALSIGNIFICANCECODE_FieldPrefix; }
						set { m_CLINICALSIGNIFICANCECODE_FieldPrefix = value; }
					}

					/// <summary>
					/// _OTHERPHARMACYINDICATOR_FieldPrefix : Property for _OTHERPHARMACYINDICATOR_FieldPrefix
					/// </summary>
					public string _OTHERPHARMACYINDICATOR_FieldPrefix
					{
						get { return m_OTHERPHARMACYINDICATOR_FieldPrefix; }
						set { m_OTHERPHARMACYINDICATOR_FieldPrefix = value; }
					}

					/// <summary>
					/// _PREVIOUSDATEOFFILL_FieldPrefix : Property for _PREVIOUSDATEOFFILL_FieldPrefix
					/// </summary>
					public string _PREVIOUSDATEOFFILL_FieldPrefix
					{
						get { return m_PREVIOUSDATEOFFILL_FieldPrefix; }
						set { m_PREVIOUSDATEOFFILL_FieldPrefix = value; }
					}

					/// <summary>
					/// _QUANTITYOFPREVIOUSFILL_FieldPrefix : Property for _QUANTITYOFPREVIOUSFILL_FieldPrefix
					/// </summary>
					public string _QUANTITYOFPREVIOUSFILL_FieldPrefix
					{
						get { return m_QUANTITYOFPREVIOUSFILL_FieldPrefix; }
						set { m_QUANTITYOFPREVIOUSFILL_FieldPrefix = value; }
					}

					/// <summary>
					/// _DATABASEINDICATOR_FieldPrefix : Property for _DATABASEINDICATOR_FieldPrefix
					/// </summary>
					public string _DATABASEINDICATOR_FieldPrefix
					{
						get { return m_DATABASEINDICATOR_FieldPrefix; }
						set { m_DATABASEINDICATOR_FieldPrefix = value; }
					}

					/// <summary>
					/// _OTHERPRESCRIBERINDICATOR_FieldPrefix : Property for _OTHERPRESCRIBERINDICATOR_FieldPrefix
					/// </summary>
					public string _OTHERPRESCRIBERINDICATOR_FieldPrefix
					{
						get { return m_OTHERPRESCRIBERINDICATOR_FieldPrefix; }
						set { m_OTHERPRESCRIBERINDICATOR_FieldPrefix = value; }
					}

					/// <summary>
					/// _DURFREETEXTMESSAGE_FieldPrefix : Property for _DURFREETEXTMESSAGE_FieldPrefix
					/// </summary>
					public string _DURFREETEXTMESSAGE_FieldPrefix
					{
						get { return m_DURFREETEXTMESSAGE_FieldPrefix; }
						set { m_DURFREETEXTMESSAGE_FieldPrefix = value; }
					}

					/// <summary>
					/// _DURADDITIONALTEXT_FieldPrefix : Property for _DURADDITIONALTEXT_FieldPrefix
					/// </summary>
					public string _DURADDITIONALTEXT_FieldPrefix
					{
						get { return m_DURADDITIONALTEXT_FieldPrefix; }
						// This is the last of the eleven prefix accessors. Like the others, it
						// returns whatever was last assigned, which is the constructor's "NS" by
						// default.
						set { m_DURADDITIONALTEXT_FieldPrefix = value; }
					}



				#endregion Field Prefix		
		#endregion SPECIFIC
		#endregion Methods and Events
}
}
