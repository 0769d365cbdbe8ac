// The SCRIPT StructuredSIG group (the coded directions) and its sub-groups.
namespace GARLADOR.DaldeVio.Classes
{
    /// <summary>
    /// Holds the coded directions as thirteen sub-groups, one property each, and each sub-group is
    /// written as a child element named after its property. The property order below is the element
    /// order, so moving a property moves its element. The order in which a caller sets the values
    /// has no effect on the output.
    /// </summary>
    public class StructuredSIG
    {
        /// <summary>
        /// All thirteen sub-groups are created here, so a serialized StructuredSIG writes every one
        /// of them, empty when none of its fields is set. For example, a SIG with only FreeText
        /// filled in still carries empty Dose, Timing, Duration and Stop elements. The only way to
        /// leave a group out is to set its property to null.
        /// </summary>
        public StructuredSIG()
        {
            _RepeatingSIG = new RepeatingSIG();
            _CodeSystem = new CodeSystem();
            _FreeText = new FreeText();
            _Dose = new Dose();
            _DoseCalculation = new DoseCalculation();
            _Vehicle = new Vehicle();
            _RouteofAdministration = new RouteofAdministration();
            _SiteofAdministration = new SiteofAdministration();
            _Timing = new Timing();
            _Duration = new Duration();
            _MaximumDoseRestriction = new MaximumDoseRestriction();
            _Indication = new Indication();
            _Stop = new Stop();
        }

        /// <summary>
        /// Each setter replaces the instance built by the constructor. Assigning null drops that
        /// group from the output, and any later write through the property, such as
        /// sig.RepeatingSIG.SigSequencePositionNumber, then throws NullReferenceException.
        /// </summary>
        RepeatingSIG _RepeatingSIG;
        public RepeatingSIG RepeatingSIG { get { return _RepeatingSIG; } set { _RepeatingSIG = value; } }

        CodeSystem _CodeSystem;
        public CodeSystem CodeSystem { get { return _CodeSystem; } set { _CodeSystem = value; } }

        FreeText _FreeText;
        public FreeText FreeText { get { return _FreeText; } set { _FreeText = value; } }

        Dose _Dose;
        public Dose Dose { get { return _Dose; } set { _Dose = value; } }

        DoseCalculation _DoseCalculation;
        public DoseCalculation DoseCalculation { get { return _DoseCalculation; } set { _DoseCalculation = value; } }

        Vehicle _Vehicle;
        public Vehicle Vehicle { get { return _Vehicle; } set { _Vehicle = value; } }

        RouteofAdministration _RouteofAdministration;
        public RouteofAdministration RouteofAdministration { get { return _RouteofAdministration; } set { _RouteofAdministration = value; } }

        SiteofAdministration _SiteofAdministration;
        public SiteofAdministration SiteofAdministration { get { return _SiteofAdministration; } set { _SiteofAdministration = value; } }

        Timing _Timing;
        public Timing Timing { get { return _Timing; } set { _Timing = value; } }

        Duration _Duration;
        public Duration Duration { get { return _Duration; } set { _Duration = value; } }

        MaximumDoseRestriction _MaximumDoseRestriction;
        public MaximumDoseRestriction MaximumDoseRestriction { get { return _MaximumDoseRestriction; } set { _MaximumDoseRestriction = value; } }

        Indication _Indication;
        public Indication Indication { get { return _Indication; } set { _Indication = value; } }

        Stop _Stop;
        public Stop Stop { get { return _Stop; } set { _Stop = value; } }
    }

    /// <summary>
    /// SigSequencePositionNumber is a string, so a position such as 1 or 2 is written exactly as
    /// the caller typed it. Nothing here checks order, range or duplicates across SIGs.
    /// </summary>
    public class RepeatingSIG
    {
        string _SigSequencePositionNumber;
        public string SigSequencePositionNumber { get { return _SigSequencePositionNumber; } set { _SigSequencePositionNumber = value; } }

        string _MultipleSigModifier;
        public string MultipleSigModifier { get { return _MultipleSigModifier; } set { _MultipleSigModifier = value; } }
    }

    public class CodeSystem
    {
        /// <summary>
        /// Both versions are plain strings written as given. No version is filled in by default, so
        /// each stays unwritten until a caller sets it.
        /// </summary>
        string _SNOMEDVersion;
        public string SNOMEDVersion { get { return _SNOMEDVersion; } set { _SNOMEDVersion = value; } }

