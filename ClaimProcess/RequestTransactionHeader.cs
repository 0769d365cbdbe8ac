/*
 * Builds and parses one fixed-width header record for a claim request. Callers set the string
 * properties and call GetSegment, which joins the fields in a fixed order after passing each one
 * except DATEOFSERVICE through General.FormatedValue. ReadSegment reverses this, cutting a
 * response string into the same fields in the same order, using the per-field length properties
 * set in the constructor. TotalWidth reports the record width as the sum of those lengths.
 */
using GlobalData;
using GARLADOR.BLL;
using System;

namespace GARLADOR.ClaimProcess
{
    public class RequestTransactionHeader
    {
        /// <summary>
        /// Holds the local clock time at the moment the instance is constructed; it does not change
        /// afterwards.
        /// </summary>
        public DateTime _ServerDate = DateTime.Now;

        /// <summary>
        /// These lengths drive both ReadSegment and TotalWidth, so their sum (6+2+2+10+1+2+15+8+10
        /// = 56) is the number of characters one header takes.
        /// </summary>
        public RequestTransactionHeader()
        {
            _BINNUMBERLength = 6;
            _VERSIONRELEASENUMBERLength = 2;
            _TRANSACTIONCODELength = 2;
            _PROCESSORCONTROLNUMBERLength = 10;
            _TRANSACTIONCOUNTLength = 1;
            _SERVICEPROVIDERIDQUALIFIERLength = 2;
            _SERVICEPROVIDERIDLength = 15;
            _DATEOFSERVICELength = 8;
            _SOFTWAREVENDORCERTIFICATIONIDLength = 10;
            _ClassName = "RequestTransactionHeader".ToUpper();
            // GetSegment cannot run until this General instance exists, so this constructor is
            // needed before formatting.
            _General = new General();
        }

        public string BINNUMBER
        {
            get;
            set;
        }

        public string VERSIONRELEASENUMBER
        {
            get;
            set;
        }

        public string TRANSACTIONCODE
        {
            get;
            set;
        }

        public string PROCESSORCONTROLNUMBER
        {
            get;
            set;
        }

        public string TRANSACTIONCOUNT
        {
            get;
            set;
        }

        public string SERVICEPROVIDERIDQUALIFIER
        {
            get;
            set;
        }

        public string SERVICEPROVIDERID
        {
            get;
            set;
        }

        public string DATEOFSERVICE
        {
            get;
            set;
        }

        public string SOFTWAREVENDORCERTIFICATIONID
        {
            get;
            set;
        }

        public int _BINNUMBERLength
        {
            get;
            set;
        }

        public int _VERSIONRELEASENUMBERLength
        {
            get;
            set;
        }

        public int _TRANSACTIONCODELength
        {
            get;
            set;
        }

        public int _PROCESSORCONTROLNUMBERLength
        {
            get;
            set;
        }

        public int _TRANSACTIONCOUNTLength
        {
            get;
            set;
        }

        public int _SERVICEPROVIDERIDQUALIFIERLength
        {
            get;
            set;
        }

        public int _SERVICEPROVIDERIDLength
        {
            get;
            set;
        }

        public int _DATEOFSERVICELength
        {
            get;
            set;
        }

        public int _SOFTWAREVENDORCERTIFICATIONIDLength
        {
            get;
            set;
        }

        private General _General
        {
            get;
            set;
        }

        public string _ClassName
        {
            get;
            set;
        }

