/*
 * Keeps twenty guarantor-related fields as strings and produces segment text through a General
 * helper. The constructor creates the helper, sets the code "GT1", reads the segment, field,
 * component, subcomponent and repetition separators from configuration, and stores the field names
 * in declared order. GetSegment hands its type argument and this instance to General.GetSegment,
 * so the field values set at that moment are the ones it receives.
 */
using System;

namespace GARLADOR.ZenreNor
{
    using System;


    /// <summary>
    /// This class represents the class of the type GT1
    /// 2.22
    /// </summary>
    public class GT1
    {
        public string SetIDGuarantor { get; set; }
        public string GuarantorNumber { get; set; }
        public string GuarantorName { get; set; }
        public string GuarantorSpouseName { get; set; }
        public string GuarantorAddress { get; set; }
        public string GuarantorPhoneHome { get; set; }
        public string GuarantorPhoneBus { get; set; }
        /// <summary>
        /// Dates, identifiers and phone numbers are all plain strings; this class applies no format
        /// or length check to any of them.
        /// </summary>
        public string GuarantorDateOfBirth { get; set; }
        public string GuarantorSex { get; set; }
        public string GuarantorType { get; set; }
        public string GuarantorRelationship { get; set; }
        public string GuarantorSSN { get; set; }
        public string GuarantorDateBegin { get; set; }
        public string GuarantorDateEnd { get; set; }
        public string GuarantorPriority { get; set; }
        public string GuarantorEmployerName { get; set; }
        public string GuarantorEmployerAddr { get; set; }
        public string GuarantorEmployerPhone { get; set; }
        public string GuarantorEmployeeID { get; set; }
        public string GuarantorEmploymtStatus { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _FieldSeperator { get; set; }
        public string _ComponentSeperator { get; set; }
        public string _SubComponentSeperator { get; set; }
        public string _RepetitionSeperator { get; set; }

        private string _segment_code;
        public string _SegmentCode
        {
            get { return _segment_code; }
            set { _segment_code = value; }
        }

        /// <summary>
        /// Private and set only in the constructor, so GetSegment never finds it unset.
        /// </summary>
        private General _General { get; set; }

        /// <summary>
        /// This function Returns A Segment Data For This Class
        /// </summary>
        /// <param name="MyType">Mesaage Type N/A</param>
        /// <returns>Segment Data.</returns>
        public string GetSegment(System.Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        private string _ComponentSequence;
        public string _Component_Sequence
        {
            get { return _ComponentSequence; }
            set { _ComponentSequence = value; }
        }


        public GT1()
        {
            // Created before the ReadConfig calls, which would otherwise run on a null reference.
            _General = new General();
            _SegmentCode = "GT1";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Twenty '#'-separated names matching the properties above; split on '#',
            // SetIDGuarantor is at index 0, GuarantorSSN at index 11 and GuarantorEmploymtStatus
            // at index 19. The string spells each property exactly, so a rename must change both.
            _Component_Sequence = "SetIDGuarantor#GuarantorNumber#GuarantorName#GuarantorSpouseName#GuarantorAddress#GuarantorPhoneHome#GuarantorPhoneBus#GuarantorDateOfBirth#GuarantorSex#GuarantorType#GuarantorRelationship#GuarantorSSN#GuarantorDateBegin#GuarantorDateEnd#GuarantorPriority#GuarantorEmployerName#GuarantorEmployerAddr#GuarantorEmployerPhone#GuarantorEmployeeID#GuarantorEmploymtStatus";
        }
    }
}
