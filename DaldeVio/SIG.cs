// The SCRIPT segment SIG of the Rx transfer messages: structured sig: sequence, code systems, free text, dose, dose calculation, vehicle, route, site, timing, duration, maximum dose, indication, stop.
using System;

namespace GARLADOR.DaldeVio
{
    /// <summary>
    /// The elements in the order of _Component_Sequence ('#' between the segment's data elements, ',' between the
    /// components of one; an empty name keeps an unused component's place).
    /// </summary>
    public class SIG
    {
        /// <summary>
        /// _SegmentCode is fixed to "SIG" by the constructor. The data properties that follow are
        /// all strings, and the constructor sets none of them, so each stays null until a caller
        /// assigns it.
        /// </summary>
        public string _SegmentCode { get; set; }
        /// <summary>
        /// This and MultipleSigModifier are the two components of data element 1 of the 13 in
        /// _Component_Sequence. The declarations below follow the string's order, but the string,
        /// not the declarations, sets the order of the elements.
        /// </summary>
        public string SigSequencePositionNumber { get; set; }
        public string MultipleSigModifier { get; set; }
        public string SNOMEDVersion { get; set; }
        public string FMTVersion { get; set; }
        public string SigFreeTextStringIndicator { get; set; }
        public string SigFreeText { get; set; }
        /// <summary>
        /// Element 4 has twelve component slots: DoseCompositeIndicator, DoseDeliveryMethodText, an
        /// unnamed slot, then DoseDeliveryMethodCode and the rest down to DoseRangeModifier.
        /// Because of the unnamed slot, DoseDeliveryMethodCode is the fourth component of the
        /// element, not the third.
        /// </summary>
        public string DoseCompositeIndicator { get; set; }
        public string DoseDeliveryMethodText { get; set; }
        public string DoseDeliveryMethodCode { get; set; }
        public string DoseDeliveryMethodModifierText { get; set; }
        public string DoseDeliveryMethodModifierCodeQualifier { get; set; }
        public string DoseDeliveryMethodModifierCode { get; set; }
        public string DoseQuantity { get; set; }
        public string DoseFormText { get; set; }
        public string DoseFormCodeQualifier { get; set; }
        public string DoseFormCode { get; set; }
        public string DoseRangeModifier { get; set; }
        /// <summary>
        /// Element 5 starts here and also has an unnamed second slot, so
        /// DosingBasisUnitOfMeasureCodeQualifier is its third component. The element runs to
        /// DosingBasisRangeModifier, eleven slots in all.
        /// </summary>
        public string DosingBasisNumericValue { get; set; }
        public string DosingBasisUnitOfMeasureCodeQualifier { get; set; }
        public string DosingBasisUnitOfMeasureCode { get; set; }
        public string BodyMetricQualifier { get; set; }
        public string BodyMetricValue { get; set; }
        public string CalculatedDosesNumeric { get; set; }
        public string CalculatedDoseUnitOfMeasureText { get; set; }
        public string CalculatedDoseUnitOfMeasureCodeQualifier { get; set; }
        public string CalculatedDoseUnitOfMeasureCode { get; set; }
        public string DosingBasisRangeModifier { get; set; }
        /// <summary>
        /// Vehicle is element 6 with eight components; route and site follow as elements 7 and 8,
        /// with four components each.
        /// </summary>
        public string VehicleName { get; set; }
        public string VehicleNameCodeQualifier { get; set; }
        public string VehicleNameCode { get; set; }
        public string VehicleQuantity { get; set; }
        public string VehicleUnitOfMeasureText { get; set; }
        public string VehicleUnitOfMeasureCodeQualifier { get; set; }
        public string VehicleUnitofMeasureCode { get; set; }
        public string MultipleVehicleModifier { get; set; }
        public string RouteOfAdministrationText { get; set; }
        public string RouteOfAdministrationCodeQualifier { get; set; }
        public string RouteOfAdministrationCode { get; set; }
        public string MultipleRouteOfAdministrationModifier { get; set; }
        public string SiteOfAdministrationText { get; set; }
        public string SiteOfAdministrationCodeQualifier { get; set; }
        public string SiteOfAdministrationCode { get; set; }
        public string MultipleSiteOfAdministrationTimingModifier { get; set; }
        /// <summary>
        /// Element 9 is the longest, with 21 components and no empty slot. It runs from
        /// AdministrationTimingText through rate, time-period basis and frequency to
        /// VariableIntervalModifier, so moving one of these names within the string shifts every
        /// later component of the element.
        /// </summary>
        public string AdministrationTimingText { get; set; }
        public string AdministrationTimingCodeQualifier { get; set; }
        public string AdministrationTimingCode { get; set; }
        public string MultipleAdministrationTimingModifier { get; set; }
        public string RateOfAdministration { get; set; }
        public string RateUnitOfMeasureText { get; set; }
        public string RateUnitOfMeasureCodeQualifier { get; set; }
        public string RateUnitOfMeasureCode { get; set; }
        public string TimePeriodBasisText { get; set; }
        public string TimePeriodBasisCodeQualifier { get; set; }
        public string TimePeriodBasisCode { get; set; }
        public string FrequencyNumericValue { get; set; }
        public string FrequencyUnitsText { get; set; }
        public string FrequencyUnitsCodeQualifier { get; set; }
        public string FrequencyUnitsCode { get; set; }
        public string VariableFrequencyModifier { get; set; }
        public string IntervalNumericValue { get; set; }
        public string IntervalUnitsText { get; set; }
        public string IntervalUnitsCodeQualifier { get; set; }
        public string IntervalUnitsCode { get; set; }
        public string VariableIntervalModifier { get; set; }
        public string DurationNumericValue { get; set; }
        public string DurationText { get; set; }
        public string DurationTextCodeQualifier { get; set; }
        public string DurationTextCode { get; set; }
        /// <summary>
        /// Element 11 has nine components and follows duration, which is element 10 with four.
        /// These names, MaximumDoseRestrictionNumericeValue and
        /// MaximumDoseRestrictionVariableDuratioinModifier among them, appear in
        /// _Component_Sequence spelled exactly as declared here, so renaming a property means
        /// changing the string the same way.
        /// </summary>
        public string MaximumDoseRestrictionNumericeValue { get; set; }
        public string MaximumDoseRestrictionUnitsText { get; set; }
        public string MaximumDoseRestrictionCodeQualifier { get; set; }
        public string MaximumDoseRestrictionUnitsCode { get; set; }
        public string MaximumDoseRestrictionVariableNumericValue { get; set; }
        public string MaximumDoseRestrictionVariableUnitsText { get; set; }
        public string MaximumDoseRestrictionVariableUnitsCodeQualifier { get; set; }
        public string MaximumDoseRestrictionVariableUnitsCode { get; set; }
        public string MaximumDoseRestrictionVariableDuratioinModifier { get; set; }
        /// <summary>
        /// Element 12 holds eleven components, from IndicationPrecursorText to
        /// IndicationVariableModifier.
        /// </summary>
        public string IndicationPrecursorText { get; set; }
        public string IndicationPrecursorCodeQualifier { get; set; }
        public string IndicationPrecursorCode { get; set; }
        public string IndicationText { get; set; }
        public string IndicationTextCodeQualifier { get; set; }
        public string IndicationTextCode { get; set; }
        public string IndicationValueText { get; set; }
        public string IndicationValueUnit { get; set; }
        public string IndicationValueUnitOfMeasureCodeQualifier { get; set; }
        public string IndicationValueUnitOfMeasureCode { get; set; }
        public string IndicationVariableModifier { get; set; }
        /// <summary>
        /// StopIndicator alone forms element 13, the last in the sequence.
        /// </summary>
        public string StopIndicator { get; set; }

