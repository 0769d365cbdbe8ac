/*
 * Holds the five next-of-kin fields of a segment coded "NK1", with separators and a '#'-joined
 * property name list set up by the constructor. Each instance owns its own General helper, which
 * supplies the separator values at construction and produces the segment string when GetSegment
 * passes it this object. The separators and the name list keep their constructor values unless a
 * caller reassigns them.
 */
using System;
namespace GARLADOR.ZenreNor
{
    public class NK1
    {
        #region Attribute Declaration
        private string _segment_code;
        private string _ComponentSequence;
        #endregion
        #region Properties
        public string SetIDNextOfKin { get; set; }
        public string NextOfKinName { get; set; }
        public string NextOfKinRelationship { get; set; }
        public string NextOfKinAddress { get; set; }
        public string NextOfKinPhoneNumber { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _FieldSeperator { get; set; }
        public string _ComponentSeperator { get; set; }
        public string _SubComponentSeperator { get; set; }
        public string _RepetitionSeperator { get; set; }
        /// <summary>
        /// Plain wrapper over _segment_code; the constructor sets it to "NK1", but a caller may
        /// overwrite it.
        /// </summary>
        public string _SegmentCode
        {
            get { return _segment_code; }
            set { _segment_code = value; }
        }
        private General _General { get; set; }
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }
        public NK1()
        {
            _General = new General();
            _SegmentCode = "NK1";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Five names that match the value properties one for one, in declaration order.
            _Component_Sequence = "SetIDNextOfKin#NextOfKinName#NextOfKinRelationship#NextOfKinAddress#NextOfKinPhoneNumber";
        }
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
