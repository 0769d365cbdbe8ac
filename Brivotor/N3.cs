/*
 * Holds one AddressInformation string for an "N3" segment. The constructor fixes the code,
 * separators and field list, and GetSegment passes this object to its General helper.
 */
using System;

namespace GARLADOR.Brivotor
{
    class N3
    {
        #region Properties
        /// <summary>
        /// Stays null until set, as with any string auto-property.
        /// </summary>
        public string AddressInformation { get; set; }
        #endregion

        #region Variables
        private General _General { get; set; }
        #endregion

        public string GetSegment(System.Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        #region Variables
        public string _SegmentCode { get; set; }
        public string _Component_Sequence { get; set; }
        #endregion

        public N3()
        {
            _General = new General();
            _SegmentCode = "N3";
            _SegmentSeperator = "\\";
            _DataSeperator = "*";
            _Component_Sequence = "AddressInformation";

        }

        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }

    }
}
