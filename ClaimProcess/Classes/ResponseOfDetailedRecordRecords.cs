/*
 * Holds one fixed-width response record as ten string fields, which it cuts out of a string or
 * joins back into one by position. The constructor sets a width for each field in an int property
 * named after that field with a leading underscore. ReadSegment walks those widths in a fixed
 * order and slices each field off the front of the input. GetSegment joins the fields back in the
 * same order, and TotalWidth adds the widths together. Set the widths before calling ReadSegment,
 * because each slice length is read from them at call time.
 */
namespace GARLADOR.ClaimProcess.Classes
{
	public class ResponseOfDetailedRecordRecords
	{
		/// <summary>
		/// The default widths total 243 characters (6+6+2+9+1+10+4+0+0+205). With their zero
		/// widths, CurrentRxNumber and Amount_Payable_Reversed read as empty strings unless a
		/// caller raises those widths before ReadSegment.
		/// </summary>
		public ResponseOfDetailedRecordRecords()
		{
			_AdjudicationDate = 6;
			_TraceNumber = 6;
			_TransactionCode = 2;
			_ReferenceNumber = 9;
			_ResponseStatus = 1;
			_ResponseCodes = 10;
			_NumberOfDetailRecords = 4;
			_CurrentRxNumber = 0;
			_Amount_Payable_Reversed = 0;
			_Repeat = 205;
			_General = new General();
		}

		/// <summary>
		/// Each string property below holds the text of one field and stays null until ReadSegment
		/// cuts it or a caller sets it.
		/// </summary>
		private string _ZAdjudicationDate;
		public string AdjudicationDate 
		{
			get
			{
				return _ZAdjudicationDate;
			}
			set
			{
				_ZAdjudicationDate=value;
			}
		}

		private string _ZTraceNumber;
		public string TraceNumber 
		{
			get
			{
				return _ZTraceNumber;
			}
			set
			{
				_ZTraceNumber=value;
			}
		}
		private string _ZTransactionCode;
		public string TransactionCode 
		{
			get
			{
				return _ZTransactionCode;
			}
			set
			{
				_ZTransactionCode=value;
			}
		}
				
		private string _ZReferenceNumber;
		public string ReferenceNumber 
		{
			get
			{
				return _ZReferenceNumber;
			}
			set
			{
				_ZReferenceNumber=value;
			}
		}

		private string _ZResponseStatus;
		public string ResponseStatus
		{
			get
			{
				return _ZResponseStatus;
			}
			set
			{
				_ZResponseStatus=value;
			}
		}
				
		private string _ZResponseCodes;
		public string ResponseCodes 
		{
			get
			{
				return _ZResponseCodes;
			}
			set
			{
				_ZResponseCodes=value;
			}
		}
		
		private string _ZNumberOfDetailRecords;
		public string NumberOfDetailRecords
		{
			get
			{
				return _ZNumberOfDetailRecords;
			}
			set
			{
				_ZNumberOfDetailRecords=value;
			}
		}
				
		private string _ZCurrentRxNumber;
		public string CurrentRxNumber 
		{
			get
			{
				return _ZCurrentRxNumber;
			}
			set
			{
				_ZCurrentRxNumber=value;
			}
		}
		
		private string _ZAmount_Payable_Reversed;
		public string Amount_Payable_Reversed
		{
			get
			{
				return _ZAmount_Payable_Reversed;
			}
			set
			{
				_ZAmount_Payable_Reversed=value;
			}
		}
				
		private string _ZRepeat;
		public string Repeat 
		{
			get
			{
				return _ZRepeat;
			}
			set
			{
				_ZRepeat=value;
			}
		}
			
		#region SegmentLengths
		/// <summary>
		/// Widths are in characters, one per string field, paired by name with an underscore
		/// prefix. ReadSegment uses each one as a Substring length, so a negative width makes that
		/// field's slice throw and be skipped.
		/// </summary>
		private int _ZAdjudicationDateLength;
		public int _AdjudicationDate 
		{
			get
			{
				return _ZAdjudicationDateLength;
			}
			set
			{
				_ZAdjudicationDateLength=value;
			}
		}
		private int _ZTraceNumberLength;
		public int _TraceNumber
		{
			get
			{
				return _ZTraceNumberLength;
			}
			set
			{
				_ZTraceNumberLength=value;
			}
		}
		private int _ZTransactionCodeLength;
		public int _TransactionCode 
		{
			get
			{
				return _ZTransactionCodeLength;
			}
			set
			{
				_ZTransactionCodeLength=value;
			}
		}
				
		private int _ZReferenceNumberLength;
		public int _ReferenceNumber 
		{
			get
			{
				return _ZReferenceNumberLength;
			}
			set
			{
				_ZReferenceNumberLength=value;
			}
		}
		
		private int _ZResponseStatusLength;
		public int _ResponseStatus 
		{
			get
			{
				return _ZResponseStatusLength;
			}
			set
			{
				_ZResponseStatusLength=value;
			}
		}
				
