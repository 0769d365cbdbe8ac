/*
 * Models a fixed-width record of fourteen text fields, each paired with an integer property giving
 * how many characters that field occupies. The constructor sets default widths. ReadSegment slices
 * an incoming string into the text fields by consuming those widths in declaration order, and
 * GetSegment joins the text fields back together in the same order. TotalWidth adds the widths, so
 * a caller can tell how long a complete record is expected to be.
 */
namespace GARLADOR.ClaimProcess.Classes
{
    using System.Collections.Generic;

	public class RequestForDetailRecords
	{
		/// <summary>
		/// The default widths total 80 characters (6+2+2+2+2+8+10+6+6+2+10+6+9+9). Changing any one
		/// of them shifts where every later field is cut by ReadSegment and changes TotalWidth by
		/// the same amount.
		/// </summary>
		public RequestForDetailRecords()
		{
			this._IssuerIdentificationNumber = 6;
			this._VersionNumber = 2;
			this._TransactionCode = 2;
			this._ProviderSoftwareID = 2;
			this._ProviderSoftwareVersion = 2;
			this._ActiveDeviceID = 8;
			this._PharmacyIDCode = 10;
			this._ProviderTransactionDate = 6;
			this._TraceNumber = 6;
			this._CarrierID = 2;
			this._GroupNumberOrCode = 10;
			this._AdjudicationDate = 6;
			this._BeginningofRecord = 9;
			this._EndofRecord = 9;
			
			this._General = new General();
		}
		
		/// <summary>
		/// These are the text values of the record: ReadSegment fills them and GetSegment
		/// concatenates them, and the matching underscore-prefixed integer below gives each one's
		/// width.
		/// </summary>
		public string IssuerIdentificationNumber { get; set; }
         
         public string VersionNumber { get; set; }
         
         public string TransactionCode { get; set; }
         
         public string ProviderSoftwareID { get; set; }
         
         public string ProviderSoftwareVersion { get; set; }
         
         public string ActiveDeviceID { get; set; }
         
         public string PharmacyIDCode { get; set; }
         
         public string ProviderTransactionDate { get; set; }
         
         public string TraceNumber { get; set; }
         
         public string CarrierID { get; set; }
         
         public string GroupNumberOrCode { get; set; }
         
         public string AdjudicationDate { get; set; }
         
         public string BeginningofRecord { get; set; }
         
         public string EndofRecord { get; set; }

		 public int _IssuerIdentificationNumber { get; set; }
		 
		 public int _VersionNumber { get; set; }
		 
		 public int _TransactionCode { get; set; }
		 
		 public int _ProviderSoftwareID { get; set; }
		 
		 public int _ProviderSoftwareVersion { get; set; }
		 
		 public int _ActiveDeviceID { get; set; }
		 
		 public int _PharmacyIDCode { get; set; }
		 
		 public int _ProviderTransactionDate { get; set; }
		 
		 public int _TraceNumber { get; set; }
		 
		 public int _CarrierID { get; set; }
		 
		 public int _GroupNumberOrCode { get; set; }
		 
		 public int _AdjudicationDate { get; set; }
		 
		 public int _BeginningofRecord { get; set; }
		 
		 public int _EndofRecord { get; set; }

		/// <summary>
		/// Sums all fourteen widths, giving 80 with the constructor defaults, and reflects any
		/// width changed afterwards through its setter.
		/// </summary>
		public int TotalWidth()
		{
			return _IssuerIdentificationNumber +
					_VersionNumber +
					_TransactionCode +
					_ProviderSoftwareID +
					_ProviderSoftwareVersion +
					_ActiveDeviceID +
					_PharmacyIDCode +
					_ProviderTransactionDate +
					_TraceNumber +
					_CarrierID +
					_GroupNumberOrCode +
					_AdjudicationDate +
					_BeginningofRecord +
					_EndofRecord;
		}
		
		private General _General { get; set; }
		
		public string _ClassName { get; set; }
		
		/// <summary>
		/// Concatenates the values in the order ReadSegment reads them, with no padding or
		/// trimming, so the result is TotalWidth characters long only when each value has exactly
		/// its width. A null value contributes nothing in C# string concatenation, which shifts
		/// every later field left.
		/// </summary>
		public string GetSegment()
		{
			return IssuerIdentificationNumber +
					VersionNumber +
					TransactionCode +
					ProviderSoftwareID +
					ProviderSoftwareVersion +
					ActiveDeviceID +
					PharmacyIDCode +
					ProviderTransactionDate +
					TraceNumber +
					CarrierID +
					GroupNumberOrCode +
					AdjudicationDate +
					BeginningofRecord +
					EndofRecord;
		}

		/// <summary>
		/// Each pair of steps copies the leading characters for one field and then removes them, so
		/// the next field always starts at index 0, and the order of the pairs must match
		/// GetSegment. Input shorter than TotalWidth makes Substring throw
		/// ArgumentOutOfRangeException partway through, leaving the earlier fields already
		/// assigned, while characters beyond TotalWidth are ignored.
		/// </summary>
		public void ReadSegment(string InputResponse)
		{
			IssuerIdentificationNumber = InputResponse.Substring(0, _IssuerIdentificationNumber);
			InputResponse = InputResponse.Remove(0,_IssuerIdentificationNumber);

			VersionNumber = InputResponse.Substring(0, _VersionNumber);
			InputResponse = InputResponse.Remove(0,_VersionNumber);

			TransactionCode = InputResponse.Substring(0, _TransactionCode);
			InputResponse = InputResponse.Remove(0,_TransactionCode);

			ProviderSoftwareID = InputResponse.Substring(0, _ProviderSoftwareID);
			InputResponse = InputResponse.Remove(0,_ProviderSoftwareID);

			ProviderSoftwareVersion = InputResponse.Substring(0, _ProviderSoftwareVersion);
			InputResponse = InputResponse.Remove(0,_ProviderSoftwareVersion);

			ActiveDeviceID = InputResponse.Substring(0, _ActiveDeviceID);
			InputResponse = InputResponse.Remove(0,_ActiveDeviceID);

			PharmacyIDCode = InputResponse.Substring(0, _PharmacyIDCode);
			InputResponse = InputResponse.Remove(0,_PharmacyIDCode);

			ProviderTransactionDate = InputResponse.Substring(0, _ProviderTransactionDate);
			InputResponse = InputResponse.Remove(0,_ProviderTransactionDate);

			TraceNumber = InputResponse.Substring(0, _TraceNumber);
			InputResponse = InputResponse.Remove(0,_TraceNumber);

			CarrierID = InputResponse.Substring(0, _CarrierID);
			InputResponse = InputResponse.Remove(0,_CarrierID);

			GroupNumberOrCode = InputResponse.Substring(0, _GroupNumberOrCode);
			InputResponse = InputResponse.Remove(0,_GroupNumberOrCode);

			AdjudicationDate = InputResponse.Substring(0, _AdjudicationDate);
			InputResponse = InputResponse.Remove(0,_AdjudicationDate);

			BeginningofRecord = InputResponse.Substring(0, _BeginningofRecord);
			InputResponse = InputResponse.Remove(0,_BeginningofRecord);

			EndofRecord = InputResponse.Substring(0, _EndofRecord);
			// This Remove only changes the local copy: the caller's string is untouched and any
			// leftover text is discarded.
			InputResponse = InputResponse.Remove(0,_EndofRecord);
				
		}
		
	}
}
