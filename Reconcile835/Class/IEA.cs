using System;
using System.Linq;

namespace GARLADOR.Reconcile835.Class
{
    class IEA
    {
        /// <summary>
        /// Number of Included Functional Groups
        /// </summary>
        public string Number_of_Included_Functional_Groups { get; set; }
        /// <summary>
        /// Interchange Control Number
        /// </summary>
        public string Interchange_Control_Number { get; set; }

        /// <summary>
        /// Use to quickly search and remove a segment from body Edi text.
        /// </summary>
        public string _SegmentCode { get; set; }

        /// <summary>
        /// Edi Segment Component Sequence.
        /// </summary>
        public string _Component_Sequence { get; set; }

        /// <summary>
        /// Initialize IEA Object
        /// </summary>
        public IEA()
        {
            // The segment code is the record's leading identifier, used to locate this trailer in
            // the body text.
            this._SegmentCode = "IEA";
            // The names are listed in the order the elements appear after the segment code, so
            // reordering this string changes which value each property receives.
            this._Component_Sequence = "Number_of_Included_Functional_Groups,Interchange_Control_Number";
        }
    }
}
