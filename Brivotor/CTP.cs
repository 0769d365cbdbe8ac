/*
 * Represents a CTP segment as twelve string fields and renders it through a General helper that
 * each instance creates in its constructor. The properties compositeUnitOfMesure and
 * CompositeUnitOfMesure differ only in the case of their first letter, are separate members, and
 * both appear in the name sequence.
 */
using System;



namespace GARLADOR.Brivotor
{
    public class CTP
    {  //CTP**RES*5237*1***1*1.795**261.215*CA~
        #region "Constructor"
        public CTP()
        {
            _General = new General();

            _SegmentCode = "CTP";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";

            // Twelve names in the order declared, with the names that start in lower case spelled
            // exactly as their properties. In the sample line above, ClassOfTradeCode is empty and
            // RES sits in the second position, priceIdentifierCode.
            _Component_Sequence = "ClassOfTradeCode,priceIdentifierCode,UnitPrice,Quantity,compositeUnitOfMesure,priceMultiplierQualifier,MultiPlier,MonetryAmount,BasisOfUnitPriceCode,ConditionValue,MultiplePriceQuantity,CompositeUnitOfMesure";
        }
        #endregion

        #region "Properties" 
        public string ClassOfTradeCode { get; set; }
        public string priceIdentifierCode { get; set; }
        public string UnitPrice { get; set; }
        public string Quantity { get; set; }
        public string compositeUnitOfMesure { get; set; }
        public string priceMultiplierQualifier { get; set; }
        public string MultiPlier { get; set; }
        public string MonetryAmount { get; set; }
        public string BasisOfUnitPriceCode { get; set; }
        public string ConditionValue { get; set; }
        public string MultiplePriceQuantity { get; set; }
        public string CompositeUnitOfMesure { get; set; }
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
