/*
 * Holds an "NTE" segment's note reference code and description as strings. The constructor sets
 * the code, separators and the order of the two names, and GetSegment returns what its General
 * helper builds.
 */
using System;

namespace GARLADOR.Brivotor
{
    class NTE
    {
        #region Properties
        public string NoteReferenceCode { get; set; }
        public string Description { get; set; }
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

        public NTE()
        {
            _General = new General();
            _SegmentCode = "NTE";
            _SegmentSeperator = "\\";
            _DataSeperator = "*";
            // NoteReferenceCode comes first and Description second, matching the declarations.
            _Component_Sequence = "NoteReferenceCode,Description";

        }

        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }

    }
}
