/*
 * Describes an SLN segment with nine string values and renders it by handing this object and a
 * Type to a General helper. The constructor sets the segment code, a backslash segment separator,
 * an asterisk data separator and the field order. Every value stays a string, so any number
 * formatting must happen before assignment.
 */
using GARLADOR.Brivotor;
using System;

namespace GARLADOR.Brivotor
{
    class SLN
    {
        public string AssignIdentification
        {
            get;
            set;
        }

        public string RelationshipCode
        {
            get;
            set;
        }

        public string Quantity
        {
            get;
            set;
        }

        public string CompositeUnitOfMesure
        {
            get;
            set;
        }



        public string UnitPrice
        {
            get;
            set;
        }

        public string BasisOfUnitPriceCode
        {
            get;
            set;
        }

        /// <summary>
        /// This is a separate property from RelationshipCode, whose name differs only in the case
        /// of one letter; C# keeps the two apart.
        /// </summary>
        public string RelationShipCode
        {
            get;
            set;
        }

        public string ProductServiceIDQualifier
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
        /// Creates the SLN segment.
        /// </summary>
        public string GetSegment(Type MyType)
        {
            return _General.GetSegment(MyType, this);
        }

        public string _SegmentCode { get; set; }
        public string _Component_Sequence { get; set; }

        public SLN()
        {
            _General = new General();
            _SegmentCode = "SLN";
            _SegmentSeperator = @"\";
            _DataSeperator = "*";
            // Both relationship properties appear here, as the second and seventh of the nine
            // entries.
            _Component_Sequence = "AssignIdentification,RelationshipCode,Quantity,CompositeUnitOfMesure,UnitPrice,BasisOfUnitPriceCode,RelationShipCode,ProductServiceIDQualifier,ProductServiceID";
        }

        public string _DataSeperator { get; set; }

        public string _SegmentSeperator { get; set; }
    }

}
