/*
 * Builds an eligibility verification request from patient and insurance rows read through
 * ClsGeneral, and checks each segment against rule rows from rx_claimrequestreport before
 * returning General's message text. The constructor reads separators from configuration and
 * creates default segment objects, which ValidateRequest then checks. GenerateRequest replaces
 * TransactionHeader, creates ProviderInfo and BeneficiaryInformationUpdate, and fills them from
 * tables found by the public insuranceid field. CountryCode and Addresstype must also be set
 * before that call. Transmission and the parsing and writing of requests and responses are handed
 * on unchanged to ClaimTransmit and General.
 */
using System;
using System.Data;
using System.IO;
using System.Collections;
using GARLADOR.ClaimProcess;
using GARLADOR.ClaimProcess.Classes;
using GlobalData;


namespace GARLADOR.ClaimProcess
{
    /// <summary>
    /// Summary description for EligibilityVerificationProcess
    /// </summary>
    public class EligibilityVerificationProcess
    {

        /// <summary>
        /// Shared helper for reading configuration, reading fields from tables, validating segments
        /// and parsing messages.
        /// </summary>
        private General _General { get; set; }
        public MessageDestination TransactionHeader;
        public Insurance Insurance;
        public Patient Patient;
        public Pharmacy Pharmacy;
        public Prescriber Prescriber;
        public AdditionalDocInfo AdditionalDocInfo;

        /// <summary>
        /// Read once in the constructor from the configuration keys SegSep, FieldSep and GroupSep,
        /// and then handed to each segment object.
        /// </summary>
        private String SegmentSeperator, FieldSeperator, GroupSeperator;

        public BeneficiaryInformationUpdate BeneficiaryInformationUpdate;
        public ProviderInfo ProviderInfo;

        /// <summary>
        /// Database access object, built from the connection string. It also supplies the server
        /// date.
        /// </summary>
        private ClsGeneral gen { get; set; }

        /// <summary>
        /// RefreshRxData fills these tables on each GenerateRequest. DtInsuranceMaster is replaced
        /// only when a plan row exists, so otherwise it keeps the previous call's table, or null on
        /// the first call.
        /// </summary>
        DataTable DtRx = null;
        DataTable DtInsurancePlan = null;
        DataTable DtInsuranceMaster = null;
        DataTable dtSSMaster = null;
        /// <summary>
        /// Holds the most recent ValidateSegment result. It is non-empty only when a segment failed
        /// its rules.
        /// </summary>
        String msg = "";

        /// <summary>
        /// Set by the caller before GenerateRequest. CountryCode and Addresstype are copied into
        /// the beneficiary segment as they are, and insuranceid selects the RX_InsurancePlan row.
        /// </summary>
        public String CountryCode = "";
        public String insuranceid = "";
        public String patientid = "";
        public String Addresstype = "";

        public EligibilityVerificationProcess(string ConnectionString)
        {
            _General = new General();
            // gen has to exist before the header's server date is read a few lines below.
            gen = new ClsGeneral(ConnectionString);
            SegmentSeperator = _General.ReadConfig("SegSep");
            FieldSeperator = _General.ReadConfig("FieldSep");
            GroupSeperator = _General.ReadConfig("GroupSep");
            this.TransactionHeader = new MessageDestination();
            this.TransactionHeader._ServerDate = gen.ServerDate();

            this.Insurance = new Insurance(FieldSeperator, GroupSeperator, SegmentSeperator);
            this.Patient = new Patient(FieldSeperator, GroupSeperator, SegmentSeperator);
            this.Pharmacy = new Pharmacy(FieldSeperator, GroupSeperator, SegmentSeperator);
            this.Prescriber = new Prescriber(FieldSeperator, GroupSeperator, SegmentSeperator);

            this.AdditionalDocInfo = new AdditionalDocInfo(FieldSeperator, GroupSeperator, SegmentSeperator);


            // These defaults live only on the constructor's header. GenerateRequest swaps in a new
            // MessageDestination, so they are lost after that call.
            this.TransactionHeader.VERSIONNUMBER = "D0";
            this.TransactionHeader.TRANSACTIONCODE = _General.GetVersionCode(BillingType.EligibilityVerification);
            this.TransactionHeader.ProviderSoftwareId = "01";
            this.Pharmacy.PROVIDERIDQUALIFIER = "05";
       }


