/*
 * Describes a "PO4" segment with fourteen string fields: pack and size, unit and packaging codes,
 * weight qualifier, gross weight and volume per pack, three dimensions, inner pack, surface
 * position, an assigned identification and a number. The constructor sets the code, separators and
 * order, and GetSegment gets its string from a General helper created for each instance.
 */
using System;

namespace GARLADOR.Brivotor
{
    class PO4
    {
        #region Properties
        public string Pack { get; set; }
        public string Size { get; set; }
        public string UnitOrBasisForMeasurmentCode { get; set; }
        public string PackagingCode { get; set; }
        public string WeightQualifier { get; set; }
        public string GrossWeightPerPack { get; set; }
        public string GrossVolumePerPack { get; set; }
        /// <summary>
        /// Length, Width and Height are separate strings, eighth to tenth in the sequence, and each
        /// is set on its own.
        /// </summary>
        public string Length { get; set; }
        public string Width { get; set; }
        public string Height { get; set; }
        public string InnerPack { get; set; }
        public string SurfaceLayerPositionCode { get; set; }
        public string AssignedIdentification { get; set; }
        public string Number { get; set; }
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

        public PO4()
        {
            _General = new General();
            _SegmentCode = "PO4";
            _SegmentSeperator = "\\";
            _DataSeperator = "*";
            _Component_Sequence = "Pack,Size,UnitOrBasisForMeasurmentCode,PackagingCode,WeightQualifier,GrossWeightPerPack,GrossVolumePerPack,Length,Width,Height,InnerPack,SurfaceLayerPositionCode,AssignedIdentification,Number";

        }

        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }

    }
}
