/*
 * Models one "IT1" segment as 25 string properties: five leading fields followed by ten
 * qualifier/identifier pairs. The class is declared public, so code outside its assembly can reach
 * it. The constructor sets the segment code, the separators and a field-name list. GetSegment then
 * passes the requested type and this instance to the General object built in that constructor and
 * returns its string as is.
 */
using System;

namespace GARLADOR.Brivotor
{
    public class IT1
    {
        #region Properties
        public string AssignedIdentification { get; set; }
        public string QuantityInvoiced { get; set; }
        public string UnitORBasisForMeasurmentCode { get; set; }
        public string UnitPrice { get; set; }
        public string BasisOfUnitPriceCode { get; set; }
        /// <summary>
        /// The pairs run unsuffixed, then 1 through 9. Qualifier n sits at position 6+2n of the
        /// sequence and its identifier follows it, so Product_ServiceId9 is the 25th and last name.
        /// </summary>
        public string Product_ServiceIdQualifier { get; set; }
        public string Product_ServiceId { get; set; }
        public string Product_ServiceIdQualifier1 { get; set; }
        public string Product_ServiceId1 { get; set; }
        public string Product_ServiceIdQualifier2 { get; set; }
        public string Product_ServiceId2 { get; set; }
        public string Product_ServiceIdQualifier3 { get; set; }
        public string Product_ServiceId3 { get; set; }
        public string Product_ServiceIdQualifier4 { get; set; }
        public string Product_ServiceId4 { get; set; }
        public string Product_ServiceIdQualifier5 { get; set; }
        public string Product_ServiceId5 { get; set; }
        public string Product_ServiceIdQualifier6 { get; set; }
        public string Product_ServiceId6 { get; set; }
        public string Product_ServiceIdQualifier7 { get; set; }
        public string Product_ServiceId7 { get; set; }
        public string Product_ServiceIdQualifier8 { get; set; }
        public string Product_ServiceId8 { get; set; }
        public string Product_ServiceIdQualifier9 { get; set; }
        public string Product_ServiceId9 { get; set; }

        #endregion

        #region Variables
        /// <summary>
        /// Assigned in the constructor and settable only from inside the class, so every instance
        /// built with new already has one when GetSegment runs.
        /// </summary>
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

        public IT1()
        {
            _General = new General();
            _SegmentCode = "IT1";
            _SegmentSeperator = "\\";
            _DataSeperator = "*";
            // The names are spelled exactly as the properties and appear in declaration order.
            // Adding or renaming a property means editing this string so the two still match.
            _Component_Sequence = "AssignedIdentification,QuantityInvoiced,UnitORBasisForMeasurmentCode,UnitPrice,BasisOfUnitPriceCode,Product_ServiceIdQualifier,Product_ServiceId,Product_ServiceIdQualifier1,Product_ServiceId1,Product_ServiceIdQualifier2,Product_ServiceId2,Product_ServiceIdQualifier3,Product_ServiceId3,Product_ServiceIdQualifier4,Product_ServiceId4,Product_ServiceIdQualifier5,Product_ServiceId5,Product_ServiceIdQualifier6,Product_ServiceId6,Product_ServiceIdQualifier7,Product_ServiceId7,Product_ServiceIdQualifier8,Product_ServiceId8,Product_ServiceIdQualifier9,Product_ServiceId9";
        }

        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }

    }
}
