/*
 * Builds a version 4.2 controlled-substance dispensing report and hands the filled objects to
 * GenerateRequest, along with the directory, send flag and file prefix. GeneratePDMP_42 selects
 * the prescription rows that qualify for the chosen record ids and fill-date range. It also loads
 * the master lookup table and the first pharmacy row, then fills the instance's transaction
 * header, information source and pharmacy header. Each prescription becomes one PatientDetails
 * entry with patient, dispensing, optional compound-ingredient, additional-information and
 * prescriber parts, and internal lookup ids are mapped to report codes along the way. When no row
 * qualifies, a single placeholder entry is written instead. The shared TPSegmentCount and
 * TTSegmentCount fields collect segment totals for the trailers and are reset to 2 and 5 after
 * each run, whether it succeeds or fails.
 */
using System;
using System.Linq;
using System.Data;
using GlobalData;

namespace GARLADOR.PMP
{
    public partial class PMBProcess
    {
        /// <summary>
        /// Turns a comma-separated id string into a list for an SQL IN clause: each piece is
        /// trimmed and kept only if long.TryParse accepts it, so a leading sign such as "-3" is
        /// kept too, and the kept pieces are rejoined with commas. For " 12, abc,7 ," only 12 and 7
        /// are kept, giving "12,7". When nothing is kept, including for an empty input, "0" is
        /// returned so the IN list is never empty. A null argument throws at Split.
        /// </summary>
        private static string ToIdList(string ids)
        {
            string list = string.Join(",", ids.Split(',').Select(s => s.Trim()).Where(s => { long v; return long.TryParse(s, out v); }));
            return list == "" ? "0" : list;
        }

