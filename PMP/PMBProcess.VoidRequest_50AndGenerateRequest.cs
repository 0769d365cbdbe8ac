/*
 * Builds a version 5.0 void report for one prescription and turns it into the segment text of a
 * report file. GenerateVoidRequest_50 reads the Rx row (from the live or the history view), the
 * pharmacy row and the RX_Master lookup table. It fills the shared header, detail and trailer
 * objects, counting segments in the TPSegmentCount and TTSegmentCount fields as it goes. It then
 * hands off to GenerateRequest, which joins the segments, passes each record and the whole text to
 * Process and, when asked to send, calls SendReport to write the file. If no row matches, a single
 * record named "Zero Report" is built in place of the prescription data.
 */
using System;
using System.Data;
using System.IO;



namespace GARLADOR.PMP
{
    public partial class PMBProcess
    {
        /// <summary>
        /// Returns the full request text built by GenerateRequest. DeletedRx picks
        /// RXV_RxProcessingHistory instead of RXV_RxProcessing, IsSend controls whether the file is
        /// written and the batch marked sent, and FilePrefix is passed by ref down to SendReport.
        /// The pharmacy-level objects and the segment counters are instance state, so they must be
        /// filled and the counters reset before GenerateRequest reads them. Any exception resets
        /// both counters to 2 and 5 and is rethrown, so one rejected row aborts the whole request.
        /// </summary>
        public string GenerateVoidRequest_50(long RxId, ref string FilePrefix, string DirectoryPath,bool IsSend,bool DeletedRx)
        {
            try
            {
                // A new transaction control number is made for each call; it is copied into the
                // header, the trailer and the Process calls so they all share one id.
                TCNum = gen.GenerateUniqueStringId();
                // The timestamp comes from the database server's getdate(), not the local clock,
                // so creation date, creation time and the zero-report fill date follow the
                // server's time.
                DateTime dt = Convert.ToDateTime(gen.ReturnDataTable("Select getdate()").Rows[0][0]);
                FDate = dt;
                TDate = dt;

                // Only rows with RxControlClass 2 through 7 are taken, so an Rx outside those
                // classes falls into the no-records branch below. The same column list is read
                // from both views, so the loop does not care which one was used.
                if (DeletedRx)
                    DtRx = gen.ReturnDataTable("Select Recordid as 'RxID', * from RXV_RxProcessingHistory Where RxControlClass in('2','3','4','5','6','7')  and  RecordId=" + RxId);
                else
                    DtRx = gen.ReturnDataTable("Select Recordid as 'RxID', * from RXV_RxProcessing Where RxControlClass in('2','3','4','5','6','7')  and  RecordId=" + RxId);

                // The whole RX_Master table is loaded once and used as an in-memory lookup: state
                // and gender values in the Rx and pharmacy rows are RecordIDs that SearchDataField
                // maps to TransmitCode or Code.
                DtMaster = gen.ReturnDataTable("Select * from RX_Master");
                // Only the first pharmacy row is used; every pharmacy field below reads row 0.
                Dtpharmacy = gen.ReturnDataTable("Select top 1 * from Rx_Pharmacy");

                if (DtRx.Rows.Count > 0) //Record
                {
                    //#Transaction Header/from Pharmay
                    this.TransactionHeader.VersionNo = "5.0";
                    this.TransactionHeader.TransControlNo = TCNum;
                    // AddStringToLeft is given the value 1, width 2 and fill "0"; the same call
                    // with the same arguments appears in the no-records branch.
                    this.TransactionHeader.TransType = _General.AddStringToLeft(Convert.ToInt32(1).ToString(), 2, "0");
                    this.TransactionHeader.ResponseID = "";
                    this.TransactionHeader.CreationDate = dt.ToString("yyyyMMdd");
                    this.TransactionHeader.CreationTime = dt.ToString("HHmm");
                    // The file type is not fixed in code; it comes from the "Environment"
                    // configuration entry each time.
                    this.TransactionHeader.FileType = _General.ReadConfig("Environment"); //P=Producation, T= Test
                    this.TransactionHeader.RoutingNo = "";
                    // This token is not the real terminator; GenerateRequest replaces every
                    // "#_seg_term_#" in the header with the "SegSep" configuration value.
                    this.TransactionHeader.SegmentTerminator = "#_seg_term_#";

                    //#Information Source/
                    this.InformationSource.UniqueID = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    this.InformationSource.SourceName = _General.GetDataField(Dtpharmacy, "Name", 0);
                    this.InformationSource.Message = "";

                    //#Pharmacy Header/
                    this.PharmacyHeader.NPI = _General.GetDataField(Dtpharmacy, "NPI", 0);
                    this.PharmacyHeader.NCPDPProviderID = _General.GetDataField(Dtpharmacy, "NCPDP", 0);
                    this.PharmacyHeader.DEA = _General.GetDataField(Dtpharmacy, "DEA", 0);
                    this.PharmacyHeader.Pharmacy = _General.GetDataField(Dtpharmacy, "Name", 0);
                    this.PharmacyHeader.Address1 = _General.GetDataField(Dtpharmacy, "Address", 0);
                    this.PharmacyHeader.Address2 = "";
                    this.PharmacyHeader.City = _General.GetDataField(Dtpharmacy, "City", 0);
                    // The pharmacy's State column holds an RX_Master RecordID; the state code sent
                    // is that row's TransmitCode, and the last argument "" is passed when no row
                    // matches.
                    this.PharmacyHeader.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(Dtpharmacy, "State", 0), "TransmitCode", "");
                    this.PharmacyHeader.ZIP = _General.GetDataField(Dtpharmacy, "Zip", 0).Replace("-", "");
                    this.PharmacyHeader.Phone = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    this.PharmacyHeader.ContactName = _General.GetDataField(Dtpharmacy, "ContactName", 0);
                    this.PharmacyHeader.ChainSiteID = "";
                    this.PharmacyHeader.LicenseNumber = _General.GetDataField(Dtpharmacy, "State_License_DPS", 0);

                    // One PatientDetails entry per Rx row; GenerateRequest walks this array in
                    // order to build the detail part.
                    PatientDetail = new PatientDetails[DtRx.Rows.Count];
                    string TransmitCode = "";


                    for (int i = 0; i < DtRx.Rows.Count; i++)
                    {

                        //#Patient Record/Prescriber/CDI/AIR
                        TransmitCode = ""; 
                        // A fresh PatientDetails is made for each row so no field from the
                        // previous row carries over; the separators are the instance's shared
                        // ones.
                        PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);

                        PatDetails.Patient.PatientIdentifier = "";
                        // The stored qualifier is trimmed and lowercased before the switch. An
                        // empty value stays empty, and any value not listed becomes "99".
                        TransmitCode = _General.GetDataField(DtRx, "PatientIDQaulifier", i).Trim().ToLower();
                        switch (TransmitCode)
                        {
                            case "123":
                                TransmitCode = "01";
                                break;
                            case "324":
                                TransmitCode = "02";
                                break;
                            case "325":
                                TransmitCode = "05";
                                break;
                            case "121":
                                TransmitCode = "06";
                                break;
                            case "120":
                                TransmitCode = "07";
                                break;
                            case "331":
                                TransmitCode = "08";
                                break;
                            case "":
                                TransmitCode = "";
                                break;
                            default:
                                TransmitCode = "99";
                                break;
                        }
                        PatDetails.Patient.IDQualifier = TransmitCode;
                        // The SocialSecurityNo column is sent as the patient ID under the
                        // qualifier chosen above.
                        PatDetails.Patient.PatientID = _General.GetDataField(DtRx, "SocialSecurityNo", i);
                        PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier = "";
                        PatDetails.Patient.AdditionalPatientIDQualifier = "";
                        PatDetails.Patient.AdditionalID = "";
                        // Names pass through RemoveSpecialCharac before they are written; the
                        // prescriber names below get the same treatment.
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
                        // The DOB is parsed with _General.Culture, so the stored text must match
                        // that culture's date format or Convert.ToDateTime throws.
                        PatDetails.Patient._DOB = Convert.ToDateTime(_General.GetDataField(DtRx, "DOB", i), _General.Culture);
                        // A DOB before 1900, such as the DateTime minimum value in year 1, stops
                        // the whole request with an exception rather than sending a bad date.
                        if (PatDetails.Patient._DOB.Year < 1900) throw new Exception("Invalid Date of Birth..!!");
                        PatDetails.Patient.DATEOFBIRTH = PatDetails.Patient._DOB.ToString("yyyyMMdd");

                        // Gender is stored as an RX_Master RecordID whose Code is compared
                        // case-insensitively; "Male" gives M, "female" gives F, and any other or
                        // missing code gives U.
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
                        // Location codes follow the same pattern as the qualifier above: trimmed
                        // (but not lowercased), empty stays empty, and unlisted values become
                        // "99".
                        TransmitCode = _General.GetDataField(DtRx, "LocationCode", i).Trim();
                        switch (TransmitCode)
                        {
                            case "73":
                                TransmitCode = "01";
                                break;
                            case "74":
                                TransmitCode = "02";
                                break;
                            case "75":
                                TransmitCode = "03";
                                break;
                            case "76":
                                TransmitCode = "04";
                                break;
                            case "77":
                                TransmitCode = "05";
                                break;
                            case "78":
                                TransmitCode = "06";
                                break;
                            case "":
                                TransmitCode = "";
                                break;
                            default:
                                TransmitCode = "99";
                                break;
                        }
                        PatDetails.Patient.PatientLocationCode = TransmitCode;
                        PatDetails.Patient.Country = "";
                        PatDetails.Patient.NameofAnimal = "";

                        // Counts the patient segment; both the pharmacy-level and
                        // transaction-level totals grow together.
                        TPSegmentCount++; TTSegmentCount++;
                        // The reporting status is always the Void value of ReportingStatus, given
                        // the same width-2, "0"-fill call as the transaction type.
                        PatDetails.DispensingRecord.ReportingStatus = _General.AddStringToLeft(((int)ReportingStatus.Void).ToString(), 2, "0");
                        PatDetails.DispensingRecord.PrescriptionNumber = _General.GetDataField(DtRx, "RxPrintID", i).Trim();
                        PatDetails.DispensingRecord._RXID = _General.GetDataField(DtRx, "RxId", i).Trim();
                        DateTime oldDate;
                        // Written and fill dates get the same culture parse and year-1900 check as
                        // the DOB, each with its own error message.
                        oldDate = Convert.ToDateTime(_General.GetDataField(DtRx, "Written_Date", i), _General.Culture);
                        if (oldDate.Year < 1900) throw new Exception("Invalid Rx WrittenDate..!!");
                        PatDetails.DispensingRecord.DateWritten = oldDate.ToString("yyyyMMdd");

                        oldDate = Convert.ToDateTime(_General.GetDataField(DtRx, "Fill_Date", i), _General.Culture);
                        if (oldDate.Year < 1900) throw new Exception("Invalid Rx FillDate..!!");
                        PatDetails.DispensingRecord.DateFilled = oldDate.ToString("yyyyMMdd");
                        // Authorized refills are the current refill number plus the remaining
                        // refills, formatted with no decimals; for example RxRefillID "2" and
                        // Refills "3" give "5". Both columns must parse as decimals.
                        PatDetails.DispensingRecord.RefillsAuthorized = string.Format("{0:0}", Convert.ToDecimal(_General.GetDataField(DtRx, "RxRefillID", i).Trim()) + Convert.ToDecimal(_General.GetDataField(DtRx, "Refills", i).Trim()));
                        // Convert.ToInt32 on the string throws for text with a decimal point such
                        // as "2.5", which aborts the request through the outer catch.
                        PatDetails.DispensingRecord.RefillNumber = Convert.ToInt32(_General.GetDataField(DtRx, "RxRefillID", i).Trim()).ToString();

                        // A compound is sent with qualifier "06" and a product id built from
                        // "99999" plus six digits. With NDC "12345-6789-01" the dashes go, leaving
                        // "12345678901", and Substring(5, 6) gives "678901", so the id is
                        // "99999678901". An empty NDC or one shorter than 11 characters uses
                        // "123456" instead.
                        if (DtRx.Rows[i]["compound_drug"].ToString() == "1")
                        {
                            string Prod_NDC = _General.GetDataField(DtRx, "NDC_ProductID", i).Replace("-", "").Trim();
                            if (Prod_NDC == "") Prod_NDC = "123456";
                            if (Prod_NDC.Length >= 11) Prod_NDC = Prod_NDC.Substring(5, 6).Trim(); else Prod_NDC = "123456";
                            PatDetails.DispensingRecord.ProductIDQualifier = "06";
                            PatDetails.DispensingRecord.ProductID = "99999" + Prod_NDC;
                        }
                        else
                        {
                            // A non-compound drug sends its NDC with dashes removed under
                            // qualifier "01"; no length check is made here.
                            PatDetails.DispensingRecord.ProductIDQualifier = "01";
                            PatDetails.DispensingRecord.ProductID = _General.GetDataField(DtRx, "NDC_ProductID", i).Replace("-", "");
                        }

                        PatDetails.DispensingRecord.QuantityDispensed = _General.GetDataField(DtRx, "QtyFilled", i);
                        PatDetails.DispensingRecord.DaysSupply = _General.GetDataField(DtRx, "Days", i).Trim();
                        // Unit-of-measure codes map to "01" through "03". Unlike the patient
                        // codes, anything else, including empty, becomes an empty string rather
                        // than "99".
                        TransmitCode = _General.GetDataField(DtRx, "Unit_Of_Measure", i).Trim();
                        switch (TransmitCode)
                        {
                            case "124":
                                TransmitCode = "01";
                                break;
                            case "126":
                                TransmitCode = "02";
                                break;
                            case "125":
                                TransmitCode = "03";
                                break;
                            default:
                                TransmitCode = "";
                                break;
                        }
                        PatDetails.DispensingRecord.DrugDosageUnitsCode = TransmitCode;
                        // Origin codes map to fixed two-digit values; any other value, including
                        // empty, becomes "99".
                        TransmitCode = _General.GetDataField(DtRx, "Rx_Origin", i).Trim();
                        switch (TransmitCode)
                        {
                            case "179":
                                TransmitCode = "05";
                                break;
                            case "180":
                                TransmitCode = "04";
                                break;
                            case "178":
                                TransmitCode = "02";
                                break;
                            case "177":
                                TransmitCode = "01";
                                break;
                            default:
                                TransmitCode = "99";
                                break;
                        }
                        PatDetails.DispensingRecord.TransmissionFormofRxOriginCode = TransmitCode;
                        // A PendingStatus of "2" gives "01". Otherwise "02" is used only if
                        // Rx_PartialFillHistory has a completed partial fill for this RecordID,
                        // and "00" if it has none.
                        if (_General.GetDataField(DtRx, "PendingStatus", i) == "2")//FillComplete
                        {
                            PatDetails.DispensingRecord.PartialFillIndicator = "01";
                        }
                        else
                        {

                            DataTable dtpartialFillComp = gen.ReturnDataTable("Select * from Rx_PartialFillHistory where ispartialcompleted=1 and RxID = " + _General.GetDataField(DtRx, "RecordID", i));
                            if (dtpartialFillComp.Rows.Count > 0)
                            {
                                PatDetails.DispensingRecord.PartialFillIndicator = "02";
                            }
                            else
                            {
                                PatDetails.DispensingRecord.PartialFillIndicator = "00";
                            }
                        }

                        // The pharmacist's license comes from the user who created the rx_process
                        // record with this RecordID; only the first row returned is used.
                        DataTable ds = gen.ReturnDataTable("Select  state_license from rx_user where recordid in (select createdby from rx_process where recordid in (" + _General.GetDataField(DtRx, "recordid", i).Trim() + "))");
                        PatDetails.DispensingRecord.PharmacistStateLicenseNumber = _General.GetDataField(ds, "state_license", 0);
                        PatDetails.DispensingRecord.PharmacistNPI = "";
                        // If reading AutoGenerateClaimResponse throws, for instance when the view
                        // lacks that column, the error is swallowed and HasCMS stays "0".
                        string HasCMS = "0";
                        try
                        {
                            HasCMS = _General.GetDataField(DtRx, "AutoGenerateClaimResponse", i).Trim();
                        }
                        catch
                        {
                        }
                        // A Plan_ID of "0" or empty gives payment type "01". Otherwise the plan
                        // name is checked, and Medicaid and Medicare win before the workmen flag.
                        // For example, a plan named "Medicare" with IsWorkmen "1" still gives
                        // "03".
                        TransmitCode = _General.GetDataField(DtRx, "Plan_ID", i).Trim();

                        if (TransmitCode == "0" || TransmitCode == "")
                        {

                            PatDetails.DispensingRecord.PaymentType = "01";
                        }

                        else
                        {
                            TransmitCode = _General.GetDataField(DtRx, "Plan", i).Trim();
                            if (TransmitCode.ToLower().Trim() == "medicaid")
                            {
                                PatDetails.DispensingRecord.PaymentType = "02"; //Medicaid
                            }
                            else if (TransmitCode.ToLower().Trim() == "medicare")
                            {
                                PatDetails.DispensingRecord.PaymentType = "03"; //Medicare
                            }
                            else if (_General.GetDataField(DtRx, "IsWorkmen", i) == "1")
                            {
                                PatDetails.DispensingRecord.PaymentType = "06";//WorkMan
                            }
                            else
                            {
                                PatDetails.DispensingRecord.PaymentType = "04";//Private
                            }

                        }
                        // The sold date is set to the fill date; no separate sale date is read.
                        PatDetails.DispensingRecord.DateSold = PatDetails.DispensingRecord.DateFilled;
                        PatDetails.DispensingRecord.RxNormProductQualifier = "";
                        PatDetails.DispensingRecord.RxNormCode = "";
                        PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = "";
                        PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = "";
                        PatDetails.DispensingRecord.QuantityPrescribed = "";

                        // Counts the dispensing record segment.
                        TPSegmentCount++; TTSegmentCount++;

                        if (_General.GetDataField(DtRx, "Compound_Drug", i) == "1")
                        {
                            // The ingredient loop is driven only by DtDrugCmpdCost: ingredients
                            // whose drug has Control_Class 2 through 6, sorted by numeric quantity
                            // descending with null counted as 0.
                            DtDrugCmpd = gen.ReturnDataTable("Select * from Rx_Drugcmddtl where RefRecordID = " + _General.GetDataField(DtRx, "DrugId", i).Trim());
                            DtDrugCmpdCost = gen.ReturnDataTable("Select d.control_class,d.Unit_Of_Measure,* from Rx_DrugCmdDtlCost c left outer join rx_drug d on d.recordid=c.DrugId where d.Control_Class in (2,3,4,5,6) and c.RefRecordID = " + _General.GetDataField(DtRx, "DrugId", i).Trim() + " order by convert(float, isnull(c.Quantity,0)) desc ");

                            // The array is sized to the ingredient count, so a compound with no
                            // matching controlled ingredients gets an empty array rather than
                            // null.
                            PatDetails.ArrCDIDetails = new CDIDetails[DtDrugCmpdCost.Rows.Count];
                            for (int cm = 0; cm < DtDrugCmpdCost.Rows.Count; cm++)
                            {
                                PatDetails.CDIDetails = new CDIDetails(FieldSeperator, SegmentSeperator);
                                // Sequence numbers are 1-based in quantity order; ingredients with
                                // quantities 10, 5 and 2 get numbers 1, 2 and 3.
                                PatDetails.CDIDetails.CompoundDrugIngredientSequenceNo = (cm + 1).ToString();
                                PatDetails.CDIDetails.ProductIDQualifier = "01";
                                PatDetails.CDIDetails.ProductID = DtDrugCmpdCost.Rows[cm]["NDC_productID"].ToString().Trim();
                                PatDetails.CDIDetails.ComponentIngredientQuantity = DtDrugCmpdCost.Rows[cm]["Quantity"].ToString().Trim();
                                // Ingredient units use the same mapping as the dispensing record,
                                // with unknown values sent as empty.
                                TransmitCode = DtDrugCmpdCost.Rows[cm]["Unit_Of_Measure"].ToString().Trim();
                                switch (TransmitCode)
                                {
                                    case "124":
                                        TransmitCode = "01";
                                        break;
                                    case "126":
                                        TransmitCode = "02";
                                        break;
                                    case "125":
                                        TransmitCode = "03";
                                        break;
                                    default:
                                        TransmitCode = "";
                                        break;
                                }
                                PatDetails.CDIDetails.CompoundDrugDosageUnitsCode = TransmitCode;
                                PatDetails.ArrCDIDetails[cm] = PatDetails.CDIDetails;
                                // Each ingredient adds one segment to both counters.
                                TPSegmentCount++;TTSegmentCount++;
                            }
                        }
                        else
                        {
                            // Non-compound rows carry a null ingredient array.
                            PatDetails.ArrCDIDetails = null;
                        }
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

                        // The person picking up is first taken from a POS sale of this Rx that is
                        // not returned and has a pickup ID; only the first such sale is used.
                        // Quotes in the RxId are doubled before it goes into the SQL text.
                        DataTable dtPickUp = gen.ReturnDataTable("select Pickingup_Lname,Pickingup_Fname,Pickingup_IdQualifier,Pickingup_PatientID,Pickingup_Relationship,Pickingup_Identifier from pos_pos where isnull(pickingup_patientid,'') !='' and recordid in (select posid from pos_posdetail where RxID='" + _General.GetDataField(DtRx, "RxId", i).Trim().Replace("'", "''") + "' and ISNULL(ReturnStatus,0)!=1)");
                        if (dtPickUp.Rows.Count > 0)
                        {
                            PatDetails.AIR.IDQualifierOfPersonDroppingOff = dtPickUp.Rows[0]["Pickingup_IdQualifier"].ToString().Trim();
                            PatDetails.AIR.IDOfPersonDroppingOff = dtPickUp.Rows[0]["Pickingup_PatientID"].ToString().Trim();
                            PatDetails.AIR.RelationshipOfPersonDroppingOff = dtPickUp.Rows[0]["Pickingup_Relationship"].ToString().Trim();
                            PatDetails.AIR.LastNameOfPersonDroppingOff = dtPickUp.Rows[0]["Pickingup_Lname"].ToString().Trim();
                            PatDetails.AIR.FirstNameOfPersonDroppingOff = dtPickUp.Rows[0]["Pickingup_Fname"].ToString().Trim();
                            PatDetails.AIR.PickingUpIdentifierQualifier = dtPickUp.Rows[0]["Pickingup_Identifier"].ToString().Trim();
                        }
                        else
                        {
                            // With no such sale, the patient record's stored pickup details are
                            // used, but the names come from the patient segment because this query
                            // does not read pickup names.
                            dtPickUp = gen.ReturnDataTable("select Pickingup_IdQualifier,Pickingup_PatientID,Pickingup_Relationship,Pickingup_Identifier from RX_Patient where isnull(Pickingup_PatientID,'') !='' and RecordID ='" + _General.GetDataField(DtRx, "PatientID", i).Trim().Replace("'", "''") + "' ");
                            if (dtPickUp.Rows.Count > 0)
                            {
                                PatDetails.AIR.IDQualifierOfPersonDroppingOff = dtPickUp.Rows[0]["Pickingup_IdQualifier"].ToString().Trim();
                                PatDetails.AIR.IDOfPersonDroppingOff = dtPickUp.Rows[0]["Pickingup_PatientID"].ToString().Trim();
                                PatDetails.AIR.RelationshipOfPersonDroppingOff = dtPickUp.Rows[0]["Pickingup_Relationship"].ToString().Trim();
                                PatDetails.AIR.LastNameOfPersonDroppingOff = PatDetails.Patient.LastName;
                                PatDetails.AIR.FirstNameOfPersonDroppingOff = PatDetails.Patient.FirstName;
                                PatDetails.AIR.PickingUpIdentifierQualifier = dtPickUp.Rows[0]["Pickingup_Identifier"].ToString().Trim();
                            }
                            else
                            {
                                // With neither source, the patient is reported as picking up for
                                // themselves, reusing the patient's qualifier and ID with
                                // relationship and identifier qualifier "01".
                                PatDetails.AIR.IDQualifierOfPersonDroppingOff = PatDetails.Patient.IDQualifier;
                                PatDetails.AIR.IDOfPersonDroppingOff = PatDetails.Patient.PatientID;
                                PatDetails.AIR.RelationshipOfPersonDroppingOff = "01";
                                PatDetails.AIR.LastNameOfPersonDroppingOff = PatDetails.Patient.LastName;
                                PatDetails.AIR.FirstNameOfPersonDroppingOff = PatDetails.Patient.FirstName;
                                PatDetails.AIR.PickingUpIdentifierQualifier = "01";
                            }
                        }                        
                        


                        PatDetails.Prescriber.NPI = _General.GetDataField(DtRx, "NPI", i);
                        PatDetails.Prescriber.DEANumber = _General.GetDataField(DtRx, "DEA_Number", i);
                        PatDetails.Prescriber.DEANumberSuffix = "";
                        PatDetails.Prescriber.PrescriberStateLicenseNo = _General.GetDataField(DtRx, "State_License", i);
                        PatDetails.Prescriber.LastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrLName", i));
                        PatDetails.Prescriber.FirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrFName", i));
                        PatDetails.Prescriber.MiddleName = "";
                        PatDetails.Prescriber.Phone = _General.GetDataField(DtRx, "Office_Phone", i).Replace("-", "");
                        // Counts the prescriber segment.
                        TPSegmentCount++; TTSegmentCount++;
                        // The AIR segment counts only when GetSegment returns non-empty text, so
                        // the totals track what the detail part will actually contain.
                        if (PatDetails.AIR.GetSegment(PatDetails.AIR.GetType()) != "") { TPSegmentCount++; TTSegmentCount++; }


                        PatientDetail[i] = PatDetails;
                    }
                    // The trailer takes the pharmacy-level count before the reset; the reset to 2
                    // prepares the field for the next call, and the string already stored is
                    // unaffected. Starting from 2, one non-compound row with a non-empty AIR
                    // segment gives "6".
                    this.PharmacyTrailer.DetailSegmentCount = TPSegmentCount.ToString();
                    TPSegmentCount = 2;

                    // The transaction trailer repeats the header's control number. Its count is
                    // taken from TTSegmentCount before that field is reset to 5.
                    this.TransactionTrailer.TransactionControlNo = this.TransactionHeader.TransControlNo;
                    this.TransactionTrailer.SegmentCount = TTSegmentCount.ToString();
                    TTSegmentCount = 5;
                    // The trailers are filled before this call because GenerateRequest builds the
                    // footer from them.
                    return GenerateRequest("5.0", DirectoryPath, ref FilePrefix, IsSend);
                }
                else //No Records
                {
                    //#Transaction Header/from Pharmay
                    this.TransactionHeader.VersionNo = "5.0";
                    // The header and pharmacy data are built just as in the branch above, so an
                    // empty report still identifies the pharmacy and transaction.
                    this.TransactionHeader.TransControlNo = TCNum;
                    this.TransactionHeader.TransType = _General.AddStringToLeft(Convert.ToInt32(1).ToString(), 2, "0");
                    this.TransactionHeader.ResponseID = "";
                    this.TransactionHeader.CreationDate = dt.ToString("yyyyMMdd");
                    this.TransactionHeader.CreationTime = dt.ToString("HHmm");
                    this.TransactionHeader.FileType = _General.ReadConfig("Environment"); //P=Producation, T= Test
                    this.TransactionHeader.RoutingNo = "";

                    //#Information Source/
                    this.InformationSource.UniqueID = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    this.InformationSource.SourceName = _General.GetDataField(Dtpharmacy, "Name", 0);
                    this.InformationSource.Message = "";

                    //#Pharmacy Header/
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


                    // Exactly one detail record is produced, with last name "Report", first name
                    // "Zero" and almost every other field empty.
                    PatientDetail = new PatientDetails[1];
                    //#Patient Record/Prescriber/CDI/AIR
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

                    // Counts the patient segment of the single record.
                    TPSegmentCount++; TTSegmentCount++;
                    PatDetails.DispensingRecord.ReportingStatus = "";
                    PatDetails.DispensingRecord.PrescriptionNumber = "";
                    PatDetails.DispensingRecord._RXID = "";
                    PatDetails.DispensingRecord.DateWritten = "";
                    // Only the fill and sold dates carry a value here: the server date taken at
                    // the start of the call.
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

                    // Counts the dispensing record segment.
                    TPSegmentCount++; TTSegmentCount++;


                    // The ingredient array ends up null, as for a non-compound row, while
                    // CDIDetails holds a new instance for GenerateRequest to call GetSegment on.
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

                 
                    // "<blankfield>" is removed from the prescriber segment text in
                    // GenerateRequest, so this NPI reaches the output as empty.
                    PatDetails.Prescriber.NPI = "<blankfield>";
                    PatDetails.Prescriber.DEANumber = "";
                    PatDetails.Prescriber.DEANumberSuffix = "";
                    PatDetails.Prescriber.PrescriberStateLicenseNo = "";
                    PatDetails.Prescriber.LastName = "";
                    PatDetails.Prescriber.FirstName = "";
                    PatDetails.Prescriber.MiddleName = "";
                    PatDetails.Prescriber.Phone = "";
                    // Counts the prescriber segment. Unlike the main branch, no AIR segment is
                    // counted here, so three detail segments are added in all.
                    TPSegmentCount++; TTSegmentCount++;


                    PatientDetail[0] = PatDetails;
                    // The trailers are filled and the counters reset exactly as in the branch with
                    // records.
                    this.PharmacyTrailer.DetailSegmentCount = TPSegmentCount.ToString();
                    TPSegmentCount = 2;

                    this.TransactionTrailer.TransactionControlNo = this.TransactionHeader.TransControlNo;
                    this.TransactionTrailer.SegmentCount = TTSegmentCount.ToString();
                    TTSegmentCount = 5;
                    return GenerateRequest("5.0", DirectoryPath, ref FilePrefix, IsSend);
                }
            }
            catch (Exception excp)
            { TPSegmentCount = 2; TTSegmentCount = 5; throw excp; }
            finally
            { }
        }

        /// <summary>
        /// Assembles the request as header, then each record's detail, then footer. Each record is
        /// passed to Process with "PMPProcess.Add" and its own header, detail and footer, then
        /// added to AllDetail. The text is returned whether or not it is sent; when IsSend is true
        /// it is also passed to Process with "PMPProcess.Update", written through SendReport, and
        /// its RX_PMPProcess row is marked sent. It depends on the header, trailer and
        /// PatientDetail fields that the caller has already filled.
        /// </summary>
        private string GenerateRequest(string PdmpVersion, string DirectoryPath, ref string FilePrefix,bool IsSend)
        {

            try
            {


                CompleteRequest = string.Empty;


                //### HEADER PART STARTS HERE

                HeaderDetail = this.TransactionHeader.GetSegment(this.TransactionHeader.GetType())
                            + this.InformationSource.GetSegment(this.InformationSource.GetType())
                            + this.PharmacyHeader.GetSegment(this.PharmacyHeader.GetType());
                // Only the header gets the configured segment separator in place of the
                // "#_seg_term_#" token; the detail and footer text are used as GetSegment returns
                // them.
                HeaderDetail = HeaderDetail.Replace("#_seg_term_#", _General.ReadConfig("SegSep"));
                //### HEADER PART ENDS HERE

                //### FOOTER PART STARTS HERE

                FooterDetail = this.PharmacyTrailer.GetSegment(this.PharmacyTrailer.GetType())
                + this.TransactionTrailer.GetSegment(this.TransactionTrailer.GetType());
                //### FOOTER PART ENDS HERE

                string transactionnumber;
                // The per-call holders are cleared here. AllRxId is not cleared in this method, so
                // prescription numbers are added to whatever it already holds.
                AllDetail = "";
                Patient_Detail = "";
                RXID = "";

                if (PatientDetail != null)
                {
                    //### DETAIL PART STARTS HERE- UNLIMITED RX
                    foreach (var items in PatientDetail)
                    {
                        RXID = items.DispensingRecord._RXID;

                        // Segment order in each record is patient, dispensing, prescriber,
                        // ingredients, then AIR. The ingredient segments are built from the array,
                        // with the CDIDetails instance only supplying the method and type.
                        Patient_Detail = items.Patient.GetSegment(items.Patient.GetType())
                            + items.DispensingRecord.GetSegment(items.DispensingRecord.GetType())
                            + items.Prescriber.GetSegment(items.Prescriber.GetType()).Replace("<blankfield>", "")
                        + items.CDIDetails.GetSegment(items.ArrCDIDetails, items.CDIDetails.GetType())
                            + items.AIR.GetSegment(items.AIR.GetType());



                        // Prescription numbers are collected with a trailing comma. If the first
                        // one is empty the list would be just ",", so it is cleared. The last
                        // comma is cut off after the loop.
                        AllRxId = AllRxId + items.DispensingRecord.PrescriptionNumber + ",";

                        if (AllRxId == ",")
                        {
                            AllRxId = "";
                        }

                        // An empty or null Rx id, as in the zero report, is stored as "0".
                        if (RXID == "" || RXID == null)
                        {
                            RXID = "0";

                        }

                                // An empty transaction type falls back to "01".
                                transactionnumber = this.TransactionHeader.TransType;
                                if (transactionnumber == "") transactionnumber = "01";

                                string TransNum = this.TransactionHeader.TransControlNo;
                                Process("PMPProcess.Add", "0", TransNum, RXID, items.DispensingRecord.PrescriptionNumber, HeaderDetail, Patient_Detail, FooterDetail, "", transactionnumber, "0");
                                AllDetail += Patient_Detail;

                    }
                }
                    
                    
                 // Cuts the trailing comma, so "A1,B2," becomes "A1,B2".
                 if(AllRxId !="")
                 { AllRxId = AllRxId.Substring(0, AllRxId.Length - 1);}

                    // The complete text is built after the loop, so every record has already been
                    // passed to Process by the time it is sent.
                    CompleteRequest = HeaderDetail + AllDetail + FooterDetail;
                    if (IsSend)
                    {
                        // The stored request for this control number gets the complete text before
                        // the file is written, then IsSent is set to 1 only after SendReport
                        // returns without throwing. Quotes in the control number are doubled for
                        // the SQL text.
                        Process("PMPProcess.Update", "0", this.TransactionHeader.TransControlNo, "0", "", "", "", "", CompleteRequest, "", "");
                        SendReport(PdmpVersion, this.TransactionHeader.TransControlNo, ref FilePrefix, DirectoryPath);
                        gen.ReturnDataTable("update RX_PMPProcess set IsSent=1 where TransControlNo='" + this.TransactionHeader.TransControlNo.Replace("'", "''") + "'");
                    }

                    return CompleteRequest;

                    }

                catch (Exception excp) { throw excp; }


        }

        /// <summary>
        /// Writes the report file through WriteFile only when RX_PhrmRxProsessing has a settings
        /// row. With no row it writes nothing and returns true; otherwise it returns WriteFile's
        /// result. Exceptions from either step are rethrown to GenerateRequest, which then skips
        /// the IsSent update.
        /// </summary>
        private bool SendReport(string PdmpVersion, string TrControlNo, ref string FilePrefix, string DirectoryPath)
        {
            try
            {
                dtFTP = gen.ReturnDataTable("Select top 1 PMPFTPURL,FTPUserName,FTPPassword,PMPEmail,convert(varchar,getdate(),112) as Date from RX_PhrmRxProsessing");

                if (dtFTP.Rows.Count > 0)
                {
                    return WriteFile(PdmpVersion, DirectoryPath, ref FilePrefix);
                }

                return true;
            }
            catch (Exception excp)
            {
                throw excp;
            }
        }

        /// <summary>
        /// Picks a file name. Version "4.1" simply appends ".dat" to the given name. Version
        /// "4.1ca" does the same, but also sets TCNum to the pharmacy DEA plus the server time as
        /// HHmmss. Any other version adds one letter after the name, with ".dat" removed, and
        /// returns the first "name + letter + .dat" that does not exist in Directory.
        /// </summary>
        public string GetLocalNonExistingFileName(string PdmpVersion, string Directory, string filename)
        {
            // 97 is the character code of 'a', so the first candidate ends in 'a'.
            int i =97;

            string localName = filename.Replace(".dat", "");
            if (PdmpVersion.ToLower().Trim() == "4.1")
            {
                return filename + ".dat";
            }
            else if (PdmpVersion.ToLower().Trim() == "4.1ca")
            {
                 Dtpharmacy = gen.ReturnDataTable("Select top 1 * from Rx_Pharmacy"); 
                 DateTime dt = Convert.ToDateTime(gen.ReturnDataTable("Select getdate()").Rows[0][0]);
                 TCNum = _General.GetDataField(Dtpharmacy, "DEA", 0) + " " + dt.ToString("HHmmss");
                return filename + ".dat";
            }
            else
            {
                {
                    while (true)
                    {
                        // One letter is tried at a time. If "RPTa.dat" exists and "RPTb.dat" does
                        // not, the result is "RPTb.dat". The loop has no upper bound, so it keeps
                        // moving past 'z' into later character codes while files keep matching.
                        localName = localName + ((char)i).ToString();
                        // Directory is joined to the name directly, so it must already end with a
                        // path separator for the check to look in the intended folder.
                        if (File.Exists(Directory + localName + ".dat"))
                        {
                            // The name is rebuilt from the original each time, so only one letter
                            // is ever added, not a growing suffix.
                            localName = filename.Replace(".dat", "");
                            i++;
                        }
                        else
                        {
                            break;
                        }
                    }
                    return localName + ".dat";
                }
            }
        }

    }
}
