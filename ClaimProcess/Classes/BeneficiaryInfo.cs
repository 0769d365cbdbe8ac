/*
 * Holds one beneficiary record as a fixed-width segment: eleven string values sit at back-to-back
 * offsets with no separators. The constructor sets each value's width in characters through an int
 * property, and those widths drive both directions. GetSegment writes the values one after
 * another, ReadSegment slices an input string by the same widths in the same order, and TotalWidth
 * adds them up to 85 by default. Widths may be changed after construction, but a change must be
 * made before ReadSegment runs, and all three methods share one field order.
 */
using System.Collections.Generic;

namespace GARLADOR.ClaimProcess.Classes
{
	public class BeneficiaryInfo
    {
		#region "variables"

		/// <summary>
		/// Segment values, one per field, kept as raw text with no trimming or padding.
		/// </summary>
		string m_CarrierId;
		string m_GroupNumorCode;
		string m_ClientIdorCode;
		string m_PatientCode;
		string m_PatientDOB;
		string m_CardHolderId;
		string m_Relationship;
		string m_PatientFirstName;
		string m_PatientLastName;
		string m_ProvincialHealthcareId;
		string m_PatientGender;

		/// <summary>
		/// Width in characters of each matching m_ field, exposed through the underscore-prefixed
		/// properties.
		/// </summary>
		int h_CarrierId;
		int h_GroupNumorCode;
		int h_ClientIdorCode;
		int h_PatientCode;
		int h_PatientDOB;
		int h_CardHolderId;
		int h_Relationship;
		int h_PatientFirstName;
		int h_PatientLastName;
		int h_ProvincialHealthcareId;
		int h_PatientGender;


		#endregion

		#region "constructors"

		public BeneficiaryInfo()
		{
			// Default widths, which add up to 85: 2+10+15+3+8+5+1+12+15+13+1.
			_CarrierId = 2;
			_GroupNumorCode = 10;
			_ClientIdorCode = 15;
			_PatientCode = 3;
			_PatientDOB = 8;
			_CardHolderId = 5;
			_Relationship = 1;
			_PatientFirstName = 12;
			_PatientLastName = 15;
			_ProvincialHealthcareId = 13;
			_PatientGender = 1;

			_General = new General();

		}
		#endregion

		#region "public properties"

		public string   CarrierId   
		{
		   get{ return m_CarrierId;    }
		   set{this.m_CarrierId = value;}  
		}

		public string   GroupNumorCode   
		{
		   get{ return m_GroupNumorCode;    }
		   set{this.m_GroupNumorCode = value;}  
		}

		public string   ClientIdorCode   
		{
		   get{ return m_ClientIdorCode;    }
		   set{this.m_ClientIdorCode = value;}  
		}

		public string   PatientCode   
		{
		   get{ return m_PatientCode;    }
		   set{this.m_PatientCode = value;}  
		}

		public string   PatientDOB   
		{
		   get{ return m_PatientDOB;    }
		   set{this.m_PatientDOB = value;}  
		}

		public string   CardHolderId   
		{
		   get{ return m_CardHolderId;    }
		   set{this.m_CardHolderId = value;}  
		}

		public string   Relationship   
		{
		   get{ return m_Relationship;    }
		   set{this.m_Relationship = value;}  
		}

		public string   PatientFirstName   
		{
		   get{ return m_PatientFirstName;    }
		   set{this.m_PatientFirstName = value;}  
		}

		public string PatientLastName
		{
			get { return m_PatientLastName; }
			set { this.m_PatientLastName = value; }
		}

		public string ProvincialHealthcareId
		{
			get { return m_ProvincialHealthcareId; }
			set { this.m_ProvincialHealthcareId = value; }
		}

		public string PatientGender
		{
		    get { return m_PatientGender; }
		    set { this.m_PatientGender = value; }
		}

		/// <summary>
		/// Width properties that ReadSegment and TotalWidth read, so changing one shifts the offset
		/// of every later field.
		/// </summary>
		public int _CarrierId
		{
		    get { return h_CarrierId; }
		    set { h_CarrierId = value; }
		}

		public int _GroupNumorCode
		{
		    get { return h_GroupNumorCode; }
		    set { h_GroupNumorCode = value; }
		}

		public int _ClientIdorCode
		{
		    get { return h_ClientIdorCode; }
		    set { h_ClientIdorCode = value; }
		}

