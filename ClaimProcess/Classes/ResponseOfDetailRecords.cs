/*
 * Holds one fixed-width response record as 21 string fields, each paired with an Int32 width
 * property that the constructor fills with a default character count. ReadSegment cuts an incoming
 * string into those fields in a fixed order: it takes each field's width from the front, then
 * removes it, so each field's offset is the sum of the widths before it. GetSegment joins the
 * field strings back in the same order, and TotalWidth adds the widths up. The width properties
 * are public and shared by all three methods, so any change to them must be made before
 * ReadSegment runs.
 */
using System;
using System.Collections.Generic;

namespace GARLADOR.ClaimProcess.Classes
{
    public class ResponseOfDetailRecords
    {
        /// <summary>
        /// Field values are kept exactly as sliced from the input, with no trimming or number
        /// parsing, so amounts, counts and dates stay as fixed-width text; each stays null until
        /// ReadSegment or a setter assigns it.
        /// </summary>
        private string adjudicationDate;
        private string traceNumber;
        private string transactionCode;
        private string referenceNumber;
        private string responseStatus;
        private string responseCodes;
        private string totalClaimsApproved;
        private string totalPayablebyCarrier;
        private string totalReversals;
        private string totalValueofReversals;
        private string totalPriorReversals;
        private string totalValueofPriorReversals;
        private string totalClaimsCapturedforBatchProcessing;
        private string dateofDeposit;
        private string transactionFees;
        private string gstChargedforTransactionFees;
        private string amountofDeposit;
        private string totalClaimsCapturedForReimbursementToCardholder;
        private string numberofDetailRecords;
        private string currentRxNumber;
        private string amountPayableReversed;

        /// <summary>
        /// Sets the default width of each field in characters; these numbers decide every offset
        /// ReadSegment uses, e.g. AdjudicationDate takes characters 0-5, TraceNumber 6-11,
        /// TransactionCode 12-13 and ReferenceNumber 14-22.
        /// </summary>
        public ResponseOfDetailRecords()
        {
            _AdjudicationDate = 6;
            _TraceNumber = 6;
            _TransactionCode = 2;
            _ReferenceNumber = 9;
            // ResponseStatus is a single character, at index 23 with these defaults, and
            // ResponseCodes then covers indexes 24-33.
            _ResponseStatus = 1;
            _ResponseCodes = 10;
            _TotalClaimsApproved = 4;
            _TotalPayablebyCarrier = 8;
            _TotalReversals = 3;
            _TotalValueofReversals = 8;
            _TotalPriorReversals = 3;
            _TotalValueofPriorReversals = 8;
            _TotalClaimsCapturedforBatchProcessing = 8;
            _TotalReversalsCapturedforBatchProcessing = 4;
            _DateofDeposit = 6;
            _TransactionFees = 6;
            _GSTChargedforTransactionFees = 6;
            _AmountofDeposit = 8;
            _TotalClaimsCapturedForReimbursementToCardholder = 4;
            _NumberofDetailRecords = 4;
            _CurrentRxNumber = 9;
            _AmountPayableReversed = 6;

            _General = new General();
        }

