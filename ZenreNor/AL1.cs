/*
 * Keeps the six fields of one segment as strings and produces its text by delegation. Construction
 * builds a private General helper, sets the segment code to "AL1", loads the five separators
 * through ReadConfig and stores the field names in declared order. GetSegment hands the supplied
 * type and this instance to General.GetSegment, so whatever field values are set at that moment
 * are what General receives.
 */
using System;


namespace GARLADOR.ZenreNor
{
    using System;


    /// <summary>
    /// This class represents the class of the type AL1
    /// 2.8
    /// </summary>
    public class AL1
    {
        public string SetID { get; set; }
        public string AllergyType { get; set; }
        public string AllergyCodeMnemonicDescription { get; set; }
        public string AllergySeverityCode { get; set; }
        public string AllergyReaction { get; set; }
        public string IdentificationDate { get; set; }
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
        /// Private and assigned only in the constructor, so GetSegment never finds it unset.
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


        public AL1()
        {
            _General = new General();
            _SegmentCode = "AL1";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Six '#'-separated names, each spelling a property above exactly and in declared
            // order; split on '#', SetID comes first and IdentificationDate sixth.
            _Component_Sequence = "SetID#AllergyType#AllergyCodeMnemonicDescription#AllergySeverityCode#AllergyReaction#IdentificationDate";
        }
    }
}