		public int _PatientCode
		{
		    get { return h_PatientCode; }
		    set { h_PatientCode = value; }
		}

		public int _PatientDOB
		{
		    get { return h_PatientDOB; }
		    set { h_PatientDOB = value; }
		}

		public int _CardHolderId
		{
		    get { return h_CardHolderId; }
		    set { h_CardHolderId = value; }
		}

		public int _Relationship
		{
		    get { return h_Relationship; }
		    set { h_Relationship = value; }
		}

		public int _PatientFirstName
		{
		    get { return h_PatientFirstName; }
		    set { h_PatientFirstName = value; }
		}

		public int _PatientLastName
		{
		    get { return h_PatientLastName; }
		    set { h_PatientLastName = value; }
		}

		public int _ProvincialHealthcareId
		{
		    get { return h_ProvincialHealthcareId; }
		    set { h_ProvincialHealthcareId = value; }
		}

		public int _PatientGender
		{
		    get { return h_PatientGender; }
		    set { h_PatientGender = value; }
		}

		/// <summary>
		/// Adds the eleven widths; with the defaults this is 85, the shortest input ReadSegment can
		/// parse without throwing.
		/// </summary>
		public int TotalWidth()
		{
			return 	(_CarrierId 				+
			_GroupNumorCode				+
			_ClientIdorCode				+
			_PatientCode				+
			_PatientDOB				+
			_CardHolderId				+
			_Relationship				+
			_PatientFirstName				+
			_PatientLastName 				+
			_ProvincialHealthcareId				+
			_PatientGender);

		}

		#endregion

		#region "public Methods"

		General _General { get; set; }

		public string _ClassName { get; set; }
		/// <summary>
		/// Joins the values in field order with no padding, so the result lines up with the widths
		/// only when each value already has exactly its width. A null value adds nothing, because
		/// C# concatenation treats null as an empty string.
		/// </summary>
		public string GetSegment()
		{
			return CarrierId +
			GroupNumorCode +
			ClientIdorCode +
			PatientCode +
			PatientDOB +
			CardHolderId +
			Relationship +
			PatientFirstName +
			PatientLastName  +
			ProvincialHealthcareId +
			PatientGender;

			
		}

		
		/// <summary>
		/// Reads the input from the front: each field takes the first width characters, then Remove
		/// drops them so the next field starts at index 0. With the defaults, CarrierId is
		/// characters 0–1, GroupNumorCode is 2–11 and PatientGender is 84. Input shorter than
		/// TotalWidth makes Substring throw ArgumentOutOfRangeException partway, leaving the
		/// earlier fields already assigned. Characters past the total are ignored, and since Remove
		/// returns a new string, the caller's string is unchanged.
		/// </summary>
		public void ReadSegment(string InputResponse)
		{
			

			CarrierId				= InputResponse.Substring(0,_CarrierId);
			InputResponse = InputResponse.Remove(0,_CarrierId);

			GroupNumorCode				= InputResponse.Substring(0,_GroupNumorCode);
			InputResponse = InputResponse.Remove(0,_GroupNumorCode);

			ClientIdorCode				= InputResponse.Substring(0,_ClientIdorCode);
			InputResponse = InputResponse.Remove(0,_ClientIdorCode);

			PatientCode				= InputResponse.Substring(0,_PatientCode);
			InputResponse = InputResponse.Remove(0,_PatientCode);

			PatientDOB				= InputResponse.Substring(0,_PatientDOB);
			InputResponse = InputResponse.Remove(0,_PatientDOB);

			CardHolderId				= InputResponse.Substring(0,_CardHolderId);
			InputResponse = InputResponse.Remove(0,_CardHolderId);

			Relationship				= InputResponse.Substring(0,_Relationship);
			InputResponse = InputResponse.Remove(0,_Relationship);

			PatientFirstName				= InputResponse.Substring(0,_PatientFirstName);
			InputResponse = InputResponse.Remove(0,_PatientFirstName);

			PatientLastName 				= InputResponse.Substring(0,_PatientLastName);
			InputResponse = InputResponse.Remove(0,_PatientLastName);

			ProvincialHealthcareId				= InputResponse.Substring(0,_ProvincialHealthcareId);
			InputResponse = InputResponse.Remove(0,_ProvincialHealthcareId);

			PatientGender				= InputResponse.Substring(0,_PatientGender);
			InputResponse = InputResponse.Remove(0,_PatientGender);
			
		}

		#endregion

    }
}
