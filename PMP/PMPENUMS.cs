using System;

namespace GARLADOR.PMP
{
    #region Enum for Field Types

    #region Record Specific Enumerations
    /// <summary>
    /// Unlike the other enums here, this one starts at 0: NewRecord 0, Revise 1, Void 2.
    /// </summary>
    public enum ReportingStatus // Status of Dispense Status Report
    {
        NewRecord, // New Record
        Revise, // Record Revise
        Void // Record Deleted
    }
    public enum SpeciesCode // Patient type
    {
        Human = 1, // Human
        VeterinaryPatient // Veterinary Patient
    }
    /// <summary>
    /// Values run from 1 to 5 in declaration order.
    /// </summary>
    public enum TransactionType // Type of transaction
    {
        SendRequest = 1, // Send request
        Acknowledgment, // Acknowledgement
        ErrorReceiving, // Error in receiving
        Void, // Void prior request 
        ReverseResend // Reverse and resend prior dispense record
    }
    public enum FieldDataType // Data type of the field
    {
        /// <summary>
        /// The following members take 2 and 3.
        /// </summary>
        x = 1, //AlphaNumeric
        Nine, // Number
        XsdDateTime // DateTime
    }
    public enum PatientLocationCode // Patient location
    {
        Home = 1, // Home
        IntermediaryCare, // Intermediary Care (assisted living)
        // Rural Health Clinic
        NursingHome, // Skilled Care Facility
        ExtendedCare, // Skilled Care Facility
        RestHome, // Skilled Care Facility
        BoardingHome, // Skilled Care Facility
        SkilledCareFacility, //  Skilled Care Facility
        SubAcuteCareFacility, //  Skilled Care Facility 
        /// <summary>
        /// Set explicitly to 10, so no member has the value 9. Outpatient follows as 11 and Hospice
        /// as 12.
        /// </summary>
        AcuteCareFacility = 10, // Acute Care Facility included Hospital, Behavioural Health/Psychiatric Facility,Outpatient Hospital, 
        // Emergency  Room/ Skilled Care Facility
        Outpatient, // Outpatient-Not Hospital based-Provider administered drugs at 
        // Community Mental Health Center/Correctional Institutions/Outpatient department
        // of physician or dentist office/ Urgent care clinic
        Hospice, // Hospice
        /// <summary>
        /// Unknown and Other jump to 98 and 99.
        /// </summary>
        Unknown=98, // Unknown
        Other=99 // Other : fill in specific location in Medicinal information segment
    }

    public enum ProductIDQualifier
    {
	    NDC = 1,  // National Drug Code
	    UPC = 2,  // Universal Product Code
	    HRI = 3,  // Health related item code assigned by manufacturer,labeller, distributor in health care industry
	    // hospitals,nursing homes and supply catalogues are the source of HRI.
	    UPN = 4,  // Universal Product Number - Universal code for medical/Surgical products
        DIN = 5,  // Drug identification number 
        Compound= 6 // Compound, the "06" that a compound's dispensing record carries
    }
    public enum DispenseTransmissionStatus // Status of a dispense record sent again
    {
        Report = 1 // Revised record
    }
    #endregion

    #endregion
}
