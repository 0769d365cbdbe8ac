/*
 * Represents an "N1" segment with six string fields for an entity identifier, a name, an
 * identification code pair and a relationship code. The constructor sets the "N1" code, separators
 * and field order, and GetSegment gets its result from a General helper created for each instance.
 */
using System;

namespace GARLADOR.Brivotor
{
    class N1
    {
        #region Properties
        public string EntityIdentifierCode { get; set; }
        public string Name { get; set; }
        public string IdentificationCodeQualifier { get; set; }
        public string IdentificationCode { get; set; }
        public string EntityRelationshipCode { get; set; }
        /// <summary>
        /// A second entity identifier field. It comes last in the sequence, while
        /// EntityIdentifierCode comes first.
        /// </summary>
        public string EntityIdentifierCode1 { get; set; }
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

        public N1()
        {
            _General = new General();
            _SegmentCode = "N1";
            _SegmentSeperator = "\\";
            _DataSeperator = "*";
            _Component_Sequence = "EntityIdentifierCode,Name,IdentificationCodeQualifier,IdentificationCode,EntityRelationshipCode,EntityIdentifierCode1";

        }

        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }

    }
}
