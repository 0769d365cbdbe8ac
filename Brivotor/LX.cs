/*
 * Holds the single AssignedNumber field of an "LX" segment and gets its segment string from a
 * General helper created in the constructor. The constructor also sets the "LX" code, the
 * separators and a one-name field list.
 */
using System;

namespace GARLADOR.Brivotor
{
    class LX
    {
        #region Properties
        public string AssignedNumber { get; set; }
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

        public LX()
        {
            _General = new General();
            _SegmentCode = "LX";
            _SegmentSeperator = "\\";
            _DataSeperator = "*";
            // With only one field, the list contains no commas.
            _Component_Sequence = "AssignedNumber";

        }

        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }

    }
}
