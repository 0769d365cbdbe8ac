/*
 * Builds a version 4.2B report request for one prescription record, marked with the Revise
 * reporting status, and returns the result of GenerateRequest. GenerateReverseRequest_42B reads
 * the record, the master code table and the first pharmacy row from the database. It fills the
 * shared TransactionHeader, InformationSource and PharmacyHeader objects, then builds one
 * PatientDetails per matching row, holding patient, dispensing, compound ingredient, authorized
 * individual and prescriber data. TPSegmentCount and TTSegmentCount grow by one for each counted
 * segment and are copied into the pharmacy and transaction trailers just before GenerateRequest.
 * When no qualifying row is found, a single placeholder record named Report Zero is sent instead,
 * and on every return or exception path the two counters are set back to 2 and 5.
 */
namespace GARLADOR.PMP
{
    using System;
    using System.Data;
    using System.Linq;

    public partial class PMBProcess
    {
        /// <summary>
        /// RxId selects the prescription; FilePrefix, DirectoryPath and IsSend go unchanged to
        /// GenerateRequest, and because FilePrefix is passed by ref, whatever GenerateRequest
        /// writes to it reaches the caller. All output is staged in instance fields (headers,
        /// PatDetails, PatientDetail and both segment counters), so two overlapping calls on one
        /// instance would mix their records.
        /// </summary>
        public string GenerateReverseRequest_42B(long RxId, ref string FilePrefix, string DirectoryPath, bool IsSend)
        {
            try
            {
                // A fresh control number for each call; the header gets it and the transaction
                // trailer later copies it from the header, so both carry the same value.
                TCNum = this.gen.GenerateUniqueStringId();

                // The timestamp comes from the database server's clock, not the local machine, so
                // the date range and the header's creation date and time all agree with the
                // server.
                DateTime dt = Convert.ToDateTime(this.gen.ReturnDataTable("Select getdate()").Rows[0][0]);

                // The from and to dates both become this single moment, so the request covers one
                // instant rather than a range.
                this.FDate = dt;

                this.TDate = dt;

                // Only rows whose RxControlClass is 2 through 7 and whose RecordId equals RxId are
                // returned; any other class yields an empty table and sends the method into the
                // zero-report branch. The Recordid column is also exposed as RxID so later lookups
                // can read it under that name.
                this.DtRx = this.gen.ReturnDataTable("Select Recordid as 'RxID', * from RXV_RxProcessing Where RxControlClass in('2','3','4','5','6','7')  and  RecordId=" + RxId);

                // The whole master table is loaded once and reused as a lookup for state transmit
                // codes and gender codes for the pharmacy and every row.
                this.DtMaster = this.gen.ReturnDataTable("Select * from RX_Master");

                // Only the first pharmacy row is read, and every pharmacy field below takes row 0
                // of this table.
                this.Dtpharmacy = this.gen.ReturnDataTable("Select top 1 * from Rx_Pharmacy");

                // A non-empty result builds real records; an empty one falls through to the
                // placeholder branch, which still produces a complete request.
                if (DtRx.Rows.Count > 0)
                {
                    // Header
                    this.TransactionHeader.VersionNo = "4.2B";
                    this.TransactionHeader.TransControlNo = TCNum;
                    // The transaction type is built by AddStringToLeft from the value 1 with a
                    // width of 2 and a fill of "0".
                    this.TransactionHeader.TransType = this._General.AddStringToLeft(1.ToString(), 2, "0");
                    this.TransactionHeader.ResponseID = "";
                    // Date and time use fixed numeric formats, for example 20240105 and 0930 for
                    // 9:30 in the morning, with the hour on a 24-hour clock.
                    this.TransactionHeader.CreationDate = dt.ToString("yyyyMMdd");
                    this.TransactionHeader.CreationTime = dt.ToString("HHmm");
                    // The file type is taken from the Environment configuration setting, so the
                    // same code produces differently flagged files in different deployments.
                    this.TransactionHeader.FileType = this._General.ReadConfig("Environment");
                    this.TransactionHeader.RoutingNo = "";
                    this.TransactionHeader.SegmentTerminator = "#_seg_term_#";

                    // The pharmacy phone number with every dash removed serves as the source
                    // identifier; PharmacyHeader.Phone below is built the same way.
                    this.InformationSource.UniqueID = this._General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    this.InformationSource.SourceName = _General.GetDataField(Dtpharmacy, "Name", 0);
                    this.InformationSource.Message = "";

                    this.PharmacyHeader.NPI = _General.GetDataField(Dtpharmacy, "NPI", 0);
                    this.PharmacyHeader.NCPDPProviderID = _General.GetDataField(Dtpharmacy, "NCPDP", 0);
                    this.PharmacyHeader.DEA = _General.GetDataField(Dtpharmacy, "DEA", 0);
                    this.PharmacyHeader.Pharmacy = _General.GetDataField(Dtpharmacy, "Name", 0);
                    this.PharmacyHeader.Address1 = _General.GetDataField(Dtpharmacy, "Address", 0);
                    this.PharmacyHeader.Address2 = "";
                    this.PharmacyHeader.City = _General.GetDataField(Dtpharmacy, "City", 0);
                    // The pharmacy State column is matched against RecordID in the master table
                    // and that row's TransmitCode is sent, with an empty string as the fallback.
                    this.PharmacyHeader.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(Dtpharmacy, "State", 0), "TransmitCode", "");
                    this.PharmacyHeader.ZIP = _General.GetDataField(Dtpharmacy, "Zip", 0).Replace("-", "");
                    this.PharmacyHeader.Phone = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    this.PharmacyHeader.ContactName = _General.GetDataField(Dtpharmacy, "ContactName", 0);
                    this.PharmacyHeader.ChainSiteID = "";
                    this.PharmacyHeader.LicenseNumber = _General.GetDataField(Dtpharmacy, "State_License_DPS", 0);

                    // Additional Rx data
                    this.PatientDetail = new PatientDetails[DtRx.Rows.Count];

                    // Scratch variable reused for every code translation in the loop; each switch
                    // below overwrites it with the outgoing code before it is stored.
                    string pIdqual = "";

                    DataTable Dtrxuser;

                    // Holds each parsed date in turn (written, filled, pickup) so its year can be
                    // checked before formatting.
                    DateTime dtTemp;

                    // One PatientDetails is built per returned row and stored at the same index in
                    // PatientDetail, which was sized to the row count.
                    for (int i = 0; i < DtRx.Rows.Count; i++)
                    {
                        // Reset so no code from the previous row carries over.
                        pIdqual = "";

                        // Record Info
                        this.PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);

                        #region Patient
                        // A new PatientDetails is created for every row, so each slot in
                        // PatientDetail refers to its own object even though the PatDetails field
                        // is reused.
                        this.PatDetails.Patient.PatientIdentifier = "";

                        // The qualifier is trimmed and lower-cased before matching; since the
                        // cases are all digits, lower-casing changes nothing for them.
                        pIdqual = this._General.GetDataField(DtRx, "PatientIDQaulifier", i).Trim().ToLower();

                        // Known values are mapped to two-digit codes (for example 324 becomes 02
                        // and 331 becomes 08), an empty value stays empty, and anything else
                        // becomes 99.
                        switch (pIdqual)
                        {
                            case "123":
                                pIdqual = "01";
                                break;
                            case "324":
                                pIdqual = "02";
                                break;
                            case "325":
                                pIdqual = "05";
                                break;
                            case "121":
                                pIdqual = "06";
                                break;
                            case "120":
                                pIdqual = "07";
                                break;
                            case "331":
                                pIdqual = "08";
                                break;
                            case "":
                                pIdqual = "";
                                break;
                            default:
                                pIdqual = "99";
                                break;
                        }

                        this.PatDetails.Patient.IDQualifier = pIdqual;
                        // The patient ID is read from the SocialSecurityNo column, paired with the
                        // qualifier translated above.
                        this.PatDetails.Patient.PatientID = this._General.GetDataField(DtRx, "SocialSecurityNo", i);
                        this.PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier = "";
                        this.PatDetails.Patient.AdditionalPatientIDQualifier = "";
                        this.PatDetails.Patient.AdditionalID = "";
                        // Names are passed through RemoveSpecialCharac before use; the prescriber
                        // names below get the same treatment, but address and city do not.
                        this.PatDetails.Patient.LastName = _General.RemoveSpecialCharac(this._General.GetDataField(DtRx, "LName", i));
                        this.PatDetails.Patient.FirstName = _General.RemoveSpecialCharac(this._General.GetDataField(DtRx, "FName", i));
                        this.PatDetails.Patient.MiddleName = "";
                        this.PatDetails.Patient.NamePrefix = "";
                        this.PatDetails.Patient.NameSuffix = "";
                        this.PatDetails.Patient.AddressInformation1 = this._General.GetDataField(DtRx, "Address", i);
                        this.PatDetails.Patient.AddressInformation2 = "";
                        this.PatDetails.Patient.City = this._General.GetDataField(DtRx, "CITY", i);
                        // Same master-table lookup as the pharmacy state: the row's State value is
                        // matched on RecordID and its TransmitCode is sent.
                        this.PatDetails.Patient.State = this._General.SearchDataField(DtMaster, "RecordID", this._General.GetDataField(DtRx, "State", i), "TransmitCode", "");
                        this.PatDetails.Patient.ZIP = this._General.GetDataField(DtRx, "ZIP", i);
                        this.PatDetails.Patient.Phone = this._General.GetDataField(DtRx, "Phone", i).Replace("-", "");
                        // Parsed with the shared culture so day and month order follow that
                        // setting; an unparseable value makes Convert throw and the whole request
                        // fails.
                        PatDetails.Patient._DOB = Convert.ToDateTime(this._General.GetDataField(DtRx, "DOB", i), this._General.Culture);
                        // A parsed year before 1900, such as the minimum DateTime, aborts the
                        // request; the written and fill dates below follow the same rule.
                        if (PatDetails.Patient._DOB.Year < 1900) throw new Exception ("Invalid Date of Birth..!!");
                        this.PatDetails.Patient.DATEOFBIRTH = PatDetails.Patient._DOB.ToString("yyyyMMdd");

                        // The Gender value is looked up in the master table and its Code compared
                        // case-insensitively: MALE gives M, FEMALE gives F, and anything else,
                        // including a failed lookup, gives U. The lookup runs a second time for
                        // the female test.
                        if (this._General.SearchDataField(DtMaster, "RecordID", this._General.GetDataField(DtRx, "Gender", i), "Code", "").ToUpper() == "MALE")
                        {
                            this.PatDetails.Patient.GenderCode = "M";
                        }
                        else if (this._General.SearchDataField(DtMaster, "RecordID", this._General.GetDataField(DtRx, "Gender", i), "Code", "").ToUpper() == "FEMALE")
                        {
                            this.PatDetails.Patient.GenderCode = "F";
                        }
                        else
                        {
                            this.PatDetails.Patient.GenderCode = "U";
                        }

                        // The species code is always 01 for real records; the animal name stays
                        // empty.
                        this.PatDetails.Patient.SpeciesCode = "01";

                        // The location value is trimmed but not lower-cased, since every case is
                        // numeric.
                        pIdqual = this._General.GetDataField(DtRx, "LocationCode", i).Trim();

                        // 73 through 78 map in order to 01 through 06, for example 75 becomes 03;
                        // empty stays empty and any other value becomes 99.
                        switch (pIdqual)
                        {
                            case "73":
                                pIdqual = "01";
                                break;
                            case "74":
                                pIdqual = "02";
                                break;
                            case "75":
                                pIdqual = "03";
                                break;
                            case "76":
                                pIdqual = "04";
                                break;
                            case "77":
                                pIdqual = "05";
                                break;
                            case "78":
                                pIdqual = "06";
                                break;
                            case "":
                                pIdqual = "";
                                break;
                            default:
                                pIdqual = "99";
                                break;
                        }
                        this.PatDetails.Patient.PatientLocationCode = pIdqual;
                        this.PatDetails.Patient.Country = "";
                        this.PatDetails.Patient.NameofAnimal = "";

                        // One patient segment is counted toward both the pharmacy total and the
                        // transaction total.
                        this.TPSegmentCount++;
                        this.TTSegmentCount++;
                        #endregion

                        #region DispensingRecord
                        // The Revise member of ReportingStatus is cast to its integer value and
                        // padded to two characters with "0"; this status is what marks these
                        // records as revisions.
                        this.PatDetails.DispensingRecord.ReportingStatus = this._General.AddStringToLeft(((int)ReportingStatus.Revise).ToString(), 2, "0");
                        this.PatDetails.DispensingRecord.PrescriptionNumber = this._General.GetDataField(DtRx, "RxPrintID", i).Trim();
                        // The row's RxId, the alias created in the opening query, is kept on the
                        // record; the pickup lookup below reads the same column.
                        this.PatDetails.DispensingRecord._RXID = this._General.GetDataField(DtRx, "RxId", i).Trim();
                        
                        // The written date uses the shared culture and the same 1900 year floor as
                        // the date of birth.
                        dtTemp = Convert.ToDateTime(this._General.GetDataField(DtRx, "Written_Date", i), _General.Culture);
                        if (dtTemp.Year < 1900) throw new Exception("Invalid Rx WrittenDate..!!");
                        this.PatDetails.DispensingRecord.DateWritten = dtTemp.ToString("yyyyMMdd");

                        dtTemp = Convert.ToDateTime(this._General.GetDataField(DtRx, "Fill_Date", i), _General.Culture);
                        if (dtTemp.Year < 1900) throw new Exception("Invalid Rx FillDate..!!");
                        this.PatDetails.DispensingRecord.DateFilled = dtTemp.ToString("yyyyMMdd");
                        // Authorized refills are the current refill number plus the remaining
                        // refills, formatted with no decimals; for example RxRefillID 2 and
                        // Refills 3 give 5. A blank or non-numeric value in either column throws.
                        this.PatDetails.DispensingRecord.RefillsAuthorized = string.Format("{0:0}", Convert.ToDecimal(this._General.GetDataField(DtRx, "RxRefillID", i).Trim()) + Convert.ToDecimal(this._General.GetDataField(DtRx, "Refills", i).Trim()));
                        // Convert.ToInt32 accepts only a whole-number string here, so a value such
                        // as 2.5 throws instead of being rounded as in the sum above.
                        this.PatDetails.DispensingRecord.RefillNumber = Convert.ToInt32(this._General.GetDataField(DtRx, "RxRefillID", i).Trim()).ToString();

                        this.PatDetails.DispensingRecord.ProductIDQualifier = "01";
                        // The product ID is the NDC with dashes stripped, always sent with
                        // qualifier 01.
                        this.PatDetails.DispensingRecord.ProductID = this._General.GetDataField(DtRx, "NDC_ProductID", i).Replace("-", "");

                        // Quantity is sent untrimmed, unlike DaysSupply, which is trimmed.
                        this.PatDetails.DispensingRecord.QuantityDispensed = this._General.GetDataField(DtRx, "QtyFilled", i);
                        this.PatDetails.DispensingRecord.DaysSupply = this._General.GetDataField(DtRx, "Days", i).Trim();

                        // 124, 126 and 125 map to 01, 02 and 03 respectively; any other value,
                        // including empty, leaves the units code empty.
                        pIdqual = this._General.GetDataField(DtRx, "Unit_Of_Measure", i).Trim();

                        switch (pIdqual)
                        {
                            case "124":
                                pIdqual = "01";
                                break;
                            case "126":
                                pIdqual = "02";
                                break;
                            case "125":
                                pIdqual = "03";
                                break;
                            default:
                                pIdqual = "";
                                break;
                        }

                        this.PatDetails.DispensingRecord.DrugDosageUnitsCode = pIdqual;

                        // 177, 178, 180 and 179 map to 01, 02, 04 and 05; every other value,
                        // including empty, becomes 99.
                        pIdqual = this._General.GetDataField(DtRx, "Rx_Origin", i).Trim();

                        switch (pIdqual)
                        {
                            case "179":
                                pIdqual = "05";
                                break;
                            case "180":
                                pIdqual = "04";
                                break;
                            case "178":
                                pIdqual = "02";
                                break;
                            case "177":
                                pIdqual = "01";
                                break;
                            default:
                                pIdqual = "99";
                                break;
                        }

                        this.PatDetails.DispensingRecord.TransmissionFormofRxOriginCode = pIdqual;

                        // PendingStatus 2 marks the first part of a partial fill and gives 01
                        // without consulting the history table.
                        if (this._General.GetDataField(DtRx, "PendingStatus", i) == "2") // Partial Fill First Fill
                        {
                            this.PatDetails.DispensingRecord.PartialFillIndicator = "01";
                        }
                        else
                        {
                            // Otherwise a completed entry in the partial fill history gives 02,
                            // and no entry gives 00.
                            DataTable dtPartFil = gen.ReturnDataTable("Select * from Rx_PartialFillHistory where ispartialcompleted=1 and RxID = " + this._General.GetDataField(DtRx, "RecordID", i));

                            if (dtPartFil.Rows.Count > 0)
                            {
                                this.PatDetails.DispensingRecord.PartialFillIndicator = "02";
                            }
                            else
                            {
                                this.PatDetails.DispensingRecord.PartialFillIndicator = "00";
                            }
                        }

                        // The pharmacist license comes from the user who created the processing
                        // row for this prescription, found through rx_process.createdby.
                        Dtrxuser = gen.ReturnDataTable("Select  state_license from rx_user where recordid in (select createdby from rx_process where recordid in (" + this._General.GetDataField(DtRx, "recordid",i).Trim() + "))");
                        // Row 0 of the user lookup is used, so if several processing rows exist,
                        // whichever user row comes first supplies the license.
                        this.PatDetails.DispensingRecord.PharmacistStateLicenseNumber = this._General.GetDataField(Dtrxuser, "state_license",0);

                        this.PatDetails.DispensingRecord.PharmacistNPI = "";

                        string isAtlExt = "0";
                        try
                        {
                            isAtlExt = this._General.GetDataField(DtRx, "AutoGenerateClaimResponse", i).Trim();
                        }
                        catch { }

                        // The tests run in order and the first match wins: no plan (0 or empty)
                        // gives 01, a plan named medicaid gives 02, medicare gives 03, the
                        // IsWorkmen flag 1 gives 06, and anything else 04. For example, a medicaid
                        // plan with IsWorkmen 1 still yields 02.
                        if (this._General.GetDataField(DtRx, "plan_id", i).Trim() == "0" || this._General.GetDataField(DtRx, "plan_id", i).Trim() == "")
                        {
                            this.PatDetails.DispensingRecord.PaymentType = "01";
                        }
                        else if (this._General.GetDataField(DtRx, "plan", i).Trim().ToLower().Trim() == "medicaid")
                        {
                            this.PatDetails.DispensingRecord.PaymentType = "02";
                        }
                        else if (this._General.GetDataField(DtRx, "plan", i).Trim().ToLower().Trim() == "medicare")
                        {
                            this.PatDetails.DispensingRecord.PaymentType = "03";
                        }
                        else if (this._General.GetDataField(DtRx, "IsWorkmen", i) == "1")
                        {
                            this.PatDetails.DispensingRecord.PaymentType = "06";
                        }
                        else
                        {
                            this.PatDetails.DispensingRecord.PaymentType = "04";
                        }

                        // Date sold starts as the fill date and is replaced only by a non-empty
                        // pickup date.
                        this.PatDetails.DispensingRecord.DateSold = PatDetails.DispensingRecord.DateFilled;
                        try
                        {
                            // A pickup date that fails to parse throws inside this try and is
                            // swallowed, so the date sold stays the fill date and the request
                            // continues. Unlike the other dates, no 1900 floor is applied here.
                            if (this._General.GetDataField(DtRx, "PickupDate", i) != "")
                            {
                                dtTemp = Convert.ToDateTime(this._General.GetDataField(DtRx, "PickupDate", i), _General.Culture);
                                this.PatDetails.DispensingRecord.DateSold = dtTemp.ToString("yyyyMMdd");
                            }

                            // Put back to the fill date if the sold date ever ends up empty.
                            if (this.PatDetails.DispensingRecord.DateSold == "") this.PatDetails.DispensingRecord.DateSold = PatDetails.DispensingRecord.DateFilled;
                        }
                        catch { }


                        this.PatDetails.DispensingRecord.RxNormProductQualifier = "";
                        this.PatDetails.DispensingRecord.RxNormCode = "";
                        this.PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = "";
                        this.PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = "";

                        // One dispensing segment is counted toward both totals.
                        this.TPSegmentCount++;
                        this.TTSegmentCount++;

                        #endregion

                        #region DrugDetails

                        // Only a Compound_Drug value of exactly 1 builds ingredient entries; any
                        // other value leaves ArrCDIDetails null.
                        if (this._General.GetDataField(DtRx, "Compound_Drug", i) == "1")
                        {
                            this.DtDrugCmpd = this.gen.ReturnDataTable("Select * from Rx_Drugcmddtl where RefRecordID = " + this._General.GetDataField(DtRx, "DrugId", i).Trim());

                            // Only ingredients whose drug has control class 2 through 6 are
                            // returned, sorted by quantity from largest to smallest, with a null
                            // quantity treated as 0.
                            this.DtDrugCmpdCost = this.gen.ReturnDataTable("Select d.control_class,d.Unit_Of_Measure,* from Rx_DrugCmdDtlCost c left outer join rx_drug d on d.recordid=c.DrugId where d.Control_Class in (2,3,4,5,6) and c.RefRecordID = " + this._General.GetDataField(DtRx, "DrugId", i).Trim() + " order by convert(float, isnull(c.Quantity,0)) desc ");

                            // The array is sized to the filtered ingredient rows, so a compound
                            // with no qualifying ingredient gets an empty array rather than null.
                            this.PatDetails.ArrCDIDetails = new CDIDetails[DtDrugCmpdCost.Rows.Count];

                            for (int j = 0; j < DtDrugCmpdCost.Rows.Count; j++)
                            {
                                this.PatDetails.CDIDetails = new CDIDetails(FieldSeperator, SegmentSeperator);

                                // Sequence numbers start at 1 and follow the quantity order; for
                                // quantities 10 and 5, the 10 gets sequence 1 and the 5 gets
                                // sequence 2.
                                this.PatDetails.CDIDetails.CompoundDrugIngredientSequenceNo = (j + 1).ToString();
                                this.PatDetails.CDIDetails.ProductIDQualifier = "01";
                                this.PatDetails.CDIDetails.ProductID = DtDrugCmpdCost.Rows[j]["NDC_productID"].ToString().Trim();
                                this.PatDetails.CDIDetails.ComponentIngredientQuantity = DtDrugCmpdCost.Rows[j]["Quantity"].ToString().Trim();

                                // Same unit mapping as the dispensing record: 124, 126 and 125 map
                                // to 01, 02 and 03, and anything else becomes empty.
                                pIdqual = DtDrugCmpdCost.Rows[j]["Unit_Of_Measure"].ToString().Trim();

                                switch (pIdqual)
                                {
                                    case "124":
                                        pIdqual = "01";
                                        break;
                                    case "126":
                                        pIdqual = "02";
                                        break;
                                    case "125":
                                        pIdqual = "03";
                                        break;
                                    default:
                                        pIdqual = "";
                                        break;
                                }

                                this.PatDetails.CDIDetails.CompoundDrugDosageUnitsCode = pIdqual;

                                // A new CDIDetails is created on every pass before it is stored,
                                // so each array slot is a separate object.
                                this.PatDetails.ArrCDIDetails[j] = this.PatDetails.CDIDetails;

                                // Each ingredient adds one segment to both totals.
                                this.TPSegmentCount++;
                                this.TTSegmentCount++;
                            }
                        }
                        else
                        {
                            // Explicitly null for non-compound drugs, so no ingredient array from
                            // a previous row survives on the new record.
                            this.PatDetails.ArrCDIDetails = null;
                        }

                        #endregion

                        #region AuthorizedIndividualRecord

                        // Every authorized individual field is cleared first so that only the
                        // branch chosen below supplies values.
                        this.PatDetails.AIR.StateIssuingRxSerialNo = "";
                        this.PatDetails.AIR.StateIssuedRxSerialNo = "";
                        this.PatDetails.AIR.IDIssuingJurisdiction = "";
                        this.PatDetails.AIR.IDQualifierOfPersonDroppingOff = "";
                        this.PatDetails.AIR.IDOfPersonDroppingOff = "";
                        this.PatDetails.AIR.RelationshipOfPersonDroppingOff = "";
                        this.PatDetails.AIR.LastNameOfPersonDroppingOff = "";
                        this.PatDetails.AIR.FirstNameOfPersonDroppingOff = "";
                        this.PatDetails.AIR.LastNameOfPharmacist = "";
                        this.PatDetails.AIR.FirstNameOfPharmacist = "";
                        this.PatDetails.AIR.PickingUpIdentifierQualifier = "";

                        // The first source is a point-of-sale sale of this prescription that was
                        // not returned and that recorded a non-empty pickup ID; its stored first
                        // and last names are used.
                        DataTable dtPatient = this.gen.ReturnDataTable("select Pickingup_Lname,Pickingup_Fname,Pickingup_IdQualifier,Pickingup_PatientID,Pickingup_Relationship,Pickingup_Identifier from pos_pos where isnull(pickingup_patientid,'') !='' and recordid in (select posid from pos_posdetail where RxID='" + this._General.GetDataField(DtRx, "RxId", i).Trim() + "' and ISNULL(ReturnStatus,0)!=1)");

                        if (dtPatient.Rows.Count > 0)
                        {
                            this.PatDetails.AIR.IDQualifierOfPersonDroppingOff = dtPatient.Rows[0]["Pickingup_IdQualifier"].ToString().Trim();
                            this.PatDetails.AIR.IDOfPersonDroppingOff = dtPatient.Rows[0]["Pickingup_PatientID"].ToString().Trim();
                            this.PatDetails.AIR.RelationshipOfPersonDroppingOff = dtPatient.Rows[0]["Pickingup_Relationship"].ToString().Trim();
                            this.PatDetails.AIR.LastNameOfPersonDroppingOff = dtPatient.Rows[0]["Pickingup_Lname"].ToString().Trim();
                            this.PatDetails.AIR.FirstNameOfPersonDroppingOff = dtPatient.Rows[0]["Pickingup_Fname"].ToString().Trim();
                            this.PatDetails.AIR.PickingUpIdentifierQualifier = dtPatient.Rows[0]["Pickingup_Identifier"].ToString().Trim();
                        }
                        else
                        {
                            // The second source is the pickup data saved on the patient, in which
                            // case the patient's own names are used.
                            dtPatient = this.gen.ReturnDataTable("select Pickingup_IdQualifier,Pickingup_PatientID,Pickingup_Relationship,Pickingup_Identifier from RX_Patient where isnull(Pickingup_PatientID,'') !='' and RecordID ='" + this._General.GetDataField(DtRx, "PatientID", i).Trim() + "' ");

                            if (dtPatient.Rows.Count > 0)
                            {
                                this.PatDetails.AIR.IDQualifierOfPersonDroppingOff = dtPatient.Rows[0]["Pickingup_IdQualifier"].ToString().Trim();
                                this.PatDetails.AIR.IDOfPersonDroppingOff = dtPatient.Rows[0]["Pickingup_PatientID"].ToString().Trim();
                                this.PatDetails.AIR.RelationshipOfPersonDroppingOff = dtPatient.Rows[0]["Pickingup_Relationship"].ToString().Trim();
                                this.PatDetails.AIR.LastNameOfPersonDroppingOff = this.PatDetails.Patient.LastName;
                                this.PatDetails.AIR.FirstNameOfPersonDroppingOff = this.PatDetails.Patient.FirstName;
                                this.PatDetails.AIR.PickingUpIdentifierQualifier = dtPatient.Rows[0]["Pickingup_Identifier"].ToString().Trim();
                            }
                            else
                            {
                                // With neither source, the patient is reported as the person
                                // picking up, with relationship 01, identifier qualifier 01 and
                                // the patient's ID qualifier and ID.
                                this.PatDetails.AIR.IDQualifierOfPersonDroppingOff = this.PatDetails.Patient.IDQualifier;
                                this.PatDetails.AIR.IDOfPersonDroppingOff = this.PatDetails.Patient.PatientID;
                                this.PatDetails.AIR.RelationshipOfPersonDroppingOff = "01";
                                this.PatDetails.AIR.LastNameOfPersonDroppingOff = this.PatDetails.Patient.LastName;
                                this.PatDetails.AIR.FirstNameOfPersonDroppingOff = this.PatDetails.Patient.FirstName;
                                this.PatDetails.AIR.PickingUpIdentifierQualifier = "01";
                            }
                        }

                        #endregion

                        #region Prescriber

                        // Prescriber NPI, DEA and license are sent untrimmed from the row; only
                        // the phone number is cleaned, by removing dashes.
                        this.PatDetails.Prescriber.NPI = this._General.GetDataField(DtRx, "NPI", i);
                        this.PatDetails.Prescriber.DEANumber = this._General.GetDataField(DtRx, "DEA_Number", i);
                        this.PatDetails.Prescriber.DEANumberSuffix = "";
                        this.PatDetails.Prescriber.PrescriberStateLicenseNo = this._General.GetDataField(DtRx, "State_License", i);
                        this.PatDetails.Prescriber.LastName = _General.RemoveSpecialCharac(this._General.GetDataField(DtRx, "PrLName", i));
                        this.PatDetails.Prescriber.FirstName = _General.RemoveSpecialCharac(this._General.GetDataField(DtRx, "PrFName", i));
                        this.PatDetails.Prescriber.MiddleName = "";
                        this.PatDetails.Prescriber.Phone = this._General.GetDataField(DtRx, "Office_Phone", i).Replace("-", "");
                        // One prescriber segment is counted toward both totals.
                        this.TPSegmentCount++;
                        this.TTSegmentCount++;
                        // The authorized individual segment is counted only when it renders as
                        // non-empty, so an all-empty AIR does not change the totals.
                        if (this.PatDetails.AIR.GetSegment(this.PatDetails.AIR.GetType()) != "")
                        {
                            this.TPSegmentCount++;
                            this.TTSegmentCount++;
                        }
                        #endregion

                        // The finished record is stored at the same index as its source row.
                        this.PatientDetail[i] = this.PatDetails;
                    }

                    // Trailer Count
                    this.PharmacyTrailer.DetailSegmentCount = this.TPSegmentCount.ToString();
                    // The pharmacy trailer takes the accumulated count first; for one non-compound
                    // prescription with a non-empty AIR, starting from 2, the count adds 4 and
                    // reaches 6.
                    this.TPSegmentCount = 2;

                    // The trailer repeats the header's control number so both ends of the
                    // transaction match.
                    this.TransactionTrailer.TransactionControlNo = this.TransactionHeader.TransControlNo;
                    this.TransactionTrailer.SegmentCount = this.TTSegmentCount.ToString();
                    this.TTSegmentCount = 5;
                    // The counters are already reset at this point, so GenerateRequest sees only
                    // the totals copied into the trailers.
                    return GenerateRequest("4.2B", DirectoryPath, ref FilePrefix, IsSend);
                }
                else
                {
                    // Header
                    this.TransactionHeader.VersionNo = "4.2B";
                    // The placeholder branch fills the header the same way as above, using the
                    // same control number and server timestamp.
                    this.TransactionHeader.TransControlNo = TCNum;
                    this.TransactionHeader.TransType = this._General.AddStringToLeft(1.ToString(), 2, "0");
                    this.TransactionHeader.ResponseID = "";
                    this.TransactionHeader.CreationDate = dt.ToString("yyyyMMdd");
                    this.TransactionHeader.CreationTime = dt.ToString("HHmm");
                    this.TransactionHeader.FileType = this._General.ReadConfig("Environment");
                    this.TransactionHeader.RoutingNo = "";

                    this.InformationSource.UniqueID = this._General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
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
                    this.PharmacyHeader.LicenseNumber = _General.GetDataField(Dtpharmacy, "State_License_DPS", 0);

                    // Additional Rx data
                    this.PatientDetail = new PatientDetails[1];

                    // Record Info
                    this.PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);

