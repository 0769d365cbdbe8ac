/*
 * Holds one "MSG" segment: free-form message text, a printer carriage control code and a number.
 * Each is a string behind a private backing field whose accessors only pass the value through. The
 * constructor fills in the code, separators and field order, and GetSegment forwards this instance
 * and the given type to the General object it created.
 */
using System;

namespace GARLADOR.Brivotor
{
    class MSG
    {
        #region Properties
        /// <summary>
        /// The message text is kept exactly as given. Nothing here removes "*" or backslash
        /// characters, the two separators set in the constructor.
        /// </summary>
        private string freeFormMessageText;
        public string FreeFormMessageText
        {
            get
            {
                return freeFormMessageText;
            }
            set
            {
                freeFormMessageText = value;
            }
        }

        private string printerCarrigeControlCode;
        public string PrinterCarrigeControlCode
        {
            get
            {
                return printerCarrigeControlCode;
            }
            set
            {
                printerCarrigeControlCode = value;
            }
        }

        private string number;
        public string Number
        {
            get
            {
                return number;
            }
            set
            {
                number = value;
            }
        }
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

        public MSG()
        {
            _General = new General();
            _SegmentCode = "MSG";
            _SegmentSeperator = "\\";
            _DataSeperator = "*";
            // Three names in declared order, with FreeFormMessageText first.
            _Component_Sequence = "FreeFormMessageText,PrinterCarrigeControlCode,Number";
        }

        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }

    }
}
