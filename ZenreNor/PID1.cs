/*
 * Represents the PD1 segment as string properties together with its separators and field-name
 * list. The constructor builds a General helper first, because every later line reads
 * configuration through it. It then fills in the code, the five separators and the '#'-joined
 * names. GetSegment delegates to the same helper, passing the type and this object.
 */
using System;

namespace GARLADOR.ZenreNor
{

    /// <summary>
    /// Extra patient details segment with twelve fields. Its segment code is "PD1", a
    /// three-letter code.
    /// </summary>
    public class PID1
    {
        /// <summary>
        /// Backing store for _SegmentCode; it is not taken from the class name PID1, only from the
        /// literal the constructor assigns.
        /// </summary>
        private string _segment_code;

        public string LivingDependency { get; set; }
        public string LivingArrangement { get; set; }
        public string PatientPrimaryFacility { get; set; }
        public string PatientPrimaryCareProviderNameIDNo { get; set; }
        public string StudentIndicator { get; set; }
        public string Handicap { get; set; }
        public string LivingWill { get; set; }
        public string OrganDonor { get; set; }
        public string SeparateBill { get; set; }
        public string DuplicatePatient { get; set; }
        public string PublicityIndicator { get; set; }
        public string ProtectionIndicator { get; set; }
        /// <summary>
        /// Set from configuration in the constructor; reassigning one changes only this instance.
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
        /// <summary>
        /// Private, so only this object's constructor and GetSegment use it.
        /// </summary>
        private General _General { get; set; }
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        /// <summary>
        /// Backing store for _Component_Sequence, with no checks on what is assigned.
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

        public PID1()
        {
            _General = new General();
            // This code is three characters long, like the codes of the other segments.
            _SegmentCode = "PD1";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Split on '#', this yields LivingDependency at index 0 and ProtectionIndicator at
            // index 11.
            _Component_Sequence = "LivingDependency#LivingArrangement#PatientPrimaryFacility#PatientPrimaryCareProviderNameIDNo#StudentIndicator#Handicap#LivingWill#OrganDonor#SeparateBill#DuplicatePatient#PublicityIndicator#ProtectionIndicator";
        }
    }
}