                    #region Patient
                    // The placeholder patient has every field empty apart from the name, so
                    // nothing from the master table or any patient row is used.
                    this.PatDetails.Patient.PatientIdentifier = "";
                    this.PatDetails.Patient.IDQualifier = "";
                    this.PatDetails.Patient.PatientID = "";
                    this.PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier = "";
                    this.PatDetails.Patient.AdditionalPatientIDQualifier = "";
                    this.PatDetails.Patient.AdditionalID = "";
                    // The fixed name Report Zero labels the placeholder as a report with no
                    // prescriptions.
                    this.PatDetails.Patient.LastName = "Report";
                    this.PatDetails.Patient.FirstName = "Zero";
                    this.PatDetails.Patient.MiddleName = "";
                    this.PatDetails.Patient.NamePrefix = "";
                    this.PatDetails.Patient.NameSuffix = "";
                    this.PatDetails.Patient.AddressInformation1 = "";
                    this.PatDetails.Patient.AddressInformation2 = "";
                    this.PatDetails.Patient.City = "";
                    this.PatDetails.Patient.State = "";
                    this.PatDetails.Patient.ZIP = "";
                    this.PatDetails.Patient.Phone = "";
                    this.PatDetails.Patient.GenderCode = "";
                    this.PatDetails.Patient.SpeciesCode = "";
                    this.PatDetails.Patient.PatientLocationCode = "";
                    this.PatDetails.Patient.Country = "";
                    this.PatDetails.Patient.NameofAnimal = "";

