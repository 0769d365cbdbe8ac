/*
 * Holds the values of one DRU segment as string properties and turns them into segment text
 * through a General helper. The only constructor creates that helper, sets the segment code to
 * "DRU", reads six separator strings from configuration by key, and stores a component sequence
 * that lists the element properties in the order they belong. GetSegment then passes the whole
 * instance and a caller-supplied type to General.GetSegmentDRU, so the values set on the
 * properties before that call are the ones that method receives. Every element property is a plain
 * string, and this class never checks or converts it, so an element that is never set stays null.
 */
using System;

namespace GARLADOR.DaldeVio
{
    //01
    //[DRU+[ { ItemDescriptionIdentification | ItemDescription | ItemNumber | CodeListResponsibilityAgency | CodeListQualifier | FreeText | DrugStrengthCodeListQualifier | ReferenceNumber | ReferenceQualifier | DrugItemDescription | DrugLongNameItemDescription | StrengthItemDescription | SourceCodeList | ItemFormCode | StrengthSourceCodeList | StrengthItemFormCode | DEASchedule ]+
    // + { ItemDescriptionIdentification | ItemDescription | ItemNumber | CodeListResponsibilityAgency | CodeListQualifier | FreeText | DrugStrengthCodeListQualifier | ReferenceNumber | ReferenceQualifier | DrugItemDescription | DrugLongNameItemDescription | StrengthItemDescription | SourceCodeList | ItemFormCode | StrengthSourceCodeList | StrengthItemFormCode | DEASchedule [ :: QuantityQualifier :: Quantity :: QualifierCodeList :: UnitSourceCode :: PotencyUnitCode ]+ : DosageIdentification : Dosage : AdditionalDosage + : DateTimePeriodQualifier : DateTimePeriod : DateTimePeriodFormatQualifier + : ProductServiceSubstitutionCoded + : RefillsQuantityQualifier : RefillsQuantity : PrintOnMar : IsTreatment : IsPRN : IsOtherTime : OtherTiming : MarTextTiming : Timings : DispillQty : DispillDays + : ClinicalInformationQualifier : ClinicalInformationPrimary : PrimaryCodeListQualifier : ClinicalInformationSecondary : SecondaryCodeListQualifier + : PrescriptionReferenceNumber : PrescriptionReferenceQualifier + : PrescriptionFreeText + : DueReasonForServiceCode : DueProfessionalServiceCode : DueResultOfServiceCode : DueCoagentId : DueCoagentQualifier : DueClinicalSignificanceCode : DueAcknowledgementReason + : DrugCoverageStatusCode + : PriorAuthorizationStatus + : DoNotFillProfileFlag + : NeedNoLaterThanDateTimePeriodQualifier : NeedNoLaterThanDateOrQuantity : NeedNoLaterThanDateTimePeriodFormatQualifier + : TimeZoneIdentifier : TimeZoneDifferenceQuantity + : NeededNoLaterThanReason + ] ]
    //]
    public class DRU
    {
        /// <summary>
        /// Each private field from here to _ComponentSequence backs exactly one public property,
        /// whose getter and setter only copy the value in and out. The properties declared later
        /// with get; set; have their own automatic storage and use none of these fields.
        /// </summary>
        private string _segment_code;
        /// <summary>
        /// _drug backs Drug_Component. Like the other *_Component properties, that name does not
        /// appear in the component sequence, which lists only the element names within each group.
        /// </summary>
        private string _drug;
        private string _item_description_identification;
        private string _item_description;
        private string _druglongname_item_description;
        private string _strength_item_description;
        private string _item_number;
        private string _code_list_responsibility_agency;
        private string _FreeText;
        private string _DrugStrength_code_list_qualifier;
        private string _reference_number;
        private string _reference_qualifier;
        /// <summary>
        /// _quantity and _quantity_Component are separate stores. Setting Quantity leaves
        /// Quantity_Component unchanged, and the reverse is also true. Every other pair of a
        /// *_Component property and its parts works the same way.
        /// </summary>
        private string _quantity;
        private string _quantity_Component;
        private string _quantity_qualifier;
        private string _qualifier_code_list;
        private string _code_list_qualifier;
        private string _directions;
        private string _dosage_identification;
        private string _dosage;
        private string _additional_dosage;
        private string _date;
        private string _date_time_period_qualifier;
        private string _date_time_period;
        private string _date_time_period_format_qualifier;
        private string _product_service_substitution_coded;
        private string _diagnosis;
        private string _clinical_information_qualifier;
        private string _clinical_information_primary;
        private string _clinical_information_secondary;
        private string _drug_use_evalution;
        private string _due_reason_for_service_code;
        private string _due_professional_service_code;
        private string _due_result_of_service_code;
        private string _due_coagent_id;
        private string _due_coagent_qualifier;
        private string _drug_coverage_status_code;
        private string _product_service_substitution_coded_Component;
        private string _refills_quantity_Component;
        private string _refills_quantity_qualifier;
        private string _drug_item_description;
        private string _refills_quantity;
        private string _primary_code_list_qualifier;
        private string _secondary_code_list_qualifier;
        private string _prescription_reference_number_Component;
        private string _prescription_reference_number;
        private string _free_text_Component;
        private string _prescription_reference_qualifier;
        private string _Is_Treatment;
        private string _Is_PRN;
        private string _Is_Other_Time;
        private string _Other_Timing;
        private string _MarText_Timing;
        private string _Timings_;
        private string _Dispill_Qty;
        private string _Dispill_Days;
        private string _Print_On_Mar;
        /// <summary>
        /// Backs _Component_Sequence. The constructor fills it with the fixed sequence string, and
        /// the public setter lets a caller replace it afterwards.
        /// </summary>
        private string _ComponentSequence;

