/*
 * Builds a report file for one prescription. The public dispatcher picks a version-specific
 * builder from a trimmed, lower-cased version string. The 4.1 builder reads the prescription,
 * pharmacy and lookup tables and fills the header, pharmacy, patient, dispensing,
 * compound-ingredient, additional-information and prescriber objects kept on this partial class,
 * then hands them to GenerateRequest to write and optionally send the file. TPSegmentCount and
 * TTSegmentCount grow by one for each segment built, are copied into the two trailers, and are
 * reset to 2 and 5 afterwards, also when an exception escapes. When no qualifying prescription row
 * exists, a single Zero Report record with empty identifiers is built instead.
 */
using System;
using System.Data;
using System.IO;

namespace GARLADOR.PMP
{
    /// <summary>
    /// Class PMBProcess.
    /// Class includes all the methods to process PMB NCPDP Schemas..
    /// </summary>
    public partial class PMBProcess
    {
        /// <summary>
        ///Function to genrate X12 for given rxid
        /// </summary>
        /// <param name="PDMPVersion">Version(4.1 or 4.2)</param>
        /// <param name="RxId">RxId</param>
        /// <param name="FilePrefix">filename prefix</param>
        /// <param name="DirectoryPath">File path</param>
        /// <param name="IsSend">is need to send to server</param>
        /// <returns>sucess message</returns>
        public string GenerateReverseRequest(string PDMPVersion, long RxId, ref string FilePrefix, string DirectoryPath, bool IsSend)
        {
            // A null PDMPVersion fails in ToLower with a NullReferenceException, which reaches the
            // catch below and is rethrown to the caller.
            try
            {
                // Each branch compares the trimmed, lower-cased text, so " 4.1 " and "4.1" both
                // select the 4.1 builder, and "4.2B" matches the "4.2b" branch further down.
                if (PDMPVersion.ToLower().Trim() == "4.1")
                {
                    // Every branch passes the caller's IsSend argument through, so this entry
                    // point asks the builder to send the generated file only when requested.
                    return GenerateReverseRequest_41(RxId, ref FilePrefix, DirectoryPath, IsSend);
                }
                else if (PDMPVersion.ToLower().Trim() == "4.1ca")
                {
                    // Any casing of "4.1CA" reaches this branch after normalization.
                    return GenerateReverseRequest_41CA(RxId, ref FilePrefix, DirectoryPath, IsSend);
                }
                else if (PDMPVersion.ToLower().Trim() == "4.2")
                {
                    return GenerateReverseRequest_42(RxId, ref FilePrefix, DirectoryPath, IsSend);
                }
                else if (PDMPVersion.ToLower().Trim() == "4.2b")
                {
                    return GenerateReverseRequest_42B(RxId, ref FilePrefix, DirectoryPath, IsSend);
                }
                else if (PDMPVersion.ToLower().Trim() == "5.0")
                {
                    return GenerateReverseRequest_50(RxId, ref FilePrefix, DirectoryPath, IsSend);
                }
                else
                {
                    // Any text not matched above, for example "4.3" or an empty string, falls
                    // through to the 4.2A builder rather than raising an error.
                    return GenerateReverseRequest_42A(RxId, ref FilePrefix, DirectoryPath, IsSend);
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
            }
        }

        /// <summary>
        ///Function to genrate X12 for given rxid
        /// </summary>
        /// <param name="RxId"></param>
        /// <param name="FilePrefix">file prefix</param>
        /// <param name="DirectoryPath">File pah</param>
        /// <param name="IsSend">is send</param>
        /// <returns></returns>
        public string GenerateReverseRequest_41(long RxId, ref string FilePrefix, string DirectoryPath, bool IsSend)
        {
            try
            {
                // A new transaction control number is made on every call; it goes into the header
                // here and is copied into the trailer at the end so both carry the same value.
                TCNum = gen.GenerateUniqueStringId();
                // The timestamp is the database server's getdate() result, not the local clock.
                // That one value feeds FDate, TDate, the header creation date and time and, when
                // no row is found, the fill date.
                DateTime _date = Convert.ToDateTime(gen.ReturnDataTable(@"Select getdate()").Rows[0][0]);
                FDate = _date;
                TDate = _date;
                // Only a row whose RecordId equals RxId and whose RxControlClass is one of 2
                // through 7 is returned, so an RxId in any other class yields zero rows and the
                // Zero Report branch. Recordid is also selected as RxID, which the loop reads back
                // into _RXID.
                DtRx = gen.ReturnDataTable(@"Select Recordid as 'RxID', * from RXV_RxProcessing" +
                    " Where RxControlClass in('2','3','4','5','6','7')" +
                    "  and  RecordId=" + RxId);
                // The whole RX_Master table is loaded once and used as an in-memory lookup, by
                // RecordID, for state transmit codes and gender codes.
                DtMaster = gen.ReturnDataTable(@"Select * from RX_Master");
                // Only the first pharmacy row is read, and every pharmacy field below uses row 0
                // of it.
                Dtpharmacy = gen.ReturnDataTable(@"Select top 1 * from Rx_Pharmacy");

                // Both branches fill the same shared objects and end in the same GenerateRequest
                // call; they differ in where the field values come from and in how many segments
                // they count.
                if (DtRx.Rows.Count > 0)
                {
                    // The version written into the header agrees with the "4.1" passed to
                    // GenerateRequest at the end of this branch.
                    TransactionHeader.VersionNo = "4.1";
                    TransactionHeader.TransControlNo = TCNum;
                    TransactionHeader.TransType = _General.AddStringToLeft((1).ToString(), 2, "0");
                    TransactionHeader.ResponseID = "";
                    TransactionHeader.CreationDate = _date.ToString("yyyyMMdd");
                    TransactionHeader.CreationTime = _date.ToString("HHmm");
                    // FileType comes from the "Environment" setting read by ReadConfig, so the
                    // same code writes a different file type under a different configuration.
                    TransactionHeader.FileType = _General.ReadConfig("Environment");
                    TransactionHeader.RoutingNo = "";
                    // The header's SegmentTerminator receives the literal text "#_seg_term_#".
                    TransactionHeader.SegmentTerminator = "#_seg_term_#";

                    //Information Source
                    InformationSource.UniqueID = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", ""); ;
                    // The information source is identified by the pharmacy's phone number with
                    // dashes removed, assigned just above, and is named after the pharmacy.
                    InformationSource.SourceName = _General.GetDataField(Dtpharmacy, "Name", 0);
                    InformationSource.Message = "";

                    //Pharmacy Information
                    PharmacyHeader.NPI = _General.GetDataField(Dtpharmacy, "NPI", 0);
                    PharmacyHeader.NCPDPProviderID = _General.GetDataField(Dtpharmacy, "NCPDP", 0);
                    PharmacyHeader.DEA = _General.GetDataField(Dtpharmacy, "DEA", 0);
                    // FilePrefix is a ref parameter, so prepending the trimmed DEA changes the
                    // caller's variable too: a DEA of "X1 " and a prefix of "_R" give "X1_R". Only
                    // this branch adds the DEA.
                    FilePrefix = PharmacyHeader.DEA.Trim() + FilePrefix;
                    PharmacyHeader.Pharmacy = _General.GetDataField(Dtpharmacy, "Name", 0);
                    PharmacyHeader.Address1 = _General.GetDataField(Dtpharmacy, "Address", 0);
                    PharmacyHeader.Address2 = "";
                    PharmacyHeader.City = _General.GetDataField(Dtpharmacy, "City", 0);
                    // The pharmacy's State column holds an RX_Master RecordID; SearchDataField
                    // finds that row in DtMaster and takes its TransmitCode column. The patient's
                    // state uses the same lookup.
                    PharmacyHeader.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(Dtpharmacy, "State", 0), "TransmitCode", "");
                    // Dashes are stripped from ZIP and phone, so "12345-6789" becomes "123456789".
                    PharmacyHeader.ZIP = _General.GetDataField(Dtpharmacy, "Zip", 0).Replace("-", "");
                    PharmacyHeader.Phone = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    PharmacyHeader.ContactName = _General.GetDataField(Dtpharmacy, "ContactName", 0);
                    PharmacyHeader.ChainSiteID = "";

                    //Patient Details
                    PatientDetail = new PatientDetails[DtRx.Rows.Count];
                    // PatientDetail, sized just above to one slot per Rx row, is filled in loop
                    // order. sVal is a scratch string reused for each code mapping in the loop.
                    string sVal = "";
                    DataTable dProfile = null;
                    DateTime dt;
                    // One patient, dispensing, optional ingredient and prescriber group is built
                    // for each row the query returned, whatever their number.
                    for (int RecordCount = 0; RecordCount < DtRx.Rows.Count; RecordCount++)
                    {
                        sVal = "";
                        // Each row gets its own PatientDetails, built with the shared field and
                        // segment separators and stored in PatientDetail at the end of the
                        // iteration.
                        PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);
                        PatDetails.Patient.PatientIdentifier = "";

                        //PatientIDQualifier
                        sVal = _General.GetDataField(DtRx, "PatientIDQaulifier", RecordCount).Trim().ToLower();
                        // The stored qualifier just read is mapped to a two-character output code.
                        // The six listed values map to fixed codes, an empty value stays empty,
                        // and any other value becomes "99". Lower-casing does not change these
                        // digit strings.
                        switch (sVal)
                        {
                            case "123":
                                sVal = "01";
                                break;
                            case "324":
                                sVal = "02";
                                break;
                            case "325":
                                sVal = "05";
                                break;
                            case "121":
                                sVal = "06";
                                break;
                            case "120":
                                sVal = "07";
                                break;
                            case "331":
                                sVal = "08";
                                break;
                            case "":
                                sVal = "";
                                break;
                            default:
                                sVal = "99";
                                break;
                        }
                        PatDetails.Patient.IDQualifier = sVal;

                        //PatientId
                        PatDetails.Patient.PatientID = _General.GetDataField(DtRx, "SocialSecurityNo", RecordCount);

                        //Second PatientId
                        PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier = "";
                        PatDetails.Patient.AdditionalPatientIDQualifier = "";
                        PatDetails.Patient.AdditionalID = "";

                        // Patient first and last names go through RemoveSpecialCharac before
                        // output; middle name, prefix and suffix are always empty.
                        PatDetails.Patient.LastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "LName", RecordCount));
                        PatDetails.Patient.FirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "FName", RecordCount));
                        PatDetails.Patient.MiddleName = "";
                        PatDetails.Patient.NamePrefix = "";
                        PatDetails.Patient.NameSuffix = "";
                        PatDetails.Patient.AddressInformation1 = _General.GetDataField(DtRx, "Address", RecordCount);
                        PatDetails.Patient.AddressInformation2 = "";
                        PatDetails.Patient.City = _General.GetDataField(DtRx, "CITY", RecordCount);
                        PatDetails.Patient.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "State", RecordCount), "TransmitCode", "");
                        PatDetails.Patient.ZIP = _General.GetDataField(DtRx, "ZIP", RecordCount);
                        PatDetails.Patient.Phone = _General.GetDataField(DtRx, "Phone", RecordCount).Replace("-", "");
                        // DOB is parsed with _General.Culture, so text in another date format
                        // makes Convert.ToDateTime throw, and a year before 1900 is rejected
                        // explicitly. Either exception ends the whole build, and the outer catch
                        // resets both counters before rethrowing.
                        PatDetails.Patient._DOB = Convert.ToDateTime(_General.GetDataField(DtRx, "DOB", RecordCount), _General.Culture);
                        if (PatDetails.Patient._DOB.Year < 1900)
                            throw new Exception("Invalid Date of Birth..!!");
                        // Dates are written as yyyyMMdd; 5 March 1980 becomes "19800305".
                        PatDetails.Patient.DATEOFBIRTH = PatDetails.Patient._DOB.ToString("yyyyMMdd");
                        //Gender
                        if (_General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "Gender", RecordCount), "Code", "").ToUpper() == "MALE")
                        {
                            PatDetails.Patient.GenderCode = "M";
                        }
                        else if (_General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "Gender", RecordCount), "Code", "").ToUpper() == "FEMALE")
                        {
                            PatDetails.Patient.GenderCode = "F";
                        }
                        else
                        {
                            // The Gender column holds an RX_Master RecordID whose Code is
                            // upper-cased before comparison. "Male" or "MALE" gives M, "Female"
                            // gives F, and a missing row or any other code gives U.
                            PatDetails.Patient.GenderCode = "U";
                        }
                        //Species
                        PatDetails.Patient.SpeciesCode = "01";
                        //Location Code
                        sVal = _General.GetDataField(DtRx, "LocationCode", RecordCount).Trim();
                        // Location values 73 to 78 map in order to 01 to 06; an empty value stays
                        // empty, and anything else becomes "99".
                        switch (sVal)
                        {
                            case "73":
                                sVal = "01";
                                break;
                            case "74":
                                sVal = "02";
                                break;
                            case "75":
                                sVal = "03";
                                break;
                            case "76":
                                sVal = "04";
                                break;
                            case "77":
                                sVal = "05";
                                break;
                            case "78":
                                sVal = "06";
                                break;
                            case "":
                                sVal = "";
                                break;
                            default:
                                sVal = "99";
                                break;
                        }
                        PatDetails.Patient.PatientLocationCode = sVal;
                        PatDetails.Patient.Country = "";
                        PatDetails.Patient.NameofAnimal = "";

                        // TPSegmentCount feeds the pharmacy trailer's detail count and
                        // TTSegmentCount the transaction trailer's count. Every segment built adds
                        // one to both, here for the patient segment.
                        TPSegmentCount++; TTSegmentCount++;

                        //Dispensing records

                        PatDetails.DispensingRecord.ReportingStatus = _General.AddStringToLeft(((int)ReportingStatus.Revise).ToString(), 2, "0");
                        // The reporting status set just above is the integer value of
                        // ReportingStatus.Revise, left-filled through AddStringToLeft to width 2
                        // with "0".
                        PatDetails.DispensingRecord.PrescriptionNumber = _General.GetDataField(DtRx, "RxPrintID", RecordCount).Trim();
                        // _RXID reads the RxID alias that the main query added for Recordid.
                        PatDetails.DispensingRecord._RXID = _General.GetDataField(DtRx, "RxId", RecordCount).Trim();
                        // Written and fill dates get the same culture-based parse, pre-1900
                        // rejection and yyyyMMdd formatting as the date of birth.
                        dt = Convert.ToDateTime(_General.GetDataField(DtRx, "Written_Date", RecordCount), _General.Culture);
                        if (dt.Year < 1900)
                            throw new Exception("Invalid Rx WrittenDate..!!");
                        PatDetails.DispensingRecord.DateWritten = dt.ToString("yyyyMMdd");
                        dt = Convert.ToDateTime(_General.GetDataField(DtRx, "Fill_Date", RecordCount), _General.Culture);
                        if (dt.Year < 1900)
                            throw new Exception("Invalid Rx FillDate..!!");
                        PatDetails.DispensingRecord.DateFilled = dt.ToString("yyyyMMdd");
                        // RefillsAuthorized is the sum of RxRefillID and Refills, formatted with
                        // no decimals: RxRefillID 1 and Refills 3 give "4". Text that is not a
                        // number makes Convert.ToDecimal throw and ends the build.
                        PatDetails.DispensingRecord.RefillsAuthorized = string.Format("{0:0}", Convert.ToDecimal(_General.GetDataField(DtRx, "RxRefillID", RecordCount).Trim()) + Convert.ToDecimal(_General.GetDataField(DtRx, "Refills", RecordCount).Trim()));
                        // RefillNumber is RxRefillID parsed as Int32, so the text must be a whole
                        // number such as "2"; text like "2.0" makes Convert.ToInt32 throw a
                        // FormatException.
                        PatDetails.DispensingRecord.RefillNumber = Convert.ToInt32(_General.GetDataField(DtRx, "RxRefillID", RecordCount).Trim()).ToString();
                        PatDetails.DispensingRecord.ProductIDQualifier = "01";
                        // The product ID qualifier is fixed at "01", and the product ID is
                        // NDC_ProductID with dashes removed.
                        PatDetails.DispensingRecord.ProductID = _General.GetDataField(DtRx, "NDC_ProductID", RecordCount).Replace("-", "");
                        PatDetails.DispensingRecord.QuantityDispensed = _General.GetDataField(DtRx, "QtyFilled", RecordCount);
                        PatDetails.DispensingRecord.DaysSupply = _General.GetDataField(DtRx, "Days", RecordCount).Trim();
                        // Units 124, 126 and 125 map to 01, 02 and 03. An unmatched or empty unit
                        // gives an empty code, not "99" as in the other mappings.
                        sVal = _General.GetDataField(DtRx, "Unit_Of_Measure", RecordCount).Trim();
                        switch (sVal)
                        {
                            case "124":
                                sVal = "01";
                                break;
                            case "126":
                                sVal = "02";
                                break;
                            case "125":
                                sVal = "03";
                                break;
                            default:
                                sVal = "";
                                break;
                        }
                        PatDetails.DispensingRecord.DrugDosageUnitsCode = sVal;
                        sVal = _General.GetDataField(DtRx, "Rx_Origin", RecordCount).Trim();
                        // Rx_Origin values 177, 178, 180 and 179 map to 01, 02, 04 and 05; any
                        // other value, empty included, becomes "99".
                        switch (sVal)
                        {
                            case "179":
                                sVal = "05";
                                break;
                            case "180":
                                sVal = "04";
                                break;
                            case "178":
                                sVal = "02";
                                break;
                            case "177":
                                sVal = "01";
                                break;
                            default:
                                sVal = "99";
                                break;
                        }
                        PatDetails.DispensingRecord.TransmissionFormofRxOriginCode = sVal;
                        // A PendingStatus of "2" sets "01" without a database query. Otherwise
                        // Rx_PartialFillHistory is queried for completed partial fills of this
                        // record, giving "02" when any row exists and "00" when none does.
                        if (_General.GetDataField(DtRx, "PendingStatus", RecordCount) == "2")
                        {
                            PatDetails.DispensingRecord.PartialFillIndicator = "01";
                        }
                        else //Check for the tuple in the Partial fill table
                        {
                            DataTable DtPartial = gen.ReturnDataTable(@"Select * from Rx_PartialFillHistory where ispartialcompleted=1 and RxID = " + _General.GetDataField(DtRx, "RecordID", RecordCount));
                            if (DtPartial.Rows.Count > 0)
                            {
                                PatDetails.DispensingRecord.PartialFillIndicator = "02";
                            }
                            else
                            {
                                PatDetails.DispensingRecord.PartialFillIndicator = "00";
                            }
                        }
                        // The pharmacist's state license is found through the rx_user who created
                        // the rx_process row with this record id; only the first returned row is
                        // read.
                        dProfile = gen.ReturnDataTable(@"Select  state_license from rx_user where recordid in (select createdby from rx_process where recordid in (" + _General.GetDataField(DtRx, "recordid", RecordCount).Trim() + "))");
                        PatDetails.DispensingRecord.PharmacistStateLicenseNumber =
                            _General.GetDataField(dProfile, "state_license", 0);
                        PatDetails.DispensingRecord.PharmacistNPI = "";
                        string sDup = "0";
                        try
                        {
                            sDup = _General.GetDataField(DtRx, "AutoGenerateClaimResponse", RecordCount).Trim();
                        }
                        catch { }
                        // Plan_ID "0" or empty gives payment type "01". Otherwise the plan name
                        // decides: "Medicaid" in any case gives "02", "Medicare" gives "03", then
                        // IsWorkmen "1" gives "06", and every other plan "04". The plan name is
                        // checked first, so a Medicaid plan flagged IsWorkmen still yields "02".
                        sVal = _General.GetDataField(DtRx, "Plan_ID", RecordCount).Trim();
                        if (sVal == "0" || sVal == "")
                        {
                            PatDetails.DispensingRecord.PaymentType = "01";
                        }
                        else
                        {
                            sVal = _General.GetDataField(DtRx, "Plan", RecordCount).Trim();
                            if (sVal.ToLower().Trim() == "medicaid")
                            {
                                PatDetails.DispensingRecord.PaymentType = "02";
                            }
                            else if (sVal.ToLower().Trim() == "medicare")
                            {
                                PatDetails.DispensingRecord.PaymentType = "03";
                            }
                            else if (_General.GetDataField(DtRx, "IsWorkmen", RecordCount) == "1")
                            {
                                PatDetails.DispensingRecord.PaymentType = "06";
                            }
                            else
                            {
                                PatDetails.DispensingRecord.PaymentType = "04";
                            }
                        }
                        // The sold date always equals the fill date, while the RxNorm and
                        // electronic prescription fields are left empty.
                        PatDetails.DispensingRecord.DateSold = PatDetails.DispensingRecord.DateFilled;
                        PatDetails.DispensingRecord.RxNormProductQualifier = "";
                        PatDetails.DispensingRecord.RxNormCode = "";
                        PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = "";
                        PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = "";
                        // The dispensing segment adds one to both counters.
                        TPSegmentCount++; TTSegmentCount++;

                        //Compund Segment
                        if (_General.GetDataField(DtRx, "Compound_Drug", RecordCount) == "1")
                        {
                            // Ingredients are loaded only when Compound_Drug is "1", and they are
                            // keyed by this row's DrugId.
                            DtDrugCmpd = gen.ReturnDataTable(@"Select * from Rx_Drugcmddtl where RefRecordID = " + _General.GetDataField(DtRx, "DrugId", RecordCount).Trim());
                            // Ingredient rows are limited to drugs in control classes 2 through 6
                            // and sorted by quantity, largest first, with a null quantity counted
                            // as 0. Quantities 10, null and 2.5 are therefore ordered 10, 2.5,
                            // null.
                            DtDrugCmpdCost = gen.ReturnDataTable(@"Select d.control_class,d.Unit_Of_Measure,* from Rx_DrugCmdDtlCost c " +
                                           "left outer join rx_drug d on d.recordid=c.DrugId where d.Control_Class in (2,3,4,5,6) " +
                                            "and c.RefRecordID = " + _General.GetDataField(DtRx, "DrugId", RecordCount).Trim() + " order by convert(float, isnull(c.Quantity,0)) desc ");
                            // The array gets one slot per ingredient row, so a compound with no
                            // qualifying ingredient ends with an empty array rather than null.
                            PatDetails.ArrCDIDetails = new CDIDetails[DtDrugCmpdCost.Rows.Count];
                            for (int CCount = 0; CCount < DtDrugCmpdCost.Rows.Count; CCount++)
                            {
                                // CDIDetails is reassigned for each ingredient and then stored in
                                // ArrCDIDetails, so after the loop it refers to the last
                                // ingredient.
                                PatDetails.CDIDetails = new CDIDetails(FieldSeperator, SegmentSeperator);
                                // Sequence numbers are 1-based and follow the quantity order of
                                // the query, so the largest ingredient is "1".
                                PatDetails.CDIDetails.CompoundDrugIngredientSequenceNo = (CCount + 1).ToString();
                                PatDetails.CDIDetails.ProductIDQualifier = "01";
                                PatDetails.CDIDetails.ProductID = DtDrugCmpdCost.Rows[CCount]["NDC_productID"].ToString().Trim();
                                PatDetails.CDIDetails.ComponentIngredientQuantity = DtDrugCmpdCost.Rows[CCount]["Quantity"].ToString().Trim();
                                sVal = DtDrugCmpdCost.Rows[CCount]["Unit_Of_Measure"].ToString().Trim();
                                // The ingredient unit uses the same mapping as the dispensing
                                // unit, with an empty code for anything unmatched.
                                switch (sVal)
                                {
                                    case "124":
                                        sVal = "01";
                                        break;
                                    case "126":
                                        sVal = "02";
                                        break;
                                    case "125":
                                        sVal = "03";
                                        break;
                                    default:
                                        sVal = "";
                                        break;
                                }
                                PatDetails.CDIDetails.CompoundDrugDosageUnitsCode = sVal;
                                PatDetails.ArrCDIDetails[CCount] = PatDetails.CDIDetails;
                                // Each ingredient adds one segment to both counters, so a
                                // two-ingredient compound adds 2.
                                TPSegmentCount++; TTSegmentCount++;
                            }
                        }
                        else
                        {
                            // A non-compound prescription leaves the ingredient array null.
                            PatDetails.ArrCDIDetails = null;
                        }

                        //Additional Information Record
                        PatDetails.AIR.StateIssuingRxSerialNo = "";
                        // Every additional-information field is written empty, including the
                        // drop-off person and pharmacist name fields.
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

                        //Prescriber Details
                        PatDetails.Prescriber.NPI = _General.GetDataField(DtRx, "NPI", RecordCount);
                        // The prescriber's NPI, DEA, license and names come from columns of the
                        // same prescription row.
                        PatDetails.Prescriber.DEANumber = _General.GetDataField(DtRx, "DEA_Number", RecordCount);
                        PatDetails.Prescriber.DEANumberSuffix = "";
                        PatDetails.Prescriber.PrescriberStateLicenseNo = _General.GetDataField(DtRx, "State_License", RecordCount);
                        PatDetails.Prescriber.LastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrLName", RecordCount));
                        PatDetails.Prescriber.FirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrFName", RecordCount));
                        PatDetails.Prescriber.MiddleName = "";
                        // Dashes are removed from the prescriber's office phone, as for the other
                        // phone numbers.
                        PatDetails.Prescriber.Phone = _General.GetDataField(DtRx, "Office_Phone", RecordCount).Replace("-", "");
                        // The prescriber segment adds one to both counters. Starting from 2 and 5,
                        // a non-compound Rx adds three segments and leaves 5 and 8, while a
                        // compound with two ingredients leaves 7 and 10.
                        TPSegmentCount++; TTSegmentCount++;

                        PatientDetail[RecordCount] = PatDetails;
                    }

                    // The trailer count is taken after every row is built, and TPSegmentCount is
                    // then reset to 2, the base the next build starts from.
                    PharmacyTrailer.DetailSegmentCount = TPSegmentCount.ToString();
                    TPSegmentCount = 2;

                    // The trailer repeats the header's control number so both ends of the
                    // transaction carry the same TCNum.
                    TransactionTrailer.TransactionControlNo = TransactionHeader.TransControlNo;
                    TransactionTrailer.SegmentCount = TTSegmentCount.ToString();
                    // TTSegmentCount is reset to 5 for the next build, in the same way as
                    // TPSegmentCount above.
                    TTSegmentCount = 5;

                    // GenerateRequest receives the version, the directory, the DEA-prefixed
                    // FilePrefix and IsSend, and its result becomes this method's return value.
                    return GenerateRequest("4.1", DirectoryPath, ref FilePrefix, IsSend);
                }
                else
                {
                    //Header Section
                    TransactionHeader.VersionNo = "4.1";
                    // With no qualifying Rx row, the header and pharmacy data are filled as in the
                    // other branch, but FilePrefix reaches GenerateRequest without the DEA prefix.
                    TransactionHeader.TransControlNo = TCNum;
                    TransactionHeader.TransType = _General.AddStringToLeft((1).ToString(), 2, "0");
                    TransactionHeader.ResponseID = "";
                    TransactionHeader.CreationDate = _date.ToString("yyyyMMdd");
                    TransactionHeader.CreationTime = _date.ToString("HHmm");
                    TransactionHeader.FileType = _General.ReadConfig("Environment");
                    TransactionHeader.RoutingNo = "";

                    //Information Source
                    InformationSource.UniqueID = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", ""); ;
                    InformationSource.SourceName = _General.GetDataField(Dtpharmacy, "Name", 0);
                    InformationSource.Message = "";

                    //Pharmacy Information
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

                    //Patient Details
                    PatientDetail = new PatientDetails[1];
                    // A single record stands in for the missing prescriptions: the patient is
                    // named Zero Report and every identifying field is empty.
                    PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);
                    PatDetails.Patient.PatientIdentifier = "";

                    //PatientIDQualifier
                    PatDetails.Patient.IDQualifier = "";

                    //PatientId
                    PatDetails.Patient.PatientID = "";

                    //Second PatientId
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

                    //Gender
                    PatDetails.Patient.GenderCode = "";
                    //Species
                    PatDetails.Patient.SpeciesCode = "";
                    //Location Code
                    PatDetails.Patient.PatientLocationCode = "";
                    PatDetails.Patient.Country = "";
                    PatDetails.Patient.NameofAnimal = "";

                    // The Zero Report patient segment adds one to both counters.
                    TPSegmentCount++; TTSegmentCount++;

                    //Dispensing records

                    PatDetails.DispensingRecord.ReportingStatus = "";
                    PatDetails.DispensingRecord.PrescriptionNumber = "";
                    PatDetails.DispensingRecord._RXID = "";
                    PatDetails.DispensingRecord.DateWritten = "";
                    // Only the fill date carries a value, the server date read at the start of the
                    // method, and DateSold below copies it.
                    PatDetails.DispensingRecord.DateFilled = _date.ToString("yyyyMMdd");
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
                    // The dispensing segment is counted, and no ingredient or prescriber segment
                    // is counted in this branch, so counters starting at 2 and 5 end at 4 and 7.
                    TPSegmentCount++; TTSegmentCount++;

                    //Compund Segment
                    PatDetails.ArrCDIDetails = new CDIDetails[0];
                    PatDetails.CDIDetails = new CDIDetails(FieldSeperator, SegmentSeperator);
                    // After this line ArrCDIDetails is null, the same as for a non-compound
                    // prescription in the other branch.
                    PatDetails.ArrCDIDetails = null;

                    //Additional Information Record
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

                    //Prescriber Details
                    PatDetails.Prescriber.NPI = "";
                    // All prescriber fields are empty in the Zero Report record.
                    PatDetails.Prescriber.DEANumber = "";
                    PatDetails.Prescriber.DEANumberSuffix = "";
                    PatDetails.Prescriber.PrescriberStateLicenseNo = "";
                    PatDetails.Prescriber.LastName = "";
                    PatDetails.Prescriber.FirstName = "";
                    PatDetails.Prescriber.MiddleName = "";
                    PatDetails.Prescriber.Phone = "";

                    PatientDetail[0] = PatDetails;

                    // The trailers take the counts in the same way as the other branch, and the
                    // counters are reset to 2 and 5 afterwards.
                    PharmacyTrailer.DetailSegmentCount = TPSegmentCount.ToString();
                    TPSegmentCount = 2;

                    TransactionTrailer.TransactionControlNo = TransactionHeader.TransControlNo;
                    TransactionTrailer.SegmentCount = TTSegmentCount.ToString();
                    TTSegmentCount = 5;

                    // This call matches the other branch, except that FilePrefix still holds the
                    // caller's original text.
                    return GenerateRequest("4.1", DirectoryPath, ref FilePrefix, IsSend);
                }
            }
            catch (Exception ex) { TPSegmentCount = 2; TTSegmentCount = 5; throw ex; }
            finally
            {

            }
        }

    }
}
