/*
 * Builds a version 4.1 controlled-substance dispensing report for a fill-date range and returns
 * the result of GenerateRequest. The constructor reads the separators and creates the header and
 * trailer segment objects once. GeneratePDMP_41CA cleans the requested record id list, then
 * queries the matching dispensings, the RX_Master lookup table and the first pharmacy row, and
 * fills the header, information source and pharmacy header from them. For each dispensing it
 * builds one PatientDetails holding patient, dispensing, optional compound-ingredient,
 * additional-info and prescriber parts, and counts segments as it goes. When nothing matches, it
 * builds a single placeholder detail instead; either way the counts go into the two trailers and
 * the counters are reset to their starting values.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace GARLADOR.PMP
{
    public partial class PMBProcess
    {
        #region Members

        /// <summary>
        /// _General reads config values, reads row fields through GetDataField and SearchDataField,
        /// cleans names and supplies the culture used to parse dates. gen runs SQL text through
        /// ReturnDataTable and makes unique ids.
        /// </summary>
        private General _General { get; set; }
        private ClsGeneral gen { get; set; }

        /// <summary>
        /// PatDetails is the detail being built for the current row. PatientDetail receives one
        /// entry per DtRx row in query order, or exactly one entry for a zero report.
        /// </summary>
        PatientDetails PatDetails;
        PatientDetails[] PatientDetail;
        /// <summary>
        /// These segment objects are created once in the constructor and overwritten field by field
        /// on every call, so a call sees nothing left over from an earlier report only for the
        /// fields it sets.
        /// </summary>
        TransactionHeader TransactionHeader;
        InformationSource InformationSource;
        PharmacyHeader PharmacyHeader;
        PharmacyTrailer PharmacyTrailer;
        TransactionTrailer TransactionTrailer;

        /// <summary>
        /// DtRx holds one row per dispensing to report. DtMaster is the lookup for state transmit
        /// codes and gender names, Dtpharmacy holds the single pharmacy row, and DtDrugCmpdCost
        /// holds the ingredients of the compound currently being processed.
        /// </summary>
        DataTable DtRx;
        DataTable Dtpharmacy;
        DataTable DtMaster;
        DataTable DtDrugCmpd;
        DataTable DtDrugCmpdCost;
        DataTable DtMis;
        DataTable dtFTP;

        /// <summary>
        /// The trailers' counts before any detail segment: PHA and TP; TH, IS, PHA, TP and TT.
        /// </summary>
        int TPSegmentCount = 2;
        int TTSegmentCount = 5;

        /// <summary>
        /// Both separators come from config and are passed to every segment constructor, including
        /// each new PatientDetails and CDIDetails.
        /// </summary>
        string FieldSeperator = string.Empty;
        string SegmentSeperator = string.Empty;
        /// <summary>
        /// Ends up holding the caller's FilePrefix, which becomes the transaction control number in
        /// the header and trailer.
        /// </summary>
        string TCNum = string.Empty;
        /// <summary>
        /// The report period is kept on the instance as well as being written into the
        /// information-source message.
        /// </summary>
        DateTime FDate;
        DateTime TDate;

        string HeaderDetail = string.Empty;
        string FooterDetail = string.Empty;
        string AllDetail = string.Empty;
        string Patient_Detail = string.Empty;
        string RXID = string.Empty;
        string AllRxId = string.Empty;
        string CompleteRequest = string.Empty;
        string Body = string.Empty;

        #endregion

        /// <summary>
        /// The separators come from the resource file; the header and trailer objects are made
        /// once and filled again by each report. The header's segment terminator starts as the
        /// placeholder that every builder sets, which the revise and void zero reports do not set.
        /// </summary>
        public PMBProcess(string ConnectionString)
        {
            _General = new General();
            gen = new ClsGeneral(ConnectionString);
            // The separators are read before any segment object is built because every segment
            // constructor takes them.
            FieldSeperator = _General.ReadConfig("FieldSep");
            SegmentSeperator = _General.ReadConfig("SegSep");
            TransactionHeader = new TransactionHeader(FieldSeperator, SegmentSeperator);
            TransactionHeader.SegmentTerminator = "#_seg_term_#";
            InformationSource = new InformationSource(FieldSeperator, SegmentSeperator);
            PharmacyHeader = new PharmacyHeader(FieldSeperator, SegmentSeperator);
            PharmacyTrailer = new PharmacyTrailer(FieldSeperator, SegmentSeperator);
            TransactionTrailer = new TransactionTrailer(FieldSeperator, SegmentSeperator);
        }

        /// <summary>
        /// Returns GenerateRequest's result for version "4.1". SelectedRecordid is a comma list of
        /// record ids. The dates bound the fill date inclusively by calendar day, and
        /// DirectoryPath, IsSend and FilePrefix are passed through. An invalid date or non-numeric
        /// refill value in any row aborts the whole call.
        /// </summary>
        public string GeneratePDMP_41CA(string SelectedRecordid, DateTime FromDate, DateTime ToDate, bool IsSend, string DirectoryPath, ref string FilePrefix)
        {
            try
            {
                TCNum = gen.GenerateUniqueStringId();
                FDate = FromDate;
                TDate = ToDate;
                // Keeps only the entries that parse as long, trimmed. For example, " 12, abc,7 "
                // becomes "12,7", and a blank or all-invalid list becomes "0", so the IN clause
                // below is never empty.
                if (SelectedRecordid.Trim() == "") SelectedRecordid = "0";
                long TempId;
                SelectedRecordid = string.Join(",", SelectedRecordid.Split(',').Where(s => long.TryParse(s.Trim(), out TempId)).Select(s => s.Trim()));
                if (SelectedRecordid == "") SelectedRecordid = "0";

                // The creation date and time come from the database server's clock, not the local
                // machine.
                DateTime dtnow = Convert.ToDateTime(gen.ReturnDataTable("Select getdate()").Rows[0][0]);
                // Selects the chosen records that are not pending 1 or 2 (null counts as 0), whose
                // status is 1, 3, 5, 8, 9 or 10, and whose control class is 2 to 7. The fill date
                // and both bounds are cut to MM/dd/yyyy day values, so a fill late on ToDate is
                // still included.
                DtRx = gen.ReturnDataTable("Select Recordid as 'RxID', isnull(compound_drug,0) as compound_drug ,* from RXv_Process Where recordid in (" + SelectedRecordid + ") and isnull(PendingStatus,0) not in (1,2) and convert(int,isnull(RXv_Process.rxstatus,'0')) in (1,3,5,8,9,10)  and  RxControlClass in('2','3','4','5','6','7') and  convert(datetime,convert(Varchar(50),fill_date,101))  between  convert(datetime,convert(Varchar(50),'" + FromDate.Date.ToString("MM/dd/yyyy") + "',101)) and convert(datetime,convert(Varchar(50),'" + ToDate.Date.ToString("MM/dd/yyyy") + "',101))  ");
                DtMaster = gen.ReturnDataTable("Select * from RX_Master");
                // Only one pharmacy row is read, and every pharmacy field below comes from row 0
                // of it.
                Dtpharmacy = gen.ReturnDataTable("Select top 1 * from Rx_Pharmacy");

                // This replaces the id generated at the start of the method, so the control number
                // written out is exactly FilePrefix.
                TCNum = FilePrefix;

#region Process Transaction
                // Any matching dispensing produces a full report; no match falls through to the
                // zero report, which still produces a file.
                if (DtRx.Rows.Count > 0)
                {
                    // TransType, ResponseID and RoutingNo are left blank. The terminator is set
                    // again on each call, matching the value the constructor gives it.
                    this.TransactionHeader.VersionNo = "4.1";
                    this.TransactionHeader.TransControlNo = TCNum;
                    this.TransactionHeader.TransType = "";
                    this.TransactionHeader.ResponseID = "";
                    this.TransactionHeader.CreationDate = dtnow.ToString("yyyyMMdd");
                    this.TransactionHeader.CreationTime = dtnow.ToString("HHmmss");
                    // The file type is whatever the "Environment" config key holds.
                    this.TransactionHeader.FileType = _General.ReadConfig("Environment");
                    this.TransactionHeader.RoutingNo = "";
                    this.TransactionHeader.SegmentTerminator = "#_seg_term_#";

                    // The submitter id is the pharmacy phone with its dashes stripped, the same
                    // digits used for PharmacyHeader.Phone.
                    this.InformationSource.UniqueID = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    this.InformationSource.SourceName = _General.GetDataField(Dtpharmacy, "Name", 0);
                    // Wraps each bound as yyyyMMdd in '#' marks, joined by "-", giving
                    // "#from#-#to#".
                    this.InformationSource.Message = "#" + FromDate.ToString("yyyyMMdd") + "#-#" + ToDate.ToString("yyyyMMdd") + "#";

                    this.PharmacyHeader.NPI = _General.GetDataField(Dtpharmacy, "NPI", 0);
                    this.PharmacyHeader.NCPDPProviderID = _General.GetDataField(Dtpharmacy, "NCPDP", 0);
                    this.PharmacyHeader.DEA = _General.GetDataField(Dtpharmacy, "DEA", 0);
                    this.PharmacyHeader.Pharmacy = _General.GetDataField(Dtpharmacy, "Name", 0);
                    this.PharmacyHeader.Address1 = _General.GetDataField(Dtpharmacy, "Address", 0);
                    this.PharmacyHeader.Address2 = "";
                    this.PharmacyHeader.City = _General.GetDataField(Dtpharmacy, "City", 0);
                    // The pharmacy's stored State value is resolved through RX_Master by
                    // SearchDataField, which returns the TransmitCode column.
                    this.PharmacyHeader.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(Dtpharmacy, "State", 0), "TransmitCode", "");
                    this.PharmacyHeader.ZIP = _General.GetDataField(Dtpharmacy, "Zip", 0).Replace("-", "");
                    this.PharmacyHeader.Phone = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    // ContactName is filled from the State_License_DPS column, not from a person's
                    // name.
                    this.PharmacyHeader.ContactName = _General.GetDataField(Dtpharmacy, "State_License_DPS", 0);
                    this.PharmacyHeader.ChainSiteID = "";

                    // Sized to the query result, so index irow in this array always pairs with row
                    // irow of DtRx.
                    PatientDetail = new PatientDetails[DtRx.Rows.Count];
                    string TempStr = "";
                    DataTable dttemp;
                    DateTime DtVal;
                    for (int irow = 0; irow < DtRx.Rows.Count; irow++)
                    {
                        TempStr = "";
                        // A fresh PatientDetails per row keeps array entries from sharing segment
                        // objects.
                        PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);
                        PatDetails.Patient.PatientIdentifier = "";
                        // The qualifier is trimmed and lowercased before mapping. For example,
                        // "324" becomes "02", a blank stays blank, and any other value, such as
                        // "999", becomes "99".
                        TempStr = _General.GetDataField(DtRx, "PatientIDQaulifier", irow).Trim().ToLower();
                        switch (TempStr)
                        {
                            case "123": TempStr = "01"; break;//Driver's License // PatientIDQaulifier 123
                            case "324": TempStr = "02"; break; //Medicare // PatientIDQaulifier 324
                            case "325": TempStr = "05"; break; //State Issued ID// PatientIDQaulifier 325
                            case "121": TempStr = "06"; break; //Military ID// PatientIDQaulifier 121
                            case "120": TempStr = "07"; break; //Alien Registration// PatientIDQaulifier 120
                            case "331": TempStr = "08"; break; //Passport// PatientIDQaulifier 331
                            case "": TempStr = "";break;               
                            default: TempStr = "99";break;
                        }
                        PatDetails.Patient.IDQualifier = TempStr;
                        // The patient id is filled from the SocialSecurityNo column.
                        PatDetails.Patient.PatientID = _General.GetDataField(DtRx, "SocialSecurityNo", irow);
                        PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier = "";
                        PatDetails.Patient.AdditionalPatientIDQualifier = "";
                        PatDetails.Patient.AdditionalID = "";
                        // Both names pass through RemoveSpecialCharac; the prescriber names get
                        // the same treatment below.
                        PatDetails.Patient.LastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "LName", irow));
                        PatDetails.Patient.FirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "FName", irow));
                        PatDetails.Patient.MiddleName = "";
                        PatDetails.Patient.NamePrefix = "";
                        PatDetails.Patient.NameSuffix = "";
                        PatDetails.Patient.AddressInformation1 = _General.GetDataField(DtRx, "Address", irow);
                        PatDetails.Patient.AddressInformation2 = "";
                        PatDetails.Patient.City = _General.GetDataField(DtRx, "CITY", irow);
                        PatDetails.Patient.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "State", irow), "TransmitCode", "");
                        PatDetails.Patient.ZIP = _General.GetDataField(DtRx, "ZIP", irow); ;
                        PatDetails.Patient.Phone = _General.GetDataField(DtRx, "Phone", irow).Replace("-", ""); ;
                        // A DOB before 1900, or one that will not parse, throws out of the loop.
                        // The catch then resets both counters and rethrows, so no partial file is
                        // produced.
                        PatDetails.Patient._DOB = Convert.ToDateTime(_General.GetDataField(DtRx, "DOB", irow), _General.Culture);
                        if (PatDetails.Patient._DOB.Year < 1900) throw new Exception("Invalid Date of Birth..!!");
                        PatDetails.Patient.DATEOFBIRTH = PatDetails.Patient._DOB.ToString("yyyyMMdd");
                        // The Gender value is looked up in RX_Master and its Code compared
                        // case-insensitively: "Male" gives M, "female" gives F, and anything else,
                        // including no match, gives U.
                        if (_General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "Gender", irow), "Code", "").ToUpper() == "MALE")
                        {
                            PatDetails.Patient.GenderCode = "M";
                        }
                        else if (_General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "Gender", irow), "Code", "").ToUpper() == "FEMALE")
                        {
                            PatDetails.Patient.GenderCode = "F";
                        }
                        else
                        {
                            PatDetails.Patient.GenderCode = "U";
                        }
                        // Species is always "01" for real rows.
                        PatDetails.Patient.SpeciesCode = "01";
                        // A blank location stays blank, one of 73 to 76 or 77 to 78 maps to "01"
                        // through "06", and any other value becomes "99".
                        TempStr = _General.GetDataField(DtRx, "LocationCode", irow).Trim();
                        switch (TempStr)
                        {
                            case "73": TempStr = "01"; break;//Urban// LocationCode 73
                            case "74": TempStr = "02"; break; //Suburban// LocationCode 74
                            case "75": TempStr = "03"; break; //Rural// LocationCode 75
                            case "76": TempStr = "04"; break; //Native American Land (Reservation)// LocationCode 76
                            case "77": TempStr = "05"; break; //Other U.S. Territory// LocationCode 77
                            case "78": TempStr = "06"; break; //Other// LocationCode 78
                            case "": TempStr = ""; break;
                            default: TempStr = "99"; break;
                        }
                        PatDetails.Patient.PatientLocationCode = TempStr;
                        PatDetails.Patient.Country = "";
                        PatDetails.Patient.NameofAnimal = "";
                        // The patient segment is the first segment counted for each row.
                        TPSegmentCount++;
                        TTSegmentCount++;
                        // ReportingStatus is the NewRecord enum value, brought to two characters
                        // with "0" by AddStringToLeft.
                        PatDetails.DispensingRecord.ReportingStatus = _General.AddStringToLeft(((int)ReportingStatus.NewRecord).ToString(), 2, "0");
                        PatDetails.DispensingRecord.PrescriptionNumber = _General.GetDataField(DtRx, "RxPrintID", irow).Trim();
                        PatDetails.DispensingRecord._RXID = _General.GetDataField(DtRx, "RxId", irow).Trim();
                        // The written date is checked with the same 1900 rule as the DOB.
                        DtVal = Convert.ToDateTime(_General.GetDataField(DtRx, "Written_Date", irow), _General.Culture);
                        if (DtVal.Year < 1900) throw new Exception("Invalid Rx WrittenDate..!!");
                        PatDetails.DispensingRecord.DateWritten = DtVal.ToString("yyyyMMdd");
                        // The fill date is parsed and checked here, but it is assigned to
                        // DateFilled only after the refill fields.
                        DtVal = Convert.ToDateTime(_General.GetDataField(DtRx, "Fill_Date", irow), _General.Culture);
                        if (DtVal.Year < 1900) throw new Exception("Invalid Rx FillDate..!!");
                        // Authorized refills are RxRefillID plus Refills, formatted with no
                        // decimals. For example, "2" and "3" give "5". A blank or non-numeric
                        // value throws and aborts the report.
                        PatDetails.DispensingRecord.RefillsAuthorized = string.Format("{0:0}", Convert.ToDecimal(_General.GetDataField(DtRx, "RxRefillID", irow).Trim()) + Convert.ToDecimal(_General.GetDataField(DtRx, "Refills", irow).Trim()));
                        PatDetails.DispensingRecord.DateFilled = DtVal.ToString("yyyyMMdd");
                        // The refill number is RxRefillID passed through decimal, so "2" stays
                        // "2".
                        PatDetails.DispensingRecord.RefillNumber = Convert.ToDecimal(_General.GetDataField(DtRx, "RxRefillID", irow).Trim()).ToString();
                        string TempStr1;
                        // A compound is reported with qualifier "06" and "99999" plus six digits.
                        // For example, "12345-6789-01" becomes "12345678901", whose characters 5
                        // to 10 are "678901", giving "99999678901". An NDC shorter than 11 digits
                        // after removing dashes uses "123456".
                        if (DtRx.Rows[irow]["compound_drug"].ToString() == "1")
                        {
                            string drug_ndc = _General.GetDataField(DtRx, "NDC_ProductID", irow).Replace("-", "").Trim();
                            if (drug_ndc == "") drug_ndc = "123456";
                            if (!(drug_ndc.Length < 11)) drug_ndc = drug_ndc.Substring(5, 6).Trim(); else drug_ndc = "123456";
                            PatDetails.DispensingRecord.ProductIDQualifier = "06";
                            PatDetails.DispensingRecord.ProductID = "99999" + drug_ndc;
                        }
                        else
                        {
                            // A non-compound drug sends its NDC with the dashes removed, under
                            // qualifier "01".
                            PatDetails.DispensingRecord.ProductIDQualifier = "01";
                            PatDetails.DispensingRecord.ProductID = _General.GetDataField(DtRx, "NDC_ProductID", irow).Replace("-", "");
                        }
                        // For compounds this quantity is replaced by the first ingredient's
                        // quantity in the loop below.
                        PatDetails.DispensingRecord.QuantityDispensed = _General.GetDataField(DtRx, "QtyFilled", irow);
                        PatDetails.DispensingRecord.DaysSupply = _General.GetDataField(DtRx, "Days", irow).Trim();
                        // Only 126 and 125 map to anything other than "01". Every other value,
                        // including blank, gives "01".
                        TempStr = _General.GetDataField(DtRx, "Unit_Of_Measure", irow).Trim();
                        switch (TempStr)
                        {
                            case "124": TempStr = "01"; break;//Each
                            case "126": TempStr = "02"; break; //Milliliter
                            case "125": TempStr = "03"; break; //Gram
                            case "1200": TempStr = "01"; break;//fldozz 1200
                            case "1201": TempStr = "01"; break;//fldozz 1201
                            default: TempStr = "01"; break;
                        }
                        PatDetails.DispensingRecord.DrugDosageUnitsCode = TempStr;
                        // Paper, fax, electronic and verbal origins map to "01", "02", "04" and
                        // "05"; anything else, including blank, gives "99".
                        TempStr = _General.GetDataField(DtRx, "Rx_Origin", irow).Trim();
                        switch (TempStr)
                        {
                            case "179": TempStr = "05"; break;//Verbal 179
                            case "180": TempStr = "04"; break;// Electronic 180
                            case "178": TempStr = "02"; break;//Fax 178
                            case "177": TempStr = "01"; break;//Paper 177
                            default: TempStr = "99"; break;//Other
                        }
                        PatDetails.DispensingRecord.TransmissionFormofRxOriginCode = TempStr;
                        // PendingStatus "2" marks a partial fill with "01"; every other value
                        // gives "02".
                        if (_General.GetDataField(DtRx, "PendingStatus", irow) == "2")
                        {
                            PatDetails.DispensingRecord.PartialFillIndicator = "01";
                        }
                        else
                        {
                            PatDetails.DispensingRecord.PartialFillIndicator = "02"; //01=Partial ,02=Prescription            
                        }

                        // The pharmacist NPI is always sent blank.
                        PatDetails.DispensingRecord.PharmacistNPI = "";
                        // Runs one query per row to fetch the state license of the user who
                        // created this process record.
                        dttemp = gen.ReturnDataTable("Select  state_license from rx_user where recordid in (select createdby from rx_process where recordid in (" + _General.GetDataField(DtRx, "recordid", irow).Trim() + "))");
                        PatDetails.DispensingRecord.PharmacistStateLicenseNumber = _General.GetDataField(dttemp, "state_license", 0);

                        TempStr1 = "0";
                        try { TempStr1 = _General.GetDataField(DtRx, "AutoGenerateClaimResponse", irow).Trim(); }
                        catch { }
                        // With no plan (Plan_ID "0" or blank), the payment type is "01", or "04"
                        // when PMPIndicator is "1". With a plan, the plan name is tested first:
                        // medicaid gives "02" and medicare gives "03". The workers' flag is tested
                        // only after those names, so a Medicaid plan flagged IsWorkmen still gives
                        // "02"; otherwise a flagged row gives "06" and any other gives "04".
                        TempStr = _General.GetDataField(DtRx, "Plan_ID", irow).Trim();
                        if (TempStr == "0" || TempStr == "")
                        {
                            PatDetails.DispensingRecord.PaymentType = "01";
                            try
                            {
                                // If reading PMPIndicator throws, the payment type stays "01".
                                if (_General.GetDataField(DtRx, "PMPIndicator", irow).Trim() == "1") PatDetails.DispensingRecord.PaymentType = "04";
                            }
                            catch { PatDetails.DispensingRecord.PaymentType = "01"; }
                        }
                        else
                        {
                            TempStr = _General.GetDataField(DtRx, "Plan", irow).Trim();
                            if (TempStr.ToLower().Trim() == "medicaid")
                            {
                                PatDetails.DispensingRecord.PaymentType = "02";
                            }
                            else if (TempStr.ToLower().Trim() == "medicare")
                            {
                                PatDetails.DispensingRecord.PaymentType = "03";
                            }
                            else if (_General.GetDataField(DtRx, "IsWorkmen", irow) == "1")
                            {
                                PatDetails.DispensingRecord.PaymentType = "06";
                            }
                            else
                            {
                                PatDetails.DispensingRecord.PaymentType = "04";
                            }
                        }

                        // The sold date is always the fill date.
                        PatDetails.DispensingRecord.DateSold = PatDetails.DispensingRecord.DateFilled;
                        PatDetails.DispensingRecord.RxNormProductQualifier = "";
                        PatDetails.DispensingRecord.RxNormCode = "";
                        PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = "";
                        PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = "";
                        // Electronic order and reference numbers are sent only when a non-empty
                        // SurescriptMsgID exists and the pharmacy State is 215 or 299. Any failure
                        // in this block is swallowed and leaves both fields blank.
                        try
                        {
                            DataTable DtSc = gen.ReturnDataTable("Select SurescriptMsgID,SurescriptOrderNo from rx_process where isnull(SurescriptMsgID,'')!='' and RecordID = " + _General.GetDataField(DtRx, "RecordID", irow));
                            if (DtSc.Rows.Count > 0 && (_General.GetDataField(Dtpharmacy, "State", 0) == "215" || _General.GetDataField(Dtpharmacy, "State", 0) == "299"))
                            {
                                // Each value is cut to its first 35 characters. For example, a
                                // 40-character order number keeps characters 0 to 34.
                                if (DtSc.Rows[0]["SurescriptOrderNo"].ToString().Trim().Length > 35)
                                    PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = DtSc.Rows[0]["SurescriptOrderNo"].ToString().Trim().Substring(0, 35);
                                else
                                    PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = DtSc.Rows[0]["SurescriptOrderNo"].ToString().Trim();

                                if (DtSc.Rows[0]["SurescriptMsgID"].ToString().Trim().Length > 35)
                                    PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = DtSc.Rows[0]["SurescriptMsgID"].ToString().Trim().Substring(0, 35);
                                else
                                    PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = DtSc.Rows[0]["SurescriptMsgID"].ToString().Trim();

                            }
                        }
                        catch { }

                        // The dispensing segment is counted second.
                        TPSegmentCount++;
                        TTSegmentCount++;
                        if (DtRx.Rows[irow]["compound_drug"].ToString().Trim() == "1")
                        {
                            // DtDrugCmpd is filled here but is not read again in this method.
                            DtDrugCmpd = gen.ReturnDataTable("Select * from Rx_Drugcmddtl where RefRecordID = " + _General.GetDataField(DtRx, "DrugId", irow).Trim());
                            // Only ingredients whose drug has control class 2 to 6 are kept,
                            // ordered by quantity descending. An ingredient with no matching drug
                            // row fails that class filter and is dropped.
                            DtDrugCmpdCost = gen.ReturnDataTable("Select d.control_class,d.Unit_Of_Measure,* from Rx_DrugCmdDtlCost c left outer join rx_drug d on d.recordid=c.DrugId where d.Control_Class in (2,3,4,5,6) and c.RefRecordID = " + _General.GetDataField(DtRx, "DrugId", irow).Trim() + " order by convert(float, isnull(c.Quantity,0)) desc ");
                            // Zero qualifying ingredients give an empty array and add no segments.
                            PatDetails.ArrCDIDetails = new CDIDetails[DtDrugCmpdCost.Rows.Count];
                            for (int ii = 0; ii < DtDrugCmpdCost.Rows.Count; ii++)
                            {
                                PatDetails.CDIDetails = new CDIDetails(FieldSeperator, SegmentSeperator);
                                // Sequence numbers start at 1 in quantity order.
                                PatDetails.CDIDetails.CompoundDrugIngredientSequenceNo = (ii + 1).ToString();
                                PatDetails.CDIDetails.ProductIDQualifier = "01";
                                PatDetails.CDIDetails.ProductID = DtDrugCmpdCost.Rows[ii]["NDC_productID"].ToString().Trim();
                                PatDetails.CDIDetails.ComponentIngredientQuantity = DtDrugCmpdCost.Rows[ii]["Quantity"].ToString().Trim();
                                // Because of the descending sort, the compound's dispensed
                                // quantity becomes its largest ingredient quantity.
                                if (ii == 0)
                                {
                                    PatDetails.DispensingRecord.QuantityDispensed = PatDetails.CDIDetails.ComponentIngredientQuantity;
                                }
                                // Unlike the dispensing unit above, an unrecognized ingredient
                                // unit stays blank rather than "01".
                                TempStr = DtDrugCmpdCost.Rows[ii]["Unit_Of_Measure"].ToString().Trim();
                                switch (TempStr)
                                {
                                    case "124": TempStr = "01"; break;//Each
                                    case "126": TempStr = "02"; break; //Milliliter
                                    case "125": TempStr = "03"; break; //Gram
                                    default: TempStr = ""; break;
                                }
                                PatDetails.CDIDetails.CompoundDrugDosageUnitsCode = TempStr;

                                PatDetails.ArrCDIDetails[ii] = PatDetails.CDIDetails;
                                // Each ingredient adds one segment. For example, a compound with
                                // two qualifying ingredients adds five segments for its row
                                // instead of three.
                                TPSegmentCount++;
                                TTSegmentCount++;
                            }
                        }
                        else
                        {
                            // Null, not an empty array, marks a non-compound row.
                            PatDetails.ArrCDIDetails = null;
                        }

                        PatDetails.AIR.StateIssuingRxSerialNo = "";
                        PatDetails.AIR.StateIssuedRxSerialNo = "";
                        // The state-issued serial depends on the pharmacy's State value: 215 gets
                        // the fixed "EEEEEEEE", 256 gets the row's Triplicate value, and every
                        // other state leaves it blank.
                        if (_General.GetDataField(Dtpharmacy, "State", 0) == "215")
                        {
                            PatDetails.AIR.StateIssuedRxSerialNo = "EEEEEEEE";
                        }
                        else if (_General.GetDataField(Dtpharmacy, "State", 0) == "256")
                        {
                            PatDetails.AIR.StateIssuedRxSerialNo = _General.GetDataField(DtRx, "Triplicate", irow);
                        }

                        PatDetails.AIR.IDIssuingJurisdiction = "";
                        PatDetails.AIR.IDQualifierOfPersonDroppingOff = "";
                        PatDetails.AIR.IDOfPersonDroppingOff = "";
                        PatDetails.AIR.RelationshipOfPersonDroppingOff = "";
                        PatDetails.AIR.LastNameOfPersonDroppingOff = "";
                        PatDetails.AIR.FirstNameOfPersonDroppingOff = "";
                        PatDetails.AIR.LastNameOfPharmacist = "";
                        PatDetails.AIR.FirstNameOfPharmacist = "";
                        PatDetails.AIR.PickingUpIdentifierQualifier = "";

                        // Prescriber fields come straight from the row, with the phone's dashes
                        // stripped.
                        PatDetails.Prescriber.NPI = _General.GetDataField(DtRx, "NPI", irow);
                        PatDetails.Prescriber.DEANumber = _General.GetDataField(DtRx, "DEA_Number", irow);
                        PatDetails.Prescriber.DEANumberSuffix = "";
                        PatDetails.Prescriber.PrescriberStateLicenseNo = _General.GetDataField(DtRx, "State_License", irow);
                        PatDetails.Prescriber.LastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrLName", irow));
                        PatDetails.Prescriber.FirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrFName", irow));
                        PatDetails.Prescriber.MiddleName = "";
                        PatDetails.Prescriber.Phone = _General.GetDataField(DtRx, "Office_Phone", irow).Replace("-", "");
                        
                        // This third increment follows the additional-info and prescriber parts;
                        // the additional-info part adds no count of its own.
                        TPSegmentCount++;
                        TTSegmentCount++;
                        PatientDetail[irow] = PatDetails;
                    }
                    // Two plain rows give TP 2 + 6 = 8 and TT 5 + 6 = 11. Each counter is reset
                    // right after its value is stored, so the next call starts from 2 and 5.
                    this.PharmacyTrailer.DetailSegmentCount = TPSegmentCount.ToString(); TPSegmentCount = 2;
                    // The trailer repeats the header's control number, so both carry FilePrefix.
                    this.TransactionTrailer.TransactionControlNo = this.TransactionHeader.TransControlNo;
                    this.TransactionTrailer.SegmentCount = TTSegmentCount.ToString(); TTSegmentCount = 5;
#endregion

                    // The result of GenerateRequest is returned to the caller unchanged.
                    return GenerateRequest("4.1", DirectoryPath, ref FilePrefix, IsSend);
                }
                else
                {
                    #region Zero Report
                    // The header, source and pharmacy segments are filled exactly as in the full
                    // report, so a zero report carries the same identifying data.
                    this.TransactionHeader.VersionNo = "4.1";
                    this.TransactionHeader.TransControlNo = TCNum;
                    this.TransactionHeader.TransType = "";
                    this.TransactionHeader.ResponseID = "";
                    this.TransactionHeader.CreationDate = dtnow.ToString("yyyyMMdd");
                    this.TransactionHeader.CreationTime = dtnow.ToString("HHmmss");
                    this.TransactionHeader.FileType = _General.ReadConfig("Environment");
                    this.TransactionHeader.RoutingNo = "";
                    this.TransactionHeader.SegmentTerminator = "#_seg_term_#";

                    this.InformationSource.UniqueID = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    this.InformationSource.SourceName = _General.GetDataField(Dtpharmacy, "Name", 0);
                    this.InformationSource.Message = "#" + FromDate.ToString("yyyyMMdd") + "#-#" + ToDate.ToString("yyyyMMdd") + "#";

                    this.PharmacyHeader.NPI = _General.GetDataField(Dtpharmacy, "NPI", 0);
                    this.PharmacyHeader.NCPDPProviderID = _General.GetDataField(Dtpharmacy, "NCPDP", 0);
                    this.PharmacyHeader.DEA = _General.GetDataField(Dtpharmacy, "DEA", 0);
                    this.PharmacyHeader.Pharmacy = _General.GetDataField(Dtpharmacy, "Name", 0);
                    this.PharmacyHeader.Address1 = _General.GetDataField(Dtpharmacy, "Address", 0);
                    this.PharmacyHeader.Address2 = "";
                    this.PharmacyHeader.City = _General.GetDataField(Dtpharmacy, "City", 0);
                    this.PharmacyHeader.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(Dtpharmacy, "State", 0), "TransmitCode", "");
                    this.PharmacyHeader.ZIP = _General.GetDataField(Dtpharmacy, "Zip", 0).Replace("-", "");
                    this.PharmacyHeader.Phone = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    this.PharmacyHeader.ContactName = _General.GetDataField(Dtpharmacy, "State_License_DPS", 0);
                    this.PharmacyHeader.ChainSiteID = "";

                    // A single placeholder detail stands in for dispensings; almost every field is
                    // blank.
                    PatientDetail = new PatientDetails[1];
                    PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);
                    PatDetails.Patient.PatientIdentifier = "";
                    PatDetails.Patient.IDQualifier = "";
                    PatDetails.Patient.PatientID = "";
                    PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier = "";
                    PatDetails.Patient.AdditionalPatientIDQualifier = "";
                    PatDetails.Patient.AdditionalID = "";
                    // The placeholder patient is named "Zero" "Report".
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
                    // Only the patient and dispensing segments are counted here, two each.
                    TPSegmentCount++;
                    TTSegmentCount++;
                    PatDetails.DispensingRecord.ReportingStatus = "";
                    PatDetails.DispensingRecord.PrescriptionNumber = "";
                    PatDetails.DispensingRecord._RXID = "";
                    PatDetails.DispensingRecord.DateWritten = "";
                    // The fill date is the server's current date, the only non-blank dispensing
                    // field.
                    PatDetails.DispensingRecord.DateFilled = dtnow.ToString("yyyyMMdd");
                    PatDetails.DispensingRecord.RefillsAuthorized = "";
                    PatDetails.DispensingRecord.RefillNumber = "";
                    PatDetails.DispensingRecord.ProductIDQualifier = "";
                    PatDetails.DispensingRecord.ProductID = "";
                    PatDetails.DispensingRecord.QuantityDispensed = "";
                    PatDetails.DispensingRecord.DaysSupply = "";
                    PatDetails.DispensingRecord.DrugDosageUnitsCode = "";
                    PatDetails.DispensingRecord.TransmissionFormofRxOriginCode = "";
                    PatDetails.DispensingRecord.PartialFillIndicator = ""; //01=Partial ,02=Prescription            
                    PatDetails.DispensingRecord.PharmacistStateLicenseNumber = "";
                    PatDetails.DispensingRecord.PharmacistNPI = "";
                    PatDetails.DispensingRecord.PaymentType = "";
                    PatDetails.DispensingRecord.DateSold = "";
                    PatDetails.DispensingRecord.RxNormProductQualifier = "";
                    PatDetails.DispensingRecord.RxNormCode = "";
                    PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = "";
                    PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = "";
                    TPSegmentCount++;
                    TTSegmentCount++;
                    // The array is first made empty and then set to null, so the placeholder ends
                    // up with no ingredient segments, the same as a non-compound row.
                    PatDetails.ArrCDIDetails = new CDIDetails[0];
                    PatDetails.CDIDetails = new CDIDetails(FieldSeperator, SegmentSeperator);
                    PatDetails.ArrCDIDetails = null;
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
                    PatDetails.Prescriber.NPI = "";
                    PatDetails.Prescriber.DEANumber = "";
                    PatDetails.Prescriber.DEANumberSuffix = "";
                    PatDetails.Prescriber.PrescriberStateLicenseNo = "";
                    PatDetails.Prescriber.LastName = "";
                    PatDetails.Prescriber.FirstName = "";
                    PatDetails.Prescriber.MiddleName = "";
                    PatDetails.Prescriber.Phone = "";
                    PatientDetail[0] = PatDetails;
                    // Starting from 2 and 5, the zero report writes trailer counts of 4 and 7,
                    // then resets the counters.
                    this.PharmacyTrailer.DetailSegmentCount = TPSegmentCount.ToString(); TPSegmentCount = 2;
                    this.TransactionTrailer.TransactionControlNo = this.TransactionHeader.TransControlNo;
                    this.TransactionTrailer.SegmentCount = TTSegmentCount.ToString(); TTSegmentCount = 5;
                    #endregion

                    // The same GenerateRequest call as the full report, with the placeholder
                    // detail in place of real rows.
                    return GenerateRequest("4.1", DirectoryPath, ref FilePrefix, IsSend);
                }
            }
            catch (Exception ex)
            {
                // The counters are reset on failure too, so the next call on this instance does
                // not start from a partial count. The exception then goes back to the caller.
                TPSegmentCount = 2;
                TTSegmentCount = 5;
                throw ex;
            }
            finally
            {

            }
        }

    }
}
