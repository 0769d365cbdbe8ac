// The SCRIPT medication groups (MedicationPrescribed, MedicationRequested, MedicationDispensed) and their parts.
namespace GARLADOR.DaldeVio.Classes
{
    /// <summary>
    /// No constructor, so every nested object is null until assigned: DrugCoded, Quantity, Refills,
    /// the date wrappers and the rest. Callers create each one before setting its fields, and
    /// XmlSerializer omits the ones left null.
    /// </summary>
    public class MedicationPrescribed
    {
        /// <summary>
        /// Every leaf value in these classes is a string, numbers and dates included. Nothing here
        /// parses or checks format, so text is written exactly as the caller set it.
        /// </summary>
        string _DrugDescription;
        public string DrugDescription { get { return _DrugDescription; } set { _DrugDescription = value; } }

        DrugCoded _DrugCoded;
        public DrugCoded DrugCoded { get { return _DrugCoded; } set { _DrugCoded = value; } }

        Quantity _Quantity;
        public Quantity Quantity { get { return _Quantity; } set { _Quantity = value; } }

        /// <summary>
        /// Text such as "30", not an int. An empty string is still written as an empty element,
        /// while null is left out.
        /// </summary>
        string _DaysSupply;
        public string DaysSupply { get { return _DaysSupply; } set { _DaysSupply = value; } }

        string _Directions;
        public string Directions { get { return _Directions; } set { _Directions = value; } }

        string _Note;
        public string Note { get { return _Note; } set { _Note = value; } }

        /// <summary>
        /// A Qualifier and Value pair, the same type MedicationDispensed uses.
        /// </summary>
        Refills _Refills;
        public Refills Refills { get { return _Refills; } set { _Refills = value; } }

        string _Substitutions;
        public string Substitutions { get { return _Substitutions; } set { _Substitutions = value; } }

        /// <summary>
        /// WrittenDate and EffectiveDate hold their value in a member named DateTime. LastFillDate,
        /// ExpirationDate, PeriodEnd, DeliveredOnDate and DateValidated use Date, so their child
        /// element names differ.
        /// </summary>
        WrittenDate _WrittenDate;
        public WrittenDate WrittenDate { get { return _WrittenDate; } set { _WrittenDate = value; } }

        LastFillDate _LastFillDate;
        public LastFillDate LastFillDate { get { return _LastFillDate; } set { _LastFillDate = value; } }

        ExpirationDate _ExpirationDate;
        public ExpirationDate ExpirationDate { get { return _ExpirationDate; } set { _ExpirationDate = value; } }

        EffectiveDate _EffectiveDate;
        public EffectiveDate EffectiveDate { get { return _EffectiveDate; } set { _EffectiveDate = value; } }

        PeriodEnd _PeriodEnd;
        public PeriodEnd PeriodEnd { get { return _PeriodEnd; } set { _PeriodEnd = value; } }

        DeliveredOnDate _DeliveredOnDate;
        public DeliveredOnDate DeliveredOnDate { get { return _DeliveredOnDate; } set { _DeliveredOnDate = value; } }

        DateValidated _DateValidated;
        public DateValidated DateValidated { get { return _DateValidated; } set { _DateValidated = value; } }

        /// <summary>
        /// The only member here whose type creates its own parts: a new Diagnosis already holds
        /// Primary and Secondary.
        /// </summary>
        Diagnosis _Diagnosis;
        public Diagnosis Diagnosis { get { return _Diagnosis; } set { _Diagnosis = value; } }

        PriorAuthorization _PriorAuthorization;
        public PriorAuthorization PriorAuthorization { get { return _PriorAuthorization; } set { _PriorAuthorization = value; } }

        DrugUseEvaluation _DrugUseEvaluation;
        public DrugUseEvaluation DrugUseEvaluation { get { return _DrugUseEvaluation; } set { _DrugUseEvaluation = value; } }

        /// <summary>
        /// DrugCoverageStatusCode and PriorAuthorizationStatus are plain strings, unlike
        /// PriorAuthorization, which is a Qualifier and Value object.
        /// </summary>
        string _DrugCoverageStatusCode;
        public string DrugCoverageStatusCode { get { return _DrugCoverageStatusCode; } set { _DrugCoverageStatusCode = value; } }

        string _PriorAuthorizationStatus;
        public string PriorAuthorizationStatus { get { return _PriorAuthorizationStatus; } set { _PriorAuthorizationStatus = value; } }

