/*
 * Builds a version 4.2 void transaction for one prescription and returns whatever GenerateRequest
 * produces from it. It loads the Rx row from the live or history view, chosen by DeletedRx, along
 * with the RX_Master lookup table and the first pharmacy row. It then fills this partial class's
 * shared header, pharmacy, patient, dispensing, compound-ingredient and prescriber fields. Each
 * segment added increments TPSegmentCount and TTSegmentCount; their totals go into the pharmacy
 * and transaction trailers, and the counters are then reset to 2 and 5. When no matching
 * controlled-class Rx row exists, a single placeholder zero report record is built instead, and
 * any exception resets the counters before it is rethrown.
 */
using System;
using System.Data;

namespace GARLADOR.PMP
{
	public partial class PMBProcess
	{
        #region Version 4.2
        /// <summary>
        /// RxId selects the single RecordId to void, and DeletedRx picks the history view over the
        /// live one. FilePrefix, DirectoryPath and IsSend are not read here; they go straight to
        /// GenerateRequest, and FilePrefix is passed by ref so that call can change it for the
        /// caller.
        /// </summary>
        public string GenerateVoidRequest_42(long RxId, ref string FilePrefix,string DirectoryPath,bool IsSend,bool DeletedRx)
        {
            try
            {
                // The new unique id becomes the header's TransControlNo and is later copied into
                // the transaction trailer, so both ends of the output carry the same control
                // number.
                TCNum = gen.GenerateUniqueStringId();
                // The current time comes from the database server, not the local clock. The same
                // instant fills FDate, TDate and the header creation date and time, so all of them
                // agree.
                DateTime dt = Convert.ToDateTime(gen.ReturnDataTable("Select getdate()").Rows[0][0]);
                FDate = dt;
                TDate = dt;
                // The history view is used when DeletedRx is set and the live view otherwise. Both
                // filters keep only RxControlClass 2 through 7, so an Rx outside those classes
                // returns no rows and falls into the zero report branch. RecordId is aliased as
                // RxID for the later "RxId" field read.
                if(DeletedRx)
                    DtRx = gen.ReturnDataTable(@"Select Recordid as 'RxID', * from RXV_RxProcessingHistory Where RxControlClass in('2','3','4','5','6','7')  and  RecordId=" + RxId + "");
                else
                    DtRx = gen.ReturnDataTable(@"Select Recordid as 'RxID', * from RXV_RxProcessing Where RxControlClass in('2','3','4','5','6','7')  and  RecordId=" + RxId + "");
                // The whole RX_Master table is loaded once and used below as a lookup, by
                // RecordID, for state transmit codes and gender codes.
                DtMaster = gen.ReturnDataTable(@"Select * from RX_Master");
                // Only the first pharmacy row is fetched, and every pharmacy field below reads row
                // 0 of it.
                Dtpharmacy = gen.ReturnDataTable("Select top 1 * from Rx_Pharmacy");
                // Rows present means real void records are built; an empty result leads to the
                // zero report branch instead.
                if (DtRx.Rows.Count > 0)
                {
                    TransactionHeader.VersionNo = "4.2";
                    TransactionHeader.TransControlNo = TCNum;
                    // AddStringToLeft pads on the left with "0" to two characters, so "1" becomes
                    // "01"; ReportingStatus below is padded the same way.
                    TransactionHeader.TransType = _General.AddStringToLeft((1).ToString(), 2, "0");
                    TransactionHeader.ResponseID = "";
                    TransactionHeader.CreationDate = dt.ToString("yyyyMMdd");
                    // "HHmm" gives a 24-hour time without seconds; for example, 14:05:33 becomes
                    // "1405".
                    TransactionHeader.CreationTime = dt.ToString("HHmm");
                    // FileType comes from the Environment configuration setting, not from the
                    // database.
                    TransactionHeader.FileType = _General.ReadConfig("Environment");
                    TransactionHeader.RoutingNo = "";
                    TransactionHeader.SegmentTerminator = "#_seg_term_#";

                    // The information source id is the pharmacy phone with dashes removed; for
                    // example, "12-34" becomes "1234". The ZIP and phone fields below are stripped
                    // the same way.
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
                    // The pharmacy State column holds a key into RX_Master. SearchDataField
                    // matches it against RecordID and takes the TransmitCode column, with "" as
                    // the final argument.
                    PharmacyHeader.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(Dtpharmacy, "State", 0), "TransmitCode", "");
                    PharmacyHeader.ZIP = _General.GetDataField(Dtpharmacy, "Zip", 0).Replace("-", "");
                    PharmacyHeader.Phone = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    PharmacyHeader.ContactName = _General.GetDataField(Dtpharmacy, "ContactName", 0);
                    PharmacyHeader.ChainSiteID = "";


                    // The array is sized to the Rx row count, so each row fills exactly one slot
                    // at index i.
                    PatientDetail = new PatientDetails[DtRx.Rows.Count];
                    // ValueOfPatientQualifier is reused as scratch space for every code mapping in
                    // the loop. Each mapping must therefore read its own source field into it
                    // before its switch.
                    string ValueOfPatientQualifier = "";
                    DataTable dtPartialFillHistory;
                    DateTime sd;
                    for (int i = 0; i < DtRx.Rows.Count; i++)
                    {
                        ValueOfPatientQualifier = "";
                        PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);
                        PatDetails.Patient.PatientIdentifier = "";
                        // The stored qualifier is trimmed and lowercased, then mapped: listed
                        // values become fixed two-digit codes, blank stays blank, and any other
                        // value becomes "99". For example, "324" gives "02" and "999" gives "99".
                        ValueOfPatientQualifier = _General.GetDataField(DtRx, "PatientIDQaulifier", i).Trim().ToLower();
                        switch (ValueOfPatientQualifier)
                        {
                            case "123":
                                ValueOfPatientQualifier = "01";
                                break;
                            case "324":
                                ValueOfPatientQualifier = "02";
                                break;
                            case "325":
                                ValueOfPatientQualifier = "05";
                                break;
                            case "121":
                                ValueOfPatientQualifier = "06";
                                break;
                            case "120":
                                ValueOfPatientQualifier = "07";
                                break;
                            case "331":
                                ValueOfPatientQualifier = "08";
                                break;
                            case "":
                                ValueOfPatientQualifier = "";
                                break;
                            default:
                                ValueOfPatientQualifier = "99";
                                break;
                        }
                        PatDetails.Patient.IDQualifier = ValueOfPatientQualifier;
                        // PatientID is always taken from the SocialSecurityNo column, whichever
                        // qualifier was chosen above.
                        PatDetails.Patient.PatientID = _General.GetDataField(DtRx, "SocialSecurityNo", i);
                        PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier = "";
                        PatDetails.Patient.AdditionalPatientIDQualifier = "";
                        PatDetails.Patient.AdditionalID = "";
                        // Names pass through RemoveSpecialCharac before they are stored; the
                        // prescriber names below are handled the same way.
                        PatDetails.Patient.LastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "LName", i));
                        PatDetails.Patient.FirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "FName", i));
                        PatDetails.Patient.MiddleName = "";
                        PatDetails.Patient.NamePrefix = "";
                        PatDetails.Patient.NameSuffix = "";
                        PatDetails.Patient.AddressInformation1 = _General.GetDataField(DtRx, "Address", i);
                        PatDetails.Patient.AddressInformation2 = "";
                        PatDetails.Patient.City = _General.GetDataField(DtRx, "CITY", i);
                        // The patient state key is resolved through RX_Master to its TransmitCode,
                        // exactly as the pharmacy state is.
                        PatDetails.Patient.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "State", i), "TransmitCode", "");
                        PatDetails.Patient.ZIP = _General.GetDataField(DtRx, "ZIP", i);
                        PatDetails.Patient.Phone = _General.GetDataField(DtRx, "Phone", i).Replace("-", "");
                        // The date of birth is parsed with _General.Culture, not the thread
                        // culture. An unparseable value throws, and a year before 1900 throws
                        // explicitly. Either way the exception leaves through the outer catch, and
                        // no request is generated for this call.
                        PatDetails.Patient._DOB = Convert.ToDateTime(_General.GetDataField(DtRx, "DOB", i), _General.Culture);
                        if (PatDetails.Patient._DOB.Year < 1900)
                            throw new Exception("Invalid Date of Birth..!!");
                        PatDetails.Patient.DATEOFBIRTH = PatDetails.Patient._DOB.ToString("yyyyMMdd");
                        // The gender key is looked up in RX_Master's Code column and compared
                        // case-insensitively with MALE and FEMALE. Any other result, including an
                        // empty lookup, gives "U". The lookup is repeated in the else-if branch.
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
                        // SpeciesCode is fixed at "01" for every real record.
                        PatDetails.Patient.SpeciesCode = "01";
                        // LocationCode follows the same pattern as the patient qualifier: listed
                        // values map to fixed codes, blank stays blank, and anything else gives
                        // "99". For example, "75" gives "03".
                        ValueOfPatientQualifier = _General.GetDataField(DtRx, "LocationCode", i).Trim();
                        switch (ValueOfPatientQualifier)
                        {
                            case "73":
                                ValueOfPatientQualifier = "01";
                                break;
                            case "74":
                                ValueOfPatientQualifier = "02";
                                break;
                            case "75":
                                ValueOfPatientQualifier = "03";
                                break;
                            case "76":
                                ValueOfPatientQualifier = "04";
                                break;
                            case "77":
                                ValueOfPatientQualifier = "05";
                                break;
                            case "78":
                                ValueOfPatientQualifier = "06";
                                break;
                            case "":
                                ValueOfPatientQualifier = "";
                                break;
                            default:
                                ValueOfPatientQualifier = "99";
                                break;
                        }
                        PatDetails.Patient.PatientLocationCode = ValueOfPatientQualifier;
                        PatDetails.Patient.Country = "";
                        PatDetails.Patient.NameofAnimal = "";
                        // Each patient segment adds one to both the pharmacy-level and the
                        // transaction-level counter. Dispensing segments, each compound ingredient
                        // and prescriber segments do the same, while the AIR fields add nothing.
                        TPSegmentCount++; TTSegmentCount++;

                        // Every record built in this branch carries the Void reporting status,
                        // with its enum value padded to two digits.
                        PatDetails.DispensingRecord.ReportingStatus = _General.AddStringToLeft(((int)ReportingStatus.Void).ToString(), 2, "0");
                        PatDetails.DispensingRecord.PrescriptionNumber = _General.GetDataField(DtRx, "RxPrintID", i).Trim();
                        // _RXID reads the RxID alias created in the Rx query.
                        PatDetails.DispensingRecord._RXID = _General.GetDataField(DtRx, "RxId", i).Trim();                      
                        // The written and fill dates follow the same rule as the date of birth:
                        // they are parsed with _General.Culture, rejected if before 1900, and
                        // formatted as yyyyMMdd.
                        sd = Convert.ToDateTime(_General.GetDataField(DtRx, "Written_Date", i), _General.Culture);
                        if (sd.Year < 1900)
                            throw new Exception("Invalid Rx WrittenDate..!!");
                        PatDetails.DispensingRecord.DateWritten = sd.ToString("yyyyMMdd");
                        sd = Convert.ToDateTime(_General.GetDataField(DtRx, "Fill_Date", i), _General.Culture);
                        if (sd.Year < 1900)
                            throw new Exception("Invalid Rx FillDate..!!");
                        PatDetails.DispensingRecord.DateFilled = sd.ToString("yyyyMMdd");
                        // Refills authorized is the current refill number plus the remaining
                        // refills; for example, RxRefillID "2" and Refills "3" give "5". Both
                        // values must parse as decimals, so a blank value throws.
                        PatDetails.DispensingRecord.RefillsAuthorized = string.Format("{0:0}", (Convert.ToDecimal(_General.GetDataField(DtRx, "RxRefillID", i).Trim()) + Convert.ToDecimal(_General.GetDataField(DtRx, "Refills", i).Trim())));
                        PatDetails.DispensingRecord.RefillNumber = Convert.ToInt32(_General.GetDataField(DtRx, "RxRefillID", i).Trim()).ToString(); ;

                        PatDetails.DispensingRecord.ProductIDQualifier = "01";
                        // The product id is the NDC with dashes removed, and its qualifier is
                        // fixed at "01".
                        PatDetails.DispensingRecord.ProductID = _General.GetDataField(DtRx, "NDC_ProductID", i).Replace("-", "");
                        // The quantity is passed through as stored and is not trimmed, unlike the
                        // days supply below.
                        PatDetails.DispensingRecord.QuantityDispensed = _General.GetDataField(DtRx, "QtyFilled", i);
                        PatDetails.DispensingRecord.DaysSupply = _General.GetDataField(DtRx, "Days", i).Trim();
                        // The unit mapping has no "99" fallback: only the three listed values map,
                        // and anything else, including blank, gives an empty code. The same
                        // mapping is repeated for compound ingredients below.
                        ValueOfPatientQualifier = _General.GetDataField(DtRx, "Unit_Of_Measure", i).Trim();
                        switch (ValueOfPatientQualifier)
                        {
                            case "124":
                                ValueOfPatientQualifier = "01";
                                break;
                            case "126":
                                ValueOfPatientQualifier = "02";
                                break;
                            case "125":
                                ValueOfPatientQualifier = "03";
                                break;
                            default:
                                ValueOfPatientQualifier = "";
                                break;
                        }
                        PatDetails.DispensingRecord.DrugDosageUnitsCode = ValueOfPatientQualifier;
                        // The Rx origin mapping has no blank case, so a blank Rx_Origin falls to
                        // the default and becomes "99"; for example, "178" gives "02".
                        ValueOfPatientQualifier = _General.GetDataField(DtRx, "Rx_Origin", i).Trim();
                        switch (ValueOfPatientQualifier)
                        {
                            case "179":
                                ValueOfPatientQualifier = "05";
                                break;
                            case "180":
                                ValueOfPatientQualifier = "04";
                                break;
                            case "178":
                                ValueOfPatientQualifier = "02";
                                break;
                            case "177":
                                ValueOfPatientQualifier = "01";
                                break;
                            default:
                                ValueOfPatientQualifier = "99";
                                break;
                        }
                        PatDetails.DispensingRecord.TransmissionFormofRxOriginCode = ValueOfPatientQualifier;

                        // The partial fill indicator is decided in order. A PendingStatus of
                        // exactly "2" (not trimmed) gives "01" without any history query.
                        // Otherwise, a completed partial-fill history row gives "02", and no such
                        // row gives "00".
                        if (_General.GetDataField(DtRx, "PendingStatus", i) == "2")
                        {
                            PatDetails.DispensingRecord.PartialFillIndicator = "01";
                        }
                        else
                        {                            
                            // The history query is keyed by the current row's RecordID, and only
                            // rows with ispartialcompleted=1 count.
                            dtPartialFillHistory = gen.ReturnDataTable("Select * from Rx_PartialFillHistory where ispartialcompleted=1 and RxID = " + _General.GetDataField(DtRx, "RecordID", i));
                            if (dtPartialFillHistory.Rows.Count > 0)
                            {
                                //Partial                              
                                PatDetails.DispensingRecord.PartialFillIndicator = "02";
                            }
                            else
                            {
                                //Not a Partial
                                
                                PatDetails.DispensingRecord.PartialFillIndicator = "00";
                                
                            }
                        }                        

                        DataTable dtt;
                        // The pharmacist license is found by following the Rx process record's
                        // createdby to rx_user. Only row 0 of the result is used, so when several
                        // users match, the first row returned wins.
                        dtt = gen.ReturnDataTable(@"Select  state_license from rx_user where recordid in (select createdby from rx_process where recordid in (" + _General.GetDataField(DtRx, "recordid", i).Trim() + "))");
                        PatDetails.DispensingRecord.PharmacistStateLicenseNumber = _General.GetDataField(dtt, "state_license", 0);
                        // The pharmacist NPI is always left blank on these records.
                        PatDetails.DispensingRecord.PharmacistNPI = "";
                        string AutoGenerateClaimResponse = "0";
                        try
                        {
                            AutoGenerateClaimResponse = _General.GetDataField(DtRx, "AutoGenerateClaimResponse", i).Trim();
                        }
                        catch
                        {
                        }
                        // A Plan_ID of "0" or blank gives PaymentType "01". Otherwise the plan
                        // name is checked case-insensitively: medicaid gives "02" and medicare
                        // gives "03". Next, IsWorkmen "1" gives "06", and anything else gives
                        // "04". Because the name checks come first, a medicaid plan flagged as
                        // workmen still gives "02".
                        ValueOfPatientQualifier = _General.GetDataField(DtRx, "Plan_ID", i).Trim();
                        if (ValueOfPatientQualifier == "0" || ValueOfPatientQualifier == "")
                        {
                            PatDetails.DispensingRecord.PaymentType = "01";
                        }
                        else
                        {
                            ValueOfPatientQualifier = _General.GetDataField(DtRx, "Plan", i).Trim();
                            if (ValueOfPatientQualifier.ToLower().Trim() == "medicaid")
                            {
                                PatDetails.DispensingRecord.PaymentType = "02";
                            }
                            else if (ValueOfPatientQualifier.ToLower().Trim() == "medicare")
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
                        // DateSold copies the already formatted DateFilled, so both hold the same
                        // yyyyMMdd value.
                        PatDetails.DispensingRecord.DateSold = PatDetails.DispensingRecord.DateFilled;
                        PatDetails.DispensingRecord.RxNormProductQualifier = "";
                        PatDetails.DispensingRecord.RxNormCode = "";
                        PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = "";
                        PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = "";
                        TPSegmentCount++; TTSegmentCount++;
                        // Only rows whose Compound_Drug is exactly "1" get ingredient segments;
                        // every other row gets a null ingredient array.
                        if (_General.GetDataField(DtRx, "Compound_Drug", i) == "1")
                        {
                            DtDrugCmpd = gen.ReturnDataTable("Select * from Rx_Drugcmddtl where RefRecordID = " + _General.GetDataField(DtRx, "DrugId", i).Trim());
                            // Ingredient rows come from the cost table joined to rx_drug. Because
                            // the WHERE clause tests d.Control_Class in 2 through 6, ingredients
                            // with no matching drug or another class are dropped. The rest are
                            // ordered by quantity descending, with null treated as 0.
                            DtDrugCmpdCost = gen.ReturnDataTable(@"Select d.control_class,d.Unit_Of_Measure,* from Rx_DrugCmdDtlCost c left outer join rx_drug d on d.recordid=c.DrugId where d.Control_Class in (2,3,4,5,6) and c.RefRecordID = " + _General.GetDataField(DtRx, "DrugId", i).Trim() + " order by convert(float, isnull(c.Quantity,0)) desc ");
                            // The array is sized to the filtered ingredient rows, so a compound
                            // with no qualifying ingredients gets an empty array rather than null.
                            PatDetails.ArrCDIDetails = new CDIDetails[DtDrugCmpdCost.Rows.Count];
                            for (int j = 0; j < DtDrugCmpdCost.Rows.Count; j++)
                            {
                                PatDetails.CDIDetails = new CDIDetails(FieldSeperator, SegmentSeperator);
                                // Sequence numbers start at 1 and follow the descending quantity
                                // order, so the ingredient with the largest quantity is "1".
                                PatDetails.CDIDetails.CompoundDrugIngredientSequenceNo = (j + 1).ToString();
                                PatDetails.CDIDetails.ProductIDQualifier = "01";
                                PatDetails.CDIDetails.ProductID = DtDrugCmpdCost.Rows[j]["NDC_productID"].ToString().Trim();
                                PatDetails.CDIDetails.ComponentIngredientQuantity = DtDrugCmpdCost.Rows[j]["Quantity"].ToString().Trim();
                                // Ingredient units use the same three-value mapping as the main
                                // record, with empty for anything unlisted.
                                ValueOfPatientQualifier = DtDrugCmpdCost.Rows[j]["Unit_Of_Measure"].ToString().Trim();
                                switch (ValueOfPatientQualifier)
                                {
                                    case "124":
                                        ValueOfPatientQualifier = "01";
                                        break;
                                    case "126":
                                        ValueOfPatientQualifier = "02";
                                        break;
                                    case "125":
                                        ValueOfPatientQualifier = "03";
                                        break;
                                    default:
                                        ValueOfPatientQualifier = "";
                                        break;
                                }
                                PatDetails.CDIDetails.CompoundDrugDosageUnitsCode = ValueOfPatientQualifier;
                                // Each ingredient is stored in slot j. PatDetails.CDIDetails is
                                // left pointing at the last ingredient built.
                                PatDetails.ArrCDIDetails[j] = PatDetails.CDIDetails;
                                TPSegmentCount++; TTSegmentCount++;
                            }
                        }
                        else
                        {
                            // Non-compound records carry a null ingredient array.
                            PatDetails.ArrCDIDetails = null;
                        }

                        // All AIR fields are blank, and no segment is counted for them.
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

                        // Prescriber values are read directly from the Rx row; the office phone
                        // has its dashes removed.
                        PatDetails.Prescriber.NPI = _General.GetDataField(DtRx, "NPI", i);
                        PatDetails.Prescriber.DEANumber = _General.GetDataField(DtRx, "DEA_Number", i);
                        PatDetails.Prescriber.DEANumberSuffix = "";
                        PatDetails.Prescriber.PrescriberStateLicenseNo = _General.GetDataField(DtRx, "State_License", i);
                        PatDetails.Prescriber.LastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrLName", i));
                        PatDetails.Prescriber.FirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrFName", i));
                        PatDetails.Prescriber.MiddleName = "";
                        PatDetails.Prescriber.Phone = _General.GetDataField(DtRx, "Office_Phone", i).Replace("-", "");
                        TPSegmentCount++; TTSegmentCount++;
                        PatientDetail[i] = PatDetails;
                    }

                    // If TPSegmentCount starts at 2, the value it is reset to after each run, one
                    // non-compound Rx adds three segments for a DetailSegmentCount of "5". The
                    // same Rx with two ingredients gives "7".
                    PharmacyTrailer.DetailSegmentCount = TPSegmentCount.ToString();
                    // The counter is reset right after the trailer is filled, so the next call on
                    // this object counts from the same base.
                    TPSegmentCount = 2;

                    // The trailer control number is copied from the header, so the two always
                    // match.
                    TransactionTrailer.TransactionControlNo = TransactionHeader.TransControlNo;
                    TransactionTrailer.SegmentCount = TTSegmentCount.ToString();
                    // TTSegmentCount follows the same pattern: its total goes into the trailer,
                    // then it is reset to 5.
                    TTSegmentCount = 5;
                    // GenerateRequest is given the "4.2" version along with the fields filled
                    // above, so every header, detail and trailer field must be set before this
                    // call.
                    return GenerateRequest("4.2", DirectoryPath, ref FilePrefix, IsSend);
                }
                else//if no request available send report of zero
                {
                    // The zero report branch fills the header and pharmacy fields from the same
                    // sources as the branch above. It is used when the Rx query returned no rows.
                    TransactionHeader.VersionNo = "4.2";
                    TransactionHeader.TransControlNo = TCNum;
                    TransactionHeader.TransType = _General.AddStringToLeft((1).ToString(), 2, "0");
                    TransactionHeader.ResponseID = "";
                    TransactionHeader.CreationDate = dt.ToString("yyyyMMdd");
                    TransactionHeader.CreationTime = dt.ToString("HHmm");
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


                    // The zero report always holds exactly one placeholder record.
                    PatientDetail = new PatientDetails[1];
                    
                        PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);
                        PatDetails.Patient.PatientIdentifier = "";
                        PatDetails.Patient.IDQualifier = "";
                        PatDetails.Patient.PatientID = "";
                        PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier = "";
                        PatDetails.Patient.AdditionalPatientIDQualifier = "";
                        PatDetails.Patient.AdditionalID = "";
                        // The placeholder patient is named "Report" "Zero", and every other
                        // patient field is blank.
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
                        // The placeholder still counts as segments: patient, dispensing and
                        // prescriber, three in all.
                        TPSegmentCount++; TTSegmentCount++;

                        // ReportingStatus is blank here, so the zero report carries no Void
                        // status.
                        PatDetails.DispensingRecord.ReportingStatus = "";
                        PatDetails.DispensingRecord.PrescriptionNumber = "";
                        PatDetails.DispensingRecord._RXID = "";
                        PatDetails.DispensingRecord.DateWritten = "";
                        // DateFilled is set to the database time read at the start, and DateSold
                        // copies it below.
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
                        TPSegmentCount++; TTSegmentCount++;
                       
                            PatDetails.ArrCDIDetails = new CDIDetails[0];
                            PatDetails.CDIDetails = new CDIDetails(FieldSeperator, SegmentSeperator);
                            // The zero report ends with a null ingredient array, the same as a
                            // non-compound record.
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

                        // Prescriber NPI holds the literal "<blankfield>", while every other
                        // prescriber field is an empty string.
                        PatDetails.Prescriber.NPI = "<blankfield>";
                        PatDetails.Prescriber.DEANumber = "";
                        PatDetails.Prescriber.DEANumberSuffix = "";
                        PatDetails.Prescriber.PrescriberStateLicenseNo = "";
                        PatDetails.Prescriber.LastName = "";
                        PatDetails.Prescriber.FirstName = "";
                        PatDetails.Prescriber.MiddleName = "";
                        PatDetails.Prescriber.Phone = "";
                        TPSegmentCount++; TTSegmentCount++;
                        
                        // The single placeholder record is stored at index 0.
                        PatientDetail[0] = PatDetails;
                    

                    // The trailers are filled and the counters reset exactly as in the other
                    // branch. For example, starting from 2, the three placeholder segments give
                    // "5".
                    PharmacyTrailer.DetailSegmentCount = TPSegmentCount.ToString();
                    TPSegmentCount = 2;

                    TransactionTrailer.TransactionControlNo = TransactionHeader.TransControlNo;
                    TransactionTrailer.SegmentCount = TTSegmentCount.ToString();
                    TTSegmentCount = 5;
                    // Same GenerateRequest call as in the branch above, using the placeholder
                    // fields.
                    return GenerateRequest("4.2", DirectoryPath, ref FilePrefix, IsSend);
                }
            }
            catch (Exception ex)
            {
                // Any exception in the try block, such as a bad date or a failed numeric
                // conversion, resets both counters to their base values before it is rethrown.
                // This keeps the next call on this object from starting with counts left over from
                // a failed run.
                TPSegmentCount = 2;
                TTSegmentCount = 5;
                throw ex;
            }
            finally
            {
            }
        }
        #endregion
    }
}
