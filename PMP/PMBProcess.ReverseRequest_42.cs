/*
 * Builds a version 4.2 dispensing report for one prescription record and returns whatever
 * GenerateRequest produces from it. The method reads the prescription rows from RXV_RxProcessing,
 * the whole RX_Master lookup table and the first Rx_Pharmacy row. It uses them to fill this
 * partial class's TransactionHeader, InformationSource, PharmacyHeader, PatientDetail array and
 * both trailers, and only then calls GenerateRequest. Stored lookup ids become two-digit output
 * codes through switch tables and RX_Master lookups. The instance counters TPSegmentCount and
 * TTSegmentCount grow by one per emitted segment, are copied into the trailers and then reset to 2
 * and 5, so each call expects to start from those values. When no qualifying prescription row is
 * found, one placeholder record is emitted instead.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace GARLADOR.PMP
{
    public partial class PMBProcess
    {
        /// <summary>
        /// FilePrefix is forwarded by reference to GenerateRequest, and DirectoryPath and IsSend
        /// are only passed through. The method writes instance fields (TCNum, FDate, TDate, DtRx,
        /// DtMaster, PatientDetail, the header and trailer objects and both segment counters), so
        /// two calls must not overlap on the same instance.
        /// </summary>
        public string GenerateReverseRequest_42(long RxId, ref string FilePrefix, string DirectoryPath, bool IsSend)
        {
            // The whole build sits in this try so that the counter reset in the catch runs on
            // every exception, including the deliberate date-range throws and any failed
            // conversion.
            try
            {
                // A fresh control number is generated on each call; it goes into the header and is
                // echoed into the transaction trailer, so both ends of the file carry the same
                // value.
                TCNum = gen.GenerateUniqueStringId();
                // The timestamp comes from the database server through getdate(), not the local
                // clock, so the creation date, creation time, FDate and TDate all share one server
                // value.
                DateTime today = Convert.ToDateTime(gen.ReturnDataTable("Select getdate()").Rows[0][0]);
                FDate = today;
                TDate = today;
                // The RxControlClass filter means a record whose class is not 2 through 7 returns
                // no rows and falls into the placeholder branch. The Recordid alias supplies the
                // RxID column read later for _RXID.
                DtRx = gen.ReturnDataTable("Select Recordid as 'RxID', * from RXV_RxProcessing Where RxControlClass in('2','3','4','5','6','7')  and  RecordId=" + RxId);
                // RX_Master is loaded whole and serves as an in-memory lookup for state, gender
                // and similar coded values through SearchDataField.
                DtMaster = gen.ReturnDataTable("Select * from RX_Master");
                // Only the first pharmacy row is fetched, and every pharmacy field below reads row
                // index 0 of this table.
                Dtpharmacy = gen.ReturnDataTable("Select top 1 * from Rx_Pharmacy");
                
                // Zero rows means the id did not match or the class filter excluded it; the else
                // branch then builds a placeholder record instead of failing.
                if (DtRx.Rows.Count > 0)
                {
                    this.TransactionHeader.VersionNo = "4.2";
                    this.TransactionHeader.TransControlNo = TCNum;
                    // The transaction type is the integer value of
                    // DispenseTransmissionStatus.Report padded on the left with '0' to two
                    // characters, so a value of 1 becomes '01'.
                    this.TransactionHeader.TransType = _General.AddStringToLeft(((int)DispenseTransmissionStatus.Report).ToString(), 2, "0");
                    this.TransactionHeader.ResponseID = "";
                    // The date is written as yyyyMMdd and the time as HHmm on a 24-hour clock
                    // without seconds; for example, 14:05 on the server gives '1405'.
                    this.TransactionHeader.CreationDate = today.ToString("yyyyMMdd");
                    this.TransactionHeader.CreationTime = today.ToString("HHmm");
                    this.TransactionHeader.FileType = _General.ReadConfig("Environment");
                    this.TransactionHeader.RoutingNo = "";
                    // The segment terminator marker is assigned only in this branch, so the
                    // placeholder branch keeps whatever value the header already holds.
                    this.TransactionHeader.SegmentTerminator = "#_seg_term_#";

                    // The source id is the pharmacy phone with hyphens stripped; for example,
                    // '123-456-7890' becomes '1234567890'.
                    this.InformationSource.UniqueID = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    this.InformationSource.SourceName = _General.GetDataField(Dtpharmacy, "Name", 0);
                    this.InformationSource.Message = "";

                    this.PharmacyHeader.NPI = _General.GetDataField(Dtpharmacy, "NPI", 0);
                    this.PharmacyHeader.NCPDPProviderID = _General.GetDataField(Dtpharmacy, "NCPDP", 0);
                    this.PharmacyHeader.DEA = _General.GetDataField(Dtpharmacy, "DEA", 0);
                    this.PharmacyHeader.Pharmacy = _General.GetDataField(Dtpharmacy, "Name", 0);
                    this.PharmacyHeader.Address1 = _General.GetDataField(Dtpharmacy, "Address", 0);
                    this.PharmacyHeader.Address2 = "";
                    this.PharmacyHeader.City = _General.GetDataField(Dtpharmacy, "City", 0);
                    // The pharmacy State column holds an RX_Master RecordID. SearchDataField
                    // returns the TransmitCode of the matching row, with an empty string passed as
                    // the fallback.
                    this.PharmacyHeader.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(Dtpharmacy, "State", 0), "TransmitCode", "");
                    // Hyphens are removed from the ZIP and the phone so that only the digits are
                    // sent.
                    this.PharmacyHeader.ZIP = _General.GetDataField(Dtpharmacy, "Zip", 0).Replace("-", "");
                    this.PharmacyHeader.Phone = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    this.PharmacyHeader.ContactName = _General.GetDataField(Dtpharmacy, "ContactName", 0);
                    this.PharmacyHeader.ChainSiteID = "";

                    // The array has one slot per returned row, and each loop pass fills exactly
                    // the slot at index lnN.
                    PatientDetail = new PatientDetails[DtRx.Rows.Count];
                    string strValue = "";
                    DataTable dtCredentials = null;
                    DateTime dtmDate;
                    for (int lnN = 0; lnN < DtRx.Rows.Count; lnN++)
                    {
                        strValue = "";
                        // Each row gets a new PatientDetails built with the shared field and
                        // segment separators. The PatDetails field is reused as the working object
                        // and is stored into the array at the end of the pass.
                        PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);
                        // Tag 1 Not to be Modified for Resend
                        PatDetails.Patient.PatientIdentifier = "";
                        // The qualifier is trimmed and lower-cased before matching. The mapping
                        // keeps an empty value empty and turns any unrecognised non-empty value
                        // into '99'.
                        strValue = _General.GetDataField(DtRx, "PatientIDQaulifier", lnN).Trim().ToLower();
                        switch (strValue)
                        {
                            case "123":
                                strValue = "01";
                                break;
                            case "324":
                                strValue = "02";
                                break;
                            case "325":
                                strValue = "05";
                                break;
                            case "121":
                                strValue = "06";
                                break;
                            case "120":
                                strValue = "07";
                                break;
                            case "331":
                                strValue = "08";
                                break;
                            case "":
                                strValue = "";
                                break;
                            default:
                                strValue = "99";
                                break;
                        }
                        PatDetails.Patient.IDQualifier = strValue;
                        // PatientID always comes from SocialSecurityNo, whichever qualifier was
                        // mapped above.
                        PatDetails.Patient.PatientID = _General.GetDataField(DtRx, "SocialSecurityNo", lnN);
                        PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier = "";
                        PatDetails.Patient.AdditionalPatientIDQualifier = "";
                        PatDetails.Patient.AdditionalID = "";
                        // Both patient names pass through RemoveSpecialCharac before they are
                        // stored.
                        PatDetails.Patient.LastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "LName", lnN));
                        PatDetails.Patient.FirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "FName", lnN));
                        PatDetails.Patient.MiddleName = "";
                        PatDetails.Patient.NamePrefix = "";
                        PatDetails.Patient.NameSuffix = "";
                        PatDetails.Patient.AddressInformation1 = _General.GetDataField(DtRx, "Address", lnN);
                        PatDetails.Patient.AddressInformation2 = "";
                        PatDetails.Patient.City = _General.GetDataField(DtRx, "CITY", lnN);
                        // The patient state uses the same RX_Master RecordID-to-TransmitCode
                        // lookup as the pharmacy state.
                        PatDetails.Patient.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "State", lnN), "TransmitCode", "");
                        PatDetails.Patient.ZIP = _General.GetDataField(DtRx, "ZIP", lnN);
                        PatDetails.Patient.Phone = _General.GetDataField(DtRx, "Phone", lnN).Replace("-", "");
                        // DOB is parsed with _General.Culture; text that cannot be converted
                        // throws here and reaches the outer catch.
                        PatDetails.Patient._DOB = Convert.ToDateTime(_General.GetDataField(DtRx, "DOB", lnN), _General.Culture);
                        // Dates before 1900, for example DateTime.MinValue with year 1, abort the
                        // whole request rather than being sent.
                        if (PatDetails.Patient._DOB.Year < 1900)
                        {
                            throw new Exception("Invalid Date of Birth..!!");
                        }
                        PatDetails.Patient.DATEOFBIRTH = PatDetails.Patient._DOB.ToString("yyyyMMdd");
                        // The Gender column holds an RX_Master RecordID whose Code is compared
                        // case-insensitively with MALE and FEMALE. Any other result, including the
                        // empty fallback when no row matches, becomes 'U'. When the first
                        // comparison fails, the lookup runs a second time.
                        if (_General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "Gender", lnN), "Code", "").ToUpper() == "MALE")
                        {
                            PatDetails.Patient.GenderCode = "M";
                        }
                        else if (_General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "Gender", lnN), "Code", "").ToUpper() == "FEMALE")
                        {
                            PatDetails.Patient.GenderCode = "F";
                        }
                        else
                        {
                            PatDetails.Patient.GenderCode = "U";
                        }
                        // The species code is fixed at '01' for every real record.
                        PatDetails.Patient.SpeciesCode = "01";
                        // LocationCode is trimmed but not lower-cased. Codes 73 to 78 map in order
                        // to 01 through 06, empty stays empty, and anything else becomes '99'.
                        strValue = _General.GetDataField(DtRx, "LocationCode", lnN).Trim();
                        switch (strValue)
                        {
                            case "73":
                                strValue = "01";
                                break;
                            case "74":
                                strValue = "02";
                                break;
                            case "75":
                                strValue = "03";
                                break;
                            case "76":
                                strValue = "04";
                                break;
                            case "77":
                                strValue = "05";
                                break;
                            case "78":
                                strValue = "06";
                                break;
                            case "":
                                strValue = "";
                                break;
                            default:
                                strValue = "99";
                                break;
                        }
                        PatDetails.Patient.PatientLocationCode = strValue;
                        PatDetails.Patient.Country = "";
                        PatDetails.Patient.NameofAnimal = "";
                        // Calculate Segment Count
                        TPSegmentCount = TPSegmentCount + 1;
                        // The patient segment is counted once in the pharmacy-level counter and
                        // once in the transaction-level counter. Each segment added below does the
                        // same, and the totals go into the trailers after the loop.
                        TTSegmentCount = TTSegmentCount + 1;

                        // The reporting status uses the same two-digit Report value as the
                        // header's transaction type.
                        PatDetails.DispensingRecord.ReportingStatus = _General.AddStringToLeft(((int)DispenseTransmissionStatus.Report).ToString(),2,"0");
                        PatDetails.DispensingRecord.PrescriptionNumber = _General.GetDataField(DtRx, "RxPrintID", lnN).Trim();
                        PatDetails.DispensingRecord._RXID = _General.GetDataField(DtRx, "RxId", lnN).Trim();
                        // Written_Date must parse and fall in 1900 or later, or the request
                        // aborts; Fill_Date gets the same rule next.
                        dtmDate = Convert.ToDateTime(_General.GetDataField(DtRx, "Written_Date", lnN), _General.Culture);
                        if (dtmDate.Year >= 1900)
                        {
                        }
                        else
                        {
                            throw new Exception("Invalid Rx WrittenDate..!!");
                        }
                        PatDetails.DispensingRecord.DateWritten = dtmDate.ToString("yyyyMMdd");
                        dtmDate = Convert.ToDateTime(_General.GetDataField(DtRx, "Fill_Date", lnN), _General.Culture);
                        if (dtmDate.Year >= 1900)
                        {
                        }
                        else
                        {
                            throw new Exception("Invalid Rx FillDate..!!");
                        }
                        // The fill date is written as yyyyMMdd and is later copied into DateSold.
                        PatDetails.DispensingRecord.DateFilled = dtmDate.ToString("yyyyMMdd");
                        // Refills authorized is RxRefillID plus Refills, formatted without decimal
                        // places; for example, 1 and 3 give '4'. Both columns must parse as
                        // decimals, or Convert throws.
                        PatDetails.DispensingRecord.RefillsAuthorized = string.Format("{0:0}", Convert.ToDecimal(_General.GetDataField(DtRx, "RxRefillID", lnN).Trim()) + Convert.ToDecimal(_General.GetDataField(DtRx, "Refills", lnN).Trim()));
                        // RefillNumber must be whole-number text; a value such as '1.0' makes
                        // Convert.ToInt32 throw.
                        PatDetails.DispensingRecord.RefillNumber = Convert.ToInt32(_General.GetDataField(DtRx, "RxRefillID", lnN).Trim()).ToString();
                        PatDetails.DispensingRecord.ProductIDQualifier = "01";
                        // The NDC is sent with hyphens removed, so '12345-6789-01' becomes
                        // '12345678901', under qualifier '01'.
                        PatDetails.DispensingRecord.ProductID = _General.GetDataField(DtRx, "NDC_ProductID", lnN).Replace("-", "");
                        PatDetails.DispensingRecord.QuantityDispensed = _General.GetDataField(DtRx, "QtyFilled", lnN);
                        PatDetails.DispensingRecord.DaysSupply = _General.GetDataField(DtRx, "Days", lnN).Trim();
                        // Unit ids 124, 126 and 125 map to 01, 02 and 03. Any other value,
                        // including empty, yields an empty code rather than '99'. The ingredient
                        // loop below applies the same table.
                        strValue = _General.GetDataField(DtRx, "Unit_Of_Measure", lnN).Trim();
                        switch (strValue)
                        {
                            case "124":
                                strValue = "01";
                                break;
                            case "126":
                                strValue = "02";
                                break;
                            case "125":
                                strValue = "03";
                                break;
                            default:
                                strValue = "";
                                break;
                        }
                        PatDetails.DispensingRecord.DrugDosageUnitsCode = strValue;
                        // Unmapped or empty origin ids fall to '99'.
                        strValue = _General.GetDataField(DtRx, "Rx_Origin", lnN).Trim();
                        switch (strValue)
                        {
                            case "179": // Authorized Agent
                                strValue = "05";
                                break;
                            case "180":// Guardian
                                strValue = "04";
                                break;
                            case "178":// Surrogate
                                strValue = "02";
                                break;
                            case "177": // doctor
                                strValue = "01";
                                break;
                            default:
                                strValue = "99";
                                break;
                        }
                        PatDetails.DispensingRecord.TransmissionFormofRxOriginCode = strValue;
                        // A PendingStatus of '2' gives '01' without checking history. Otherwise a
                        // completed row in Rx_PartialFillHistory for this record gives '02', and
                        // no such row gives '00'.
                        if (_General.GetDataField(DtRx, "PendingStatus", lnN) == "2")
                        {
                            PatDetails.DispensingRecord.PartialFillIndicator = "01";
                        }
                        else
                        {
                            DataTable Dt = gen.ReturnDataTable("Select * from Rx_PartialFillHistory where ispartialcompleted=1 and RxID = " + _General.GetDataField(DtRx, "RecordID", lnN));
                            if (Dt.Rows.Count > 0)
                            {
                                PatDetails.DispensingRecord.PartialFillIndicator = "02";
                            }
                            else
                            {
                                PatDetails.DispensingRecord.PartialFillIndicator = "00";
                            }
                        }
                        // The licence belongs to the user who created the rx_process row for this
                        // record. Only row 0 of the result is read, so with several creators the
                        // value depends on row order.
                        dtCredentials = gen.ReturnDataTable("Select  state_license from rx_user where recordid in (select createdby from rx_process where recordid in (" + _General.GetDataField(DtRx, "recordid", lnN).Trim() + "))");
                        PatDetails.DispensingRecord.PharmacistStateLicenseNumber = _General.GetDataField(dtCredentials, "state_license", 0);
                        PatDetails.DispensingRecord.PharmacistNPI = "";
                        string strAutoGenerateClaimResponse = "0";
                        try
                        {
                            strAutoGenerateClaimResponse = _General.GetDataField(DtRx, "AutoGenerateClaimResponse", lnN).Trim();
                        }
                        catch { }
                        // An empty or '0' Plan_ID means payment type '01', and the plan name is
                        // not consulted.
                        strValue = _General.GetDataField(DtRx, "Plan_ID", lnN).Trim();
                        if ((strValue == "0") || (strValue == ""))
                        {
                            PatDetails.DispensingRecord.PaymentType = "01";
                        }
                        else
                        {
                            strValue = _General.GetDataField(DtRx, "Plan", lnN).Trim();
                            // The plan name is tested for medicaid and then medicare,
                            // case-insensitively, before the IsWorkmen flag. A plan named Medicaid
                            // with IsWorkmen = 1 therefore still reports '02', and only unmatched
                            // plans reach '06' or '04'.
                            if (strValue.ToLower().Trim() == "medicaid")
                            {
                                PatDetails.DispensingRecord.PaymentType = "02";
                            }
                            else if (strValue.ToLower().Trim() == "medicare")
                            {
                                PatDetails.DispensingRecord.PaymentType = "03";
                            }
                            else if (_General.GetDataField(DtRx, "IsWorkmen", lnN) == "1")
                            {
                                PatDetails.DispensingRecord.PaymentType = "06";
                            }
                            else
                            {
                                PatDetails.DispensingRecord.PaymentType = "04";
                            }
                        }
                        // DateSold always equals DateFilled.
                        PatDetails.DispensingRecord.DateSold = PatDetails.DispensingRecord.DateFilled;
                        PatDetails.DispensingRecord.RxNormProductQualifier = "";
                        PatDetails.DispensingRecord.RxNormCode = "";
                        PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = "";
                        PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = "";
                        // Calculate Segment Count
                        TPSegmentCount = TPSegmentCount + 1;
                        // This counts the dispensing segment, the second of the three fixed
                        // segments per row.
                        TTSegmentCount = TTSegmentCount + 1;
                        #region "Compound Ingridents"
                        // Ingredient segments are built only when Compound_Drug is '1'; any other
                        // value leaves ArrCDIDetails null.
                        if (_General.GetDataField(DtRx, "Compound_Drug", lnN) == "1")
                        {
                            DtDrugCmpd = gen.ReturnDataTable("Select * from Rx_Drugcmddtl where RefRecordID = " + _General.GetDataField(DtRx, "DrugId", lnN).Trim());
                            // Only ingredients whose drug Control_Class is 2 to 6 are kept, sorted
                            // by Quantity descending with null treated as 0, so sequence 1 is the
                            // largest quantity. Because the filter is on the joined rx_drug
                            // columns, ingredients without a matching rx_drug row drop out despite
                            // the left join.
                            DtDrugCmpdCost = gen.ReturnDataTable("Select d.control_class,d.Unit_Of_Measure,* from Rx_DrugCmdDtlCost c left outer join rx_drug d on d.recordid=c.DrugId where d.Control_Class in (2,3,4,5,6) and c.RefRecordID = " + _General.GetDataField(DtRx, "DrugId", lnN).Trim() + " order by convert(float, isnull(c.Quantity,0)) desc ");
                            // The array is sized to the filtered rows and can be zero-length when
                            // no ingredient passes the class filter.
                            PatDetails.ArrCDIDetails = new CDIDetails[DtDrugCmpdCost.Rows.Count];
                            for (int cln = 0; cln < DtDrugCmpdCost.Rows.Count; cln++)
                            {
                                PatDetails.CDIDetails = new CDIDetails(FieldSeperator, SegmentSeperator);
                                // Sequence numbers are one-based, so the third sorted row gets
                                // '3'.
                                PatDetails.CDIDetails.CompoundDrugIngredientSequenceNo = (cln + 1).ToString();
                                PatDetails.CDIDetails.ProductIDQualifier = "01";
                                // The ingredient NDC is taken trimmed from the cost query without
                                // removing hyphens.
                                PatDetails.CDIDetails.ProductID = DtDrugCmpdCost.Rows[cln]["NDC_productID"].ToString().Trim();
                                PatDetails.CDIDetails.ComponentIngredientQuantity = DtDrugCmpdCost.Rows[cln]["Quantity"].ToString().Trim();
                                strValue = DtDrugCmpdCost.Rows[cln]["Unit_Of_Measure"].ToString().Trim();
                                switch (strValue)
                                {
                                    case "124":
                                        strValue = "01";
                                        break;
                                    case "126":
                                        strValue = "02";
                                        break;
                                    case "125":
                                        strValue = "03";
                                        break;
                                    default:
                                        strValue = "";
                                        break;
                                }
                                PatDetails.CDIDetails.CompoundDrugDosageUnitsCode = strValue;
                                PatDetails.ArrCDIDetails[cln] = PatDetails.CDIDetails;
                                // Calculate Segment Count
                                TPSegmentCount = TPSegmentCount + 1;
                                TTSegmentCount = TTSegmentCount + 1;
                            }
                        }
                        else
                        {
                            PatDetails.ArrCDIDetails = null;
                        }
                        #endregion
                        #region "AIR"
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
                        // The prescriber fields come straight from the prescription row; names are
                        // cleaned with RemoveSpecialCharac and the phone has its hyphens removed.
                        PatDetails.Prescriber.NPI = _General.GetDataField(DtRx, "NPI", lnN);
                        PatDetails.Prescriber.DEANumber = _General.GetDataField(DtRx, "DEA_Number", lnN);
                        PatDetails.Prescriber.DEANumberSuffix = "";
                        PatDetails.Prescriber.PrescriberStateLicenseNo = _General.GetDataField(DtRx, "State_License", lnN);
                        PatDetails.Prescriber.LastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrLName", lnN));
                        PatDetails.Prescriber.FirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrFName", lnN));
                        PatDetails.Prescriber.MiddleName = "";
                        PatDetails.Prescriber.Phone = _General.GetDataField(DtRx, "Office_Phone", lnN).Replace("-", "");

                        // Calculate Segment Count
                        TPSegmentCount = TPSegmentCount + 1;
                        // The prescriber segment closes the row. A non-compound row adds three to
                        // each counter, so one such row starting from 2 gives a pharmacy detail
                        // count of 5; with three ingredients it gives 8.
                        TTSegmentCount = TTSegmentCount + 1;
                        PatientDetail[lnN] = PatDetails;
                    }
                    // The trailer counts are captured before the counters are reset, so the next
                    // call starts from the base values again.
                    this.PharmacyTrailer.DetailSegmentCount = TPSegmentCount.ToString();
                    TPSegmentCount = 2; // Pharmacy Trailor and Prescriber Information Start and End with 2
                    this.TransactionTrailer.TransactionControlNo = this.TransactionHeader.TransControlNo;
                    // The transaction trailer repeats the header control number. With one
                    // non-compound row, TTSegmentCount goes from 5 to 8 before it is written here.
                    this.TransactionTrailer.SegmentCount = TTSegmentCount.ToString();
                    TTSegmentCount = 5; // Transaction Trailor,Transaction Trailor, Information Source, Pharmacy and PharmacyTrailor Start and End with 5
                    // The version '4.2', the directory, the prefix reference and the send flag are
                    // passed on, and GenerateRequest's return value becomes this method's result.
                    return GenerateRequest("4.2", DirectoryPath, ref FilePrefix, IsSend);
                }
                else
                {
                    // The placeholder branch fills the header, source and pharmacy segments the
                    // same way as above, except for the segment terminator.
                    this.TransactionHeader.VersionNo = "4.2";
                    this.TransactionHeader.TransControlNo = TCNum;
                    this.TransactionHeader.TransType = _General.AddStringToLeft(((int)DispenseTransmissionStatus.Report).ToString(), 2, "0");
                    this.TransactionHeader.ResponseID = "";
                    this.TransactionHeader.CreationDate = today.ToString("yyyyMMdd");
                    this.TransactionHeader.CreationTime = today.ToString("HHmm");
                    this.TransactionHeader.FileType = _General.ReadConfig("Environment");
                    this.TransactionHeader.RoutingNo = "";

                    this.InformationSource.UniqueID = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    this.InformationSource.SourceName = _General.GetDataField(Dtpharmacy, "Name", 0);
                    this.InformationSource.Message = "";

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
                    this.PharmacyHeader.ChainSiteID = "";

                    // The placeholder branch always produces exactly one record.
                    PatientDetail = new PatientDetails[1];
                    PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);
                    // Tag 1 Not to be Modified for Resend
                    PatDetails.Patient.PatientIdentifier = "";
                    PatDetails.Patient.IDQualifier = "";
                    PatDetails.Patient.PatientID = "";
                    PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier = "";
                    PatDetails.Patient.AdditionalPatientIDQualifier = "";
                    PatDetails.Patient.AdditionalID = "";
                    // The placeholder patient is named 'Zero Report' through these two fields, and
                    // every other patient field is left empty.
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
                    // Calculate Segment Count
                    TPSegmentCount = TPSegmentCount + 1;
                    // The placeholder patient segment is still counted, just like a real one.
                    TTSegmentCount = TTSegmentCount + 1;

                    PatDetails.DispensingRecord.ReportingStatus = "";
                    PatDetails.DispensingRecord.PrescriptionNumber = "";
                    PatDetails.DispensingRecord._RXID = "";
                    PatDetails.DispensingRecord.DateWritten = "";
                    // DateFilled, and DateSold copied from it, are the only dispensing values set,
                    // both to the server's current date.
                    PatDetails.DispensingRecord.DateFilled = today.ToString("yyyyMMdd");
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

                    // Calculate Segment Count
                    TPSegmentCount = TPSegmentCount + 1;
                    TTSegmentCount = TTSegmentCount + 1;
                    PatDetails.ArrCDIDetails = new CDIDetails[0];
                    PatDetails.CDIDetails = new CDIDetails(FieldSeperator, SegmentSeperator);
                    // ArrCDIDetails ends up null, as in the non-compound case, so no ingredient
                    // segments are added or counted.
                    PatDetails.ArrCDIDetails = null;

                    #region "AIR"
                    // Every AIR field is sent empty in both branches.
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


                    // The prescriber NPI carries the literal '<blankfield>' marker, while all
                    // other prescriber fields are empty strings.
                    PatDetails.Prescriber.NPI = "<blankfield>";
                    PatDetails.Prescriber.DEANumber = "";
                    PatDetails.Prescriber.DEANumberSuffix = "";
                    PatDetails.Prescriber.PrescriberStateLicenseNo = "";
                    PatDetails.Prescriber.LastName = "";
                    PatDetails.Prescriber.FirstName = "";
                    PatDetails.Prescriber.MiddleName = "";
                    PatDetails.Prescriber.Phone = "";
                    // Three segments are counted in this branch, so starting from 2 and 5 the
                    // trailers receive 5 and 8.
                    TPSegmentCount = TPSegmentCount + 1;
                    TTSegmentCount = TTSegmentCount + 1;

                    PatientDetail[0] = PatDetails;
                    this.PharmacyTrailer.DetailSegmentCount = TPSegmentCount.ToString();
                    TPSegmentCount = 2; // Pharmacy Trailor and Prescriber Information Start and End with 2
                    this.TransactionTrailer.TransactionControlNo = this.TransactionHeader.TransControlNo;
                    this.TransactionTrailer.SegmentCount = TTSegmentCount.ToString();
                    TTSegmentCount = 5; // Transaction Trailor,Transaction Trailor, Information Source, Pharmacy and PharmacyTrailor Start and End with 5
                    return GenerateRequest("4.2", DirectoryPath, ref FilePrefix, IsSend);
                }

            }
            catch (Exception ex)
            {
                // On any failure both counters are restored to their base values before the
                // exception is rethrown, so a partly counted record does not inflate the next
                // call's trailers. Other fields assigned before the error keep their values.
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
