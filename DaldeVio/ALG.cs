// The SCRIPT segment ALG of the Rx transfer messages: allergy: no known allergies, source, date, allergen, drug product, reaction, severity.
using System;

namespace GARLADOR.DaldeVio
{
    /// <summary>
    /// The elements in the order of _Component_Sequence ('#' between the segment's data elements, ',' between the
    /// components of one; an empty name keeps an unused component's place).
    /// </summary>
    public class ALG
    {
        /// <summary>
        /// Set to "ALG" by the constructor. It is not named in _Component_Sequence, unlike the 17
        /// data properties that follow it.
        /// </summary>
        public string _SegmentCode { get; set; }
        /// <summary>
        /// Each data property from here to SeverityCodedCodeListResponsibilityAgency is named in
        /// _Component_Sequence. A property added here has no place in the element order until its
        /// name is added there too.
        /// </summary>
        public string NoKnownAllergies { get; set; }
        public string SourceOfInformation { get; set; }
        public string DateTimePeriodQualifier { get; set; }
        public string DateTimePeriod { get; set; }
        public string DateTimePeriodFormatQualifier { get; set; }
        public string ItemDescriptionLong { get; set; }
        public string ItemNumber { get; set; }
        public string CodeListResponsibilityAgency { get; set; }
        public string DrugProductCodedItemDescriptionLong { get; set; }
        public string DrugProductCodedItemNumber { get; set; }
        public string DrugProductCodedCodeListResponsibilityAgency { get; set; }
        public string ReactionCodedItemDescriptionLong { get; set; }
        public string ReactionCodedItemNumber { get; set; }
        public string ReactionCodedCodeListResponsibilityAgency { get; set; }
        public string SeverityCodedItemDescriptionLong { get; set; }
        public string SeverityCodedItemNumber { get; set; }
        public string SeverityCodedCodeListResponsibilityAgency { get; set; }

        /// <summary>
        /// The constructor reads these once from config and stores them on the instance. Assigning
        /// one later changes only this instance.
        /// </summary>
        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _ComponentSeperator { get; set; }
        public string _RepeatSeperator { get; set; }
        public string _ReleaseSeperator { get; set; }
        public string _DecimalSeperator { get; set; }
        /// <summary>
        /// Created first in the constructor, because every ReadConfig call there goes through it.
        /// </summary>
        private General _General { get; set; }

        /// <summary>
        /// Returns what General.GetSegment builds from MyType and this instance, so set the
        /// properties before calling.
        /// </summary>
        public string GetSegment(System.Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        /// <summary>
        /// Splitting on '#' gives seven data elements. The third, split on ',', gives three
        /// components: DateTimePeriodQualifier, DateTimePeriod and DateTimePeriodFormatQualifier.
        /// The drug product, reaction and severity elements have three components each.
        /// </summary>
        public string _Component_Sequence { get; set; }

        public ALG()
        {
            // Must come before the ReadConfig lines, which would throw NullReferenceException on a
            // null _General.
            _General = new General();
            _SegmentCode = "ALG";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _DataSeperator = _General.ReadConfig("DataSep");
            _DecimalSeperator = _General.ReadConfig("DecimalSep");
            _RepeatSeperator = _General.ReadConfig("RepeatSep");
            _ReleaseSeperator = _General.ReadConfig("ReleaseSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _Component_Sequence = "NoKnownAllergies#SourceOfInformation#DateTimePeriodQualifier,DateTimePeriod,DateTimePeriodFormatQualifier#ItemDescriptionLong,ItemNumber,CodeListResponsibilityAgency#DrugProductCodedItemDescriptionLong,DrugProductCodedItemNumber,DrugProductCodedCodeListResponsibilityAgency#ReactionCodedItemDescriptionLong,ReactionCodedItemNumber,ReactionCodedCodeListResponsibilityAgency#SeverityCodedItemDescriptionLong,SeverityCodedItemNumber,SeverityCodedCodeListResponsibilityAgency";
        }
    }
}
