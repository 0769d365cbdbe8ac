/*
 * Splits fixed-width reply strings for claims and eligibility into named fields. Each class sets
 * its default field widths in its constructor and exposes them as settable properties. ReadSegment
 * walks the string from the front, taking each field with Substring and then removing it, so the
 * next field always starts at index 0. TotalWidth sums the same widths to give the expected record
 * length: 209 characters for a claim reply and 34 for an eligibility reply with the defaults. On
 * short input, the claim parser throws, while the eligibility parser skips the fields it cannot
 * fill.
 */
using GlobalData;
using System.Collections.Generic;

namespace GARLADOR.ClaimProcess.Classes
{
    /// <summary>
    /// Holds a claim reply: six header fields laid out as in ResponseEligibility, ten further fixed
    /// fields and up to three message lines.
    /// </summary>
    public class ResponseClaimElements
    {
        private General _General;
        /// <summary>
        /// Widths are in characters. The first six match ResponseEligibility's defaults, so both
        /// parsers cut the first 34 characters of a reply the same way.
        /// </summary>
        public ResponseClaimElements()
        {
            _ADJUDICATIONDATELength = 6;
            _TRACENUMBERLength = 6;
            _TRANSACTIONCODELength = 2;
            _REFERENCENUMBERLength = 9;
            _RESPONSESTATUSLength = 1;
            _RESPONSECODESLength = 10;
            _DRUGCOSTLength = 6;
            _COSTUPCHARGELength = 5;
            _GENERICINCENTIVELength = 5;
            _PROFESSIONALFEELength = 5;
            _COMPOUNDINGCHARGELength = 5;
            _SPECIALSERVICESFEELength = 5;
            _COPAYTOCOLLECTLength = 6;
            _DEDUCTIBLETOCOLLECTLength = 6;
            _COINSURANCETOCOLLECTLength = 6;
            _PLANPAYSLength = 6;
            _MESSAGEDATALINE1Length = 40;
            _MESSAGEDATALINE2Length = 40;
            _MESSAGEDATALINE3Length = 40;
            _General = new General();
        }

        public string ADJUDICATIONDATE { get; set; }
        public string TRACENUMBER { get; set; }
        public string TRANSACTIONCODE { get; set; }
        public string REFERENCENUMBER { get; set; }
        public string RESPONSESTATUS { get; set; }
        public string RESPONSECODES { get; set; }
        public string DRUGCOST { get; set; }
        public string COSTUPCHARGE { get; set; }
        public string GENERICINCENTIVE { get; set; }
        public string PROFESSIONALFEE { get; set; }
        public string COMPOUNDINGCHARGE { get; set; }
        public string SPECIALSERVICESFEE { get; set; }
        public string COPAYTOCOLLECT { get; set; }
        public string DEDUCTIBLETOCOLLECT { get; set; }
        public string COINSURANCETOCOLLECT { get; set; }
        public string PLANPAYS { get; set; }
        public string MESSAGEDATALINE1 { get; set; }
        public string MESSAGEDATALINE2 { get; set; }
        public string MESSAGEDATALINE3 { get; set; }

        /// <summary>
        /// These widths set both TotalWidth and the offsets ReadSegment uses. Changing one before
        /// calling ReadSegment shifts every later field. The three message-line widths count only
        /// in TotalWidth, because ReadSegment gives MESSAGEDATALINE1 all the remaining text.
        /// </summary>
        public int _ADJUDICATIONDATELength { get; set; }
        public int _TRACENUMBERLength { get; set; }
        public int _TRANSACTIONCODELength { get; set; }
        public int _REFERENCENUMBERLength { get; set; }
        public int _RESPONSESTATUSLength { get; set; }
        public int _RESPONSECODESLength { get; set; }
        public int _DRUGCOSTLength { get; set; }
        public int _COSTUPCHARGELength { get; set; }
        public int _GENERICINCENTIVELength { get; set; }
        public int _PROFESSIONALFEELength { get; set; }
        public int _COMPOUNDINGCHARGELength { get; set; }
        public int _SPECIALSERVICESFEELength { get; set; }
        public int _COPAYTOCOLLECTLength { get; set; }
        public int _DEDUCTIBLETOCOLLECTLength { get; set; }
        public int _COINSURANCETOCOLLECTLength { get; set; }
        public int _PLANPAYSLength { get; set; }
        public int _MESSAGEDATALINE1Length { get; set; }
        public int _MESSAGEDATALINE2Length { get; set; }
        public int _MESSAGEDATALINE3Length { get; set; }

