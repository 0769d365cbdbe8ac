/*
 * Builds a void (cancellation) report for one prescription and hands it to GenerateRequest, which
 * returns the result string. The method reads the prescription row, the pharmacy row and the
 * master lookup table from the database. It fills the shared header, pharmacy, patient,
 * dispensing, compound-ingredient, AIR and prescriber objects held by the partial class. It also
 * accumulates the pharmacy-level (TPSegmentCount) and transaction-level (TTSegmentCount) segment
 * counters into the trailers. If no qualifying prescription row is found, it emits a single
 * placeholder "Zero Report" patient instead. The counters are reset to 2 and 5 on every return
 * path, including when an exception is thrown.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace GARLADOR.PMP
{
    public partial class PMBProcess
    {
        /// <summary>
        /// RxId selects the prescription record, DeletedRx chooses the history view over the live
        /// view, and DirectoryPath, FilePrefix and IsSend are only forwarded to GenerateRequest.
        /// The method writes to class fields (TCNum, FDate, TDate, DtRx, DtMaster, Dtpharmacy, the
        /// header and trailer objects, PatientDetail), so concurrent calls on one instance would
        /// overwrite each other's state.
        /// </summary>
        public string GenerateVoidRequest_41CA(long RxId, ref string FilePrefix, string DirectoryPath, bool IsSend, bool DeletedRx)
        {
            try
            {
                TCNum = gen.GenerateUniqueStringId();
                // The creation timestamp comes from the database server clock, not the local
                // machine. This one value feeds the header date and time, the control-number
                // suffix, FDate/TDate and the zero-report fill date, so they all agree.
                DateTime Crtdt = Convert.ToDateTime(gen.ReturnDataTable("Select getdate()").Rows[0][0]);
                FDate = Crtdt;
                TDate = Crtdt;
                // Both views use the same filter, control class 2 through 7 plus the record id. A
                // record whose class is outside that list returns no rows and falls through to the
                // zero-report branch below.
                if (DeletedRx)
                    DtRx = gen.ReturnDataTable("Select Recordid as 'RxID', * from RXV_RxProcessingHistory Where RxControlClass in('2','3','4','5','6','7') " +
                           " and  RecordId=" + RxId);
                else
                    DtRx = gen.ReturnDataTable("Select Recordid as 'RxID', * from RXV_RxProcessing Where RxControlClass in('2','3','4','5','6','7') " +
                           " and  RecordId=" + RxId);

                // The whole master table is kept for code lookups: pharmacy and patient state use
                // the TransmitCode column and gender uses the Code column, each keyed on RecordID.
                DtMaster = gen.ReturnDataTable("Select * from RX_Master");
                // Only the first pharmacy row is read; every pharmacy field below takes row 0 of
                // this table.
                Dtpharmacy = gen.ReturnDataTable("Select top 1 * from Rx_Pharmacy");
                // The control number used in the header and trailer is the pharmacy DEA value, a
                // space, then the creation time as HHmmss. For a time of 14:05:09 the suffix is
                // "140509".
                TCNum = _General.GetDataField(Dtpharmacy, "DEA", 0) + " " + Crtdt.ToString("HHmmss");

                // Rows present means one void patient record per row. No rows means a single
                // placeholder record so that a file is still produced.
                if (DtRx.Rows.Count > 0)
                {
                    TransactionHeader.VersionNo = "4.1";
                    TransactionHeader.TransControlNo = TCNum;
                    // The transaction type is built from the number 1 with width 2 and pad
                    // character "0" passed to AddStringToLeft.
                    TransactionHeader.TransType = _General.AddStringToLeft((1).ToString(), 2, "0");
                    TransactionHeader.ResponseID = "";
                    TransactionHeader.CreationDate = Crtdt.ToString("yyyyMMdd");
                    TransactionHeader.CreationTime = Crtdt.ToString("HHmmss");
                    TransactionHeader.FileType = _General.ReadConfig("Environment");
                    TransactionHeader.RoutingNo = "";
                    TransactionHeader.SegmentTerminator = "#_seg_term_#";

                    // The pharmacy phone, with dashes removed, serves as the information-source
                    // unique id.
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
                    // The pharmacy's State column holds a master RecordID and is translated to its
                    // TransmitCode; if no row matches, the last argument "" is supplied as the
                    // default.
                    PharmacyHeader.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(Dtpharmacy, "State", 0), "TransmitCode", "");
                    PharmacyHeader.ZIP = _General.GetDataField(Dtpharmacy, "Zip", 0).Replace("-", "");
                    PharmacyHeader.Phone = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    PharmacyHeader.ContactName = _General.GetDataField(Dtpharmacy, "State_License_DPS", 0);
                    PharmacyHeader.ChainSiteID = "";
                    // The array is sized to the row count, and index i is filled at the end of
                    // each loop pass.
                    PatientDetail = new PatientDetails[DtRx.Rows.Count];
                    string strVal = "";
                    DataTable Dt = null;
                    DateTime dtdt;
                    for (int i = 0; i < DtRx.Rows.Count; i++)
                    {
                        strVal = "";
                        // A fresh PatientDetails is built per row with the class's field and
                        // segment separators, so no values carry over from the previous row.
                        PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);
                        PatDetails.Patient.PatientIdentifier = "";
                        // The qualifier is trimmed and lower-cased before matching. A blank value
                        // stays blank and any other unlisted value becomes "99"; for example " 324
                        // " maps to "02".
                        strVal = _General.GetDataField(DtRx, "PatientIDQaulifier", i).Trim().ToLower();
                        switch (strVal)
                        {
                            case "123":
                                strVal = "01"; break;
                            case "324":
                                strVal = "02"; break;
                            case "325":
                                strVal = "05"; break;
                            case "121":
                                strVal = "06"; break;
                            case "120":
                                strVal = "07"; break;
                            case "331":
                                strVal = "08"; break;
                            case "":
                                strVal = ""; break;
                            default:
                                strVal = "99"; break;
                        }
                        PatDetails.Patient.IDQualifier = strVal;
                        PatDetails.Patient.PatientID = _General.GetDataField(DtRx, "SocialSecurityNo", i);
                        PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier = "";
                        PatDetails.Patient.AdditionalPatientIDQualifier = "";
                        PatDetails.Patient.AdditionalID = "";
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
                        // The DOB is parsed with _General.Culture. A year before 1900 throws, and
                        // the exception aborts the whole report through the outer catch.
                        PatDetails.Patient._DOB = Convert.ToDateTime(_General.GetDataField(DtRx, "DOB", i), _General.Culture);
                        if (PatDetails.Patient._DOB.Year < 1900)
                            throw new Exception("Invalid Date of Birth..!!");
                        PatDetails.Patient.DATEOFBIRTH = PatDetails.Patient._DOB.ToString("yyyyMMdd");
                        // The gender RecordID is looked up in the master Code column and compared
                        // case-insensitively. Anything other than MALE or FEMALE, including no
                        // match, yields "U".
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
                        // The location code is trimmed but not lower-cased. Blank stays blank, and
                        // any unlisted value becomes "99".
                        strVal = _General.GetDataField(DtRx, "LocationCode", i).Trim();
                        switch (strVal)
                        {
                            case "73":
                                strVal = "01"; break;
                            case "74":
                                strVal = "02"; break;
                            case "75":
                                strVal = "03"; break;
                            case "76":
                                strVal = "04"; break;
                            case "77":
                                strVal = "05"; break;
                            case "78":
                                strVal = "06"; break;
                            case "":
                                strVal = ""; break;
                            default:
                                strVal = "99"; break;
                        }
                        PatDetails.Patient.PatientLocationCode = strVal;
                        PatDetails.Patient.Country = "";
                        PatDetails.Patient.NameofAnimal = "";
                        // Counts the patient segment at both pharmacy and transaction level.
                        TPSegmentCount = TPSegmentCount + 1;
                        TTSegmentCount = TTSegmentCount + 1;

                        // The Void member of ReportingStatus is cast to its integer value and
                        // padded to two characters with "0".
                        PatDetails.DispensingRecord.ReportingStatus = _General.AddStringToLeft(((int)ReportingStatus.Void).ToString(), 2, "0");
                        PatDetails.DispensingRecord.PrescriptionNumber = _General.GetDataField(DtRx, "RxPrintID", i).Trim();
                        // The RxId column is the alias the query gives to Recordid.
                        PatDetails.DispensingRecord._RXID = _General.GetDataField(DtRx, "RxId", i).Trim();
                        // The written date and fill date go through the same parse and year-1900
                        // check as the DOB, and either failure aborts the report.
                        dtdt = Convert.ToDateTime(_General.GetDataField(DtRx, "Written_Date", i), _General.Culture);
                        if (dtdt.Year < 1900)
                            throw new Exception("Invalid Rx WrittenDate..!!");
                        PatDetails.DispensingRecord.DateWritten = dtdt.ToString("yyyyMMdd");
                        dtdt = Convert.ToDateTime(_General.GetDataField(DtRx, "Fill_Date", i), _General.Culture);
                        if (dtdt.Year < 1900)
                            throw new Exception("Invalid Rx FillDate..!!");
                        PatDetails.DispensingRecord.DateFilled = dtdt.ToString("yyyyMMdd");
                        // Refills authorized is the current refill id plus the remaining refills,
                        // formatted with no decimals. For example, RxRefillID 1 and Refills 2
                        // gives "3". The refill number is the refill id alone, so it gives "1".
                        PatDetails.DispensingRecord.RefillsAuthorized = String.Format("{0:0}", (Convert.ToDecimal(_General.GetDataField(DtRx, "RxRefillID", i).Trim()) + Convert.ToDecimal(_General.GetDataField(DtRx, "Refills", i).Trim())));
                        PatDetails.DispensingRecord.RefillNumber = Convert.ToInt32(_General.GetDataField(DtRx, "RxRefillID", i).Trim()).ToString();
                        PatDetails.DispensingRecord.ProductIDQualifier = "01";
                        // The NDC has its dashes stripped and is reported with product qualifier
                        // "01".
                        PatDetails.DispensingRecord.ProductID = _General.GetDataField(DtRx, "NDC_ProductID", i).Replace("-", "");
                        PatDetails.DispensingRecord.QuantityDispensed = _General.GetDataField(DtRx, "QtyFilled", i);
                        PatDetails.DispensingRecord.DaysSupply = _General.GetDataField(DtRx, "Days", i).Trim();
                        // Unit of measure uses the same mapping as compound ingredients further
                        // down. Unlike the other lookups, an unlisted value becomes empty rather
                        // than "99".
                        strVal = _General.GetDataField(DtRx, "Unit_Of_Measure", i).Trim();
                        switch (strVal)
                        {
                            case "124":
                                strVal = "01"; break;
                            case "126":
                                strVal = "02"; break;
                            case "125":
                                strVal = "03"; break;
                            default:
                                strVal = ""; break;
                        }
                        PatDetails.DispensingRecord.DrugDosageUnitsCode = strVal;
                        // Origin codes not in the list, blank included, become "99".
                        strVal = _General.GetDataField(DtRx, "Rx_Origin", i).Trim();
                        switch (strVal)
                        {
                            case "179":
                                strVal = "05"; break;
                            case "180":
                                strVal = "04"; break;
                            case "178":
                                strVal = "02"; break;
                            case "177":
                                strVal = "01"; break;
                            default:
                                strVal = "99"; break;
                        }
                        PatDetails.DispensingRecord.TransmissionFormofRxOriginCode = strVal;
                        // Only a PendingStatus of exactly "2" is reported as a partial fill
                        // ("01"); any other value gives "02".
                        if (_General.GetDataField(DtRx, "PendingStatus", i) == "2")
                        {
                            PatDetails.DispensingRecord.PartialFillIndicator = "01";
                        }
                        else
                        {
                            PatDetails.DispensingRecord.PartialFillIndicator = "02";
                        }
                        // The pharmacist license comes from the user who created the rx_process
                        // row whose id is this prescription's record id. Only the first returned
                        // row is used.
                        Dt = gen.ReturnDataTable("Select  state_license from rx_user where recordid in (select createdby from rx_process where recordid in (" + _General.GetDataField(DtRx, "recordid", i).Trim() + "))");
                        PatDetails.DispensingRecord.PharmacistStateLicenseNumber = _General.GetDataField(Dt, "state_license", 0);
                        PatDetails.DispensingRecord.PharmacistNPI = "";
                        string strAutoGenerateClaimResponse = "0";
                        try
                        {
                            strAutoGenerateClaimResponse = _General.GetDataField(DtRx, "AutoGenerateClaimResponse", i).Trim();
                        }
                        catch { }

                        // Payment type is decided in order. A Plan_ID of "0" or blank gives "01".
                        // Otherwise the plan name is checked: medicaid gives "02" and medicare
                        // gives "03". A workers' compensation flag of "1" gives "06", and anything
                        // else gives "04". For example, Plan_ID 17 with Plan " Medicare " gives
                        // "03".
                        strVal = _General.GetDataField(DtRx, "Plan_ID", i).Trim();
                        if (strVal == "0" || strVal == "")
                        {
                            PatDetails.DispensingRecord.PaymentType = "01";
                        }
                        else
                        {
                            strVal = _General.GetDataField(DtRx, "Plan", i).Trim();
                            if (strVal.ToLower().Trim() == "medicaid")
                            {
                                PatDetails.DispensingRecord.PaymentType = "02";
                            }
                            else if (strVal.ToLower().Trim() == "medicare")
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
                        // The date sold is always the same as the fill date.
                        PatDetails.DispensingRecord.DateSold = PatDetails.DispensingRecord.DateFilled;
                        PatDetails.DispensingRecord.RxNormProductQualifier = "";
                        PatDetails.DispensingRecord.RxNormCode = "";
                        PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = "";
                        PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = "";

                        // Counts the dispensing segment.
                        TPSegmentCount = TPSegmentCount + 1;
                        TTSegmentCount = TTSegmentCount + 1;
                        // Compound flag "1" adds one ingredient segment per qualifying ingredient.
                        if (_General.GetDataField(DtRx, "Compound_Drug", i) == "1")
                        {
                            DtDrugCmpd = gen.ReturnDataTable("Select * from Rx_Drugcmddtl where RefRecordID = " + _General.GetDataField(DtRx, "DrugId", i).Trim());
                            // Ingredients are limited to drugs with control class 2 through 6.
                            // They are sorted by quantity, largest first, with a null quantity
                            // treated as 0, so sequence number 1 is the largest ingredient.
                            DtDrugCmpdCost = gen.ReturnDataTable("Select d.control_class,d.Unit_Of_Measure,* from Rx_DrugCmdDtlCost c left outer join rx_drug d on d.recordid=c.DrugId where d.Control_Class in (2,3,4,5,6) and c.RefRecordID = " + _General.GetDataField(DtRx, "DrugId", i).Trim() + " order by convert(float, isnull(c.Quantity,0)) desc ");

                            // Each ingredient gets its own CDIDetails object stored in the array.
                            // PatDetails.CDIDetails is left holding the last one built.
                            PatDetails.ArrCDIDetails = new CDIDetails[DtDrugCmpdCost.Rows.Count];
                            for (int j = 0; j < DtDrugCmpdCost.Rows.Count; j++)
                            {
                                PatDetails.CDIDetails = new CDIDetails(FieldSeperator, SegmentSeperator);
                                PatDetails.CDIDetails.CompoundDrugIngredientSequenceNo = (j + 1).ToString();
                                PatDetails.CDIDetails.ProductIDQualifier = "01";
                                PatDetails.CDIDetails.ProductID = DtDrugCmpdCost.Rows[j]["NDC_productID"].ToString().Trim();
                                PatDetails.CDIDetails.ComponentIngredientQuantity = DtDrugCmpdCost.Rows[j]["Quantity"].ToString().Trim();
                                // The ingredient unit uses the same three-way mapping as the
                                // dispensing record, with an unlisted value giving "".
                                strVal = DtDrugCmpdCost.Rows[j]["Unit_Of_Measure"].ToString().Trim();
                                switch (strVal)
                                {
                                    case "124":
                                        strVal = "01"; break;
                                    case "126":
                                        strVal = "02"; break;
                                    case "125":
                                        strVal = "03"; break;
                                    default:
                                        strVal = ""; break;
                                }
                                PatDetails.CDIDetails.CompoundDrugDosageUnitsCode = strVal;
                                PatDetails.ArrCDIDetails[j] = PatDetails.CDIDetails;
                                // Each ingredient adds one segment to both counters.
                                TPSegmentCount = TPSegmentCount + 1;
                                TTSegmentCount = TTSegmentCount + 1;
                            }
                        }
                        else
                        {
                            // Non-compound prescriptions carry no ingredient array.
                            PatDetails.ArrCDIDetails = null;
                        }
                        // All AIR fields are sent blank; setting them adds no segment count.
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
                        // Prescriber data comes from the same prescription row. Names pass through
                        // RemoveSpecialCharac, the same as the patient names.
                        PatDetails.Prescriber.NPI = _General.GetDataField(DtRx, "NPI", i);
                        PatDetails.Prescriber.DEANumber = _General.GetDataField(DtRx, "DEA_Number", i);
                        PatDetails.Prescriber.DEANumberSuffix = "";
                        PatDetails.Prescriber.PrescriberStateLicenseNo = _General.GetDataField(DtRx, "State_License", i);
                        PatDetails.Prescriber.LastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrLName", i));
                        PatDetails.Prescriber.FirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrFName", i));
                        PatDetails.Prescriber.MiddleName = "";
                        PatDetails.Prescriber.Phone = _General.GetDataField(DtRx, "Office_Phone", i).Replace("-", "");
                        // Counts the prescriber segment, making three segments per non-compound
                        // row and three plus the ingredient count for a compound row.
                        TPSegmentCount = TPSegmentCount + 1;
                        TTSegmentCount = TTSegmentCount + 1;
                        PatientDetail[i] = PatDetails;
                    }

                    // Starting from the reset values, one non-compound row gives 2+3=5 here and
                    // 5+3=8 for the transaction count. With two compound ingredients the totals
                    // are 7 and 10.
                    PharmacyTrailer.DetailSegmentCount = TPSegmentCount.ToString();
                    //Reset Count Values to default
                    TPSegmentCount = 2;

                    // The trailer repeats the header control number so that both ends of the
                    // transaction carry the same number.
                    TransactionTrailer.TransactionControlNo = TransactionHeader.TransControlNo;
                    TransactionTrailer.SegmentCount = TTSegmentCount.ToString();
                    //Reset Count Values to default
                    TTSegmentCount = 5;
                    // Version "4.1" is passed on with the directory, FilePrefix by reference and
                    // the send flag. Whatever GenerateRequest returns is this method's result.
                    return GenerateRequest("4.1", DirectoryPath, ref FilePrefix, IsSend);
                }
                else
                {
                    // The placeholder branch fills the same header and pharmacy fields as above,
                    // except that no segment terminator is assigned here.
                    TransactionHeader.VersionNo = "4.1";
                    TransactionHeader.TransControlNo = TCNum;
                    TransactionHeader.TransType = _General.AddStringToLeft((1).ToString(), 2, "0");
                    TransactionHeader.ResponseID = "";
                    TransactionHeader.CreationDate = Crtdt.ToString("yyyyMMdd");
                    TransactionHeader.CreationTime = Crtdt.ToString("HHmmss");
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
                    PharmacyHeader.ContactName = _General.GetDataField(Dtpharmacy, "State_License_DPS", 0);
                    PharmacyHeader.ChainSiteID = "";
                    // Exactly one placeholder patient named "Zero Report" is written, with every
                    // identifying field blank.
                    PatientDetail = new PatientDetails[1];
                    PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);
                    PatDetails.Patient.PatientIdentifier = "";
                    PatDetails.Patient.IDQualifier = "";
                    PatDetails.Patient.PatientID = "";
                    PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier = "";
                    PatDetails.Patient.AdditionalPatientIDQualifier = "";
                    PatDetails.Patient.AdditionalID = "";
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
                    // Only the patient and dispensing segments are counted here. From the reset
                    // values this gives 4 and 7.
                    TPSegmentCount = TPSegmentCount + 1;
                    TTSegmentCount = TTSegmentCount + 1;

                    PatDetails.DispensingRecord.ReportingStatus = "";
                    PatDetails.DispensingRecord.PrescriptionNumber = "";
                    PatDetails.DispensingRecord._RXID = "";
                    PatDetails.DispensingRecord.DateWritten = "";
                    // The fill date, and from it the date sold, is the creation date, because the
                    // placeholder has no prescription of its own.
                    PatDetails.DispensingRecord.DateFilled = Crtdt.ToString("yyyyMMdd");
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

                    TPSegmentCount = TPSegmentCount + 1;
                    TTSegmentCount = TTSegmentCount + 1;

                    // After these steps the ingredient array is null and CDIDetails is a new empty
                    // object, so no ingredient segments are counted.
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

                    // Trailer counts are copied, then reset, exactly as in the populated branch.
                    PharmacyTrailer.DetailSegmentCount = TPSegmentCount.ToString();
                    //Reset Count Values to default
                    TPSegmentCount = 2;

                    TransactionTrailer.TransactionControlNo = TransactionHeader.TransControlNo;
                    TransactionTrailer.SegmentCount = TTSegmentCount.ToString();
                    //Reset Count Values to default
                    TTSegmentCount = 5;
                    // The placeholder record is passed to GenerateRequest with the same arguments
                    // as the populated branch.
                    return GenerateRequest("4.1", DirectoryPath, ref FilePrefix, IsSend);
                }
            }
            catch (Exception ex)
            {
                //Reset Count Values to default
                TPSegmentCount = 2;
                // The catch resets both counters before rethrowing, so a failed row (such as a
                // pre-1900 date) does not skew the counts of the next call.
                TTSegmentCount = 5;
                throw ex;
            }
            finally
            {
            }
        }
    }
}
