/*
 * Models a "PID" segment of nine string fields describing an item, among them a description type,
 * characteristic and agency codes, a description and a language code. The constructor records the
 * "PID" code, a backslash segment separator, "*" as data separator and the field order. GetSegment
 * hands this instance and the caller's type to its own General helper.
 */
using System;

namespace GARLADOR.Brivotor
{
    class PID
    {
        #region Properties
        public string ItemDescriptionType { get; set; }
        public string ProductProcessCharacteristicCode { get; set; }
        public string AgencyQualifierCode { get; set; }
        public string ProductDescriptionCode { get; set; }
        public string Description { get; set; }
        public string SurfaceLayerPositionCode { get; set; }
        public string SourceSubqulifier { get; set; }
        public string YesNoConditionORReasonCode { get; set; }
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

        public PID()
        {
            _General = new General();
            _SegmentCode = "PID";
            _SegmentSeperator = "\\";
            _DataSeperator = "*";
            // Nine names in the same order as the declarations above, ending with LanguageCode.
            _Component_Sequence = "ItemDescriptionType,ProductProcessCharacteristicCode,AgencyQualifierCode,ProductDescriptionCode,Description,SurfaceLayerPositionCode,SourceSubqulifier,YesNoConditionORReasonCode,LanguageCode";

        }

        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }

    }
}
