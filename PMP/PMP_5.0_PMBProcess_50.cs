/*
 * Builds a version 5.0 prescription monitoring report for the pharmacy from selected prescription
 * records and a fill-date range. It then hands the filled segment objects to GenerateRequest,
 * whose string becomes the result. GeneratePDMP_50 loads the prescriptions, a master lookup table
 * and the pharmacy row, and fills the shared header, information-source and pharmacy objects. It
 * then builds one PatientDetails per prescription, holding patient, dispensing, optional
 * compound-ingredient, additional-information and prescriber parts. When no prescription
 * qualifies, a single placeholder entry is built instead. Segment counters kept on the instance
 * rise as segments are built, are copied into the trailers, and are reset before returning or
 * rethrowing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using GARLADOR.DAL;

namespace GARLADOR.PMP
{
    public partial class PMBProcess
    {
        #region FUNCTIONS

        #region GeneratePDMP_50
        /// <summary>
        /// Fills the instance's report objects and returns what GenerateRequest produces for
        /// version "5.0". SelectedRecordid is a comma list of record IDs, and FromDate and ToDate
        /// bound fill dates by whole day, inclusive. Any exception inside aborts the whole report
        /// after the segment counters are reset, including a bad date on a single row.
        /// </summary>
        private string GeneratePDMP_50(string SelectedRecordid, DateTime FromDate, DateTime ToDate, bool IsSend, string DirectoryPath, ref string FilePrefix)
        {
            try
            {
                // When the pharmacy State field equals 266, the caller's FilePrefix becomes the
                // control number; otherwise a freshly generated unique ID is used. This test reads
                // Dtpharmacy as it is held on the instance when the call starts, because the query
                // below reloads it only afterwards.
                if(_General.GetDataField(Dtpharmacy,"State",0)=="266")
                {
                    this.TCNum=FilePrefix;
                }
                else
                {
                    // TCNum is kept on the instance so the transaction header can reuse it below.
                    this.TCNum=gen.GenerateUniqueStringId();
                }

                // The range is kept on the instance; this method itself builds its query and
                // message from the parameters.
                FDate=FromDate;
                TDate=ToDate;
                // The regex keeps only digits and commas, so the list can go straight into the IN
                // clause. For example, "12, 34;x" becomes "12,34".
                if(SelectedRecordid!=null)
                    SelectedRecordid=Regex.Replace(SelectedRecordid,"[^0-9,]","");
                // A null list, or one left empty after stripping, becomes "0", so the IN clause
                // always has at least one value.
                if(SelectedRecordid==null || SelectedRecordid.Trim()=="")
                    SelectedRecordid="0";
                // The creation date and time, and the fill date of the zero report, come from the
                // database server clock rather than the local machine.
                DateTime tmpDate=Convert.ToDateTime(gen.ReturnDataTable("Select getdate()").Rows[0][0]);
                // Keeps only selected records whose pending status is not 1 or 2, whose Rx status
                // is one of the listed values and whose control class is 2 to 7. The fill date's
                // day must also lie between FromDate and ToDate inclusive, with the time dropped
                // on both sides through style 101 conversion. The compound flag is read with null
                // as 0, and the record ID is exposed again as RxID.
                DtRx=gen.ReturnDataTable("Select Recordid as 'RxID', isnull(compound_drug,0) as compound_drug ,* from RXv_Process Where recordid in (" + SelectedRecordid + ") and isnull(PendingStatus,0) not in (1,2) and convert(int,isnull(RXv_Process.rxstatus,'0')) in (1,3,5,8,9,10,13) " +
                    " and  RxControlClass in('2','3','4','5','6','7') and " + 
                    " convert(datetime,convert(Varchar(50),fill_date,101))  between " + 
                    " convert(datetime,convert(Varchar(50),'" + FromDate.Date.ToString("MM/dd/yyyy") + "',101)) and " +
                    " convert(datetime,convert(Varchar(50),'" + ToDate.Date.ToString("MM/dd/yyyy") + "',101))  ");
                // The whole master table serves as a lookup: RecordID to TransmitCode for states,
                // and RecordID to Code for gender.
                DtMaster=gen.ReturnDataTable("Select * from RX_Master");
		        // Only the first pharmacy row is loaded, and every pharmacy field below is read
		        // from row 0.
		        Dtpharmacy=gen.ReturnDataTable("Select top 1 * from Rx_Pharmacy");

                // With at least one qualifying prescription, each row becomes an entry; otherwise
                // the else branch writes one placeholder entry, so an empty period still produces
                // a report.
                if(DtRx.Rows.Count>0)
                {
                    // The header and pharmacy values set here are repeated almost field for field
                    // in the zero-report branch, so a change to one normally needs the same change
                    // there.
                    TransactionHeader.VersionNo="5.0";
                    if(_General.GetDataField(Dtpharmacy,"State",0)=="266")
                    {
                        // The header control number follows the same State 266 rule as TCNum
                        // above.
                        this.TransactionHeader.TransControlNo=FilePrefix;
                    }
                    else
                    {
                        this.TransactionHeader.TransControlNo=this.TCNum;
                    }

                    // Transaction type 1 is left-padded with "0" to two characters.
                    TransactionHeader.TransType=_General.AddStringToLeft((1).ToString(),2,"0");
                    TransactionHeader.ResponseID="";
                    // Both stamps use the server time read above, formatted as yyyyMMdd and
                    // 24-hour HHmm.
                    TransactionHeader.CreationDate=tmpDate.ToString("yyyyMMdd");
                    TransactionHeader.CreationTime=tmpDate.ToString("HHmm");
                    // The file type comes from the Environment configuration key, so the same
                    // build can mark its output differently on each install.
                    TransactionHeader.FileType=_General.ReadConfig("Environment");
                    TransactionHeader.RoutingNo="";
                    TransactionHeader.SegmentTerminator="#_seg_term_#";
                    // The source ID is the pharmacy phone with its dashes stripped, the same value
                    // as the pharmacy header phone below.
                    InformationSource.UniqueID=_General.GetDataField(Dtpharmacy,"Phone",0).Replace("-","");
                    InformationSource.SourceName=_General.GetDataField(Dtpharmacy,"Name",0);
                    // The message wraps both range dates, each as yyyyMMdd, in # marks joined by a
                    // hyphen, giving the form #from#-#to#.
                    InformationSource.Message="#" + FromDate.ToString("yyyyMMdd") + "#-#" + ToDate.ToString("yyyyMMdd") + "#";
                    InformationSource.PharmacyDispensingSoftwareVendor="SampleVendor";
                    InformationSource.PhoneNumberofSoftwareVendor="5550100000";
                    PharmacyHeader.NPI=_General.GetDataField(Dtpharmacy,"NPI",0);
                    PharmacyHeader.NCPDPProviderID=_General.GetDataField(Dtpharmacy,"NCPDP",0);
                    PharmacyHeader.DEA=_General.GetDataField(Dtpharmacy,"DEA",0);
                    PharmacyHeader.Pharmacy=_General.GetDataField(Dtpharmacy,"Name",0);
                    PharmacyHeader.Address1=_General.GetDataField(Dtpharmacy,"Address",0);
                    try
                    {
                        // An address longer than 55 characters after trimming is cut to its first
                        // 55. A shorter one keeps the untrimmed stored value. Any exception here
                        // is swallowed, leaving the full address in place.
                        if(_General.GetDataField(Dtpharmacy,"Address",0).Trim().Length>55)
                            PharmacyHeader.Address1=_General.GetDataField(Dtpharmacy,"Address",0).Trim().Substring(0,55);
                    }
                    catch{}
                    PharmacyHeader.Address2="";
                    PharmacyHeader.City=_General.GetDataField(Dtpharmacy,"City",0);
                    // The pharmacy State field holds a master RecordID. It is looked up in the
                    // master table, and its TransmitCode is taken.
                    PharmacyHeader.State=_General.SearchDataField(DtMaster,"RecordID",_General.GetDataField(Dtpharmacy,"State",0),"TransmitCode","");
                    PharmacyHeader.ZIP=_General.GetDataField(Dtpharmacy,"Zip",0).Replace("-","");
                    PharmacyHeader.Phone=_General.GetDataField(Dtpharmacy,"Phone",0).Replace("-","");
                    PharmacyHeader.ContactName=_General.GetDataField(Dtpharmacy,"ContactName",0);
                    // A blank or whitespace-only contact name is replaced with "RPH".
                    if(_General.GetDataField(Dtpharmacy,"ContactName",0).Trim()=="")
                        PharmacyHeader.ContactName="RPH";
                    PharmacyHeader.ChainSiteID="";
                    // The license number comes from the State_License_DPS column of the pharmacy
                    // row.
                    PharmacyHeader.LicenseNumber=_General.GetDataField(Dtpharmacy,"State_License_DPS",0);	//"DPH Code is not displayed anywhere, So taken State License";
                    PharmacyHeader.PharmacyDispenserType="01";
                    PharmacyHeader.MailOrderPharmacy="02";

                    // There is one PatientDetails slot per selected prescription, and slot i is
                    // filled at the end of iteration i.
                    PatientDetail=new PatientDetails[DtRx.Rows.Count];
                    string tmp="";
                    DataTable tbl=null;
                    for(int i=0; i < DtRx.Rows.Count; i++)
                    {
                        tmp="";
                        // A fresh PatientDetails is created on each pass, so no field carries over
                        // from the previous prescription. PatDetails is an instance field and
                        // still holds the last entry after the loop.
                        PatDetails=new PatientDetails(FieldSeperator,SegmentSeperator);
                        PatDetails.Patient.PatientIdentifier="";
                        // The qualifier column holds a record ID. It is trimmed and lower-cased,
                        // then mapped to a two-digit qualifier; empty and unlisted values both
                        // give "99".
                        tmp=_General.GetDataField(DtRx,"PatientIDQaulifier",i).Trim().ToLower();
                        switch (tmp)
                        {
                            case "123":
                                tmp="01";		//	SSN
                                break;
                            case "324":
                                tmp="02";		//  State Issued Identification
                                break;
                            case "325":
                                tmp="05";		//  Unique Number Created by the Dispensing System
                                break;
                            case "121":
                                tmp="06";		//  Driver's License
                                break;
                            case "120":
                                tmp="07";		//  Workers Compensation Claim #
                                break;
                            case "331":
                                tmp="08";		//  Parole Certificate
                                break;
                            case "":
                                tmp="99";		//  Any Other ID
                                break;
                            default :
                                tmp="99";		//  Any Other ID
                                break;
                        }
                        // For the state-issued ID and driver's license qualifiers, the patient
                        // identifier carries the pharmacy's state transmit code; for every other
                        // qualifier it stays empty.
                        if(tmp=="02"  || tmp=="06")
                        {
                            PatDetails.Patient.PatientIdentifier=PharmacyHeader.State;
                        }
                        PatDetails.Patient.IDQualifier=tmp;
                        // The patient ID is always taken from the SocialSecurityNo column,
                        // whatever qualifier was chosen above.
                        PatDetails.Patient.PatientID=_General.GetDataField(DtRx,"SocialSecurityNo",i).ToString();
                        PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier="";
                        PatDetails.Patient.AdditionalPatientIDQualifier="";
                        PatDetails.Patient.AdditionalID="";
                        // The names pass through RemoveSpecialCharac. The drop-off names in the
                        // additional-information segment reuse these cleaned values.
                        PatDetails.Patient.LastName=_General.RemoveSpecialCharac(_General.GetDataField(DtRx,"LName",i));
                        PatDetails.Patient.FirstName=_General.RemoveSpecialCharac(_General.GetDataField(DtRx,"FName",i));
                        PatDetails.Patient.MiddleName="";
                        PatDetails.Patient.NamePrefix="";
                        PatDetails.Patient.NameSuffix="";
                        PatDetails.Patient.AddressInformation1=_General.GetDataField(DtRx,"Address",i);
                        try
                        {
                            // The same 55-character cut applies as for the pharmacy address. A
                            // null address makes Trim throw, and the empty catch absorbs that.
                            if(PatDetails.Patient.AddressInformation1.Trim().Length>55)
                                PatDetails.Patient.AddressInformation1=PatDetails.Patient.AddressInformation1.Trim().Substring(0,55);
                        }
                        catch{}
                        PatDetails.Patient.AddressInformation2="";
                        PatDetails.Patient.City=_General.GetDataField(DtRx,"CITY",i);
                        // The patient state goes through the same master lookup as the pharmacy
                        // state, from RecordID to TransmitCode.
                        PatDetails.Patient.State=_General.SearchDataField(DtMaster,"RecordID",_General.GetDataField(DtRx,"State",i),"TransmitCode","");
                        PatDetails.Patient.ZIP=_General.GetDataField(DtRx,"ZIP",i);
                        PatDetails.Patient.Phone=_General.GetDataField(DtRx,"Phone",i).Replace("-","");
                        // The DOB text is parsed with the shared culture, and an unparseable value
                        // throws out of the loop. A year before 1900 is rejected with an
                        // exception, so such a date stops the whole report instead of being sent.
                        PatDetails.Patient._DOB=Convert.ToDateTime((_General.GetDataField(DtRx,"DOB",i)),_General.Culture);
                        if (PatDetails.Patient._DOB.Year<1900)
                            throw new Exception("Invalid Date of Birth..!!");
                        // The date of birth is sent as yyyyMMdd, while _DOB keeps the parsed
                        // value.
                        PatDetails.Patient.DATEOFBIRTH=PatDetails.Patient._DOB.ToString("yyyyMMdd");

                        // The gender RecordID is looked up for its master Code. "male" and
                        // "female" match in any letter case, and anything else, including a failed
                        // lookup, gives U. When the first test fails, the lookup is run a second
                        // time.
                        if(_General.SearchDataField(DtMaster,"RecordID",_General.GetDataField(DtRx,"Gender",i),"Code","").ToUpper() == "MALE")
                        {
                            PatDetails.Patient.GenderCode="M";
                        }
                        else if(_General.SearchDataField(DtMaster,"RecordID",_General.GetDataField(DtRx,"Gender",i),"Code","").ToUpper() == "FEMALE")
                        {
                            PatDetails.Patient.GenderCode="F";
                        }
                        else
                        {
                            PatDetails.Patient.GenderCode="U";
                        }
                        PatDetails.Patient.SpeciesCode="01";
                        
                        // The location record ID maps to a two-digit code. Record 1562 gives "99"
                        // explicitly, while any unlisted value, including an empty one, gives
                        // "98".
                        tmp=_General.GetDataField(DtRx,"LocationCode",i).Trim();
                        switch (tmp)
                        {
                            case "942":
                                tmp="01";		//Inpatient
                                break;
                            case "1591":
                                tmp="02";		//SNF(Skilled Nursing Facility)
                                break;
                            case "1556":
                                tmp="03";		//LTC (Long Term Care) Facility
                                break;
                            case "1561":
                                tmp="04";		//MI (Mental Illness)
                                break;
                            case "76":
                                tmp="05";		//Clinic
                                break;
                            case "74":
                                tmp="06";		//ER
                                break;
                            case "1560":
                                tmp="07";		//Home/Site Infusion
                                break;
                            case "1573":
                                tmp="10";		//Correctional facility
                                break;
                            case "1583":
                                tmp="11";		//Hospice
                                break;
                            case "1562":
                                tmp="99";		//Other
                                break;
                            default :
                                tmp="98";		//Unknown
                                break;
                        }
                        // The species code is fixed at 01 above for every row, and the mapped
                        // location code is stored here.
                        PatDetails.Patient.PatientLocationCode=tmp;
                        PatDetails.Patient.Country="";
                        PatDetails.Patient.NameofAnimal="";
                        PatDetails.Patient.PatientPreferredLastName="";
                        PatDetails.Patient.PatientPreferredFirstName="";
                        PatDetails.Patient.PatientRaceCategory="";
                        PatDetails.Patient.PatientEthnicity="";
                        PatDetails.Patient.VeterinarySpeciesCode="";
                        PatDetails.Patient.AnimalLocation="";
                        
                        // increment the SegmentCount
                        TPSegmentCount++;
                        // Both counters move together. For each prescription, the patient,
                        // dispensing and prescriber segments add one each, and each compound
                        // ingredient adds one more; the additional-information segment adds none.
                        // For example, if the counters start at 2 and 5, two plain prescriptions
                        // leave them at 8 and 11.
                        TTSegmentCount++;

                        // Every record in this branch is reported with the NewRecord status value,
                        // padded to two characters.
                        PatDetails.DispensingRecord.ReportingStatus=_General.AddStringToLeft(((int)ReportingStatus.NewRecord).ToString(),2,"0");	// 0-> For Original Reporting, 2 -> For Modifications.
                        PatDetails.DispensingRecord.PrescriptionNumber=_General.GetDataField(DtRx,"RxPrintID",i).Trim();
                        // _RXID keeps the internal record ID alongside the printed prescription
                        // number.
                        PatDetails.DispensingRecord._RXID=_General.GetDataField(DtRx,"RxId",i).Trim();
                        // The written and fill dates follow the same rule as the date of birth:
                        // culture parse first, then a year before 1900 throws.
                        DateTime tmpdt=Convert.ToDateTime((_General.GetDataField(DtRx,"Written_Date",i)),_General.Culture);
                        if (tmpdt.Year<1900)
                            throw new Exception("Invalid Rx WrittenDate..!!");
                        PatDetails.DispensingRecord.DateWritten=tmpdt.ToString("yyyyMMdd");
                        tmpdt=Convert.ToDateTime((_General.GetDataField(DtRx,"Fill_Date",i)),_General.Culture);
                        if (tmpdt.Year<1900)
                            throw new Exception("Invalid Rx FillDate..!!");

                        // Refills authorized is the RxRefillID value, also used as RefillNumber
                        // below, plus the Refills column, formatted with no decimals. For example,
                        // "2" and "3" give "5". A non-numeric value in either column throws and
                        // aborts the report.
                        PatDetails.DispensingRecord.RefillsAuthorized=String.Format("{0:0}",(Convert.ToDecimal(_General.GetDataField(DtRx,"RxRefillID",i).Trim()) + Convert.ToDecimal(_General.GetDataField(DtRx,"Refills",i).Trim())));
                        PatDetails.DispensingRecord.DateFilled=tmpdt.ToString("yyyyMMdd");
                        // The decimal conversion keeps the column's own scale in the text, so "2"
                        // stays "2".
                        PatDetails.DispensingRecord.RefillNumber=Convert.ToDecimal(_General.GetDataField(DtRx,"RxRefillID",i).Trim()).ToString();  
                        // The compound flag is compared as the text "1"; the query already turned
                        // null into 0.
                        if(DtRx.Rows[i]["compound_drug"].ToString() == "1")
                        {
                            // A compound gets qualifier 06 and a fixed product ID. The ingredient
                            // loop below may replace both with the first ingredient's NDC.
                            PatDetails.DispensingRecord.ProductIDQualifier="06";
                            PatDetails.DispensingRecord.ProductID="99999999999";
                        }
                        else
                        {
                            PatDetails.DispensingRecord.ProductIDQualifier="01";		// NDC Code = 01/ Labeler Code = 02/ HRI = 03
                            // The NDC is sent with its dashes stripped.
                            PatDetails.DispensingRecord.ProductID=_General.GetDataField(DtRx,"NDC_ProductID",i).Replace("-","");
                        }
                        // For a compound, this is replaced by the first ingredient's quantity in
                        // the loop below. QuantityPrescribed, set later, keeps the QtyFilled value
                        // either way.
                        PatDetails.DispensingRecord.QuantityDispensed=_General.GetDataField(DtRx,"QtyFilled",i);
                        PatDetails.DispensingRecord.DaysSupply=_General.GetDataField(DtRx,"Days",i).Trim();
                        // Only the capsule and liquid record IDs yield codes other than 01. Every
                        // other value, listed or not, reports 01.
                        tmp=_General.GetDataField(DtRx,"Unit_Of_Measure",i).Trim();
                        switch (tmp)
                        {
                            case "124":
                                tmp="01";		//tablets,solids
                                break;
                            case "126":
                                tmp="02";		//capsules
                                break;
                            case "125":
                                tmp="03";		//milliliter,liquids
                                break;
                            case "1200":
                                tmp="01";		//caplet
                                break;
                            case "1201":
                                tmp="01";		//Lozenge
                                break;
                            default :
                                tmp="01";		//tablets,solids
                                break;
                        }
                        PatDetails.DispensingRecord.DrugDosageUnitsCode=tmp;
                        // Origin record IDs map to transmission-form codes, and an empty or
                        // unlisted origin reports 99.
                        tmp=_General.GetDataField(DtRx,"Rx_Origin",i).Trim();
                        switch (tmp)
                        {
                            case "179":
                                tmp="05";		//Fax
                                break;
                            case "180":
                                tmp="04";		//Telephone
                                break;
                            case "178":
                                tmp="02";		//Electronic
                                break;
                            case "177":
                                tmp="01";		//Written
                                break;
                            default :
                                tmp="99";		//Other Transmission Forms
                                break;
                        }
                        PatDetails.DispensingRecord.TransmissionFormofRxOriginCode=tmp;

                        // A pending status of "2" marks the fill as pending. Otherwise, a
                        // completed partial-fill history row for this prescription gives 02, and
                        // no such row gives 00.
                        if(_General.GetDataField(DtRx,"PendingStatus",i)=="2")
                        {
                            PatDetails.DispensingRecord.PartialFillIndicator="01";		// Pending
                        }
                        else
                        {
                            DataTable _Tbl=gen.ReturnDataTable("Select * from Rx_PartialFillHistory where ispartialcompleted=1 and RxID = " + _General.GetDataField(DtRx,"RecordID",i));
                            if(_Tbl.Rows.Count>0)
                                 PatDetails.DispensingRecord.PartialFillIndicator="02";	
                            else
                                 PatDetails.DispensingRecord.PartialFillIndicator="00";
                        }
                                
                        PatDetails.DispensingRecord.PharmacistNPI="";
                        // The pharmacist license is the state license of the user who created this
                        // prescription's process record. The record ID is placed directly into the
                        // query text.
                        tbl=gen.ReturnDataTable("Select  state_license from rx_user where recordid in (select createdby from rx_process where recordid in (" + _General.GetDataField(DtRx,"recordid",i).Trim() + "))");
                        PatDetails.DispensingRecord.PharmacistStateLicenseNumber=_General.GetDataField(tbl,"state_license",0);
                        
                                // An empty or "0" plan ID means cash, or discount card when
                                // PMPIndicator is "1". If reading the indicator throws, the
                                // payment type stays cash.
                                tmp=_General.GetDataField(DtRx,"Plan_ID",i).Trim();
                                if(tmp=="0" || tmp=="")
                                {
                                    PatDetails.DispensingRecord.PaymentType="01";		//Cash
                                    try
                                    {

                                        if (_General.GetDataField(DtRx,"PMPIndicator",i).Trim()=="1")
                                            PatDetails.DispensingRecord.PaymentType="04"; //Discount Card
                                    }
                                    catch
                                    {
                                            PatDetails.DispensingRecord.PaymentType="01";		//Cash
                                    }
                                }
                                else
                                {
                                    // With a plan, the name is matched without regard to case:
                                    // Medicaid gives 02 and Medicare gives 03. Only after those
                                    // does the workers' compensation flag give 06, so a Medicaid
                                    // plan flagged for workers' compensation still reports 02. Any
                                    // other plan reports 04.
                                    tmp=_General.GetDataField(DtRx,"Plan",i).Trim();
                                    if(tmp.ToLower().Trim()=="medicaid")
                                    {
                                        PatDetails.DispensingRecord.PaymentType="02";		//Medicaid
                                    }
                                    else if(tmp.ToLower().Trim()=="medicare")
                                    {
                                        PatDetails.DispensingRecord.PaymentType="03";		//Medicare Part B
                                    }
                                    else if (_General.GetDataField(DtRx,"IsWorkmen",i)=="1")
                                    {
                                        PatDetails.DispensingRecord.PaymentType="06";		//Workers Compensation
                                    }
                                    else
                                    {
                                        PatDetails.DispensingRecord.PaymentType="04";		//Discount Card
                                    }
                                }
                        // The sold date starts as the fill date and is overwritten by the pickup
                        // date when one is stored. The later check restores the fill date if the
                        // result is empty.
                        PatDetails.DispensingRecord.DateSold=PatDetails.DispensingRecord.DateFilled;
                        if(_General.GetDataField(DtRx,"PickupDate",i)!="")
                        {
                            // The pickup date is parsed with the shared culture; unlike the other
                            // dates, it has no year check.
                            tmpdt=Convert.ToDateTime((_General.GetDataField(DtRx,"PickupDate",i)),_General.Culture);
                            PatDetails.DispensingRecord.DateSold=tmpdt.ToString("yyyyMMdd");
                        }
                        if(PatDetails.DispensingRecord.DateSold=="")
                            PatDetails.DispensingRecord.DateSold=PatDetails.DispensingRecord.DateFilled;
                        PatDetails.DispensingRecord.RxNormProductQualifier="";
                        PatDetails.DispensingRecord.RxNormCode="";
                        PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo="";
                        PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo="";
                        // The electronic order and message numbers are filled only when the
                        // process record has a message ID and the pharmacy State is 215 or 299.
                        // Each value is trimmed and cut to 35 characters. Exceptions are
                        // swallowed, keeping whatever was set before the failure.
                        try
                        {
                            DataTable tSurescript=gen.ReturnDataTable("Select SurescriptMsgID,SurescriptOrderNo from rx_process where isnull(SurescriptMsgID,'')!='' and RecordID = " + _General.GetDataField(DtRx,"RecordID",i));
                            if(tSurescript.Rows.Count > 0 && (_General.GetDataField(Dtpharmacy,"State",0)=="215" || _General.GetDataField(Dtpharmacy,"State",0)=="299"))
                            {
                                if(tSurescript.Rows[0]["SurescriptOrderNo"].ToString().Trim().Length>35)
                                    PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo=tSurescript.Rows[0]["SurescriptOrderNo"].ToString().Trim().Substring(0,35);
                                else
                                    PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo=tSurescript.Rows[0]["SurescriptOrderNo"].ToString().Trim();

                                if(tSurescript.Rows[0]["SurescriptMsgID"].ToString().Trim().Length>35)
                                    PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo=tSurescript.Rows[0]["SurescriptMsgID"].ToString().Trim().Substring(0,35);
                                else
                                    PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo=tSurescript.Rows[0]["SurescriptMsgID"].ToString().Trim();
                                
                            }
                        }
                        catch{}
                        // The prescribed quantity reuses QtyFilled rather than a separate
                        // prescribed-quantity column.
                        PatDetails.DispensingRecord.QuantityPrescribed=_General.GetDataField(DtRx,"QtyFilled",i);
                        PatDetails.DispensingRecord.RxSIG="";
                        PatDetails.DispensingRecord.OpioidTreatmentType="";
                        PatDetails.DispensingRecord.DiagnosisCode="";
                        PatDetails.DispensingRecord.TimeWritten="";
                        PatDetails.DispensingRecord.TimeFilled="";
                        PatDetails.DispensingRecord.TimeSold="";
                        PatDetails.DispensingRecord.TotalQuantityRemainingonPrescription="";
                        PatDetails.DispensingRecord.TotalQuantityRemainingDrugDosageUnitsCode="";
                        // Fixed values follow for every prescription: discount card flag 02 and
                        // schedule designation 99, whatever payment type was chosen above.
                        PatDetails.DispensingRecord.DiscountCard="02";		// If discount Card is not used
                        PatDetails.DispensingRecord.ClassificationCodeforAdditionalPaymentType="";
                        PatDetails.DispensingRecord.DiscountCardforAdditionalPaymentType="";
                        PatDetails.DispensingRecord.DEAScheduleStateDesignation="99";
                        PatDetails.DispensingRecord.LastNameInitialsPharmacist="";
                        PatDetails.DispensingRecord.FirstNameofPharmacist="";

                        // increment the SegmentCount
                        TPSegmentCount++;
                        TTSegmentCount++;
                        // This test trims the compound flag before comparing it with "1".
                        if(DtRx.Rows[i]["compound_drug"].ToString().Trim() =="1")
                        {
                            DtDrugCmpd=gen.ReturnDataTable("Select * from Rx_Drugcmddtl where RefRecordID = " + _General.GetDataField(DtRx,"DrugId",i).Trim());
                            // Ingredients come from the cost detail joined to drugs. Only
                            // ingredients whose drug has control class 2 to 6 are kept, ordered by
                            // quantity, largest first. Because the filter is on the joined drug,
                            // an ingredient with no drug row drops out. The first remaining row
                            // drives the dispensing record's NDC and quantity.
                            DtDrugCmpdCost = gen.ReturnDataTable("Select d.control_class,d.Unit_Of_Measure,* from Rx_DrugCmdDtlCost c left outer join rx_drug d on d.recordid=c.DrugId where d.Control_Class in (2,3,4,5,6) and c.RefRecordID = " + _General.GetDataField(DtRx,"DrugId",i).Trim() + " order by convert(float, isnull(c.Quantity,0)) desc ");
                            // The array is sized to the filtered ingredient count. With no rows it
                            // is empty, and the dispensing record keeps qualifier 06 and the fixed
                            // product ID.
                            PatDetails.ArrCDIDetails=new CDIDetails[DtDrugCmpdCost.Rows.Count];
                            for (int j=0; j < DtDrugCmpdCost.Rows.Count; j++)
                            {
                                // Each ingredient gets a new object, and CDIDetails on PatDetails
                                // ends up holding the last one.
                                PatDetails.CDIDetails=new CDIDetails(FieldSeperator,SegmentSeperator);

                                // Sequence numbers run 1, 2, 3 and so on, in the quantity order of
                                // the query.
                                PatDetails.CDIDetails.CompoundDrugIngredientSequenceNo=(j + 1).ToString();
                                PatDetails.CDIDetails.ProductIDQualifier="01";
                                PatDetails.CDIDetails.ProductID=DtDrugCmpdCost.Rows[j]["NDC_productID"].ToString().Trim();
                                // For a compound, the dispensing record takes the NDC of the
                                // first ingredient in the list, which has the largest quantity,
                                // so it matches the QuantityDispensed set below.
                                if(j==0)
                                {
                                    PatDetails.DispensingRecord.ProductIDQualifier="01";
                                    PatDetails.DispensingRecord.ProductID=PatDetails.CDIDetails.ProductID;
                                }
                                PatDetails.CDIDetails.ComponentIngredientQuantity=DtDrugCmpdCost.Rows[j]["Quantity"].ToString().Trim();
                                if(j==0)
                                {
                                    // The dispensed quantity becomes the largest ingredient's
                                    // quantity, not the prescription's QtyFilled.
                                    PatDetails.DispensingRecord.QuantityDispensed=PatDetails.CDIDetails.ComponentIngredientQuantity;
                                }
                                // This is the same unit mapping as for the dispensing record,
                                // minus the caplet and lozenge entries; every unlisted unit
                                // reports 01.
                                tmp=DtDrugCmpdCost.Rows[j]["Unit_Of_Measure"].ToString().Trim();
                                switch (tmp)
                                {
                                    case "124":
                                        tmp="01";		//tablets,solids
                                        break;
                                    case "126":
                                        tmp="02";		//capsules
                                        break;
                                    case "125":
                                        tmp="03";		//milliliter,liquids
                                        break;
                                    default :
                                        tmp="01";		//tablets,solids
                                        break;
                                }
                                PatDetails.CDIDetails.CompoundDrugDosageUnitsCode=tmp;
                                PatDetails.CDIDetails.DEAScheduleStateDesignationofEachIngredient="";
                                // The ingredient is stored at index j and counted as its own
                                // segment.
                                PatDetails.ArrCDIDetails[j]=PatDetails.CDIDetails;
                                // increment the SegmentCount
                                TPSegmentCount++;
                                TTSegmentCount++;
                            }
                        }
                        else
                        {
                            // A non-compound prescription gets a null ingredient array rather than
                            // an empty one.
                            PatDetails.ArrCDIDetails=null;
                        }
                        // By default, the drop-off person is the patient, with relationship 01,
                        // using the patient's qualifier, ID and cleaned names.
                        PatDetails.AIR.StateIssuingRxSerialNo="";
                        PatDetails.AIR.StateIssuedRxSerialNo="";
                        // Pharmacy State 215 gets a fixed issued serial number value; for every
                        // other state it stays empty.
                        if(_General.GetDataField(Dtpharmacy,"State",0)=="215")
                            PatDetails.AIR.StateIssuedRxSerialNo="EEEEEEEE";
                        PatDetails.AIR.IDIssuingJurisdiction="";
                        PatDetails.AIR.IDQualifierOfPersonDroppingOff=PatDetails.Patient.IDQualifier;
                        PatDetails.AIR.IDOfPersonDroppingOff=PatDetails.Patient.PatientID;
                        PatDetails.AIR.RelationshipOfPersonDroppingOff="01";
                        PatDetails.AIR.LastNameOfPersonDroppingOff=PatDetails.Patient.LastName;
                        PatDetails.AIR.FirstNameOfPersonDroppingOff=PatDetails.Patient.FirstName;
                        PatDetails.AIR.LastNameOfPharmacist="";
                        PatDetails.AIR.FirstNameOfPharmacist="";
                        PatDetails.AIR.PickingUpIdentifierQualifier="01";
                        // The first choice for the drop-off person is a point-of-sale sale that
                        // includes this prescription, is not marked returned and has a picking-up
                        // patient ID. The first such row replaces all six fields, names included.
                        // The RxId has its quotes doubled before it goes into the query text.
                        DataTable tblDtpickup=gen.ReturnDataTable("select Pickingup_Lname,Pickingup_Fname,Pickingup_IdQualifier,Pickingup_PatientID,Pickingup_Relationship,Pickingup_Identifier from pos_pos where isnull(pickingup_patientid,'') !='' and recordid in (select posid from pos_posdetail where RxID='" + _General.GetDataField(DtRx,"RxId",i).Trim().Replace("'","''") + "' and ISNULL(ReturnStatus,0)!=1)");
                        if (tblDtpickup.Rows.Count>0)
                        {
                            PatDetails.AIR.IDQualifierOfPersonDroppingOff=tblDtpickup.Rows[0]["Pickingup_IdQualifier"].ToString().Trim();
                            PatDetails.AIR.IDOfPersonDroppingOff=tblDtpickup.Rows[0]["Pickingup_PatientID"].ToString().Trim();
                            PatDetails.AIR.RelationshipOfPersonDroppingOff=tblDtpickup.Rows[0]["Pickingup_Relationship"].ToString().Trim();
                            PatDetails.AIR.LastNameOfPersonDroppingOff=tblDtpickup.Rows[0]["Pickingup_Lname"].ToString().Trim();
                            PatDetails.AIR.FirstNameOfPersonDroppingOff=tblDtpickup.Rows[0]["Pickingup_Fname"].ToString().Trim();
                            PatDetails.AIR.PickingUpIdentifierQualifier=tblDtpickup.Rows[0]["Pickingup_Identifier"].ToString().Trim();
                        }
                        else
                        {
                            // Otherwise, the patient record's own pickup fields are used when its
                            // pickup ID is set, and the names stay the patient's. If neither
                            // source has a row, the patient defaults set above remain.
                            tblDtpickup=gen.ReturnDataTable("select Pickingup_IdQualifier,Pickingup_PatientID,Pickingup_Relationship,Pickingup_Identifier from RX_Patient where isnull(Pickingup_PatientID,'') !='' and RecordID ='" + _General.GetDataField(DtRx,"PatientID",i).Trim().Replace("'","''") + "' ");
                            if(tblDtpickup.Rows.Count>0)
                            {
                                PatDetails.AIR.IDQualifierOfPersonDroppingOff=tblDtpickup.Rows[0]["Pickingup_IdQualifier"].ToString().Trim();
                                PatDetails.AIR.IDOfPersonDroppingOff=tblDtpickup.Rows[0]["Pickingup_PatientID"].ToString().Trim();
                                PatDetails.AIR.RelationshipOfPersonDroppingOff=tblDtpickup.Rows[0]["Pickingup_Relationship"].ToString().Trim();
                                PatDetails.AIR.LastNameOfPersonDroppingOff=PatDetails.Patient.LastName;
                                PatDetails.AIR.FirstNameOfPersonDroppingOff=PatDetails.Patient.FirstName;
                                PatDetails.AIR.PickingUpIdentifierQualifier=tblDtpickup.Rows[0]["Pickingup_Identifier"].ToString().Trim();
                            }

                        }

                        // Prescriber data comes from the same prescription row, and the names are
                        // cleaned the same way as the patient's.
                        PatDetails.Prescriber.NPI=_General.GetDataField(DtRx,"NPI",i);
		                PatDetails.Prescriber.DEANumber=_General.GetDataField(DtRx,"DEA_Number",i);
                        PatDetails.Prescriber.DEANumberSuffix="";
                        PatDetails.Prescriber.PrescriberStateLicenseNo=_General.GetDataField(DtRx,"State_License",i);
                        PatDetails.Prescriber.LastName=_General.RemoveSpecialCharac(_General.GetDataField(DtRx,"PrLName",i));
                        PatDetails.Prescriber.FirstName=_General.RemoveSpecialCharac(_General.GetDataField(DtRx,"PrFName",i));
                        PatDetails.Prescriber.MiddleName="";
                        PatDetails.Prescriber.Phone=_General.GetDataField(DtRx,"Office_Phone",i).Replace("-","");
                        PatDetails.Prescriber.XDEANumber="";
                        PatDetails.Prescriber.JurisdictionStateIssuingPrescriberLicenseNumber="";
                        PatDetails.Prescriber.PrescriberAddress1=_General.GetDataField(DtRx,"PrAddress",i);	
                        try
                        {
                            // The prescriber address gets the same 55-character cut as the other
                            // addresses, and errors are swallowed as there.
                            if(PatDetails.Prescriber.PrescriberAddress1.Trim().Length>55)
                                PatDetails.Prescriber.PrescriberAddress1=PatDetails.Prescriber.PrescriberAddress1.Trim().Substring(0,55);
                        }
                        catch{}
                        PatDetails.Prescriber.PrescriberAddress2="";
                        PatDetails.Prescriber.City=_General.GetDataField(DtRx,"PrCity",i);
                        // The prescriber state is mapped through the master table, like the other
                        // states, from RecordID to TransmitCode.
                        PatDetails.Prescriber.State=_General.SearchDataField(DtMaster,"RecordID",_General.GetDataField(DtRx,"PrState",i),"TransmitCode","");	
                        PatDetails.Prescriber.Zip=_General.GetDataField(DtRx,"PrZip",i).Replace("-","");	
                    
                        // The license jurisdiction is set to the prescriber's state transmit code
                        // only when a state license number exists; otherwise it stays empty.
                        if(PatDetails.Prescriber.PrescriberStateLicenseNo!="")
                            PatDetails.Prescriber.JurisdictionStateIssuingPrescriberLicenseNumber=PatDetails.Prescriber.State;	

                        // increment the SegmentCount
                        TPSegmentCount++;
                        TTSegmentCount++;
                    
                        // The finished entry is stored, and PatDetails is rebuilt on the next
                        // pass.
                        PatientDetail[i]=PatDetails;
                    }
                    // The trailers receive the counters as text. The counters then go back to 2
                    // and 5, so a later call on the same instance counts from those values instead
                    // of from this run's totals.
                    PharmacyTrailer.DetailSegmentCount=TPSegmentCount.ToString();
                    TPSegmentCount=2;
                    // The trailer control number copies the header's, which is either FilePrefix
                    // or TCNum as chosen above.
                    TransactionTrailer.TransactionControlNo= this.TransactionHeader.TransControlNo;
                    TransactionTrailer.SegmentCount=TTSegmentCount.ToString();
                    TTSegmentCount=5;
                
                    // GenerateRequest builds the output from the objects filled here, and its
                    // string is this method's result. FilePrefix is passed by reference, so any
                    // change it makes reaches the caller.
                    string Test=GenerateRequest("5.0",DirectoryPath,ref FilePrefix,IsSend);
                    return Test;
                }
                else
                {

                    
                        // The zero-report branch fills the header, information source and pharmacy
                        // fields as the branch above does. The differences are that the pharmacy
                        // address is not cut to 55 characters and a blank contact name is not
                        // replaced with "RPH".
                        TransactionHeader.VersionNo="5.0";
                        if(_General.GetDataField(Dtpharmacy,"State",0)=="266")
                        {
                            this.TransactionHeader.TransControlNo=FilePrefix;
                        }
                        else
                        {
                            this.TransactionHeader.TransControlNo=this.TCNum;
                        }
                        TransactionHeader.TransType=_General.AddStringToLeft((1).ToString(),2,"0");
                        TransactionHeader.ResponseID="";
                        TransactionHeader.CreationDate=tmpDate.ToString("yyyyMMdd");
                        TransactionHeader.CreationTime=tmpDate.ToString("HHmm");
                        TransactionHeader.FileType=_General.ReadConfig("Environment");
                        TransactionHeader.RoutingNo="";
                        TransactionHeader.SegmentTerminator="#_seg_term_#";
                        InformationSource.UniqueID=_General.GetDataField(Dtpharmacy,"Phone",0).Replace("-","");
                        InformationSource.SourceName=_General.GetDataField(Dtpharmacy,"Name",0);
                        // The message still carries the requested range, so the placeholder report
                        // states which period had no prescriptions.
                        InformationSource.Message="#" + FromDate.ToString("yyyyMMdd") + "#-#" + ToDate.ToString("yyyyMMdd") + "#";
                        InformationSource.PharmacyDispensingSoftwareVendor="SampleVendor";
                        InformationSource.PhoneNumberofSoftwareVendor="5550100000";
                        PharmacyHeader.NPI=_General.GetDataField(Dtpharmacy,"NPI",0);
                        PharmacyHeader.NCPDPProviderID=_General.GetDataField(Dtpharmacy,"NCPDP",0);
                        PharmacyHeader.DEA=_General.GetDataField(Dtpharmacy,"DEA",0);
                        PharmacyHeader.Pharmacy=_General.GetDataField(Dtpharmacy,"Name",0);
                        PharmacyHeader.Address1=_General.GetDataField(Dtpharmacy,"Address",0);
                        PharmacyHeader.Address2="";
                        PharmacyHeader.City=_General.GetDataField(Dtpharmacy,"City",0);
                        PharmacyHeader.State=_General.SearchDataField(DtMaster,"RecordID",_General.GetDataField(Dtpharmacy,"State",0),"TransmitCode","");
                        PharmacyHeader.ZIP=_General.GetDataField(Dtpharmacy,"Zip",0).Replace("-","");
                        PharmacyHeader.Phone=_General.GetDataField(Dtpharmacy,"Phone",0).Replace("-","");
                        PharmacyHeader.ContactName=_General.GetDataField(Dtpharmacy,"ContactName",0);
                        PharmacyHeader.LicenseNumber=_General.GetDataField(Dtpharmacy,"State_License_DPS",0);	//"DPH Code is not displayed anywhere, So taken State License";
                        PharmacyHeader.PharmacyDispenserType="01";
                        PharmacyHeader.MailOrderPharmacy="02";

                        // A single entry stands in for the empty period. The patient is named
                        // "Report" "Zero", and nearly every other field is an empty string.
                        PatientDetail=new PatientDetails[1];
                        PatDetails=new PatientDetails(FieldSeperator,SegmentSeperator);
                        PatDetails.Patient.PatientIdentifier="";
                        PatDetails.Patient.IDQualifier="";
                        PatDetails.Patient.PatientID="";
                        PatDetails.Patient.IDQualifierOfAdditionalPatientIdentifier="";
                        PatDetails.Patient.AdditionalPatientIDQualifier="";
                        PatDetails.Patient.AdditionalID="";
                        PatDetails.Patient.LastName="Report";
                        PatDetails.Patient.FirstName="Zero";
                        PatDetails.Patient.MiddleName="";
                        PatDetails.Patient.NamePrefix="";
                        PatDetails.Patient.NameSuffix="";
                        PatDetails.Patient.AddressInformation1="";	
                        PatDetails.Patient.AddressInformation2="";
                        PatDetails.Patient.City="";
                        PatDetails.Patient.State="";
                        PatDetails.Patient.ZIP="";
                        PatDetails.Patient.Phone="";
                        PatDetails.Patient.GenderCode="";
                        PatDetails.Patient.SpeciesCode="";
                        PatDetails.Patient.PatientLocationCode="";
                        PatDetails.Patient.Country="";
                        PatDetails.Patient.NameofAnimal="";
                        PatDetails.Patient.PatientPreferredLastName="";
                        PatDetails.Patient.PatientPreferredFirstName="";
                        PatDetails.Patient.PatientRaceCategory="";
                        PatDetails.Patient.PatientEthnicity="";
                        PatDetails.Patient.VeterinarySpeciesCode="";
                        PatDetails.Patient.AnimalLocation="";
                        
                        // increment the SegmentCount
                        TPSegmentCount++;
                        TTSegmentCount++;

                        PatDetails.DispensingRecord.ReportingStatus="";	// 0-> For Original Reporting, 2 -> For Modifications.
                        PatDetails.DispensingRecord.PrescriptionNumber="";
                        PatDetails.DispensingRecord._RXID="";
                        PatDetails.DispensingRecord.DateWritten="";
                        // The dispensing record holds no prescription data. Only the fill date,
                        // from the server clock, and the sold date copied from it are set.
                        PatDetails.DispensingRecord.DateFilled=tmpDate.ToString("yyyyMMdd");
                        PatDetails.DispensingRecord.RefillsAuthorized="";
                        PatDetails.DispensingRecord.RefillNumber="";  
        
                        PatDetails.DispensingRecord.ProductIDQualifier="";		// NDC Code = 01/ Labeler Code = 02/ HRI = 03
                        PatDetails.DispensingRecord.ProductID="";
                        
                        PatDetails.DispensingRecord.QuantityDispensed="";
                        PatDetails.DispensingRecord.DaysSupply="";

                        PatDetails.DispensingRecord.DrugDosageUnitsCode="";
                        
                        PatDetails.DispensingRecord.TransmissionFormofRxOriginCode="";

                        PatDetails.DispensingRecord.PartialFillIndicator="";
                        PatDetails.DispensingRecord.PharmacistStateLicenseNumber="";
                        PatDetails.DispensingRecord.PharmacistNPI="";
                        PatDetails.DispensingRecord.PaymentType="";
                        PatDetails.DispensingRecord.DateSold=PatDetails.DispensingRecord.DateFilled;
                        PatDetails.DispensingRecord.RxNormProductQualifier="";
                        PatDetails.DispensingRecord.RxNormCode="";
                        PatDetails.DispensingRecord.ElectronicPrescriptionOrderNo="";
                        PatDetails.DispensingRecord.ElectronicPrescriptionReferenceNo="";
                        PatDetails.DispensingRecord.QuantityPrescribed="";
                        PatDetails.DispensingRecord.RxSIG="";
                        PatDetails.DispensingRecord.OpioidTreatmentType="";
                        PatDetails.DispensingRecord.DiagnosisCode="";
                        PatDetails.DispensingRecord.TimeWritten="";
                        PatDetails.DispensingRecord.TimeFilled="";
                        PatDetails.DispensingRecord.TimeSold="";
                        PatDetails.DispensingRecord.TotalQuantityRemainingonPrescription="";
                        PatDetails.DispensingRecord.TotalQuantityRemainingDrugDosageUnitsCode="";
                        PatDetails.DispensingRecord.DiscountCard="";
                        PatDetails.DispensingRecord.ClassificationCodeforAdditionalPaymentType="";
                        PatDetails.DispensingRecord.DiscountCardforAdditionalPaymentType="";
                        PatDetails.DispensingRecord.DEAScheduleStateDesignation="";
                        PatDetails.DispensingRecord.LastNameInitialsPharmacist="";
                        PatDetails.DispensingRecord.FirstNameofPharmacist="";
                        // increment the SegmentCount
                        TPSegmentCount++;
                        // Only two counts happen in this branch, for the patient and dispensing
                        // segments, and the prescriber segment below adds none. With counters at 2
                        // and 5, the trailers would read 4 and 7.
                        TTSegmentCount++;

                        // After these steps the ingredient array ends as null, the same as for a
                        // non-compound prescription in the branch above.
                        PatDetails.ArrCDIDetails=new CDIDetails[0];
                        PatDetails.CDIDetails=new CDIDetails(FieldSeperator,SegmentSeperator);
                        PatDetails.ArrCDIDetails=null;

                        PatDetails.AIR.StateIssuingRxSerialNo="";
                        PatDetails.AIR.StateIssuedRxSerialNo="";
                        PatDetails.AIR.IDIssuingJurisdiction="";
                        PatDetails.AIR.IDQualifierOfPersonDroppingOff="";
                        PatDetails.AIR.IDOfPersonDroppingOff="";
                        PatDetails.AIR.RelationshipOfPersonDroppingOff="";
                        PatDetails.AIR.LastNameOfPersonDroppingOff="";
                        PatDetails.AIR.FirstNameOfPersonDroppingOff="";
                        PatDetails.AIR.LastNameOfPharmacist="";
                        PatDetails.AIR.FirstNameOfPharmacist="";
                        PatDetails.AIR.PickingUpIdentifierQualifier="";

                        // The prescriber NPI holds the "<blankfield>" marker string, while every
                        // other prescriber field is empty.
                        PatDetails.Prescriber.NPI="<blankfield>";
                        PatDetails.Prescriber.DEANumber="";
                        PatDetails.Prescriber.DEANumberSuffix="";
                        PatDetails.Prescriber.PrescriberStateLicenseNo="";
                        PatDetails.Prescriber.LastName="";
                        PatDetails.Prescriber.FirstName="";
                        PatDetails.Prescriber.MiddleName="";
                        PatDetails.Prescriber.Phone="";
                        PatDetails.Prescriber.XDEANumber="";
                        PatDetails.Prescriber.JurisdictionStateIssuingPrescriberLicenseNumber="";
                        PatDetails.Prescriber.PrescriberAddress1="";	
                        PatDetails.Prescriber.PrescriberAddress2="";
                        PatDetails.Prescriber.City="";
                        PatDetails.Prescriber.State="";	
                        PatDetails.Prescriber.Zip="";	

                    

                        // The placeholder entry is stored, and the counters are copied and reset
                        // exactly as in the main branch.
                        PatientDetail[0]=PatDetails;
                        PharmacyTrailer.DetailSegmentCount=TPSegmentCount.ToString();
                        TPSegmentCount=2;
                        TransactionTrailer.TransactionControlNo= this.TransactionHeader.TransControlNo;
                        TransactionTrailer.SegmentCount=TTSegmentCount.ToString();
                        TTSegmentCount=5;
                    
                        // The zero report returns GenerateRequest's result in the same way as the
                        // main branch, with FilePrefix passed by reference.
                        return GenerateRequest("5.0",DirectoryPath,ref FilePrefix,IsSend);
                 
                }

            }
            catch(Exception ex)
            {
                // On any failure the counters are reset before the exception is rethrown, so a
                // failed run does not inflate the counts of the next report. Failures from row
                // parsing, the queries or GenerateRequest all pass through here.
                TPSegmentCount=2;
                TTSegmentCount=5;
                throw ex;
            }
            finally
            {
            
            }
        }
        #endregion

        #endregion

    }
}
