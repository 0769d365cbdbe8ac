/*
 * Builds a version 4.2A void request for one prescription record, or a zero report when no
 * matching record is found, and returns the result of GenerateRequest. The database server's clock
 * dates the request. The prescription row comes from the history view or the current view,
 * depending on whether the prescription was deleted. The pharmacy row and the RX_Master lookup
 * table fill the header, pharmacy, patient, dispensing, compound-ingredient,
 * additional-information and prescriber fields. The shared counters TPSegmentCount and
 * TTSegmentCount are raised once per segment built, copied into the trailers, and then reset to 2
 * and 5 so the next call starts from those values.
 */
using System;
using System.Data;

namespace GARLADOR.PMP
{
    public partial class PMBProcess
    {
        #region " Voids "

        /// <summary>
        /// DeletedRx selects RXV_RxProcessingHistory instead of RXV_RxProcessing. FilePrefix and
        /// IsSend are passed through unchanged to GenerateRequest. Any exception escapes to the
        /// caller after the finally block resets the segment counters.
        /// </summary>
        public string GenerateVoidRequest_42A(Int64 RxId, ref string FilePrefix, string DirectoryPath, bool IsSend, bool DeletedRx)
        {
            try
            {
                // A fresh control number is generated on every call. The header and the
                // transaction trailer both carry it, so they always match.
                TCNum = gen.GenerateUniqueStringId();
                DateTime Today;
                // The date comes from the database server through "Select getdate()", not the
                // local machine. Creation date, creation time and the zero report's fill date all
                // derive from this one instant.
                Today = Convert.ToDateTime(gen.ReturnDataTable("Select getdate()").Rows[0][0]);
                FDate = Today;
                TDate = Today;

                // Only control classes 2 through 7 are selected. A record outside those classes
                // yields no rows and falls into the zero-report branch, just like a missing
                // RecordId.
                if (DeletedRx)
                    DtRx = gen.ReturnDataTable("Select Recordid as 'RxID', * from RXV_RxProcessingHistory Where RxControlClass in('2','3','4','5','6','7')  " +
                                                " and  RecordId=" + RxId);
                else
                    DtRx = gen.ReturnDataTable("Select Recordid as 'RxID', * from RXV_RxProcessing Where RxControlClass in('2','3','4','5','6','7')  " +
                                                " and  RecordId=" + RxId);

                // The whole RX_Master table is loaded once and used as the lookup source for state
                // transmit codes and gender codes throughout the method.
                DtMaster = gen.ReturnDataTable("Select * from RX_Master");
                // Only the first pharmacy row is read, and every pharmacy field below comes from
                // row 0 of it.
                Dtpharmacy = gen.ReturnDataTable("Select top 1 * from Rx_Pharmacy");

                // Any row count above zero takes the data path. Zero rows produce a one-entry zero
                // report instead.
                if (DtRx.Rows.Count > 0)
                {

                    this.TransactionHeader.VersionNo = "4.2A";
                    TransactionHeader.TransControlNo = TCNum;
                    // The transaction type is built from the number 1 with AddStringToLeft, using
                    // width 2 and "0" as the fill string.
                    TransactionHeader.TransType = _General.AddStringToLeft((1).ToString(), 2, "0");
                    TransactionHeader.ResponseID = "";
                    TransactionHeader.CreationDate = Today.ToString("yyyyMMdd");
                    TransactionHeader.CreationTime = Today.ToString("HHmm");
                    TransactionHeader.FileType = _General.ReadConfig("Environment");
                    TransactionHeader.RoutingNo = "";
                    // This terminator string is set only on the data path. The zero-report branch
                    // leaves whatever value the field already holds.
                    this.TransactionHeader.SegmentTerminator = "#_seg_term_#";

                    // The pharmacy phone number, with dashes stripped, doubles as the information
                    // source's unique ID. For example, 555-123-4567 becomes 5551234567.
                    this.InformationSource.UniqueID = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    this.InformationSource.SourceName = _General.GetDataField(Dtpharmacy, "Name", 0);
                    this.InformationSource.Message = "";

                    PharmacyHeader.NPI = _General.GetDataField(Dtpharmacy, "NPI", 0);
                    PharmacyHeader.NCPDPProviderID = _General.GetDataField(Dtpharmacy, "NCPDP", 0);
                    PharmacyHeader.DEA = _General.GetDataField(Dtpharmacy, "DEA", 0);
                    PharmacyHeader.Pharmacy = _General.GetDataField(Dtpharmacy, "Name", 0);
                    PharmacyHeader.Address1 = _General.GetDataField(Dtpharmacy, "Address", 0);
                    PharmacyHeader.Address2 = "";
                    PharmacyHeader.City = _General.GetDataField(Dtpharmacy, "City", 0);


                    // The pharmacy's State value is matched against RecordID in RX_Master, and
                    // that row's TransmitCode becomes the header state. The last argument to
                    // SearchDataField is an empty string.
                    PharmacyHeader.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(Dtpharmacy, "State", 0), "TransmitCode", "");

                    PharmacyHeader.ZIP = _General.GetDataField(Dtpharmacy, "Zip", 0).Replace("-", "");
                    PharmacyHeader.Phone = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    PharmacyHeader.ContactName = _General.GetDataField(Dtpharmacy, "ContactName", 0);
                    PharmacyHeader.ChainSiteID = "";
                    PharmacyHeader.LicenseNumber = _General.GetDataField(Dtpharmacy, "State_License_DPS", 0);

                    // The array is sized to the row count, and each loop pass stores its entry at
                    // the same index i.
                    PatientDetail = new PatientDetails[DtRx.Rows.Count];
                    string Str;
                    DataTable DtPhamacistDet = null;
           

                    //Rx Info
                    for (int i = 0; i < DtRx.Rows.Count; i++)
                    {

                        Str = "";
                        // Each row gets a new PatientDetails built with the instance's field and
                        // segment separators, so no data carries over between rows.
                        PatDetails = new PatientDetails(this.FieldSeperator, this.SegmentSeperator);

                        //Patient Data 
                        PatDetails.Patient.PatientIdentifier = "";
                        // The stored qualifier is trimmed and lower-cased, then mapped to a
                        // two-digit code. For example, "121" becomes "06". An empty value stays
                        // empty, and any other unmatched value becomes "99".
                        Str = _General.GetDataField(DtRx, "PatientIDQaulifier", i).Trim().ToLower();
                        switch (Str)
                        {
                            case "123":
                                Str = "01";//DL
                                break;
                            case "324":
                                Str = "02";//MC
                                break;
                            case "325":
                                Str = "05";//MI
                                break;
                            case "121":
                                Str = "06";//SSN
                                break;
                            case "120":
                                Str = "07";//Tin
                                break;
                            case "331":
                                Str = "08";//Medicaid
                                break;
                            case "":
                                Str = "";//Null
                                break;
                            default:
                                Str = "99";//ot
                                break;
                        }
                        PatDetails.Patient.IDQualifier = Str;
                        // The patient ID is always read from the SocialSecurityNo column, whatever
                        // qualifier was chosen above.
                        PatDetails.Patient.PatientID = _General.GetDataField(DtRx, "SocialSecurityNo", i);
                        PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier = "";
                        PatDetails.Patient.AdditionalPatientIDQualifier = "";
                        PatDetails.Patient.AdditionalID = "";

                        // Patient names pass through RemoveSpecialCharac before they are stored.
                        // The prescriber names are treated the same way further down.
                        PatDetails.Patient.LastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "LName", i));
                        PatDetails.Patient.FirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "FName", i));
                        PatDetails.Patient.MiddleName = "";
                        PatDetails.Patient.NamePrefix = "";
                        PatDetails.Patient.NameSuffix = "";