        /// <summary>
        /// Fills the report objects for the given selection and returns whatever GenerateRequest
        /// returns. SelectedRecordid is a comma-separated id list, and FromDate and ToDate bound
        /// the fill date by day. FilePrefix is passed by reference to GenerateRequest, so that call
        /// can change the caller's value; for one pharmacy state it also serves as the transaction
        /// control number. Any exception, such as a bad date of birth on a single row, aborts the
        /// whole report after the segment counters are reset.
        /// </summary>
        private string GeneratePDMP_42(string SelectedRecordid, DateTime FromDate, DateTime ToDate, bool IsSend, string DirectoryPath, ref string FilePrefix)
        {
            string GenData;

            try
            {
                // The pharmacy State field holds an RX_Master record id, as the TransmitCode
                // lookups below show. When it equals 266, the caller's FilePrefix becomes the
                // control number; otherwise a new unique id from gen is used.
                if (_General.GetDataField(Dtpharmacy, "State", 0) == "266")
                {
                    this.TCNum = FilePrefix; 
                }
                else
                {
                    this.TCNum = gen.GenerateUniqueStringId();
                }

            
                this.FDate = FromDate;
                this.TDate = ToDate;

                // Blank or whitespace-only selections become "0"; a null selection throws at Trim.
                if (SelectedRecordid.Trim() == "") SelectedRecordid = "0";

                DateTime dNow;

                // The creation stamp comes from the database server's clock via getdate(), not the
                // local machine. The zero-report fill date uses the same value.
                dNow = Convert.ToDateTime(gen.ReturnDataTable("Select getdate()").Rows[0][0]);
                //Get ExportRx Values In DataTable

                DtRx = gen.ReturnDataTable("Select Recordid as 'RxID', isnull(compound_drug,0) as compound_drug ,* from RXv_Process Where recordid in (" + ToIdList(SelectedRecordid) + ") and isnull(PendingStatus,0) not in (1,2) and convert(int,isnull(RXv_Process.rxstatus,'0')) in (1,3,5,8,9,10,13)  and  RxControlClass in('2','3','4','5','6','7') and  convert(datetime,convert(Varchar(50),fill_date,101))  between  convert(datetime,convert(Varchar(50),'" + FromDate.Date.ToString("MM/dd/yyyy") + "',101)) and convert(datetime,convert(Varchar(50),'" + ToDate.Date.ToString("MM/dd/yyyy") + "',101))  ");
                // DtRx, loaded just before, holds only rows whose id is in the cleaned list, whose
                // PendingStatus is not 1 or 2, whose rxstatus is 1, 3, 5, 8, 9, 10 or 13, and
                // whose control class is 2 through 7. Fill_date and both bounds are cut to
                // MM/dd/yyyy, so the BETWEEN is inclusive by whole day: a ToDate with a time of
                // 18:30 still includes every fill on that day. RX_Master is loaded whole because
                // many codes below are looked up in it by RecordID.
                DtMaster = gen.ReturnDataTable("Select * from RX_Master");
                // Only the first Rx_Pharmacy row is loaded, and every pharmacy field below reads
                // row 0 of it.
                Dtpharmacy = gen.ReturnDataTable("Select top 1 * from Rx_Pharmacy");



                // With at least one qualifying row, one detail entry is built per prescription;
                // otherwise the else branch writes one placeholder entry.
                if (DtRx.Rows.Count > 0)
                {
                    
                    this.TransactionHeader.VersionNo = "4.2";
                    // The control number follows the same state-266 rule used for TCNum.
                    if (_General.GetDataField(Dtpharmacy, "State", 0) == "266")
                    {
                        this.TransactionHeader.TransControlNo = FilePrefix; 
                    }
                    else
                    {
                        this.TransactionHeader.TransControlNo = this.TCNum; 
                    }
                    this.TransactionHeader.TransType = _General.AddStringToLeft((1).ToString(), 2, "0");
                    this.TransactionHeader.ResponseID = "";
                    this.TransactionHeader.CreationDate = dNow.ToString("yyyyMMdd");
                    this.TransactionHeader.CreationTime = dNow.ToString("HHmm");
                    this.TransactionHeader.FileType = _General.ReadConfig("Environment");
                    this.TransactionHeader.RoutingNo = "";
                    this.TransactionHeader.SegmentTerminator = "#_seg_term_#";

                    // The pharmacy phone with dashes removed serves as the source id; for example,
                    // 555-0100 gives 5550100.
                    this.InformationSource.UniqueID = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    this.InformationSource.SourceName = _General.GetDataField(Dtpharmacy, "Name", 0);
                    // The message carries the requested range as #yyyyMMdd#-#yyyyMMdd#, with both
                    // ends formatted to the day.
                    this.InformationSource.Message = "#" + FromDate.ToString("yyyyMMdd") + "#-#" + ToDate.ToString("yyyyMMdd") + "#";

                    this.PharmacyHeader.NPI = _General.GetDataField(Dtpharmacy, "NPI", 0);
                    this.PharmacyHeader.NCPDPProviderID = _General.GetDataField(Dtpharmacy, "NCPDP", 0);
                    this.PharmacyHeader.DEA = _General.GetDataField(Dtpharmacy, "DEA", 0);
                    this.PharmacyHeader.Pharmacy = _General.GetDataField(Dtpharmacy, "Name", 0);
                    this.PharmacyHeader.Address1 = _General.GetDataField(Dtpharmacy, "Address", 0);
                    this.PharmacyHeader.Address2 = "";
                    this.PharmacyHeader.City = _General.GetDataField(Dtpharmacy, "City", 0);
                    // Coded fields are stored as master record ids, so SearchDataField finds the
                    // RX_Master row with that RecordID and returns its TransmitCode.
                    this.PharmacyHeader.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(Dtpharmacy, "State", 0), "TransmitCode");
                    this.PharmacyHeader.ZIP = _General.GetDataField(Dtpharmacy, "Zip", 0).Replace("-", "");
                    this.PharmacyHeader.Phone = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    this.PharmacyHeader.ContactName = _General.GetDataField(Dtpharmacy, "ContactName", 0);
                    this.PharmacyHeader.ChainSiteID = "";

                    // The array has exactly one slot per qualifying row, and each iteration fills
                    // slot i at its end.
                    this.PatientDetail = new PatientDetails[DtRx.Rows.Count];

                    string lstrcode="";
                    DataTable dtTmp=null;
                    DateTime tmpDate;

                    for (int i = 0; i < DtRx.Rows.Count; i++)
                    {
                        lstrcode="";
                        // A new PatientDetails per row keeps values from carrying over from the
                        // previous prescription. lstrcode is reused as scratch space for every
                        // code mapping in the loop.
                        PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);

                        //'': No Patient Identifier
                        PatDetails.Patient.PatientIdentifier = ""; 

                        // The qualifier column holds a master id. Listed ids map to report codes,
                        // blank stays blank, and any other non-blank value becomes "99". ToLower
                        // does not change these numeric ids.
                        lstrcode = _General.GetDataField(DtRx, "PatientIDQaulifier", i).Trim().ToLower();
                        switch (lstrcode)
                        {
                            case "123":     //Drivers licence
                                lstrcode = "01";
                                break;
                            case "324":     //SSN
                                lstrcode = "02";
                                break;
                            case "325":    //Medicare
                                lstrcode = "05";
                                break;
                            case "121":      //Medicaid
                                lstrcode = "06";
                                break;
                            case "120":      //Alien Registration id
                                lstrcode = "07";
                                break;
                            case "331":      //Passport id
                                lstrcode = "08";
                                break;
                            case "":      //Blank
                                lstrcode = "";
                                break; 
                            default:
                                lstrcode = "99";
                                break;
                        }
                        // The same mapped code fills both PatientIdentifier and IDQualifier.
                        // PatientID is taken from the SocialSecurityNo column whatever qualifier
                        // was chosen, and all three may be replaced further down by the drop-off
                        // person's details.
                        PatDetails.Patient.PatientIdentifier = lstrcode;
                        PatDetails.Patient.IDQualifier = lstrcode;
                        PatDetails.Patient.PatientID = _General.GetDataField(DtRx, "SocialSecurityNo", i);
                        PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier = ""; 
                        PatDetails.Patient.AdditionalPatientIDQualifier = "";
                        PatDetails.Patient.AdditionalID = "";
                        // Names pass through RemoveSpecialCharac; address, city and ZIP are copied
                        // as stored.
                        PatDetails.Patient.LastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "LName", i));
                        PatDetails.Patient.FirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "FName", i));
                        PatDetails.Patient.MiddleName = "";
                        PatDetails.Patient.NamePrefix = "";
                        PatDetails.Patient.NameSuffix = "";
                        PatDetails.Patient.AddressInformation1 = _General.GetDataField(DtRx, "Address", i);
                        PatDetails.Patient.AddressInformation2 = "";
                        PatDetails.Patient.City = _General.GetDataField(DtRx, "CITY", i);
                        PatDetails.Patient.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "State", i), "TransmitCode");
                        PatDetails.Patient.ZIP = _General.GetDataField(DtRx, "ZIP", i);
                        PatDetails.Patient.Phone = _General.GetDataField(DtRx, "Phone", i).Replace("-", "");

                        // Dates are parsed with the shared culture. A year before 1900, such as
                        // year 1 of DateTime.MinValue, throws and aborts the whole report rather
                        // than skipping the row.
                        PatDetails.Patient._DOB = Convert.ToDateTime(_General.GetDataField(DtRx, "DOB", i), _General.Culture);
                        if (PatDetails.Patient._DOB.Year < 1900) throw (new Exception("Invalid Date of Birth..!!"));
                        PatDetails.Patient.DATEOFBIRTH = PatDetails.Patient._DOB.ToString("yyyyMMdd");

                        // Gender is a master id whose RX_Master Code is compared after ToUpper, so
                        // "male" or "Male" gives M and female values give F. Anything else,
                        // including an id with no match, gives U. The lookup runs a second time
                        // when the first test fails.
                        if (_General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "Gender", i), "Code").ToUpper() == "MALE")
                        {
                            PatDetails.Patient.GenderCode = "M";
                        }
                        else if (_General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "Gender", i), "Code").ToUpper() == "FEMALE")
                        {
                            PatDetails.Patient.GenderCode = "F";
                        }
                        else
                        {
                            PatDetails.Patient.GenderCode = "U";
                        }
                        // Species is fixed at "01" for every real patient row.
                        PatDetails.Patient.SpeciesCode = "01";

                        // Location ids follow the same pattern as the qualifier: the listed ids
                        // get 01 to 06, blank stays blank, and any other value becomes 99.
                        lstrcode = _General.GetDataField(DtRx, "LocationCode", i).Trim();
                        switch (lstrcode)
                        {
                            case "73":     //Home
                                lstrcode = "01";
                                break;
                            case "74":      //Nursing Facility
                                lstrcode = "02";
                                break;
                            case "75":  //Hospice  
                                lstrcode = "03";
                                break;
                            case "76":      //Hospital
                                lstrcode = "04";
                                break;
                            case "77":     //In-State
                                lstrcode = "05";
                                break;
                            case "78":      //Out-of-State
                                lstrcode = "06";
                                break;
                            case "":      //Blank
                                lstrcode = "";
                                break; 
                            default:     
                                lstrcode = "99";
                                break;
                        }
                        PatDetails.Patient.PatientLocationCode = lstrcode;
                        PatDetails.Patient.Country = "";
                        PatDetails.Patient.NameofAnimal = "";

                        // This counts the patient segment. Each prescription adds three to both
                        // counters, plus one for each compound ingredient.
                        TPSegmentCount += 1;
                        TTSegmentCount += 1;

                        PatDetails.DispensingRecord.ReportingStatus = this._General.AddStringToLeft(((int)ReportingStatus.NewRecord).ToString(), 2, "0"); //Add
                        // PrescriptionNumber comes from RxPrintID, while _RXID holds the internal
                        // RxId that the drop-off lookup also uses.
                        PatDetails.DispensingRecord.PrescriptionNumber = _General.GetDataField(DtRx, "RxPrintID", i).Trim();
                        PatDetails.DispensingRecord._RXID = _General.GetDataField(DtRx, "RxId", i).Trim();


                        // The written and fill dates get the same before-1900 check as the birth
                        // date, and either failure aborts the report.
                        tmpDate = Convert.ToDateTime(_General.GetDataField(DtRx, "Written_Date", i), _General.Culture);
                        if (tmpDate.Year < 1900) throw (new Exception("Invalid Rx WrittenDate..!!"));
                        PatDetails.DispensingRecord.DateWritten = tmpDate.ToString("yyyyMMdd");

                        tmpDate = Convert.ToDateTime(_General.GetDataField(DtRx, "Fill_Date", i), _General.Culture);
                        if (tmpDate.Year < 1900) throw (new Exception("Invalid Rx FillDate..!!"));
                        // Authorized refills are the current refill number plus the Refills
                        // column, formatted with no decimals. For RxRefillID 1 and Refills 3 the
                        // result is "4". A blank value in either column fails Convert.ToDecimal
                        // and aborts the report.
                        PatDetails.DispensingRecord.RefillsAuthorized = string.Format("{0:0}", (Convert.ToDecimal(_General.GetDataField(DtRx, "RxRefillID", i).Trim()) + Convert.ToDecimal(_General.GetDataField(DtRx, "Refills", i).Trim())));
                        PatDetails.DispensingRecord.DateFilled = tmpDate.ToString("yyyyMMdd");


                        // Parsing through decimal drops leading zeros, so "02" becomes "2".
                        PatDetails.DispensingRecord.RefillNumber = Convert.ToDecimal(_General.GetDataField(DtRx, "RxRefillID", i).Trim()).ToString();
                        string NDCQual;

                        // Compounds are reported with qualifier 06 and an ID made of 99999
                        // followed by six characters of the product NDC. Plain drugs use qualifier
                        // 01 and the NDC without dashes.
                        if (DtRx.Rows[i]["compound_drug"].ToString() == "1")
                        {
                            NDCQual = _General.GetDataField(DtRx, "NDC_ProductID", i).Replace("-", "").Trim(); ;
                            if (NDCQual == "") NDCQual = "123456";
                            // A dash-free NDC of at least 11 characters gives up its characters 6
                            // through 11. For example, 12345-6789-01 becomes 12345678901, yielding
                            // 678901 and a ProductID of 99999678901. Shorter or blank NDCs fall
                            // back to 123456.
                            if (NDCQual.Length >= 11)
                                NDCQual = NDCQual.Substring(5, 6).Trim();
                            else
                                NDCQual = "123456";
                            PatDetails.DispensingRecord.ProductIDQualifier = "06";
                            PatDetails.DispensingRecord.ProductID = "99999" + NDCQual;
                        }
                        else
                        {
                            PatDetails.DispensingRecord.ProductIDQualifier = "01";
                            PatDetails.DispensingRecord.ProductID = _General.GetDataField(DtRx, "NDC_ProductID", i).Replace("-", ""); ;
                        }
                        // QtyFilled is the default quantity; for compounds, the largest controlled
                        // ingredient quantity replaces it.
                        PatDetails.DispensingRecord.QuantityDispensed = _General.GetDataField(DtRx, "QtyFilled", i);

                        PatDetails.DispensingRecord.DaysSupply  = _General.GetDataField(DtRx, "Days", i).Trim(); ;
                        // Only ids 126 and 125 map to 02 and 03; every other value, blank
                        // included, becomes 01. The ingredient mapping for compounds differs and
                        // gives blank for unknown ids.
                        lstrcode  = _General.GetDataField(DtRx, "Unit_Of_Measure", i).Trim();

                        //ml,mg,g
                        switch (lstrcode)
                        {
                            case "124":  //  ml
                                lstrcode = "01";
                                break;
                            case "126":
                                lstrcode = "02";
                                break;
                            case "125":
                                lstrcode = "03";
                                break;  
                            case "1200":     //caplets
                                lstrcode = "01";
                                break;
                            case "1201":      //enimma
                                lstrcode = "01";
                                break;
                            default:     //all other
                                lstrcode = "01";
                                break;
                        }

                         PatDetails.DispensingRecord.DrugDosageUnitsCode = lstrcode ;


                         // Origin ids 177, 178, 180 and 179 map to 01, 02, 04 and 05; any other
                         // value, blank included, becomes 99.
                         lstrcode = _General.GetDataField(DtRx, "Rx_Origin", i).Trim();

                        switch (lstrcode)
                        {
                            case "179":
                                lstrcode = "05";
                                break;
                            case "180":
                                lstrcode = "04";
                                break;
                            case "178":
                                lstrcode = "02";
                                break;
                            case "177":     
                                lstrcode = "01";
                                break;
                            default:     //all other
                                lstrcode = "99";
                                break;
                        }
                         PatDetails.DispensingRecord.TransmissionFormofRxOriginCode = lstrcode ;




                        //'01': Partial Fill
                        //'02': Remainder of partial fill
                        //'00': Not a Partial fill


                        if (_General.GetDataField(DtRx, "PendingStatus", i) == "2")
                             {
                                    PatDetails.DispensingRecord.PartialFillIndicator = "01";
                             }
                        else
                             {
                                   // This runs one query per prescription: any completed
                                   // partial-fill history row for the Rx gives 02, and none gives
                                   // 00.
                                   DataTable dt1 = gen.ReturnDataTable("Select * from Rx_PartialFillHistory where ispartialcompleted=1 and RxID = " + _General.GetDataField(DtRx, "RecordID", i));
                                    
                                    if (dt1.Rows.Count>0)
                                    {
                                     PatDetails.DispensingRecord.PartialFillIndicator ="02";
                                    }
                                    else
                                    {
                                    PatDetails.DispensingRecord.PartialFillIndicator ="00";
                                    }
                               
                             }

                       
                        PatDetails.DispensingRecord.PharmacistNPI = "";
                        // The pharmacist's state license is read from the user who created the
                        // process record, and only the first returned row is used.
                        dtTmp = gen.ReturnDataTable("Select  state_license from rx_user where recordid in (select createdby from rx_process where recordid in (" + _General.GetDataField(DtRx, "recordid", i).Trim() + "))");

                        PatDetails.DispensingRecord.PharmacistStateLicenseNumber = _General.GetDataField(dtTmp, "state_license",0);

                        string IsPMP = "0";

                        try
                        {
                           IsPMP = _General.GetDataField(DtRx, "AutoGenerateClaimResponse", i).Trim();
                        }
                        catch
                        {
                        }
                        // A Plan_ID of 0 or blank means no plan. Payment is then 01, or 04 when
                        // PMPIndicator is "1", and the catch keeps 01 if reading that column
                        // throws.
                        lstrcode = _General.GetDataField(DtRx, "Plan_ID", i).Trim();
                        if (lstrcode == "0" || lstrcode=="")
                        {

                            PatDetails.DispensingRecord.PaymentType = "01"; //01-cash-commercial/02-medicaid/03-medicare/04-private payer
                           try
                            {
                                if (_General.GetDataField(DtRx, "PMPIndicator", i).Trim() == "1")
                                  PatDetails.DispensingRecord.PaymentType = "04";
                             
                            }
                            catch
                            {
                                 PatDetails.DispensingRecord.PaymentType = "01";
                            }
                        }
                        else
                        {
                            // With a plan, the plan name decides, compared after trimming and
                            // lowercasing: medicaid gives 02 and medicare gives 03. Otherwise
                            // IsWorkmen "1" gives 06, and anything else gives 04. The tests run in
                            // that order, so a medicaid plan flagged as workmen still reports 02.
                            lstrcode = _General.GetDataField(DtRx, "Plan", i).Trim();

                            if (lstrcode.ToLower().Trim() == "medicaid")
                            {
                                PatDetails.DispensingRecord.PaymentType = "02";
                            }
                            else if (lstrcode.ToLower().Trim() == "medicare")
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

                        // For real rows the date sold is always the fill date.
                        PatDetails.DispensingRecord.DateSold = PatDetails.DispensingRecord.DateFilled;
                        PatDetails.DispensingRecord.RxNormProductQualifier  = "";
                        PatDetails.DispensingRecord.RxNormCode  = "";
                        PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo  = "";
                        PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo  = "";

                        try
                        {
                            // Electronic order and message numbers are filled only when the Rx has
                            // a non-empty SurescriptMsgID and the pharmacy State id is 215 or 299.
                            // Each value is trimmed and cut to its first 35 characters, so a
                            // 40-character value keeps 35. Any failure in this block is swallowed
                            // and both fields stay empty.
                            DataTable dt = gen.ReturnDataTable("Select SurescriptMsgID,SurescriptOrderNo from rx_process where isnull(SurescriptMsgID,'')!='' and RecordID = " + _General.GetDataField(DtRx, "RecordID", i));

                            if (dt.Rows.Count > 0 && (_General.GetDataField(Dtpharmacy, "State", 0)=="215" || _General.GetDataField(Dtpharmacy, "State", 0)=="299"))
                            {
                                 if(dt.Rows[0]["SurescriptOrderNo"].ToString().Trim().Length > 35 )
                                     PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = dt.Rows[0]["SurescriptOrderNo"].ToString().Trim().Substring(0,35);
                                 else
                                     PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo = dt.Rows[0]["SurescriptOrderNo"].ToString().Trim();

                                 if (dt.Rows[0]["SurescriptMsgID"].ToString().Trim().Length > 35)
                                     PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = dt.Rows[0]["SurescriptMsgID"].ToString().Trim().Substring(0, 35);
                                 else
                                     PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo = dt.Rows[0]["SurescriptMsgID"].ToString().Trim();
                            }

                        }
                        catch
                        {
                        }
                        // This counts the dispensing segment.
                        TPSegmentCount += 1;
                        TTSegmentCount += 1;

                        if (DtRx.Rows[i]["compound_drug"].ToString().Trim() == "1")
                        {
                            //Load Drug CMPD
                            DtDrugCmpd = gen.ReturnDataTable("Select * from Rx_Drugcmddtl where RefRecordID = " + _General.GetDataField(DtRx, "DrugId", i).Trim());
                            // Only ingredients whose drug has control class 2 through 6 are kept,
                            // and the WHERE on d.Control_Class also drops ingredients with no
                            // matching drug row. Rows are ordered by numeric quantity, largest
                            // first, so row 0 is the largest controlled ingredient.
                            DtDrugCmpdCost = gen.ReturnDataTable("Select d.control_class,d.Unit_Of_Measure,* from Rx_DrugCmdDtlCost c left outer join rx_drug d on d.recordid=c.DrugId where d.Control_Class in (2,3,4,5,6) and c.RefRecordID =" + _General.GetDataField(DtRx, "DrugId", i).Trim() + " order by convert(float, isnull(c.Quantity,0)) desc ");

                            // When no ingredient qualifies, the array is empty and
                            // QuantityDispensed keeps QtyFilled.
                            PatDetails.ArrCDIDetails = new CDIDetails[DtDrugCmpdCost.Rows.Count];

                            for (int j = 0; j < DtDrugCmpdCost.Rows.Count; j++)
                            {
                                PatDetails.CDIDetails = new CDIDetails(FieldSeperator, SegmentSeperator);
                                // Sequence numbers start at 1 and follow the descending quantity
                                // order.
                                PatDetails.CDIDetails.CompoundDrugIngredientSequenceNo = (j + 1).ToString();
                                PatDetails.CDIDetails.ProductIDQualifier = "01";
                                PatDetails.CDIDetails.ProductID = DtDrugCmpdCost.Rows[j]["NDC_productID"].ToString().Trim();
                                PatDetails.CDIDetails.ComponentIngredientQuantity = DtDrugCmpdCost.Rows[j]["Quantity"].ToString().Trim();
                                // The first and largest ingredient's quantity replaces the
                                // dispensed quantity; ingredients of 30 and 10 give a dispensed
                                // quantity of 30.
                                if (j == 0)
                                {
                                    PatDetails.DispensingRecord.QuantityDispensed = PatDetails.CDIDetails.ComponentIngredientQuantity;
                                }
                                // Ingredient units map 124, 126 and 125 to 01, 02 and 03, and any
                                // other value to blank.
                                lstrcode = DtDrugCmpdCost.Rows[j]["Unit_Of_Measure"].ToString().Trim();
                                switch (lstrcode)
                                {
                                    case "124":  //  ml
                                        lstrcode = "01";
                                        break;
                                    case "126":
                                        lstrcode = "02";
                                        break;
                                    case "125":
                                        lstrcode = "03";
                                        break;
                                    default:     //all other
                                        lstrcode = "";
                                        break;
                                }
                                PatDetails.CDIDetails.CompoundDrugDosageUnitsCode = lstrcode;
                                // Each ingredient goes into the array, and PatDetails.CDIDetails
                                // is left holding the last one.
                                PatDetails.ArrCDIDetails[j] = PatDetails.CDIDetails;

                                // This counts one segment per ingredient.
                                TPSegmentCount += 1;
                                TTSegmentCount += 1;
                            }
                        }
                        else
                        {
                            // Rows that are not compounds carry no ingredient array.
                            PatDetails.ArrCDIDetails = null;
                        }

                        PatDetails.AIR.StateIssuingRxSerialNo = ""; 
                        PatDetails.AIR.StateIssuedRxSerialNo = ""; //'32 Character Serial
                        // Pharmacy State id 215 gets this fixed serial value; all others leave it
                        // blank.
                        if (_General.GetDataField(Dtpharmacy, "State", 0) == "215") PatDetails.AIR.StateIssuedRxSerialNo = "EEEEEEEE";
                        // The jurisdiction reuses the pharmacy transmit code set in the header, so
                        // the header must be filled before this loop runs.
                        PatDetails.AIR.IDIssuingJurisdiction = PharmacyHeader.State;
                        PatDetails.AIR.IDQualifierOfPersonDroppingOff = "";
                        PatDetails.AIR.IDOfPersonDroppingOff = "";
                        PatDetails.AIR.RelationshipOfPersonDroppingOff = "";
                        PatDetails.AIR.LastNameOfPersonDroppingOff = "";
                        PatDetails.AIR.FirstNameOfPersonDroppingOff = "";
                        // Pharmacist names are fixed single letters on every real row.
                        PatDetails.AIR.LastNameOfPharmacist = "A";
                        PatDetails.AIR.FirstNameOfPharmacist = "A";
                        PatDetails.AIR.PickingUpIdentifierQualifier = "";

                        // The drop-off person is taken first from a POS sale that includes this
                        // RxId, has not been returned and has a non-empty pick-up ID. Single
                        // quotes in the RxId are doubled for the SQL literal, and only the first
                        // matching sale is used.
                        DataTable dtPersonDropp = gen .ReturnDataTable (
                                    "select Pickingup_Lname,Pickingup_Fname,Pickingup_IdQualifier,Pickingup_PatientID,Pickingup_Relationship,Pickingup_Identifier from pos_pos where isnull(pickingup_patientid,'') !='' and recordid in (select posid from pos_posdetail where RxID='"+_General.GetDataField(DtRx, "RxId", i).Trim().Replace("'", "''")+"' and ISNULL(ReturnStatus,0)!=1)");
                            if (dtPersonDropp.Rows.Count > 0)
                            {

                                //First check from pos
                                PatDetails.AIR.IDQualifierOfPersonDroppingOff = dtPersonDropp.Rows[0]["Pickingup_IdQualifier"].ToString().Trim();
                                PatDetails.AIR.IDOfPersonDroppingOff = dtPersonDropp.Rows[0]["Pickingup_PatientID"].ToString().Trim();
                                PatDetails.AIR.RelationshipOfPersonDroppingOff = dtPersonDropp.Rows[0]["Pickingup_Relationship"].ToString().Trim();
                                PatDetails.AIR.LastNameOfPersonDroppingOff = dtPersonDropp.Rows[0]["Pickingup_Lname"].ToString().Trim();
                                PatDetails.AIR.FirstNameOfPersonDroppingOff = dtPersonDropp.Rows[0]["Pickingup_Fname"].ToString().Trim();
                                PatDetails.AIR.PickingUpIdentifierQualifier = dtPersonDropp.Rows[0]["Pickingup_Identifier"].ToString().Trim();
                                
                            }
                            else
                            {
                               // Without such a sale, the patient record's stored pick-up details
                               // are used. The person's names are copied from the patient fields
                               // set earlier in this iteration.
                               dtPersonDropp = gen .ReturnDataTable (
                                    "select Pickingup_IdQualifier,Pickingup_PatientID,Pickingup_Relationship,Pickingup_Identifier from RX_Patient where isnull(Pickingup_PatientID,'') !='' and RecordID ='"+_General.GetDataField(DtRx, "PatientID", i).Trim().Replace("'", "''")+"' ");
                               if (dtPersonDropp.Rows.Count > 0)
                                 {

                                     PatDetails.AIR.IDQualifierOfPersonDroppingOff = dtPersonDropp.Rows[0]["Pickingup_IdQualifier"].ToString().Trim();
                                     PatDetails.AIR.IDOfPersonDroppingOff = dtPersonDropp.Rows[0]["Pickingup_PatientID"].ToString().Trim();
                                     PatDetails.AIR.RelationshipOfPersonDroppingOff = dtPersonDropp.Rows[0]["Pickingup_Relationship"].ToString().Trim();
                                     PatDetails.AIR.LastNameOfPersonDroppingOff = PatDetails.Patient.LastName;
                                     PatDetails.AIR.FirstNameOfPersonDroppingOff = PatDetails.Patient.FirstName;
                                     PatDetails.AIR.PickingUpIdentifierQualifier = dtPersonDropp.Rows[0]["Pickingup_Identifier"].ToString().Trim();
                                    

                                 }
                            }

                      // Once a drop-off ID is known, it replaces the patient identifier, qualifier
                      // and ID that came from the qualifier mapping and SocialSecurityNo.
                      if (PatDetails.AIR.IDOfPersonDroppingOff != "")
                      {
                          PatDetails.Patient.PatientIdentifier = PatDetails.AIR.IDQualifierOfPersonDroppingOff;
                          PatDetails.Patient.IDQualifier = PatDetails.AIR.IDQualifierOfPersonDroppingOff;
                          PatDetails.Patient.PatientID = PatDetails.AIR.IDOfPersonDroppingOff;
                      }
                        // Prescriber data comes straight from the row; names are cleaned like the
                        // patient's, and the phone loses its dashes.
                        PatDetails.Prescriber.NPI = _General.GetDataField(DtRx, "NPI", i);
                        PatDetails.Prescriber.DEANumber = _General.GetDataField(DtRx, "DEA_Number", i);
                        PatDetails.Prescriber.DEANumberSuffix = "";
                        PatDetails.Prescriber.PrescriberStateLicenseNo = _General.GetDataField(DtRx, "State_License", i);
                        PatDetails.Prescriber.LastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrLName", i));
                        PatDetails.Prescriber.FirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "PrFName", i));
                        PatDetails.Prescriber.MiddleName = "";
                        PatDetails.Prescriber.Phone = _General.GetDataField(DtRx, "Office_Phone", i).Replace("-", "");

                        // This counts the prescriber segment.
                        TPSegmentCount += 1;
                        TTSegmentCount += 1;

                        PatientDetail[i] = PatDetails;
                    }

                    // The pharmacy trailer takes TPSegmentCount as it stands, and then the counter
                    // is reset to 2 for the next call. For example, starting at 2 with one
                    // compound Rx of two ingredients gives 2 + 1 + 1 + 2 + 1 = 7.
                    this.PharmacyTrailer.DetailSegmentCount = TPSegmentCount.ToString();
                    TPSegmentCount = 2;


                    // The trailer repeats the header's control number, so the two always agree.
                    this.TransactionTrailer.TransactionControlNo = this.TransactionHeader.TransControlNo;
                    this.TransactionTrailer.SegmentCount = TTSegmentCount.ToString();

                    TTSegmentCount = 5;

                    // GenerateRequest works from the instance objects filled above, and its result
                    // becomes this method's result.
                    return GenerateRequest("4.2", DirectoryPath, ref FilePrefix, IsSend);

                }
                else
                {

                    // Zero-report branch: the header and pharmacy fields are filled exactly as in
                    // the data branch.
                    this.TransactionHeader.VersionNo = "4.2";
                    if (_General.GetDataField(Dtpharmacy, "State", 0) == "266")
                    {
                        this.TransactionHeader.TransControlNo = FilePrefix;
                    }
                    else
                    {
                        this.TransactionHeader.TransControlNo = this.TCNum;
                    }
                    this.TransactionHeader.TransType = _General.AddStringToLeft((1).ToString(), 2, "0");
                    this.TransactionHeader.ResponseID = "";
                    this.TransactionHeader.CreationDate = dNow.ToString("yyyyMMdd");
                    this.TransactionHeader.CreationTime = dNow.ToString("HHmm");
                    this.TransactionHeader.FileType = _General.ReadConfig("Environment");
                    this.TransactionHeader.RoutingNo = "";
                    this.TransactionHeader.SegmentTerminator = "#_seg_term_#";

                    this.InformationSource.UniqueID = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    this.InformationSource.SourceName = _General.GetDataField(Dtpharmacy, "Name", 0);
                    this.InformationSource.Message = "#" + FromDate.ToString("yyyyMMdd") + "#-#" + ToDate.ToString("yyyyMMdd") + "#";

                    this.PharmacyHeader.NPI = _General.GetDataField(Dtpharmacy, "NPI", 0);
                    this.PharmacyHeader.NCPDPProviderID = _General.GetDataField(Dtpharmacy, "NCPDP", 0);
                    this.PharmacyHeader.DEA = _General.GetDataField(Dtpharmacy, "DEA", 0);
                    this.PharmacyHeader.Pharmacy = _General.GetDataField(Dtpharmacy, "Name", 0);
                    this.PharmacyHeader.Address1 = _General.GetDataField(Dtpharmacy, "Address", 0);
                    this.PharmacyHeader.Address2 = "";
                    this.PharmacyHeader.City = _General.GetDataField(Dtpharmacy, "City", 0);
                    this.PharmacyHeader.State = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(Dtpharmacy, "State", 0), "TransmitCode");
                    this.PharmacyHeader.ZIP = _General.GetDataField(Dtpharmacy, "Zip", 0).Replace("-", "");
                    this.PharmacyHeader.Phone = _General.GetDataField(Dtpharmacy, "Phone", 0).Replace("-", "");
                    this.PharmacyHeader.ContactName = _General.GetDataField(Dtpharmacy, "ContactName", 0);
                    this.PharmacyHeader.ChainSiteID = "";

                    // A single placeholder entry named Zero Report stands for the period with no
                    // qualifying prescriptions.
                    this.PatientDetail = new PatientDetails[1];

                    PatDetails = new PatientDetails(FieldSeperator, SegmentSeperator);



                    //'': No Patient Identifier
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

                    TPSegmentCount += 1;
                    TTSegmentCount += 1;

                    PatDetails.DispensingRecord.ReportingStatus = ""; //Add
                    PatDetails.DispensingRecord.PrescriptionNumber = "";
                    PatDetails.DispensingRecord._RXID = "";
                    PatDetails.DispensingRecord.DateWritten = "";
                    // The only date in the placeholder is the server's current date, which is also
                    // used as the date sold.
                    PatDetails.DispensingRecord.DateFilled = dNow.ToString("yyyyMMdd");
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
                    TPSegmentCount += 1;
                    TTSegmentCount += 1;
                    PatDetails.ArrCDIDetails = new CDIDetails[0];
                    PatDetails.CDIDetails = new CDIDetails(FieldSeperator, SegmentSeperator);
                    PatDetails.ArrCDIDetails = null;

                    PatDetails.AIR.StateIssuingRxSerialNo ="";
                    PatDetails.AIR.StateIssuedRxSerialNo ="";
                    PatDetails.AIR.IDIssuingJurisdiction ="";
                    PatDetails.AIR.IDQualifierOfPersonDroppingOff ="";
                    PatDetails.AIR.IDOfPersonDroppingOff ="";
                    PatDetails.AIR.RelationshipOfPersonDroppingOff ="";
                    PatDetails.AIR.LastNameOfPersonDroppingOff ="";
                    PatDetails.AIR.FirstNameOfPersonDroppingOff ="";
                    PatDetails.AIR.LastNameOfPharmacist ="";
                    PatDetails.AIR.FirstNameOfPharmacist ="";
                    PatDetails.AIR.PickingUpIdentifierQualifier ="";
                    
                    // The prescriber NPI carries a marker string, and all other prescriber fields
                    // are blank.
                    PatDetails.Prescriber.NPI = "<blankfield>";//No data
                    PatDetails.Prescriber.DEANumber = "";
                    PatDetails.Prescriber.DEANumberSuffix = "";
                    PatDetails.Prescriber.PrescriberStateLicenseNo = "";
                    PatDetails.Prescriber.LastName = "";
                    PatDetails.Prescriber.FirstName = "";
                    PatDetails.Prescriber.MiddleName = "";
                    PatDetails.Prescriber.Phone = "";

                        PatientDetail[0] = PatDetails;

                    // Only the patient and dispensing segments are counted in this branch, so
                    // counters starting at 2 and 5 make the trailers read 4 and 7 before both are
                    // reset.
                    this.PharmacyTrailer.DetailSegmentCount = TPSegmentCount.ToString();
                    TPSegmentCount = 2;

                    this.TransactionTrailer.TransactionControlNo = this.TransactionHeader.TransControlNo;
                    this.TransactionTrailer.SegmentCount = TTSegmentCount.ToString();

                    TTSegmentCount = 5;


                    //Send for no data
                    return GenerateRequest("4.2", DirectoryPath, ref FilePrefix, IsSend);


                }


            }
            catch (Exception ex)
            {
                // The reset stops a failed run from inflating the next call's counts before the
                // exception is rethrown.
                TPSegmentCount = 2;
                TTSegmentCount = 5;
                throw (ex);
            }
            finally
            {
            }
        }
    }
}