        StructuredSIG _StructuredSIG;
        public StructuredSIG StructuredSIG { get { return _StructuredSIG; } set { _StructuredSIG = value; } }
    }

    /// <summary>
    /// The medication the pharmacy asks for instead: the elements of MedicationPrescribed.
    /// </summary>
    public class MedicationRequested : MedicationPrescribed
    {
    }

    /// <summary>
    /// A separate class, neither base nor subclass of MedicationPrescribed, so it cannot be passed
    /// where that type is expected. It has eight members: no DaysSupply, Note, Diagnosis or dates
    /// other than LastFillDate.
    /// </summary>
    public class MedicationDispensed
    {
        string _DrugDescription;
        public string DrugDescription { get { return _DrugDescription; } set { _DrugDescription = value; } }

        DrugCoded _DrugCoded;
        public DrugCoded DrugCoded { get { return _DrugCoded; } set { _DrugCoded = value; } }

        Quantity _Quantity;
        public Quantity Quantity { get { return _Quantity; } set { _Quantity = value; } }

        string _Directions;
        public string Directions { get { return _Directions; } set { _Directions = value; } }

        Refills _Refills;
        public Refills Refills { get { return _Refills; } set { _Refills = value; } }

        string _Substitutions;
        public string Substitutions { get { return _Substitutions; } set { _Substitutions = value; } }

        LastFillDate _LastFillDate;
        public LastFillDate LastFillDate { get { return _LastFillDate; } set { _LastFillDate = value; } }

        StructuredSIG _StructuredSIG;
        public StructuredSIG StructuredSIG { get { return _StructuredSIG; } set { _StructuredSIG = value; } }
    }

    /// <summary>
    /// Ten strings, most as a value beside a qualifier or source code. ProductCode pairs with
    /// ProductCodeQualifier, DrugDBCode with DrugDBCodeQualifier, FormCode with FormSourceCode and
    /// StrengthCode with StrengthSourceCode. Strength and DEASchedule stand alone.
    /// </summary>
    public class DrugCoded
    {
        string _ProductCode;
        public string ProductCode { get { return _ProductCode; } set { _ProductCode = value; } }

        string _ProductCodeQualifier;
        public string ProductCodeQualifier { get { return _ProductCodeQualifier; } set { _ProductCodeQualifier = value; } }

        string _Strength;
        public string Strength { get { return _Strength; } set { _Strength = value; } }

        string _DrugDBCode;
        public string DrugDBCode { get { return _DrugDBCode; } set { _DrugDBCode = value; } }

        string _DrugDBCodeQualifier;
        public string DrugDBCodeQualifier { get { return _DrugDBCodeQualifier; } set { _DrugDBCodeQualifier = value; } }

        string _FormSourceCode;
        public string FormSourceCode { get { return _FormSourceCode; } set { _FormSourceCode = value; } }

        string _FormCode;
        public string FormCode { get { return _FormCode; } set { _FormCode = value; } }

        string _StrengthSourceCode;
        public string StrengthSourceCode { get { return _StrengthSourceCode; } set { _StrengthSourceCode = value; } }

        string _StrengthCode;
        public string StrengthCode { get { return _StrengthCode; } set { _StrengthCode = value; } }

        string _DEASchedule;
        public string DEASchedule { get { return _DEASchedule; } set { _DEASchedule = value; } }
    }

    /// <summary>
    /// Value is text, so "2.5" keeps its exact form. CodeListQualifier, UnitSourceCode and
    /// PotencyUnitCode sit beside it and are set separately.
    /// </summary>
    public class Quantity
    {
        string _Value;
        public string Value { get { return _Value; } set { _Value = value; } }

        string _CodeListQualifier;
        public string CodeListQualifier { get { return _CodeListQualifier; } set { _CodeListQualifier = value; } }

        string _UnitSourceCode;
        public string UnitSourceCode { get { return _UnitSourceCode; } set { _UnitSourceCode = value; } }

        string _PotencyUnitCode;
        public string PotencyUnitCode { get { return _PotencyUnitCode; } set { _PotencyUnitCode = value; } }
    }

    public class Refills
    {
        string _Qualifier;
        public string Qualifier { get { return _Qualifier; } set { _Qualifier = value; } }

        string _Value;
        public string Value { get { return _Value; } set { _Value = value; } }
    }