                        PatDetails.Patient.AddressInformation1 = _General.GetDataField(DtRx, "Address", i);
                        PatDetails.Patient.AddressInformation2 = "";

                        PatDetails.Patient.City = _General.GetDataField(DtRx, "CITY", i);
                        // The patient state is resolved through the same RX_Master
                        // RecordID-to-TransmitCode lookup used for the pharmacy header.
                        PatDetails.Patient.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "State", i), "TransmitCode", "");

                        PatDetails.Patient.ZIP = _General.GetDataField(DtRx, "ZIP", i);
                        PatDetails.Patient.Phone = _General.GetDataField(DtRx, "Phone", i).Replace("-", "");
                        // The birth date is parsed with _General.Culture. A value that cannot be
                        // parsed throws here and aborts the whole request.
                        PatDetails.Patient._DOB = Convert.ToDateTime(_General.GetDataField(DtRx, "DOB", i), _General.Culture);

                        // A birth year before 1900 is rejected with an exception, so one bad row
                        // stops the request for every row.
                        if (PatDetails.Patient._DOB.Year < 1900)
                            throw new Exception("Invalid Date of Birth..!!");

                        PatDetails.Patient.DATEOFBIRTH = PatDetails.Patient._DOB.ToString("yyyyMMdd"); ;

                        // The Gender value is resolved to RX_Master's Code column and compared
                        // case-insensitively. "MALE" maps to M, "FEMALE" maps to F, and anything
                        // else, including a failed lookup, maps to U.
                        if ((_General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "Gender", i), "Code", "")).ToUpper() == "MALE")
                        {
                            PatDetails.Patient.GenderCode = "M";
                        }
                        else if ((_General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "Gender", i), "Code", "")).ToUpper() == "FEMALE")
                        {
                            PatDetails.Patient.GenderCode = "F";
                        }
                        else
                        {
                            PatDetails.Patient.GenderCode = "U";
                        }
                        // The species code is fixed at "01" for every row on this path.
                        PatDetails.Patient.SpeciesCode = "01";
                        // Location codes are trimmed but not lower-cased. For example, "75"
                        // becomes "03", an empty value stays empty, and any other value becomes
                        // "99".
                        Str = _General.GetDataField(DtRx, "LocationCode", i).Trim();
                        switch (Str)
                        {
                            case "73":
                                Str = "01";//Home
                                break;
                            case "74":
                                Str = "02";//Nursing Home
                                break;
                            case "75":
                                Str = "03";//Hospice
                                break;
                            case "76":
                                Str = "04";//Dialysis
                                break;
                            case "77":
                                Str = "05";//Hospital
                                break;
                            case "78":
                                Str = "06";//Other
                                break;
                            case "":
                                Str = "";//Null
                                break;
                            default:
                                Str = "99";//ot
                                break;
                        }
                        PatDetails.Patient.PatientLocationCode = Str;
                        PatDetails.Patient.Country = "";
                        PatDetails.Patient.NameofAnimal = "";
                        // This counts the patient segment in both the pharmacy-level and
                        // transaction-level totals.
                        TPSegmentCount = TPSegmentCount + 1;
                        TTSegmentCount = TTSegmentCount + 1;


                        // The reporting status is built from the integer value of
                        // ReportingStatus.Void with AddStringToLeft, using width 2 and "0" as the
                        // fill string.
                        PatDetails.DispensingRecord.ReportingStatus = _General.AddStringToLeft(((int)ReportingStatus.Void).ToString(), 2, "0");
                        PatDetails.DispensingRecord.PrescriptionNumber = _General.GetDataField(DtRx, "RxPrintID", i).Trim();
                        PatDetails.DispensingRecord._RXID = _General.GetDataField(DtRx, "RxId", i).Trim();
                        // The written date and the fill date follow the same rule as the birth
                        // date: parse with _General.Culture, and throw if the year is before 1900.
                        DateTime dt = Convert.ToDateTime(_General.GetDataField(DtRx, "Written_Date", i), _General.Culture);
                         if (dt.Year < 1900)
                            throw new Exception("Invalid Rx WrittenDate..!!");

                        PatDetails.DispensingRecord.DateWritten = dt.ToString("yyyyMMdd");
                        dt = Convert.ToDateTime(_General.GetDataField(DtRx, "Fill_Date", i), _General.Culture);
                        if (dt.Year < 1900)
                            throw new Exception("Invalid Rx FillDate..!!");
                        PatDetails.DispensingRecord.DateFilled = dt.ToString("yyyyMMdd");

                        // Refills authorized is the sum of RxRefillID and Refills, formatted with
                        // no decimals. For example, RxRefillID "2" and Refills "3" give "5". Both
                        // columns must parse as decimals, or the conversion throws.
                        PatDetails.DispensingRecord.RefillsAuthorized = string.Format("{0:0}", Convert.ToDecimal(_General.GetDataField(DtRx, "RxRefillID", i).Trim()) + Convert.ToDecimal((_General.GetDataField(DtRx, "Refills", i).Trim())));
                        // The refill number is RxRefillID parsed as a 32-bit integer, so a value
                        // with a fractional part throws here.
                        PatDetails.DispensingRecord.RefillNumber = Convert.ToInt32(_General.GetDataField(DtRx, "RxRefillID", i).Trim()).ToString();

                        // The compound flag is read straight from the DataRow by column name. A
                        // compound drug gets qualifier "06" and a product ID made by prefixing
                        // "99999".
                        if (DtRx.Rows[i]["compound_drug"].ToString() == "1")
                        {
                            string ndcid;
                            ndcid = _General.GetDataField(DtRx, "NDC_ProductID", i).Replace("-", "").Trim();
                            // Dashes are removed from the NDC. A value of 11 or more characters
                            // keeps the six characters starting at index 5; for example,
                            // 12345-6789-01 becomes 12345678901, which gives 678901 and a product
                            // ID of 99999678901. An empty or shorter NDC uses the fixed fallback
                            // "123456".
                            if (ndcid == "")
                                ndcid = "123456";
                            else if (ndcid.Length >= 11)
                                ndcid = ndcid.Substring(5, 6).Trim();
                            else
                                ndcid = "123456";

                            PatDetails.DispensingRecord.ProductIDQualifier = "06";
                            PatDetails.DispensingRecord.ProductID = "99999" + ndcid;
                        }
                        else
                        {
                            // A non-compound drug sends its NDC with the dashes removed under
                            // qualifier "01".
                            PatDetails.DispensingRecord.ProductIDQualifier = "01";
                            PatDetails.DispensingRecord.ProductID = _General.GetDataField(DtRx, "NDC_ProductID", i).Replace("-", "");
                        }

                        PatDetails.DispensingRecord.QuantityDispensed = _General.GetDataField(DtRx, "QtyFilled", i);
                        PatDetails.DispensingRecord.DaysSupply = _General.GetDataField(DtRx, "Days", i).Trim();

                        // Units of measure map 124, 126 and 125 to 01, 02 and 03. Unlike the other
                        // mappings here, any other value becomes an empty string rather than "99".
                        Str = _General.GetDataField(DtRx, "Unit_Of_Measure", i).Trim();
                        switch (Str)
                        {
                            case "124":
                                Str = "01";
                                break;
                            case "126":
                                Str = "02";
                                break;
                            case "125":
                                Str = "03";
                                break;
                            default:
                                Str = "";
                                break;
                        }
                        PatDetails.DispensingRecord.DrugDosageUnitsCode = Str;
                        // Prescription origin maps 177 through 180 to the codes noted on each
                        // case. Any other value, including an empty one, becomes "99".
                        Str = _General.GetDataField(DtRx, "Rx_Origin", i).Trim();
                        switch (Str)
                        {
                            case "179":
                                Str = "05";//Verbal
                                break;
                            case "180":
                                Str = "04";//Telephone or Call in
                                break;
                            case "178":
                                Str = "02";//Facimile
                                break;
                            case "177":
                                Str = "01";//Paper
                                break;
                            default:
                                Str = "99";
                                break;
                        }
                        PatDetails.DispensingRecord.TransmissionFormofRxOriginCode = Str;

                        // A PendingStatus of "2" marks the fill as "01". Otherwise
                        // Rx_PartialFillHistory is checked for a completed partial fill on this
                        // RecordID: a match gives "02", and no match gives "00".
                        if (_General.GetDataField(DtRx, "PendingStatus", i) == "2")
                        {
                            PatDetails.DispensingRecord.PartialFillIndicator = "01";
                            
                        }
                        else
                        {
                            DataTable dtIsPartial = gen.ReturnDataTable("Select * from Rx_PartialFillHistory where ispartialcompleted=1 and RxID = " + _General.GetDataField(DtRx, "RecordID", i));
                            if (dtIsPartial.Rows.Count > 0)
                            {
                                PatDetails.DispensingRecord.PartialFillIndicator = "02";
                            }
                            else
                            {
                                PatDetails.DispensingRecord.PartialFillIndicator = "00";
                            }
                        }

                        // put pharmacist state id
                        DtPhamacistDet = gen.ReturnDataTable("Select  state_license from rx_user where recordid in (select createdby from rx_process where recordid in (" + _General.GetDataField(DtRx, "recordid", i).Trim() + "))");
                        PatDetails.DispensingRecord.PharmacistStateLicenseNumber = _General.GetDataField(DtPhamacistDet, "state_license", 0);

                        PatDetails.DispensingRecord.PharmacistNPI = "";
                        string AutoGenerateClaimResponse = "0";
                        // This read is wrapped so that a failure leaves the default "0" in place
                        // and does not stop the request.
                        try
                        {
                            AutoGenerateClaimResponse = _General.GetDataField(DtRx, "AutoGenerateClaimResponse", i).Trim();
                        }
                        catch
                        {
                        }
                        // A Plan_ID of "0" or empty gives payment type "01". Otherwise the plan
                        // name is checked first: "medicaid" gives "02" and "medicare" gives "03".
                        // Only after that does an IsWorkmen flag of "1" give "06", so a Medicaid
                        // plan flagged as a workers' claim still reports "02". Everything else
                        // gives "04".
                        Str = _General.GetDataField(DtRx, "Plan_ID", i).Trim();
                        if (Str == "0" || Str == "")
                        {
                            PatDetails.DispensingRecord.PaymentType = "01";
                        }
                        else
                        {
                            Str = _General.GetDataField(DtRx, "Plan", i).Trim();
                            if (Str.ToLower().Trim() == "medicaid")
                            {
                                PatDetails.DispensingRecord.PaymentType = "02";
                            }
                            else if (Str.ToLower().Trim() == "medicare")
                            {
                                PatDetails.DispensingRecord.PaymentType = "03";
                            }
                            //Payment type value to be 06 if it is a workmen cliam
                            else if (_General.GetDataField(DtRx, "IsWorkmen", i) == "1")
                            {
                                PatDetails.DispensingRecord.PaymentType = "06";
                            }
                            else
                            {
                                PatDetails.DispensingRecord.PaymentType = "04";
                            }
                        }

                        // The sold date is always the same as the fill date.
                        PatDetails.DispensingRecord.DateSold = PatDetails.DispensingRecord.DateFilled;

                        PatDetails.DispensingRecord.RxNormProductQualifier = "";
                        PatDetails.DispensingRecord.RxNormCode = "";
                        PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = "";
                        PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = "";
                        PatDetails.DispensingRecord.QuantityPrescribed = "";

                        // This counts the dispensing segment in both totals.
                        TPSegmentCount = TPSegmentCount + 1;
                        TTSegmentCount = TTSegmentCount + 1;

                        if (_General.GetDataField(DtRx, "Compound_Drug", i) == "1")
                        {
                            DtDrugCmpd = gen.ReturnDataTable("Select * from Rx_Drugcmddtl where RefRecordID = " + _General.GetDataField(DtRx, "DrugId", i).Trim());
                            // Only ingredients whose joined drug is in control class 2 through 6
                            // are kept, so the array can be shorter than the full ingredient list.
                            // Rows are ordered by quantity, largest first, with a null quantity
                            // treated as 0. As a result, sequence number 1 is the largest-quantity
                            // ingredient.
                            DtDrugCmpdCost = gen.ReturnDataTable("Select d.control_class,d.Unit_Of_Measure,* from Rx_DrugCmdDtlCost c left outer join rx_drug d on d.recordid=c.DrugId where d.Control_Class in (2,3,4,5,6) and c.RefRecordID = " + _General.GetDataField(DtRx, "DrugId", i).Trim() + " order by convert(float, isnull(c.Quantity,0)) desc ");
                            PatDetails.ArrCDIDetails = new CDIDetails[DtDrugCmpdCost.Rows.Count];
                            for (int j = 0; j < DtDrugCmpdCost.Rows.Count; j++)
                            {
                                // Each ingredient gets a new CDIDetails, which is stored in
                                // ArrCDIDetails[j]. PatDetails.CDIDetails ends up holding only the
                                // last one.
                                PatDetails.CDIDetails = new CDIDetails( this.FieldSeperator, this.SegmentSeperator);
                                //Cmpd Drug Info
                                PatDetails.CDIDetails.CompoundDrugIngredientSequenceNo = (j + 1).ToString();
                                // Ingredients always use the NDC qualifier "01". Their NDC is sent
                                // as stored and trimmed, without removing dashes.
                                PatDetails.CDIDetails.ProductIDQualifier = "01"; //NDC 
                                PatDetails.CDIDetails.ProductID = DtDrugCmpdCost.Rows[j]["NDC_productID"].ToString().Trim();
                                PatDetails.CDIDetails.ComponentIngredientQuantity = DtDrugCmpdCost.Rows[j]["Quantity"].ToString().Trim();
                                // Ingredient units use the same 124/126/125 mapping as the
                                // dispensing record, and unmatched values become an empty string.
                                Str = DtDrugCmpdCost.Rows[j]["Unit_Of_Measure"].ToString().Trim();
                                switch (Str)
                                {
                                    case "124":
                                        Str = "01";
                                        break;
                                    case "126":
                                        Str = "02";
                                        break;
                                    case "125":
                                        Str = "03";
                                        break;
                                    default:
                                        Str = "";
                                        break;
                                }
                                PatDetails.CDIDetails.CompoundDrugDosageUnitsCode = Str;
                                PatDetails.ArrCDIDetails[j] = PatDetails.CDIDetails;
                                // Each ingredient adds one segment to both totals. For example,
                                // three qualifying ingredients add three.
                                TPSegmentCount = TPSegmentCount + 1;
                                TTSegmentCount = TTSegmentCount + 1;
                            }
                        }
                        else
                        {
                            // A null array marks a non-compound row, so it has no ingredient
                            // entries.
                            PatDetails.ArrCDIDetails = null;
                        }
                        // The serial-number, jurisdiction and pharmacist-name fields of the
                        // additional-information record always stay empty. Only the drop-off and
                        // pickup fields below are filled.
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

                        // Pickup details come first from a point-of-sale record that contains this
                        // RxId, has not been returned, and has a pickup ID. Single quotes in the
                        // RxId are doubled before it is placed in the SQL. Only the first matching
                        // sale is used.
                        DataTable dt1 = gen.ReturnDataTable("select Pickingup_Lname,Pickingup_Fname,Pickingup_IdQualifier,Pickingup_PatientID,Pickingup_Relationship,Pickingup_Identifier from pos_pos where isnull(pickingup_patientid,'') !='' and recordid in (select posid from pos_posdetail where RxID='" + _General.GetDataField(DtRx, "RxId", i).Trim().Replace("'", "''") + "' and ISNULL(ReturnStatus,0)!=1)");

                        if (dt1.Rows.Count > 0)
                        {
                              PatDetails.AIR.IDQualifierOfPersonDroppingOff = dt1.Rows[0]["Pickingup_IdQualifier"].ToString().Trim();
                              PatDetails.AIR.IDOfPersonDroppingOff = dt1.Rows[0]["Pickingup_PatientID"].ToString().Trim();
                              PatDetails.AIR.RelationshipOfPersonDroppingOff = dt1.Rows[0]["Pickingup_Relationship"].ToString().Trim();

                              PatDetails.AIR.LastNameOfPersonDroppingOff = dt1.Rows[0]["Pickingup_Lname"].ToString().Trim();
                              PatDetails.AIR.FirstNameOfPersonDroppingOff = dt1.Rows[0]["Pickingup_Fname"].ToString().Trim();

                              PatDetails.AIR.PickingUpIdentifierQualifier = dt1.Rows[0]["Pickingup_Identifier"].ToString().Trim();
                        }
                        else
                        {
                            // If no sale matches, the patient record's stored pickup details are
                            // used. The patient's own name stands in for the person's name.
                            dt1 = gen.ReturnDataTable("select Pickingup_IdQualifier,Pickingup_PatientID,Pickingup_Relationship,Pickingup_Identifier from RX_Patient where isnull(Pickingup_PatientID,'') !='' and RecordID ='" + _General.GetDataField(DtRx, "PatientID", i).Trim().Replace("'", "''") + "' ");

                            if (dt1.Rows.Count > 0)
                            {
                                PatDetails.AIR.IDQualifierOfPersonDroppingOff = dt1.Rows[0]["Pickingup_IdQualifier"].ToString().Trim();
                                PatDetails.AIR.IDOfPersonDroppingOff = dt1.Rows[0]["Pickingup_PatientID"].ToString().Trim();
                                PatDetails.AIR.RelationshipOfPersonDroppingOff = dt1.Rows[0]["Pickingup_Relationship"].ToString().Trim();

                                PatDetails.AIR.LastNameOfPersonDroppingOff = PatDetails.Patient.LastName;
                                PatDetails.AIR.FirstNameOfPersonDroppingOff = PatDetails.Patient.FirstName;

                                PatDetails.AIR.PickingUpIdentifierQualifier = dt1.Rows[0]["Pickingup_Identifier"].ToString().Trim();
                            }
                            else
                            {
                                // With no pickup data anywhere, the patient is reported as their
                                // own drop-off person, with relationship "01" and identifier
                                // qualifier "01".
                                PatDetails.AIR.IDQualifierOfPersonDroppingOff = PatDetails.Patient.IDQualifier;
                                PatDetails.AIR.IDOfPersonDroppingOff = PatDetails.Patient.PatientID;
                                PatDetails.AIR.RelationshipOfPersonDroppingOff = "01";

                                PatDetails.AIR.LastNameOfPersonDroppingOff = PatDetails.Patient.LastName;
                                PatDetails.AIR.FirstNameOfPersonDroppingOff = PatDetails.Patient.FirstName;

                                PatDetails.AIR.PickingUpIdentifierQualifier = "01";
                            }
                        }

                        //Prescriber Info  
                        PatDetails.Prescriber.NPI = _General.GetDataField(DtRx, "NPI", i);
                        PatDetails.Prescriber.DEANumber = _General.GetDataField(DtRx, "DEA_Number", i);
                        PatDetails.Prescriber.DEANumberSuffix = "";
                        PatDetails.Prescriber.PrescriberStateLicenseNo = _General.GetDataField(DtRx, "State_License", i);
                        PatDetails.Prescriber.LastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrLName", i));
                        PatDetails.Prescriber.FirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrFName", i));
                        PatDetails.Prescriber.MiddleName = "";
                        PatDetails.Prescriber.Phone = _General.GetDataField(DtRx, "Office_Phone", i).Replace("-", "");
                        // Counts the prescriber segment, and the additional-information segment
                        // when it holds a value.
                        TPSegmentCount = TPSegmentCount + 1;
                        TTSegmentCount = TTSegmentCount + 1;
                        if (PatDetails.AIR.GetSegment(PatDetails.AIR.GetType()) != "")
                        {
                            TPSegmentCount = TPSegmentCount + 1;
                            TTSegmentCount = TTSegmentCount + 1;
                        }

                        // Storing the entry at index i fills the array sized before the loop.
                        this.PatientDetail[i] = PatDetails;
                    }

                    // The pharmacy trailer takes the accumulated count, which is then reset to 2.
                    // For example, starting at 2, one non-compound row with a non-empty
                    // additional-information segment gives 2 + 4 = 6.
                    this.PharmacyTrailer.DetailSegmentCount = (TPSegmentCount).ToString();
                    TPSegmentCount = 2;

                    // The trailer repeats the header's control number.
                    this.TransactionTrailer.TransactionControlNo = this.TransactionHeader.TransControlNo;
                    // The transaction count works the same way, starting at 5. In the same example
                    // it reaches 5 + 4 = 9 before resetting to 5.
                    this.TransactionTrailer.SegmentCount = (TTSegmentCount).ToString();
                    TTSegmentCount = 5;

                    // The segment objects filled above are handed to GenerateRequest with version
                    // "4.2A", and its string result is returned.
                    return GenerateRequest("4.2A", DirectoryPath, ref FilePrefix, IsSend);
                }
                else
                {


                    // In the zero-report branch, the transaction header and pharmacy header are
                    // built exactly as on the data path, from the same pharmacy row and lookup
                    // table.
                    this.TransactionHeader.VersionNo = "4.2A";
                    TransactionHeader.TransControlNo = TCNum;
                    TransactionHeader.TransType =_General.AddStringToLeft((1).ToString(), 2, "0");
                    TransactionHeader.ResponseID = "";
                    TransactionHeader.CreationDate = Today.ToString("yyyyMMdd");
                    TransactionHeader.CreationTime = Today.ToString("HHmm");
                    TransactionHeader.FileType = _General.ReadConfig("Environment");
                    TransactionHeader.RoutingNo = "";


                    this.InformationSource.UniqueID = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    this.InformationSource.SourceName = _General.GetDataField(Dtpharmacy, "Name", 0);
                    this.InformationSource.Message = "";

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

                    // The zero report carries exactly one placeholder patient entry.
                    PatientDetail = new PatientDetails[1];
                    PatDetails = new PatientDetails(this.FieldSeperator, this.SegmentSeperator);

                    #region " Patient "

                    PatDetails.Patient.PatientIdentifier = "";
                    PatDetails.Patient.IDQualifier = "";
                    PatDetails.Patient.PatientID = "";
                    PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier = "";
                    PatDetails.Patient.AdditionalPatientIDQualifier = "";
                    PatDetails.Patient.AdditionalID = "";

                    // The placeholder patient names are fixed literals. All other patient fields
                    // are left empty.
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

                    // Counts the zero report's patient segment.
                    TPSegmentCount = TPSegmentCount + 1;
                    TTSegmentCount = TTSegmentCount + 1;
                    #endregion

                    #region "DIspensing Record"

                    PatDetails.DispensingRecord.ReportingStatus = "";
                    PatDetails.DispensingRecord.PrescriptionNumber = "";
                    PatDetails.DispensingRecord._RXID = "";
                    PatDetails.DispensingRecord.DateWritten = "";
                    // Only the fill date, and the sold date copied from it, carry a value: today's
                    // server date. Every other dispensing field is empty.
                    PatDetails.DispensingRecord.DateFilled = Today.ToString("yyyyMMdd");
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
                    // This counts the zero report's dispensing segment.
                    TPSegmentCount = TPSegmentCount + 1;
                    TTSegmentCount = TTSegmentCount + 1;
                    #endregion

                    PatDetails.ArrCDIDetails = new CDIDetails[0];
                    PatDetails.CDIDetails = new CDIDetails(this.FieldSeperator, this.SegmentSeperator);
                    // The array ends as null, the same way a non-compound row does, so no
                    // ingredient segments are counted.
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

                    // The prescriber NPI is set to the literal string "<blankfield>". Every other
                    // prescriber field stays empty.
                    PatDetails.Prescriber.NPI = "<blankfield>";
                    PatDetails.Prescriber.DEANumber = "";
                    PatDetails.Prescriber.DEANumberSuffix = "";
                    PatDetails.Prescriber.PrescriberStateLicenseNo = "";
                    PatDetails.Prescriber.LastName = "";
                    PatDetails.Prescriber.FirstName = "";
                    PatDetails.Prescriber.MiddleName = "";
                    PatDetails.Prescriber.Phone = "";
                    // This counts the prescriber segment. The zero report does not count an
                    // additional-information segment, so it adds three segments in total.
                    TPSegmentCount = TPSegmentCount + 1;
                    TTSegmentCount = TTSegmentCount + 1;

                    PatientDetail[0] = PatDetails;

                    // Starting from 2 and 5, the zero report's trailers read 5 and 8 before the
                    // counters are reset.
                    this.PharmacyTrailer.DetailSegmentCount = (TPSegmentCount).ToString();
                    TPSegmentCount = 2;

                    this.TransactionTrailer.TransactionControlNo = this.TransactionHeader.TransControlNo;
                    this.TransactionTrailer.SegmentCount = (TTSegmentCount).ToString();
                    TTSegmentCount = 5;

                    return GenerateRequest("4.2A", DirectoryPath, ref FilePrefix, IsSend);

                    
                }

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                // These resets also run when an exception escapes, so a failed call cannot leave
                // inflated counts for the next request.
                TPSegmentCount = 2;
                TTSegmentCount = 5;
            }
        }

        #endregion

    }
}