                    // The placeholder patient segment is counted like a real one.
                    this.TPSegmentCount++;
                    this.TTSegmentCount++;
                    #endregion

                    #region DispensingRecord
                    // No reporting status is set, so this record does not carry the Revise status
                    // that real rows get.
                    this.PatDetails.DispensingRecord.ReportingStatus = "";
                    this.PatDetails.DispensingRecord.PrescriptionNumber = "";
                    this.PatDetails.DispensingRecord._RXID = "";
                    this.PatDetails.DispensingRecord.DateWritten = "";
                    // The fill date is the server date, and the sold date below copies it; every
                    // other dispensing field stays empty.
                    this.PatDetails.DispensingRecord.DateFilled = dt.ToString("yyyyMMdd");
                    this.PatDetails.DispensingRecord.RefillsAuthorized = "";
                    this.PatDetails.DispensingRecord.RefillNumber = "";
                    this.PatDetails.DispensingRecord.ProductIDQualifier = "";
                    this.PatDetails.DispensingRecord.ProductID = "";
                    this.PatDetails.DispensingRecord.QuantityDispensed = "";
                    this.PatDetails.DispensingRecord.DaysSupply = "";
                    this.PatDetails.DispensingRecord.DrugDosageUnitsCode = "";
                    this.PatDetails.DispensingRecord.TransmissionFormofRxOriginCode = "";
                    this.PatDetails.DispensingRecord.PartialFillIndicator = "";
                    this.PatDetails.DispensingRecord.PharmacistStateLicenseNumber = "";
                    this.PatDetails.DispensingRecord.PharmacistNPI = "";
                    this.PatDetails.DispensingRecord.PaymentType = "";
                    this.PatDetails.DispensingRecord.DateSold = PatDetails.DispensingRecord.DateFilled;
                    this.PatDetails.DispensingRecord.RxNormProductQualifier = "";
                    this.PatDetails.DispensingRecord.RxNormCode = "";
                    this.PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = "";
                    this.PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = "";

