/*
 * Builds a version 4.2A report of prescription fills whose control class is 2 through 7 and whose
 * fill date falls in a date range, then hands it to GenerateRequest. Selected prescriptions are
 * read from the database. The class-level header, pharmacy and per-prescription records (patient,
 * dispensing, compound ingredients, additional information, prescriber) are filled in turn, with
 * internal code ids translated into two-character report codes. When no prescription qualifies, a
 * single zero-report record is built instead. TPSegmentCount and TTSegmentCount are class fields
 * that rise with each counted segment, are copied into the trailers, and are set back to 2 and 5
 * before GenerateRequest reads the shared fields; on any failure they are set back the same way
 * before the exception is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace GARLADOR.PMP
{
    public partial class PMBProcess
    {
        /// <summary>
        /// Returns whatever GenerateRequest returns. SelectedRecordid is a comma-separated list of
        /// prescription record ids. FromDate and ToDate bound the fill date by calendar day, and
        /// both ends are included. FilePrefix is read as the control number for one pharmacy state
        /// and is passed by ref to GenerateRequest, so any value assigned there reaches the caller.
        /// IsSend and DirectoryPath are passed through unchanged.
        /// </summary>
        private string GeneratePDMP_42A(string SelectedRecordid, DateTime FromDate, DateTime ToDate, bool IsSend, string DirectoryPath, ref string FilePrefix)
        {
            try
            {

                // Reads Dtpharmacy as it stands on entry; the table is reloaded from Rx_Pharmacy
                // only after the prescription query further down. When State is "266", the
                // caller's FilePrefix becomes the control number. Otherwise gen supplies a new
                // unique id on each call.
                if (_General.GetDataField(Dtpharmacy, "State", 0) == "266")
                {
                    TCNum = FilePrefix;
                }
                else
                {
                    TCNum = gen.GenerateUniqueStringId();
                }



                // Stores the requested range in class fields alongside the other shared report
                // state.
                FDate = FromDate;
                TDate = ToDate;
                // A blank selection becomes "0", so the IN list built below is never empty.
                if (SelectedRecordid.Trim() == "") SelectedRecordid = "0";
                List<string> recordIds = new List<string>();
                // Keeps only parts that parse as long, re-emitted in their parsed form. Example:
                // "12, x ,7" splits into "12", " x ", "7"; " x " fails to parse, so the result is
                // "12,7". If nothing parses, the list falls back to "0".
                foreach (string part in SelectedRecordid.Split(','))
                {
                    long recordId;
                    if (long.TryParse(part.Trim(), out recordId)) recordIds.Add(recordId.ToString());
                }
                SelectedRecordid = recordIds.Count > 0 ? string.Join(",", recordIds) : "0";
                // Creation date and time come from the database server clock through getdate(),
                // not from the local machine.
                DateTime dtServer = Convert.ToDateTime(gen.ReturnDataTable("Select getdate()").Rows[0][0]);


                // Selects the listed prescriptions that are not in pending status 1 or 2, whose
                // rxstatus is one of the listed values, and whose control class is 2 to 7. The
                // fill date must fall between the two dates inclusive. Both sides go through style
                // 101 (MM/dd/yyyy), so time of day is dropped. RxID and compound_drug (null read
                // as 0) are aliased ahead of all other columns.
                DtRx = gen.ReturnDataTable("Select Recordid as 'RxID', isnull(compound_drug,0) as compound_drug ,* from RXv_Process Where recordid in (" + SelectedRecordid + ") and isnull(PendingStatus,0) not in (1,2) and convert(int,isnull(RXv_Process.rxstatus,'0')) in (1,3,5,8,9,10,13)"
                + " and  RxControlClass in('2','3','4','5','6','7') and "
                + " convert(datetime,convert(Varchar(50),fill_date,101)) "
                + " between "
                + " convert(datetime,convert(Varchar(50),'" + (FromDate).Date.ToString("MM/dd/yyyy") + "',101)) and convert(datetime,convert(Varchar(50),'" + (ToDate).Date.ToString("MM/dd/yyyy") + "',101)) " +
                 " ");

                // DtMaster is used as a lookup by RecordID: TransmitCode supplies state codes, and
                // Code supplies gender text.
                DtMaster = gen.ReturnDataTable("Select * from RX_Master");
                // Only the first pharmacy row is loaded, and every read below uses row index 0.
                Dtpharmacy = gen.ReturnDataTable("Select top 1 * from Rx_Pharmacy");

                // The row count chooses between the data report and the zero report; both branches
                // fill the same header, source and pharmacy fields.
                if (DtRx.Rows.Count > 0)
                {
                    //Create Header Detail
                    TransactionHeader.VersionNo = "4.2A";
                    // Makes the same choice as TCNum above, so the header carries either the
                    // caller's FilePrefix or the generated id.
                    if (_General.GetDataField(Dtpharmacy, "State", 0) == "266")
                    {
                        TransactionHeader.TransControlNo = FilePrefix;
                    }
                    else
                    {
                        TransactionHeader.TransControlNo = TCNum;
                    }
                    TransactionHeader.TransType = _General.AddStringToLeft(Convert.ToString(1), 2, "0");
                    TransactionHeader.ResponseID = "";
                    TransactionHeader.CreationDate = dtServer.ToString("yyyyMMdd");
                    TransactionHeader.CreationTime = dtServer.ToString("HHmm");
                    TransactionHeader.FileType = _General.ReadConfig("Environment");
                    TransactionHeader.RoutingNo = "";
                    TransactionHeader.SegmentTerminator = "#_seg_term_#";

                    // The pharmacy phone, with dashes removed, serves as the source id;
                    // "123-456-7890" becomes "1234567890".
                    InformationSource.UniqueID = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    InformationSource.SourceName = _General.GetDataField(Dtpharmacy, "Name", 0);
                    // Both range dates are written as yyyyMMdd, each wrapped in "#", and the two
                    // are joined by "-".
                    InformationSource.Message = "#" + FromDate.ToString("yyyyMMdd") + "#-#" + ToDate.ToString("yyyyMMdd") + "#";

                    PharmacyHeader.NPI = _General.GetDataField(Dtpharmacy, "NPI", 0);
                    PharmacyHeader.NCPDPProviderID = _General.GetDataField(Dtpharmacy, "NCPDP", 0);
                    PharmacyHeader.DEA = _General.GetDataField(Dtpharmacy, "DEA", 0);
                    PharmacyHeader.Pharmacy = _General.GetDataField(Dtpharmacy, "Name", 0);
                    PharmacyHeader.Address1 = _General.GetDataField(Dtpharmacy, "Address", 0);
                    // An address longer than 30 characters after trimming is cut to its first 30.
                    // A shorter one keeps its untrimmed form from the line above. If anything
                    // throws, the empty catch leaves the full address in place.
                    try
                    {
                        if (_General.GetDataField(Dtpharmacy, "Address", 0).Trim().Length > 30) PharmacyHeader.Address1 = _General.GetDataField(Dtpharmacy, "Address", 0).Trim().Substring(0, 30);
                    }
                    catch
                    {
                    }
                    PharmacyHeader.Address2 = "";
                    PharmacyHeader.City = _General.GetDataField(Dtpharmacy, "City", 0);
                    // The pharmacy's state record id is translated to its TransmitCode through
                    // DtMaster.
                    PharmacyHeader.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(Dtpharmacy, "State", 0), "TransmitCode", "");
                    PharmacyHeader.ZIP = _General.GetDataField(Dtpharmacy, "Zip", 0).Replace("-", "");
                    PharmacyHeader.Phone = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    PharmacyHeader.ContactName = _General.GetDataField(Dtpharmacy, "ContactName", 0);
                    // A blank contact name is replaced with "RPH".
                    if (_General.GetDataField(Dtpharmacy, "ContactName", 0).Trim()=="") PharmacyHeader.ContactName = "RPH";
                    PharmacyHeader.ChainSiteID = "";
                    PharmacyHeader.LicenseNumber = _General.GetDataField(Dtpharmacy, "State_License_DPS", 0);

                    // One slot per selected prescription; each slot is filled at the end of its
                    // loop pass.
                    PatientDetail = new PatientDetails[DtRx.Rows.Count];
                    string Qal = "";
                    DataTable DTPickingUp;
                    DateTime dt;
                    for (int i = 0; i < DtRx.Rows.Count; i++)
                    {
                        Qal = "";
                        // A fresh PatientDetails is built for each row with the shared separators.
                        // The PatDetails field serves as the working object and is then stored in
                        // the array.
                        PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);

                        //Create Patient Record
                        PatDetails.Patient.PatientIdentifier = "";
                        // Maps six known qualifier ids to "01", "02", "05", "06", "07" and "08".
                        // An empty value stays empty, and any other non-empty value becomes "99".
                        // Example: "325" becomes "05".
                        Qal = _General.GetDataField(DtRx, "PatientIDQaulifier", i).Trim().ToLower();
                        switch (Qal)
                        {
                            case "123":
                                Qal = "01";
                                break;

                            case "324":
                                Qal = "02";
                                break;

                            case "325":
                                Qal = "05";
                                break;

                            case "121":
                                Qal = "06";
                                break;

                            case "120":
                                Qal = "07";
                                break;

                            case "331":
                                Qal = "08";
                                break;

                            case "":
                                Qal = "";
                                break;

                            default:
                                Qal = "99";
                                break;
                        }
                        PatDetails.Patient.IDQualifier = Qal;
                        // SocialSecurityNo is sent as the patient ID. If it is empty, pickup data
                        // found further down can fill it.
                        PatDetails.Patient.PatientID = _General.GetDataField(DtRx, "SocialSecurityNo", i);
                        PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier = "";
                        PatDetails.Patient.AdditionalPatientIDQualifier = "";
                        PatDetails.Patient.AdditionalID = "";
                        // Names pass through RemoveSpecialCharac before use; the AIR drop-off
                        // names copied later use these cleaned forms.
                        PatDetails.Patient.LastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "LName", i));
                        PatDetails.Patient.FirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "FName", i));
                        PatDetails.Patient.MiddleName = "";
                        PatDetails.Patient.NamePrefix = "";
                        PatDetails.Patient.NameSuffix = "";
                        PatDetails.Patient.AddressInformation1 = _General.GetDataField(DtRx, "Address", i);
                        PatDetails.Patient.AddressInformation2 = "";
                        PatDetails.Patient.City = _General.GetDataField(DtRx, "CITY", i);
                        PatDetails.Patient.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "State", i), "TransmitCode", "");
                        PatDetails.Patient.ZIP = _General.GetDataField(DtRx, "ZIP", i);
                        PatDetails.Patient.Phone = _General.GetDataField(DtRx, "Phone", i).Replace("-", "");
                        // DOB is parsed with _General.Culture. A parse failure, or a year before
                        // 1900, throws and aborts the whole report through the catch at the end.
                        PatDetails.Patient._DOB = Convert.ToDateTime(_General.GetDataField(DtRx, "DOB", i),_General.Culture);
                        if (PatDetails.Patient._DOB.Year < 1900) throw new Exception("Invalid Date of Birth..!!");
                        PatDetails.Patient.DATEOFBIRTH = PatDetails.Patient._DOB.ToString("yyyyMMdd");
                        // The gender record id is looked up in DtMaster's Code column and compared
                        // case-insensitively. "MALE" gives M and "FEMALE" gives F. Anything else,
                        // including an empty lookup result, gives U.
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
                        PatDetails.Patient.SpeciesCode = "01";
                        // Location ids "73" to "78" map in order to "01" to "06". An empty value
                        // stays empty, and any other value becomes "99".
                        Qal = _General.GetDataField(DtRx, "LocationCode", i).Trim();
                        switch (Qal)
                        {
                            case "73":
                                Qal = "01";
                                break;

                            case "74":
                                Qal = "02";
                                break;

                            case "75":
                                Qal = "03";
                                break;

                            case "76":
                                Qal = "04";
                                break;

                            case "77":
                                Qal = "05";
                                break;

                            case "78":
                                Qal = "06";
                                break;

                            case "":
                                Qal = "";
                                break;

                            default:
                                Qal = "99";
                                break;
                        }
                        PatDetails.Patient.PatientLocationCode = Qal;
                        PatDetails.Patient.Country = "";
                        PatDetails.Patient.NameofAnimal = "";
                        // Counts the patient segment. Both counters rise together, one for the
                        // pharmacy trailer and one for the transaction trailer.
                        TPSegmentCount += 1;
                        TTSegmentCount += 1;

                        //Create Dispensing Record
                        PatDetails.DispensingRecord.ReportingStatus = _General.AddStringToLeft(((int)ReportingStatus.NewRecord).ToString(), 2, "0");
                        // RxPrintID supplies the printed prescription number, while RxId is kept
                        // separately in _RXID.
                        PatDetails.DispensingRecord.PrescriptionNumber = _General.GetDataField(DtRx, "RxPrintID", i).Trim();
                        PatDetails.DispensingRecord._RXID = _General.GetDataField(DtRx, "RxId", i).Trim();
                        // Written and fill dates are each parsed with _General.Culture and
                        // rejected when the year is before 1900. dt is reused, so it holds the
                        // fill date when DateFilled is set two lines down.
                        dt = Convert.ToDateTime(_General.GetDataField(DtRx, "Written_Date", i),_General.Culture);
                        if (dt.Year<1900) throw new Exception("Invalid Rx WrittenDate..!!");
                        PatDetails.DispensingRecord.DateWritten = dt.ToString("yyyyMMdd");
                        dt = Convert.ToDateTime(_General.GetDataField(DtRx, "Fill_Date", i),_General.Culture);
                        if (dt.Year<1900) throw new Exception("Invalid Rx FillDate..!!");
                        // Authorized refills are the sum of RxRefillID and Refills, formatted
                        // without decimals. Example: RxRefillID "1" and Refills "3" give "4". A
                        // blank or non-numeric value in either column throws.
                        PatDetails.DispensingRecord.RefillsAuthorized = String.Format("{0:0}", Convert.ToDecimal(_General.GetDataField(DtRx, "RxRefillID", i).Trim()) + Convert.ToDecimal(_General.GetDataField(DtRx, "Refills", i).Trim()));
                        PatDetails.DispensingRecord.DateFilled = dt.ToString("yyyyMMdd");
                        // RxRefillID is parsed as a decimal and printed back as the refill number.
                        PatDetails.DispensingRecord.RefillNumber = Convert.ToDecimal(_General.GetDataField(DtRx, "RxRefillID", i).Trim()).ToString();
                        string AutoGenrateDisResponse;
                        // Check if Compounded Drug
                        if (DtRx.Rows[i]["compound_drug"].ToString()=="1")
                        {
                            //NDC product ID remove "-" and get last six digits
                            string s = _General.GetDataField(DtRx, "NDC_ProductID", i).Replace("-", "").Trim();
                            // An NDC that is empty after removing dashes falls back to "123456".
                            if (s == "") s = "123456";
                            // Example: "12345-6789-01" becomes "12345678901", which is 11
                            // characters, and Substring(5, 6) gives "678901", so ProductID is
                            // "99999678901". Anything shorter than 11 characters uses "123456".
                            if (s.Length >= 11)
                                s = s.Substring(5, 6).Trim(); // Get Last 6 digits of NDCproductid
                            else
                                s = "123456";
                            // Compounds get qualifier "06" with the "99999" prefix. ProductID is
                            // replaced below by the first listed ingredient's NDC when any
                            // ingredient row matches.
                            PatDetails.DispensingRecord.ProductIDQualifier = "06";
                            PatDetails.DispensingRecord.ProductID = "99999" + s;
                        }
                        else
                        {
                            // A non-compound is sent with qualifier "01" and its NDC with dashes
                            // removed.
                            PatDetails.DispensingRecord.ProductIDQualifier = "01";
                            PatDetails.DispensingRecord.ProductID = _General.GetDataField(DtRx, "NDC_ProductID", i).Replace("-", "");
                        }
                        // QtyFilled is sent as is. For compounds it may be replaced by the first
                        // ingredient's quantity further down.
                        PatDetails.DispensingRecord.QuantityDispensed =_General.GetDataField(DtRx, "QtyFilled", i);
                        PatDetails.DispensingRecord.DaysSupply = _General.GetDataField(DtRx, "Days", i).Trim();
                        Qal = _General.GetDataField(DtRx, "Unit_Of_Measure", i).Trim();
                        // Maps "124" to "01", "126" to "02" and "125" to "03". Every other value,
                        // including "1200", "1201" and empty, gives "01".
                        switch (Qal)
                        {
                            case "124":
                                Qal = "01";
                                break;

                            case "126":
                                Qal = "02";
                                break;

                            case "125":
                                Qal = "03";
                                break;

                            case "1200":
                                Qal = "01";
                                break;
                            case "1201": //15 ML
                                Qal = "01";
                                break;
                            default:
                                Qal = "01";
                                break;
                        }
                        PatDetails.DispensingRecord.DrugDosageUnitsCode = Qal;
                        Qal = _General.GetDataField(DtRx, "Rx_Origin", i).Trim();
                        // There is no empty case here, so a blank origin becomes "99" along with
                        // any unknown id.
                        switch (Qal)
                        {
                            case "179":
                                Qal = "05";
                                break;

                            case "180":
                                Qal = "04";
                                break;

                            case "178":
                                Qal = "02";
                                break;

                            case "177":
                                Qal = "01";
                                break;
                            default:
                                Qal = "99";
                                break;
                        }
                        PatDetails.DispensingRecord.TransmissionFormofRxOriginCode = Qal;
                        // PendingStatus "2" gives indicator "01". Otherwise the partial-fill
                        // history decides.
                        if (_General.GetDataField(DtRx, "PendingStatus", i) == "2")
                        {
                            PatDetails.DispensingRecord.PartialFillIndicator = "01";
                        }
                        else
                        {
                            // Any completed partial-fill history row for this prescription's
                            // RecordID gives "02"; no row gives "00".
                            DataTable dtPartial = gen.ReturnDataTable("Select * from Rx_PartialFillHistory where ispartialcompleted=1 and RxID = " + _General.GetDataField(DtRx, "RecordID", i));
                            if (dtPartial.Rows.Count > 0)
                            {
                                PatDetails.DispensingRecord.PartialFillIndicator = "02";
                            }
                            else
                            {
                                PatDetails.DispensingRecord.PartialFillIndicator = "00";
                            }
                        }
                        
                        PatDetails.DispensingRecord.PharmacistNPI = ""; // We Are Not Sending This Value
                        // The pharmacist license comes from the rx_user row matching the createdby
                        // of this prescription's rx_process record. Only the first returned row is
                        // read.
                        DTPickingUp = gen.ReturnDataTable("Select  state_license from rx_user where recordid in (select createdby from rx_process where recordid in (" + _General.GetDataField(DtRx, "recordid", i).Trim() + "))");
                        PatDetails.DispensingRecord.PharmacistStateLicenseNumber = _General.GetDataField(DTPickingUp, "state_license", 0);
                        //Check if autognerated Response
                        AutoGenrateDisResponse = "0";
                        // If reading the column throws, the value stays "0".
                        try
                        {
                            AutoGenrateDisResponse = _General.GetDataField(DtRx, "AutoGenerateClaimResponse", i).Trim();
                        }
                        catch { }

                        // A plan id of "0" or blank is treated as cash.
                        Qal = _General.GetDataField(DtRx, "Plan_ID", i).Trim();
                        if (Qal == "0" || Qal == "")
                        {
                            PatDetails.DispensingRecord.PaymentType = "01"; // In this case plan id = 0 so cash
                            //As perFAQ PMIC cash patient should send it as PMIC
                            try
                            {
                                // PMPIndicator "1" switches a cash fill to "04". If reading that
                                // column throws, the type is set back to "01".
                                if (_General.GetDataField(DtRx, "PMPIndicator", i).Trim() == "1") PatDetails.DispensingRecord.PaymentType = "04";
                            }
                            catch
                            {
                                PatDetails.DispensingRecord.PaymentType = "01";
                            }
                        }
                        else
                        {
                            // The plan name is compared case-insensitively, and the checks run in
                            // order. Medicaid gives "02" and Medicare gives "03", both before
                            // IsWorkmen is checked. IsWorkmen "1" gives "06", and every other plan
                            // gives "04".
                            Qal = _General.GetDataField(DtRx, "Plan", i).Trim();
                            if (Qal.ToLower().Trim() == "medicaid")
                            {
                                PatDetails.DispensingRecord.PaymentType = "02";
                            }
                            else if (Qal.ToLower().Trim() == "medicare")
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
                        // DateSold starts as the fill date. A non-empty PickupDate replaces it
                        // with that date as yyyyMMdd.
                        PatDetails.DispensingRecord.DateSold = PatDetails.DispensingRecord.DateFilled;
                        if (_General.GetDataField(DtRx, "PickupDate", i) != "")
                        {
                            dt = Convert.ToDateTime(_General.GetDataField(DtRx, "PickupDate", i),_General.Culture);
                            PatDetails.DispensingRecord.DateSold = dt.ToString("yyyyMMdd");
                        }
                        // Keeps DateSold from ending up empty by falling back to the fill date.
                        if (PatDetails.DispensingRecord.DateSold == "") PatDetails.DispensingRecord.DateSold = PatDetails.DispensingRecord.DateFilled;
                        PatDetails.DispensingRecord.RxNormProductQualifier = ""; // We Are Not Sending This Value
                        PatDetails.DispensingRecord.RxNormCode = ""; // We Are Not Sending This Value
                        PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = "";
                        PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = "";
                        try
                        {
                            // Reads the message id and order number only for rows with a non-blank
                            // SurescriptMsgID. They are used only when the pharmacy state is "215"
                            // or "299", and each is trimmed and cut to 35 characters. Any
                            // exception leaves both fields empty.
                            DataTable dtTemp1 = gen.ReturnDataTable("Select SurescriptMsgID,SurescriptOrderNo from rx_process where isnull(SurescriptMsgID,'')!='' and RecordID = " + _General.GetDataField(DtRx, "RecordID", i));
                            //As per pmb engineer If Texas & Ohio Request Then Only Send this value
                            if (dtTemp1.Rows.Count > 0 && (_General.GetDataField(Dtpharmacy, "State", 0) == "215" ||  _General.GetDataField(Dtpharmacy, "State", 0) == "299"))
                            {
                                if (dtTemp1.Rows[0]["SurescriptOrderNo"].ToString().Trim().Length > 35) PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = dtTemp1.Rows[0]["SurescriptOrderNo"].ToString().Trim().Substring(0, 35);
                                else PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = dtTemp1.Rows[0]["SurescriptOrderNo"].ToString().Trim();
                                if (dtTemp1.Rows[0]["SurescriptMsgID"].ToString().Trim().Length > 35) PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = dtTemp1.Rows[0]["SurescriptMsgID"].ToString().Trim().Substring(0, 35);
                                else PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = dtTemp1.Rows[0]["SurescriptMsgID"].ToString().Trim();
                            }
                        
                        }
                        catch
                        { }
                        // Set from QtyFilled before the compound handling, so it keeps that value
                        // even when QuantityDispensed is replaced by an ingredient quantity.
                        PatDetails.DispensingRecord.QuantityPrescribed = _General.GetDataField(DtRx, "QtyFilled", i);

                        // Counts the dispensing segment.
                        TPSegmentCount += 1;
                        TTSegmentCount += 1;


                        //Create CDI
                        if (DtRx.Rows[i]["compound_drug"].ToString().Trim()=="1"){
                            // Loads the drug's compound detail rows into the shared DtDrugCmpd
                            // field.
                            DtDrugCmpd = gen.ReturnDataTable("Select * from Rx_Drugcmddtl where RefRecordID = " + _General.GetDataField(DtRx, "DrugId", i).Trim());
                            // Only ingredients in control classes 2 to 6 are listed, largest
                            // quantity first. Because of that order, j == 0 is the largest
                            // ingredient, and its quantity becomes QuantityDispensed. Its NDC
                            // likewise becomes ProductID. If no ingredient row matches, the
                            // array is empty and the dispensing values set above stay as they are.
                            DtDrugCmpdCost = gen.ReturnDataTable("Select d.control_class,d.Unit_Of_Measure,* from Rx_DrugCmdDtlCost c left outer join rx_drug d on d.recordid=c.DrugId where d.Control_Class in (2,3,4,5,6) and c.RefRecordID = " + _General.GetDataField(DtRx, "DrugId", i).Trim() + " order by convert(float, isnull(c.Quantity,0)) desc ");
                            // Sized to the matching ingredient rows. With zero rows the array is
                            // empty, and no ingredient segment is counted.
                            PatDetails.ArrCDIDetails = new CDIDetails[DtDrugCmpdCost.Rows.Count];
                            for (int j = 0; j < DtDrugCmpdCost.Rows.Count; j++)
                            {
                                // The CDIDetails field is reused as the working object for each
                                // ingredient and stored into the array by index.
                                PatDetails.CDIDetails = new CDIDetails(FieldSeperator, SegmentSeperator);

                                // Sequence numbers are 1-based, following the quantity order of
                                // the query; the largest ingredient gets "1".
                                PatDetails.CDIDetails.CompoundDrugIngredientSequenceNo = Convert.ToString(j + 1);

                                PatDetails.CDIDetails.ProductIDQualifier = "01";
                                PatDetails.CDIDetails.ProductID = DtDrugCmpdCost.Rows[j]["NDC_productID"].ToString().Trim();
                                if (j == 0) PatDetails.DispensingRecord.ProductID = PatDetails.CDIDetails.ProductID; // Master Drug As per Sir
                                
                                // The ingredient quantity is sent as the trimmed text of the
                                // database value.
                                PatDetails.CDIDetails.ComponentIngredientQuantity = DtDrugCmpdCost.Rows[j]["Quantity"].ToString().Trim();
                                if (j == 0) { 
                                    PatDetails.DispensingRecord.QuantityDispensed  = PatDetails.CDIDetails.ComponentIngredientQuantity ;
                                }
                                // Uses the same three unit mappings as the dispensing record, and
                                // anything else gives "01".
                                Qal = DtDrugCmpdCost.Rows[j]["Unit_Of_Measure"].ToString().Trim();
                                switch (Qal)
                                {
                                    case "124":
                                        Qal = "01";
                                        break;

                                    case "126":
                                        Qal = "02";
                                        break;

                                    case "125":
                                        Qal = "03";
                                        break;
                                    default:
                                        Qal = "01";
                                        break;
                                }
                                PatDetails.CDIDetails.CompoundDrugDosageUnitsCode = Qal;

                                PatDetails.ArrCDIDetails[j] = PatDetails.CDIDetails;

                                // Each ingredient adds one segment to both counters.
                                TPSegmentCount += 1;
                                TTSegmentCount += 1;
                            }
                        }
                        else
                        {
                            // Non-compounds carry a null ingredient array.
                            PatDetails.ArrCDIDetails = null;
                        }
                            //Create AIR
                            PatDetails.AIR.StateIssuingRxSerialNo = "";
                            // Defaults the drop-off person to the patient, with relationship "01"
                            // and pickup qualifier "01", copying the qualifier, ID and cleaned
                            // names set above. "215" pharmacies also get the fixed serial value.
                            PatDetails.AIR.StateIssuedRxSerialNo = "";
                            if (_General.GetDataField(Dtpharmacy, "State", 0) == "215") PatDetails.AIR.StateIssuedRxSerialNo = "EEEEEEEE"; // As Per TX Requirement We Have To Pass E-RX For every Prescription
                            PatDetails.AIR.IDIssuingJurisdiction = "";
                            PatDetails.AIR.IDQualifierOfPersonDroppingOff = PatDetails.Patient.IDQualifier;
                            PatDetails.AIR.IDOfPersonDroppingOff = PatDetails.Patient.PatientID;
                            PatDetails.AIR.RelationshipOfPersonDroppingOff = "01";
                            PatDetails.AIR.LastNameOfPersonDroppingOff = PatDetails.Patient.LastName;
                            PatDetails.AIR.FirstNameOfPersonDroppingOff = PatDetails.Patient.FirstName;
                            PatDetails.AIR.PickingUpIdentifierQualifier = "01";
                            PatDetails.AIR.LastNameOfPharmacist = "";
                            PatDetails.AIR.FirstNameOfPharmacist = "";

                            // First looks for a point-of-sale sale that includes this RxId, has a
                            // non-blank pickup patient id, and whose detail line is not marked
                            // returned (ReturnStatus 1). Quotes in RxId are doubled for the string
                            // literal. The first matching row replaces every drop-off field, names
                            // included.
                            DataTable dtPickingUP = gen.ReturnDataTable("select Pickingup_Lname,Pickingup_Fname,Pickingup_IdQualifier,Pickingup_PatientID,Pickingup_Relationship,Pickingup_Identifier from pos_pos where isnull(pickingup_patientid,'') !='' and recordid in (select posid from pos_posdetail where RxID='" + _General.GetDataField(DtRx, "RxId", i).Trim().Replace("'", "''") + "' and ISNULL(ReturnStatus,0)!=1)");
                            if (dtPickingUP.Rows.Count > 0)
                            {
                                PatDetails.AIR.IDQualifierOfPersonDroppingOff = dtPickingUP.Rows[0]["Pickingup_IdQualifier"].ToString().Trim();
                                PatDetails.AIR.IDOfPersonDroppingOff = dtPickingUP.Rows[0]["Pickingup_PatientID"].ToString().Trim();
                                PatDetails.AIR.RelationshipOfPersonDroppingOff = dtPickingUP.Rows[0]["Pickingup_Relationship"].ToString().Trim();
                                PatDetails.AIR.LastNameOfPersonDroppingOff = dtPickingUP.Rows[0]["Pickingup_Lname"].ToString().Trim();
                                PatDetails.AIR.FirstNameOfPersonDroppingOff = dtPickingUP.Rows[0]["Pickingup_Fname"].ToString().Trim();
                                PatDetails.AIR.PickingUpIdentifierQualifier = dtPickingUP.Rows[0]["Pickingup_Identifier"].ToString().Trim();
                                // A patient with no ID takes the pickup person's ID.
                                if (PatDetails.Patient.PatientID == "") PatDetails.Patient.PatientID = PatDetails.AIR.IDOfPersonDroppingOff;
                            }
                        
                            else
                            {
                                // With no matching sale, the patient's own stored pickup data is
                                // used. The drop-off names remain the patient's names.
                                dtPickingUP = gen.ReturnDataTable("select Pickingup_IdQualifier,Pickingup_PatientID,Pickingup_Relationship,Pickingup_Identifier from RX_Patient where isnull(Pickingup_PatientID,'') !='' and RecordID ='" + _General.GetDataField(DtRx, "PatientID", i).Trim().Replace("'", "''") + "' ");
                                if (dtPickingUP.Rows.Count > 0)
                                {
                                    PatDetails.AIR.IDQualifierOfPersonDroppingOff = dtPickingUP.Rows[0]["Pickingup_IdQualifier"].ToString().Trim();
                                    PatDetails.AIR.IDOfPersonDroppingOff = dtPickingUP.Rows[0]["Pickingup_PatientID"].ToString().Trim();
                                    PatDetails.AIR.RelationshipOfPersonDroppingOff = dtPickingUP.Rows[0]["Pickingup_Relationship"].ToString().Trim();
                                    PatDetails.AIR.LastNameOfPersonDroppingOff = PatDetails.Patient.LastName;
                                    PatDetails.AIR.FirstNameOfPersonDroppingOff = PatDetails.Patient.FirstName;
                                    PatDetails.AIR.PickingUpIdentifierQualifier = dtPickingUP.Rows[0]["Pickingup_Identifier"].ToString().Trim();
                                    // Same fallback as above: an empty patient ID takes the stored
                                    // pickup ID.
                                    if (PatDetails.Patient.PatientID == "") PatDetails.Patient.PatientID = PatDetails.AIR.IDOfPersonDroppingOff;
                                }
                            }

                        //Create Prescriber

                        PatDetails.Prescriber.NPI = _General.GetDataField(DtRx, "NPI", i);
                        // Prescriber identifiers come straight from the prescription row; the
                        // suffix and middle name are left empty.
                        PatDetails.Prescriber.DEANumber = _General.GetDataField(DtRx, "DEA_Number", i);
                        PatDetails.Prescriber.DEANumberSuffix = "";
                        PatDetails.Prescriber.PrescriberStateLicenseNo = _General.GetDataField(DtRx, "State_License", i);
                        // Prescriber names are cleaned the same way as patient names.
                        PatDetails.Prescriber.LastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrLName", i));
                        PatDetails.Prescriber.FirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrFName", i));
                        PatDetails.Prescriber.MiddleName = "";
                        // The office phone is sent with its dashes removed.
                        PatDetails.Prescriber.Phone = _General.GetDataField(DtRx, "Office_Phone", i).Replace("-", "");

                        // Counts the prescriber segment. The AIR block above does not change
                        // either counter.
                        TPSegmentCount += 1;
                        TTSegmentCount += 1;
                        // Stores the finished record in the slot for this row.
                        PatientDetail[i] = PatDetails;
                    }

                    //Update the Count of the Transaction
                    PharmacyTrailer.DetailSegmentCount = TPSegmentCount.ToString();

                    // The pharmacy count is copied to its trailer and then set back to 2. Example:
                    // starting from 2 with two non-compound prescriptions, each adds patient,
                    // dispensing and prescriber, giving 2 + 6 = 8.
                    TPSegmentCount = 2;

                    // The trailer repeats the header's control number.
                    TransactionTrailer.TransactionControlNo = TransactionHeader.TransControlNo;
                    TransactionTrailer.SegmentCount = TTSegmentCount.ToString();

                    // The transaction count is set back to 5 after being copied, so the next call
                    // starts from that base.
                    TTSegmentCount = 5;
                    // Every shared field is now filled. GenerateRequest builds the output from
                    // them, and FilePrefix flows back by ref.
                    return GenerateRequest(TransactionHeader.VersionNo, DirectoryPath, ref FilePrefix, IsSend);
                }
                else
                {
                    //CreateZeroReportTag
                    TransactionHeader.VersionNo = "4.2A";
                    // The zero report chooses its control number the same way as the data report.
                    if (_General.GetDataField(Dtpharmacy, "State", 0) == "266")
                    {
                        TransactionHeader.TransControlNo = FilePrefix;
                    }
                    else
                    {
                        TransactionHeader.TransControlNo = TCNum;
                    }
                    TransactionHeader.TransType = _General.AddStringToLeft(Convert.ToString(1), 2, "0");
                    TransactionHeader.ResponseID = "";
                    TransactionHeader.CreationDate = dtServer.ToString("yyyyMMdd");
                    TransactionHeader.CreationTime = dtServer.ToString("HHmm");
                    TransactionHeader.FileType = _General.ReadConfig("Environment");
                    TransactionHeader.RoutingNo = "";
                    TransactionHeader.SegmentTerminator = "#_seg_term_#";
                    
                    InformationSource.UniqueID = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    InformationSource.SourceName = _General.GetDataField(Dtpharmacy, "Name", 0);
                    InformationSource.Message = "#" + FromDate.ToString("yyyyMMdd") + "#-#" + ToDate.ToString("yyyyMMdd") + "#";

                    PharmacyHeader.NPI = _General.GetDataField(Dtpharmacy, "NPI", 0);
                    PharmacyHeader.NCPDPProviderID = _General.GetDataField(Dtpharmacy, "NCPDP", 0);
                    PharmacyHeader.DEA = _General.GetDataField(Dtpharmacy, "DEA", 0);
                    PharmacyHeader.Pharmacy = _General.GetDataField(Dtpharmacy, "Name", 0);
                    // Unlike the data branch, this branch does not cut the address to 30
                    // characters, does not default ContactName to "RPH", and leaves ChainSiteID
                    // untouched.
                    PharmacyHeader.Address1 = _General.GetDataField(Dtpharmacy, "Address", 0);
                    PharmacyHeader.Address2 = "";
                    PharmacyHeader.City = _General.GetDataField(Dtpharmacy, "City", 0);
                    PharmacyHeader.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(Dtpharmacy, "State", 0), "TransmitCode", "");
                    PharmacyHeader.ZIP = _General.GetDataField(Dtpharmacy, "Zip", 0).Replace("-", "");
                    PharmacyHeader.Phone = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    PharmacyHeader.ContactName = _General.GetDataField(Dtpharmacy, "ContactName", 0);
                    PharmacyHeader.LicenseNumber = _General.GetDataField(Dtpharmacy, "State_License_DPS", 0);    
                    
                    // One placeholder record stands in for the empty period.
                    PatientDetail = new PatientDetails[1];
                    PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);

                    PatDetails.Patient.PatientIdentifier = "";
                    PatDetails.Patient.IDQualifier = "";
                    PatDetails.Patient.PatientID = "";
                    PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier = "";
                    PatDetails.Patient.AdditionalPatientIDQualifier = "";
                    PatDetails.Patient.AdditionalID = "";
                    // The placeholder patient is named "Zero Report", and its other patient fields
                    // are blank.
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

                    // Counts the placeholder patient segment.
                    TPSegmentCount += 1;
                    TTSegmentCount += 1;

                    //Create Dispensing Record
                    PatDetails.DispensingRecord.ReportingStatus = "";
                    PatDetails.DispensingRecord.PrescriptionNumber = "";
                    PatDetails.DispensingRecord._RXID = "";
                    PatDetails.DispensingRecord.DateWritten = "";
                    // The dispensing record carries only the server date, as both fill date and
                    // sold date.
                    PatDetails.DispensingRecord.DateFilled = dtServer.ToString("yyyyMMdd");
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
                    PatDetails.DispensingRecord.RxNormProductQualifier = ""; // We Are Not Sending This Value
                    PatDetails.DispensingRecord.RxNormCode = ""; // We Are Not Sending This Value 
                    PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = "";
                    PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = "";
                    PatDetails.DispensingRecord.QuantityPrescribed = "";

                    // Counts the placeholder dispensing segment.
                    TPSegmentCount += 1;
                    TTSegmentCount += 1;


                    //Create CDI

                    PatDetails.ArrCDIDetails = new CDIDetails[0];
                    PatDetails.CDIDetails = new CDIDetails(FieldSeperator, SegmentSeperator);
                    // The array ends up null, so the zero report has no ingredient segments.
                    PatDetails.ArrCDIDetails = null;

                    //Create AIR
                    PatDetails.AIR.StateIssuingRxSerialNo = "";
                    // All additional-information fields are blank in the zero report.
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

                    //Create Prescriber
                    PatDetails.Prescriber.NPI = "<blankfield>"; // Used As per FAQ
                    // Apart from the NPI marker above, every prescriber field is blank.
                    PatDetails.Prescriber.DEANumber = "";
                    PatDetails.Prescriber.DEANumberSuffix = "";
                    PatDetails.Prescriber.PrescriberStateLicenseNo = "";
                    PatDetails.Prescriber.LastName = "";
                    PatDetails.Prescriber.FirstName = "";
                    PatDetails.Prescriber.MiddleName = "";
                    PatDetails.Prescriber.Phone = "";

                    PatientDetail[0] = PatDetails;

                    //Update the Count of the Transaction
                    PharmacyTrailer.DetailSegmentCount = TPSegmentCount.ToString();
                    // In this branch the counters rose twice, for patient and dispensing, before
                    // being copied. They are then set back to 2 and 5.
                    TPSegmentCount = 2;
                    TransactionTrailer.TransactionControlNo = TransactionHeader.TransControlNo;
                    TransactionTrailer.SegmentCount = TTSegmentCount.ToString();
                    TTSegmentCount = 5;
                    // Shares the same GenerateRequest call and by-ref FilePrefix as the data
                    // branch.
                    return GenerateRequest(TransactionHeader.VersionNo, DirectoryPath, ref FilePrefix, IsSend);
                }
            }
            catch (Exception ex)
            {
                // Counts raised by a failed run, such as a date before 1900 part way through the
                // rows, are set back to 2 and 5 so they do not carry into the next call.
                TPSegmentCount = 2;
                TTSegmentCount = 5;
                // The same exception object is thrown on to the caller after the reset.
                throw ex;
            }
            finally
            {
            }
        }
    }
}
