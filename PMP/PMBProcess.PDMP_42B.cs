/*
 * Builds one prescription-monitoring report at version 4.2B from database rows and returns
 * whatever GenerateRequest produces from it. It loads controlled-substance prescriptions that
 * match the chosen record IDs and fill-date range. It then fills the header, source and pharmacy
 * parts and builds one PatientDetails entry per prescription, each with dispensing,
 * compound-ingredient, drop-off and prescriber parts. When no prescription matches, a single
 * placeholder entry named "Zero Report" is built instead. TPSegmentCount and TTSegmentCount are
 * expected to start at 2 and 5; each segment raises both, the totals go into the trailers, and
 * both counters are reset to 2 and 5 after a build or on any exception.
 */
using System;
using System.Linq;
using System.Data;

namespace GARLADOR.PMP
{
    public partial class PMBProcess
    {
        /// <summary>
        /// FilePrefix is passed by ref through to GenerateRequest, so any change made there reaches
        /// the caller. When the pharmacy's State record ID is "266", the incoming value also serves
        /// as the transaction control number.
        /// </summary>
        private String GeneratePDMP_42B(String SelectedRecordid, DateTime FromDate, DateTime ToDate, Boolean IsSend, String DirectoryPath, ref String FilePrefix)
        {
            // The try block exists so the catch can put the segment counters back to their base
            // values before rethrowing. A bad date or a failed query therefore never leaves the
            // next report starting from inflated counts.
            try
            {

                if (_General.GetDataField(Dtpharmacy, "State", 0) == "266")
                {
                    // For State record "266" the control number is whatever the caller passed in
                    // FilePrefix; every other state gets a freshly generated unique id.
                    TCNum = FilePrefix;
                }
                else { TCNum = gen.GenerateUniqueStringId(); }

                FDate = FromDate;
                TDate = ToDate;

                // An empty or blank selection becomes "0", so the IN list built below always has
                // at least one entry.
                if (SelectedRecordid.Trim() == "") SelectedRecordid = "0";
                // Keeps only the comma-separated pieces that parse as long after trimming, so only
                // numbers reach the SQL IN clause. For example, " 12, abc,34 " becomes "12,34",
                // while "abc" alone becomes "".
                SelectedRecordid = string.Join(",", SelectedRecordid.Split(',').Select(s => s.Trim()).Where(s => { long v; return long.TryParse(s, out v); }));
                // If nothing survived the filter, "0" is used again so the IN clause stays
                // syntactically valid.
                if (SelectedRecordid == "") SelectedRecordid = "0";
                //ADD RX DATA
                DateTime dt = Convert.ToDateTime(gen.ReturnDataTable("Select getdate()").Rows[0][0]);
                // Selects rows whose PendingStatus (null as 0) is not 1 or 2, whose rxstatus is in
                // the listed set and whose control class is "2" to "7". fill_date is cut to its
                // date part through style 101, so whole days at both ends of the range are
                // included. RxID and compound_drug (null as 0) are added ahead of all view
                // columns.
                DtRx = gen.ReturnDataTable("Select Recordid as 'RxID', isnull(compound_drug,0) as compound_drug ,* from RXv_Process Where recordid in (" + SelectedRecordid + ") and isnull(PendingStatus,0) not in (1,2) and convert(int,isnull(RXv_Process.rxstatus,'0')) in (1,3,5,8,9,10,13)  and  RxControlClass in('2','3','4','5','6','7') and  convert(datetime,convert(Varchar(50),fill_date,101))  between  convert(datetime,convert(Varchar(50),'" + FromDate.Date.ToString("MM/dd/yyyy") + "',101)) and convert(datetime,convert(Varchar(50),'" + ToDate.Date.ToString("MM/dd/yyyy") + "',101))  ");
                // RX_Master is loaded whole and serves as the lookup table for state transmit
                // codes and gender codes.
                DtMaster = gen.ReturnDataTable("Select * from RX_Master");
                //Pharmacy
                Dtpharmacy = gen.ReturnDataTable("Select top 1 * from Rx_Pharmacy");

                // A zero row count takes the else branch, which still produces a report with one
                // placeholder record.
                if (DtRx.Rows.Count > 0)
                {
                    #region "TRANSACTION HEADER"
                    this.TransactionHeader.VersionNo = "4.2B";

                    if (_General.GetDataField(Dtpharmacy, "State", 0) == "266")
                    {
                        this.TransactionHeader.TransControlNo = FilePrefix;
                    }
                    else
                    {
                        this.TransactionHeader.TransControlNo = TCNum;
                    }
                    // TransType is "1" left-padded with zeros to two characters, giving "01".
                    this.TransactionHeader.TransType = _General.AddStringToLeft(Convert.ToString(1), 2, "0");
                    this.TransactionHeader.ResponseID = "";
                    this.TransactionHeader.CreationDate = dt.ToString("yyyyMMdd");
                    this.TransactionHeader.CreationTime = dt.ToString("HHmm");
                    // FileType comes from the "Environment" configuration setting.
                    this.TransactionHeader.FileType = _General.ReadConfig("Environment");
                    this.TransactionHeader.RoutingNo = "";
                    // The segment terminator is set to this literal marker string, not to a
                    // separator character.
                    this.TransactionHeader.SegmentTerminator = "#_seg_term_#";
                    #endregion "TRANSACTION HEADER"

                    #region "INFORMATION SOURCE"
                    // The pharmacy phone with its dashes removed is used as the source's unique
                    // ID.
                    this.InformationSource.UniqueID = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    this.InformationSource.SourceName = _General.GetDataField(Dtpharmacy, "Name", 0);
                    // Message carries the report range as "#yyyyMMdd#-#yyyyMMdd#" built from
                    // FromDate and ToDate, with their time parts ignored.
                    this.InformationSource.Message = "#" + FromDate.ToString("yyyyMMdd") + "#-#" + ToDate.ToString("yyyyMMdd") + "#";
                    #endregion "INFORMATION SOURCE"

                    #region "PHARMACY HEADER"
                    this.PharmacyHeader.NPI = _General.GetDataField(Dtpharmacy, "NPI", 0);
                    this.PharmacyHeader.NCPDPProviderID = _General.GetDataField(Dtpharmacy, "NCPDP", 0);
                    this.PharmacyHeader.DEA = _General.GetDataField(Dtpharmacy, "DEA", 0);
                    this.PharmacyHeader.Pharmacy = _General.GetDataField(Dtpharmacy, "Name", 0);
                    this.PharmacyHeader.Address1 = _General.GetDataField(Dtpharmacy, "Address", 0);
                    this.PharmacyHeader.Address2 = "";
                    this.PharmacyHeader.City = _General.GetDataField(Dtpharmacy, "City", 0);
                    // The stored State value is a record ID. It is matched against RecordID in
                    // RX_Master and that row's TransmitCode is sent; patient state below is
                    // translated the same way.
                    this.PharmacyHeader.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(Dtpharmacy, "State", 0), "TransmitCode", "");
                    this.PharmacyHeader.ZIP = _General.GetDataField(Dtpharmacy, "Zip", 0).Replace("-", "");
                    this.PharmacyHeader.Phone = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    this.PharmacyHeader.ContactName = _General.GetDataField(Dtpharmacy, "ContactName", 0);
                    this.PharmacyHeader.ChainSiteID = "";
                    this.PharmacyHeader.LicenseNumber = _General.GetDataField(Dtpharmacy, "State_License_DPS", 0);
                    #endregion "PHARMACY HEADER"

                    #region "PATIENT DETAILS"
                    // The array has one slot per selected prescription, and slot j is assigned at
                    // the end of iteration j.
                    PatientDetail = new PatientDetails[DtRx.Rows.Count];
                    string PatType = "";
                    DataTable Dtuser;
                    for (int j = 0; j < DtRx.Rows.Count; j++)
                    {
                        PatType = "";
                        // A new PatientDetails object is created on each pass. Reusing the
                        // previous one would make every array slot refer to the same object.
                        PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);
                        PatDetails.Patient.PatientIdentifier = "";
                        //--------------------
                        PatType = _General.GetDataField(DtRx, "PatientIDQaulifier", j).Trim().ToLower();
                        switch (PatType)
                        {
                            case "123": PatType = "01"; break; // MASTER  //'Emirates ID 

                            case "324": PatType = "02"; break; // ALT'Social Security Number'

                            case "325": PatType = "05"; break; // ALT'Medical Record Number'

                            case "121": PatType = "06"; break; //'Driver's License Number'

                            case "120": PatType = "07"; break; // ALT  //'State Provided ID'

                            case "331": PatType = "08"; break; // ALT'Residential Visa Number'

                            case "": PatType = ""; break; //'BLANK'

                            default: PatType = "99"; break; // ALT
                        }
                        PatDetails.Patient.IDQualifier = PatType;
                        //---
                        PatDetails.Patient.PatientID = _General.GetDataField(DtRx, "SocialSecurityNo", j);
                        //--------------------
                        PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier = "";
                        PatDetails.Patient.AdditionalPatientIDQualifier = "";
                        PatDetails.Patient.AdditionalID = "";
                        //--------------------
                        PatDetails.Patient.LastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "LName", j));
                        PatDetails.Patient.FirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "FName", j));
                        PatDetails.Patient.MiddleName = "";
                        PatDetails.Patient.NamePrefix = "";
                        PatDetails.Patient.NameSuffix = "";
                        //--------------------
                        PatDetails.Patient.AddressInformation1 = _General.GetDataField(DtRx, "Address", j);
                        PatDetails.Patient.AddressInformation2 = "";
                        PatDetails.Patient.City = _General.GetDataField(DtRx, "CITY", j);
                        PatDetails.Patient.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "State", j), "TransmitCode", "");
                        PatDetails.Patient.ZIP = _General.GetDataField(DtRx, "ZIP", j);
                        PatDetails.Patient.Phone = _General.GetDataField(DtRx, "Phone", j).Replace("-", "");
                        //--------------------
                        PatDetails.Patient._DOB = Convert.ToDateTime(_General.GetDataField(DtRx, "DOB", j), _General.Culture);
                        if (PatDetails.Patient._DOB.Year < 1900) throw new Exception("Invalid Date of Birth..!!");
                        PatDetails.Patient.DATEOFBIRTH = PatDetails.Patient._DOB.ToString("yyyyMMdd");
                        // The Gender record ID is looked up in RX_Master's Code column. A
                        // case-insensitive "MALE" gives "M", "FEMALE" gives "F", and any other
                        // result gives "U".
                        if (_General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "Gender", j), "Code", "").ToUpper() == "MALE")
                        {
                            PatDetails.Patient.GenderCode = "M";
                        }
                        else if (_General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "Gender", j), "Code", "").ToUpper() == "FEMALE")
                        {
                            PatDetails.Patient.GenderCode = "F";
                        }
                        else
                        {
                            PatDetails.Patient.GenderCode = "U";
                        }
                        // Every real record gets species code "01".
                        PatDetails.Patient.SpeciesCode = "01";
                        //--------------------
                        PatType = "";
                        // Location codes "73" through "78" map in order to "01" through "06". A
                        // blank value stays blank and any other value becomes "99".
                        PatType = _General.GetDataField(DtRx, "LocationCode", j).Trim();
                        switch (PatType)
                        {
                            case "73": PatType = "01"; break;

                            case "74": PatType = "02"; break;

                            case "75": PatType = "03"; break;

                            case "76": PatType = "04"; break;

                            case "77": PatType = "05"; break;

                            case "78": PatType = "06"; break;

                            case "": PatType = ""; break; //'BLANK'

                            default: PatType = "99"; break; // ALT
                        }
                        PatDetails.Patient.PatientLocationCode = PatType;
                        //--------------------
                        PatDetails.Patient.Country = "";
                        PatDetails.Patient.NameofAnimal = "";
                        // The patient segment raises both counters by one; the dispensing and
                        // prescriber parts add one each, so a plain prescription adds 3 to both
                        // totals.
                        TPSegmentCount++;
                        TTSegmentCount++;
                        #endregion "PATIENT DETAILS"

                        #region "DISPENSING RECORD"
                        // ReportingStatus is the NewRecord enum value as an integer, left-padded
                        // with zeros to two characters.
                        PatDetails.DispensingRecord.ReportingStatus = _General.AddStringToLeft(((int)ReportingStatus.NewRecord).ToString(), 2, "0");
                        PatDetails.DispensingRecord.PrescriptionNumber = _General.GetDataField(DtRx, "RxPrintID", j).Trim();
                        PatDetails.DispensingRecord._RXID = _General.GetDataField(DtRx, "RxId", j).Trim();
                        DateTime tempdt = Convert.ToDateTime(_General.GetDataField(DtRx, "Written_Date", j), _General.Culture);
                        if (tempdt.Year < 1900) throw new Exception("Invalid Rx WrittenDate..!!");
                        PatDetails.DispensingRecord.DateWritten = tempdt.ToString("yyyyMMdd");
                        tempdt = Convert.ToDateTime(_General.GetDataField(DtRx, "Fill_Date", j), _General.Culture);
                        if (tempdt.Year < 1900) throw new Exception("Invalid Rx FillDate..!!");
                        // RefillsAuthorized is the current refill number plus the remaining
                        // refills, formatted with no decimals; for example, RxRefillID 2 and
                        // Refills 3 give "5". Both columns must parse as decimals, or the report
                        // fails.
                        PatDetails.DispensingRecord.RefillsAuthorized = string.Format("{0:0}",(Convert.ToDecimal(_General.GetDataField(DtRx, "RxRefillID", j).Trim()) + Convert.ToDecimal(_General.GetDataField(DtRx, "Refills", j).Trim())));
                        PatDetails.DispensingRecord.DateFilled = tempdt.ToString("yyyyMMdd");
                        // RefillNumber is RxRefillID parsed as a decimal and written back, so "02"
                        // becomes "2".
                        PatDetails.DispensingRecord.RefillNumber = Convert.ToDecimal(_General.GetDataField(DtRx, "RxRefillID", j).Trim()).ToString();
                        string AutoGenerateClaimResponse;
                        if (DtRx.Rows[j]["compound_drug"].ToString() == "1")
                        {
                            //'Code type -> NDC DRUG ID -> Unique prod number of 11 digits CODE
                            //-------------
                            string tID = _General.GetDataField(DtRx, "NDC_ProductID", j).Replace("-", "").Trim();
                            if (tID == "") tID = "123456";
                            // Dashes are removed from the NDC. When 11 or more characters remain,
                            // the six starting at index 5 are kept; anything shorter, including
                            // empty, falls back to "123456". For example, "12345-6789-01" becomes
                            // "12345678901", then "678901", giving ProductID "99999678901".
                            if (!(tID.Length < 11)) tID = tID.Substring(5, 6).Trim(); else tID = "123456";
                            PatDetails.DispensingRecord.ProductIDQualifier = "06";
                            PatDetails.DispensingRecord.ProductID = "99999" + tID;//'NDC 99999 - IS FOR CMPD DRUG
                        }
                        else
                        {
                            // Plain drugs send the NDC with dashes removed under qualifier "01".
                            PatDetails.DispensingRecord.ProductIDQualifier = "01";
                            PatDetails.DispensingRecord.ProductID = _General.GetDataField(DtRx, "NDC_ProductID", j).Replace("-", "");
                        }
                        //--------------------
                        PatDetails.DispensingRecord.QuantityDispensed = _General.GetDataField(DtRx, "QtyFilled", j);
                        PatDetails.DispensingRecord.DaysSupply = _General.GetDataField(DtRx, "Days", j).Trim();
                        //-------------------- 
                        PatType = "";
                        // "126" gives "02" and "125" gives "03"; every other value, including
                        // "124", "1200", "1201" and blank, gives "01".
                        PatType = _General.GetDataField(DtRx, "Unit_Of_Measure", j).Trim();
                        switch (PatType)
                        {
                            case "124": PatType = "01"; break;
                            case "126": PatType = "02"; break;
                            case "125": PatType = "03"; break;
                            case "1200": PatType = "01"; break;
                            case "1201": PatType = "01"; break;
                            default: PatType = "01"; break;
                        }
                        PatDetails.DispensingRecord.DrugDosageUnitsCode = PatType;
                        //--------------------
                        PatType = "";
                        // Listed origin codes map to the values named in the trailing comments;
                        // any other value, blank included, becomes "99".
                        PatType = _General.GetDataField(DtRx, "Rx_Origin", j).Trim();
                        switch (PatType)
                        {
                            case "179": PatType = "05"; break;// FACSIMILE
                            case "180": PatType = "04"; break;// VOICE
                            case "178": PatType = "02"; break;// ELECTRONIC
                            case "177": PatType = "01"; break;// WRITTEN
                            default: PatType = "99";break; // ALT
                        }
                        PatDetails.DispensingRecord.TransmissionFormofRxOriginCode = PatType;
                        //--------------------
                        if (_General.GetDataField(DtRx, "PendingStatus", j) == "2")
                        {
                            PatDetails.DispensingRecord.PartialFillIndicator = "01";
                        }
                        else
                        {
                            // For any other PendingStatus, a completed row in
                            // Rx_PartialFillHistory for this prescription marks it "02"; otherwise
                            // it is "00".
                            DataTable Dtpartial1 = gen.ReturnDataTable("Select * from Rx_PartialFillHistory where ispartialcompleted=1 and RxID = " + _General.GetDataField(DtRx, "RecordID", j) + "");
                            if (Dtpartial1.Rows.Count > 0)
                            {
                                // FINAL PICKUP
                                PatDetails.DispensingRecord.PartialFillIndicator = "02";
                            }
                            else
                            {
                                // NORMAL FILL
                                PatDetails.DispensingRecord.PartialFillIndicator = "00";
                            }
                        }
                        // -------------------
                        PatDetails.DispensingRecord.PharmacistNPI = "";
                        // The pharmacist license is the state_license of the rx_user who created
                        // this rx_process record, read from row 0 of the result.
                        Dtuser = gen.ReturnDataTable("Select  state_license from rx_user where recordid in (select createdby from rx_process where recordid in (" + _General.GetDataField(DtRx, "recordid", j).Trim() + "))");
                        PatDetails.DispensingRecord.PharmacistStateLicenseNumber = _General.GetDataField(Dtuser, "state_license", 0);
                        // AutoGenerateClaimResponse starts at "0", and any exception while reading
                        // it is swallowed, so the field keeps that value.
                        AutoGenerateClaimResponse = "0";
                        try
                        {
                            AutoGenerateClaimResponse = _General.GetDataField(DtRx, "AutoGenerateClaimResponse", j).Trim();
                        }
                        catch { }
                        
                        PatType = "";
                        // An empty or "0" Plan_ID gives payment type "01", or "04" when
                        // PMPIndicator is "1". With a plan, a case-insensitive plan name of
                        // medicaid gives "02" and medicare gives "03"; otherwise IsWorkmen "1"
                        // gives "06" and everything else gives "04". A failure reading
                        // PMPIndicator keeps "01".
                        PatType = _General.GetDataField(DtRx, "Plan_ID", j).Trim();
                        if (PatType == "0" || PatType == "")
                        {
                            PatDetails.DispensingRecord.PaymentType = "01";
                            try 
                            {
                                if (_General.GetDataField(DtRx, "PMPIndicator", j).Trim() == "1") PatDetails.DispensingRecord.PaymentType = "04";
                            }
                            catch {
                                PatDetails.DispensingRecord.PaymentType = "01";
                            }
                        }
                        else {
                            PatType = _General.GetDataField(DtRx, "Plan", j).Trim();
                            if (PatType.ToLower().Trim() == "medicaid")
                            {
                                PatDetails.DispensingRecord.PaymentType = "02";
                            }
                            else if (PatType.ToLower().Trim() == "medicare")
                            {
                                PatDetails.DispensingRecord.PaymentType = "03";
                            }
                            else if (_General.GetDataField(DtRx, "IsWorkmen", j) == "1")
                            {
                                PatDetails.DispensingRecord.PaymentType = "06";
                            }
                            else
                            {
                                PatDetails.DispensingRecord.PaymentType = "04";
                            }
                            
                        }


                        // DateSold starts as the fill date and is replaced by the parsed
                        // PickupDate when one is present. The later check restores the fill date
                        // if the result is blank.
                        PatDetails.DispensingRecord.DateSold = PatDetails.DispensingRecord.DateFilled;
                        if (_General.GetDataField(DtRx, "PickupDate", j) != "")
                        {
                            tempdt = Convert.ToDateTime(_General.GetDataField(DtRx, "PickupDate", j), _General.Culture);
                            PatDetails.DispensingRecord.DateSold = tempdt.ToString("yyyyMMdd");
                        }
                        if (PatDetails.DispensingRecord.DateSold == "") PatDetails.DispensingRecord.DateSold = PatDetails.DispensingRecord.DateFilled;
                        //-------------------
                        PatDetails.DispensingRecord.RxNormProductQualifier = "";
                        PatDetails.DispensingRecord.RxNormCode = "";
                        PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = "";
                        PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = "";
                        try
                        {
                            // Electronic prescription order and message IDs are filled only when
                            // this rx_process row has a non-empty message ID and the pharmacy
                            // State record ID is "215" or "299". Each value is trimmed and cut to
                            // at most 35 characters. Any exception is swallowed so the report
                            // continues.
                            DataTable DtSurescript = gen.ReturnDataTable("Select SurescriptMsgID,SurescriptOrderNo from rx_process where isnull(SurescriptMsgID,'')!='' and RecordID = " + _General.GetDataField(DtRx, "RecordID", j) + "");
                            if (DtSurescript.Rows.Count > 0 && (_General.GetDataField(Dtpharmacy, "State", 0) == "215" || _General.GetDataField(Dtpharmacy, "State", 0) == "299"))
                            {
                                if (DtSurescript.Rows[0]["SurescriptOrderNo"].ToString().Trim().Length > 35) PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = DtSurescript.Rows[0]["SurescriptOrderNo"].ToString().Trim().Substring(0, 35); else PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = DtSurescript.Rows[0]["SurescriptOrderNo"].ToString().Trim();
                                if (DtSurescript.Rows[0]["SurescriptMsgID"].ToString().Trim().Length > 35) PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = DtSurescript.Rows[0]["SurescriptMsgID"].ToString().Trim().Substring(0, 35); else PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = DtSurescript.Rows[0]["SurescriptMsgID"].ToString().Trim();                                
                            }
                        }
                        catch { }
                        TPSegmentCount++;
                        TTSegmentCount++;
                        #endregion "DISPENSING RECORD"

                        #region "COMPOUND DRUG INGREDIENT"

                        if (DtRx.Rows[j]["compound_drug"].ToString().Trim() == "1")
                        {
                            DtDrugCmpd = gen.ReturnDataTable("Select * from Rx_Drugcmddtl where RefRecordID = " + _General.GetDataField(DtRx, "DrugId", j).Trim());
                            // Ingredients come from Rx_DrugCmdDtlCost joined to rx_drug, limited
                            // to control classes 2 through 6 and sorted by numeric quantity in
                            // descending order. The ingredient array is sized to that row count.
                            DtDrugCmpdCost = gen.ReturnDataTable("Select d.control_class,d.Unit_Of_Measure,* from Rx_DrugCmdDtlCost c left outer join rx_drug d on d.recordid=c.DrugId where d.Control_Class in (2,3,4,5,6) and c.RefRecordID = " + _General.GetDataField(DtRx, "DrugId", j).Trim() + " order by convert(float, isnull(c.Quantity,0)) desc ");
                            PatDetails.ArrCDIDetails = new CDIDetails[DtDrugCmpdCost.Rows.Count];
                            //-------
                            for (int k = 0; k < DtDrugCmpdCost.Rows.Count; k++)
                            {
                                PatDetails.CDIDetails = new CDIDetails(FieldSeperator, SegmentSeperator);
                                // Ingredient sequence numbers start at 1, following the descending
                                // quantity order.
                                PatDetails.CDIDetails.CompoundDrugIngredientSequenceNo = Convert.ToString(k + 1);//--------------DRUGID1-SerialNumber
                                PatDetails.CDIDetails.ProductIDQualifier = "01";//------------
                                PatDetails.CDIDetails.ProductID = DtDrugCmpdCost.Rows[k]["NDC_productID"].ToString().Trim();
                                PatDetails.CDIDetails.ComponentIngredientQuantity = DtDrugCmpdCost.Rows[k]["Quantity"].ToString().Trim();
                                if (k == 0) { 
                                    // Only the first ingredient, the one with the largest
                                    // quantity, replaces the record's QuantityDispensed.
                                    PatDetails.DispensingRecord.QuantityDispensed = PatDetails.CDIDetails.ComponentIngredientQuantity; 
                                }
                                //----
                                PatType = "";
                                PatType = DtDrugCmpdCost.Rows[k]["Unit_Of_Measure"].ToString().Trim();
                                // Ingredient units map "124", "126" and "125" to "01", "02" and
                                // "03". Unlike the main record, any other value leaves the code
                                // blank.
                                switch (PatType)
                                {
                                    case "124": PatType = "01"; break;
                                    case "126": PatType = "02"; break;
                                    case "125": PatType = "03"; break;
                                    default: PatType = "";break;
                                }
                                PatDetails.CDIDetails.CompoundDrugDosageUnitsCode = PatType;
                                //-----
                                PatDetails.ArrCDIDetails[k] = PatDetails.CDIDetails;
                                // Each ingredient adds one segment to both counters; for example,
                                // a compound with 2 ingredients adds 5 in total.
                                TPSegmentCount++;
                                TTSegmentCount++;
                            }
                        }
                        else
                        {
                            // Plain prescriptions carry a null ingredient array.
                            PatDetails.ArrCDIDetails = null;
                        }
                        #endregion "COMPOUND DRUG INGREDIENT"

                        #region "ALT ID's"
                        PatDetails.AIR.StateIssuingRxSerialNo = "";
                        PatDetails.AIR.StateIssuedRxSerialNo = "";
                        // For the pharmacy State record "215" the issued serial number is set to a
                        // fixed value instead of blank.
                        if (_General.GetDataField(Dtpharmacy, "State", 0) == "215") PatDetails.AIR.StateIssuedRxSerialNo = "EEEEEEEE";

                        PatDetails.AIR.IDIssuingJurisdiction = "";

                        // By default the drop-off person is the patient: same ID qualifier and ID,
                        // relationship "01", and the patient's names.
                        PatDetails.AIR.IDQualifierOfPersonDroppingOff = PatDetails.Patient.IDQualifier;
                        PatDetails.AIR.IDOfPersonDroppingOff = PatDetails.Patient.PatientID;

                        PatDetails.AIR.RelationshipOfPersonDroppingOff = "01";
                        PatDetails.AIR.LastNameOfPersonDroppingOff = PatDetails.Patient.LastName;
                        PatDetails.AIR.FirstNameOfPersonDroppingOff = PatDetails.Patient.FirstName;

                        PatDetails.AIR.PickingUpIdentifierQualifier = "01";

                        PatDetails.AIR.LastNameOfPharmacist = "";
                        PatDetails.AIR.FirstNameOfPharmacist = "";
                        //-------

                        DataTable Dtpos = gen.ReturnDataTable("select Pickingup_Lname,Pickingup_Fname,Pickingup_IdQualifier,Pickingup_PatientID,Pickingup_Relationship,Pickingup_Identifier from pos_pos where isnull(pickingup_patientid,'') !='' and recordid in (select posid from pos_posdetail where RxID='" + _General.GetDataField(DtRx, "RxId", j).Trim().Replace("'", "''") + "' and ISNULL(ReturnStatus,0)!=1)");
                        if (Dtpos.Rows.Count > 0)
                        {
                            PatDetails.AIR.IDQualifierOfPersonDroppingOff = Dtpos.Rows[0]["Pickingup_IdQualifier"].ToString().Trim();
                            PatDetails.AIR.IDOfPersonDroppingOff = Dtpos.Rows[0]["Pickingup_PatientID"].ToString().Trim();
                            PatDetails.AIR.RelationshipOfPersonDroppingOff = Dtpos.Rows[0]["Pickingup_Relationship"].ToString().Trim();
                            PatDetails.AIR.LastNameOfPersonDroppingOff = Dtpos.Rows[0]["Pickingup_Lname"].ToString().Trim();
                            PatDetails.AIR.FirstNameOfPersonDroppingOff = Dtpos.Rows[0]["Pickingup_Fname"].ToString().Trim();
                            PatDetails.AIR.PickingUpIdentifierQualifier = Dtpos.Rows[0]["Pickingup_Identifier"].ToString().Trim();
                        }
                        else
                        {
                            // Otherwise the patient's own picking-up fields are used when
                            // Pickingup_PatientID is non-empty, while the names stay the
                            // patient's. With neither source, the defaults above stand.
                            Dtpos = gen.ReturnDataTable("select Pickingup_IdQualifier,Pickingup_PatientID,Pickingup_Relationship,Pickingup_Identifier from RX_Patient where isnull(Pickingup_PatientID,'') !='' and RecordID ='" + _General.GetDataField(DtRx, "PatientID", j).Trim().Replace("'", "''") + "' ");
                            if (Dtpos.Rows.Count > 0)
                            {
                                PatDetails.AIR.IDQualifierOfPersonDroppingOff = Dtpos.Rows[0]["Pickingup_IdQualifier"].ToString().Trim();
                                PatDetails.AIR.IDOfPersonDroppingOff = Dtpos.Rows[0]["Pickingup_PatientID"].ToString().Trim();
                                PatDetails.AIR.RelationshipOfPersonDroppingOff = Dtpos.Rows[0]["Pickingup_Relationship"].ToString().Trim();
                                PatDetails.AIR.LastNameOfPersonDroppingOff = PatDetails.Patient.LastName;
                                PatDetails.AIR.FirstNameOfPersonDroppingOff = PatDetails.Patient.FirstName;
                                PatDetails.AIR.PickingUpIdentifierQualifier = Dtpos.Rows[0]["Pickingup_Identifier"].ToString().Trim();
                            }
                        }
                        #endregion "ALT ID's"

                        #region "PRESCRIBER"
                        // Prescriber fields come straight from the view row: special characters
                        // are removed from the names and dashes from the office phone.
                        PatDetails.Prescriber.NPI = _General.GetDataField(DtRx, "NPI", j);
                        PatDetails.Prescriber.DEANumber = _General.GetDataField(DtRx, "DEA_Number", j);
                        PatDetails.Prescriber.DEANumberSuffix = "";
                        PatDetails.Prescriber.PrescriberStateLicenseNo = _General.GetDataField(DtRx, "State_License", j);
                        PatDetails.Prescriber.LastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrLName", j));
                        PatDetails.Prescriber.FirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrFName", j));
                        PatDetails.Prescriber.MiddleName = "";
                        PatDetails.Prescriber.Phone = _General.GetDataField(DtRx, "Office_Phone", j).Replace("-", "");
                        TPSegmentCount++;
                        TTSegmentCount++;
                        #endregion "PRESCRIBER"

                        PatientDetail[j] = PatDetails;

                    }

                    // The totals are copied into the trailers, and then the counters go back to 2
                    // and 5 for the next call. For example, three plain prescriptions give
                    // DetailSegmentCount "11" and SegmentCount "14".
                    this.PharmacyTrailer.DetailSegmentCount = TPSegmentCount.ToString();
                    TPSegmentCount = 2;
                    // The trailer repeats the header's control number, so both carry the same
                    // value.
                    this.TransactionTrailer.TransactionControlNo = this.TransactionHeader.TransControlNo;
                    this.TransactionTrailer.SegmentCount = TTSegmentCount.ToString();
                    TTSegmentCount = 5;

                    // GenerateRequest receives the version, directory, FilePrefix by ref and the
                    // IsSend flag, and its result is returned unchanged.
                    return GenerateRequest("4.2B", DirectoryPath, ref FilePrefix, IsSend);

                }
                else
                {
                    #region "TRANSACTION HEADER"
                    // The zero-report header uses the same control-number choice and fixed values
                    // as the main branch.
                    this.TransactionHeader.VersionNo = "4.2B";
                    if (_General.GetDataField(Dtpharmacy, "State", 0) == "266")
                    {
                        this.TransactionHeader.TransControlNo = FilePrefix;
                    }
                    else
                    {
                        this.TransactionHeader.TransControlNo = TCNum;
                    }
                    this.TransactionHeader.TransType = _General.AddStringToLeft(Convert.ToString(1), 2, "0");
                    this.TransactionHeader.ResponseID = "";
                    this.TransactionHeader.CreationDate = dt.ToString("yyyyMMdd");
                    this.TransactionHeader.CreationTime = dt.ToString("HHmm");
                    this.TransactionHeader.FileType = _General.ReadConfig("Environment");
                    this.TransactionHeader.RoutingNo = "";
                    this.TransactionHeader.SegmentTerminator = "#_seg_term_#";
                    #endregion "TRANSACTION HEADER"

                    #region "INFORMATION SOURCE"
                    this.InformationSource.UniqueID = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    this.InformationSource.SourceName = _General.GetDataField(Dtpharmacy, "Name", 0);
                    this.InformationSource.Message = "#" + FromDate.ToString("yyyyMMdd") + "#-#" + ToDate.ToString("yyyyMMdd") + "#";
                    #endregion "INFORMATION SOURCE"

                    #region "PHARMACY HEADER"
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
                    this.PharmacyHeader.ContactName = _General.GetDataField(Dtpharmacy, "ContactName", 0);
                    this.PharmacyHeader.LicenseNumber = _General.GetDataField(Dtpharmacy, "State_License_DPS", 0);

                    #endregion "PHARMACY HEADER"
                   
                    #region "PATIENT DETAILS"
                    // The zero report holds exactly one placeholder entry with patient "Zero
                    // Report". Nearly every field is empty, and the server date is used as both
                    // fill date and sold date.
                    PatientDetail = new PatientDetails[1];
                    PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);
                    PatDetails.Patient.PatientIdentifier = "";
                    //--------------------
                    PatDetails.Patient.IDQualifier ="" ;
                    PatDetails.Patient.PatientID = "";
                    //--------------------
                    PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier = "";
                    PatDetails.Patient.AdditionalPatientIDQualifier = "";
                    PatDetails.Patient.AdditionalID = "";
                    //-------------------
                    PatDetails.Patient.LastName = "Report";
                    PatDetails.Patient.FirstName = "Zero";
                    PatDetails.Patient.MiddleName = "";
                    PatDetails.Patient.NamePrefix = "";
                    PatDetails.Patient.NameSuffix = "";
                    //-------------------
                    PatDetails.Patient.AddressInformation1 = "";
                    PatDetails.Patient.AddressInformation2 = "";
                    PatDetails.Patient.City = "";
                    PatDetails.Patient.State ="";
                    PatDetails.Patient.ZIP = "";
                    PatDetails.Patient.Phone = "";
                    //-------------------
                    PatDetails.Patient.GenderCode = "";
                    //--------------------
                    PatDetails.Patient.SpeciesCode = "";
                    PatDetails.Patient.PatientLocationCode = "";
                    PatDetails.Patient.Country = "";
                    PatDetails.Patient.NameofAnimal="";
                    // Only the patient and dispensing segments are counted here, so from the base
                    // values the trailers read "4" and "7".
                    TPSegmentCount++;
                    TTSegmentCount++;
                    #endregion "PATIENT DETAILS"

                    PatDetails.DispensingRecord.ReportingStatus = "";
                    PatDetails.DispensingRecord.PrescriptionNumber = "";
                    PatDetails.DispensingRecord._RXID = "";
                    PatDetails.DispensingRecord.DateWritten = "";
                    PatDetails.DispensingRecord.DateFilled = dt.ToString("yyyyMMdd");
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

                    TPSegmentCount++;
                    TTSegmentCount++;
                    #region "COMPOUND DRUG INGREDIENT"
                    // The ingredient array is finally left null, as for a plain prescription.
                    PatDetails.ArrCDIDetails = new CDIDetails[0];
                    PatDetails.CDIDetails = new CDIDetails(FieldSeperator, SegmentSeperator);
                    PatDetails.ArrCDIDetails = null;
                    #endregion "COMPOUND DRUG INGREDIENT"

                    #region "ALT ID's"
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
                    #endregion "ALT ID's"

                    #region "PRESCRIBER"
                    // Prescriber NPI carries the literal token "<blankfield>", while every other
                    // prescriber field is an empty string.
                    PatDetails.Prescriber.NPI = "<blankfield>";
                    PatDetails.Prescriber.DEANumber = "";
                    PatDetails.Prescriber.DEANumberSuffix = "";
                    PatDetails.Prescriber.PrescriberStateLicenseNo = "";
                    PatDetails.Prescriber.LastName = "";
                    PatDetails.Prescriber.FirstName = "";
                    PatDetails.Prescriber.MiddleName = "";
                    PatDetails.Prescriber.Phone = "";

                    #endregion "PRESCRIBER"
                    PatientDetail[0] = PatDetails;
                    this.PharmacyTrailer.DetailSegmentCount = TPSegmentCount.ToString();
                    TPSegmentCount = 2;
                    this.TransactionTrailer.TransactionControlNo = this.TransactionHeader.TransControlNo;
                    this.TransactionTrailer.SegmentCount = TTSegmentCount.ToString();
                    TTSegmentCount = 5;

                    return GenerateRequest("4.2B", DirectoryPath, ref FilePrefix, IsSend);
                }




            }

            catch (Exception be)
            {
                // The counters go back to their base values before rethrowing, so a failed run
                // does not raise the next report's counts.
                TPSegmentCount = 2;
                TTSegmentCount = 5;
                throw be;
            }
            finally
            {
            }
        }
    }
}