        /// <summary>
        /// Each string property below passes straight through to its backing field with no length
        /// check, so a value of the wrong length is stored as is and shifts every later field in
        /// GetSegment's output.
        /// </summary>
        public string AdjudicationDate
        {
            get { return adjudicationDate; }
            set { (adjudicationDate) = value; }
        }
        public string TraceNumber
        {
            get { return traceNumber; }
            set { (traceNumber) = value; }
        }
        public string TransactionCode
        {
            get { return transactionCode; }
            set { (transactionCode) = value; }
        }
        public string ReferenceNumber
        {
            get { return referenceNumber; }
            set { (referenceNumber) = value; }
        }
        public string ResponseStatus
        {
            get { return responseStatus; }
            set { (responseStatus) = value; }
        }
        public string ResponseCodes
        {
            get { return responseCodes; }
            set { (responseCodes) = value; }
        }
        public string TotalClaimsApproved
        {
            get { return totalClaimsApproved; }
            set { (totalClaimsApproved) = value; }
        }
        public string TotalPayablebyCarrier
        {
            get { return totalPayablebyCarrier; }
            set { (totalPayablebyCarrier) = value; }
        }
        public string TotalReversals
        {
            get { return totalReversals; }
            set { (totalReversals) = value; }
        }
        public string TotalValueofReversals
        {
            get { return totalValueofReversals; }
            set { (totalValueofReversals) = value; }
        }
        public string TotalPriorReversals
        {
            get { return totalPriorReversals; }
            set { (totalPriorReversals) = value; }
        }
        public string TotalValueofPriorReversals
        {
            get { return totalValueofPriorReversals; }
            set { (totalValueofPriorReversals) = value; }
        }
        public string TotalClaimsCapturedforBatchProcessing
        {
            get { return totalClaimsCapturedforBatchProcessing; }
            set { (totalClaimsCapturedforBatchProcessing) = value; }
        }
        public string DateofDeposit
        {
            get { return dateofDeposit; }
            set { (dateofDeposit) = value; }
        }
        public string TransactionFees
        {
            get { return transactionFees; }
            set { (transactionFees) = value; }
        }
        public string GSTChargedforTransactionFees
        {
            get { return gstChargedforTransactionFees; }
            set { (gstChargedforTransactionFees) = value; }
        }
        public string AmountofDeposit
        {
            get { return amountofDeposit; }
            set { (amountofDeposit) = value; }
        }
        public string TotalClaimsCapturedForReimbursementToCardholder
        {
            get { return totalClaimsCapturedForReimbursementToCardholder; }
            set { (totalClaimsCapturedForReimbursementToCardholder) = value; }
        }
        public string NumberofDetailRecords
        {
            get { return numberofDetailRecords; }
            set { (numberofDetailRecords) = value; }
        }
        public string CurrentRxNumber
        {
            get { return currentRxNumber; }
            set { (currentRxNumber) = value; }
        }
        public string AmountPayableReversed
        {
            get { return amountPayableReversed; }
            set { (amountPayableReversed) = value; }
        }

        /// <summary>
        /// Each width property below is a plain read-write character count; ReadSegment uses it
        /// both as the Substring length and as the number of characters to Remove, so a zero width
        /// yields an empty string and consumes nothing, while a negative width throws inside
        /// ReadSegment's try and leaves that field unchanged.
        /// </summary>
        private Int32 _AdjudicationDate1;
        public Int32 _AdjudicationDate
        {
            get { return _AdjudicationDate1; }
            set { (_AdjudicationDate1) = value; }
        }
        private Int32 _TraceNumber1;
        public Int32 _TraceNumber
        {
            get { return _TraceNumber1; }
            set { (_TraceNumber1) = value; }
        }
        private Int32 _TransactionCode1;
        public Int32 _TransactionCode
        {
            get { return _TransactionCode1; }
            set { (_TransactionCode1) = value; }
        }
        private Int32 _ReferenceNumber1;
        public Int32 _ReferenceNumber
        {
            get { return _ReferenceNumber1; }
            set { (_ReferenceNumber1) = value; }
        }
        private Int32 _ResponseStatus1;
        public Int32 _ResponseStatus
        {
            get { return _ResponseStatus1; }
            set { (_ResponseStatus1) = value; }
        }
        private Int32 _ResponseCodes1;
        public Int32 _ResponseCodes
        {
            get { return _ResponseCodes1; }
            set { (_ResponseCodes1) = value; }
        }
        private Int32 _TotalClaimsApproved1;
        public Int32 _TotalClaimsApproved
        {
            get { return _TotalClaimsApproved1; }
            set { (_TotalClaimsApproved1) = value; }
        }
        private Int32 _TotalPayablebyCarrier1;
        public Int32 _TotalPayablebyCarrier
        {
            get { return _TotalPayablebyCarrier1; }
            set { (_TotalPayablebyCarrier1) = value; }
        }
        private Int32 _TotalReversals1;
        public Int32 _TotalReversals
        {
            get { return _TotalReversals1; }
            set { (_TotalReversals1) = value; }
        }
        private Int32 _TotalValueofReversals1;
        public Int32 _TotalValueofReversals
        {
            get { return _TotalValueofReversals1; }
            set { (_TotalValueofReversals1) = value; }
        }
        private Int32 _TotalPriorReversals1;
        public Int32 _TotalPriorReversals
        {
            get { return _TotalPriorReversals1; }
            set { (_TotalPriorReversals1) = value; }
        }
        private Int32 _TotalValueofPriorReversals1;
        public Int32 _TotalValueofPriorReversals
        {
            get { return _TotalValueofPriorReversals1; }
            set { (_TotalValueofPriorReversals1) = value; }
        }
        private Int32 _TotalClaimsCapturedforBatchProcessing1;
        public Int32 _TotalClaimsCapturedforBatchProcessing
        {
            get { return _TotalClaimsCapturedforBatchProcessing1; }
            set { (_TotalClaimsCapturedforBatchProcessing1) = value; }
        }
        private Int32 _TotalReversalsCapturedforBatchProcessing1;
        public Int32 _TotalReversalsCapturedforBatchProcessing
        {
            get { return _TotalReversalsCapturedforBatchProcessing1; }
            set { (_TotalReversalsCapturedforBatchProcessing1) = value; }
        }
        private Int32 _DateofDeposit1;
        public Int32 _DateofDeposit
        {
            get { return _DateofDeposit1; }
            set { (_DateofDeposit1) = value; }
        }
        private Int32 _TransactionFees1;
        public Int32 _TransactionFees
        {
            get { return _TransactionFees1; }
            set { (_TransactionFees1) = value; }
        }
        private Int32 _GSTChargedforTransactionFees1;
        public Int32 _GSTChargedforTransactionFees
        {
            get { return _GSTChargedforTransactionFees1; }
            set { (_GSTChargedforTransactionFees1) = value; }
        }
        private Int32 _AmountofDeposit1;
        public Int32 _AmountofDeposit
        {
            get { return _AmountofDeposit1; }
            set { (_AmountofDeposit1) = value; }
        }
        private Int32 _TotalClaimsCapturedForReimbursementToCardholder1;
        public Int32 _TotalClaimsCapturedForReimbursementToCardholder
        {
            get { return _TotalClaimsCapturedForReimbursementToCardholder1; }
            set { (_TotalClaimsCapturedForReimbursementToCardholder1) = value; }
        }
        private Int32 _NumberofDetailRecords1;
        public Int32 _NumberofDetailRecords
        {
            get { return _NumberofDetailRecords1; }
            set { (_NumberofDetailRecords1) = value; }
        }
        private Int32 _CurrentRxNumber1;
        public Int32 _CurrentRxNumber
        {
            get { return _CurrentRxNumber1; }
            set { (_CurrentRxNumber1) = value; }
        }
        private Int32 _AmountPayableReversed1;
        public Int32 _AmountPayableReversed
        {
            get { return _AmountPayableReversed1; }
            set { (_AmountPayableReversed1) = value; }
        }
        /// <summary>
        /// Adds all 22 width properties, including _TotalReversalsCapturedforBatchProcessing; with
        /// the constructor defaults the sum is 6+6+2+9+1+10+4+8+3+8+3+8+8+4+6+6+6+8+4+4+9+6 = 129,
        /// and it changes whenever any width is reassigned.
        /// </summary>
        public Int32 TotalWidth()
        {
            return (_AdjudicationDate + _TraceNumber + _TransactionCode + _ReferenceNumber + _ResponseStatus +
                _ResponseCodes + _TotalClaimsApproved + _TotalPayablebyCarrier + _TotalReversals + _TotalValueofReversals +
                _TotalPriorReversals + _TotalValueofPriorReversals +
                _TotalClaimsCapturedforBatchProcessing + _TotalReversalsCapturedforBatchProcessing +
                _DateofDeposit + _TransactionFees + _GSTChargedforTransactionFees + _AmountofDeposit + _TotalClaimsCapturedForReimbursementToCardholder +
                _NumberofDetailRecords + _CurrentRxNumber + _AmountPayableReversed);
        }

