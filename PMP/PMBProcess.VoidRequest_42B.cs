/*
 * Builds a void report for one prescription in the 4.2B layout and passes it to GenerateRequest.
 * The prescription comes from the live or the history view. The pharmacy comes from the single
 * pharmacy row, and state and gender codes come from the RX_Master lookup table. The method fills
 * the class's TransactionHeader, InformationSource, PharmacyHeader, PatientDetail array and
 * trailer fields before the call, because GenerateRequest's arguments carry only the version,
 * directory, prefix and send flag. While building detail segments it increments the shared
 * TPSegmentCount and TTSegmentCount counters, copies them into the trailers, and resets them to 2
 * and 5 so the next call starts from the same base. When no matching prescription row exists, it
 * emits a single placeholder patient named Zero Report instead.
 */
using System;
using System.Data;

namespace GARLADOR.PMP
{
    public partial class PMBProcess
    {
        /// <summary>
        /// RxId is matched against RecordId, and DeletedRx picks which view is searched. FilePrefix
        /// is passed by ref straight through to GenerateRequest, and the returned string is
        /// whatever GenerateRequest returns. An unparsable or pre-1900 date in any row throws and
        /// stops the whole report.
        /// </summary>
        public string GenerateVoidRequest_42B(long RxId, ref string FilePrefix, string DirectoryPath, bool IsSend, bool DeletedRx)
        {
            // The whole body sits inside this try so the catch can reset the shared segment
            // counters on any failure, including a failure in GenerateRequest.
            try
            {
                // A fresh control number is made on every call and stored in TCNum. It is copied
                // into both the header and the trailer, so the two ends of one file always match.
                TCNum = gen.GenerateUniqueStringId();                
                // The timestamp comes from the database server's getdate(), read from the first
                // cell of the first row, not from the local clock. This one value feeds
                // CreationDate, CreationTime, FDate, TDate and, in the zero-report branch,
                // DateFilled.
                DateTime CreationTime = Convert.ToDateTime(gen.ReturnDataTable("Select getdate()").Rows[0][0]);
                FDate = CreationTime;
                TDate = CreationTime;

                // Both views accept only RxControlClass '2' through '7', so a prescription in any
                // other class returns no rows and drops into the zero-report branch. Recordid is
                // also selected under the alias RxID, so the RxId and RecordID columns read later
                // hold the same value.
                if (DeletedRx)
                    DtRx = gen.ReturnDataTable("Select Recordid as 'RxID', * from RXV_RxProcessingHistory Where RxControlClass in('2','3','4','5','6','7')  and  RecordId=" + RxId);
                else
                    DtRx = gen.ReturnDataTable("Select Recordid as 'RxID', * from RXV_RxProcessing Where RxControlClass in('2','3','4','5','6','7')  and  RecordId=" + RxId);
                                         
                // All of RX_Master is loaded once and reused for every state and gender lookup
                // below, for the pharmacy and for each row.
                DtMaster = gen.ReturnDataTable("Select * from RX_Master");
                // Only the first pharmacy row is fetched, and every pharmacy field below reads row
                // 0 of it.
                Dtpharmacy = gen.ReturnDataTable("Select top 1 * from Rx_Pharmacy");

                // Rows found: one patient and dispensing group is built per row. No rows: the else
                // branch sends a zero report with the same pharmacy data.
                if (DtRx.Rows.Count > 0)
                {

                    // This version string matches the "4.2B" passed to GenerateRequest at the end
                    // of each branch.
                    TransactionHeader.VersionNo = "4.2B";
                    TransactionHeader.TransControlNo = TCNum;
                    // AddStringToLeft is called with "1", width 2 and fill "0". The same helper
                    // pads ReportingStatus for each row.
                    TransactionHeader.TransType = _General.AddStringToLeft("1", 2, "0");
                    TransactionHeader.ResponseID = "";
                    // The date is rendered as yyyyMMdd and the time as HHmm on a 24-hour clock, so
                    // 14:05 becomes "1405".
                    TransactionHeader.CreationDate = CreationTime.ToString("yyyyMMdd");
                    TransactionHeader.CreationTime = CreationTime.ToString("HHmm");
                    // FileType is not fixed in code. It is read from the Environment config key,
                    // so two installs with different config produce different values here.
                    TransactionHeader.FileType = _General.ReadConfig("Environment");
                    TransactionHeader.RoutingNo = "";
                    TransactionHeader.SegmentTerminator = "#_seg_term_#";

                    // The pharmacy phone, with dashes removed, serves as the source's unique ID.
                    // For example "555-123-4567" becomes "5551234567", the same value used for
                    // PharmacyHeader.Phone.
                    InformationSource.UniqueID = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    InformationSource.SourceName = _General.GetDataField(Dtpharmacy, "Name", 0);
                    InformationSource.Message = "";

                    PharmacyHeader.NPI = _General.GetDataField(Dtpharmacy, "NPI", 0);
                    PharmacyHeader.NCPDPProviderID = _General.GetDataField(Dtpharmacy, "NCPDP", 0);
                    PharmacyHeader.DEA = _General.GetDataField(Dtpharmacy, "DEA", 0);
                    PharmacyHeader.Pharmacy = _General.GetDataField(Dtpharmacy, "Name", 0);
                    PharmacyHeader.Address1 = _General.GetDataField(Dtpharmacy, "Address", 0);
                    PharmacyHeader.Address2 = "";
                    PharmacyHeader.City = _General.GetDataField(Dtpharmacy, "City", 0);
                    // The stored state value is passed to SearchDataField with RX_Master, the
                    // RecordID column and the TransmitCode column, with "" as the fallback.
                    // Patient state uses the same lookup.
                    PharmacyHeader.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(Dtpharmacy, "State", 0), "TransmitCode", "");
                    PharmacyHeader.ZIP = _General.GetDataField(Dtpharmacy, "Zip", 0).Replace("-", "");
                    PharmacyHeader.Phone = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    PharmacyHeader.ContactName = _General.GetDataField(Dtpharmacy, "ContactName", 0);
                    PharmacyHeader.ChainSiteID = "";
                    PharmacyHeader.LicenseNumber = _General.GetDataField(Dtpharmacy, "State_License_DPS", 0);

                    // The array has one slot per prescription row, and row j is stored at slot j
                    // once its segments are built.
                    PatientDetail = new PatientDetails[DtRx.Rows.Count];
                    // qualifier is scratch space reused by every code mapping in the loop. It is
                    // cleared at the start of each row and overwritten before each switch.
                    var qualifier = "";
                    DataTable pharmasisttDt = null;
                    for (int j = 0; j < DtRx.Rows.Count; j++)
                    {
                        qualifier = "";
                        // Each row gets its own PatientDetails built with the class's field and
                        // segment separators, so rows never share segment objects.
                        PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);
                        PatDetails.Patient.PatientIdentifier = "";
                        // The stored ID qualifier is trimmed and lowercased, then mapped. The six
                        // listed codes map to fixed two-digit values, an empty value stays empty
                        // so the field is left blank, and anything else becomes "99". For example
                        // "324" becomes "02" and "999" becomes "99".
                        qualifier = _General.GetDataField(DtRx, "PatientIDQaulifier", j).Trim().ToLower();
                        switch (qualifier)
                        {
                            case "123":
                                qualifier = "01";
                                break;
                            case "324":
                                qualifier = "02";
                                break;
                            case "325":
                                qualifier = "05";
                                break;
                            case "121":
                                qualifier = "06";
                                break;
                            case "120":
                                qualifier = "07";
                                break;
                            case "331":
                                qualifier = "08";
                                break;
                            case "":
                                qualifier = "";
                                break;
                            default:
                                qualifier = "99";
                                break;
                        }
                        PatDetails.Patient.IDQualifier = qualifier;
                        // PatientID always comes from the SocialSecurityNo column, whatever
                        // qualifier was chosen above.
                        PatDetails.Patient.PatientID = _General.GetDataField(DtRx, "SocialSecurityNo", j);
                        PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier = "";
                        PatDetails.Patient.AdditionalPatientIDQualifier = "";
                        PatDetails.Patient.AdditionalID = "";
                        // RemoveSpecialCharac is applied to the patient's first and last names
                        // only. Address, city and ZIP are copied as stored.
                        PatDetails.Patient.LastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "LName", j));
                        PatDetails.Patient.FirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "FName", j));
                        PatDetails.Patient.MiddleName = "";
                        PatDetails.Patient.NamePrefix = "";
                        PatDetails.Patient.NameSuffix = "";
                        PatDetails.Patient.AddressInformation1 = _General.GetDataField(DtRx, "Address", j);
                        PatDetails.Patient.AddressInformation2 = "";
                        PatDetails.Patient.City = _General.GetDataField(DtRx, "CITY", j);
                        // The patient state goes through the same RX_Master TransmitCode lookup as
                        // the pharmacy state, so an unmatched value yields "".
                        PatDetails.Patient.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "State", j), "TransmitCode", "");
                        PatDetails.Patient.ZIP = _General.GetDataField(DtRx, "ZIP", j);
                        PatDetails.Patient.Phone = _General.GetDataField(DtRx, "Phone", j).Replace("-", "");

                        // The DOB text is parsed with _General.Culture, so the stored format must
                        // match that culture or Convert throws. Any year before 1900 is rejected,
                        // which aborts the whole report through the catch below. Valid dates are
                        // written as yyyyMMdd.
                        PatDetails.Patient._DOB = Convert.ToDateTime(_General.GetDataField(DtRx, "DOB", j), _General.Culture);
                        if (PatDetails.Patient._DOB.Year < 1900)
                            throw new Exception("Invalid Date of Birth..!!");
                        PatDetails.Patient.DATEOFBIRTH = PatDetails.Patient._DOB.ToString("yyyyMMdd");

                        // The Gender value is looked up in RX_Master's Code column and compared in
                        // upper case, so "Male" or "male" gives "M". Anything else, including a
                        // failed lookup that returns "", gives "U". The lookup is repeated for the
                        // female test.
                        if ((_General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "Gender", j), "Code", "")).ToUpper() == "MALE")
                        {
                            PatDetails.Patient.GenderCode = "M";
                        }
                        else if ((_General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "Gender", j), "Code", "")).ToUpper() == "FEMALE")
                        { 
                            PatDetails.Patient.GenderCode = "F";
                        }
                        else
                        {
                            PatDetails.Patient.GenderCode = "U";
                        }

                        // Every row gets the same species code "01", regardless of data.
                        PatDetails.Patient.SpeciesCode = "01";

                        // The stored location codes "73" to "77" map to "01" to "05" in order, and
                        // "78" maps to "06". An empty value stays empty, and anything else becomes
                        // "99".
                        qualifier = _General.GetDataField(DtRx, "LocationCode", j).Trim();
                        switch (qualifier)
                        {
                            case "73":
                                qualifier = "01";
                                break;
                            case "74":
                                qualifier = "02";
                                break;
                            case "75":
                                qualifier = "03";
                                break;
                            case "76":
                                qualifier = "04";
                                break;
                            case "77":
                                qualifier = "05";
                                break;
                            case "78":
                                qualifier = "06";
                                break;
                            case "":
                                qualifier = "";
                                break;
                            default:
                                qualifier = "99";
                                break;
                        }

                        PatDetails.Patient.PatientLocationCode = qualifier;
                        PatDetails.Patient.Country = "";
                        PatDetails.Patient.NameofAnimal = "";

                        // Counts the patient segment. Each row adds one patient, one dispensing
                        // and one prescriber segment, plus one per compound ingredient and one for
                        // the AIR segment when it renders non-empty.
                        TPSegmentCount++;
                        TTSegmentCount++;

                        // Every row is marked with the Void reporting status: its enum's integer
                        // value padded on the left with "0" to two characters.
                        PatDetails.DispensingRecord.ReportingStatus = _General.AddStringToLeft(((int)ReportingStatus.Void).ToString(), 2, "0");
                        PatDetails.DispensingRecord.PrescriptionNumber = _General.GetDataField(DtRx, "RxPrintID", j).Trim();
                        // RxId here is the alias of Recordid from the prescription query, so _RXID
                        // carries the record key, not RxPrintID.
                        PatDetails.DispensingRecord._RXID = _General.GetDataField(DtRx, "RxId", j).Trim();
                        
                        // The written and fill dates follow the same rule as DOB: parsed with
                        // _General.Culture, rejected below year 1900, written as yyyyMMdd. dspDt
                        // is reused for both.
                        DateTime dspDt = Convert.ToDateTime(_General.GetDataField(DtRx, "Written_Date", j), _General.Culture);
                        if (dspDt.Year < 1900)
                            throw new Exception("Invalid Rx WrittenDate..!!");
                        PatDetails.DispensingRecord.DateWritten = dspDt.ToString("yyyyMMdd");

                        dspDt = Convert.ToDateTime(_General.GetDataField(DtRx, "Fill_Date", j), _General.Culture);
                        if (dspDt.Year < 1900)
                            throw new Exception("Invalid Rx FillDate..!!");
                        PatDetails.DispensingRecord.DateFilled = dspDt.ToString("yyyyMMdd");


                        // RefillsAuthorized is the sum of RxRefillID and Refills, formatted with
                        // no decimals. RxRefillID "2" and Refills "3" give "5". Either column
                        // failing to parse as a decimal throws.
                        PatDetails.DispensingRecord.RefillsAuthorized = String.Format("{0:0}", Convert.ToDecimal(_General.GetDataField(DtRx, "RxRefillID", j).Trim()) + Convert.ToDecimal(_General.GetDataField(DtRx, "Refills", j).Trim()));
                        // RefillNumber is RxRefillID parsed as an integer, so "02" becomes "2".
                        // Text with a decimal point such as "2.0" makes Convert.ToInt32 throw a
                        // FormatException.
                        PatDetails.DispensingRecord.RefillNumber = Convert.ToInt32(_General.GetDataField(DtRx, "RxRefillID", j).Trim()).ToString();
                        PatDetails.DispensingRecord.ProductIDQualifier = "01";
                        // Dashes are removed from the NDC, so "12345-678-90" becomes
                        // "12345678090". Compound ingredient NDCs below are only trimmed.
                        PatDetails.DispensingRecord.ProductID = _General.GetDataField(DtRx, "NDC_ProductID", j).Replace("-", "");
                        PatDetails.DispensingRecord.QuantityDispensed = _General.GetDataField(DtRx, "QtyFilled", j);
                        PatDetails.DispensingRecord.DaysSupply = _General.GetDataField(DtRx, "Days", j).Trim();

                        // Only three stored unit codes map to output values. Any other value,
                        // including empty, leaves the code blank instead of falling back to "99".
                        // The compound ingredient mapping below uses the same table.
                        qualifier = _General.GetDataField(DtRx, "Unit_Of_Measure", j).Trim();
                        switch (qualifier)
                        {
                            case "124":
                                qualifier = "01";
                                break;
                            case "126":
                                qualifier = "02";
                                break;
                            case "125":
                                qualifier = "03";
                                break;
                            default:
                                qualifier = "";
                                break;
                        }
                        
                        PatDetails.DispensingRecord.DrugDosageUnitsCode = qualifier;
                        // Any origin value not listed, including an empty one, falls to "99".
                        qualifier =_General.GetDataField(DtRx, "Rx_Origin", j).Trim();
                        switch (qualifier)
                        {
                            case "179":
                                qualifier = "05"; //OREX
                                break;
                            case "180":
                                qualifier = "04"; //Fax
                                break;
                            case "178":
                                qualifier = "02"; //Phone
                                break;
                            case "177":
                                qualifier = "01"; //Manual
                                break;
                            default:
                                qualifier = "99";  //Others
                                break;
                        }
                        PatDetails.DispensingRecord.TransmissionFormofRxOriginCode = qualifier;

                        string AutoGenerateClaimResponse;
                        // A PendingStatus of "2" marks the row as a first partial without a query.
                        // Otherwise Rx_PartialFillHistory is checked for a completed partial on
                        // this record: any row gives "02", none gives "00".
                        if (_General.GetDataField(DtRx, "PendingStatus", j) == "2")
                        {
                            PatDetails.DispensingRecord.PartialFillIndicator = "01"; //First Partial
                        }
                        else
                        {
                            DataTable _dtPartial = gen.ReturnDataTable("Select * from Rx_PartialFillHistory where ispartialcompleted=1 and RxID = " + _General.GetDataField(DtRx, "RecordID", j));
                            if (_dtPartial.Rows.Count > 0)
                            {
                                PatDetails.DispensingRecord.PartialFillIndicator = "02"; //Last Partial
                            }
                            else
                            {
                                PatDetails.DispensingRecord.PartialFillIndicator = "00"; //Not a partialfil at all.
                            }
                        }

                        // The pharmacist license belongs to the user in the createdby column of
                        // the rx_process row with this record id. Only row 0 of the result is
                        // read, so with several matches the first one wins.
                        pharmasisttDt = gen.ReturnDataTable("Select  state_license from rx_user where recordid in (select createdby from rx_process where recordid in (" + _General.GetDataField(DtRx, "recordid", j).Trim() + "))");
                        PatDetails.DispensingRecord.PharmacistStateLicenseNumber = _General.GetDataField(pharmasisttDt, "state_license", 0);
                        PatDetails.DispensingRecord.PharmacistNPI = "";

                        AutoGenerateClaimResponse = "0";
                        try
                        {
                            AutoGenerateClaimResponse = _General.GetDataField(DtRx, "AutoGenerateClaimResponse", j).Trim();
                        }
                        catch
                        {
                        }
                        


                        // A Plan_ID of "0" or "" means payment type "01". Otherwise the plan name
                        // is compared case-insensitively before IsWorkmen is checked, so a
                        // Medicaid plan flagged IsWorkmen "1" still reports "02". IsWorkmen "1"
                        // gives "06" only for other plans, and everything else gives "04".
                        qualifier = _General.GetDataField(DtRx, "Plan_ID", j).Trim();

                        if (qualifier == "0" || qualifier == "")
                        {
                            PatDetails.DispensingRecord.PaymentType = "01";
                        }
                        else if (qualifier != "0")
                        {
                            qualifier = _General.GetDataField(DtRx, "Plan", j).Trim();
                            if (qualifier.ToLower().Trim() == "medicaid")
                            {
                                PatDetails.DispensingRecord.PaymentType = "02";
                            }
                            else if (qualifier.ToLower().Trim() == "medicare")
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

                        // DateSold reuses the already formatted DateFilled string, so both fields
                        // always carry the same yyyyMMdd value.
                        PatDetails.DispensingRecord.DateSold = PatDetails.DispensingRecord.DateFilled;
                        PatDetails.DispensingRecord.RxNormProductQualifier = "";
                        PatDetails.DispensingRecord.RxNormCode = "";
                        PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = "";
                        PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = "";

                        // Counts the dispensing segment for this row.
                        TPSegmentCount++;
                        TTSegmentCount++;
                        
                        /***Compound Drug Segment***/
                        if (_General.GetDataField(DtRx, "Compound_Drug", j) == "1")
                        {
                            // A Compound_Drug value of "1" loads this drug's ingredient rows by
                            // DrugId. The cost query keeps only ingredients whose drug has
                            // Control_Class 2 to 6 and sorts them by quantity, largest first, with
                            // null treated as 0. Sequence number 1 therefore goes to the largest
                            // quantity.
                            DtDrugCmpd = gen.ReturnDataTable("Select * from Rx_Drugcmddtl where RefRecordID = " + _General.GetDataField(DtRx, "DrugId", j).Trim());
                            DtDrugCmpdCost = gen.ReturnDataTable("Select d.control_class,d.Unit_Of_Measure,* from Rx_DrugCmdDtlCost c left outer join rx_drug d on d.recordid=c.DrugId where d.Control_Class in (2,3,4,5,6) and c.RefRecordID = " + _General.GetDataField(DtRx, "DrugId", j).Trim() + " order by convert(float, isnull(c.Quantity,0)) desc ");

                            // There is one ingredient entry per cost row, so a compound with no
                            // qualifying ingredients gets an empty array rather than null.
                            PatDetails.ArrCDIDetails = new CDIDetails[DtDrugCmpdCost.Rows.Count];
                            for (int s = 0; s < DtDrugCmpdCost.Rows.Count; s++)
                            {
                                PatDetails.CDIDetails = new CDIDetails(FieldSeperator, SegmentSeperator);
                                // Sequence numbers are 1-based and follow the quantity order: the
                                // third row written is "3".
                                PatDetails.CDIDetails.CompoundDrugIngredientSequenceNo = (s + 1).ToString();
                                PatDetails.CDIDetails.ProductIDQualifier = "01";
                                PatDetails.CDIDetails.ProductID = DtDrugCmpdCost.Rows[s]["NDC_productID"].ToString().Trim();
                                PatDetails.CDIDetails.ComponentIngredientQuantity = DtDrugCmpdCost.Rows[s]["Quantity"].ToString().Trim(); ;

                                // The ingredient unit code goes through the same three-code
                                // mapping as the dispensing unit, blank when unmatched.
                                qualifier = DtDrugCmpdCost.Rows[s]["Unit_Of_Measure"].ToString().Trim();
                                switch (qualifier)
                                {
                                    case "124":
                                        qualifier = "01";
                                        break;
                                    case "126":
                                        qualifier = "02";
                                        break;
                                    case "125":
                                        qualifier = "03";
                                        break;
                                    default:
                                        qualifier = "";
                                        break;
                                }
                                PatDetails.CDIDetails.CompoundDrugDosageUnitsCode = qualifier;
                                // CDIDetails is rebuilt on each pass and stored in the array, so
                                // each slot holds its own object. After the loop CDIDetails points
                                // to the last ingredient.
                                PatDetails.ArrCDIDetails[s] = PatDetails.CDIDetails;
                                // Each ingredient counts as its own segment in both counters.
                                TPSegmentCount++;
                                TTSegmentCount++;
                            }
                        }
                        else
                        {
                            // For non-compound drugs the array is null, not empty, which differs
                            // from the zero-ingredient compound case above.
                            PatDetails.ArrCDIDetails = null;
                        }
                        /***End***/

                        /***Additional Information for Reporting Segment***/
                        PatDetails.AIR.StateIssuingRxSerialNo = "";
                        // All AIR fields are blanked first. Serial numbers, jurisdiction and
                        // pharmacist names are never filled afterwards, so they stay empty.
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

                        // First source for the pickup data: sales linked through pos_posdetail to
                        // this RxId, skipping details whose ReturnStatus is 1 and sales without a
                        // pickup patient id. Only row 0 is used, and its pickup values go into the
                        // dropping-off fields.
                        DataTable dtPicking = gen.ReturnDataTable("select Pickingup_Lname,Pickingup_Fname,Pickingup_IdQualifier,Pickingup_PatientID,Pickingup_Relationship,Pickingup_Identifier from pos_pos where isnull(pickingup_patientid,'') !='' and recordid in (select posid from pos_posdetail where RxID='" + _General.GetDataField(DtRx, "RxId", j).Trim() + "' and ISNULL(ReturnStatus,0)!=1)");
                        
                        if (dtPicking.Rows.Count > 0)
                        {
                            PatDetails.AIR.IDQualifierOfPersonDroppingOff = dtPicking.Rows[0]["Pickingup_IdQualifier"].ToString().Trim();
                            PatDetails.AIR.IDOfPersonDroppingOff = dtPicking.Rows[0]["Pickingup_PatientID"].ToString().Trim();
                            PatDetails.AIR.RelationshipOfPersonDroppingOff = dtPicking.Rows[0]["Pickingup_Relationship"].ToString().Trim();
                            PatDetails.AIR.LastNameOfPersonDroppingOff = dtPicking.Rows[0]["Pickingup_Lname"].ToString().Trim();
                            PatDetails.AIR.FirstNameOfPersonDroppingOff = dtPicking.Rows[0]["Pickingup_Fname"].ToString().Trim();
                            PatDetails.AIR.PickingUpIdentifierQualifier = dtPicking.Rows[0]["Pickingup_Identifier"].ToString().Trim();
                        }
                        else
                        {
                            // Second source: the patient record's own pickup settings. This query
                            // selects no names, so the patient's already cleaned last and first
                            // names are used.
                            dtPicking = gen.ReturnDataTable("select Pickingup_IdQualifier,Pickingup_PatientID,Pickingup_Relationship,Pickingup_Identifier from RX_Patient where isnull(Pickingup_PatientID,'') !='' and RecordID ='" + _General.GetDataField(DtRx, "PatientID", j).Trim() +"' ");
                            if (dtPicking.Rows.Count > 0)
                            {
                                PatDetails.AIR.IDQualifierOfPersonDroppingOff = dtPicking.Rows[0]["Pickingup_IdQualifier"].ToString().Trim();
                                PatDetails.AIR.IDOfPersonDroppingOff = dtPicking.Rows[0]["Pickingup_PatientID"].ToString().Trim();
                                PatDetails.AIR.RelationshipOfPersonDroppingOff = dtPicking.Rows[0]["Pickingup_Relationship"].ToString().Trim();
                                PatDetails.AIR.LastNameOfPersonDroppingOff = PatDetails.Patient.LastName;
                                PatDetails.AIR.FirstNameOfPersonDroppingOff = PatDetails.Patient.FirstName;
                                PatDetails.AIR.PickingUpIdentifierQualifier = dtPicking.Rows[0]["Pickingup_Identifier"].ToString().Trim();
                            }
                            else {
                                // Final fallback: the patient is reported as the person, reusing
                                // the patient ID qualifier and ID, with relationship and
                                // identifier qualifier both set to "01".
                                PatDetails.AIR.IDQualifierOfPersonDroppingOff = PatDetails.Patient.IDQualifier;
                                PatDetails.AIR.IDOfPersonDroppingOff = PatDetails.Patient.PatientID;
                                PatDetails.AIR.RelationshipOfPersonDroppingOff = "01";
                                PatDetails.AIR.LastNameOfPersonDroppingOff = PatDetails.Patient.LastName;
                                PatDetails.AIR.FirstNameOfPersonDroppingOff = PatDetails.Patient.FirstName;
                                PatDetails.AIR.PickingUpIdentifierQualifier = "01";
                            }
                            
                        }

                        /***End***/

                        PatDetails.Prescriber.NPI = _General.GetDataField(DtRx, "NPI", j);
                        // Prescriber data comes straight from the prescription row. Names pass
                        // through RemoveSpecialCharac, and the office phone has its dashes
                        // removed.
                        PatDetails.Prescriber.DEANumber = _General.GetDataField(DtRx, "DEA_Number", j);
                        PatDetails.Prescriber.DEANumberSuffix = "";
                        PatDetails.Prescriber.PrescriberStateLicenseNo = _General.GetDataField(DtRx, "State_License", j);
                        PatDetails.Prescriber.LastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrLName", j));
                        PatDetails.Prescriber.FirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrFName", j));
                        PatDetails.Prescriber.MiddleName = "";
                        PatDetails.Prescriber.Phone = _General.GetDataField(DtRx, "Office_Phone", j).Replace("-", "");

                        // Counts the prescriber segment. Starting from the reset bases, a
                        // non-compound row with a non-empty AIR moves TP from 2 to 6 and TT from 5
                        // to 9. Three compound ingredients would add 3 to each.
                        TPSegmentCount++;
                        TTSegmentCount++;
                        // The AIR segment is counted only when its rendered text from GetSegment
                        // is non-empty.
                        if (PatDetails.AIR.GetSegment(PatDetails.AIR.GetType()) != "")
                        {
                            TPSegmentCount++;
                            TTSegmentCount++;
                        }
                        
                        // Stores the finished group at the slot matching its row index.
                        PatientDetail[j] = PatDetails;
                    }
                    // The pharmacy trailer takes the running total, then the counter goes back to
                    // 2. Because TPSegmentCount is a field, skipping this reset would make the
                    // next report's count start from this one's total.
                    PharmacyTrailer.DetailSegmentCount = TPSegmentCount.ToString();
                    TPSegmentCount = 2;

                    // The trailer repeats the header's control number taken from TCNum, so header
                    // and trailer always match.
                    TransactionTrailer.TransactionControlNo = TransactionHeader.TransControlNo;
                    // The transaction trailer takes its total before resetting to 5, the base used
                    // by every path in this method.
                    TransactionTrailer.SegmentCount = TTSegmentCount.ToString();
                    TTSegmentCount = 5;

                    // FilePrefix is passed by ref, so any change GenerateRequest makes to it
                    // reaches this method's caller.
                    return GenerateRequest("4.2B", DirectoryPath, ref FilePrefix, IsSend);
                }
                else
                {
                    // The zero-report header uses the same values as the record branch, including
                    // the database timestamp and the shared TCNum.
                    TransactionHeader.VersionNo = "4.2B";
                    TransactionHeader.TransControlNo = TCNum;
                    TransactionHeader.TransType = _General.AddStringToLeft("1", 2, "0");
                    TransactionHeader.ResponseID = "";
                    TransactionHeader.CreationDate = CreationTime.ToString("yyyyMMdd");
                    TransactionHeader.CreationTime = CreationTime.ToString("HHmm");
                    TransactionHeader.FileType = _General.ReadConfig("Environment");
                    TransactionHeader.RoutingNo = "";

                    // Pharmacy and source details still come from row 0 of the pharmacy table,
                    // exactly as in the record branch.
                    InformationSource.UniqueID = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    InformationSource.SourceName = _General.GetDataField(Dtpharmacy, "Name", 0);
                    InformationSource.Message = "";
                    
                    PharmacyHeader.NPI = _General.GetDataField(Dtpharmacy, "NPI", 0);
                    PharmacyHeader.NCPDPProviderID = _General.GetDataField(Dtpharmacy, "NCPDP", 0);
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
                    PharmacyHeader.LicenseNumber = _General.GetDataField(Dtpharmacy, "State_License_DPS", 0);


                    // Exactly one placeholder entry is sent when no prescription row matched.
                    PatientDetail = new PatientDetails[1];

                    PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);
                    PatDetails.Patient.PatientIdentifier = "";
                    PatDetails.Patient.IDQualifier = "";
                    PatDetails.Patient.PatientID = "";
                    PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier = "";
                    PatDetails.Patient.AdditionalPatientIDQualifier = "";
                    PatDetails.Patient.AdditionalID = "";
                    // The placeholder patient is named "Zero" "Report", and every other patient
                    // field is blank.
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

                    // Counts the placeholder patient segment. The placeholder adds patient,
                    // dispensing and prescriber segments only, so from the bases TP goes from 2 to
                    // 5 and TT from 5 to 8. AIR is never counted here.
                    TPSegmentCount++;
                    TTSegmentCount++;

                    PatDetails.DispensingRecord.ReportingStatus = "";
                    PatDetails.DispensingRecord.PrescriptionNumber = "";
                    PatDetails.DispensingRecord._RXID = "";
                    PatDetails.DispensingRecord.DateWritten = "";
                    // The only dispensing value given is the database creation date as DateFilled,
                    // which DateSold copies below.
                    PatDetails.DispensingRecord.DateFilled = CreationTime.ToString("yyyyMMdd");
                    PatDetails.DispensingRecord.RefillsAuthorized = "";
                    PatDetails.DispensingRecord.RefillNumber = "";
                    PatDetails.DispensingRecord.ProductIDQualifier = "";
                    PatDetails.DispensingRecord.ProductID = "";
                    PatDetails.DispensingRecord.QuantityDispensed = "";
                    PatDetails.DispensingRecord.DaysSupply = "";
                    
                    PatDetails.DispensingRecord.DrugDosageUnitsCode = ""; 
                    
                    PatDetails.DispensingRecord.TransmissionFormofRxOriginCode = "";
                    
                    // The partial-fill indicator, payment type and every other dispensing code
                    // stay blank here, unlike the record branch's "00", "99" and "01" fallbacks.
                    PatDetails.DispensingRecord.PartialFillIndicator = "";

                    PatDetails.DispensingRecord.PharmacistStateLicenseNumber = "";
                    PatDetails.DispensingRecord.PharmacistNPI = "";
                                       
                    PatDetails.DispensingRecord.PaymentType = "";

                    // DateSold copies DateFilled here too, so both carry the creation date.
                    PatDetails.DispensingRecord.DateSold = PatDetails.DispensingRecord.DateFilled;
                    PatDetails.DispensingRecord.RxNormProductQualifier = "";
                    PatDetails.DispensingRecord.RxNormCode = "";
                    PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = "";
                    PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = "";

                    TPSegmentCount++;
                    TTSegmentCount++;

                    
                    /***Compound Drug Segment***/
                    PatDetails.ArrCDIDetails = new CDIDetails[0];
                    // After these steps ArrCDIDetails ends up null, the same state the record
                    // branch uses for non-compound drugs.
                    PatDetails.CDIDetails = new CDIDetails(FieldSeperator, SegmentSeperator);
                    PatDetails.ArrCDIDetails = null;
                    /***End***/

                    /***Additional Information for Reporting Segment***/
                    PatDetails.AIR.StateIssuingRxSerialNo = "";
                    // All AIR fields stay empty in the zero report.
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
                    /***End***/

                    PatDetails.Prescriber.NPI = "<blankfield>";
                    // Apart from the NPI literal set just above, every prescriber field is blank.
                    PatDetails.Prescriber.DEANumber = "";
                    PatDetails.Prescriber.DEANumberSuffix = "";
                    PatDetails.Prescriber.PrescriberStateLicenseNo = "";
                    PatDetails.Prescriber.LastName = "";
                    PatDetails.Prescriber.FirstName ="";
                    PatDetails.Prescriber.MiddleName = "";
                    PatDetails.Prescriber.Phone = "";
                    // Counts the prescriber segment for the placeholder.
                    TPSegmentCount++;
                    TTSegmentCount++;

                    // The single placeholder fills slot 0 of the one-element array.
                    PatientDetail[0] = PatDetails;
                   
                    // The trailers are filled and the counters reset exactly as in the record
                    // branch, so both paths leave TP at 2 and TT at 5.
                    PharmacyTrailer.DetailSegmentCount = TPSegmentCount.ToString();
                    TPSegmentCount = 2;

                    TransactionTrailer.TransactionControlNo = TransactionHeader.TransControlNo;
                    TransactionTrailer.SegmentCount = TTSegmentCount.ToString();
                    TTSegmentCount = 5;

                    return GenerateRequest("4.2B", DirectoryPath, ref FilePrefix, IsSend);
                }




            }
            catch (Exception ex)
            {
                // The counters are reset here too, so a row that failed partway does not leave its
                // increments in the shared fields for the next call. The exception is then
                // rethrown to the caller.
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
