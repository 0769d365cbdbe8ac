/*
 * Carries three values for an SI segment and produces its text through a private General helper
 * created in the constructor. That helper is given both the supplied Type and this object.
 */
using GARLADOR.Brivotor;
using System;

namespace GARLADOR.Brivotor
{
    class SI
    {
        public string AgencyQualifierCode
        {
            get;
            set;
        }

  

        public string ServiceCharacteristicsQualifier
        {
            get;
            set;
        }

        public string ProductServiceID
        {
            get;
            set;
        }

        private General _General { get; set; }

        /// <summary>
        /// Creates the SI segment.
        /// </summary>
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        public string _SegmentCode { get; set; }
        public string _Component_Sequence { get; set; }

        public SI()
        {
            _General = new General();
            _SegmentCode = "SI";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";
            // The comma-separated property names give the field order, with AgencyQualifierCode
            // first and ProductServiceID last. Each entry repeats a property name exactly as
            // written.
            _Component_Sequence = "AgencyQualifierCode,ServiceCharacteristicsQualifier,ProductServiceID";
        }

        public string _DataSeperator { get; set; }

        public string _SegmentSeperator { get; set; }
    }

}