        /// <summary>
        /// The constructor reads the separators from configuration, and callers can overwrite them
        /// on each instance afterwards. The leading underscore marks these setup members apart from
        /// the data properties, and _Component_Sequence names none of them.
        /// </summary>
        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _ComponentSeperator { get; set; }
        public string _RepeatSeperator { get; set; }
        public string _ReleaseSeperator { get; set; }
        public string _DecimalSeperator { get; set; }
        /// <summary>
        /// The constructor creates this helper for each instance, which uses it both to read the
        /// separator settings and to build the segment text.
        /// </summary>
        private General _General { get; set; }

        /// <summary>
        /// Passes MyType and this instance unchanged to the helper and returns its text; nothing
        /// here checks that MyType is the instance's own type.
        /// </summary>
        public string GetSegment(System.Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        /// <summary>
        /// This is public and settable, so a caller can give one instance a different layout after
        /// construction; the constructor's string is only the default.
        /// </summary>
        public string _Component_Sequence { get; set; }

        public SIG()
        {
            // The helper must exist before the ReadConfig calls below, since they all go through
            // it.
            _General = new General();
            _SegmentCode = "SIG";
            // Each separator is read under its own configuration key, once for every new instance.
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _DataSeperator = _General.ReadConfig("DataSep");
            _DecimalSeperator = _General.ReadConfig("DecimalSep");
            _RepeatSeperator = _General.ReadConfig("RepeatSep");
            _ReleaseSeperator = _General.ReadConfig("ReleaseSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            // Thirteen data elements are separated by '#'. The two empty names (",,") in elements
            // 4 and 5 hold component positions with no property behind them. Removing either one
            // would move every later component of that element one place forward.
            _Component_Sequence = "SigSequencePositionNumber,MultipleSigModifier#SNOMEDVersion,FMTVersion#SigFreeTextStringIndicator,SigFreeText#DoseCompositeIndicator,DoseDeliveryMethodText,,DoseDeliveryMethodCode,DoseDeliveryMethodModifierText,DoseDeliveryMethodModifierCodeQualifier,DoseDeliveryMethodModifierCode,DoseQuantity,DoseFormText,DoseFormCodeQualifier,DoseFormCode,DoseRangeModifier#DosingBasisNumericValue,,DosingBasisUnitOfMeasureCodeQualifier,DosingBasisUnitOfMeasureCode,BodyMetricQualifier,BodyMetricValue,CalculatedDosesNumeric,CalculatedDoseUnitOfMeasureText,CalculatedDoseUnitOfMeasureCodeQualifier,CalculatedDoseUnitOfMeasureCode,DosingBasisRangeModifier#VehicleName,VehicleNameCodeQualifier,VehicleNameCode,VehicleQuantity,VehicleUnitOfMeasureText,VehicleUnitOfMeasureCodeQualifier,VehicleUnitofMeasureCode,MultipleVehicleModifier#RouteOfAdministrationText,RouteOfAdministrationCodeQualifier,RouteOfAdministrationCode,MultipleRouteOfAdministrationModifier#SiteOfAdministrationText,SiteOfAdministrationCodeQualifier,SiteOfAdministrationCode,MultipleSiteOfAdministrationTimingModifier#AdministrationTimingText,AdministrationTimingCodeQualifier,AdministrationTimingCode,MultipleAdministrationTimingModifier,RateOfAdministration,RateUnitOfMeasureText,RateUnitOfMeasureCodeQualifier,RateUnitOfMeasureCode,TimePeriodBasisText,TimePeriodBasisCodeQualifier,TimePeriodBasisCode,FrequencyNumericValue,FrequencyUnitsText,FrequencyUnitsCodeQualifier,FrequencyUnitsCode,VariableFrequencyModifier,IntervalNumericValue,IntervalUnitsText,IntervalUnitsCodeQualifier,IntervalUnitsCode,VariableIntervalModifier#DurationNumericValue,DurationText,DurationTextCodeQualifier,DurationTextCode#MaximumDoseRestrictionNumericeValue,MaximumDoseRestrictionUnitsText,MaximumDoseRestrictionCodeQualifier,MaximumDoseRestrictionUnitsCode,MaximumDoseRestrictionVariableNumericValue,MaximumDoseRestrictionVariableUnitsText,MaximumDoseRestrictionVariableUnitsCodeQualifier,MaximumDoseRestrictionVariableUnitsCode,MaximumDoseRestrictionVariableDuratioinModifier#IndicationPrecursorText,IndicationPrecursorCodeQualifier,IndicationPrecursorCode,IndicationText,IndicationTextCodeQualifier,IndicationTextCode,IndicationValueText,IndicationValueUnit,IndicationValueUnitOfMeasureCodeQualifier,IndicationValueUnitOfMeasureCode,IndicationVariableModifier#StopIndicator";
        }
    }
}