        //API Additions
        //01.1
        public string _SegmentCode {
            // The constructor assigns "DRU" through this setter. Because the setter is public, a
            // caller can overwrite the code after construction.
            get { return _segment_code; }
            set { _segment_code = value; }
        }
        //01.2
        public string Drug_Component {
            get { return _drug; }
            set { _drug = value; }
        }
        //01.02
        public string ItemDescriptionIdentification {
            get { return _item_description_identification; }
            set { _item_description_identification = value; }
        }
        //01.04.01
        public string ItemDescription {
            get { return _item_description; }
            set { _item_description = value; }
        }
        //01.04.03
        public string ItemNumber {
            get { return _item_number; }
            set { _item_number = value; }
        }
        //01.04.04
        public string CodeListResponsibilityAgency {
            get { return _code_list_responsibility_agency; }
            set { _code_list_responsibility_agency = value; }
        }
        //01.04.05
        public string CodeListQualifier {
            get { return _code_list_qualifier; }
            set { _code_list_qualifier = value; }
        }
        //01.06
        public string FreeText {
            // FreeText is the element listed in the first group of the sequence string.
            // PrescriptionFreeText is the only entry in the ninth group.
            get { return _FreeText; }
            set { _FreeText = value; }
        }
        //01.11.01
        public string DrugStrengthCodeListQualifier {
            // In the first group of the sequence, DrugStrengthCodeListQualifier is seventh of 17.
            // It comes directly after FreeText and before ReferenceNumber, which does not follow
            // the declaration order of the fields.
            get { return _DrugStrength_code_list_qualifier; }
            set { _DrugStrength_code_list_qualifier = value; }
        }
        //01.11.02
        public string ReferenceNumber {
            get { return _reference_number; }
            set { _reference_number = value; }
        }
        //01.11.03
        public string ReferenceQualifier {
            get { return _reference_qualifier; }
            set { _reference_qualifier = value; }
        }
        //01.11.04
        public string DrugItemDescription {
            get { return _drug_item_description; }
            set { _drug_item_description = value; }
        }
        //01.11.05
        public string DrugLongNameItemDescription {
            get { return _druglongname_item_description; }
            set { _druglongname_item_description = value; }
        }
        //01.11.06
        public string StrengthItemDescription {
            get { return _strength_item_description; }
            set { _strength_item_description = value; }
        }
        //01.11.07
        public string SourceCodeList { get; set; }
        //01.11.08
        public string ItemFormCode { get; set; }
        //01.11.09
        public string StrengthSourceCodeList { get; set; }
        //01.11.10
        public string StrengthItemFormCode { get; set; }
        //01.11.11
        public string DEASchedule { get; set; }
        //01.2.1.2
        public string Quantity_Component {
            // Quantity_Component is not named in the sequence. The second group holds only the
            // five parts QuantityQualifier, Quantity, QualifierCodeList, UnitSourceCode and
            // PotencyUnitCode, in that order.
            get { return _quantity_Component; }
            set { _quantity_Component = value; }
        }
        //01.2.1.2.1
        public string QuantityQualifier {
            get { return _quantity_qualifier; }
            set { _quantity_qualifier = value; }
        }
        //01.2.1.2.2
        public string Quantity {
            get { return _quantity; }
            set { _quantity = value; }
        }
        //01.2.1.2.3
        public string QualifierCodeList {
            get { return _qualifier_code_list; }
            set { _qualifier_code_list = value; }
        }
        //01.2.1.2.4
        public string UnitSourceCode { get; set; }
        //01.2.1.2.5
        public string PotencyUnitCode { get; set; }
        //01.2.2
        public string Directions_Component {
            get { return _directions; }
            set { _directions = value; }
        }
        //01.2.2.1
        public string DosageIdentification {
            get { return _dosage_identification; }
            set { _dosage_identification = value; }
        }
        //01.2.2.2
        public string Dosage {
            get { return _dosage; }
            set { _dosage = value; }
        }
        //01.2.2.3
        public string AdditionalDosage {
            get { return _additional_dosage; }
            set { _additional_dosage = value; }
        }
        //01.2.3
        public string Date_Component {
            get { return _date; }
            set { _date = value; }
        }
        //01.2.3.1
        public string DateTimePeriodQualifier {
            get { return _date_time_period_qualifier; }
            set { _date_time_period_qualifier = value; }
        }
        //01.2.3.2
        public string DateTimePeriod {
            get { return _date_time_period; }
            set { _date_time_period = value; }
        }
        //01.2.3.3
        public string DateTimePeriodFormatQualifier {
            get { return _date_time_period_format_qualifier; }
            set { _date_time_period_format_qualifier = value; }
        }
        //01.3
        public string ProductServiceSubstitutionCoded_Component {
            // ProductServiceSubstitutionCoded_Component and ProductServiceSubstitutionCoded use
            // different fields. Only the second is named in the sequence, where it forms the fifth
            // group on its own.
            get { return _product_service_substitution_coded_Component; }
            set { _product_service_substitution_coded_Component = value; }
        }
        //01.3.2
        public string ProductServiceSubstitutionCoded {
            get { return _product_service_substitution_coded; }
            set { _product_service_substitution_coded = value; }
        }
        //01.4
        public string RefillsQuantity_Component {
            // RefillsQuantity_Component is absent from the sequence. The sixth group starts with
            // RefillsQuantityQualifier and RefillsQuantity and then continues with nine timing and
            // dispensing elements, for 11 names in total.
            get { return _refills_quantity_Component; }
            set { _refills_quantity_Component = value; }
        }
        //01.4.1
        public string RefillsQuantityQualifier {
            get { return _refills_quantity_qualifier; }
            set { _refills_quantity_qualifier = value; }
        }
        //01.4.2
        public string RefillsQuantity {
            get { return _refills_quantity; }
            set { _refills_quantity = value; }
        }

