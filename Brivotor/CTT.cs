/*
 * Holds the six data fields of a CTT segment, the first of them a count of line items. It produces
 * the segment text by handing itself to a General helper, which the constructor creates along with
 * the segment code, separators and field order.
 */
using System;



namespace GARLADOR.Brivotor
{
    public class CTT
    {  //CTT*3~
        #region "Constructor"
        public CTT()
        {
            _General = new General();

            _SegmentCode = "CTT";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";

            // Six names in the order declared. The sample line above fills only NumberOfLineItems
            // and leaves the other five empty.
            _Component_Sequence = "NumberOfLineItems,HashTotal,Weight,UnitOrBasisForMeasurmentCode,Volume,Description";
        }
        #endregion

        #region "Properties" 
        public string NumberOfLineItems { get; set; }
        public string HashTotal { get; set; }
        public string Weight { get; set; }
        public string UnitOrBasisForMeasurmentCode { get; set; }
        public string Volume { get; set; }
        public string Description { get; set; }
        #endregion

        #region "Basic Properties"

        private General _General { get; set; }

        public string GetSegment(System.Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        #endregion

        #region "Required Segment Properties. DO NOT CHANGE NAMES OF PROPERTIES!"

        public string _SegmentCode { get; set; }
        public string _Component_Sequence { get; set; }
        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }
        #endregion
    }
}
