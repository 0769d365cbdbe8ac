// The SCRIPT segment UIB of the Rx transfer messages: interchange header: syntax, transaction reference, sender, recipient, date and time, test indicator.
using System;

namespace GARLADOR.DaldeVio
{
    /// <summary>
    /// The elements in the order of _Component_Sequence ('#' between the segment's data elements, ',' between the
    /// components of one; an empty name keeps an unused component's place).
    /// </summary>
    public class UIB
    {
        /// <summary>
        /// _SegmentCode is fixed to "UIB" by the constructor, and every data property stays null
        /// until a caller assigns it. Lowercase names such as syntaxidentifier and
        /// Initiatorreferenceidentifier appear in _Component_Sequence spelled exactly as declared,
        /// so renaming a property means changing that string the same way.
        /// </summary>
        public string _SegmentCode { get; set; }
        public string syntaxidentifier { get; set; }
        public string SyntaxVersionNumber { get; set; }
        public string TransactionControlReference { get; set; }
        public string Initiatorreferenceidentifier { get; set; }
        public string ControlAgencyCodedTertiaryIdentifier { get; set; }
        /// <summary>
        /// Sender and recipient are data elements 6 and 7. Each has four components: level one, its
        /// code qualifier, level two and level three.
        /// </summary>
        public string SenderIdentificationLevelOne { get; set; }
        public string LevelOneIdentificationCodeQualifier { get; set; }
        public string SenderIdentificationLevelTwo { get; set; }
        public string SenderIdentificationLevelThree { get; set; }
        public string RecipientIdentificationLevelOne { get; set; }
        public string RecipientLevelOneIdentificationCodeQualifier { get; set; }
        public string RecipientIdentificationLevelTwo { get; set; }
        public string RecipientIdentificationLevelThree { get; set; }
        /// <summary>
        /// Date and EventTime are the two components of data element 8.
        /// </summary>
        public string Date { get; set; }
        public string EventTime { get; set; }
        /// <summary>
        /// TestIndicator is data element 10, placed after one empty element.
        /// </summary>
        public string TestIndicator { get; set; }

        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _ComponentSeperator { get; set; }
        public string _RepeatSeperator { get; set; }
        public string _ReleaseSeperator { get; set; }
        public string _DecimalSeperator { get; set; }
        private General _General { get; set; }

        /// <summary>
        /// Passes MyType and this instance unchanged to the helper and returns its text; nothing
        /// here checks that MyType is the instance's own type.
        /// </summary>
        public string GetSegment(System.Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        public string _Component_Sequence { get; set; }

        public UIB()
        {
            _General = new General();
            _SegmentCode = "UIB";
            _SegmentSeperator = _General.ReadConfig("SegmentSep");
            _DataSeperator = _General.ReadConfig("DataSep");
            _DecimalSeperator = _General.ReadConfig("DecimalSep");
            _RepeatSeperator = _General.ReadConfig("RepeatSep");
            _ReleaseSeperator = _General.ReadConfig("ReleaseSep");
            _ComponentSeperator = _General.ReadConfig("ComponentSep");
            // Splitting on '#' gives ten data elements, and elements 2, 4, 5 and 9 are empty names
            // that only keep their positions. For example, the "###" after the transaction
            // reference leaves elements 4 and 5 empty, so the sender lands in element 6. Dropping
            // one '#' there would move the sender, recipient, date and test indicator each one
            // element earlier.
            _Component_Sequence = "syntaxidentifier,SyntaxVersionNumber##TransactionControlReference,Initiatorreferenceidentifier,ControlAgencyCodedTertiaryIdentifier###SenderIdentificationLevelOne,LevelOneIdentificationCodeQualifier,SenderIdentificationLevelTwo,SenderIdentificationLevelThree#RecipientIdentificationLevelOne,RecipientLevelOneIdentificationCodeQualifier,RecipientIdentificationLevelTwo,RecipientIdentificationLevelThree#Date,EventTime##TestIndicator";
        }
    }
}
