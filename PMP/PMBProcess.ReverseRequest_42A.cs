/*
 * Builds a version 4.2A report for one prescription record whose RxControlClass is 2 through 7,
 * then passes it to GenerateRequest along with the directory, the file prefix and the send flag.
 * The method reads the database server time, the prescription row, the whole RX_Master code table
 * and the first pharmacy row. From these it fills the header, pharmacy and per-patient objects
 * that the class holds as shared state. While it builds each segment it counts it in
 * TPSegmentCount and TTSegmentCount, then copies the counts into the trailers. If no row matches,
 * it builds a single "Zero Report" record instead. Every exit resets the counters to 2 and 5.
 */
using System;
using System.Linq;
using System.Data.OleDb;
using System.Net;
using System.Data;
using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
namespace GARLADOR.PMP
{
   public partial class PMBProcess
    {
        #region "42A"

        public string GenerateReverseRequest_42A(long RxId, ref string FilePrefix, string DirectoryPath, bool IsSend)
        {
            try
            {
                // The same control number goes into both the transaction header and the
                // transaction trailer, which ties the two together.
                TCNum = gen.GenerateUniqueStringId();
                DateTime PDate;
                // The creation date and time come from the database server clock through
                // getdate(), not from the local machine. The zero-report branch also uses this
                // value as its fill date.
                PDate = Convert.ToDateTime(gen.ReturnDataTable("Select getdate()").Rows[0][0]);
                FDate = PDate;
                TDate = PDate;

                // RxId is a long, so the query compares RecordId numerically. A RecordId outside
                // control classes 2 to 7, or one that does not exist, returns no rows and sends
                // control to the zero-report branch.
                DtRx = gen.ReturnDataTable("Select Recordid as 'RxID', * from RXV_RxProcessing Where RxControlClass in('2','3','4','5','6','7') " +
                                           " and  RecordId=" + RxId);

                // The whole RX_Master table is loaded once. SearchDataField then resolves stored
                // RecordIDs against it: states through the TransmitCode column and gender through
                // the Code column.
                DtMaster = gen.ReturnDataTable("Select * from RX_Master");
                // Only the first pharmacy row is used. Every pharmacy field below reads row 0.
                Dtpharmacy = gen.ReturnDataTable("Select top 1 * from Rx_Pharmacy");
                if (DtRx.Rows.Count > 0)
                {

                    TransactionHeader.VersionNo = "4.2A";
                    TransactionHeader.TransControlNo = TCNum;                  
                    // AddStringToLeft is called with the value 1, a width of 2 and the fill "0".
                    TransactionHeader.TransType = _General.AddStringToLeft((1).ToString(), 2, "0");
                    TransactionHeader.ResponseID = "";
                    TransactionHeader.CreationDate = PDate.ToString("yyyyMMdd");
                    TransactionHeader.CreationTime = PDate.ToString("HHmm");
                    // FileType is read from the "Environment" configuration key rather than fixed
                    // in code.
                    TransactionHeader.FileType = _General.ReadConfig("Environment");
                    TransactionHeader.RoutingNo = "";
                    TransactionHeader.SegmentTerminator = "#_seg_term_#";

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
                    // The pharmacy's State column holds an RX_Master RecordID. SearchDataField
                    // returns the TransmitCode of the matching row, and the last argument is an
                    // empty string.
                    PharmacyHeader.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(Dtpharmacy, "State", 0), "TransmitCode", "");
                    PharmacyHeader.ZIP = _General.GetDataField(Dtpharmacy, "Zip", 0).Replace("-", "");
                    PharmacyHeader.Phone = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    PharmacyHeader.ContactName = _General.GetDataField(Dtpharmacy, "ContactName", 0);
                    PharmacyHeader.ChainSiteID = "";
                    PharmacyHeader.LicenseNumber = _General.GetDataField(Dtpharmacy, "State_License_DPS", 0);

                    PatientDetail = new PatientDetails[DtRx.Rows.Count];
                    string sValue = "";
                    DataTable dtpharmacist;
                    for (int i = 0; i < DtRx.Rows.Count; i++)
                    {
                        sValue = "";
                        // A fresh PatientDetails is built for each row, using the class's field
                        // and segment separators. This keeps values from one row out of the next.
                        PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);
                        PatDetails.Patient.PatientIdentifier = "";

                        // The stored qualifier is mapped to a two-digit output code. For example,
                        // "324" becomes "02" and "121" becomes "06". An empty value stays empty,
                        // and any other value becomes "99".
                        sValue = _General.GetDataField(DtRx, "PatientIDQaulifier", i).Trim().ToLower();
                        switch (sValue)
                        {
                            case "123":
                                sValue = "01";
                                break;
                            case "324":
                                sValue = "02";
                                break;
                            case "325":
                                sValue = "05";
                                break;
                            case "121":
                                sValue = "06";
                                break;
                            case "120":
                                sValue = "07";
                                break;
                            case "331":
                                sValue = "08";
                                break;
                            case "":
                                sValue = "";
                                break;
                            default:
                                sValue = "99";
                                break;
                        }
                        PatDetails.Patient.IDQualifier = sValue;
                        // The patient ID is taken from the SocialSecurityNo column. The qualifier
                        // set just above describes this value.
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
                        // The date of birth is parsed with _General.Culture. A year before 1900
                        // throws, and the catch block then resets the counters and rethrows.
                        PatDetails.Patient._DOB = Convert.ToDateTime(_General.GetDataField(DtRx, "DOB", i), _General.Culture);
                        if (PatDetails.Patient._DOB.Year < 1900) throw new Exception("Invalid Date of Birth..!!");
                        PatDetails.Patient.DATEOFBIRTH = PatDetails.Patient._DOB.ToString("yyyyMMdd");

                        // The Gender column is resolved through RX_Master's Code column and
                        // compared without regard to case. "Male" gives M, "FEMALE" gives F, and
                        // anything else, including no match, gives U.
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

                        // The location code maps 73 through 78 to "01" through "06" in order, so
                        // "75" becomes "03". An empty value stays empty, and any other value
                        // becomes "99".
                        sValue = _General.GetDataField(DtRx, "LocationCode", i).Trim();
                        switch (sValue)
                        {
                            case "73":
                                sValue = "01";
                                break;
                            case "74":
                                sValue = "02";
                                break;
                            case "75":
                                sValue = "03";
                                break;
                            case "76":
                                sValue = "04";
                                break;
                            case "77":
                                sValue = "05";
                                break;
                            case "78":
                                sValue = "06";
                                break;
                            case "":
                                sValue = "";
                                break;
                            default:
                                sValue = "99";
                                break;
                        }
                        PatDetails.Patient.PatientLocationCode = sValue;
                        PatDetails.Patient.Country = "";
                        PatDetails.Patient.NameofAnimal = "";
                        // This counts the patient segment in both the pharmacy-level and
                        // transaction-level counters.
                        TPSegmentCount++;
                        TTSegmentCount++;
                        // The reporting status comes from the enum value ReportingStatus.Revise,
                        // padded on the left with "0" to a width of 2.
                        PatDetails.DispensingRecord.ReportingStatus = _General.AddStringToLeft(((int)ReportingStatus.Revise).ToString(), 2, "0"); ;
                        PatDetails.DispensingRecord.PrescriptionNumber = _General.GetDataField(DtRx, "RxPrintID", i).Trim();
                        PatDetails.DispensingRecord._RXID = _General.GetDataField(DtRx, "RxId", i).Trim();
                        // PDate is reused for each date parsed in this loop. It is no longer
                        // needed as the creation time, because the header has already captured
                        // that time.
                        PDate = Convert.ToDateTime(_General.GetDataField(DtRx, "Written_Date", i), _General.Culture);
                        // The written date and the fill date each go through the same check that
                        // the year is 1900 or later, as the date of birth does.
                        if (PDate.Year < 1900) throw new Exception("Invalid Rx WrittenDate..!!");
                        PatDetails.DispensingRecord.DateWritten = PDate.ToString("yyyyMMdd");
                        PDate = Convert.ToDateTime(_General.GetDataField(DtRx, "Fill_Date", i), _General.Culture);
                        if (PDate.Year < 1900) throw new Exception("Invalid Rx FillDate..!!");
                        PatDetails.DispensingRecord.DateFilled = PDate.ToString("yyyyMMdd");
                        // Refills authorized is the refill ID plus the remaining refills,
                        // formatted with no decimal places. For example, RxRefillID "1" and
                        // Refills "2" give "3".
                        PatDetails.DispensingRecord.RefillsAuthorized = string.Format("{0:0}", (Convert.ToDecimal(_General.GetDataField(DtRx, "RxRefillID", i).Trim()) + Convert.ToDecimal(_General.GetDataField(DtRx, "Refills", i).Trim())));

                        // Convert.ToInt32 on a string accepts only whole-number text. A value such
                        // as "1.0" throws a FormatException, which goes to the catch block.
                        PatDetails.DispensingRecord.RefillNumber = Convert.ToInt32(_General.GetDataField(DtRx, "RxRefillID", i).Trim()).ToString();
                        // For compounds, the product ID is rebuilt. Dashes are removed from the
                        // NDC. If the result has at least 11 characters, the six characters
                        // starting at index 5 are taken. Otherwise "123456" is used. The result is
                        // then prefixed with "99999". For example, "12345-6789-01" becomes
                        // "12345678901", then "678901", then "99999678901".
                        if (DtRx.Rows[i]["compound_drug"].ToString() == "1")
                        {

                            string ProdId = _General.GetDataField(DtRx, "NDC_ProductID", i).Replace("-", "").Trim();
                            if (ProdId == "")
                                ProdId = "123456";

                            if (ProdId.Length >= 11)
                                ProdId = ProdId.Substring(5, 6).Trim();
                            else
                                ProdId = "123456";

                            PatDetails.DispensingRecord.ProductIDQualifier = "06";
                            PatDetails.DispensingRecord.ProductID = "99999" + ProdId;
                        }
                        else
                        {
                            // For a product that is not a compound, the NDC is sent with only the
                            // dashes removed, under qualifier "01".
                            PatDetails.DispensingRecord.ProductIDQualifier = "01";
                            PatDetails.DispensingRecord.ProductID = _General.GetDataField(DtRx, "NDC_ProductID", i).Replace("-", "");
                        }
                        PatDetails.DispensingRecord.QuantityDispensed = _General.GetDataField(DtRx, "QtyFilled", i);
                        PatDetails.DispensingRecord.DaysSupply = _General.GetDataField(DtRx, "Days", i).Trim();

                        sValue = _General.GetDataField(DtRx, "Unit_Of_Measure", i).Trim();
                        switch (sValue)
                        {
                            case "124":
                                sValue = "01";
                                break;
                            case "126":
                                sValue = "02";
                                break;
                            case "125":
                                sValue = "03";
                                break;
                            default:
                                sValue = "";
                                break;
                        }
                        PatDetails.DispensingRecord.DrugDosageUnitsCode = sValue;

                        // The Rx origin maps 177 to "01". The other mapped values have their own
                        // comments below, and anything else becomes "99".
                        sValue = _General.GetDataField(DtRx, "Rx_Origin", i).Trim();
                        switch (sValue)
                        {
                            case "179":

                                sValue = "05"; //Electronic Data Interchange Authorization Code
                                break;
                            case "180":

                                sValue = "04"; //Facsimile Authorization Code
                                break;
                            case "178":
                                sValue = "02"; //02 telephone
                                break;
                            case "177":
                                sValue = "01";
                                break;
                            default:
                                sValue = "99";
                                break;
                        }
                        PatDetails.DispensingRecord.TransmissionFormofRxOriginCode = sValue;

                        // The order of checks matters here. A PendingStatus of "2" gives "01"
                        // without querying history. Otherwise, any completed entry in
                        // Rx_PartialFillHistory for this record gives "02", and no such entry
                        // gives "00".
                        if (_General.GetDataField(DtRx, "PendingStatus", i) == "2")
                        {
                            PatDetails.DispensingRecord.PartialFillIndicator = "01";
                        }
                        else
                        {
                            DataTable dt4 = gen.ReturnDataTable("Select * from Rx_PartialFillHistory where ispartialcompleted=1 and RxID = " + _General.GetDataField(DtRx, "RecordID", i));
                            if (dt4.Rows.Count > 0)
                            {
                                PatDetails.DispensingRecord.PartialFillIndicator = "02"; //Prescription is complete and last part of partial fill
                            }
                            else
                            {
                                PatDetails.DispensingRecord.PartialFillIndicator = "00";  //not a partial fill
                            }
                        }

                        // The pharmacist's state license comes from the rx_user who created the
                        // rx_process row whose RecordID equals this prescription's RecordID. If
                        // several rows match, only the first is used.
                        dtpharmacist = gen.ReturnDataTable("Select  state_license from rx_user where recordid in (select createdby from rx_process where recordid in (" + _General.GetDataField(DtRx, "recordid", i).Trim() + "))");
                        PatDetails.DispensingRecord.PharmacistStateLicenseNumber = _General.GetDataField(dtpharmacist, "state_license", 0);
                        PatDetails.DispensingRecord.PharmacistNPI = "";

                        #region "PAYMENT TYPE"
                        // The payment type is chosen in this order: a Plan_ID of "0" or empty
                        // gives "01". Otherwise, a plan named medicaid gives "02" and medicare
                        // gives "03". Otherwise, IsWorkmen "1" gives "06", and all remaining cases
                        // give "04". A Medicaid plan flagged for workers' compensation therefore
                        // still reports "02".
                        sValue = _General.GetDataField(DtRx, "Plan_ID", i).Trim();
                        if (sValue == "0" || sValue == "")
                        {
                            PatDetails.DispensingRecord.PaymentType = "01";
                        }
                        else
                        {
                            sValue = _General.GetDataField(DtRx, "Plan", i).Trim();
                            if (sValue.ToLower().Trim() == "medicaid")
                            {
                                PatDetails.DispensingRecord.PaymentType = "02";
                            }
                            else if (sValue.ToLower().Trim() == "medicare")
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
                        #endregion

                        // DateSold defaults to the fill date. A non-empty PickupDate replaces it
                        // with the pickup date, formatted as yyyyMMdd.
                        PatDetails.DispensingRecord.DateSold = PatDetails.DispensingRecord.DateFilled;
                        if (_General.GetDataField(DtRx, "PickupDate", i) != "")
                        {
                            PDate = Convert.ToDateTime(_General.GetDataField(DtRx, "PickupDate", i), _General.Culture);
                            PatDetails.DispensingRecord.DateSold = PDate.ToString("yyyyMMdd");
                        }
                        if (PatDetails.DispensingRecord.DateSold == "") PatDetails.DispensingRecord.DateSold = PatDetails.DispensingRecord.DateFilled;
                        PatDetails.DispensingRecord.RxNormProductQualifier = "";
                        PatDetails.DispensingRecord.RxNormCode = "";
                        PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = "";
                        PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = "";
                        // QuantityPrescribed is read from the QtyFilled column, the same column as
                        // QuantityDispensed.
                        PatDetails.DispensingRecord.QuantityPrescribed = _General.GetDataField(DtRx, "QtyFilled", i);
                        // This counts the dispensing segment in both counters.
                        TPSegmentCount++;
                        TTSegmentCount++;
                        if (_General.GetDataField(DtRx, "Compound_Drug", i) == "1")
                        {
                            DtDrugCmpd = gen.ReturnDataTable("Select * from Rx_Drugcmddtl where RefRecordID = " + _General.GetDataField(DtRx, "DrugId", i).Trim());

                            // The query loads only the ingredient cost rows whose drug has control
                            // class 2 through 6, sorted from the largest quantity down. Because
                            // sequence numbers come from the loop index plus one, the ingredient
                            // with the largest quantity is number 1.
                            DtDrugCmpdCost = gen.ReturnDataTable("Select d.control_class,d.Unit_Of_Measure,* from Rx_DrugCmdDtlCost c left outer join rx_drug d on d.recordid=c.DrugId where d.Control_Class in (2,3,4,5,6) and c.RefRecordID = " + _General.GetDataField(DtRx, "DrugId", i).Trim() + " order by convert(float, isnull(c.Quantity,0)) desc ");

                            // The array size matches the ingredient rows found. If a compound has
                            // no qualifying ingredients, the result is an empty array rather than
                            // null, and no ingredient segments are counted.
                            PatDetails.ArrCDIDetails = new CDIDetails[DtDrugCmpdCost.Rows.Count];
                            for (int k = 0; k < DtDrugCmpdCost.Rows.Count; k++)
                            {
                                PatDetails.CDIDetails = new CDIDetails(FieldSeperator, SegmentSeperator);
                                PatDetails.CDIDetails.CompoundDrugIngredientSequenceNo = (k + 1).ToString();
                                PatDetails.CDIDetails.ProductIDQualifier = "01";
                                PatDetails.CDIDetails.ProductID = DtDrugCmpdCost.Rows[k]["NDC_productID"].ToString().Trim();
                                PatDetails.CDIDetails.ComponentIngredientQuantity = DtDrugCmpdCost.Rows[k]["Quantity"].ToString().Trim();
                                sValue = DtDrugCmpdCost.Rows[k]["Unit_Of_Measure"].ToString().Trim();
                                switch (sValue)
                                {
                                    case "124":
                                        sValue = "01";
                                        break;
                                    case "126":
                                        sValue = "02";
                                        break;
                                    case "125":
                                        sValue = "03";
                                        break;
                                    default:
                                        sValue = "";
                                        break;
                                }
                                PatDetails.CDIDetails.CompoundDrugDosageUnitsCode = sValue;
                                // CDIDetails is replaced on every pass, so after the loop it holds
                                // only the last ingredient. The array keeps all of them.
                                PatDetails.ArrCDIDetails[k] = PatDetails.CDIDetails;
                                // Each ingredient adds one segment to both counters. For example,
                                // a compound with three qualifying ingredients adds 3.
                                TPSegmentCount++;
                                TTSegmentCount++;
                            }
                        }
                        else
                        {
                            // For drugs that are not compounds, the ingredient array is null
                            // rather than empty.
                            PatDetails.ArrCDIDetails = null;
                        }
                        // Every AIR field is cleared first. Fields that the pickup lookups below
                        // do not set, such as the serial numbers, jurisdiction and pharmacist
                        // names, stay empty.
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

                        DataTable dtPick;
                        // The first choice for the pickup person is a point-of-sale record that
                        // has a pickup ID and a line for this RxID that was not returned. Single
                        // quotes in the RxID are doubled so the value stays inside the SQL string
                        // literal. Only the first matching sale is used.
                        dtPick = gen.ReturnDataTable("select Pickingup_Lname,Pickingup_Fname,Pickingup_IdQualifier,Pickingup_PatientID,Pickingup_Relationship,Pickingup_Identifier from pos_pos where isnull(pickingup_patientid,'') !='' and recordid in (select posid from pos_posdetail where RxID='" + _General.GetDataField(DtRx, "RxId", i).Trim().Replace("'", "''") + "' and ISNULL(ReturnStatus,0)!=1)");
                        if (dtPick.Rows.Count > 0)
                        {
                            PatDetails.AIR.IDQualifierOfPersonDroppingOff = dtPick.Rows[0]["Pickingup_IdQualifier"].ToString().Trim();
                            PatDetails.AIR.IDOfPersonDroppingOff = dtPick.Rows[0]["Pickingup_PatientID"].ToString().Trim();
                            PatDetails.AIR.RelationshipOfPersonDroppingOff = dtPick.Rows[0]["Pickingup_Relationship"].ToString().Trim();
                            PatDetails.AIR.LastNameOfPersonDroppingOff = dtPick.Rows[0]["Pickingup_Lname"].ToString().Trim();
                            PatDetails.AIR.FirstNameOfPersonDroppingOff = dtPick.Rows[0]["Pickingup_Fname"].ToString().Trim();
                            PatDetails.AIR.PickingUpIdentifierQualifier = dtPick.Rows[0]["Pickingup_Identifier"].ToString().Trim();
                        }
                        else
                        {
                            // If no sale matches, the pickup fields are read from the patient
                            // record. This path uses the patient's own name as the name of the
                            // person dropping off.
                            dtPick = gen.ReturnDataTable("select Pickingup_IdQualifier,Pickingup_PatientID,Pickingup_Relationship,Pickingup_Identifier from RX_Patient where isnull(Pickingup_PatientID,'') !='' and RecordID ='" + _General.GetDataField(DtRx, "PatientID", i).Trim().Replace("'", "''") + "' ");
                            if (dtPick.Rows.Count > 0)
                            {
                                PatDetails.AIR.IDQualifierOfPersonDroppingOff = dtPick.Rows[0]["Pickingup_IdQualifier"].ToString().Trim();
                                PatDetails.AIR.IDOfPersonDroppingOff = dtPick.Rows[0]["Pickingup_PatientID"].ToString().Trim();
                                PatDetails.AIR.RelationshipOfPersonDroppingOff = dtPick.Rows[0]["Pickingup_Relationship"].ToString().Trim();
                                PatDetails.AIR.LastNameOfPersonDroppingOff = PatDetails.Patient.LastName;
                                PatDetails.AIR.FirstNameOfPersonDroppingOff = PatDetails.Patient.FirstName;
                                PatDetails.AIR.PickingUpIdentifierQualifier = dtPick.Rows[0]["Pickingup_Identifier"].ToString().Trim();
                            }
                            else
                            {
                                // If neither source has a pickup ID, the patient is reported as
                                // picking up their own prescription. The patient's ID and
                                // qualifier are used, and the identifier qualifier is "01".
                                PatDetails.AIR.IDQualifierOfPersonDroppingOff = PatDetails.Patient.IDQualifier;
                                PatDetails.AIR.IDOfPersonDroppingOff = PatDetails.Patient.PatientID;
                                PatDetails.AIR.RelationshipOfPersonDroppingOff = "01"; //self
                                PatDetails.AIR.LastNameOfPersonDroppingOff = PatDetails.Patient.LastName;
                                PatDetails.AIR.FirstNameOfPersonDroppingOff = PatDetails.Patient.FirstName;
                                PatDetails.AIR.PickingUpIdentifierQualifier = "01";
                            }
                        }
                        // The prescriber fields come straight from the prescription view row. Only
                        // the names are filtered and only the phone has dashes removed.
                        PatDetails.Prescriber.NPI = _General.GetDataField(DtRx, "NPI", i);
                        PatDetails.Prescriber.DEANumber = _General.GetDataField(DtRx, "DEA_Number", i);
                        PatDetails.Prescriber.DEANumberSuffix = "";
                        PatDetails.Prescriber.PrescriberStateLicenseNo = _General.GetDataField(DtRx, "State_License", i);
                        PatDetails.Prescriber.LastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrLName", i));
                        PatDetails.Prescriber.FirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrFName", i));
                        PatDetails.Prescriber.MiddleName = "";
                        PatDetails.Prescriber.Phone = _General.GetDataField(DtRx, "Office_Phone", i).Replace("-", "");
                        // Counts the prescriber segment, and the AIR segment when it holds a value.
                        TPSegmentCount++;
                        TTSegmentCount++;
                        if (PatDetails.AIR.GetSegment(PatDetails.AIR.GetType()) != "")
                        {
                            TPSegmentCount++;
                            TTSegmentCount++;
                        }
                        // The finished detail is stored at the same index as its source row, so
                        // the output order follows the order of DtRx rows.
                        PatientDetail[i] = PatDetails;
                    }
                    // If TPSegmentCount entered at 2, one non-compound row gives 2 + 1 (patient) +
                    // 1 (dispensing) + 1 (prescriber) = 5. It gives 6 if the AIR segment is
                    // non-empty.
                    PharmacyTrailer.DetailSegmentCount = TPSegmentCount.ToString();
                    // The counters are reset after being copied into the trailers and before
                    // GenerateRequest runs. This leaves them at their base values of 2 and 5 for
                    // the next call.
                    TPSegmentCount = 2;
                    TransactionTrailer.TransactionControlNo = TransactionHeader.TransControlNo;
                    TransactionTrailer.SegmentCount = TTSegmentCount.ToString();
                    TTSegmentCount = 5;
                    // The result of GenerateRequest is returned unchanged. Any exception it throws
                    // is still caught below and triggers the counter reset.
                    return GenerateRequest("4.2A", DirectoryPath, ref FilePrefix, IsSend);
                }
                else
                {

                    //Zero Report
                    TransactionHeader.VersionNo = "4.2A";
                    // This branch is reached when the prescription query returns no rows. It
                    // repeats the transaction header, information source and pharmacy header setup
                    // from the main branch, but it leaves SegmentTerminator untouched.
                    TransactionHeader.TransControlNo = TCNum;
                    TransactionHeader.TransType = _General.AddStringToLeft((1).ToString(), 2, "0");
                    TransactionHeader.ResponseID = "";
                    TransactionHeader.CreationDate = PDate.ToString("yyyyMMdd");
                    TransactionHeader.CreationTime = PDate.ToString("HHmm");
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


                    // Exactly one placeholder detail is produced, so the report always contains a
                    // single patient record.
                    PatientDetail = new PatientDetails[1];

                    PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);
                    PatDetails.Patient.PatientIdentifier = "";
                    PatDetails.Patient.IDQualifier = "";
                    PatDetails.Patient.PatientID = "";
                    PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier = "";
                    PatDetails.Patient.AdditionalPatientIDQualifier = "";
                    PatDetails.Patient.AdditionalID = "";
                    // The placeholder patient is named "Zero Report" through the last and first
                    // name fields, and every other patient field is empty.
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
                    // The placeholder still counts a patient segment and a dispensing segment,
                    // like a real record.
                    TPSegmentCount++;
                    TTSegmentCount++;




                    PatDetails.DispensingRecord.ReportingStatus = "";
                    PatDetails.DispensingRecord.PrescriptionNumber = "";
                    PatDetails.DispensingRecord._RXID = "";
                    PatDetails.DispensingRecord.DateWritten = "";
                    PatDetails.DispensingRecord.DateFilled = PDate.ToString("yyyyMMdd");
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
                    PatDetails.DispensingRecord.QuantityPrescribed = "";
                    TPSegmentCount++;
                    TTSegmentCount++;

                    // ArrCDIDetails ends as null, so the placeholder has no ingredient entries,
                    // the same as a record that is not a compound.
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

                    // The prescriber NPI is set to the literal text "<blankfield>", while every
                    // other prescriber field is an empty string.
                    PatDetails.Prescriber.NPI = "<blankfield>";
                    PatDetails.Prescriber.DEANumber = "";
                    PatDetails.Prescriber.DEANumberSuffix = "";
                    PatDetails.Prescriber.PrescriberStateLicenseNo = "";
                    PatDetails.Prescriber.LastName = "";
                    PatDetails.Prescriber.FirstName = "";
                    PatDetails.Prescriber.MiddleName = "";
                    PatDetails.Prescriber.Phone = "";
                    // Only the prescriber segment is added here. There is no AIR check in this
                    // branch, so TPSegmentCount goes from 2 to 5 when it starts at 2.
                    TPSegmentCount++;
                    TTSegmentCount++;
                    PatientDetail[0] = PatDetails;
                    // The trailers are filled and the counters reset in the same order as in the
                    // main branch.
                    PharmacyTrailer.DetailSegmentCount = TPSegmentCount.ToString();
                    TPSegmentCount = 2;
                    TransactionTrailer.TransactionControlNo = TransactionHeader.TransControlNo;
                    TransactionTrailer.SegmentCount = TTSegmentCount.ToString();
                    TTSegmentCount = 5;
                    return GenerateRequest("4.2A", DirectoryPath, ref FilePrefix, IsSend);
                }
                    
            }
            catch (Exception ex)
            {
                // If any step fails, such as a date before 1900 or a number that cannot be parsed,
                // the counters are reset to 2 and 5 before rethrowing. This keeps a partial count
                // from carrying into the next report.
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