        /// <summary>
        /// With the defaults, the header takes 34, the ten following fields take 55
        /// (6+5+5+5+5+5+6+6+6+6), and the three 40-character message lines take 120, for a total of
        /// 209.
        /// </summary>
        public int TotalWidth()
        {
            return _ADJUDICATIONDATELength + _TRACENUMBERLength + _TRANSACTIONCODELength + _REFERENCENUMBERLength + _RESPONSESTATUSLength + _RESPONSECODESLength + _DRUGCOSTLength + _COSTUPCHARGELength + _GENERICINCENTIVELength + _PROFESSIONALFEELength + _COMPOUNDINGCHARGELength + _SPECIALSERVICESFEELength + _COPAYTOCOLLECTLength + _DEDUCTIBLETOCOLLECTLength + _COINSURANCETOCOLLECTLength + _PLANPAYSLength + _MESSAGEDATALINE1Length + _MESSAGEDATALINE2Length + _MESSAGEDATALINE3Length;
        }

        /// <summary>
        /// With the default widths, the first 89 characters fill the sixteen fixed fields. Input
        /// shorter than that makes Substring throw an ArgumentOutOfRangeException, which is not
        /// caught here. Fields set before the failure keep their new values. A null input throws at
        /// the first Substring.
        /// </summary>
        public void ReadSegment(string InputResponse)
        {
            ADJUDICATIONDATE = InputResponse.Substring(0, _ADJUDICATIONDATELength);
            InputResponse = InputResponse.Remove(0, _ADJUDICATIONDATELength);

            TRACENUMBER = InputResponse.Substring(0, _TRACENUMBERLength);
            InputResponse = InputResponse.Remove(0, _TRACENUMBERLength);

            TRANSACTIONCODE = InputResponse.Substring(0, _TRANSACTIONCODELength);
            InputResponse = InputResponse.Remove(0, _TRANSACTIONCODELength);

            REFERENCENUMBER = InputResponse.Substring(0, _REFERENCENUMBERLength);
            InputResponse = InputResponse.Remove(0, _REFERENCENUMBERLength);

            RESPONSESTATUS = InputResponse.Substring(0, _RESPONSESTATUSLength);
            InputResponse = InputResponse.Remove(0, _RESPONSESTATUSLength);

            RESPONSECODES = InputResponse.Substring(0, _RESPONSECODESLength);
            InputResponse = InputResponse.Remove(0, _RESPONSECODESLength);

            DRUGCOST = InputResponse.Substring(0, _DRUGCOSTLength);
            InputResponse = InputResponse.Remove(0, _DRUGCOSTLength);

            COSTUPCHARGE = InputResponse.Substring(0, _COSTUPCHARGELength);
            InputResponse = InputResponse.Remove(0, _COSTUPCHARGELength);

            GENERICINCENTIVE = InputResponse.Substring(0, _GENERICINCENTIVELength);
            InputResponse = InputResponse.Remove(0, _GENERICINCENTIVELength);

            PROFESSIONALFEE = InputResponse.Substring(0, _PROFESSIONALFEELength);
            InputResponse = InputResponse.Remove(0, _PROFESSIONALFEELength);

            COMPOUNDINGCHARGE = InputResponse.Substring(0, _COMPOUNDINGCHARGELength);
            InputResponse = InputResponse.Remove(0, _COMPOUNDINGCHARGELength);

            SPECIALSERVICESFEE = InputResponse.Substring(0, _SPECIALSERVICESFEELength);
            InputResponse = InputResponse.Remove(0, _SPECIALSERVICESFEELength);

            COPAYTOCOLLECT = InputResponse.Substring(0, _COPAYTOCOLLECTLength);
            InputResponse = InputResponse.Remove(0, _COPAYTOCOLLECTLength);

            DEDUCTIBLETOCOLLECT = InputResponse.Substring(0, _DEDUCTIBLETOCOLLECTLength);
            InputResponse = InputResponse.Remove(0, _DEDUCTIBLETOCOLLECTLength);

            COINSURANCETOCOLLECT = InputResponse.Substring(0, _COINSURANCETOCOLLECTLength);
            InputResponse = InputResponse.Remove(0, _COINSURANCETOCOLLECTLength);

            PLANPAYS = InputResponse.Substring(0, _PLANPAYSLength);
            InputResponse = InputResponse.Remove(0, _PLANPAYSLength);

            // Everything after PLANPAYS lands here uncut, whatever its length. A 209-character
            // reply puts all 120 message characters in MESSAGEDATALINE1, and an 89-character one
            // leaves it empty. MESSAGEDATALINE2 and MESSAGEDATALINE3 are never set here and stay
            // as they were, null on a new object.
            MESSAGEDATALINE1 = InputResponse;
        }
    }

