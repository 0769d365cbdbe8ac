/*
 * Groups the segments that describe one dispensed prescription and builds each of them with the
 * same field and segment separators.
 */
namespace GARLADOR.PMP
{
    public class PatientDetails
    {
        public Patient Patient;
        public DispensingRecord DispensingRecord;
        public Prescriber Prescriber;
        public CDIDetails CDIDetails;
        /// <summary>
        /// The constructor does not create ArrCDIDetails, so it stays null until assigned;
        /// CDIDetails.GetSegment turns a null array into an empty string.
        /// </summary>
        public CDIDetails[] ArrCDIDetails;
        public AIR AIR;

        public PatientDetails(string  FieldSeperator, string SegmentSeperator)
        {
         this._FieldSeperator = FieldSeperator;
         this._SegmentSeperator = SegmentSeperator;
         this.Patient          = new Patient(FieldSeperator, SegmentSeperator);
         this.DispensingRecord = new DispensingRecord(FieldSeperator, SegmentSeperator);
         this.Prescriber       = new Prescriber(FieldSeperator, SegmentSeperator);
         this.CDIDetails       = new CDIDetails(FieldSeperator, SegmentSeperator);
         this.AIR              = new AIR(FieldSeperator, SegmentSeperator);
        }
        public string _FieldSeperator { get; set; }
        public string _SegmentSeperator { get; set; }


    }
}