        string _FMTVersion;
        public string FMTVersion { get { return _FMTVersion; } set { _FMTVersion = value; } }
    }

    /// <summary>
    /// The indicator and the free text are independent strings. Nothing here ties the indicator to
    /// whether SigFreeText is set, so either can be written without the other.
    /// </summary>
    public class FreeText
    {
        string _SigFreeTextStringIndicator;
        public string SigFreeTextStringIndicator { get { return _SigFreeTextStringIndicator; } set { _SigFreeTextStringIndicator = value; } }

        string _SigFreeText;
        public string SigFreeText { get { return _SigFreeText; } set { _SigFreeText = value; } }
    }

    /// <summary>
    /// Every dose field is a string, so a DoseQuantity of 0.5 is sent as the text "0.5" exactly as
    /// supplied, with no parsing, rounding or unit conversion. Each field that stays null is left
    /// out of the Dose element.
    /// </summary>
    public class Dose
    {
        string _DoseCompositeIndicator;
        public string DoseCompositeIndicator { get { return _DoseCompositeIndicator; } set { _DoseCompositeIndicator = value; } }

        /// <summary>
        /// The delivery method, its modifier and the dose form each come as a Text, CodeQualifier
        /// and Code run of separate elements. Setting only the Code writes a Code element with no
        /// qualifier beside it; nothing here requires the three to be set together.
        /// </summary>
        string _DoseDeliveryMethodText;
        public string DoseDeliveryMethodText { get { return _DoseDeliveryMethodText; } set { _DoseDeliveryMethodText = value; } }

        string _DoseDeliveryMethodCodeQualifier;
        public string DoseDeliveryMethodCodeQualifier { get { return _DoseDeliveryMethodCodeQualifier; } set { _DoseDeliveryMethodCodeQualifier = value; } }

        string _DoseDeliveryMethodCode;
        public string DoseDeliveryMethodCode { get { return _DoseDeliveryMethodCode; } set { _DoseDeliveryMethodCode = value; } }

        string _DoseDeliveryMethodModifierText;
        public string DoseDeliveryMethodModifierText { get { return _DoseDeliveryMethodModifierText; } set { _DoseDeliveryMethodModifierText = value; } }

        string _DoseDeliveryMethodModifierCodeQualifier;
        public string DoseDeliveryMethodModifierCodeQualifier { get { return _DoseDeliveryMethodModifierCodeQualifier; } set { _DoseDeliveryMethodModifierCodeQualifier = value; } }

        string _DoseDeliveryMethodModifierCode;
        public string DoseDeliveryMethodModifierCode { get { return _DoseDeliveryMethodModifierCode; } set { _DoseDeliveryMethodModifierCode = value; } }

        string _DoseQuantity;
        public string DoseQuantity { get { return _DoseQuantity; } set { _DoseQuantity = value; } }

        string _DoseFormText;
        public string DoseFormText { get { return _DoseFormText; } set { _DoseFormText = value; } }

        string _DoseFormCodeQualifier;
        public string DoseFormCodeQualifier { get { return _DoseFormCodeQualifier; } set { _DoseFormCodeQualifier = value; } }

        string _DoseFormCode;
        public string DoseFormCode { get { return _DoseFormCode; } set { _DoseFormCode = value; } }

        /// <summary>
        /// DoseRangeModifier is declared last, so it is written after the form fields; moving it in
        /// the class moves it in the Dose element.
        /// </summary>
        string _DoseRangeModifier;
        public string DoseRangeModifier { get { return _DoseRangeModifier; } set { _DoseRangeModifier = value; } }
    }

    /// <summary>
    /// No arithmetic happens in this class: a DosingBasisNumericValue of "10" and a BodyMetricValue
    /// of "20" do not produce "200". CalculatedDoseNumeric stays null, and unwritten, until a
    /// caller stores the dose it computed itself.
    /// </summary>
    public class DoseCalculation
    {
        string _DosingBasisNumericValue;
        public string DosingBasisNumericValue { get { return _DosingBasisNumericValue; } set { _DosingBasisNumericValue = value; } }

