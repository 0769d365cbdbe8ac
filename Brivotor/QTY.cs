/*
 * Represents a "QTY" segment of four strings: a qualifier, a quantity, a composite unit of measure
 * and a free-form message. The class is declared public. Its constructor sets the code, separators
 * and field order, and GetSegment hands the instance to its General helper.
 */
using System;

namespace GARLADOR.Brivotor
{
    public class QTY
    {
        #region Properties
        public string QuantityQualifer { get; set; }
        public string Quantity { get; set; }
        public string CompositeUnitOfMeasure { get; set; }
        public string FreeFormMessage { get; set; }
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

        public QTY()
        {
            _General = new General();
            _SegmentCode = "QTY";
            _SegmentSeperator = "\\";
            _DataSeperator = "*";
            // Four names, with QuantityQualifer first, spelled exactly as the property is.
            _Component_Sequence = "QuantityQualifer,Quantity,CompositeUnitOfMeasure,FreeFormMessage";

        }

        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }

    }
}
