/*
 * Holds the four amount values of a TDS segment, all typed as strings. It renders them through a
 * private General helper that receives this object and the given Type.
 */
using GARLADOR.Brivotor;
using System;

namespace GARLADOR.Brivotor
{
    class TDS
    {
        public string Amount
        {
            get;
            set;
        }

        public string Amount1
        {
            get;
            set;
        }

        public string Amount2
        {
            get;
            set;
        }

        public string Amount3
        {
            get;
            set;
        }

        private General _General { get; set; }

        /// <summary>
        /// Creates the TDS segment.
        /// </summary>
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        public string _SegmentCode { get; set; }
        public string _Component_Sequence { get; set; }

        public TDS()
        {
            _General = new General();
            _SegmentCode = "TDS";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";
            // Amount comes first, followed by Amount1, Amount2 and Amount3 in numeric order. The
            // list has exactly one entry per property.
            _Component_Sequence = "Amount,Amount1,Amount2,Amount3";
        }

        public string _DataSeperator { get; set; }

        public string _SegmentSeperator { get; set; }
    }

}
