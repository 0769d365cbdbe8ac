/*
 * Models a PR1 procedure segment with thirteen string fields. The constructor must create the
 * General helper before anything else, since it reads the five separators from configuration
 * through it. It also sets the code "PR1" and the '#'-separated field-name list. GetSegment
 * forwards the type and this object to the helper and returns its string.
 */
using System;

namespace GARLADOR.ZenreNor
{
    public class PR1
    {
        private string _segment_code;
        /// <summary>
        /// Thirteen field properties, declared in the order they appear in _Component_Sequence;
        /// each starts null.
        /// </summary>
        public string SetIdProcedure { get; set; }
        public string ProcedureCodingMethod { get; set; }
        public string ProcedureCode { get; set; }
        public string ProcedureDescription { get; set; }
        public string ProcedureDateTime { get; set; }

        public string ProcedureType { get; set; }
        public string ProcedureMinutes { get; set; }
        public string Anesthesiologist { get; set; }
        public string AnesthesiaCode { get; set; }
        public string AnesthesiaMinutes { get; set; }
        public string Surgeon { get; set; }
        public string ResidentCode { get; set; }
        public string ConsentCode { get; set; }
        /// <summary>
        /// Stored per object from configuration read during construction, so each instance can be
        /// given its own values.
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
        /// No formatting happens here; the result comes entirely from General.GetSegment.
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

        public PR1()
        {
            _General = new General();
            _SegmentCode = "PR1";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Thirteen names; split on '#', ProcedureDateTime is index 4, ProcedureType is index 5
            // and ConsentCode is index 12.
            _Component_Sequence = "SetIdProcedure#ProcedureCodingMethod#ProcedureCode#ProcedureDescription#ProcedureDateTime#ProcedureType#ProcedureMinutes#Anesthesiologist#AnesthesiaCode#AnesthesiaMinutes#Surgeon#ResidentCode#ConsentCode";
        }
    }
}
