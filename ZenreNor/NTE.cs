/*
 * Holds the three comment fields of a segment coded "NTE", plus separator strings and a '#'-joined
 * list of those field names, all filled in by the constructor through a per-instance General
 * helper. GetSegment forwards the given Type and this object to that helper and returns its
 * result.
 */
using System;
namespace GARLADOR.ZenreNor
{
    public class NTE
    {
        #region Attribute Declaration
        private string _segment_code;
        private string _ComponentSequence;
        #endregion
        #region Properties
        public string SetID { get; set; }
        public string SourceOfComment { get; set; }
        public string Comment { get; set; }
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
        private General _General { get; set; }
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }
        public NTE()
        {
            // Must come before the ReadConfig calls, which would otherwise dereference a null
            // helper.
            _General = new General();
            _SegmentCode = "NTE";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Three names, matching SetID, SourceOfComment and Comment in declaration order.
            _Component_Sequence = "SetID#SourceOfComment#Comment";
        }
        public string _Component_Sequence
        {
            get { return _ComponentSequence; }
            // No validation is done: an empty or null value is stored as given.
            set
            {
                _ComponentSequence = value;
            }
        }
        #endregion
    }
}
