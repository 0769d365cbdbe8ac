/*
 * Builds a version 4.1 void report for one prescription: it reads the prescription, the master
 * lookup table and the first pharmacy row from the database. It fills the header, pharmacy,
 * per-prescription detail and trailer fields that the partial class shares, then hands off to
 * GenerateRequest, whose string it returns. When the prescription query returns no rows, it builds
 * a single placeholder "Zero Report" detail instead. TPSegmentCount and TTSegmentCount are class
 * fields that are only incremented here and are never set at the start. Their values are copied
 * into the trailers and then reset to 2 and 5, both on return and on failure, so each call depends
 * on the previous one having left them at those bases.
 */
using System;
using System.Data;
namespace GARLADOR.PMP
{
    public partial class PMBProcess
    {
        #region "Version 4.1"

        /// <summary>
        /// RxId selects the prescription record, and DeletedRx chooses the history table over the
        /// live one. FilePrefix is passed by ref, so the caller sees the DEA number prepended to it
        /// when a row is found. DirectoryPath and IsSend are passed unchanged to GenerateRequest.
        /// </summary>
        public string GenerateVoidRequest_41(long RxId,ref string FilePrefix, string DirectoryPath, bool IsSend, bool DeletedRx)
        {
            try
            {

                // A fresh control number is made on every call, and the same value is later copied
                // into the transaction trailer so that header and trailer match.
                TCNum = gen.GenerateUniqueStringId();

                // The timestamp comes from the database server through getdate(), not from the
                // local clock, so file dates follow the server's time zone and clock. Only the
                // first cell of the first row is read.
                DateTime Datetime = Convert.ToDateTime(gen.ReturnDataTable("Select getdate()").Rows[0][0]);
                // FDate and TDate both get the same instant, so the reported range starts and ends
                // at this moment.
                FDate = Datetime;
                TDate = Datetime;

                // Deleted prescriptions are read from the history table and live ones from
                // RXV_RxProcessing. In both cases only rows whose RxControlClass is one of the
                // listed values are kept. A prescription outside those classes therefore yields no
                // rows and falls into the zero-report branch.
                if (DeletedRx)
                    DtRx = gen.ReturnDataTable("Select Recordid as 'RxID', * from RXV_RxProcessingHistory Where RxControlClass in('2','3','4','5','6','7')  and  RecordId=" + RxId);
                else
                    DtRx = gen.ReturnDataTable("Select Recordid as 'RxID', * from RXV_RxProcessing Where RxControlClass in('2','3','4','5','6','7')  and  RecordId=" + RxId);
                // The whole RX_Master table is loaded once so that state and gender codes can be
                // resolved in memory by SearchDataField, without running one query per field.
                DtMaster = gen.ReturnDataTable("Select * from RX_Master");
                // Only the first pharmacy row is used. Every later pharmacy lookup reads row 0 of
                // this table.
                Dtpharmacy = gen.ReturnDataTable("Select top 1 * from Rx_Pharmacy");
                // The non-empty case builds one detail per returned row. The else branch builds
                // the placeholder zero report.
                if (DtRx.Rows.Count > 0)
                {

                    //Transaction Header Information
                    TransactionHeader.VersionNo = "4.1";
                    // This is the control number generated at the start of the call. The trailer
                    // copies it back from here at the end.
                    TransactionHeader.TransControlNo = TCNum;
                    // The transaction type is "1" passed through AddStringToLeft with width 2 and
                    // fill "0", the same helper used for the reporting status below.
                    TransactionHeader.TransType = _General.AddStringToLeft("1", 2, "0");
                    TransactionHeader.ResponseID = "";
                    // The date and time are formatted separately as yyyyMMdd and HHmm, for example
                    // 20240105 and 1430. The file keeps no seconds.
                    TransactionHeader.CreationDate = Datetime.ToString("yyyyMMdd");
                    TransactionHeader.CreationTime = Datetime.ToString("HHmm");
                    // FileType is not computed here. It comes from the "Environment" configuration
                    // entry, so the same code writes whatever environment value is configured.
                    TransactionHeader.FileType = _General.ReadConfig("Environment");
                    TransactionHeader.RoutingNo = "";
                    // The terminator is a marker string rather than a real separator character.
                    // The no-row branch does not assign it, so there it keeps whatever value the
                    // header already holds.
                    TransactionHeader.SegmentTerminator = "#_seg_term_#";

                    //Source of Information
                    InformationSource.UniqueID = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    // The unique id above is the pharmacy phone with its dashes removed, and the
                    // source name repeats the pharmacy name.
                    InformationSource.SourceName = _General.GetDataField(Dtpharmacy, "Name", 0);
                    InformationSource.Message = "";

                    //PharmacyHeader
                    PharmacyHeader.NPI = _General.GetDataField(Dtpharmacy, "NPI", 0);
                    // NPI, NCPDP and DEA are copied as stored, without trimming.
                    PharmacyHeader.NCPDPProviderID = _General.GetDataField(Dtpharmacy, "NCPDP", 0);
                    PharmacyHeader.DEA = _General.GetDataField(Dtpharmacy, "DEA", 0);
                    // The trimmed DEA number is put in front of the caller's prefix. For example,
                    // a DEA of "AB1234563 " and a prefix of "_void" give "AB1234563_void". Because
                    // FilePrefix is ref, this change is visible to the caller and is also what
                    // GenerateRequest receives.
                    FilePrefix = PharmacyHeader.DEA.Trim() + FilePrefix;
                    PharmacyHeader.Pharmacy = _General.GetDataField(Dtpharmacy, "Name", 0);
                    PharmacyHeader.Address1 = _General.GetDataField(Dtpharmacy, "Address", 0);
                    PharmacyHeader.Address2 = "";
                    PharmacyHeader.City = _General.GetDataField(Dtpharmacy, "City", 0);
                    // The pharmacy's stored State value is a RecordID in RX_Master. The report
                    // uses that row's TransmitCode, and the fallback passed to SearchDataField is
                    // an empty string.
                    PharmacyHeader.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(Dtpharmacy, "State", 0), "TransmitCode", "");
                    // Dashes are removed from ZIP and phone, so "12345-6789" becomes "123456789".
                    PharmacyHeader.ZIP = _General.GetDataField(Dtpharmacy, "Zip", 0).Replace("-", "");
                    PharmacyHeader.Phone = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    PharmacyHeader.ContactName = _General.GetDataField(Dtpharmacy, "ContactName", 0);
                    PharmacyHeader.ChainSiteID = "";


                    //Patient Details Information
                    PatientDetail = new PatientDetails[DtRx.Rows.Count];
                    // PatientType is a scratch variable reused for several unrelated code
                    // mappings: ID qualifier, location, dosage unit, Rx origin and plan ID or plan
                    // name. Each mapping overwrites it before use.
                    string PatientType = "";
                    // This table is reused on each pass to hold the pharmacist license lookup for
                    // the current row.
                    DataTable DtFillingHistory = null;

                    for (int i = 0; i < DtRx.Rows.Count; i++)// Number of Rx
                    {
                        PatientType = "";
                        // A new PatientDetails is made for every row, so no field values carry
                        // over between prescriptions. PatDetails is still a class field, however.
                        PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);
                        #region "Patient Information"
                        PatDetails.Patient.PatientIdentifier = "";
                        // The stored qualifier is trimmed and lowercased before the switch, so
                        // surrounding spaces do not prevent a match.
                        PatientType = _General.GetDataField(DtRx, "PatientIDQaulifier", i).Trim().ToLower();
                        // Each listed stored value maps to a fixed two-digit code, for example 324
                        // becomes 02. An empty value stays empty, and any other non-empty value
                        // becomes 99.
                        switch (PatientType)
                        {
                            case "123":
                                PatientType = "01";
                                break;
                            case "324":
                                PatientType = "02";
                                break;
                            case "325":
                                PatientType = "05";
                                break;
                            case "121":
                                PatientType = "06";
                                break;
                            case "120":
                                PatientType = "07";
                                break;
                            case "331":
                                PatientType = "08";
                                break;
                            case "":
                                PatientType = ""; //Value is required or not is not mentioned in Standard 'Page 11'
                                break;
                            default:
                                PatientType = "99";
                                break;
                        }
                        PatDetails.Patient.IDQualifier = PatientType;
                        // The patient ID is taken from the SocialSecurityNo column whatever
                        // qualifier was chosen above.
                        PatDetails.Patient.PatientID = _General.GetDataField(DtRx, "SocialSecurityNo", i);
                        PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier = "";
                        PatDetails.Patient.AdditionalPatientIDQualifier = "";
                        PatDetails.Patient.AdditionalID = "";
                        // Both patient names pass through RemoveSpecialCharac before being stored.
                        PatDetails.Patient.LastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "LName", i));
                        PatDetails.Patient.FirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "FName", i));
                        PatDetails.Patient.MiddleName = "";
                        PatDetails.Patient.NamePrefix = "";
                        PatDetails.Patient.NameSuffix = "";
                        PatDetails.Patient.AddressInformation1 = _General.GetDataField(DtRx, "Address", i);
                        PatDetails.Patient.AddressInformation2 = "";
                        PatDetails.Patient.City = _General.GetDataField(DtRx, "CITY", i);
                        // Patient state is resolved the same way as the pharmacy state: the stored
                        // RecordID is mapped to the TransmitCode of its RX_Master row.
                        PatDetails.Patient.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "State", i), "TransmitCode", "");
                        PatDetails.Patient.ZIP = _General.GetDataField(DtRx, "ZIP", i);
                        PatDetails.Patient.Phone = _General.GetDataField(DtRx, "Phone", i).Replace("-", "");
                        // The date of birth is parsed with _General.Culture, so the expected text
                        // format follows that culture rather than the machine's default.
                        PatDetails.Patient._DOB = Convert.ToDateTime(_General.GetDataField(DtRx, "DOB", i), _General.Culture);
                        // Any date that parses to a year before 1900, such as DateTime.MinValue,
                        // stops the whole report. The exception reaches the outer catch, which
                        // resets the counters and rethrows.
                        if (PatDetails.Patient._DOB.Year < 1900)
                            throw new Exception("Invalid Date of Birth..!!");
                        PatDetails.Patient.DATEOFBIRTH = PatDetails.Patient._DOB.ToString("yyyyMMdd");
                        // The Gender value is a RecordID whose RX_Master Code is compared
                        // case-insensitively. MALE gives M, FEMALE gives F, and anything else,
                        // including no matching row, gives U.
                        if (_General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "Gender", i), "Code", "").ToUpper() == "MALE")
                        {
                            PatDetails.Patient.GenderCode = "M";
                        }
                        else if (_General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "Gender", i), "Code", "").ToUpper() == "FEMALE")
                        {
                            PatDetails.Patient.GenderCode = "F";
                        }
                        else
                        {
                            PatDetails.Patient.GenderCode = "U";
                        }

                        // The species code is fixed at 01 for every row.
                        PatDetails.Patient.SpeciesCode = "01";
                        PatientType = _General.GetDataField(DtRx, "LocationCode", i).Trim();
                        // Location codes 73 through 78 map in order to 01 through 06, so 75
                        // becomes 03. Empty stays empty, and any other value becomes 99.
                        switch (PatientType)
                        {

                            case "73":
                                PatientType = "01";
                                break;
                            case "74":
                                PatientType = "02";
                                break;
                            case "75":
                                PatientType = "03";
                                break;
                            case "76":
                                PatientType = "04";
                                break;
                            case "77":
                                PatientType = "05";
                                break;
                            case "78":
                                PatientType = "06";
                                break;
                            case "":
                                PatientType = "";//Value is required or not is not mentioned in Standard 'Page 13'
                                break;
                            default:
                                PatientType = "99";
                                break;
                        }
                        // The Country and NameofAnimal fields below are always empty in this
                        // version.
                        PatDetails.Patient.PatientLocationCode = PatientType;
                        PatDetails.Patient.Country = "";
                        PatDetails.Patient.NameofAnimal = "";
                        //The total number of patient segments
                        TPSegmentCount++;

                        //The total number of segments from the first segment of the
                        //transaction (Transaction Header) to the last segment of the transaction (Transaction Trailer).
                        TTSegmentCount++;

                        #endregion

                        #region "Dispensing Record"
                        // The reporting status is the integer value of ReportingStatus.Void passed
                        // through AddStringToLeft with width 2 and fill "0". This is what marks
                        // each detail as a void rather than a new record.
                        PatDetails.DispensingRecord.ReportingStatus = _General.AddStringToLeft(((int)ReportingStatus.Void).ToString(), 2, "0");
                        // The prescription number is the printed Rx id, while _RXID holds the
                        // internal RxId column aliased from Recordid in the query.
                        PatDetails.DispensingRecord.PrescriptionNumber = _General.GetDataField(DtRx, "RxPrintID", i).Trim();
                        PatDetails.DispensingRecord._RXID = _General.GetDataField(DtRx, "RxId", i).Trim();
                        // The written date and fill date below are checked with the same rule as
                        // the date of birth. A year before 1900 aborts the whole call.
                        DateTime _writtenDate= Convert.ToDateTime(_General.GetDataField(DtRx, "Written_Date", i), _General.Culture);
                        if (_writtenDate.Year < 1900)
                            throw new Exception("Invalid Rx WrittenDate..!!");
                        PatDetails.DispensingRecord.DateWritten = _writtenDate.ToString("yyyyMMdd");
                        DateTime _fillDt= Convert.ToDateTime(_General.GetDataField(DtRx, "Fill_Date", i), _General.Culture);
                        if (_fillDt.Year < 1900)
                            throw new Exception("Invalid Rx FillDate..!!");
                        PatDetails.DispensingRecord.DateFilled = _fillDt.ToString("yyyyMMdd");
                        // Authorized refills are computed as the current refill index plus the
                        // remaining refills, formatted with no decimals. For example, RxRefillID 1
                        // and Refills 2 give "3". Either value being empty or not numeric makes
                        // Convert.ToDecimal throw, which aborts the report.
                        PatDetails.DispensingRecord.RefillsAuthorized = string.Format("{0:0}", (Convert.ToDecimal(_General.GetDataField(DtRx, "RxRefillID", i).Trim()) + Convert.ToDecimal(_General.GetDataField(DtRx, "Refills", i).Trim())));
                        // The refill number goes through Convert.ToInt32, so a stored value such
                        // as "2" becomes "2". A decimal text such as "2.0" would throw here.
                        PatDetails.DispensingRecord.RefillNumber = Convert.ToInt32(_General.GetDataField(DtRx, "RxRefillID", i).Trim()).ToString();
                        PatDetails.DispensingRecord.ProductIDQualifier = "01";
                        // Dashes are removed from the NDC, so "12345-678-90" becomes "1234567890".
                        // The product ID qualifier is fixed at 01.
                        PatDetails.DispensingRecord.ProductID = _General.GetDataField(DtRx, "NDC_ProductID", i).Replace("-", "");
                        PatDetails.DispensingRecord.QuantityDispensed = _General.GetDataField(DtRx, "QtyFilled", i);
                        PatDetails.DispensingRecord.DaysSupply = _General.GetDataField(DtRx, "Days", i).Trim();
                        PatientType = _General.GetDataField(DtRx, "Unit_Of_Measure", i).Trim();
                        // Unit codes 124, 126 and 125 map to 01, 02 and 03. Any other value,
                        // including empty, becomes an empty string rather than 99.
                        switch (PatientType)
                        {
                            case "124":
                                PatientType = "01";
                                break;
                            case "126":
                                PatientType = "02";
                                break;
                            case "125":
                                PatientType = "03";
                                break;
                            default:
                                PatientType = "";
                                break;
                        }
                        PatDetails.DispensingRecord.DrugDosageUnitsCode = PatientType;

                        PatientType = _General.GetDataField(DtRx, "Rx_Origin", i).Trim();
                        // Origin codes 177, 178, 180 and 179 map to 01, 02, 04 and 05. Every other
                        // value, including empty, becomes 99.
                        switch (PatientType)
                        {
                            case "179":
                                PatientType = "05";
                                break;
                            case "180":
                                PatientType = "04";
                                break;
                            case "178":
                                PatientType = "02";
                                break;
                            case "177":
                                PatientType = "01";
                                break;
                            default:
                                PatientType = "99";
                                break;
                        }
                        PatDetails.DispensingRecord.TransmissionFormofRxOriginCode = PatientType;

                        if (_General.GetDataField(DtRx, "PendingStatus", i) == "2")
                        {
                            // Its a Partial fill, if it is partial fill then PartialFillIndicator Code will be 01
                            PatDetails.DispensingRecord.PartialFillIndicator = "01";
                        }
                        else
                        {
                            //Check Whether it is Partial fill or Compelted prescription and if its completed partial fill then update PartialFillIndicator code as 02 
                            DataTable Dt = gen.ReturnDataTable("Select * from Rx_PartialFillHistory where ispartialcompleted=1 and RxID = " + _General.GetDataField(DtRx, "RecordID", i));
                            // This branch runs only when PendingStatus is not "2". Any row marked
                            // ispartialcompleted for this RecordID gives 02, and no such row gives
                            // 00.
                            if (Dt.Rows.Count > 0)
                            {
                                PatDetails.DispensingRecord.PartialFillIndicator = "02";

                            }
                            else
                            {
                                PatDetails.DispensingRecord.PartialFillIndicator = "00";
                            }
                        }
                        // The pharmacist license comes from the rx_user who created the rx_process
                        // record with this RecordID. Only the first returned row is used, through
                        // row 0 below.
                        DtFillingHistory = gen.ReturnDataTable("Select  state_license from rx_user where recordid in (select createdby from rx_process where recordid in (" + _General.GetDataField(DtRx, "recordid", i).Trim() + "))");
                        PatDetails.DispensingRecord.PharmacistStateLicenseNumber = _General.GetDataField(DtFillingHistory, "state_license", 0);
                        // The pharmacist NPI is always sent empty.
                        PatDetails.DispensingRecord.PharmacistNPI = "";
                        string _autoGenerateClaimResponse = "0";
                        // A failure while reading AutoGenerateClaimResponse is ignored, and the
                        // variable keeps its default of "0".
                        try
                        {
                            _autoGenerateClaimResponse = _General.GetDataField(DtRx, "AutoGenerateClaimResponse", i).Trim().ToString();
                        }
                        catch
                        {}
                        PatientType = _General.GetDataField(DtRx, "Plan_ID", i).Trim();
                        // A Plan_ID of "0" or empty means payment type 01. Only when a plan ID
                        // exists is the plan name examined.
                        if (PatientType == "0" ||   PatientType=="")
                        {
                            
                            PatDetails.DispensingRecord.PaymentType = "01";
                        }
                        else
                        {
                            PatientType = _General.GetDataField(DtRx, "Plan", i).Trim();
                            // Plan names are compared case-insensitively after trimming: medicaid
                            // gives 02 and medicare gives 03. The IsWorkmen flag is checked only
                            // after both names fail to match, and 06 requires the exact text "1".
                            // Anything else falls to 04.
                            if (PatientType.ToLower().Trim()== "medicaid")
                            {
                                PatDetails.DispensingRecord.PaymentType = "02";
                            }
                            else if (PatientType.ToLower().Trim()== "medicare")
                            {
                                PatDetails.DispensingRecord.PaymentType = "03";
                            }
                            else if (_General.GetDataField(DtRx, "IsWorkmen", i) == "1")
                            {
                                PatDetails.DispensingRecord.PaymentType = "06";
                            }
                            else
                            {
                                PatDetails.DispensingRecord.PaymentType = "04";
                            }
                        
                        }
                        // The sold date is always the same as the fill date.
                        PatDetails.DispensingRecord.DateSold = PatDetails.DispensingRecord.DateFilled;
                        PatDetails.DispensingRecord.RxNormProductQualifier = "";
                        PatDetails.DispensingRecord.RxNormCode = "";
                        PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = "";
                        PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = "";
                        //The total number of segments from the first segment of the
                        //transaction (Transaction Header) to the last segment of the transaction (Transaction Trailer).
                        TPSegmentCount++;
                        // Each prescription adds one segment for its patient record and one for
                        // its dispensing record, plus one per compound ingredient and one for the
                        // prescriber. The additional information record below adds none.
                        TTSegmentCount++;
                        #endregion

                        #region "Compound Drug Ingredient Component"
                        // Compound details are built only when Compound_Drug is exactly "1".
                        // Otherwise ArrCDIDetails is set to null.
                        if (_General.GetDataField(DtRx, "Compound_Drug", i) == "1")
                        {
                            DtDrugCmpd = gen.ReturnDataTable("Select * from Rx_Drugcmddtl where RefRecordID = " + _General.GetDataField(DtRx, "DrugId", i).Trim());
                            // Ingredient rows are read from the cost table joined to rx_drug. The
                            // WHERE filter on d.Control_Class keeps only ingredients in the listed
                            // classes, and the rows are ordered by quantity, largest first, with a
                            // null quantity treated as 0.
                            DtDrugCmpdCost = gen.ReturnDataTable("Select d.control_class,d.Unit_Of_Measure,* from Rx_DrugCmdDtlCost c left outer join rx_drug d on d.recordid=c.DrugId where d.Control_Class in (2,3,4,5,6) and c.RefRecordID = " + _General.GetDataField(DtRx, "DrugId", i).Trim() + " order by convert(float, isnull(c.Quantity,0)) desc ");
                            // The array is sized to the filtered ingredient count, so a compound
                            // with no qualifying ingredients gets an empty array rather than null.
                            PatDetails.ArrCDIDetails = new CDIDetails[DtDrugCmpdCost.Rows.Count];
                            for (int j = 0; j < DtDrugCmpdCost.Rows.Count; j++)
                            {
                                PatDetails.CDIDetails = new CDIDetails(FieldSeperator, SegmentSeperator);
                                // Sequence numbers start at 1 and follow the descending-quantity
                                // order. The largest ingredient is "1", the next "2", and so on.
                                PatDetails.CDIDetails.CompoundDrugIngredientSequenceNo = string.Format("{0:0}", j+1);
                                PatDetails.CDIDetails.ProductIDQualifier = "01";
                                PatDetails.CDIDetails.ProductID = DtDrugCmpdCost.Rows[j]["NDC_productID"].ToString().Trim();
                                PatDetails.CDIDetails.ComponentIngredientQuantity = DtDrugCmpdCost.Rows[j]["Quantity"].ToString().Trim();
                                PatientType = DtDrugCmpdCost.Rows[j]["Unit_Of_Measure"].ToString().Trim();
                                // Ingredient units use the same mapping as the dispensing unit:
                                // 124, 126 and 125 become 01, 02 and 03, and anything else becomes
                                // empty.
                                switch (PatientType)
                                {
                                    case "124":
                                        PatientType = "01";
                                        break;
                                    case "126":
                                        PatientType = "02";
                                        break;
                                    case "125":
                                        PatientType = "03";
                                        break;
                                    default:
                                        PatientType = "";
                                        break;
                                }
                                PatDetails.CDIDetails.CompoundDrugDosageUnitsCode = PatientType;
                                // PatDetails.CDIDetails is replaced on each pass, so after the
                                // loop it holds the last ingredient, while the array holds all of
                                // them.
                                PatDetails.ArrCDIDetails[j] = PatDetails.CDIDetails;
                                // Each ingredient adds one segment. For example, a compound with
                                // two qualifying ingredients adds 2 to both counters on top of the
                                // record segments.
                                TPSegmentCount++;
                                TTSegmentCount++;
                            }
                        }
                        else
                        {
                            PatDetails.ArrCDIDetails = null;
                        }
                        #endregion

                        #region "Additional Information Record"

                        // Every additional information field is sent empty, and this record adds
                        // nothing to either segment counter.
                        PatDetails.AIR.StateIssuingRxSerialNo = "";
                        PatDetails.AIR.StateIssuedRxSerialNo = "";
                        PatDetails.AIR.IDIssuingJurisdiction = "";
                        PatDetails.AIR.IDQualifierOfPersonDroppingOff = "";
                        PatDetails.AIR.IDOfPersonDroppingOff = "";
                        PatDetails.AIR.RelationshipOfPersonDroppingOff = "";
                        PatDetails.AIR.LastNameOfPersonDroppingOff = "";
                        PatDetails.AIR.FirstNameOfPersonDroppingOff = "";
                        PatDetails.AIR.LastNameOfPharmacist = "";
                        PatDetails.AIR.FirstNameOfPharmacist = "";
                        PatDetails.AIR.PickingUpIdentifierQualifier = "";
                        #endregion

                        #region "Prescriber Record"
                        // Prescriber NPI, DEA and state license are copied unchanged from the
                        // prescription row. The names go through RemoveSpecialCharac, and dashes
                        // are removed from the office phone.
                        PatDetails.Prescriber.NPI = _General.GetDataField(DtRx, "NPI", i);
                        PatDetails.Prescriber.DEANumber = _General.GetDataField(DtRx, "DEA_Number", i);
                        PatDetails.Prescriber.DEANumberSuffix = "";
                        PatDetails.Prescriber.PrescriberStateLicenseNo = _General.GetDataField(DtRx, "State_License", i);
                        PatDetails.Prescriber.LastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrLName", i));
                        PatDetails.Prescriber.FirstName =_General.RemoveSpecialCharac( _General.GetDataField(DtRx, "PrFName", i));
                        PatDetails.Prescriber.MiddleName = "";
                        PatDetails.Prescriber.Phone = _General.GetDataField(DtRx, "Office_Phone", i).Replace("-", "");
                        // The prescriber segment is the last one counted for this prescription.
                        // For example, if TPSegmentCount enters at 2, one non-compound
                        // prescription leaves it at 5, and TTSegmentCount goes from 5 to 8.
                        TPSegmentCount++;
                        TTSegmentCount++;
                        #endregion

                        // The detail is stored in the slot matching its row index, so the detail
                        // order follows the query's row order.
                        PatientDetail[i] = PatDetails;

                    }



                    //Pharmacy Trailer information 
                    PharmacyTrailer.DetailSegmentCount = TPSegmentCount.ToString();
                    // The count is copied into the trailer before the reset, so the trailer keeps
                    // this call's total while the field returns to its base value of 2 for the
                    // next call.
                    TPSegmentCount = 2;

                    //Transaction Trailer Information
                    TransactionTrailer.TransactionControlNo = TransactionHeader.TransControlNo;
                    // The trailer's control number is read back from the header, so both carry the
                    // TCNum generated at the start.
                    TransactionTrailer.SegmentCount = TTSegmentCount.ToString();
                    // TTSegmentCount is reset to its base of 5 after being copied into the
                    // trailer, mirroring the TPSegmentCount reset.
                    TTSegmentCount = 5;


                    // The header, source, pharmacy, detail and trailer values are class fields
                    // rather than arguments, so they must all be assigned before this call.
                    // FilePrefix is passed on by ref.
                    return GenerateRequest("4.1", DirectoryPath, ref FilePrefix, IsSend);

                }
                else
                {
                    //Transaction Header Information
                    TransactionHeader.VersionNo = "4.1";
                    // This header matches the one above, except that SegmentTerminator is not set
                    // here.
                    TransactionHeader.TransControlNo =TCNum;
                    TransactionHeader.TransType = _General.AddStringToLeft("1", 2, "0");
                    TransactionHeader.ResponseID = "";
                    TransactionHeader.CreationDate = Datetime.ToString("yyyyMMdd");
                    TransactionHeader.CreationTime = Datetime.ToString("HHmm");
                    TransactionHeader.FileType = _General.ReadConfig("Environment");
                    TransactionHeader.RoutingNo = "";

                    //Source of Information
                    InformationSource.UniqueID = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    InformationSource.SourceName = _General.GetDataField(Dtpharmacy, "Name", 0);
                    InformationSource.Message = "";

                    //PharmacyHeader
                    PharmacyHeader.NPI = _General.GetDataField(Dtpharmacy, "NPI", 0);
                    PharmacyHeader.NCPDPProviderID = _General.GetDataField(Dtpharmacy, "NCPDP", 0);
                    // In this branch the DEA number is stored in the header but is not prepended
                    // to FilePrefix, so the caller's prefix comes back unchanged.
                    PharmacyHeader.DEA = _General.GetDataField(Dtpharmacy, "DEA", 0);
                    PharmacyHeader.Pharmacy = _General.GetDataField(Dtpharmacy, "Name", 0);
                    PharmacyHeader.Address1 = _General.GetDataField(Dtpharmacy, "Address", 0);
                    PharmacyHeader.Address2 = "";
                    PharmacyHeader.City = _General.GetDataField(Dtpharmacy, "City", 0);
                    PharmacyHeader.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(Dtpharmacy, "State", 0), "TransmitCode", "");
                    PharmacyHeader.ZIP = _General.GetDataField(Dtpharmacy, "Zip", 0).Replace("-", "");
                    PharmacyHeader.Phone = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    PharmacyHeader.ContactName = _General.GetDataField(Dtpharmacy, "ContactName", 0);
                    PharmacyHeader.ChainSiteID = "";


                    //Patient Details Information
                    PatientDetail = new PatientDetails[1];

                    PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);
                    #region "Patient Information"
                    PatDetails.Patient.PatientIdentifier = "";
                    PatDetails.Patient.IDQualifier = "";
                    PatDetails.Patient.PatientID = "";
                    PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier = "";
                    PatDetails.Patient.AdditionalPatientIDQualifier = "";
                    PatDetails.Patient.AdditionalID = "";
                    // The placeholder patient is named "Zero Report" through these fixed last and
                    // first names. All identifying fields stay empty.
                    PatDetails.Patient.LastName = "Report";
                    PatDetails.Patient.FirstName = "Zero";
                    PatDetails.Patient.MiddleName = "";
                    PatDetails.Patient.NamePrefix = "";
                    PatDetails.Patient.NameSuffix = "";
                    PatDetails.Patient.AddressInformation1 = "";
                    PatDetails.Patient.AddressInformation2 = "";
                    PatDetails.Patient.City = "";
                    PatDetails.Patient.State = "";
                    PatDetails.Patient.ZIP = "";
                    PatDetails.Patient.Phone = "";
                    PatDetails.Patient.GenderCode = "";
                    PatDetails.Patient.SpeciesCode = "";
                    PatDetails.Patient.PatientLocationCode = "";
                    PatDetails.Patient.Country = "";
                    PatDetails.Patient.NameofAnimal = "";
                    //The total number of patient segments
                    TPSegmentCount++;

                    //The total number of segments from the first segment of the
                    //transaction (Transaction Header) to the last segment of the transaction (Transaction Trailer).
                    TTSegmentCount++;

                    #endregion

                    #region "Dispensing Record"
                    PatDetails.DispensingRecord.ReportingStatus = "";
                    PatDetails.DispensingRecord.PrescriptionNumber = "";
                    PatDetails.DispensingRecord._RXID = "";
                    PatDetails.DispensingRecord.DateWritten = "";
                    // The only date carried is the current server date, used as both the fill date
                    // and the sold date below.
                    PatDetails.DispensingRecord.DateFilled = Datetime.ToString("yyyyMMdd");
                    PatDetails.DispensingRecord.RefillsAuthorized = "";
                    PatDetails.DispensingRecord.RefillNumber = "";
                    PatDetails.DispensingRecord.ProductIDQualifier = "";
                    PatDetails.DispensingRecord.ProductID = "";
                    PatDetails.DispensingRecord.QuantityDispensed = "";
                    PatDetails.DispensingRecord.DaysSupply = "";
                    PatDetails.DispensingRecord.DrugDosageUnitsCode = "";
                    PatDetails.DispensingRecord.TransmissionFormofRxOriginCode = "";
                    PatDetails.DispensingRecord.PartialFillIndicator = "";
                    PatDetails.DispensingRecord.PharmacistStateLicenseNumber = "";
                    PatDetails.DispensingRecord.PharmacistNPI = "";
                    PatDetails.DispensingRecord.PaymentType = "";
                    PatDetails.DispensingRecord.DateSold = PatDetails.DispensingRecord.DateFilled;
                    PatDetails.DispensingRecord.RxNormProductQualifier = "";
                    PatDetails.DispensingRecord.RxNormCode = "";
                    PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = "";
                    PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = "";
                    //The total number of segments from the first segment of the
                    //transaction (Transaction Header) to the last segment of the transaction (Transaction Trailer).
                    TPSegmentCount++;
                    TTSegmentCount++;
                    #endregion

                    #region "Compound Drug Ingredient Component (Each Patient Details doesnot have any CDI Component)"
                    // The array and the single CDIDetails are created, but ArrCDIDetails ends as
                    // null, the same value the main branch uses for non-compound prescriptions. No
                    // ingredient segments are counted.
                    PatDetails.ArrCDIDetails = new CDIDetails[0];
                    PatDetails.CDIDetails = new CDIDetails(FieldSeperator, SegmentSeperator);
                    PatDetails.ArrCDIDetails = null;
                    #endregion

                    #region "Additional Information Record"
                    PatDetails.AIR.StateIssuingRxSerialNo = "";
                    PatDetails.AIR.StateIssuedRxSerialNo = "";
                    PatDetails.AIR.IDIssuingJurisdiction = "";
                    PatDetails.AIR.IDQualifierOfPersonDroppingOff = "";
                    PatDetails.AIR.IDOfPersonDroppingOff = "";
                    PatDetails.AIR.RelationshipOfPersonDroppingOff = "";
                    PatDetails.AIR.LastNameOfPersonDroppingOff = "";
                    PatDetails.AIR.FirstNameOfPersonDroppingOff = "";
                    PatDetails.AIR.LastNameOfPharmacist = "";
                    PatDetails.AIR.FirstNameOfPharmacist = "";
                    PatDetails.AIR.PickingUpIdentifierQualifier = "";
                    #endregion

                    #region "Prescriber Record"
                    // The prescriber record is left empty, and unlike the main branch it is not
                    // counted in either segment counter.
                    PatDetails.Prescriber.NPI = "";
                    PatDetails.Prescriber.DEANumber = "";
                    PatDetails.Prescriber.DEANumberSuffix = "";
                    PatDetails.Prescriber.PrescriberStateLicenseNo = "";
                    PatDetails.Prescriber.LastName = "";
                    PatDetails.Prescriber.FirstName = "";
                    PatDetails.Prescriber.MiddleName = "";
                    PatDetails.Prescriber.Phone = "";
                    #endregion

                    PatientDetail[0] = PatDetails;


                    //Pharmacy Trailer information 
                    PharmacyTrailer.DetailSegmentCount = TPSegmentCount.ToString();
                    // The counters are reset after being copied into the trailers, exactly as in
                    // the branch with prescriptions.
                    TPSegmentCount = 2;

                    //Transaction Trailer Information
                    TransactionTrailer.TransactionControlNo =TransactionHeader.TransControlNo;
                    TransactionTrailer.SegmentCount = TTSegmentCount.ToString();
                    TTSegmentCount = 5;

                    return GenerateRequest("4.1", DirectoryPath, ref FilePrefix, IsSend);
                }
            }
            catch (Exception ex)
            {
                // On any failure, both counters go back to their bases of 2 and 5 before the
                // exception is rethrown. Without this, a partly built report would leave inflated
                // counts for the next call.
                TPSegmentCount = 2;
                TTSegmentCount = 5;
                throw ex;
            }
            finally
            {
            }


        }
        #endregion
    }
}
