/*
 * Holds one "PO1" segment as fifteen strings: five line fields, then five qualifier/identifier
 * pairs. The constructor sets the code, separators and field order, and GetSegment hands the work
 * to the General object it creates for this instance.
 */
using System;

namespace GARLADOR.Brivotor
{
    class PO1
    {
        #region Properties
        public string AssignedIdentification { get; set; }
        public string QuantityOrdered { get; set; }
        public string UnitORBasisForMesurmentCode { get; set; }
        /// <summary>
        /// Kept as text, so a price such as "12.50" keeps its digits exactly as assigned.
        /// </summary>
        public string UnitPrice { get; set; }
        public string BasisOfUnitPriceCode { get; set; }
        public string ProductServiceIDQualifier { get; set; }
        public string ProductServiceID { get; set; }
        /// <summary>
        /// The suffixes are not list positions. The unsuffixed pair is sixth and seventh,
        /// ProductServiceIDQualifier08 is eighth, ProductServiceIDQualifier09 is tenth and
        /// ProductServiceID11 is fifteenth.
        /// </summary>
        public string ProductServiceIDQualifier08 { get; set; }
        public string ProductServiceID08 { get; set; }
        public string ProductServiceIDQualifier09 { get; set; }
        public string ProductServiceID09 { get; set; }
        public string ProductServiceIDQualifier10 { get; set; }
        public string ProductServiceID10 { get; set; }
        public string ProductServiceIDQualifier11 { get; set; }
        public string ProductServiceID11 { get; set; }
        #endregion

        #region Variables
        private General _General { get; set; }
        #endregion

        public string GetSegment(System.Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        #region Variables
        public string _SegmentCode { get; set; }
        public string _Component_Sequence { get; set; }
        #endregion

        public PO1()
        {
            _General = new General();
            _SegmentCode = "PO1";
            _SegmentSeperator = "\\";
            _DataSeperator = "*";
            // Spelled exactly as the properties, two-digit suffixes included. Changing a name in
            // one place and not the other leaves them out of step.
            _Component_Sequence = "AssignedIdentification,QuantityOrdered,UnitORBasisForMesurmentCode,UnitPrice,BasisOfUnitPriceCode,ProductServiceIDQualifier,ProductServiceID,ProductServiceIDQualifier08,ProductServiceID08,ProductServiceIDQualifier09,ProductServiceID09,ProductServiceIDQualifier10,ProductServiceID10,ProductServiceIDQualifier11,ProductServiceID11";

        }

        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }

    }
}
