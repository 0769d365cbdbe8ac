/*
 * Carries one "SAC" segment as fifteen string fields: an allowance or charge indicator, its codes,
 * amount, percent, rate, quantity, handling code, reference, option number, description and
 * language. The constructor sets the code, separators and field order, and GetSegment gets the
 * segment string from a General instance created for this object.
 */
using System;

namespace GARLADOR.Brivotor
{
    class SAC
    {
        #region Properties
        public string AllowanceORChargeIndicator { get; set; }
        public string ServicePromotionAllowanceORChargeCode { get; set; }
        public string AgencyQualifierCode { get; set; }
        public string AgencyServicePromotionAllowanceORChargeCode { get; set; }
        /// <summary>
        /// Amount, Percent, Rate and Quantity are free-form strings. Nothing here parses them or
        /// checks one against another.
        /// </summary>
        public string Amount { get; set; }
        public string AllowanceChargePercentQualifier { get; set; }
        public string Percent { get; set; }
        public string Rate { get; set; }
        public string UnitORBasisForMesurmentCode { get; set; }
        public string Quantity { get; set; }
        public string AllowanceORChargeMethodOFHandlingCode { get; set; }
        public string ReferenceIdentification { get; set; }
        public string OptionNumner { get; set; }
        public string Description { get; set; }
        public string LanguageCode { get; set; }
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

        public SAC()
        {
            _General = new General();
            _SegmentCode = "SAC";
            _SegmentSeperator = "\\";
            _DataSeperator = "*";
            // Fifteen names, with AllowanceORChargeIndicator first and LanguageCode fifteenth,
            // spelled exactly as the property names.
            _Component_Sequence = "AllowanceORChargeIndicator,ServicePromotionAllowanceORChargeCode,AgencyQualifierCode,AgencyServicePromotionAllowanceORChargeCode,Amount,AllowanceChargePercentQualifier,Percent,Rate,UnitORBasisForMesurmentCode,Quantity,AllowanceORChargeMethodOFHandlingCode,ReferenceIdentification,OptionNumner,Description,LanguageCode";

        }

        /// <summary>
        /// The constructor sets this to "*", but it is publicly writable, so a caller may change it
        /// on one instance.
        /// </summary>
        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }

    }
}
