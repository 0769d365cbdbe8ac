/*
 * Describes a narrative segment, identified by "16", that holds a message plus the prefix sent
 * before each value. Building the text is handed to General.GetSegment, which receives this
 * object.
 */
using GARLADOR.ClaimProcess.Classes;

namespace GARLADOR.ClaimProcess
{
    public class Narrative
    {
		// Constructor

		public Narrative()
		{
			SEGMENTIDENTIFICATION = "16";

			_General = new General();

			_SEGMENTIDENTIFICATION_FieldPrefix = "AM";
			
			_NARRATIVEMESSAGE_FieldPrefix = "BM";
			
			
		}

		/// <summary>
		/// Calls the parameterless constructor first so the identifier, prefixes and General are
		/// set. The group separator is the second argument and the segment separator the third.
		/// </summary>
		public Narrative(string FieldSep,string GroupSep, string SegmentSep):this()
		{
			_FieldSeperator = FieldSep;
			_SegmentSeperator = SegmentSep;
			_GroupSeperator = GroupSep;
		}

		// Passed from the user

		public string _FieldSeperator{ get; set; }

		public string _SegmentSeperator{ get; set; }

		public string _GroupSeperator{ get; set; }

		// private
		
		private General _General{ get; set; }


		public string _InValidResponseFor { get; set; }
		
		/// <summary>
		/// Passes the given type and this instance to General, which builds the segment text.
		/// </summary>
		public string GetSegment(System.Type MyType)
		{
			return _General.GetSegment(MyType,this);
		}

		// Fields required to send


		 public string SEGMENTIDENTIFICATION{get; set; }
		 public string NARRATIVEMESSAGE{get; set; }

        // Prefix which is sent 
		 public string _SEGMENTIDENTIFICATION_FieldPrefix{get; set; }
		 public string _NARRATIVEMESSAGE_FieldPrefix{get; set; }
		
	
		
    }
}