        string _DosingBasisUnitofMeasureText;
        public string DosingBasisUnitofMeasureText { get { return _DosingBasisUnitofMeasureText; } set { _DosingBasisUnitofMeasureText = value; } }

        string _DosingBasisUnitofMeasureCodeQualifier;
        public string DosingBasisUnitofMeasureCodeQualifier { get { return _DosingBasisUnitofMeasureCodeQualifier; } set { _DosingBasisUnitofMeasureCodeQualifier = value; } }

        string _DosingBasisUnitofMeasureCode;
        public string DosingBasisUnitofMeasureCode { get { return _DosingBasisUnitofMeasureCode; } set { _DosingBasisUnitofMeasureCode = value; } }

        /// <summary>
        /// BodyMetricQualifier and BodyMetricValue are separate strings. Nothing checks that a
        /// value comes with its qualifier, so a value set alone is written alone.
        /// </summary>
        string _BodyMetricQualifier;
        public string BodyMetricQualifier { get { return _BodyMetricQualifier; } set { _BodyMetricQualifier = value; } }

        string _BodyMetricValue;
        public string BodyMetricValue { get { return _BodyMetricValue; } set { _BodyMetricValue = value; } }

        string _CalculatedDoseNumeric;
        public string CalculatedDoseNumeric { get { return _CalculatedDoseNumeric; } set { _CalculatedDoseNumeric = value; } }

        /// <summary>
        /// The calculated dose unit is again a Text, CodeQualifier and Code run. Only the members
        /// that are set appear, in declaration order.
        /// </summary>
        string _CalculatedDoseUnitofMeasureText;
        public string CalculatedDoseUnitofMeasureText { get { return _CalculatedDoseUnitofMeasureText; } set { _CalculatedDoseUnitofMeasureText = value; } }

        string _CalculatedDoseUnitofMeasureCodeQualifier;
        public string CalculatedDoseUnitofMeasureCodeQualifier { get { return _CalculatedDoseUnitofMeasureCodeQualifier; } set { _CalculatedDoseUnitofMeasureCodeQualifier = value; } }

        string _CalculatedDoseUnitofMeasureCode;
        public string CalculatedDoseUnitofMeasureCode { get { return _CalculatedDoseUnitofMeasureCode; } set { _CalculatedDoseUnitofMeasureCode = value; } }

        string _DosingBasisRangeModifier;
        public string DosingBasisRangeModifier { get { return _DosingBasisRangeModifier; } set { _DosingBasisRangeModifier = value; } }
    }

    /// <summary>
    /// Vehicle has no constructor, so all its fields start null. A Vehicle left untouched inside a
    /// StructuredSIG is written as an empty element.
    /// </summary>
    public class Vehicle
    {
        string _VehicleName;
        public string VehicleName { get { return _VehicleName; } set { _VehicleName = value; } }

        string _VehicleNameCodeQualifier;
        public string VehicleNameCodeQualifier { get { return _VehicleNameCodeQualifier; } set { _VehicleNameCodeQualifier = value; } }

        string _VehicleNameCode;
        public string VehicleNameCode { get { return _VehicleNameCode; } set { _VehicleNameCode = value; } }

        /// <summary>
        /// VehicleQuantity is text, like the dose quantity, so "5" stays the string "5". Its unit
        /// is given by the three unit fields that follow, each a separate element.
        /// </summary>
        string _VehicleQuantity;
        public string VehicleQuantity { get { return _VehicleQuantity; } set { _VehicleQuantity = value; } }

        string _VehicleUnitOfMeasureText;
        public string VehicleUnitOfMeasureText { get { return _VehicleUnitOfMeasureText; } set { _VehicleUnitOfMeasureText = value; } }

        string _VehicleUnitOfMeasureCodeQualifier;
        public string VehicleUnitOfMeasureCodeQualifier { get { return _VehicleUnitOfMeasureCodeQualifier; } set { _VehicleUnitOfMeasureCodeQualifier = value; } }

        string _VehicleUnitOfMeasureCode;
        public string VehicleUnitOfMeasureCode { get { return _VehicleUnitOfMeasureCode; } set { _VehicleUnitOfMeasureCode = value; } }

        string _MultipleVehicleModifier;
        public string MultipleVehicleModifier { get { return _MultipleVehicleModifier; } set { _MultipleVehicleModifier = value; } }
    }