        //01.6
        public string Diagnosis_Component {
            get { return _diagnosis; }
            set { _diagnosis = value; }
        }
        //01.6.1
        public string ClinicalInformationQualifier {
            get { return _clinical_information_qualifier; }
            set { _clinical_information_qualifier = value; }
        }
        //01.6.2
        public string ClinicalInformationPrimary {
            get { return _clinical_information_primary; }
            set { _clinical_information_primary = value; }
        }
        //01.6.2.1
        public string PrimaryCodeListQualifier {
            // In the seventh group, PrimaryCodeListQualifier sits between
            // ClinicalInformationPrimary and ClinicalInformationSecondary, and
            // SecondaryCodeListQualifier comes last. As a result, each code list qualifier
            // directly follows the value it is paired with.
            get { return _primary_code_list_qualifier; }
            set { _primary_code_list_qualifier = value; }
        }
        //01.6.3
        public string ClinicalInformationSecondary {
            get { return _clinical_information_secondary; }
            set { _clinical_information_secondary = value; }
        }
        //01.6.3.1
        public string SecondaryCodeListQualifier {
            get { return _secondary_code_list_qualifier; }
            set { _secondary_code_list_qualifier = value; }
        }

        //01.8
        public string PrescriptionReferenceNumber_Component {
            get { return _prescription_reference_number_Component; }
            set { _prescription_reference_number_Component = value; }
        }
        //01.8.1
        public string PrescriptionReferenceNumber {
            get { return _prescription_reference_number; }
            set { _prescription_reference_number = value; }
        }
        //01.8.2
        public string PrescriptionReferenceQualifier {
            get { return _prescription_reference_qualifier; }
            set { _prescription_reference_qualifier = value; }
        }