    /// <summary>
    /// Each date wrapper holds one string. They are distinct types, so a WrittenDate cannot be
    /// assigned to an EffectiveDate member even though their shapes match.
    /// </summary>
    public class WrittenDate
    {
        string _DateTime;
        public string DateTime { get { return _DateTime; } set { _DateTime = value; } }
    }

    public class EffectiveDate
    {
        string _DateTime;
        public string DateTime { get { return _DateTime; } set { _DateTime = value; } }
    }

    /// <summary>
    /// Used by both MedicationPrescribed and MedicationDispensed.
    /// </summary>
    public class LastFillDate
    {
        string _Date;
        public string Date { get { return _Date; } set { _Date = value; } }
    }

    public class ExpirationDate
    {
        string _Date;
        public string Date { get { return _Date; } set { _Date = value; } }
    }

    public class PeriodEnd
    {
        string _Date;
        public string Date { get { return _Date; } set { _Date = value; } }
    }

    public class DeliveredOnDate
    {
        string _Date;
        public string Date { get { return _Date; } set { _Date = value; } }
    }

    public class DateValidated
    {
        string _Date;
        public string Date { get { return _Date; } set { _Date = value; } }
    }

    /// <summary>
    /// The constructor creates both codes, so Secondary exists even when only Primary is filled.
    /// When serialized, an empty Secondary element is written unless it is set to null.
    /// </summary>
    public class Diagnosis
    {
        public Diagnosis()
        {
            _Primary = new DiagnosisCode();
            _Secondary = new DiagnosisCode();
        }

        /// <summary>
        /// Unlike the two codes, this is not set by the constructor and stays null until assigned.
        /// </summary>
        string _ClinicalInformationQualifier;
        public string ClinicalInformationQualifier { get { return _ClinicalInformationQualifier; } set { _ClinicalInformationQualifier = value; } }

        DiagnosisCode _Primary;
        public DiagnosisCode Primary { get { return _Primary; } set { _Primary = value; } }

        DiagnosisCode _Secondary;
        public DiagnosisCode Secondary { get { return _Secondary; } set { _Secondary = value; } }
    }

    /// <summary>
    /// A Primary or Secondary diagnosis: the code and its code list.
    /// </summary>
    public class DiagnosisCode
    {
        string _Qualifier;
        public string Qualifier { get { return _Qualifier; } set { _Qualifier = value; } }

        string _Value;
        public string Value { get { return _Value; } set { _Value = value; } }
    }

    /// <summary>
    /// Same Qualifier and Value shape as Refills and DiagnosisCode, but a distinct type, so they
    /// are not interchangeable.
    /// </summary>
    public class PriorAuthorization
    {
        string _Qualifier;
        public string Qualifier { get { return _Qualifier; } set { _Qualifier = value; } }

        string _Value;
        public string Value { get { return _Value; } set { _Value = value; } }
    }

    public class DrugUseEvaluation
    {
        /// <summary>
        /// Creates CoAgent up front, so it is written as an element even when no co-agent is set.
        /// The five string codes start null.
        /// </summary>
        public DrugUseEvaluation()
        {
            _CoAgent = new CoAgent();
        }

        string _ServiceReasonCode;
        public string ServiceReasonCode { get { return _ServiceReasonCode; } set { _ServiceReasonCode = value; } }

        string _ProfessionalServiceCode;
        public string ProfessionalServiceCode { get { return _ProfessionalServiceCode; } set { _ProfessionalServiceCode = value; } }

        string _ServiceResultCode;
        public string ServiceResultCode { get { return _ServiceResultCode; } set { _ServiceResultCode = value; } }

        CoAgent _CoAgent;
        public CoAgent CoAgent { get { return _CoAgent; } set { _CoAgent = value; } }

        string _ClinicalSignificanceCode;
        public string ClinicalSignificanceCode { get { return _ClinicalSignificanceCode; } set { _ClinicalSignificanceCode = value; } }

        string _AcknowledgementReason;
        public string AcknowledgementReason { get { return _AcknowledgementReason; } set { _AcknowledgementReason = value; } }
    }

    /// <summary>
    /// Two strings, null until set. They are reached through DrugUseEvaluation.CoAgent, which stays
    /// non-null after construction unless reassigned.
    /// </summary>
    public class CoAgent
    {
        string _CoAgentID;
        public string CoAgentID { get { return _CoAgentID; } set { _CoAgentID = value; } }

        string _CoAgentQualifier;
        public string CoAgentQualifier { get { return _CoAgentQualifier; } set { _CoAgentQualifier = value; } }
    }
}
