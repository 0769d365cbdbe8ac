// The SCRIPT Observation group: a measurement of the patient and its notes.
namespace GARLADOR.DaldeVio.Classes
{
    public class Observation
    {
        /// <summary>
        /// Measurement is created here and creates ObservationDate in turn. Any serialized
        /// Observation therefore writes Measurement and ObservationDate elements even when none of
        /// their values was set.
        /// </summary>
        public Observation()
        {
            _Measurement = new Measurement();
        }

        Measurement _Measurement;
        public Measurement Measurement { get { return _Measurement; } set { _Measurement = value; } }

        /// <summary>
        /// The notes are written only when non-null.
        /// </summary>
        string _ObservationNotes;
        public string ObservationNotes { get { return _ObservationNotes; } set { _ObservationNotes = value; } }
    }

    public class Measurement
    {
        public Measurement()
        {
            _ObservationDate = new ObservationDate();
        }

        string _Dimension;
        public string Dimension { get { return _Dimension; } set { _Dimension = value; } }

        /// <summary>
        /// Value is text, so a reading such as 72.5 is sent as the caller's string, with no numeric
        /// parsing or rounding. Its unit lives in the separate qualifier and code fields.
        /// </summary>
        string _Value;
        public string Value { get { return _Value; } set { _Value = value; } }

        ObservationDate _ObservationDate;
        public ObservationDate ObservationDate { get { return _ObservationDate; } set { _ObservationDate = value; } }

        string _MeasurementDataQualifier;
        public string MeasurementDataQualifier { get { return _MeasurementDataQualifier; } set { _MeasurementDataQualifier = value; } }

        string _MeasurementSourceCode;
        public string MeasurementSourceCode { get { return _MeasurementSourceCode; } set { _MeasurementSourceCode = value; } }

        string _MeasurementUnitCode;
        public string MeasurementUnitCode { get { return _MeasurementUnitCode; } set { _MeasurementUnitCode = value; } }
    }

    public class ObservationDate
    {
        /// <summary>
        /// The observation date is a string written verbatim. No date format is applied or checked.
        /// </summary>
        string _Date;
        public string Date { get { return _Date; } set { _Date = value; } }
    }
}