    /// <summary>
    /// The route is a Text, CodeQualifier and Code run followed by a modifier string. Each member
    /// is written only when non-null, in the order declared here.
    /// </summary>
    public class RouteofAdministration
    {
        string _RouteofAdministrationText;
        public string RouteofAdministrationText { get { return _RouteofAdministrationText; } set { _RouteofAdministrationText = value; } }

        string _RouteofAdministrationCodeQualifier;
        public string RouteofAdministrationCodeQualifier { get { return _RouteofAdministrationCodeQualifier; } set { _RouteofAdministrationCodeQualifier = value; } }

        string _RouteofAdministrationCode;
        public string RouteofAdministrationCode { get { return _RouteofAdministrationCode; } set { _RouteofAdministrationCode = value; } }

        string _MultipleRouteofAdministrationModifier;
        public string MultipleRouteofAdministrationModifier { get { return _MultipleRouteofAdministrationModifier; } set { _MultipleRouteofAdministrationModifier = value; } }
    }

    /// <summary>
    /// The site is a Text, CodeQualifier and Code run. All four members are plain strings that
    /// start null.
    /// </summary>
    public class SiteofAdministration
    {
        string _SiteofAdministrationText;
        public string SiteofAdministrationText { get { return _SiteofAdministrationText; } set { _SiteofAdministrationText = value; } }

        string _SiteofAdministrationCodeQualifier;
        public string SiteofAdministrationCodeQualifier { get { return _SiteofAdministrationCodeQualifier; } set { _SiteofAdministrationCodeQualifier = value; } }

        string _SiteofAdministrationCode;
        public string SiteofAdministrationCode { get { return _SiteofAdministrationCode; } set { _SiteofAdministrationCode = value; } }

        string _MultipleAdministrationTimingModifier;
        public string MultipleAdministrationTimingModifier { get { return _MultipleAdministrationTimingModifier; } set { _MultipleAdministrationTimingModifier = value; } }
    }

    /// <summary>
    /// Timing's fields fall into runs: administration timing, rate, time-period basis, frequency
    /// and interval. They are written in that declared order, and each member set to a non-null
    /// string becomes its own element.
    /// </summary>
    public class Timing
    {
        string _AdministrationTimingText;
        public string AdministrationTimingText { get { return _AdministrationTimingText; } set { _AdministrationTimingText = value; } }

        string _AdministrationTimingCodeQualifier;
        public string AdministrationTimingCodeQualifier { get { return _AdministrationTimingCodeQualifier; } set { _AdministrationTimingCodeQualifier = value; } }

        string _AdministrationTimingCode;
        public string AdministrationTimingCode { get { return _AdministrationTimingCode; } set { _AdministrationTimingCode = value; } }

        string _MultipleAdministrationTimingModifier;
        public string MultipleAdministrationTimingModifier { get { return _MultipleAdministrationTimingModifier; } set { _MultipleAdministrationTimingModifier = value; } }

        /// <summary>
        /// RateofAdministration is a string, so a rate such as 2.5 is written as given. Nothing
        /// here converts it or relates it to the time-period basis below.
        /// </summary>
        string _RateofAdministration;
        public string RateofAdministration { get { return _RateofAdministration; } set { _RateofAdministration = value; } }

        string _RateUnitofMeasureText;
        public string RateUnitofMeasureText { get { return _RateUnitofMeasureText; } set { _RateUnitofMeasureText = value; } }

        string _RateUnitofMeasureCode;
        public string RateUnitofMeasureCode { get { return _RateUnitofMeasureCode; } set { _RateUnitofMeasureCode = value; } }

        string _TimePeriodBasisText;
        public string TimePeriodBasisText { get { return _TimePeriodBasisText; } set { _TimePeriodBasisText = value; } }

        string _TimePeriodBasisCodeQualifier;
        public string TimePeriodBasisCodeQualifier { get { return _TimePeriodBasisCodeQualifier; } set { _TimePeriodBasisCodeQualifier = value; } }

        string _TimePeriodBasisCode;
        public string TimePeriodBasisCode { get { return _TimePeriodBasisCode; } set { _TimePeriodBasisCode = value; } }

