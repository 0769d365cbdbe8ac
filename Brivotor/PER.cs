/*
 * Represents a "PER" segment with five string fields: contact function, name, communication number
 * qualifier, communication number and an enquiry reference. The constructor sets the code,
 * separators and field order, and GetSegment relies on the General instance the constructor
 * creates.
 */
using System;

namespace GARLADOR.Brivotor
{
    class PER
    {
        #region Properties
        public string ContactFunctionCode { get; set; }
        public string Name { get; set; }
        public string CommunicationNumberQualifier { get; set; }
        /// <summary>
        /// The number is a string, so characters such as "+" or spaces are kept exactly as
        /// assigned.
        /// </summary>
        public string CommunicationNumber { get; set; }
        public string ContactEnquiryReference { get; set; }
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

        public PER()
        {
            _General = new General();
            _SegmentCode = "PER";
            _SegmentSeperator = "\\";
            _DataSeperator = "*";
            _Component_Sequence = "ContactFunctionCode,Name,CommunicationNumberQualifier,CommunicationNumber,ContactEnquiryReference";

        }
        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }


    }
}