		private int _ZResponseCodesLength;
		public int _ResponseCodes 
		{
			get
			{
				return _ZResponseCodesLength;
			}
			set
			{
				_ZResponseCodesLength=value;
			}
		}
		
		private int _ZNumberOfDetailRecordsLength;
		public int _NumberOfDetailRecords
		{
			get
			{
				return _ZNumberOfDetailRecordsLength;
			}
			set
			{
				_ZNumberOfDetailRecordsLength=value;
			}
		}
				
		private int _ZCurrentRxNumberLength;
		public int _CurrentRxNumber 
		{
			get
			{
				return _ZCurrentRxNumberLength;
			}
			set
			{
				_ZCurrentRxNumberLength=value;
			}
		}
		private int _ZAmount_Payable_ReversedLength;
		public int _Amount_Payable_Reversed
		{
			get
			{
				return _ZAmount_Payable_ReversedLength;
			}
			set
			{
				_ZAmount_Payable_ReversedLength=value;
			}
		}
				
		private int _ZRepeatLength;
		public int _Repeat 
		{
			get
			{
				return _ZRepeatLength;
			}
			set
			{
				_ZRepeatLength=value;
			}
		}
		/// <summary>
		/// With the constructor defaults this returns 243. It adds widths only and never looks at
		/// field text, so it matches the length of GetSegment's output only when every field holds
		/// exactly its width.
		/// </summary>
		public int TotalWidth()
		{
			return _AdjudicationDate+_TraceNumber+_TransactionCode+_ReferenceNumber+_ResponseStatus+_ResponseCodes+_NumberOfDetailRecords+_CurrentRxNumber+_Amount_Payable_Reversed+_Repeat;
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

		private string _ZClassName;
		public string _ClassName 
		{
			get{return _ZClassName;}
			set{_ZClassName=value;}
		}


		/// <summary>
		/// Null fields join as empty strings and nothing is padded or trimmed, so a value shorter
		/// or longer than its width shifts every later field in the output.
		/// </summary>
		public string GetSegment()
		{
			return this.AdjudicationDate + this.TraceNumber + this.TransactionCode + this.ReferenceNumber + 
						this.ResponseStatus + this.ResponseCodes + this.NumberOfDetailRecords + this.CurrentRxNumber + 
						this.Amount_Payable_Reversed + this.Repeat;
		}

		/// <summary>
		/// Each Substring takes the next width from the front, and Remove drops it so the next
		/// field starts at index 0. With defaults, a 243-character input gives AdjudicationDate
		/// from characters 0–5, TraceNumber from 6–11 and Repeat from the last 205. Any text past
		/// the summed width is ignored, because InputResponse is only the local parameter.
		/// </summary>
		public void ReadSegment(string InputResponse)
		{
			try
			{
				// If the input is null or shorter than the width, Substring throws and the empty
				// catch swallows it. The property then keeps its earlier value and nothing is
				// removed, so the next field is cut from the same position.
				this.AdjudicationDate = InputResponse.Substring( 0 , this._AdjudicationDate);
				InputResponse = InputResponse.Remove(0 , this._AdjudicationDate);
			}
			catch{}
			try
			{
				this.TraceNumber= InputResponse.Substring( 0 , this._TraceNumber);
				InputResponse = InputResponse.Remove(0 , this._TraceNumber);
			}
			catch{}
			try
			{
				this.TransactionCode = InputResponse.Substring( 0 , this._TransactionCode);
				InputResponse = InputResponse.Remove(0 , this._TransactionCode);
			}
			catch{}
			try
			{
				this.ReferenceNumber= InputResponse.Substring( 0 , this._ReferenceNumber);
				InputResponse = InputResponse.Remove(0 , this._ReferenceNumber);
			}
			catch{}
			try
			{
				this.ResponseStatus = InputResponse.Substring( 0 , this._ResponseStatus);
				InputResponse = InputResponse.Remove(0 , this._ResponseStatus);
			}
			catch{}
			try
			{
				this.ResponseCodes = InputResponse.Substring( 0 , this._ResponseCodes);
				InputResponse = InputResponse.Remove(0 , this._ResponseCodes);
			}
			catch{}
			try
			{
				this.NumberOfDetailRecords= InputResponse.Substring( 0 , this._NumberOfDetailRecords);
				InputResponse = InputResponse.Remove(0 , this._NumberOfDetailRecords);
			}
			catch{}
			try
			{
				// With the default width of 0 this sets an empty string and removes nothing.
				this.CurrentRxNumber = InputResponse.Substring( 0 , this._CurrentRxNumber);
				InputResponse = InputResponse.Remove(0 , this._CurrentRxNumber);
			}
			catch{}
			try
			{
				this.Amount_Payable_Reversed = InputResponse.Substring( 0 , this._Amount_Payable_Reversed);
				InputResponse = InputResponse.Remove(0 , this._Amount_Payable_Reversed);
			}
			catch{}
			try
			{
				this.Repeat = InputResponse.Substring( 0 , this._Repeat);
				InputResponse = InputResponse.Remove(0 , this._Repeat);
			}
			catch{}
		
			
		}
		#endregion

	}
}