        //01.9
        public string FreeText_Component{
            // FreeText_Component has its own field, separate from both FreeText and the
            // auto-property PrescriptionFreeText. Only those last two are named in the sequence,
            // in the first and ninth groups.
            get { return _free_text_Component; }
            set { _free_text_Component = value; }
        }
        //01.9.1
        public string PrescriptionFreeText { get; set; }
        //01.A
        public string DrugUseEvalution_Component {
            get { return _drug_use_evalution; }
            set { _drug_use_evalution = value; }
        }
        //01.A.1
        public string DueReasonForServiceCode {
            // The tenth group holds seven names: these five backed properties, followed by the
            // auto-properties DueClinicalSignificanceCode and DueAcknowledgementReason.
            get { return _due_reason_for_service_code; }
            set { _due_reason_for_service_code = value; }
        }
        //01.A.2
        public string DueProfessionalServiceCode {
            get { return _due_professional_service_code; }
            set { _due_professional_service_code = value; }
        }
        //01.A.3
        public string DueResultOfServiceCode {
            get { return _due_result_of_service_code; }
            set { _due_result_of_service_code = value; }
        }
        //01.A.4
        public string DueCoagentId {
            get { return _due_coagent_id; }
            set { _due_coagent_id = value; }
        }
        //01.A.5
        public string DueCoagentQualifier {
            get { return _due_coagent_qualifier; }
            set { _due_coagent_qualifier = value; }
        }
        //01.A.6
        public string DueClinicalSignificanceCode { get; set; }
        //01.A.7
        public string DueAcknowledgementReason { get; set; }

        //01.C
        public string DrugCoverageStatusCode_Component {
            // The field named _drug_coverage_status_code backs this _Component property, not
            // DrugCoverageStatusCode, which keeps its own automatic storage. Only
            // DrugCoverageStatusCode is named in the sequence, as the sole entry of the eleventh
            // group.
            get { return _drug_coverage_status_code; }
            set { _drug_coverage_status_code = value; }
        }
        //01.C.1
        public string DrugCoverageStatusCode { get; set; }
        //01.E
        public string PriorAuthorizationStatus_Component { get; set; }
        //01.E.1
        public string PriorAuthorizationStatus { get; set; }

        //01.G
        public string DoNotFillProfileFlag_component { get; set; }
        //01.G.1
        public string DoNotFillProfileFlag { get; set; }

        //01.J
        public string NeedNoLaterThan_component { get; set; }
        //01.J.1
        public string NeedNoLaterThanDateTimePeriodQualifier { get; set; }
        //01.J.2
        public string NeedNoLaterThanDateOrQuantity { get; set; }
        //01.J.3
        public string NeedNoLaterThanDateTimePeriodFormatQualifier { get; set; }
        //01.L
        public string IsTreatment {
            // IsTreatment, IsPRN and IsOtherTime are strings, not booleans. Whatever text a caller
            // sets is stored as is, and this class never checks or normalises it.
            get { return _Is_Treatment; }
            set { _Is_Treatment = value; }
        }
        //01.M
        public string IsPRN {
            get { return _Is_PRN; }
            set { _Is_PRN = value; }
        }
        //01.N
        public string IsOtherTime {
            get { return _Is_Other_Time; }
            set { _Is_Other_Time = value; }
        }
        //01.O
        public string OtherTiming {
            get { return _Other_Timing; }
            set { _Other_Timing = value; }
        }
        //01.P
        public string MarTextTiming {
            get { return _MarText_Timing; }
            set { _MarText_Timing = value; }
        }
        //01.Q
        public string Timings {
            get { return _Timings_; }
            set { _Timings_ = value; }
        }
        //01.R
        public string DispillQty {
            // DispillQty and DispillDays close the sixth group, directly after Timings.
            get { return _Dispill_Qty; }
            set { _Dispill_Qty = value; }
        }
        //01.S
        public string DispillDays {
            get { return _Dispill_Days; }
            set { _Dispill_Days = value; }
        }
        //01.T
        public string PrintOnMar {
            // PrintOnMar is declared last of the timing properties but is third in the sixth
            // group, right after RefillsQuantity. Its position comes from the sequence string, not
            // from the order in which the members are declared.
            get { return _Print_On_Mar; }
            set { _Print_On_Mar = value; }
        }

        //01.U
        public string TimeZone_component { get; set; }
        //01.U.1
        public string TimeZoneIdentifier { get; set; }
        //01.U.2
        public string TimeZoneDifferenceQuantity { get; set; }

        //01.V
        public string NeededNoLaterThanReason_component { get; set; }
        //01.V.1
        public string NeededNoLaterThanReason { get; set; }