        /// <summary>
        /// A frequency such as 3 per day is carried as FrequencyNumericValue "3" with the day given
        /// in the units fields. These are separate elements; nothing here combines them into a
        /// schedule or checks that the number parses.
        /// </summary>
        string _FrequencyNumericValue;
        public string FrequencyNumericValue { get { return _FrequencyNumericValue; } set { _FrequencyNumericValue = value; } }

        string _FrequencyUnitsText;
        public string FrequencyUnitsText { get { return _FrequencyUnitsText; } set { _FrequencyUnitsText = value; } }

        string _FrequencyUnitsCodeQualifier;
        public string FrequencyUnitsCodeQualifier { get { return _FrequencyUnitsCodeQualifier; } set { _FrequencyUnitsCodeQualifier = value; } }

        string _FrequencyUnitsCode;
        public string FrequencyUnitsCode { get { return _FrequencyUnitsCode; } set { _FrequencyUnitsCode = value; } }

        string _VariableFrequencyModifier;
        public string VariableFrequencyModifier { get { return _VariableFrequencyModifier; } set { _VariableFrequencyModifier = value; } }

        /// <summary>
        /// An interval such as every 8 hours is IntervalNumericValue "8" plus the hour in the units
        /// fields. Like the frequency, these are stored and written independently, and
        /// VariableIntervalModifier closes the run.
        /// </summary>
        string _IntervalNumericValue;
        public string IntervalNumericValue { get { return _IntervalNumericValue; } set { _IntervalNumericValue = value; } }

        string _IntervalUnitsText;
        public string IntervalUnitsText { get { return _IntervalUnitsText; } set { _IntervalUnitsText = value; } }

        string _IntervalUnitsCodeQualifier;
        public string IntervalUnitsCodeQualifier { get { return _IntervalUnitsCodeQualifier; } set { _IntervalUnitsCodeQualifier = value; } }

        string _IntervalUnitsCode;
        public string IntervalUnitsCode { get { return _IntervalUnitsCode; } set { _IntervalUnitsCode = value; } }

        string _VariableIntervalModifier;
        public string VariableIntervalModifier { get { return _VariableIntervalModifier; } set { _VariableIntervalModifier = value; } }
    }

    /// <summary>
    /// Duration values are strings too: DurationNumericValue "10" with a day unit in DurationText
    /// is sent as written. No end date or count of doses is derived here.
    /// </summary>
    public class Duration
    {
        string _DurationNumericValue;
        public string DurationNumericValue { get { return _DurationNumericValue; } set { _DurationNumericValue = value; } }

        string _DurationText;
        public string DurationText { get { return _DurationText; } set { _DurationText = value; } }

        string _DurationTextCodeQualifier;
        public string DurationTextCodeQualifier { get { return _DurationTextCodeQualifier; } set { _DurationTextCodeQualifier = value; } }

        string _DurationTextCode;
        public string DurationTextCode { get { return _DurationTextCode; } set { _DurationTextCode = value; } }
    }

    /// <summary>
    /// The maximum appears twice, first as fixed numeric and unit fields, then as a variable set
    /// with its own units and a duration modifier. All are strings, and nothing here compares a
    /// dose against the maximum.
    /// </summary>
    public class MaximumDoseRestriction
    {
        string _MaximumDoseRestrictionNumericValue;
        public string MaximumDoseRestrictionNumericValue { get { return _MaximumDoseRestrictionNumericValue; } set { _MaximumDoseRestrictionNumericValue = value; } }

        string _MaximumDoseRestrictionUnitsText;
        public string MaximumDoseRestrictionUnitsText { get { return _MaximumDoseRestrictionUnitsText; } set { _MaximumDoseRestrictionUnitsText = value; } }

        string _MaximumDoseRestrictionCodeQualifier;
        public string MaximumDoseRestrictionCodeQualifier { get { return _MaximumDoseRestrictionCodeQualifier; } set { _MaximumDoseRestrictionCodeQualifier = value; } }

        string _MaximumDoseRestrictionUnitsCode;
        public string MaximumDoseRestrictionUnitsCode { get { return _MaximumDoseRestrictionUnitsCode; } set { _MaximumDoseRestrictionUnitsCode = value; } }

