/*
 * Holds the string fields of one "ISS" segment and gets its segment string by handing the object
 * and a caller-supplied type to a General helper that each instance creates for itself. The
 * constructor sets the segment code, a single-backslash segment separator, a "*" data separator
 * and the ordered list of field names.
 */
using System;

namespace GARLADOR.Brivotor
{
    class ISS
    {
        #region Properties
        public string NumberOfUnitsShipped { get; set; }

        public string UnitOrBasisForMeasurementCode { get; set; }

        public string Weight { get; set; }

        /// <summary>
        /// The suffixes 1 and 2 keep the repeated unit-code fields apart. In the same way Weight1
        /// sits eighth in the sequence, while Weight is third.
        /// </summary>
        public string UnitOrBasisForMeasurementCode1 { get; set; }

        public string Volume { get; set; }

        public string UnitOrBasisForMeasurementCode2 { get; set; }

        public string Quantity { get; set; }

        public string Weight1 { get; set; }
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


        public ISS()
        {
            _General = new General();
            _SegmentCode = "ISS";
            _SegmentSeperator = "\\";
            _DataSeperator = "*";
            _Component_Sequence = "NumberOfUnitsShipped,UnitOrBasisForMeasurementCode,Weight,UnitOrBasisForMeasurementCode1,Volume,UnitOrBasisForMeasurementCode2,Quantity,Weight1";

        }

        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }

    }
}