        private General _General1;
        private General _General
        {
            get { return _General1; }
            set { (_General1) = value; }
        }
        private string _ClassName1;
        public string _ClassName
        {
            get { return _ClassName1; }
            set { (_ClassName1) = value; }
        }

        /// <summary>
        /// Concatenates the field values in the same order ReadSegment reads them, without padding
        /// or trimming; a null field contributes nothing, so the result keeps the fixed layout only
        /// when every value is exactly its width. After ReadSegment on a long enough input, this
        /// returns the prefix that was read, which is the first 125 characters with default widths.
        /// </summary>
        public string GetSegment()
        {
            return AdjudicationDate + TraceNumber + TransactionCode + ReferenceNumber + ResponseStatus + ResponseCodes + TotalClaimsApproved + TotalPayablebyCarrier
                + TotalReversals + TotalValueofReversals + TotalPriorReversals + TotalValueofPriorReversals + TotalClaimsCapturedforBatchProcessing +
                DateofDeposit + TransactionFees + GSTChargedforTransactionFees + AmountofDeposit + TotalClaimsCapturedForReimbursementToCardholder +
                NumberofDetailRecords + CurrentRxNumber + AmountPayableReversed;
        }

        /// <summary>
        /// Walks the input front to back: for each field in turn it copies the leading width
        /// characters into the property, then removes them so the next field starts at index 0 of
        /// what remains. Only the local parameter is shortened; strings are immutable, so the
        /// caller's string is unchanged.
        /// </summary>
        public void ReadSegment(string InputResponse)
        {
            // Each step has its own empty catch, so a failure affects only that field: the
            // property keeps whatever value it had before, and since Remove is not reached the
            // remaining input is not shortened. A null input therefore leaves every field
            // unchanged.
            try { AdjudicationDate = InputResponse.Substring(0, _AdjudicationDate); InputResponse = InputResponse.Remove(0, _AdjudicationDate); }
            catch { }

            try { TraceNumber = InputResponse.Substring(0, _TraceNumber); InputResponse = InputResponse.Remove(0, _TraceNumber); }
            catch { }

            try { TransactionCode = InputResponse.Substring(0, _TransactionCode); InputResponse = InputResponse.Remove(0, _TransactionCode); }
            catch { }

            try { ReferenceNumber = InputResponse.Substring(0, _ReferenceNumber); InputResponse = InputResponse.Remove(0, _ReferenceNumber); }
            catch { }

            try { ResponseStatus = InputResponse.Substring(0, _ResponseStatus); InputResponse = InputResponse.Remove(0, _ResponseStatus); }
            catch { }

            try { ResponseCodes = InputResponse.Substring(0, _ResponseCodes); InputResponse = InputResponse.Remove(0, _ResponseCodes); }
            catch { }

            try { TotalClaimsApproved = InputResponse.Substring(0, _TotalClaimsApproved); InputResponse = InputResponse.Remove(0, _TotalClaimsApproved); }
            catch { }

            try { TotalPayablebyCarrier = InputResponse.Substring(0, _TotalPayablebyCarrier); InputResponse = InputResponse.Remove(0, _TotalPayablebyCarrier); }
            catch { }

            try { TotalReversals = InputResponse.Substring(0, _TotalReversals); InputResponse = InputResponse.Remove(0, _TotalReversals); }
            catch { }

            try { TotalValueofReversals = InputResponse.Substring(0, _TotalValueofReversals); InputResponse = InputResponse.Remove(0, _TotalValueofReversals); }
            catch { }

            try { TotalPriorReversals = InputResponse.Substring(0, _TotalPriorReversals); InputResponse = InputResponse.Remove(0, _TotalPriorReversals); }
            catch { }

            // If fewer characters remain than a width, Substring throws and the next field retries
            // from the same position; with 5 characters left here, widths 8, 8, 6, 6, 6 and 8 all
            // fail, TotalClaimsCapturedForReimbursementToCardholder (width 4) takes the first 4,
            // and the last three fields fail on the 1 character left.
            try { TotalValueofPriorReversals = InputResponse.Substring(0, _TotalValueofPriorReversals); InputResponse = InputResponse.Remove(0, _TotalValueofPriorReversals); }
            catch { }

            try { TotalClaimsCapturedforBatchProcessing = InputResponse.Substring(0, _TotalClaimsCapturedforBatchProcessing); InputResponse = InputResponse.Remove(0, _TotalClaimsCapturedforBatchProcessing); }
            catch { }

            try { DateofDeposit = InputResponse.Substring(0, _DateofDeposit); InputResponse = InputResponse.Remove(0, _DateofDeposit); }
            catch { }

            try { TransactionFees = InputResponse.Substring(0, _TransactionFees); InputResponse = InputResponse.Remove(0, _TransactionFees); }
            catch { }

            try { GSTChargedforTransactionFees = InputResponse.Substring(0, _GSTChargedforTransactionFees); InputResponse = InputResponse.Remove(0, _GSTChargedforTransactionFees); }
            catch { }

            try { AmountofDeposit = InputResponse.Substring(0, _AmountofDeposit); InputResponse = InputResponse.Remove(0, _AmountofDeposit); }
            catch { }

            try { TotalClaimsCapturedForReimbursementToCardholder = InputResponse.Substring(0, _TotalClaimsCapturedForReimbursementToCardholder); InputResponse = InputResponse.Remove(0, _TotalClaimsCapturedForReimbursementToCardholder); }
            catch { }

            try { NumberofDetailRecords = InputResponse.Substring(0, _NumberofDetailRecords); InputResponse = InputResponse.Remove(0, _NumberofDetailRecords); }
            catch { }

            try { CurrentRxNumber = InputResponse.Substring(0, _CurrentRxNumber); InputResponse = InputResponse.Remove(0, _CurrentRxNumber); }
            catch { }

            // Anything left after this last field is discarded; with default widths, input beyond
            // the 125th character is never stored.
            try { AmountPayableReversed = InputResponse.Substring(0, _AmountPayableReversed); InputResponse = InputResponse.Remove(0, _AmountPayableReversed); }
            catch { }
        }
    }
}
