/*
 * Holds the five string fields of an "IT3" segment. The constructor sets its code, separators and
 * ordered field-name list, and GetSegment hands the building of the segment string to the General
 * instance the constructor creates.
 */
using System;

namespace GARLADOR.Brivotor
{
    class IT3
    {
        #region Properties
        /// <summary>
        /// Like every auto-property here, it is null until assigned, and nothing checks or converts
        /// the value on set.
        /// </summary>
        public string NumberOfUnitsShipped { get; set; }
        public string UnitORBasisForMeasurmentCode { get; set; }
        public string ShipmentOrderStatsCode { get; set; }
        public string QuantityDifference { get; set; }
        public string ChangeReasonCode { get; set; }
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

        public IT3()
        {
            _General = new General();
            _SegmentCode = "IT3";
            _SegmentSeperator = "\\";
            _DataSeperator = "*";
            _Component_Sequence = "NumberOfUnitsShipped,UnitORBasisForMeasurmentCode,ShipmentOrderStatsCode,QuantityDifference,ChangeReasonCode";

        }

        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }

    }
}
