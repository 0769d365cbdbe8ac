/*
 * Represents a QRF segment with five string fields and the settings used to render it. The
 * constructor creates a General helper, sets the code "QRF", reads five separators from
 * configuration through the helper, and records the field names joined by '#'. GetSegment hands
 * the type and this object to the same helper.
 */
using System;

namespace GARLADOR.ZenreNor
{
    public class QRF
    {
        private string _segment_code;
        public string WhereSubjectFilter { get; set; }
        public string WhenDataStartDateTime { get; set; }
        public string WhenDataEndDateTime { get; set; }
        public string WhatUserQualifier { get; set; }
        public string OtherQrySubjectFilter { get; set; }
        /// <summary>
        /// Filled once in the constructor; an object keeps these values unless a caller reassigns
        /// them.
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
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        /// <summary>
        /// Backing store for _Component_Sequence; the setter accepts any string unchanged.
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

        public QRF()
        {
            _General = new General();
            _SegmentCode = "QRF";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Five names; split on '#', WhereSubjectFilter is index 0 and OtherQrySubjectFilter is
            // index 4.
            _Component_Sequence = "WhereSubjectFilter#WhenDataStartDateTime#WhenDataEndDateTime#WhatUserQualifier#OtherQrySubjectFilter";
        }
    }
}
