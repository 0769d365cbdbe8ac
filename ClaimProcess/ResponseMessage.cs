using System;
using System.Collections.Generic;

namespace GARLADOR.ClaimProcess
{
    /// <summary>
    /// Holds the free-text response message segment. Fields and their two-letter prefixes are plain
    /// strings, and segment text is built by General from this instance.
    /// </summary>
    public class ResponseMessage
    {
        private string _FieldSeparator;
        private string _SegmentSeparator;
        private string _GroupSeparator;
        private General _GeneralInstance;
        private string _ResponseForInvalidSegment;

        #region Constructors
        /// <summary>
        /// Create instance of <Message></c> using default values
        /// </summary>
        public ResponseMessage()
        {
            // Segment identification code for this segment. It is set first so every instance
            // carries it before any separators are assigned.
            SEGMENTIDENTIFICATION= "20";
            // Each instance owns its own General helper. GetSegment depends on it, so an object
            // must be built through one of the constructors before GetSegment is called.
            _General = new General();
            // The identification field shares the "AM" prefix with the other segment classes. Only
            // the SEGMENTIDENTIFICATION value tells the segments apart.
            _SEGMENTIDENTIFICATION_FieldPrefix = "AM";
            _MESSAGE_FieldPrefix = "F4";
        }

        /// <summary>
        /// Create instance of <Message></c> by defining tokens
        /// </summary>
        /// <param name="FieldSep">Field seperator can not be empty</param>
        /// <param name="GroupSep">Group seperator can be empty for defaults</param>
        /// <param name="SegmentSep">Segment seperator can not be empty</param>
        public ResponseMessage(string FieldSep, string GroupSep, string SegmentSep) : this()
        {
            // Chains to the default constructor first, so the codes and prefixes are set before
            // the separators are stored. No separator is checked here, and null or empty values
            // are stored as given.
            _FieldSeperator = FieldSep;
            _SegmentSeperator = SegmentSep;
            _GroupSeperator = GroupSep;
        }
        #endregion

        public string _FieldSeperator
        {
            get { return _FieldSeparator; }
            set { _FieldSeparator = value; }
        }

        public string _SegmentSeperator
        {
            get { return _SegmentSeparator; }
            set { _SegmentSeparator = value; }
        }

        public string _GroupSeperator
        {
            get { return _GroupSeparator; }
            set { _GroupSeparator = value; }
        }

        private General _General
        {
            get { return _GeneralInstance; }
            set { _GeneralInstance = value; }
        }

        public string _InValidResponseFor
        {
            get { return _ResponseForInvalidSegment; }
            set { _ResponseForInvalidSegment = value; }
        }

        /// <summary>
        /// Hands the type and this instance to General. Any prefix or separator left null reaches
        /// the helper unchanged.
        /// </summary>
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        /// <summary>
        /// AM: Segment Identification Code
        ///     COM AM1 4 0336, m, an"Refer to Data Element Dictionary for acceptable code values."
        /// 
        /// </summary>
        private string _SegmentIdentification;
        public string SEGMENTIDENTIFICATION
        {
            get { return _SegmentIdentification; }
            set { _SegmentIdentification = value; }
        }

        /// <summary>
        /// F4 (60100)
        ///     MESSAGE
        ///     	COM F4 60 63
        ///         m, an
        ///         Free-form text.
        /// </summary>
        private string _Message;
        public string MESSAGE
        {
            get { return _Message; }
            set { _Message = value; }
        }

        private string _SegmentIdentificationFieldPrefix;
        public string _SEGMENTIDENTIFICATION_FieldPrefix
        {
            get { return _SegmentIdentificationFieldPrefix; }
            set { _SegmentIdentificationFieldPrefix = value; }
        }
        private string _MessageFieldPrefix;
        public string _MESSAGE_FieldPrefix
        {
            get { return _MessageFieldPrefix; }
            set { _MessageFieldPrefix = value; }
        }
    }
}
