/*
 * Models an ORO segment with four string fields. Its constructor sets the code "ORO", stores five
 * separators read from configuration through a private General helper, and records the field names
 * in order. GetSegment passes the type and this object to that helper and returns its result.
 */
using System;

namespace GARLADOR.ZenreNor
{
    public class ORO
    {
        private string _segment_code;
        public string OrderItemId { get; set; }
        public string SubstituteAllowed { get; set; }
        public string ResultCopiedTo { get; set; }
        public string StockLocation { get; set; }
        /// <summary>
        /// Each separator is read once at construction, and the public setters let a caller replace
        /// them for one object.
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
        /// Created in the constructor before the configuration reads, because those reads call
        /// through it.
        /// </summary>
        private General _General { get; set; }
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

        public ORO()
        {
            _General = new General();
            _SegmentCode = "ORO";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");

            // Four names, so splitting on '#' gives OrderItemId at index 0 and StockLocation at
            // index 3.
            _Component_Sequence = "OrderItemId#SubstituteAllowed#ResultCopiedTo#StockLocation";
        }
    }
}
