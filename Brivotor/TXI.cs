/*
 * Represents a TXI segment with ten string values and builds its text by passing this object and
 * the supplied Type to a General instance. The constructor assigns the segment code, a backslash
 * segment separator, an asterisk data separator and the comma-separated order of the ten fields.
 * All of these stay public and settable.
 */
using GARLADOR.Brivotor;
using System;

namespace GARLADOR.Brivotor
{
    class TXI
    {

        public string TaxTypeCode
        {
            get;
            set;
        }

        public string MonetaryAmount
        {
            get;
            set;
        }

        public string Percent
        {
            get;
            set;
        }

        public string TaxJurisdictionCodeQualifier
        {
            get;
            set;
        }

        public string TaxJurisdictionCode
        {
            get;
            set;
        }

        public string TaxExamptCode
        {
            get;
            set;
        }

        public string RelationShipCode
        {
            get;
            set;
        }

        public string DollorBasisForPercent
        {
            get;
            set;
        }

        public string TaxIdentificationNumber
        {
            get;
            set;
        }

        public string AssignedIdentification
        {
            get;
            set;
        }

        /// <summary>
        /// This helper is private and set once in the constructor, and GetSegment reuses it for
        /// every call.
        /// </summary>
        private General _General { get; set; }

        /// <summary>
        /// Creates the TXI segment.
        /// </summary>
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        public string _SegmentCode { get; set; }
        public string _Component_Sequence { get; set; }

        public TXI()
        {
            _General = new General();
            _SegmentCode = "TXI";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";
            // Lists all ten properties in declaration order, from TaxTypeCode to
            // AssignedIdentification.
            _Component_Sequence = "TaxTypeCode,MonetaryAmount,Percent,TaxJurisdictionCodeQualifier,TaxJurisdictionCode,TaxExamptCode,RelationShipCode,DollorBasisForPercent,TaxIdentificationNumber,AssignedIdentification";
        }

        public string _DataSeperator { get; set; }

        public string _SegmentSeperator { get; set; }
    }

}