        /// <summary>
        /// The variable fields are declared after the fixed ones, so they follow them in the
        /// output. Each is omitted while null.
        /// </summary>
        string _MaximumDoseRestrictionVariableNumericValue;
        public string MaximumDoseRestrictionVariableNumericValue { get { return _MaximumDoseRestrictionVariableNumericValue; } set { _MaximumDoseRestrictionVariableNumericValue = value; } }

        string _MaximumDoseRestrictionVariableUnitsText;
        public string MaximumDoseRestrictionVariableUnitsText { get { return _MaximumDoseRestrictionVariableUnitsText; } set { _MaximumDoseRestrictionVariableUnitsText = value; } }

        string _MaximumDoseRestrictionVariableUnitsCodeQualifier;
        public string MaximumDoseRestrictionVariableUnitsCodeQualifier { get { return _MaximumDoseRestrictionVariableUnitsCodeQualifier; } set { _MaximumDoseRestrictionVariableUnitsCodeQualifier = value; } }

        string _MaximumDoseRestrictionVariableUnitsCode;
        public string MaximumDoseRestrictionVariableUnitsCode { get { return _MaximumDoseRestrictionVariableUnitsCode; } set { _MaximumDoseRestrictionVariableUnitsCode = value; } }

        string _MaximumDoseRestrictionVariableDurationModifier;
        public string MaximumDoseRestrictionVariableDurationModifier { get { return _MaximumDoseRestrictionVariableDurationModifier; } set { _MaximumDoseRestrictionVariableDurationModifier = value; } }
    }

    /// <summary>
    /// The indication is made of precursor, text and value parts, each with its own unit or code
    /// fields. Every member is an independent string written only when set.
    /// </summary>
    public class Indication
    {
        string _IndicationPrecursorText;
        public string IndicationPrecursorText { get { return _IndicationPrecursorText; } set { _IndicationPrecursorText = value; } }

        string _IndicationPrecursorCodeQualifier;
        public string IndicationPrecursorCodeQualifier { get { return _IndicationPrecursorCodeQualifier; } set { _IndicationPrecursorCodeQualifier = value; } }

        string _IndicationPrecursorCode;
        public string IndicationPrecursorCode { get { return _IndicationPrecursorCode; } set { _IndicationPrecursorCode = value; } }

        string _IndicationText;
        public string IndicationText { get { return _IndicationText; } set { _IndicationText = value; } }

        string _IndicationTextCodeQualifier;
        public string IndicationTextCodeQualifier { get { return _IndicationTextCodeQualifier; } set { _IndicationTextCodeQualifier = value; } }

        string _IndicationTextCode;
        public string IndicationTextCode { get { return _IndicationTextCode; } set { _IndicationTextCode = value; } }

        /// <summary>
        /// IndicationValueText and IndicationValueUnit are separate strings. A value of "140" and
        /// its unit are written as two elements with no numeric check.
        /// </summary>
        string _IndicationValueText;
        public string IndicationValueText { get { return _IndicationValueText; } set { _IndicationValueText = value; } }

        string _IndicationValueUnit;
        public string IndicationValueUnit { get { return _IndicationValueUnit; } set { _IndicationValueUnit = value; } }

        string _IndicationValueUnitofMeasureText;
        public string IndicationValueUnitofMeasureText { get { return _IndicationValueUnitofMeasureText; } set { _IndicationValueUnitofMeasureText = value; } }

        string _IndicationValueUnitofMeasureCodeQualifier;
        public string IndicationValueUnitofMeasureCodeQualifier { get { return _IndicationValueUnitofMeasureCodeQualifier; } set { _IndicationValueUnitofMeasureCodeQualifier = value; } }

        string _IndicationValueUnitofMeasureCode;
        public string IndicationValueUnitofMeasureCode { get { return _IndicationValueUnitofMeasureCode; } set { _IndicationValueUnitofMeasureCode = value; } }

        string _IndicationVariableModifier;
        public string IndicationVariableModifier { get { return _IndicationVariableModifier; } set { _IndicationVariableModifier = value; } }
    }

    /// <summary>
    /// Stop has a single field, but because StructuredSIG creates a Stop up front, an empty Stop
    /// element is written even when StopIndicator stays null.
    /// </summary>
    public class Stop
    {
        string _StopIndicator;
        public string StopIndicator { get { return _StopIndicator; } set { _StopIndicator = value; } }
    }
}
