/*
 * Holds the single Name field of an "N2" segment. The constructor sets the code, the separators
 * and a one-entry field list, and GetSegment returns what the General helper builds from this
 * instance and the given type.
 */
using System;

namespace GARLADOR.Brivotor
{
    class N2
    {
        #region Properties
        public string Name { get; set; }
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

        public N2()
        {
            _General = new General();
            _SegmentCode = "N2";
            _SegmentSeperator = "\\";
            _DataSeperator = "*";
            _Component_Sequence = "Name";

        }

        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }

    }
}
