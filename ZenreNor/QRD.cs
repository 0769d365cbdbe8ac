/*
 * Holds the twelve string fields of a QRD query segment plus its rendering settings. On
 * construction a General helper is created and used to read five separators from configuration,
 * the code is set to "QRD", and the field names are stored in order joined by '#'. GetSegment
 * gives the helper the type and this object and returns what it builds.
 */
using System;

namespace GARLADOR.ZenreNor
{
    public class QRD
    {
        private string _segment_code;
        public string QueryDateTime { get; set; }
        public string QueryFormatCode { get; set; }
        public string QueryPriority { get; set; }
        public string QueryID { get; set; }
        public string DeferredResponseType { get; set; }
        public string DefRespDateTime { get; set; }
        public string QuantityLimitedRequest { get; set; }
        public string WhoSubjectFilter { get; set; }
        public string WhatSubjectFilter { get; set; }
        public string WhatDeptDataCode { get; set; }
        public string WhatDataCdValueQua { get; set; }
        public string QueryResultLevel { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _FieldSeperator { get; set; }
        public string _ComponentSeperator { get; set; }
        public string _SubComponentSeperator { get; set; }
        public string _RepetitionSeperator { get; set; }

        /// <summary>
        /// Plain wrapper over _segment_code with no validation; a caller may set any string,
        /// including null.
        /// </summary>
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
            // Passes this instance as a reference, so the helper sees the property values current
            // at the time of the call.
            return _General.GetSegment(MyType, this);
        }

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

        public QRD()
        {
            // Must come first, because the five ReadConfig calls below go through this helper.
            _General = new General();
            _SegmentCode = "QRD";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _FieldSeperator = _General.ReadConfig("FieldSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            _SubComponentSeperator = _General.ReadConfig("SubComponentSep");
            _RepetitionSeperator = _General.ReadConfig("RepetitionSep");
            // Twelve names; split on '#', QueryDateTime is index 0, QueryID is index 3 and
            // QueryResultLevel is index 11.
            _Component_Sequence = "QueryDateTime#QueryFormatCode#QueryPriority#QueryID#DeferredResponseType#DefRespDateTime#QuantityLimitedRequest#WhoSubjectFilter#WhatSubjectFilter#WhatDeptDataCode#WhatDataCdValueQua#QueryResultLevel";
        }
    }
}
