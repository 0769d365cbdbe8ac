/*
 * Models an RX1 segment as twenty-six string fields plus the text settings needed to render it.
 * Its constructor first creates a General helper, then uses it to read five separators from
 * configuration, sets the code "RX1", and stores the field names joined by '#' in declaration
 * order. GetSegment passes the type and this object to that helper and returns its result, so the
 * helper sees the values that were set before the call.
 */
using System;

namespace GARLADOR.ZenreNor
{
    public class RX1
    {
        private string _segment_code;
        /// <summary>
        /// Unused is still an ordinary property and still comes first in _Component_Sequence.
        /// </summary>
        public string Unused { get; set; }
        public string Route { get; set; }
        public string SiteAdministered { get; set; }
        public string IVSolutionRate { get; set; }
        public string DrugStrength { get; set; }
        public string FinalConcentration { get; set; }
        public string FinalVolumeInM1 { get; set; }
        public string DrugDose { get; set; }
        public string DrugRole { get; set; }
        public string PrescriptionSequenceNum { get; set; }
        public string QuantityDispensed { get; set; }
        public string DrugId { get; set; }
        public string ComponentDrugIDs { get; set; }
        public string PrescriptionType { get; set; }
        public string SubstitutionStatus { get; set; }
        public string RxOrderStatus { get; set; }
        public string NumberOfRefills { get; set; }
        public string RefillsRemaining { get; set; }
        public string DEAClass { get; set; }
        public string OrderingMDsDEANumber { get; set; }
        public string LastRefillDateTime { get; set; }
        public string RXNumber { get; set; }
        public string PRNStatus { get; set; }
        public string PharmacyInstructions { get; set; }
        public string PatientInstruction { get; set; }
        public string InstructionSIG { get; set; }

        /// <summary>
        /// Per-object copies of the configured separators; changing them here touches no other
        /// segment.
        /// </summary>
        public string _SegmentSeperator { get; set; }
        public string _FieldSeperator { get; set; }
        public string _ComponentSeperator { get; set; }
        public string _SubComponentSeperator { get; set; }
        public string _RepetitionSeperator { get; set; }

        public string _SegmentCode
        {
            get
            {
                return _segment_code;
            }
            set
            {
                _segment_code = value;
            }
        }
        private General _General { get; set; }
        /// <summary>
        /// The result is whatever General.GetSegment returns for this type and instance.
        /// </summary>
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        
        /// <summary>
        /// Backing store for _Component_Sequence; the setter stores any value as given.
        /// </summary>
        private string _ComponentSequence;
        public string _Component_Sequence
        {
            get
            {
                return _ComponentSequence;
            }
            set
            {
                _ComponentSequence = value;
            }
        }

        public RX1()
        {
            _General = new General();
            _SegmentCode = "RX1";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Twenty-six names; split on '#', Unused is index 0, DrugId is index 11 and
            // InstructionSIG is index 25.
            _Component_Sequence = "Unused#Route#SiteAdministered#IVSolutionRate#DrugStrength#FinalConcentration#FinalVolumeInM1#DrugDose#DrugRole#PrescriptionSequenceNum#QuantityDispensed#DrugId#ComponentDrugIDs#PrescriptionType#SubstitutionStatus#RxOrderStatus#NumberOfRefills#RefillsRemaining#DEAClass#OrderingMDsDEANumber#LastRefillDateTime#RXNumber#PRNStatus#PharmacyInstructions#PatientInstruction#InstructionSIG";
        }
    }
}
