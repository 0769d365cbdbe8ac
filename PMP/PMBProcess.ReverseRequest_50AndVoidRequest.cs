/*
 * Builds prescription-monitoring report files for one prescription. GenerateReverseRequest_50
 * loads the prescription, pharmacy and RX_Master lookup rows. It fills the shared header, patient,
 * dispensing, compound-ingredient, additional-information (AIR) and prescriber objects on this
 * class and hands them to GenerateRequest with version "5.0". When the prescription query returns
 * no rows, it builds a single zero-report record instead. GenerateVoidRequest picks a
 * version-specific void routine from a version string. TPSegmentCount and TTSegmentCount are
 * shared instance counters: each built segment increments both, the totals are copied into the
 * trailers, and this method sets them back to 2 and 5 afterwards, on success or failure.
 */
using System;
using System.Data;

namespace GARLADOR.PMP
{
    public partial class PMBProcess
    {
        /// <summary>
        /// Used to Generate Reverse Request with 5.0 Version
        /// </summary>
        public String GenerateReverseRequest_50(long RxId, ref string FilePrefix, string DirectoryPath, bool IsSend)
        {
            // Any exception thrown below, including the date-range checks, lands in the catch at
            // the end, which resets both segment counters before rethrowing, so a failed run does
            // not leave inflated counts for the next call.
            try
            {
                // d first holds the database server time, then is reused for each written, fill
                // and pickup date, so the zero-report branch reads it only when the loop never
                // ran.
                DateTime d;
                string f;
                // A fresh transaction control number is made per call and later copied into the
                // transaction trailer, so header and trailer always carry the same value.
                TCNum = gen.GenerateUniqueStringId();
                // The creation timestamp comes from the database server through getdate(), not the
                // local clock, and the same instant becomes both FDate and TDate.
                d = Convert.ToDateTime(gen.ReturnDataTable("Select getdate()").Rows[0][0]);
                FDate = d;
                TDate = d;                
                // Only rows whose RxControlClass is one of '2' to '7' and whose RecordId equals
                // RxId come back, so an Rx outside those classes produces an empty table and falls
                // through to the zero report below.
                DtRx = gen.ReturnDataTable("Select Recordid as 'RxID', * from RXV_RxProcessing Where RxControlClass in('2','3','4','5','6','7')  and  RecordId=" + RxId);
                // The whole RX_Master table is loaded once and searched in memory for every state,
                // gender and similar ID-to-code translation below.
                DtMaster = gen.ReturnDataTable("Select * from RX_Master");
                // Only the first pharmacy row is read, and every pharmacy field below is taken
                // from row 0 of this table.
                Dtpharmacy = gen.ReturnDataTable("Select top 1 * from Rx_Pharmacy");
                // Any row in DtRx selects the detail branch, which returns from inside; the code
                // after this block runs only when the query matched nothing.
                if (DtRx.Rows.Count > 0)
                {                    
                    TransactionHeader.VersionNo = "5.0";
                    TransactionHeader.TransControlNo = TCNum;
                    // TransType is built by passing the value 1 to AddStringToLeft with width 2
                    // and pad character "0"; both branches set it the same way.
                    TransactionHeader.TransType = _General.AddStringToLeft((1).ToString(), 2, "0");
                    TransactionHeader.ResponseID = "";
                    TransactionHeader.CreationDate = d.ToString("yyyyMMdd");
                    TransactionHeader.CreationTime = d.ToString("HHmm");
                    TransactionHeader.FileType = _General.ReadConfig("Environment");
                    TransactionHeader.RoutingNo = "";                    
                    // Only this branch sets SegmentTerminator; the zero-report branch leaves the
                    // property with whatever value it already holds.
                    TransactionHeader.SegmentTerminator = "#_seg_term_#";
                    // The pharmacy phone number with dashes stripped serves as the
                    // information-source unique ID and is reused as PharmacyHeader.Phone below.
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
                    // The pharmacy's State column holds an RX_Master RecordID, and the
                    // TransmitCode of the matching master row is sent, with "" given as the
                    // fallback argument.
                    PharmacyHeader.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(Dtpharmacy, "State", 0), "TransmitCode", "");
                    PharmacyHeader.ZIP = _General.GetDataField(Dtpharmacy, "Zip", 0).Replace("-", "");
                    PharmacyHeader.Phone = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    PharmacyHeader.ContactName = _General.GetDataField(Dtpharmacy, "ContactName", 0);
                    PharmacyHeader.ChainSiteID = "";
                    PharmacyHeader.LicenseNumber = _General.GetDataField(Dtpharmacy, "State_License_DPS", 0);
                    // The array is sized to the row count and each loop pass stores exactly one
                    // PatientDetails into slot j.
                    PatientDetail = new PatientDetails[DtRx.Rows.Count];
                    for (int j = 0; j < DtRx.Rows.Count; j++)
                    {
                         f = "";
                        // A new PatientDetails is created per row and held in the shared
                        // PatDetails field, so earlier rows stay untouched once stored in
                        // PatientDetail.
                        PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);
                        PatDetails.Patient.PatientIdentifier = "";
                        // The stored qualifier is trimmed and lower-cased before matching; an
                        // empty value stays empty, while any unmatched non-empty value becomes
                        // "99".
                        f = _General.GetDataField(DtRx, "PatientIDQaulifier", j).Trim().ToLower();
                        switch (f)
                        {
                            case "123":
                                f = "01"; //SSN
                                break;
                            case "324":
                                f = "02"; //Medicaid
                                break;
                            case "325":
                                f = "05"; //Military ID
                                break;
                            case "121":
                                f = "06"; //State Id
                                break;
                            case "120":
                                f = "07"; //Drivers License
                                break;
                            case "331":
                                f = "08"; //Employee Id
                                break;
                            case "":
                                f = "";
                                break;
                            default:
                                f = "99"; //Other
                                break;
                        }
                        PatDetails.Patient.IDQualifier = f;
                        // PatientID always comes from SocialSecurityNo, whatever qualifier was
                        // chosen above.
                        PatDetails.Patient.PatientID = _General.GetDataField(DtRx, "SocialSecurityNo", j);
                        PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier = "";
                        PatDetails.Patient.AdditionalPatientIDQualifier = "";
                        PatDetails.Patient.AdditionalID = "";

                        // Last and first names go through RemoveSpecialCharac, while address and
                        // city are sent as stored.
                        PatDetails.Patient.LastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "LName", j));
                        PatDetails.Patient.FirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "FName", j));
                        PatDetails.Patient.MiddleName = "";
                        PatDetails.Patient.NamePrefix = "";
                        PatDetails.Patient.NameSuffix = "";
                        PatDetails.Patient.AddressInformation1 = _General.GetDataField(DtRx, "Address", j);
                        PatDetails.Patient.AddressInformation2 = "";
                        PatDetails.Patient.City = _General.GetDataField(DtRx, "CITY", j);
                        // As with the pharmacy, the patient's State column is an RX_Master
                        // RecordID translated to its TransmitCode.
                        PatDetails.Patient.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "State", j), "TransmitCode", "");
                        PatDetails.Patient.ZIP = _General.GetDataField(DtRx, "ZIP", j);
                        PatDetails.Patient.Phone = _General.GetDataField(DtRx, "Phone", j).Replace("-", "");
                        // The date is parsed with _General.Culture; an unparsable value throws
                        // from Convert, and a year below 1900 is rejected on the next line,
                        // aborting the whole request.
                        PatDetails.Patient._DOB = Convert.ToDateTime(_General.GetDataField(DtRx, "DOB", j), _General.Culture);
                        if (PatDetails.Patient._DOB.Year < 1900) throw new Exception("Invalid Date of Birth..!!");
                        PatDetails.Patient.DATEOFBIRTH = PatDetails.Patient._DOB.ToString("yyyyMMdd");
                        // The Gender column is an RX_Master RecordID whose Code is compared
                        // case-insensitively: "Male" gives M, "female" gives F, and anything else,
                        // including no match, gives U.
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
                        // The species code is always "01" for real records; the zero report leaves
                        // it empty.
                        PatDetails.Patient.SpeciesCode = "01";
                        // Unlike the ID qualifier, the location code is only trimmed, not
                        // lower-cased, before matching; empty stays empty and unmatched values
                        // become "99".
                        f = _General.GetDataField(DtRx, "LocationCode", j).Trim();
                        switch (f)
                        {
                            case "73":
                                f = "01"; //Home
                                break;
                            case "74":
                                f = "02"; //Nursing Home
                                break;
                            case "75":
                                f = "03"; //Group Home
                                break;
                            case "76":
                                f = "04"; //Hospice
                                break;
                            case "77":
                                f = "05"; //Hospital
                                break;
                            case "78":
                                f = "06"; //Correctional
                                break;
                            case "":
                                f = "";
                                break;
                            default:
                                f = "99"; //Other
                                break;
                        }
                        PatDetails.Patient.PatientLocationCode = f;
                        PatDetails.Patient.Country = "";
                        PatDetails.Patient.NameofAnimal = "";
                        // The patient segment is counted here; the dispensing, ingredient,
                        // prescriber and AIR segments are each counted where they are built.
                        TPSegmentCount++;
                        TTSegmentCount++;

                        // The reporting status is the integer value of ReportingStatus.Revise,
                        // passed through AddStringToLeft with width 2 and pad "0".
                        PatDetails.DispensingRecord.ReportingStatus = _General.AddStringToLeft(((int)ReportingStatus.Revise).ToString(), 2, "0");
                        PatDetails.DispensingRecord.PrescriptionNumber = _General.GetDataField(DtRx, "RxPrintID", j).Trim();
                        // _RXID reads the RxID column, which the query at the top aliases from
                        // Recordid.
                        PatDetails.DispensingRecord._RXID = _General.GetDataField(DtRx, "RxId", j).Trim();
                        // Written and fill dates follow the same rule as the birth date: parse
                        // with _General.Culture, then reject any year below 1900.
                        d = Convert.ToDateTime(_General.GetDataField(DtRx, "Written_Date", j), _General.Culture);
                        if (d.Year < 1900) throw new Exception("Invalid Rx WrittenDate..!!");
                        PatDetails.DispensingRecord.DateWritten = d.ToString("yyyyMMdd");
                        d = Convert.ToDateTime(_General.GetDataField(DtRx, "Fill_Date", j), _General.Culture);
                        if (d.Year < 1900) throw new Exception("Invalid Rx FillDate..!!");
                        PatDetails.DispensingRecord.DateFilled = d.ToString("yyyyMMdd");
                        // Refills authorized is the current refill number plus the remaining
                        // refills, formatted with no decimals; for example RxRefillID "2" and
                        // Refills "3" give "5". An empty value in either column makes
                        // Convert.ToDecimal throw.
                        PatDetails.DispensingRecord.RefillsAuthorized = string.Format("{0:0}", (Convert.ToDecimal(_General.GetDataField(DtRx, "RxRefillID", j).Trim()) + Convert.ToDecimal(_General.GetDataField(DtRx, "Refills", j).Trim())));
                        // Convert.ToInt32 parses the string directly, so a value with a decimal
                        // point such as "2.0" throws here even though the line above accepts it.
                        PatDetails.DispensingRecord.RefillNumber = Convert.ToInt32(_General.GetDataField(DtRx, "RxRefillID", j).Trim()).ToString();                        
                        // Compound prescriptions get qualifier "06" and a built product ID; all
                        // others send the NDC with qualifier "01".
                        if (DtRx.Rows[j]["compound_drug"].ToString() == "1")
                        {
                            // Dashes are stripped first. An empty NDC becomes "123456", and so
                            // does any NDC shorter than 11 characters.
                            string ndc = _General.GetDataField(DtRx, "NDC_ProductID", j).Replace("-", "").Trim();
                            if (ndc == "") ndc = "123456";
                            // For 11 or more characters, the six characters from index 5 are kept:
                            // "12345678901" yields "678901", so ProductID becomes "99999678901".
                            if (ndc.Length >= 11) ndc = ndc.Substring(5, 6).Trim(); else ndc = "123456";
                            PatDetails.DispensingRecord.ProductIDQualifier = "06";
                            PatDetails.DispensingRecord.ProductID = "99999" + ndc;
                        }
                        else
                        {
                            PatDetails.DispensingRecord.ProductIDQualifier = "01";
                            PatDetails.DispensingRecord.ProductID = _General.GetDataField(DtRx, "NDC_ProductID", j).Replace("-", "");
                        }
                        // QuantityDispensed is sent as the raw column text, without trimming or
                        // reformatting.
                        PatDetails.DispensingRecord.QuantityDispensed = _General.GetDataField(DtRx, "QtyFilled", j);
                        PatDetails.DispensingRecord.DaysSupply = _General.GetDataField(DtRx, "Days", j).Trim();
                        // Dosage units map three stored IDs to "01"-"03"; anything else, including
                        // empty, becomes "" rather than "99".
                        f = _General.GetDataField(DtRx, "Unit_Of_Measure", j).Trim();
                        switch (f)
                        {
                            case "124":
                                f = "01"; //Minimum
                                break;
                            case "126":
                                f = "02"; //Mililitres
                                break;
                            case "125":
                                f = "03"; //Grains
                                break;
                            default:
                                f = "";
                                break;
                        }
                        PatDetails.DispensingRecord.DrugDosageUnitsCode = f;
                        // Every unmatched origin value, including an empty one, becomes "99" here,
                        // unlike the location and qualifier switches.
                        f = _General.GetDataField(DtRx, "Rx_Origin", j).Trim();
                        switch (f)
                        {
                            case "179":
                                f = "05"; //Facsimle
                                break;
                            case "180":
                                f = "04"; //NewRx
                                break;
                            case "178":
                                f = "02"; //Oral
                                break;
                            case "177":
                                f = "01"; //Written
                                break;
                            default:
                                f = "99"; //Other
                                break;
                        }
                        PatDetails.DispensingRecord.TransmissionFormofRxOriginCode = f;
                        // PendingStatus "2" marks this fill as partial ("01"). Otherwise, a
                        // completed row in Rx_PartialFillHistory for this RecordID gives "02", and
                        // no such row gives "00".
                        if (_General.GetDataField(DtRx, "PendingStatus", j) == "2")
                        {
                            PatDetails.DispensingRecord.PartialFillIndicator = "01";
                        }
                        else
                        {
                            DataTable dtPartialHistory;
                            dtPartialHistory = gen.ReturnDataTable("Select * from Rx_PartialFillHistory where ispartialcompleted=1 and RxID = " + _General.GetDataField(DtRx, "RecordID", j));
                            if (dtPartialHistory.Rows.Count > 0)
                            {
                                PatDetails.DispensingRecord.PartialFillIndicator = "02";
                            }
                            else
                            {
                                PatDetails.DispensingRecord.PartialFillIndicator = "00";
                            }
                        }
                        DataTable dtPharmacist;
                        // The pharmacist license comes from the rx_user who created the rx_process
                        // row whose recordid equals this prescription's recordid, and row 0 of the
                        // result is used.
                        dtPharmacist = gen.ReturnDataTable("Select  state_license from rx_user where recordid in (select createdby from rx_process where recordid in (" + _General.GetDataField(DtRx, "recordid", j).Trim() + "))");
                        PatDetails.DispensingRecord.PharmacistStateLicenseNumber = _General.GetDataField(dtPharmacist, "state_license", 0);
                        PatDetails.DispensingRecord.PharmacistNPI = "";

                        string GenerateVoidRequest;
                        // The value defaults to "0", and the empty catch keeps that default
                        // whenever reading AutoGenerateClaimResponse throws.
                        GenerateVoidRequest = "0";
                        try { GenerateVoidRequest = _General.GetDataField(DtRx, "AutoGenerateClaimResponse", j).Trim(); }
                        catch (Exception) { }


                        // A Plan_ID of "0" or empty means cash. Otherwise the plan name is tested
                        // for medicaid and medicare before the workers-comp flag, so a Medicaid
                        // plan with IsWorkmen "1" still reports "02".
                        f = _General.GetDataField(DtRx, "Plan_ID", j).Trim();
                        if (f == "0" || f == "")
                        {
                            PatDetails.DispensingRecord.PaymentType = "01"; //cash
                        }
                        else
                        {
                            f = _General.GetDataField(DtRx, "Plan", j).Trim();
                            if (f.ToLower().Trim() == "medicaid")
                            {
                                PatDetails.DispensingRecord.PaymentType = "02"; //Medicaid
                            }
                            else if (f.ToLower().Trim() == "medicare")
                            {
                                PatDetails.DispensingRecord.PaymentType = "03"; //Medicare
                            }
                            else if (_General.GetDataField(DtRx, "IsWorkmen", j) == "1")
                            {
                                PatDetails.DispensingRecord.PaymentType = "06"; //Workers comp
                            }
                            else
                            {
                                PatDetails.DispensingRecord.PaymentType = "04"; //Insurance
                            }
                        }

                        //Date sold
                        PatDetails.DispensingRecord.DateSold = PatDetails.DispensingRecord.DateFilled;
                        // DateSold starts as the fill date and is replaced by PickupDate when that
                        // column is non-empty; unlike the other dates, the pickup date has no year
                        // check.
                        if (_General.GetDataField(DtRx, "PickupDate", j) != "")
                        {
                            d = Convert.ToDateTime(_General.GetDataField(DtRx, "PickupDate", j), _General.Culture);
                            PatDetails.DispensingRecord.DateSold = d.ToString("yyyyMMdd");
                        }
                        // If DateSold is still empty at this point, it falls back to DateFilled.
                        if (PatDetails.DispensingRecord.DateSold == "")
                            PatDetails.DispensingRecord.DateSold = PatDetails.DispensingRecord.DateFilled;

                        PatDetails.DispensingRecord.RxNormProductQualifier = "";
                        PatDetails.DispensingRecord.RxNormCode = "";
                        PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = "";
                        PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = "";
                        // QuantityPrescribed is filled from QtyFilled, the same column as
                        // QuantityDispensed.
                        PatDetails.DispensingRecord.QuantityPrescribed = _General.GetDataField(DtRx, "QtyFilled", j);
                        TPSegmentCount++;
                        TTSegmentCount++;
                        //Compound
                        if (_General.GetDataField(DtRx, "Compound_Drug", j) == "1")
                        {
                            // Compound detail and cost rows are keyed by the prescription's DrugId
                            // through RefRecordID and stored in the shared DtDrugCmpd and
                            // DtDrugCmpdCost fields.
                            DtDrugCmpd = gen.ReturnDataTable("Select * from Rx_Drugcmddtl where RefRecordID = " + _General.GetDataField(DtRx, "DrugId", j).Trim());
                            // The WHERE test on d.Control_Class drops cost rows with no matching
                            // rx_drug, despite the outer join. Rows are ordered by quantity
                            // descending, with null counted as 0, so sequence 1 is the largest
                            // ingredient.
                            DtDrugCmpdCost = gen.ReturnDataTable("Select d.control_class,d.Unit_Of_Measure,* from Rx_DrugCmdDtlCost c left outer join rx_drug d on d.recordid=c.DrugId where d.Control_Class in (2,3,4,5,6) and c.RefRecordID = " + _General.GetDataField(DtRx, "DrugId", j).Trim() + " order by convert(float, isnull(c.Quantity,0)) desc ");
                            // One ingredient slot per cost row; a compound with no qualifying rows
                            // gets an empty array here, not null.
                            PatDetails.ArrCDIDetails = new CDIDetails[DtDrugCmpdCost.Rows.Count];
                            for (int k = 0; k < DtDrugCmpdCost.Rows.Count; k++)
                            {
                                PatDetails.CDIDetails = new CDIDetails(FieldSeperator, SegmentSeperator);
                                // Sequence numbers are 1-based, following the descending-quantity
                                // order of the query: three rows give 1, 2 and 3.
                                PatDetails.CDIDetails.CompoundDrugIngredientSequenceNo = (k + 1).ToString();
                                PatDetails.CDIDetails.ProductIDQualifier = "01";
                                PatDetails.CDIDetails.ProductID = DtDrugCmpdCost.Rows[k]["NDC_productID"].ToString().Trim();
                                PatDetails.CDIDetails.ComponentIngredientQuantity = DtDrugCmpdCost.Rows[k]["Quantity"].ToString().Trim();
                                f = DtDrugCmpdCost.Rows[k]["Unit_Of_Measure"].ToString().Trim();
                                switch (f)
                                {
                                    case "124":
                                        f = "01"; //Minimum
                                        break;
                                    case "126":
                                        f = "02"; //Mililitres
                                        break;
                                    case "125":
                                        f = "03"; //Grains
                                        break;
                                    default:
                                        f = "";
                                        break;
                                }
                                PatDetails.CDIDetails.CompoundDrugDosageUnitsCode = f;
                                // Each ingredient is stored in its slot and counted as one
                                // segment, so a three-ingredient compound adds 3 to both counters.
                                PatDetails.ArrCDIDetails[k] = PatDetails.CDIDetails;
                                TPSegmentCount++;
                                TTSegmentCount++;
                            }
                        }
                        else
                        {
                            // Non-compound prescriptions carry a null ingredient array rather than
                            // an empty one.
                            PatDetails.ArrCDIDetails = null;
                        }

                        // All AIR fields are cleared first, so the pharmacist names and
                        // state-serial fields stay empty whichever pickup source fills the rest.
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
                        // The first source is a point-of-sale sale that includes this RxId, is not
                        // returned (ReturnStatus not 1) and has a non-empty pickup ID; only row 0
                        // is used.
                        DataTable dt = gen.ReturnDataTable("select Pickingup_Lname,Pickingup_Fname,Pickingup_IdQualifier,Pickingup_PatientID,Pickingup_Relationship,Pickingup_Identifier from pos_pos where isnull(pickingup_patientid,'') !='' and recordid in (select posid from pos_posdetail where RxID='" + _General.GetDataField(DtRx, "RxId", j).Trim() + "' and ISNULL(ReturnStatus,0)!=1)");
                        if (dt.Rows.Count > 0)
                        {
                            PatDetails.AIR.IDQualifierOfPersonDroppingOff = dt.Rows[0]["Pickingup_IdQualifier"].ToString().Trim();
                            PatDetails.AIR.IDOfPersonDroppingOff = dt.Rows[0]["Pickingup_PatientID"].ToString().Trim(); ;
                            PatDetails.AIR.RelationshipOfPersonDroppingOff = dt.Rows[0]["Pickingup_Relationship"].ToString().Trim(); ;
                            PatDetails.AIR.LastNameOfPersonDroppingOff = dt.Rows[0]["Pickingup_Lname"].ToString().Trim(); ;
                            PatDetails.AIR.FirstNameOfPersonDroppingOff = dt.Rows[0]["Pickingup_Fname"].ToString().Trim(); ;
                            PatDetails.AIR.PickingUpIdentifierQualifier = dt.Rows[0]["Pickingup_Identifier"].ToString().Trim(); ;
                        }
                        else
                        {
                            // The second source is the pickup details saved on the patient record;
                            // the names are copied from the patient segment because this query
                            // does not select them.
                            dt = gen.ReturnDataTable("select Pickingup_IdQualifier,Pickingup_PatientID,Pickingup_Relationship,Pickingup_Identifier from RX_Patient where isnull(Pickingup_PatientID,'') !='' and RecordID ='" + _General.GetDataField(DtRx, "PatientID", j).Trim() + "' ");
                            if (dt.Rows.Count > 0)
                            {
                                PatDetails.AIR.IDQualifierOfPersonDroppingOff = dt.Rows[0]["Pickingup_IdQualifier"].ToString().Trim();
                                PatDetails.AIR.IDOfPersonDroppingOff = dt.Rows[0]["Pickingup_PatientID"].ToString().Trim(); ;
                                PatDetails.AIR.RelationshipOfPersonDroppingOff = dt.Rows[0]["Pickingup_Relationship"].ToString().Trim(); ;
                                PatDetails.AIR.LastNameOfPersonDroppingOff = PatDetails.Patient.LastName;
                                PatDetails.AIR.FirstNameOfPersonDroppingOff = PatDetails.Patient.FirstName;
                                PatDetails.AIR.PickingUpIdentifierQualifier = dt.Rows[0]["Pickingup_Identifier"].ToString().Trim();
                            }
                            else
                            {
                                // With neither source available, the patient is reported as the
                                // person at the counter, reusing the patient's ID qualifier and
                                // ID.
                                PatDetails.AIR.IDQualifierOfPersonDroppingOff = PatDetails.Patient.IDQualifier;
                                PatDetails.AIR.IDOfPersonDroppingOff = PatDetails.Patient.PatientID;
                                PatDetails.AIR.RelationshipOfPersonDroppingOff = "01"; //Self
                                PatDetails.AIR.LastNameOfPersonDroppingOff = PatDetails.Patient.LastName;
                                PatDetails.AIR.FirstNameOfPersonDroppingOff = PatDetails.Patient.FirstName;
                                PatDetails.AIR.PickingUpIdentifierQualifier = "01";
                            }
                        }

                        // Prescriber fields come straight from the joined prescription row; only
                        // the names pass through RemoveSpecialCharac.
                        PatDetails.Prescriber.NPI = _General.GetDataField(DtRx, "NPI", j);
                        PatDetails.Prescriber.DEANumber = _General.GetDataField(DtRx, "DEA_Number", j);
                        PatDetails.Prescriber.DEANumberSuffix = "";
                        PatDetails.Prescriber.PrescriberStateLicenseNo = _General.GetDataField(DtRx, "State_License", j);
                        PatDetails.Prescriber.LastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrLName", j));
                        PatDetails.Prescriber.FirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrFName", j));
                        PatDetails.Prescriber.MiddleName = "";
                        PatDetails.Prescriber.Phone = _General.GetDataField(DtRx, "Office_Phone", j).Replace("-", "");

                        // Counts the prescriber segment, and the AIR segment when it holds a value.
                        TPSegmentCount++;
                        TTSegmentCount++;
                        // GetSegment is asked for the AIR segment text, and only a non-empty
                        // result adds the extra count to both counters.
                        if (PatDetails.AIR.GetSegment(PatDetails.AIR.GetType()) != "")
                        {
                            TPSegmentCount++;
                            TTSegmentCount++;
                        }
                        // The finished record for row j is stored here, after all of its segments
                        // have been counted.
                        PatientDetail[j] = PatDetails;
                    }
                    // The pharmacy trailer takes TPSegmentCount as built. For example, starting
                    // from 2, one non-compound Rx with a non-empty AIR segment counts patient,
                    // dispensing, prescriber and AIR, giving "6".
                    PharmacyTrailer.DetailSegmentCount = TPSegmentCount.ToString();
                    // Both counters are reset to their starting values before GenerateRequest
                    // runs, because the trailers already hold the totals as strings.
                    TPSegmentCount = 2;
                    TransactionTrailer.TransactionControlNo = TransactionHeader.TransControlNo;
                    TransactionTrailer.SegmentCount = TTSegmentCount.ToString();
                    TTSegmentCount = 5;                    
                    // FilePrefix is passed on by ref, so GenerateRequest can change the caller's
                    // variable.
                    return GenerateRequest("5.0", DirectoryPath, ref FilePrefix, IsSend);
                }

                // The zero-report path repeats the header and pharmacy fill above; here d still
                // holds the server time read at the start.
                TransactionHeader.VersionNo = "5.0";
                TransactionHeader.TransControlNo = TCNum;
                TransactionHeader.TransType = _General.AddStringToLeft((1).ToString(), 2, "0");
                TransactionHeader.ResponseID = "";
                TransactionHeader.CreationDate = d.ToString("yyyyMMdd");
                TransactionHeader.CreationTime = d.ToString("HHmm");
                TransactionHeader.FileType = _General.ReadConfig("Environment");
                TransactionHeader.RoutingNo = "";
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
                // A zero report always carries exactly one placeholder record.
                PatientDetail = new PatientDetails[1];

                PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);

                PatDetails.Patient.PatientIdentifier = "";
                PatDetails.Patient.IDQualifier = "";
                PatDetails.Patient.PatientID = "";
                PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier = "";
                PatDetails.Patient.AdditionalPatientIDQualifier = "";
                PatDetails.Patient.AdditionalID = "";
                // The patient name is the fixed pair "Report" and "Zero", and every other patient
                // field is empty.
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
                TPSegmentCount++;
                TTSegmentCount++;

                PatDetails.DispensingRecord.ReportingStatus = "";
                PatDetails.DispensingRecord.PrescriptionNumber = "";
                PatDetails.DispensingRecord._RXID = "";
                PatDetails.DispensingRecord.DateWritten = "";
                // The only date in the zero report is the report creation date, also copied into
                // DateSold below.
                PatDetails.DispensingRecord.DateFilled = d.ToString("yyyyMMdd");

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

                //Date sold
                PatDetails.DispensingRecord.DateSold = PatDetails.DispensingRecord.DateFilled;
                PatDetails.DispensingRecord.RxNormProductQualifier = "";
                PatDetails.DispensingRecord.RxNormCode = "";
                PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = "";
                PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = "";
                PatDetails.DispensingRecord.QuantityPrescribed = "";
                TPSegmentCount++;
                TTSegmentCount++;

                // The ingredient array is set to null at the end, the same as for a non-compound
                // prescription.
                PatDetails.ArrCDIDetails = new CDIDetails[0]; ;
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
                // NPI gets the literal "<blankfield>" while every other prescriber field is empty.
                PatDetails.Prescriber.NPI = "<blankfield>";
                PatDetails.Prescriber.DEANumber = "";
                PatDetails.Prescriber.DEANumberSuffix = "";
                PatDetails.Prescriber.PrescriberStateLicenseNo = "";
                PatDetails.Prescriber.LastName = "";
                PatDetails.Prescriber.FirstName = "";
                PatDetails.Prescriber.MiddleName = "";
                PatDetails.Prescriber.Phone = "";
                // The zero report counts patient, dispensing and prescriber segments, three in
                // all; no AIR segment is counted on this path.
                TPSegmentCount++;
                TTSegmentCount++;
                PatientDetail[0] = PatDetails;

                // The trailer values are set and the counters reset the same way as in the detail
                // branch.
                PharmacyTrailer.DetailSegmentCount = TPSegmentCount.ToString();
                TPSegmentCount = 2;
                TransactionTrailer.TransactionControlNo = TransactionHeader.TransControlNo;
                TransactionTrailer.SegmentCount = TTSegmentCount.ToString();
                TTSegmentCount = 5;
                
                    return GenerateRequest("5.0", DirectoryPath, ref FilePrefix, IsSend);
                
            }
            catch (Exception Ex)
            {
                // The counters are reset here as well, since a failure partway through the loop
                // leaves them partly incremented.
                TPSegmentCount = 2;
                TTSegmentCount = 5;
                throw Ex;
            }
            finally { }
        }
        /// <summary>
        /// Used to Generate Void Request
        /// </summary>
        public String GenerateVoidRequest(String PDMPVersion, Int64 RxId, ref string FilePrefix, string DirectoryPath, bool IsSend,bool DeletedRx)
        {
            try
            {
                // The version is trimmed and lower-cased before matching, so "4.2B" and " 5.0 "
                // also match; a null version throws inside this try.
                if (PDMPVersion.ToLower().Trim() == "4.1")
                {
                    // Every routine here is passed the caller's IsSend value for the send flag.
                    return GenerateVoidRequest_41(RxId, ref FilePrefix, DirectoryPath, IsSend, DeletedRx);
                }
                else if (PDMPVersion.ToLower().Trim() == "4.1ca")
                {
                    return GenerateVoidRequest_41CA(RxId, ref FilePrefix, DirectoryPath, IsSend, DeletedRx);
                }
                else if (PDMPVersion.ToLower().Trim() == "4.2")
                {
                    return GenerateVoidRequest_42(RxId, ref FilePrefix, DirectoryPath, IsSend, DeletedRx);
                }
                else if (PDMPVersion.ToLower().Trim() == "4.2b")
                {
                    return GenerateVoidRequest_42B(RxId, ref FilePrefix, DirectoryPath, IsSend, DeletedRx);
                }
                else if (PDMPVersion.ToLower().Trim() == "5.0")
                {
                    return GenerateVoidRequest_50(RxId, ref FilePrefix, DirectoryPath, IsSend, DeletedRx);
                }
                else
                {
                    // Any version string not matched above, including an empty one, is handled by
                    // the 4.2A routine.
                    return GenerateVoidRequest_42A(RxId, ref FilePrefix, DirectoryPath, IsSend, DeletedRx);
                }
            }
            catch (Exception Ex)
            {
                // Exceptions from the version routines pass to the caller unchanged in type; this
                // method does no cleanup of its own.
                throw Ex;
            }
            finally { }
        }
    }
}
