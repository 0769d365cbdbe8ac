// The SCRIPT segment OBS of the Rx transfer messages: observation: a measurement, and its free-text form.
using System;

namespace GARLADOR.DaldeVio
{
    /// <summary>
    /// The elements in the order of _Component_Sequence ('#' between the segment's data elements, ',' between the
    /// components of one; an empty name keeps an unused component's place).
    /// </summary>
    public class OBS
    {
        public string _SegmentCode { get; set; }
        /// <summary>
        /// These eight properties are the components of the first data element, in sequence order;
        /// setting only the first and MeasurementUnitCode keeps the six empty places between them.
        /// </summary>
        public string MeasurementDimensionCoded { get; set; }
        public string MeasurementValue { get; set; }
        public string MeasurementUnitQualifier { get; set; }
        public string MeasurementDateTimePeriod { get; set; }
        public string MeasurementDateTimePeriodFormatQualifier { get; set; }
        public string MeasurementDataQualifier { get; set; }
        public string SourceCodeList { get; set; }
        public string MeasurementUnitCode { get; set; }
        /// <summary>
        /// The FreeText properties form the second data element; when all five are empty, its
        /// separator is trimmed and the segment ends after the first element.
        /// </summary>
        public string FreeTextMeasurementDimensionCoded { get; set; }
        public string FreeTextMeasurementValue { get; set; }
        public string FreeTextMeasurementDataQualifier { get; set; }
        public string FreeTextSourceCodeList { get; set; }
        public string FreeTextMeasurementUnitCode { get; set; }

        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _ComponentSeperator { get; set; }
        public string _RepeatSeperator { get; set; }
        public string _ReleaseSeperator { get; set; }
        public string _DecimalSeperator { get; set; }
        private General _General { get; set; }

        /// <summary>
        /// Values may hold repeats joined by "#_V_S_#"; the element is then written once per
        /// repeat, as many times as its longest component has repeats, with shorter components
        /// filling empty places: MeasurementDimensionCoded A and MeasurementValue 1#_V_S_#2 write
        /// A:1, the repeat separator, then :2.
        /// </summary>
        public string GetSegment(System.Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        public string _Component_Sequence { get; set; }

        public OBS()
        {
            _General = new General();
            _SegmentCode = "OBS";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _DataSeperator = _General.ReadConfig("DataSep");
            _DecimalSeperator = _General.ReadConfig("DecimalSep");
            _RepeatSeperator = _General.ReadConfig("RepeatSep");
            _ReleaseSeperator = _General.ReadConfig("ReleaseSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            // With '+' as ComponentSep, ':' as DataSep and '~' as SegmentSep, setting only
            // MeasurementDimensionCoded A and MeasurementUnitCode H gives OBS+A:::::::H~, the
            // seven separators keeping the six empty components between them.
            _Component_Sequence = "MeasurementDimensionCoded,MeasurementValue,MeasurementUnitQualifier,MeasurementDateTimePeriod,MeasurementDateTimePeriodFormatQualifier,MeasurementDataQualifier,SourceCodeList,MeasurementUnitCode#FreeTextMeasurementDimensionCoded,FreeTextMeasurementValue,FreeTextMeasurementDataQualifier,FreeTextSourceCodeList,FreeTextMeasurementUnitCode";
        }
    }
}
