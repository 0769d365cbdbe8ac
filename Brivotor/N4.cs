/*
 * Represents an "N4" segment of six location fields held as strings: city, state or province,
 * postal code, country, and a location qualifier with its identifier. The constructor sets the
 * code, separators and order, and GetSegment hands the work to a General object made for each
 * instance.
 */
using System;

namespace GARLADOR.Brivotor
{
    class N4
    {
        #region Properties
        public string CityName { get; set; }
        public string StateOrProvinceCode { get; set; }
        /// <summary>
        /// Held as a string, so any leading zeros in a postal code are kept.
        /// </summary>
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
        public string LocationQualifier { get; set; }
        public string LocationIdentifier { get; set; }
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

        public N4()
        {
            _General = new General();
            _SegmentCode = "N4";
            _SegmentSeperator = "\\";
            _DataSeperator = "*";
            _Component_Sequence = "CityName,StateOrProvinceCode,PostalCode,CountryCode,LocationQualifier,LocationIdentifier";

        }

        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }

    }
}
