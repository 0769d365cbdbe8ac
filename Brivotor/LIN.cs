/*
 * Models one "LIN" segment: an assigned identification followed by fourteen numbered
 * qualifier/identifier pairs, all held as strings. The constructor stores the segment code, the
 * separators and a comma-separated list of 29 names. GetSegment hands this configured instance and
 * the caller's type to the General object made for it and returns the result as is. The class has
 * no access modifier, so it is internal to its assembly.
 */
using System;

namespace GARLADOR.Brivotor
{
    class LIN
    {
        #region Properties
        public string AssignIdentification { get; set; }
        /// <summary>
        /// Pair n puts ProductServiceIDQualifier n at position 2n of the sequence and
        /// ProductServiceID n at 2n+1, so pair 14 fills positions 28 and 29.
        /// </summary>
        public string ProductServiceIDQualifier1 { get; set; }
        public string ProductServiceID1 { get; set; }
        public string ProductServiceIDQualifier2 { get; set; }
        public string ProductServiceID2 { get; set; }
        public string ProductServiceIDQualifier3 { get; set; }
        public string ProductServiceID3 { get; set; }
        public string ProductServiceIDQualifier4 { get; set; }
        public string ProductServiceID4 { get; set; }
        public string ProductServiceIDQualifier5 { get; set; }
        public string ProductServiceID5 { get; set; }
        public string ProductServiceIDQualifier6 { get; set; }
        public string ProductServiceID6 { get; set; }
        public string ProductServiceIDQualifier7 { get; set; }
        public string ProductServiceID7 { get; set; }
        public string ProductServiceIDQualifier8 { get; set; }
        public string ProductServiceID8 { get; set; }
        public string ProductServiceIDQualifier9 { get; set; }
        public string ProductServiceID9 { get; set; }
        public string ProductServiceIDQualifier10 { get; set; }
        public string ProductServiceID10 { get; set; }
        public string ProductServiceIDQualifier11 { get; set; }
        public string ProductServiceID11 { get; set; }
        public string ProductServiceIDQualifier12 { get; set; }
        public string ProductServiceID12 { get; set; }
        public string ProductServiceIDQualifier13 { get; set; }
        public string ProductServiceID13 { get; set; }
        public string ProductServiceIDQualifier14 { get; set; }
        public string ProductServiceID14 { get; set; }
        #endregion

        #region Variables
        private General _General { get; set; }
        #endregion

        /// <summary>
        /// MyType is whatever the caller passes. Nothing in this method checks that it matches this
        /// class.
        /// </summary>
        public string GetSegment(System.Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        #region Variables
        public string _SegmentCode { get; set; }
        public string _Component_Sequence { get; set; }
        #endregion

        public LIN()
        {
            _General = new General();
            _SegmentCode = "LIN";
            _SegmentSeperator = "\\";
            _DataSeperator = "*";
            // Each entry matches a property name and its declaration order, so inserting a pair
            // means editing both the properties and this string.
            _Component_Sequence = "AssignIdentification,ProductServiceIDQualifier1,ProductServiceID1,ProductServiceIDQualifier2,ProductServiceID2,ProductServiceIDQualifier3,ProductServiceID3,ProductServiceIDQualifier4,ProductServiceID4,ProductServiceIDQualifier5,ProductServiceID5,ProductServiceIDQualifier6,ProductServiceID6,ProductServiceIDQualifier7,ProductServiceID7,ProductServiceIDQualifier8,ProductServiceID8,ProductServiceIDQualifier9,ProductServiceID9,ProductServiceIDQualifier10,ProductServiceID10,ProductServiceIDQualifier11,ProductServiceID11,ProductServiceIDQualifier12,ProductServiceID12,ProductServiceIDQualifier13,ProductServiceID13,ProductServiceIDQualifier14,ProductServiceID14";

        }

        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }

    }
}
