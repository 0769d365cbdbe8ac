/*
 * Holds one compound drug ingredient record, prefixed "CDI", and renders a whole list of such
 * records into a single string through the General helper. Unlike the other segment classes, its
 * GetSegment works on an array passed in rather than on the instance itself.
 */
using System;

namespace GARLADOR.PMP
{
    public class CDIDetails
    {
        public CDIDetails()
        {
            _General = new General();
            this._SEGMENTIDENTIFICATION_FieldPrefix = "CDI";
        }
        public CDIDetails(string FieldSep, string SegmentSep)
            : this()
        {
            this._FieldSeperator = FieldSep;
            this._SegmentSeperator = SegmentSep;
        }

        public string CompoundDrugIngredientSequenceNo { get; set; }
        public string ProductIDQualifier { get; set; }
        public string ProductID { get; set; }
        public string ComponentIngredientQuantity { get; set; }
        public string CompoundDrugDosageUnitsCode { get; set; }
        public string DEAScheduleStateDesignationofEachIngredient { get; set; } 

        public string _FieldSeperator { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _SEGMENTIDENTIFICATION_FieldPrefix { get; set; }

        private General _General { get; set; }

        /// <summary>
        /// Appends each element's segment in array order, and a null or empty array yields an empty
        /// string. Only this instance's _General is used, so its own property values are never
        /// passed to the helper.
        /// </summary>
        public string GetSegment(CDIDetails[] arr, Type MyType)
        {
            string str = "";
            if (arr != null)
            {
                foreach (CDIDetails ob in arr)
                {
                    str += this._General.GetSegment(MyType, ob);
                }
            }
            return str;
        }
    }
}
