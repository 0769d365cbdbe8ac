/*
 * Holds the twenty string fields of a PID patient segment along with the settings used to turn it
 * into text. Construction creates a General helper, sets the code "PID", reads five separators
 * from configuration through the helper, and stores the field names joined by '#'. GetSegment
 * later gives the helper the type and this object and returns the string it produces. Every field
 * starts null until a caller sets it.
 */
using System;

namespace GARLADOR.ZenreNor
{
    public class PID
    {
        private string _segment_code;

        /// <summary>
        /// Field properties, declared in the same order as their names appear in
        /// _Component_Sequence.
        /// </summary>
        public string SetidPatientId { get; set; }
        public string PatientIdExternalId { get; set; }
        public string PatientIdInternalId { get; set; }
        public string AlternatePatientId { get; set; }
        public string PatientsName { get; set; }
        public string MotherMaidenName { get; set; }
        public string DateOfBirth { get; set; }
        public string Sex { get; set; }
        public string PatientAlias { get; set; }
        public string EthnicGroup { get; set; }
        public string PatientAddress { get; set; }
        public string CountryCode { get; set; }
        public string PhoneNumberHome { get; set; }
        public string PhoneNumberBusiness { get; set; }
        public string LanguagePatient { get; set; }
        public string MaritalStatus { get; set; }
        public string Religion { get; set; }
        public string PatientAccountNuber { get; set; }
        public string SSNNumberPatient { get; set; }
        public string DeriverLicensePatient { get; set; }

        /// <summary>
        /// These values are read at construction and kept on this object; the public setters allow
        /// overriding them per instance.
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
        /// The MyType argument and this object are passed straight through, and the result is
        /// whatever General.GetSegment returns.
        /// </summary>
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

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

        public PID()
        {
            _General = new General();
            _SegmentCode = "PID";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Twenty entries; split on '#', SetidPatientId is index 0, Sex is index 7 and
            // DeriverLicensePatient is index 19.
            _Component_Sequence = "SetidPatientId#PatientIdExternalId#PatientIdInternalId#AlternatePatientId#PatientsName#MotherMaidenName#DateOfBirth#Sex#PatientAlias #EthnicGroup#PatientAddress#CountryCode#PhoneNumberHome#PhoneNumberBusiness#LanguagePatient#MaritalStatus#Religion#PatientAccountNuber#SSNNumberPatient#DeriverLicensePatient";

        }

    }
}