        /// <summary>
        /// Checks the objects in a fixed order and stops at the first gap. It returns that gap's
        /// text in upper case, or "1" when nothing is missing. For example, an empty IIN gives
        /// "TRANSACTIONHEADER IIN MISSING", and Patient checks keep their tabs, as in
        /// "PATIENT\tPATIENTGENDERCODE\t MISSING".
        /// </summary>
        public String ValidateRequest()
        {
            try
            {
                if ((this) == null) return ("EligibilityVerificationProcess Missing").ToUpper();
                if ((this.TransactionHeader) == null) return ("TransactionHeader Missing").ToUpper();
                if ((this.Insurance) == null) return ("Insurance Missing").ToUpper();
                if ((this.Patient) == null) return ("Patient Missing").ToUpper();
                if ((this.Pharmacy) == null) return ("Pharmacy Missing").ToUpper();
                if ((this.Prescriber) == null) return ("Prescriber Missing").ToUpper();
                if ((this.AdditionalDocInfo) == null) return ("AdditionalInfo Missing").ToUpper();

                if (String.IsNullOrEmpty(this.TransactionHeader.IIN)) return ("TransactionHeader IIN Missing").ToUpper();
                if (String.IsNullOrEmpty(this.TransactionHeader.VERSIONNUMBER)) return ("TransactionHeader VERSIONRELEASENUMBER Missing").ToUpper();
                if (String.IsNullOrEmpty(this.TransactionHeader.TRANSACTIONCODE)) return ("TransactionHeader TRANSACTIONCODE Missing").ToUpper();
                if (String.IsNullOrEmpty(this.TransactionHeader.ProviderSoftwareId)) return ("TransactionHeader SERVICEPROVIDERID Missing").ToUpper();


                if (String.IsNullOrEmpty(this.Patient.SEGMENTIDENTIFICATION)) return "Patient\tSEGMENTIDENTIFICATION\t Missing".ToUpper();
                if (String.IsNullOrEmpty(this.Patient.PATIENTGENDERCODE)) return "Patient\tPATIENTGENDERCODE\t Missing".ToUpper();
                if (String.IsNullOrEmpty(this.Patient.PATIENTFIRSTNAME)) return "Patient\tPATIENTFIRSTNAME\t Missing".ToUpper();
                if (String.IsNullOrEmpty(this.Patient.PATIENTLASTNAME)) return "Patient\tPATIENTLASTNAME\t Missing".ToUpper();


                if (String.IsNullOrEmpty(this.Pharmacy.SEGMENTIDENTIFICATION)) return "Pharmacy\tSEGMENTIDENTIFICATION\t Missing".ToUpper();

                return "1";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reduces a value to digits that are safe to splice into SQL text. " 0042 " is trimmed and
        /// parsed to "42". Anything long.TryParse rejects, such as "12a", null or text beyond the
        /// long range, becomes the literal NULL, so the equality test matches no row.
        /// </summary>
        private static String ToSqlNumber(String value)
        {
            long number;
            if (value != null && long.TryParse(value.Trim(), out number)) return number.ToString();
            return "NULL";
        }

        /// <summary>
        /// The order matters: the plan row comes first, its Patientid picks the patient row, and
        /// its Plan_ID picks the insurance master row. Only the first row of each table is used.
        /// DOB is also converted with style 112 in the patient query, so it comes back as yyyymmdd
        /// text.
        /// </summary>
        private void RefreshRxData()
        {
            DtInsurancePlan = gen.ReturnDataTable("Select * from RX_InsurancePlan Where RecordID = " + ToSqlNumber(insuranceid));
            DtRx = gen.ReturnDataTable("Select convert(varchar(50),DOB, 112) as DOB , * from Rx_patient Where RecordID = " + ToSqlNumber(_General.GetDataField(DtInsurancePlan, "Patientid", 0)));
            if (DtInsurancePlan.Rows.Count > 0)
            {
                DtInsuranceMaster = gen.ReturnDataTable("Select * from RX_Insurance Where RecordID = " + ToSqlNumber(_General.GetDataField(DtInsurancePlan, "Plan_ID", 0)));
            }
        }

        /*

        This routine is responsible to create Eligibility and Benefit Verification by using the fields for data from the Rx tables,
        validating each segment before the message is returned

        */
        public String GenerateRequest()
        {
            try
            {

                // Fresh objects on every call, so values left over from a previous request are not
                // carried into this one.
                TransactionHeader = new MessageDestination();
                BeneficiaryInformationUpdate = new BeneficiaryInformationUpdate();
                this.ProviderInfo = new ProviderInfo();
                // RX_Master acts as a lookup from record IDs to codes, used below for relation,
                // gender and state.
                DataTable dtCT = gen.ReturnDataTable("Select * from RX_Master");
                RefreshRxData();


                // Header values come from the insurance master row. TRANSACTIONCODE is fixed at
                // "40" here, unlike the value the constructor took from GetVersionCode.
                TransactionHeader.IIN = _General.GetDataField(DtInsuranceMaster, "Plan_Bin", 0);
                TransactionHeader.VERSIONNUMBER = _General.GetDataField(DtInsuranceMaster, "VERSIONNUMBER", 0);
                TransactionHeader.TRANSACTIONCODE = "40";
                TransactionHeader.ProviderSoftwareId = _General.GetDataField(DtInsuranceMaster, "Software_Vendor_Id", 0);
                TransactionHeader.ProviderSoftwareVersion = _General.GetDataField(DtInsuranceMaster, "ProviderSoftwareVersion", 0);
                TransactionHeader.ActiveDeviceId = _General.GetDataField(DtInsuranceMaster, "ActiveDeviceId", 0);
                // The rule rows for this class drive the validation. If there are no rows, the
                // segment is not checked at all. A non-empty message aborts the whole request by
                // throwing.
                dtSSMaster = gen.ReturnDataTable("select * from rx_claimrequestreport where class='MessageDestination'");
                if (dtSSMaster.Rows.Count > 0)
                {
                    msg = _General.ValidateSegment(TransactionHeader.GetType(), TransactionHeader, dtSSMaster);
                    if (msg != "")
                    {
                        throw new Exception(msg + "\r\n Electronic Refill could not be send..!!");
                    }
                    dtSSMaster = null;
                }

                this.ProviderInfo.PharmacyIdCode = _General.GetDataField(DtInsuranceMaster, "Processor_Control", 0);
                // Builds a six-character yyMMdd date from GlobalVariables.CurrentDate, left-padded
                // with zeros. Month 3, day 5 of a year whose last two digits are 24 gives "24" +
                // "03" + "05" = "240305".
                this.ProviderInfo.ProviderTransDate = _General.AddStringToLeft(GlobalVariables.CurrentDate.ToString("yy"), 2, "0") + _General.AddStringToLeft(GlobalVariables.CurrentDate.Month.ToString(), 2, "0") + _General.AddStringToLeft(GlobalVariables.CurrentDate.Day.ToString(), 2, "0");
                // The trace number is the patient's record ID.
                this.ProviderInfo.TraceNumber = _General.GetDataField(DtRx, "Recordid", 0);
                dtSSMaster = gen.ReturnDataTable("select * from rx_claimrequestreport where class='ProviderInfo'");
                if (dtSSMaster.Rows.Count > 0)
                {
                    msg = _General.ValidateSegment(ProviderInfo.GetType(), ProviderInfo, dtSSMaster);
                    if (msg != "")
                    {
                        throw new Exception(msg + "\r\n Electronic Refill could not be send..!!");
                    }
                    dtSSMaster = null;
                }

                BeneficiaryInformationUpdate.CarrierId = _General.GetDataField(DtInsurancePlan, "CarrierId", 0);
                BeneficiaryInformationUpdate.GroupNumorCode = _General.GetDataField(DtInsurancePlan, "GroupNo", 0);
                BeneficiaryInformationUpdate.ClientIdorCode = _General.GetDataField(DtInsurancePlan, "CardID", 0);
               

                BeneficiaryInformationUpdate.PatientCode = _General.GetDataField(DtInsurancePlan, "PersonCode", 0);
                BeneficiaryInformationUpdate.PatientDOB = _General.GetDateField(DtRx, "DOB", 0);
                BeneficiaryInformationUpdate.CardHolderId = _General.GetDataField(DtInsurancePlan, "Cardholder_Name", 0);
                // The Relation record ID is translated to its TransmitCode through the RX_Master
                // lookup. State is handled the same way further down.
                BeneficiaryInformationUpdate.Relationship = _General.SearchDataField(dtCT, "RecordID", _General.GetDataField(DtInsurancePlan, "Relation", 0), "TransmitCode", "0");
                // Names are passed through RemoveSpecialCharac with 12 for the first name and 15
                // for the last name.
                BeneficiaryInformationUpdate.PatientFirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "FName", 0),12);
                BeneficiaryInformationUpdate.PatientLastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "LName", 0), 15);
                BeneficiaryInformationUpdate.ProvincialHealthcareId = _General.GetDataField(DtRx, "SocialSecurityNo", 0);
                // Gender stays empty unless the RX_Master Code for the patient's Gender ID matches
                // Male or Female, ignoring case. Any other code leaves it empty.
                BeneficiaryInformationUpdate.PatientGender = "";
                if (_General.SearchDataField(dtCT, "RecordID", _General.GetDataField(DtRx, "Gender", 0), "Code", "").ToUpper() == ("Male").ToUpper())
                {
                    BeneficiaryInformationUpdate.PatientGender = "M";
                }
                else if (_General.SearchDataField(dtCT, "RecordID", _General.GetDataField(DtRx, "Gender", 0), "Code", "").ToUpper() == ("Female").ToUpper())
                {
                    BeneficiaryInformationUpdate.PatientGender = "F";
                }
               

