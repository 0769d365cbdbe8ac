/*
 * Describes a prescriber segment, identified by "03", as thirteen string values, each matched by
 * name to a _NAME_FieldPrefix property that holds the prefix sent before it. Callers fill in the
 * values, optionally using the constructor that also takes separators, then call GetSegment.
 * GetSegment passes this object and a type to General to produce the text. The parameterless
 * constructor sets only the prefixes, the identifier, General and _ClassName, so every other value
 * starts out null.
 */
using GARLADOR.ClaimProcess.Classes;

namespace GARLADOR.ClaimProcess
{
    public class Prescriber
    {
		public Prescriber()
		{
			_SEGMENTIDENTIFICATION_FieldPrefix = "AM";
			_PRESCRIBERIDQUALIFIER_FieldPrefix = "EZ";
			_PRESCRIBERID_FieldPrefix = "DB";
			_PRESCRIBERLASTNAME_FieldPrefix = "DR";
			_PRESCRIBERPHONENUMBER_FieldPrefix = "PM";
			_PRIMARYCAREPROVIDERIDQUALIFIER_FieldPrefix = "2E";
			_PRIMARYCAREPROVIDERID_FieldPrefix = "DL";
			_PRIMARYCAREPROVIDERLASTNAME_FieldPrefix = "4E";
			_PRESCRIBERFIRSTNAME_FieldPrefix = "2J";
			_PRESCRIBERSTREETADDRESS_FieldPrefix = "2K";
			_PRESCRIBERCITYADDRESS_FieldPrefix = "2M";
			_PRESCRIBERSTATEPROVINCEADDRESS_FieldPrefix = "2N";
			_PRESCRIBERZIPPOSTALZONE_FieldPrefix = "2P";
			SEGMENTIDENTIFICATION = "03";
			_General = new General();
			// ToUpper makes _ClassName "PRESCRIBER".
			_ClassName = "Prescriber".ToUpper();
		}

		/// <summary>
		/// Chained to the parameterless constructor so the defaults are set first. The arguments
		/// come in field, group, segment order, which differs from the order they are assigned
		/// below.
		/// </summary>
		public Prescriber(string FieldSep,string GroupSep, string SegmentSep)
            : this()
		{
			_FieldSeperator = FieldSep;
			_SegmentSeperator = SegmentSep;
			_GroupSeperator = GroupSep;
		}

		// Fields required to send 

		public string SEGMENTIDENTIFICATION{get; set; }
		/// <summary>
		/// Values to send; each stays null until a caller assigns it.
		/// </summary>
		public string PRESCRIBERIDQUALIFIER{get; set; }
		public string PRESCRIBERID{get; set; }
		public string PRESCRIBERLASTNAME{get; set; }
		public string PRESCRIBERPHONENUMBER{get; set; }
		public string PRIMARYCAREPROVIDERIDQUALIFIER{get; set; }
		public string PRIMARYCAREPROVIDERID{get; set; }
		public string PRIMARYCAREPROVIDERLASTNAME{get; set; }
		public string PRESCRIBERFIRSTNAME{get; set; }
		public string PRESCRIBERSTREETADDRESS{get; set; }
		public string PRESCRIBERCITYADDRESS{get; set; }
		public string PRESCRIBERSTATEPROVINCEADDRESS{get; set; }
		public string PRESCRIBERZIPPOSTALZONE{get; set; }

        // Prefix which is sent 
		public string _SEGMENTIDENTIFICATION_FieldPrefix{get; set; }
		/// <summary>
		/// Prefixes for the values, set to defaults in the constructor and open to replacement
		/// afterwards.
		/// </summary>
		public string _PRESCRIBERIDQUALIFIER_FieldPrefix{get; set; }
		public string _PRESCRIBERID_FieldPrefix{get; set; }
		public string _PRESCRIBERLASTNAME_FieldPrefix{get; set; }
		public string _PRESCRIBERPHONENUMBER_FieldPrefix{get; set; }
		public string _PRIMARYCAREPROVIDERIDQUALIFIER_FieldPrefix{get; set; }
		public string _PRIMARYCAREPROVIDERID_FieldPrefix{get; set; }
		public string _PRIMARYCAREPROVIDERLASTNAME_FieldPrefix{get; set; }
		public string _PRESCRIBERFIRSTNAME_FieldPrefix{get; set; }
		public string _PRESCRIBERSTREETADDRESS_FieldPrefix{get; set; }
		public string _PRESCRIBERCITYADDRESS_FieldPrefix{get; set; }
		public string _PRESCRIBERSTATEPROVINCEADDRESS_FieldPrefix{get; set; }
		public string _PRESCRIBERZIPPOSTALZONE_FieldPrefix{get; set; }

		// Passed from the user

		public string _FieldSeperator{ get; set; }

		/// <summary>
		/// Separators stay null unless the three-argument constructor or a caller sets them.
		/// </summary>
		public string _SegmentSeperator{ get; set; }

		public string _GroupSeperator{ get; set; }

		// private
		
		private General _General{ get; set; }

		public string _ClassName { get; set; }
		public string _InValidResponseFor { get; set; }

		/// <summary>
		/// Returns whatever General builds from this instance and the given type; nothing here
		/// checks the values first.
		/// </summary>
		public string GetSegment(System.Type MyType)
		{
			return _General.GetSegment(MyType, this);
		}


    }
}
