/*
 * Holds an "RDR" segment's five string fields: a return disposition code, request and response
 * reason codes, a description and a yes/no condition code. The constructor fixes the code,
 * separators and field order, and GetSegment returns what the General helper created for this
 * object builds from it.
 */
using System;

namespace GARLADOR.Brivotor
{
    class RDR
    {
        #region Properties
        public string ReturnsDispositionCode { get; set; }
        public string ReturnRequestReasonCode { get; set; }
        public string RetrunResponseReasonCode { get; set; }
        public string Description { get; set; }
        public string YesNoConditionOrReasonCode { get; set; }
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

        public RDR()
        {
            _General = new General();
            _SegmentCode = "RDR";
            _SegmentSeperator = "\\";
            _DataSeperator = "*";
            // The order matches the declarations, with Description fourth.
            _Component_Sequence = "ReturnsDispositionCode,ReturnRequestReasonCode,RetrunResponseReasonCode,Description,YesNoConditionOrReasonCode";

        }

        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }

    }
}