                    // The placeholder dispensing segment is counted like a real one.
                    this.TPSegmentCount++;
                    this.TTSegmentCount++;

                    #endregion

                    #region DrugDetails

                    // No ingredients: an empty array is created and then set to null, so the
                    // record ends up with no ingredient array at all.
                    this.PatDetails.ArrCDIDetails = new CDIDetails[0];

                    this.PatDetails.CDIDetails = new CDIDetails(FieldSeperator, SegmentSeperator);
                    this.PatDetails.ArrCDIDetails = null;
                    #endregion

                    #region AuthorizedIndividualRecord

                    // All authorized individual fields stay empty, and unlike the real branch no
                    // AIR segment is counted here.
                    this.PatDetails.AIR.StateIssuingRxSerialNo = "";
                    this.PatDetails.AIR.StateIssuedRxSerialNo = "";
                    this.PatDetails.AIR.IDIssuingJurisdiction = "";
                    this.PatDetails.AIR.IDQualifierOfPersonDroppingOff = "";
                    this.PatDetails.AIR.IDOfPersonDroppingOff = "";
                    this.PatDetails.AIR.RelationshipOfPersonDroppingOff = "";
                    this.PatDetails.AIR.LastNameOfPersonDroppingOff = "";
                    this.PatDetails.AIR.FirstNameOfPersonDroppingOff = "";
                    this.PatDetails.AIR.LastNameOfPharmacist = "";
                    this.PatDetails.AIR.FirstNameOfPharmacist = "";
                    this.PatDetails.AIR.PickingUpIdentifierQualifier = "";
                    #endregion

