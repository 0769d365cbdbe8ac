/*
 * Holds one patient's identifying and demographic fields, prefixed "PAT", rendered through the
 * General helper. Date of birth is the only non-string value: it is kept as the DateTime _DOB and
 * exposed as a year-month-day string through DATEOFBIRTH, whose setter parses the string and whose
 * getter formats it.
 */
using System;

namespace GARLADOR.PMP
{
    public class Patient
    {
        public Patient()
        {
            _General = new General();
            _SEGMENTIDENTIFICATION_FieldPrefix = "PAT";
        }
        public Patient(string FieldSep, string SegmentSep)
            : this()
        {
            this._FieldSeperator = FieldSep;
            this._SegmentSeperator = SegmentSep;
        }
        public string PatientIdentifier { get; set; }
        public string IDQualifier { get; set; }
        public string PatientID { get; set; }
        public string IDQualifierOfAdditionalPatientIdentifier { get; set; }
        public string AdditionalPatientIDQualifier { get; set; }
        public string AdditionalID { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string NamePrefix { get; set; }
        public string NameSuffix { get; set; }
        public string AddressInformation1 { get; set; }
        public string AddressInformation2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZIP { get; set; }
        public string Phone { get; set; }
        public string DATEOFBIRTH
        {
            get
            {
                // An unset _DOB is DateTime's default with year 1, so the 1700 cutoff makes an
                // unassigned birth date come out as an empty string. Otherwise the year, month and
                // day are each passed to AddStringToLeft with widths 4, 2 and 2 and "0", and the
                // results are concatenated.
                if  (this._DOB.Year > 1700)
                    return _General.AddStringToLeft(this._DOB.Year.ToString(),     4, "0") +
                           _General.AddStringToLeft(this._DOB.Month.ToString(),    2, "0") +
                           _General.AddStringToLeft(this._DOB.Day.ToString(),      2, "0");
                else 
                    return string.Empty; 
            }
            set
            {
                // Reads the value as yyyyMMdd by fixed positions, so "19850312" gives year 1985,
                // month 3, day 12. A null value throws on ToString, fewer than eight characters
                // throws in Substring, non-digits throw in Convert.ToInt32, and an impossible
                // month or day throws in the DateTime constructor.
                this._DOB = new DateTime(Convert.ToInt32(value.ToString().Substring(0, 4)), Convert.ToInt32(value.ToString().Substring(4, 2)), Convert.ToInt32(value.ToString().Substring(6, 2)));
            }
        }



        public string GenderCode { get; set; }
        public string SpeciesCode { get; set; }
        public string PatientLocationCode { get; set; }
        public string Country { get; set; }
        public string NameofAnimal { get; set; }
        public string PatientPreferredLastName { get; set; }
        public string PatientPreferredFirstName { get; set; }
        public string PatientRaceCategory { get; set; }
        public string PatientEthnicity { get; set; }
        public string VeterinarySpeciesCode { get; set; }
        public string AnimalLocation { get; set; }

        public string _FieldSeperator { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _SEGMENTIDENTIFICATION_FieldPrefix { get; set; }
        /// <summary>
        /// _DOB is public, so it can be set directly without going through the string parsing in
        /// DATEOFBIRTH.
        /// </summary>
        public DateTime _DOB { get; set; }

        private General _General { get; set; }

        public string GetSegment(Type MyType)
        {
            return this._General.GetSegment(MyType, this);
        }
    }
}
