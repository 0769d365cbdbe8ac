/*
 * Stores the two values of an ST segment and builds its text by passing itself to a General
 * instance. Unlike the neighbouring segment classes, ST is declared public, so code outside this
 * assembly can use it.
 */
using GARLADOR.Brivotor;
using System;

namespace GARLADOR.Brivotor
{
    /// <summary>
    ///  This class represents the ST segment, which starts a transaction set.
    /// </summary>
    public class ST
    {
        public string TranscationSetIdentifiercode
        {
            get;
            set;
        }


        public string TranscationSetControlNumber
        {
            get;
            set;
        }
        private General _General { get; set; }

        /// <summary>
        /// Creates the ST segment.
        /// </summary>
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        public string _SegmentCode { get; set; }
        public string _Component_Sequence { get; set; }

        public ST()
        {
            _General = new General();
            _SegmentCode = "ST";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";
         // Entries repeat the property names exactly, including the spelling Transcation.
         // TranscationSetIdentifiercode comes first and TranscationSetControlNumber second.
         _Component_Sequence = "TranscationSetIdentifiercode,TranscationSetControlNumber";
        }

        public string _DataSeperator { get; set; }

        public string _SegmentSeperator { get; set; }
    }

}
