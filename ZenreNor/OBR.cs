/*
 * Holds the order and observation request fields of a segment coded "OBR", all as strings that
 * stay null until set. The constructor creates a private General helper, reads the five separator
 * strings through it, and stores a '#'-joined list of the field property names. GetSegment later
 * passes this object and a caller-given Type to the same helper and returns its string. Because
 * the constructor creates the helper and the helper property is private, every constructed
 * instance can call GetSegment.
 */
using System;
namespace GARLADOR.ZenreNor
{
    public class OBR
    {
        #region Attribute Declaration
        /// <summary>
        /// Backing field for _SegmentCode, which the constructor sets to "OBR".
        /// </summary>
        private string _segment_code;
        private string _ComponentSequence;
        #endregion
        #region Properties
        /// <summary>
        /// Like every value property here, this is an auto-property with a public setter; nothing
        /// in this class parses or validates the text.
        /// </summary>
        public string SetID { get; set; }
        public string PlacerOrders { get; set; }
        public string FillersOrder { get; set; }
        public string UniversalServiceID { get; set; }
        public string Priority { get; set; }
        public string RequestedDateTime { get; set; }
        public string ObservationDateTime { get; set; }
        public string ObservationEndDateTime { get; set; }
        public string CollectionVolume { get; set; }
        public string CollectorIdentifier { get; set; }
        public string SpecimenActionCode { get; set; }
        public string DangerCode { get; set; }
        public string RelevantClinicalInfo { get; set; }
        public string SpecimenRcvdDateTime { get; set; }
        public string SpecimenSource { get; set; }
        public string OrderingProvider { get; set; }
        public string OrderCallBackPhoneNum { get; set; }
        public string PlacersField1 { get; set; }
        public string PlacersField2 { get; set; }
        public string FillersField1 { get; set; }
        public string FillersField2 { get; set; }
        public string ResultsRptStatusChgdt { get; set; }
        public string ChargeToPractice { get; set; }
        public string DiagnosticServSectID { get; set; }
        public string ResultStatus { get; set; }
        public string LinkedResults { get; set; }
        public string QuantityTiming { get; set; }
        public string ResultCopiesTo { get; set; }
        public string ParentAccession { get; set; }
        public string TransportationMode { get; set; }
        public string ReasonForStudy { get; set; }
        public string PrinResultInterpreter { get; set; }
        public string AsstResultInterpreter { get; set; }
        public string Technician { get; set; }
        public string Transcriptionist { get; set; }
        public string ScheduledDateTime { get; set; }
        /// <summary>
        /// Filled once from General.ReadConfig in the constructor, so later changes to whatever
        /// ReadConfig reads do not reach an existing instance. A caller can still assign these
        /// directly.
        /// </summary>
        public string _SegmentSeperator { get; set; }
        public string _FieldSeperator { get; set; }
        public string _ComponentSeperator { get; set; }
        public string _SubComponentSeperator { get; set; }
        public string _RepetitionSeperator { get; set; }
        public string _SegmentCode
        {
            get { return _segment_code; }
            set { _segment_code = value; }
        }
        /// <summary>
        /// Private and assigned only in the constructor, so each OBR owns a separate General
        /// instance.
        /// </summary>
        private General _General { get; set; }
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }
        public OBR()
        {
            // Created before the ReadConfig calls that use it; reordering these lines would throw
            // a NullReferenceException.
            _General = new General();
            _SegmentCode = "OBR";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Thirty-six names joined by '#', one for each of the thirty-six value
            // properties the class declares. ObservationEndDateTime follows ObservationDateTime in this list.
            // Each name in the list must match a property exactly.
            _Component_Sequence = "SetID#PlacerOrders#FillersOrder#UniversalServiceID#Priority#RequestedDateTime#ObservationDateTime#ObservationEndDateTime#CollectionVolume#CollectorIdentifier#SpecimenActionCode#DangerCode#RelevantClinicalInfo#SpecimenRcvdDateTime#SpecimenSource#OrderingProvider#OrderCallBackPhoneNum#PlacersField1#PlacersField2#FillersField1#FillersField2#ResultsRptStatusChgdt#ChargeToPractice#DiagnosticServSectID#ResultStatus#LinkedResults#QuantityTiming#ResultCopiesTo#ParentAccession#TransportationMode#ReasonForStudy#PrinResultInterpreter#AsstResultInterpreter#Technician#Transcriptionist#ScheduledDateTime";
        }
        /// <summary>
        /// Reads and writes pass straight through to _ComponentSequence. Assigning a new list
        /// replaces the constructor's list without checking the names against the properties.
        /// </summary>
        public string _Component_Sequence
        {
            get { return _ComponentSequence; }
            set
            {
                _ComponentSequence = value;
            }
        }
        #endregion
    }
}