                    #region Prescriber

                    // The literal text <blankfield> is placed in the NPI while every other
                    // prescriber field stays empty.
                    this.PatDetails.Prescriber.NPI = "<blankfield>";
                    this.PatDetails.Prescriber.DEANumber = "";
                    this.PatDetails.Prescriber.DEANumberSuffix = "";
                    this.PatDetails.Prescriber.PrescriberStateLicenseNo = "";
                    this.PatDetails.Prescriber.LastName = "";
                    this.PatDetails.Prescriber.FirstName = "";
                    this.PatDetails.Prescriber.MiddleName = "";
                    this.PatDetails.Prescriber.Phone = "";
                    // Only three segments are counted for the placeholder: patient, dispensing and
                    // prescriber.
                    this.TPSegmentCount++;
                    this.TTSegmentCount++;
                    #endregion

                    // The single placeholder fills the one-slot PatientDetail array.
                    this.PatientDetail[0] = this.PatDetails;

                    // Trailer Count
                    this.PharmacyTrailer.DetailSegmentCount = this.TPSegmentCount.ToString();
                    // The resets below must follow the copies into the trailers.
                    this.TPSegmentCount = 2;

                    // As in the main branch, the trailer copies the header's control number before
                    // the total is reset.
                    this.TransactionTrailer.TransactionControlNo = this.TransactionHeader.TransControlNo;
                    this.TransactionTrailer.SegmentCount = this.TTSegmentCount.ToString();
                    this.TTSegmentCount = 5;
                    // Both branches end in the same GenerateRequest call, so the caller receives
                    // the same kind of result with or without prescription data.
                    return GenerateRequest("4.2B", DirectoryPath, ref FilePrefix, IsSend);
                }
            }
            catch (Exception exp)
            {
                // The counters are reset here as well, so an exception in any step, including a
                // date check or GenerateRequest, does not leave partial counts for the next call.
                this.TPSegmentCount = 2;
                this.TTSegmentCount = 5;
                // The caught exception is thrown again, so every failure still reaches the caller
                // after the reset.
                throw exp;
            }
            finally
            {
            }
        }
    }
}
