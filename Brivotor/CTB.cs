/*
 * Holds six CTB data fields, set out as qualifiers paired with values, and renders them by passing
 * itself to a General helper created in the constructor. The constructor also fixes the segment
 * code, the separators and the order in which the field names are listed.
 */
using System;



namespace GARLADOR.Brivotor
{
    public class CTB
    {  //CTB*MC*Complete Shipment*ME*60000*AM*63001.68~
        #region "Constructor"
        public CTB()
        {
            _General = new General();

            _SegmentCode = "CTB";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";

            // Six names in the order declared. The sample line above has one element per name,
            // with ME in the QuantityQualifier position before 60000 and AM in the
            // AmountQualifierCode position before 63001.68.
            _Component_Sequence = "RestrictionsConditionsQualifer,Description,QuantityQualifier,Quantity,AmountQualifierCode,Amount";
        }
        #endregion

        #region "Properties" 
        public string RestrictionsConditionsQualifer { get; set; }
        public string Description { get; set; }
        public string QuantityQualifier { get; set; }
        public string Quantity { get; set; }
        public string AmountQualifierCode { get; set; }
        public string Amount { get; set; }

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
