/*
 * Holds the elements of one ASC X12 interchange header segment as strings, one property per
 * element, with no parsing or validation of its own. The constructor tags each instance with its
 * segment code and a comma-separated list of the element property names in declared order, which
 * code outside the class can read to match segments and place element values.
 */
using System;
using System.Linq;

namespace GARLADOR.Reconcile835.Class
{
    /// <summary>
    /// Reference ASC X12 Fromat.
    /// </summary>
    class ISA
    {
        /// <summary>
        /// Each element is kept as a raw string, so dates, times, numbers and flags are neither
        /// converted nor checked here.
        /// </summary>
        public string Authorization_Information_Qualifier { get; set; }
        public string Authorization_Information { get; set; }
        public string Security_Information_Qualifier { get; set; }
        public string Security_Information { get; set; }
        public string SenderID_Qualifier { get; set; }
        public string SenderID { get; set; }
        public string ReceiveID_Qualifier { get; set; }
        public string ReceiveID { get; set; }
        public string InterchangeDate { get; set; }
        public string InterchangeTime { get; set; }
        public string RepetitionSeparator { get; set; }
        public string Interchange_Control_Version_Number { get; set; }
        public string Interchange_Control_Number { get; set; }
        public string Acknowledgment_Requested { get; set; }
        public string Interchange_Usage_Indicator { get; set; }
        public string Component_Element_Separator { get; set; }

        /// <summary>
        /// Use to quickly search and remove a segment from body Edi text.
        /// </summary>
        public string _SegmentCode { get; set; }

        /// <summary>
        /// Edi Segment Component Sequence.
        /// </summary>
        public string _Component_Sequence { get; set; }

        /// <summary>
        /// Initialize ISA Object
        /// </summary>
        public ISA()
        {
            this._SegmentCode = "ISA";
            // Names follow the same order as the sixteen properties above; reordering either one
            // without the other changes which property a position refers to.
            this._Component_Sequence = "Authorization_Information_Qualifier,Authorization_Information,Security_Information_Qualifier,Security_Information, SenderID_Qualifier,SenderID,ReceiveID_Qualifier,ReceiveID,InterchangeDate,InterchangeTime,RepetitionSeparator, Interchange_Control_Version_Number,Interchange_Control_Number,Acknowledgment_Requested,Interchange_Usage_Indicator, Component_Element_Separator";
        }
    }
}