                BeneficiaryInformationUpdate.BeneficiaryAddressLine1 = _General.GetDataField(DtRx, "Address", 0);
                BeneficiaryInformationUpdate.BeneficiaryAddressLine2 = _General.GetDataField(DtRx, "Addressline2", 0);
                BeneficiaryInformationUpdate.CityorMunicipality = _General.GetDataField(DtRx, "City", 0);
                BeneficiaryInformationUpdate.ProvinceorStateCode = _General.SearchDataField(dtCT, "RecordID", _General.GetDataField(DtRx, "State", 0), "TransmitCode", "0");
                BeneficiaryInformationUpdate.PostalZIPCode = _General.GetDataField(DtRx, "ZIP", 0);
                BeneficiaryInformationUpdate.CountryCode = CountryCode;
                BeneficiaryInformationUpdate.AddressType = Addresstype;
               
                


                // This is the last validation. The segment objects built above are checked here
                // but are not turned into text in this method.
                dtSSMaster = gen.ReturnDataTable("select * from rx_claimrequestreport where class='BeneficiaryInformationUpdate'");
                if (dtSSMaster.Rows.Count > 0)
                {
                    msg = _General.ValidateSegment(BeneficiaryInformationUpdate.GetType(), BeneficiaryInformationUpdate, dtSSMaster);
                    if (msg != "")
                    {
                        throw new Exception(msg + "\r\n Electronic Refill could not be send..!!");
                    }
                    dtSSMaster = null;
                }

                
                // Returns General's Messagesegment as it stands once all validations have passed.
                return _General.Messagesegment;
                

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Transmit Message to Insurance
        /// </summary>
        /// <param name="Request"></param>
        /// <param name="FilePath"></param>
        /// <param name="ActiveTransmission"></param>
        /// <returns></returns>
        public String TransmitRequest(String Request, String FilePath, String ActiveTransmission)
        {
            try
            {
                // A new ClaimTransmit is made for each call, and the request text, file path and
                // transmission flag are passed through unchanged.
                ClaimTransmit trans = new ClaimTransmit();
                
                return trans.TransmitRSIClaim(Request, FilePath, ActiveTransmission);
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }




        /// <summary>
        /// Update Response Segment in COB Table
        /// </summary>
        /// <param name="Response"></param>
        public ArrayList ExtactResponse1(String Response)
        {
            try
            {
                
                // Parsing happens entirely in General. The return value is the ArrayList it
                // produces.
                return _General.ExtactResponse1(Response);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update Response Segment in Claim Table
        /// </summary>
        /// <param name="Response"></param>
        public ArrayList ExtactResponse(String Response)
        {
            try
            {
                return _General.ExtactResponse(Response);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update Request Segment in COB Table
        /// </summary>
        /// <param name="Response"></param>
        public ArrayList ExtactRequest1(String Response)
        {
            try
            {
                // gen.ServerDate() is read at call time and passed with the text. The "1" and
                // unsuffixed request methods differ only in which General method they call.
                return _General.ExtactRequest1(Response, gen.ServerDate());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update Request Segment in Claim Table
        /// </summary>
        /// <param name="Response"></param>
        public ArrayList ExtactRequest(String Response)
        {
            try
            {
                // Like ExtactRequest1, this fetches the server date again on each call.
                return _General.ExtactRequest(Response, gen.ServerDate());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Write Response Segment in a Text File
        /// </summary>
        /// <param name="myarr"></param>
        public String WriteResponse(ArrayList myarr)
        {
            try
            {
                // General writes the parsed response array and returns its result string.
                return _General.WriteResponse(myarr);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }




    }


}
