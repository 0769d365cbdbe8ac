/*
 * Builds one DUR/PPS segment string from a list of child DUR_PPS entries held in _arrDURPPS.
 * GetSegment passes each child, with the caller's Type, to General.GetSegment and joins the
 * pieces. It then puts a single header in front: the literal marker "<1e><1c>", the
 * segment-identification prefix and the segment code. The constructors fill the default segment
 * code and the field prefixes, and the three-argument one then stores the separators.
 */
using System;  
namespace GARLADOR.ClaimProcess 
{
	//Summary description for DUR/PPS Segment
	public class DUR_PPS
	{
		/// <summary>
		/// Child entries that GetSegment serializes in array order. The instance holding the array
		/// adds only its header values (SEGMENTIDENTIFICATION and its prefix), never its own code
		/// fields. An empty array yields the bare header.
		/// </summary>
		public DUR_PPS[] _arrDURPPS;  
		/// <summary>
		/// Separator strings are set only by the three-argument constructor or the public
		/// properties, so an instance made with the no-argument constructor leaves all three null.
		/// </summary>
		string m_FieldSeperator;
		string m_SegmentSeperator;
		string m_GroupSeperator;
		General m_General;
		string m_InValidResponseFor;

		#region DUR/PPS SPECIFIC
			/// <summary>
			/// Value fields behind the public properties. None has a default except the segment
			/// code, which the constructor sets to "08".
			/// </summary>
			string _SEGMENTIDENTIFICATION;
			string _DURPPSCODECOUNTER;
			string _REASONFORSERVICECODE;
			string _PROFESSIONALSERVICECODE;
			string _RESULTOFSERVICECODE;
			string _DURPPSLEVELOFEFFORT;
			string _DURCOAGENTIDQUALIFIER;
			string _DURCOAGENTID;
		#endregion DUR/PPS SPECIFIC
		
	
		#region Field Prefix

			/// <summary>
			/// Two-character field prefixes filled by the no-argument constructor. GetSegment reads
			/// the segment-identification prefix to build and strip the header; the others are
			/// exposed through public properties.
			/// </summary>
			string m_SEGMENTIDENTIFICATION_FieldPrefix;
			string m_DURPPSCODECOUNTER_FieldPrefix;
			string m_REASONFORSERVICECODE_FieldPrefix;
			string m_PROFESSIONALSERVICECODE_FieldPrefix;
			string m_RESULTOFSERVICECODE_FieldPrefix;
			string m_DURPPSLEVELOFEFFORT_FieldPrefix;
			string m_DURCOAGENTIDQUALIFIER_FieldPrefix;
			string m_DURCOAGENTID_FieldPrefix;
		#endregion Field Prefix

		#region Constructor

			/// <summary>
			/// Sets the segment code and every field prefix. The three-argument constructor chains
			/// here first, so these defaults are in place before the separators are stored.
			/// </summary>
			public DUR_PPS()
			{
				this.SEGMENTIDENTIFICATION = "08"; //DUR/PPS
				_General = new General();

				_SEGMENTIDENTIFICATION_FieldPrefix = "AM";
				_DURPPSCODECOUNTER_FieldPrefix = "7E";
				_REASONFORSERVICECODE_FieldPrefix = "E4";
				_PROFESSIONALSERVICECODE_FieldPrefix = "E5";
				_RESULTOFSERVICECODE_FieldPrefix = "E6";
				_DURPPSLEVELOFEFFORT_FieldPrefix = "8E";
				_DURCOAGENTIDQUALIFIER_FieldPrefix = "J9";
				_DURCOAGENTID_FieldPrefix = "H6";
			}

			//For OUTBOUND - Filling Inputs
			public DUR_PPS(string FieldSep, string GroupSep, string SegmentSep) : this()
			{
				// Parameters arrive as field, group, segment but are assigned in a different
				// order, so a caller passing separators by position must follow the parameter
				// list.
				_FieldSeperator = FieldSep;
				_SegmentSeperator = SegmentSep;
				_GroupSeperator = GroupSep;
			}
		#endregion Constructor

		# region Property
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
				// Returns "" rather than a bare header, so a missing DUR/PPS list adds nothing at
				// all to the output.
				if (_arrDURPPS==null)
					return "";
				 
				string IterationText = "";
				// Each child goes to General.GetSegment with the same MyType, and the pieces are
				// joined in array order with no separator added here.
				foreach (DUR_PPS  _DURPPSObj in  _arrDURPPS) 
				{
					IterationText  = IterationText + _General.GetSegment(MyType, _DURPPSObj) ;
				} 
				

				// The header is built from this container's prefix and code, and every copy of it
				// in the children's text is deleted, so one header leads. String.Replace is
				// case-sensitive, so the two calls remove only the lowercase and uppercase
				// spellings of the marker. With the defaults, children yielding "<1e><1c>AM08X"
				// and "<1e><1c>AM08Y" give "<1e><1c>AM08XY". A child whose code or prefix differs
				// from the container's is not matched, and its header stays in the text.
				return "<1e><1c>" + _SEGMENTIDENTIFICATION_FieldPrefix + SEGMENTIDENTIFICATION + IterationText.Replace("<1e><1c>" + _SEGMENTIDENTIFICATION_FieldPrefix + SEGMENTIDENTIFICATION,"").Replace("<1E><1C>" + _SEGMENTIDENTIFICATION_FieldPrefix + SEGMENTIDENTIFICATION,"");
			}

			#region DUR/PPS SPECIFIC VALUES

