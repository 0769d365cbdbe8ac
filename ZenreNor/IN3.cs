/*
 * Holds the twenty-five text fields of a segment coded "IN3", together with five separator strings
 * and a '#'-joined list of the field property names. The constructor fills in the code, the
 * separators and the name list. Callers then set the field properties and call GetSegment, which
 * hands the given Type and this instance to the private General helper and returns that helper's
 * string unchanged.
 */
using System;
namespace GARLADOR.ZenreNor
{
    public class IN3
    {
        #region Attribute Declaration
        /// <summary>
        /// Backing store for _SegmentCode; the constructor sets it to "IN3", and it changes only if
        /// a caller assigns _SegmentCode.
        /// </summary>
        private string _segment_code;
        private string _ComponentSequence;
        #endregion
        #region Properties
        public string SetID { get; set; }
        public string CertificationNumber { get; set; }
        public string CertifiedBy { get; set; }
        public string CertificationRequired { get; set; }
        public string Penalty { get; set; }
        public string CertificationDateTime { get; set; }
        public string CertificationModifyDateTime { get; set; }
        public string Operator { get; set; }
        public string CertificationBeginDate { get; set; }
        public string CertificationEndDate { get; set; }
        public string Days { get; set; }
        public string NonConcurCodeDescription { get; set; }
        public string NonConcurEffectiveDateTime { get; set; }
        public string PhysicianReviewer { get; set; }
        public string CertificationContact { get; set; }
        public string CertificationContactPhoneNumber { get; set; }
        public string AppealReason { get; set; }
        public string CertificationAgency { get; set; }
        public string CertificationAgencyPhoneNumber { get; set; }
        public string PreCertificationReqWindow { get; set; }
        public string CaseManager { get; set; }
        public string SecondOpinionDate { get; set; }
        public string SecondOpinionStatus { get; set; }
        public string SecondOpinionDocumentationReceived { get; set; }
        public string SecondOpinionPhysician { get; set; }
        /// <summary>
        /// The separator strings start as whatever General.ReadConfig returned at construction.
        /// Because their setters are public, a caller can replace them on one instance without
        /// affecting any other.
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
        /// Created once per instance in the constructor and assigned nowhere else, so GetSegment
        /// never finds it null on a constructed object.
        /// </summary>
        private General _General { get; set; }
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }
        public IN3()
        {
            // Must come before the ReadConfig calls below, which all go through this instance; if
            // it were moved later, the constructor would throw a NullReferenceException.
            _General = new General();
            _SegmentCode = "IN3";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Lists the same twenty-five names, in the same order, as the property declarations
            // above. Adding or renaming a property means updating its exact name here to keep the
            // two in step.
            _Component_Sequence = "SetID#CertificationNumber#CertifiedBy#CertificationRequired#Penalty#CertificationDateTime#CertificationModifyDateTime#Operator#CertificationBeginDate#CertificationEndDate#Days#NonConcurCodeDescription#NonConcurEffectiveDateTime#PhysicianReviewer#CertificationContact#CertificationContactPhoneNumber#AppealReason#CertificationAgency#CertificationAgencyPhoneNumber#PreCertificationReqWindow#CaseManager#SecondOpinionDate#SecondOpinionStatus#SecondOpinionDocumentationReceived#SecondOpinionPhysician";
        }
        public string _Component_Sequence
        {
            get { return _ComponentSequence; }
            // Stores the value as given, with no check that the names match declared properties.
            set
            {
                _ComponentSequence = value;
            }
        }
        #endregion
    }
}
