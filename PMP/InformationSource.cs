/*
 * Holds the identity of the submitting source, prefixed "IS", with five string fields and the
 * separators used to render them. GetSegment passes this instance to the General helper.
 */
using System;

namespace GARLADOR.PMP
{
    public class InformationSource
    {
        public InformationSource()
        {
            _General = new General();
            this._SEGMENTIDENTIFICATION_FieldPrefix = "IS";
        }
        /// <summary>
        /// Chaining to this() sets _General and the "IS" prefix before the separators are stored.
        /// </summary>
        public InformationSource(string FieldSep, string SegmentSep)
            : this()
        {

            this._FieldSeperator = FieldSep;
            this._SegmentSeperator = SegmentSep;
        }

        public string UniqueID { get; set; }
        public string SourceName { get; set; }
        public string Message { get; set; }
        public string PharmacyDispensingSoftwareVendor { get; set; }
        public string PhoneNumberofSoftwareVendor { get; set; }

        public string _FieldSeperator { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _SEGMENTIDENTIFICATION_FieldPrefix { get; set; }

        private General _General { get; set; }

        public string GetSegment(Type MyType)
        {
            return this._General.GetSegment(MyType, this);
        }
    }
}