        /// <summary>
        /// BINNUMBER is formatted with FieldDataType.Nine and the other formatted fields with
        /// FieldDataType.x. DATEOFSERVICE is concatenated unchanged, so it must already be exactly
        /// 8 characters for the output to match TotalWidth; a null date adds nothing to the string.
        /// </summary>
        public string GetSegment()
        {
            return _General.FormatedValue("", "", true, BINNUMBER, _BINNUMBERLength, FieldDataType.Nine, 6) + _General.FormatedValue("", "", true, VERSIONRELEASENUMBER, _VERSIONRELEASENUMBERLength, FieldDataType.x, 2) + _General.FormatedValue("", "", true, TRANSACTIONCODE, _TRANSACTIONCODELength, FieldDataType.x, 2) + _General.FormatedValue("", "", true, PROCESSORCONTROLNUMBER, _PROCESSORCONTROLNUMBERLength, FieldDataType.x, 10) + _General.FormatedValue("", "", true, TRANSACTIONCOUNT, _TRANSACTIONCOUNTLength, FieldDataType.x, 1) + _General.FormatedValue("", "", true, SERVICEPROVIDERIDQUALIFIER, _SERVICEPROVIDERIDQUALIFIERLength, FieldDataType.x, 2) + _General.FormatedValue("", "", true, SERVICEPROVIDERID, _SERVICEPROVIDERIDLength, FieldDataType.x, 15) + DATEOFSERVICE + _General.FormatedValue("", "", true, SOFTWAREVENDORCERTIFICATIONID, _SOFTWAREVENDORCERTIFICATIONIDLength, FieldDataType.x, 10);
        }

        /// <summary>
        /// Sums only the length properties, so it stays in step with ReadSegment but is not checked
        /// against what GetSegment actually produces.
        /// </summary>
        public int TotalWidth()
        {
            return _BINNUMBERLength + _VERSIONRELEASENUMBERLength + _TRANSACTIONCODELength + _PROCESSORCONTROLNUMBERLength + _TRANSACTIONCOUNTLength + _SERVICEPROVIDERIDQUALIFIERLength + _SERVICEPROVIDERIDLength + _DATEOFSERVICELength + _SOFTWAREVENDORCERTIFICATIONIDLength;
        }

        /// <summary>
        /// Fields are taken at fixed offsets: BIN 0–5, version 6–7, transaction code 8–9, processor
        /// control number 10–19, count 20, qualifier 21–22, provider ID 23–37, date 38–45,
        /// certification ID 46–55. Any input shorter than 56 characters makes Substring throw,
        /// leaving the fields read so far assigned. Characters past offset 55 are ignored.
        /// </summary>
        public void ReadSegment(string InputResponse)
        {
            // Each field is read from the front, and then Remove drops it, so the next field again
            // starts at index 0.
            BINNUMBER = InputResponse.Substring(0, _BINNUMBERLength);
            InputResponse = InputResponse.Remove(0, _BINNUMBERLength);
            VERSIONRELEASENUMBER = InputResponse.Substring(0, _VERSIONRELEASENUMBERLength);
            InputResponse = InputResponse.Remove(0, _VERSIONRELEASENUMBERLength);
            TRANSACTIONCODE = InputResponse.Substring(0, _TRANSACTIONCODELength);
            InputResponse = InputResponse.Remove(0, _TRANSACTIONCODELength);
            PROCESSORCONTROLNUMBER = InputResponse.Substring(0, _PROCESSORCONTROLNUMBERLength);
            InputResponse = InputResponse.Remove(0, _PROCESSORCONTROLNUMBERLength);
            TRANSACTIONCOUNT = InputResponse.Substring(0, _TRANSACTIONCOUNTLength);
            InputResponse = InputResponse.Remove(0, _TRANSACTIONCOUNTLength);
            SERVICEPROVIDERIDQUALIFIER = InputResponse.Substring(0, _SERVICEPROVIDERIDQUALIFIERLength);
            InputResponse = InputResponse.Remove(0, _SERVICEPROVIDERIDQUALIFIERLength);
            SERVICEPROVIDERID = InputResponse.Substring(0, _SERVICEPROVIDERIDLength);
            InputResponse = InputResponse.Remove(0, _SERVICEPROVIDERIDLength);
            DATEOFSERVICE = InputResponse.Substring(0, _DATEOFSERVICELength);
            InputResponse = InputResponse.Remove(0, _DATEOFSERVICELength);
            SOFTWAREVENDORCERTIFICATIONID = InputResponse.Substring(0, _SOFTWAREVENDORCERTIFICATIONIDLength);
            // The string is a local copy of the parameter, so this final removal has no effect
            // outside the method.
            InputResponse = InputResponse.Remove(0, _SOFTWAREVENDORCERTIFICATIONIDLength);
        }
    }
}