    /// <summary>
    /// Holds only the six header fields of a reply, with the same default widths as
    /// ResponseClaimElements.
    /// </summary>
    public class ResponseEligibility
    {
        private General _General;
        public ResponseEligibility()
        {
            _ADJUDICATIONDATELength = 6;
            _TRACENUMBERLength = 6;
            _TRANSACTIONCODELength = 2;
            _REFERENCENUMBERLength = 9;
            _RESPONSESTATUSLength = 1;
            _RESPONSECODESLength = 10;
            _General = new General();
        }

        public string ADJUDICATIONDATE { get; set; }
        public string TRACENUMBER { get; set; }
        public string TRANSACTIONCODE { get; set; }
        public string REFERENCENUMBER { get; set; }
        public string RESPONSESTATUS { get; set; }
        public string RESPONSECODES { get; set; }

        public int _ADJUDICATIONDATELength { get; set; }
        public int _TRACENUMBERLength { get; set; }
        public int _TRANSACTIONCODELength { get; set; }
        public int _REFERENCENUMBERLength { get; set; }
        public int _RESPONSESTATUSLength { get; set; }
        public int _RESPONSECODESLength { get; set; }

        /// <summary>
        /// 34 with the defaults (6+6+2+9+1+10).
        /// </summary>
        public int TotalWidth()
        {
            return _ADJUDICATIONDATELength + _TRACENUMBERLength + _TRANSACTIONCODELength + _REFERENCENUMBERLength + _RESPONSESTATUSLength + _RESPONSECODESLength;
        }

        /// <summary>
        /// Each field sits in its own try. A field that cannot be cut keeps its old value, and
        /// InputResponse is left unconsumed for the next field, which shifts the later fields. For
        /// a 20-character input, the first three fields take characters 0 to 13. REFERENCENUMBER
        /// then fails on the 6 characters left, so RESPONSESTATUS takes character 14, and
        /// RESPONSECODES fails on the remaining 5. Characters past the 34th are ignored. A null
        /// input makes every step fail, so nothing is set.
        /// </summary>
        public void ReadSegment(string InputResponse)
        {
            try
            {
                ADJUDICATIONDATE = InputResponse.Substring(0, _ADJUDICATIONDATELength);
                InputResponse = InputResponse.Remove(0, _ADJUDICATIONDATELength);
            }
            catch { }

            try
            {
                TRACENUMBER = InputResponse.Substring(0, _TRACENUMBERLength);
                InputResponse = InputResponse.Remove(0, _TRACENUMBERLength);
            }
            catch { }

            try
            {
                TRANSACTIONCODE = InputResponse.Substring(0, _TRANSACTIONCODELength);
                InputResponse = InputResponse.Remove(0, _TRANSACTIONCODELength);
            }
            catch { }


            try
            {
                REFERENCENUMBER = InputResponse.Substring(0, _REFERENCENUMBERLength);
                InputResponse = InputResponse.Remove(0, _REFERENCENUMBERLength);
            }
            catch { }


            try
            {
                RESPONSESTATUS = InputResponse.Substring(0, _RESPONSESTATUSLength);
                InputResponse = InputResponse.Remove(0, _RESPONSESTATUSLength);
            }
            catch { }



            try
            {
                RESPONSECODES = InputResponse.Substring(0, _RESPONSECODESLength);
                InputResponse = InputResponse.Remove(0, _RESPONSECODESLength);
            }
            catch { }

        }
    }

}