        /// <summary>
        /// All six separators are public and settable. The constructor fills each one from
        /// configuration, and nothing in this class reads configuration again, so a caller can
        /// replace any of them after construction.
        /// </summary>
        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _ComponentSeperator { get; set; }
        public string _RepeatSeperator { get; set; }
        public string _ReleaseSeperator { get; set; }
        public string _DecimalSeperator { get; set; }

        /// <summary>
        /// Assigned only in the constructor, before any separator is read, and dereferenced by
        /// GetSegment. An instance built through the only constructor therefore always has it set.
        /// </summary>
        private General _General { get; set; }

        /// <summary>
        /// Adds no logic of its own. It returns unchanged whatever GetSegmentDRU produces for the
        /// given type and this instance, with the property values the instance holds at the moment
        /// of the call.
        /// </summary>
        public string GetSegment(System.Type MyType)
        {
            return _General.GetSegmentDRU(MyType, this);
        }

        /// <summary>
        /// The sequence separates groups with '#' and names within a group with ','. For example,
        /// "...StrengthItemFormCode,DEASchedule#QuantityQualifier,Quantity,..." ends the first
        /// group with DEASchedule and starts the second with QuantityQualifier. That makes 16
        /// groups, with 17 names in the first and one name in each of groups five, nine and eleven
        /// to thirteen. Each name is spelled exactly like a public property of this class, so
        /// renaming a property also means editing the string.
        /// </summary>
        public string _Component_Sequence {
            get { return _ComponentSequence; }
            set { _ComponentSequence = value; }
        }

        /// <summary>
        /// The order matters: _General must exist before the ReadConfig calls below and before
        /// GetSegment can be used. The segment code is set before the separators, but nothing here
        /// depends on that order.
        /// </summary>
        public DRU()
        {
            //Create Instance of General class to Access GetSegment Method and also for reading Configuration
            _General = new General();
            //Set Current Segment Code
            _SegmentCode = "DRU";
            //Get Seperators for Parsing
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            // Each configuration key ("SegmentSep", "DataSep", "DecimalSep", "RepeatSep",
            // "ReleaseSep", "ComponentSep") is read once per instance. A configuration change made
            // after construction reaches this object only if the property is set again.
            _DataSeperator = _General.ReadConfig("DataSep");
            _DecimalSeperator = _General.ReadConfig("DecimalSep");
            _RepeatSeperator = _General.ReadConfig("RepeatSep");
            _ReleaseSeperator = _General.ReadConfig("ReleaseSep");
            // The component separator is read last. The sequence string assigned next is a
            // constant, so it is the same for every instance no matter what the configuration
            // returns.
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            //Component Sequence
            _Component_Sequence = "ItemDescriptionIdentification,ItemDescription,ItemNumber,CodeListResponsibilityAgency,CodeListQualifier,FreeText,DrugStrengthCodeListQualifier,ReferenceNumber,ReferenceQualifier,DrugItemDescription,DrugLongNameItemDescription,StrengthItemDescription,SourceCodeList,ItemFormCode,StrengthSourceCodeList,StrengthItemFormCode,DEASchedule#QuantityQualifier,Quantity,QualifierCodeList,UnitSourceCode,PotencyUnitCode#DosageIdentification,Dosage,AdditionalDosage#DateTimePeriodQualifier,DateTimePeriod,DateTimePeriodFormatQualifier#ProductServiceSubstitutionCoded#RefillsQuantityQualifier,RefillsQuantity,PrintOnMar,IsTreatment,IsPRN,IsOtherTime,OtherTiming,MarTextTiming,Timings,DispillQty,DispillDays#ClinicalInformationQualifier,ClinicalInformationPrimary,PrimaryCodeListQualifier,ClinicalInformationSecondary,SecondaryCodeListQualifier#PrescriptionReferenceNumber,PrescriptionReferenceQualifier#PrescriptionFreeText#DueReasonForServiceCode,DueProfessionalServiceCode,DueResultOfServiceCode,DueCoagentId,DueCoagentQualifier,DueClinicalSignificanceCode,DueAcknowledgementReason#DrugCoverageStatusCode#PriorAuthorizationStatus#DoNotFillProfileFlag#NeedNoLaterThanDateTimePeriodQualifier,NeedNoLaterThanDateOrQuantity,NeedNoLaterThanDateTimePeriodFormatQualifier#TimeZoneIdentifier,TimeZoneDifferenceQuantity#NeededNoLaterThanReason";
        }
    }
}
