/*
 * Parses the fixed-width header at the front of a response into seven text fields. The constructor
 * sets each field's character width and sets _ClassName to "RESPONSEHEADER". TotalWidth sums the
 * widths, and ReadSegment cuts the input into fields using those widths in declaration order.
 */
namespace GARLADOR.ClaimProcess
{
    using System;
    using System.Collections.Generic;
    
    public class ResponseHeader {
		
		/// <summary>
		/// The default widths add up to 31 characters (2+2+1+1+2+15+8), so TotalWidth returns 31
		/// unless a width is changed through its setter.
		/// </summary>
		public ResponseHeader () {
			_VERSIONRELEASENUMBERLength = 2;
			_TRANSACTIONCODELength = 2;
			_TRANSACTIONCOUNTLength = 1;
			_HEADERRESPONSESTATUSLength = 1;
			_SERVICEPROVIDERIDQUALIFIERLength = 2;
			_SERVICEPROVIDERIDLength = 15;
			_DATEOFSERVICELength = 8;
			_ClassName = "ResponseHeader".ToUpper();

			_General = new General();

		}

		/// <summary>
		/// Field Getters
		/// </summary>
		public string VERSIONRELEASENUMBER { get; set; }

        public string TRANSACTIONCODE { get; set; }

        public string TRANSACTIONCOUNT { get; set; }

        public string HEADERRESPONSESTATUS { get; set; }

        public string SERVICEPROVIDERIDQUALIFIER { get; set; }

        public string SERVICEPROVIDERID { get; set; }

        public string DATEOFSERVICE { get; set; }

		
		/// <summary>
		/// Field Lengths
		/// </summary>
		public int _VERSIONRELEASENUMBERLength { get; set; }

		public int _TRANSACTIONCODELength { get; set; }

		public int _TRANSACTIONCOUNTLength { get; set; }

		public int _HEADERRESPONSESTATUSLength { get; set; }

		public int _SERVICEPROVIDERIDQUALIFIERLength { get; set; }

		public int _SERVICEPROVIDERIDLength { get; set; }

		public int _DATEOFSERVICELength { get; set; }


		private General _General { get; set; }

		public string _ClassName { get; set; }

		public string _InValidResponseFor { get; set; }

		public int TotalWidth() 
		{
			return _VERSIONRELEASENUMBERLength +
            _TRANSACTIONCODELength +
            _TRANSACTIONCOUNTLength +
            _HEADERRESPONSESTATUSLength +
            _SERVICEPROVIDERIDQUALIFIERLength +
            _SERVICEPROVIDERIDLength +
            _DATEOFSERVICELength;
		}

		/// <summary>
		/// Consumes the input front to back: each field takes the first N characters and those
		/// characters are then removed, so changing a width moves every later field. With default
		/// widths, input shorter than 31 characters makes Substring throw
		/// ArgumentOutOfRangeException after the earlier fields are already set. Anything after the
		/// date of service is ignored, and the caller's string is not changed.
		/// </summary>
		public void ReadSegment(string InputResponse)
		{
			VERSIONRELEASENUMBER = InputResponse.Substring(0, _VERSIONRELEASENUMBERLength);
			InputResponse = InputResponse.Remove(0,_VERSIONRELEASENUMBERLength);

			TRANSACTIONCODE = InputResponse.Substring(0, _TRANSACTIONCODELength);
			InputResponse = InputResponse.Remove(0,_TRANSACTIONCODELength);

			TRANSACTIONCOUNT = InputResponse.Substring(0, _TRANSACTIONCOUNTLength);
			InputResponse = InputResponse.Remove(0,_TRANSACTIONCOUNTLength);

			HEADERRESPONSESTATUS = InputResponse.Substring(0, _HEADERRESPONSESTATUSLength);
			InputResponse = InputResponse.Remove(0,_HEADERRESPONSESTATUSLength);

			SERVICEPROVIDERIDQUALIFIER = InputResponse.Substring(0, _SERVICEPROVIDERIDQUALIFIERLength);
			InputResponse = InputResponse.Remove(0,_SERVICEPROVIDERIDQUALIFIERLength);

			SERVICEPROVIDERID = InputResponse.Substring(0, _SERVICEPROVIDERIDLength);
			InputResponse = InputResponse.Remove(0,_SERVICEPROVIDERIDLength);

			DATEOFSERVICE = InputResponse.Substring(0, _DATEOFSERVICELength);
			InputResponse = InputResponse.Remove(0,_DATEOFSERVICELength);

		}
	}
}
