/*
 * Holds the fields of one segment whose identifier prefix is "AIR" and renders them as a string by
 * handing the object to a shared General helper. Callers construct it with separators, set the
 * string properties, then call GetSegment.
 */
using System;

namespace GARLADOR.PMP
{
    public class AIR
    {
        public AIR()
        {
            _General = new General();
            this._SEGMENTIDENTIFICATION_FieldPrefix = "AIR";
        }
        /// <summary>
        /// Chains to the parameterless constructor first, so _General and the "AIR" prefix are set
        /// before the separators are stored; without that chain, GetSegment would dereference a
        /// null _General.
        /// </summary>
        public AIR(string FieldSep, string SegmentSep)
            : this()
        {
            this._FieldSeperator = FieldSep;
            this._SegmentSeperator = SegmentSep;
        }
        public string StateIssuingRxSerialNo { get; set; }
        public string StateIssuedRxSerialNo { get; set; }
        public string IDIssuingJurisdiction { get; set; }
        public string IDQualifierOfPersonDroppingOff { get; set; }
        public string IDOfPersonDroppingOff { get; set; }
        public string RelationshipOfPersonDroppingOff { get; set; }
        public string LastNameOfPersonDroppingOff { get; set; }
        public string FirstNameOfPersonDroppingOff { get; set; }
        public string LastNameOfPharmacist { get; set; }
        public string FirstNameOfPharmacist { get; set; }
        public string PickingUpIdentifierQualifier { get; set; }

        public string _FieldSeperator { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _SEGMENTIDENTIFICATION_FieldPrefix { get; set; }

        private General _General { get; set; }

        /// <summary>
        /// The caller supplies the Type, and the result is whatever _General.GetSegment returns for
        /// that type and this instance.
        /// </summary>
        public string GetSegment(Type MyType)
        {
            return this._General.GetSegment(MyType, this);
        }
    }
}