				/// <summary>
				/// SEGMENTIDENTIFICATION : Property for SEGMENTIDENTIFICATION
				/// </summary>
				public string SEGMENTIDENTIFICATION
				{
					get { return _SEGMENTIDENTIFICATION; }
					set { _SEGMENTIDENTIFICATION = value; }
				}

				/// <summary>
				/// DURPPSCODECOUNTER : Property for _DURPPSCODECOUNTER
				/// </summary>
				public string DURPPSCODECOUNTER
				{
					// The setter stores the string as given. No trimming, length or format check
					// happens in this class, and the same holds for every other value property
					// below.
					get { return _DURPPSCODECOUNTER; }
					set { _DURPPSCODECOUNTER = value; }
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
				/// PROFESSIONALSERVICECODE : Property for PROFESSIONALSERVICECODE
				/// </summary>
				public string PROFESSIONALSERVICECODE
				{
					get { return _PROFESSIONALSERVICECODE; }
					set { _PROFESSIONALSERVICECODE = value; }
				}

				/// <summary>
				/// RESULTOFSERVICECODE : Property for RESULTOFSERVICECODE
				/// </summary>
				public string RESULTOFSERVICECODE
				{
					get { return _RESULTOFSERVICECODE; }
					set { _RESULTOFSERVICECODE = value; }
				}

				/// <summary>
				/// DURPPSLEVELOFEFFORT : Property for DURPPSLEVELOFEFFORT
				/// </summary>
				public string DURPPSLEVELOFEFFORT
				{
					get { return _DURPPSLEVELOFEFFORT; }
					set { _DURPPSLEVELOFEFFORT = value; }
				}

				/// <summary>
				/// DURCOAGENTIDQUALIFIER : Property for DURCOAGENTIDQUALIFIER
				/// </summary>
				public string DURCOAGENTIDQUALIFIER
				{
					get { return _DURCOAGENTIDQUALIFIER; }
					set { _DURCOAGENTIDQUALIFIER = value; }
				}

				/// <summary>
				/// DURCOAGENTID : Property for DURCOAGENTID
				/// </summary>
				public string DURCOAGENTID
				{
					get { return _DURCOAGENTID; }
					set { _DURCOAGENTID = value; }
				}


			#endregion DUR/PPS SPECIFIC VALUES

			#region Field Prefix

				/// <summary>
				/// _SEGMENTIDENTIFICATION_FieldPrefix : Property for _SEGMENTIDENTIFICATION_FieldPrefix
				/// </summary>
				public string _SEGMENTIDENTIFICATION_FieldPrefix
				{
					// This prefix and SEGMENTIDENTIFICATION on the container form both the emitted
					// header and the pattern GetSegment strips. Changing either on the container
					// changes what is emitted and what is removed.
					get { return m_SEGMENTIDENTIFICATION_FieldPrefix; }
					set { m_SEGMENTIDENTIFICATION_FieldPrefix = value; }
				}

				/// <summary>
				/// _DURPPSCODECOUNTER_FieldPrefix : Property for _DURPPSCODECOUNTER_FieldPrefix
				/// </summary>
				public string _DURPPSCODECOUNTER_FieldPrefix
				{
					get { return m_DURPPSCODECOUNTER_FieldPrefix; }
					set { m_DURPPSCODECOUNTER_FieldPrefix = value; }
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
				/// _PROFESSIONALSERVICECODE_FieldPrefix : Property for _PROFESSIONALSERVICECODE_FieldPrefix
				/// </summary>
				public string _PROFESSIONALSERVICECODE_FieldPrefix
				{
					get { return m_PROFESSIONALSERVICECODE_FieldPrefix; }
					set { m_PROFESSIONALSERVICECODE_FieldPrefix = value; }
				}

				/// <summary>
				/// _RESULTOFSERVICECODE_FieldPrefix : Property for _RESULTOFSERVICECODE_FieldPrefix
				/// </summary>
				public string _RESULTOFSERVICECODE_FieldPrefix
				{
					get { return m_RESULTOFSERVICECODE_FieldPrefix; }
					set { m_RESULTOFSERVICECODE_FieldPrefix = value; }
				}

				/// <summary>
				/// _DURPPSLEVELOFEFFORT_FieldPrefix : Property for _DURPPSLEVELOFEFFORT_FieldPrefix
				/// </summary>
				public string _DURPPSLEVELOFEFFORT_FieldPrefix
				{
					get { return m_DURPPSLEVELOFEFFORT_FieldPrefix; }
					set { m_DURPPSLEVELOFEFFORT_FieldPrefix = value; }
				}
		
				/// <summary>
				/// _DURCOAGENTIDQUALIFIER_FieldPrefix : Property for _DURCOAGENTIDQUALIFIER_FieldPrefix
				/// </summary>
				public string _DURCOAGENTIDQUALIFIER_FieldPrefix
				{
					get { return m_DURCOAGENTIDQUALIFIER_FieldPrefix; }
					set { m_DURCOAGENTIDQUALIFIER_FieldPrefix = value; }
				}

				/// <summary>
				/// _DURCOAGENTID_FieldPrefix : Property for _DURCOAGENTID_FieldPrefix
				/// </summary>
				public string _DURCOAGENTID_FieldPrefix
				{
					get { return m_DURCOAGENTID_FieldPrefix; }
					set { m_DURCOAGENTID_FieldPrefix = value; }
				}


			#endregion Field Prefix
		#endregion Methods and Events
	}
}
