/*
 * Describes an "MEA" segment through ten string fields covering the measurement reference,
 * qualifier, value, range and method. The constructor sets the code, separators and field order,
 * and GetSegment returns whatever General.GetSegment produces for this instance and the supplied
 * type.
 */
using System;

namespace GARLADOR.Brivotor
{
    class MEA
    {
        #region Properties
        public string MeasurmentReferenceIDCode { get; set; }
        public string MeasurmentQualifier { get; set; }
        public string MeasurmentValue { get; set; }
        public string CompositeUnitOFMeasure { get; set; }
        /// <summary>
        /// RangeMinimum and RangeMaximum are stored as separate strings. Nothing here checks that
        /// either is numeric or that the minimum is below the maximum.
        /// </summary>
        public string RangeMinimum { get; set; }
        public string RangeMaximum { get; set; }
        public string MeasurmentSignificanceCode { get; set; }
        public string MeasurmentAttributeCode { get; set; }
        public string SurfaceLayerPositionCode { get; set; }
        public string MeasurmentMethodOrDevice { get; set; }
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

        public MEA()
        {
            _General = new General();
            _SegmentCode = "MEA";
            _SegmentSeperator = "\\";
            _DataSeperator = "*";
            // Ten names in declared order, with CompositeUnitOFMeasure fourth and
            // MeasurmentMethodOrDevice tenth.
            _Component_Sequence = "MeasurmentReferenceIDCode,MeasurmentQualifier,MeasurmentValue,CompositeUnitOFMeasure,RangeMinimum,RangeMaximum,MeasurmentSignificanceCode,MeasurmentAttributeCode,SurfaceLayerPositionCode,MeasurmentMethodOrDevice";

        }

        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }

    }
}
