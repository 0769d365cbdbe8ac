/*
 * Builds pharmacy claim request messages from prescription, insurance and prescriber rows read
 * through ClsGeneral, and hands transmission, response parsing and response checks to
 * ClaimTransmit and General. A request is built in two stages. First an entry method such as
 * GenerateRequest(string[], string) calls RefreshRxData, fills the header, provider, beneficiary
 * and prescription segment objects, and checks each against rules stored in rx_claimrequestreport.
 * Then a parameterless builder validates the header and walks BillingClaims. CreateCOBRequest
 * reuses that path on a second instance and then overwrites insurance, coupon, prescriber and
 * coordination-of-benefits data for another plan. Because the tables, segments and
 * QtyFilledInParent are fields, one instance carries state from one call into the next.
 */
using GARLADOR.ClaimProcess.Classes;
using System;
using System.Collections;
using System.Data;

namespace GARLADOR.ClaimProcess
{
    public class ClaimBillingProcess
    {
        #region Global Variable

        /// <summary>
        /// Segment objects that the request builders fill and later serialize; as fields they keep
        /// whatever an earlier call on the same instance set unless a later call overwrites them.
        /// </summary>
        public MessageDestination TransactionHeader;
        public GARLADOR.ClaimProcess.Classes.BeneficiaryInfo BeneficiaryInformation;
        public GARLADOR.ClaimProcess.Classes.PrescriptionAndProfessionalService PrescriptionAndProfessionalService;
        public Insurance Insurance;
        public Patient Patient;
        public ProviderInfo ProviderInfo;
        GARLADOR.ClaimProcess.Classes.RequestForDetailRecords RequestForDetailRecords;

        /// <summary>
        /// Default claim whose segments take the configured separators; CreateCOBRequest wraps this
        /// object as the only element of BillingClaims on its helper instance.
        /// </summary>
        public BillingClaim bClaim;

        /// <summary>
        /// Claims walked by the builders, one group of segments per claim; when it is null the
        /// claim loop is skipped.
        /// </summary>
        public BillingClaim[] BillingClaims;
        /// <summary>
        /// The separators come from configuration in the constructor and are handed to every
        /// segment object built afterwards, including the COB main and child segments.
        /// </summary>
        public string SegmentSeperator;
        public string FieldSeperator;
        public string GroupSeperator;
        DateTime MinDate = new DateTime(1900, 1, 1);

        /// <summary>
        /// Tables cached by RefreshRxData for one prescription. Several are reloaded only under a
        /// condition (insurance master, nursing home, child documentation), so after a later call
        /// they can still hold rows from an earlier prescription.
        /// </summary>
        private DataTable DtRx, DtRx_Pricing, DtRx_Other, DtMaster, Dtpharmacy;
        private DataTable DtPrescriber, DtEmployer, DtInsurancePlan, DtInsuranceMaster;
        private DataTable DtDURPPS, DtDrugCmpd, DtDrugCmpdCost, DtNursing, DtPrtDocu, DtChdDocu, DtDigCode, DtCOB, DtCOBDetails, DtDugCompTime, DtPrescriberRef;
        string RxPrintID = "";
        string RxGroupID = "";
        /// <summary>
        /// Quantity filled on the parent prescription, kept as text and compared with the current
        /// QtyFilled to choose the refill code 'R' or 'Q'.
        /// </summary>
        string QtyFilledInParent = "0";
        DateTime CurrentDate;
        General _General;
        ClsGeneral gen;
        /// <summary>
        /// Holds the validation rules for one segment class at a time; it is set back to null after
        /// a segment passes.
        /// </summary>
        DataTable dtSSMaster = null;
        string DataFieldDetail = string.Empty;
        #endregion

        /// <summary>
        /// Reads the separators before it creates Insurance, Patient and bClaim, because those
        /// constructors take them; reversing the order would hand them null. The defaults '03',
        /// '01' and 'PX' set here are later overwritten by the request builders, which take the
        /// software id from the insurance row.
        /// </summary>
        public ClaimBillingProcess(BillingType BillingType, string ConnectionString)
        {
            _General = new General();
            gen = new ClsGeneral(ConnectionString);

            SegmentSeperator = _General.ReadConfig("SegSep");
            FieldSeperator = _General.ReadConfig("FieldSep");
            GroupSeperator = _General.ReadConfig("GroupSep");
            TransactionHeader = new MessageDestination();
            BeneficiaryInformation = new GARLADOR.ClaimProcess.Classes.BeneficiaryInfo();
            ProviderInfo = new GARLADOR.ClaimProcess.ProviderInfo();
            RequestForDetailRecords = new Classes.RequestForDetailRecords();
            PrescriptionAndProfessionalService = new GARLADOR.ClaimProcess.Classes.PrescriptionAndProfessionalService();

            TransactionHeader._ServerDate = gen.ServerDate();
            Insurance = new GARLADOR.ClaimProcess.Insurance(FieldSeperator, GroupSeperator, SegmentSeperator);
            Patient = new Patient(FieldSeperator, GroupSeperator, SegmentSeperator);
            bClaim = new GARLADOR.ClaimProcess.BillingClaim(FieldSeperator, GroupSeperator, SegmentSeperator);
            TransactionHeader.VERSIONNUMBER = "03";
            TransactionHeader.TRANSACTIONCODE = "01";
            TransactionHeader.ProviderSoftwareId = "PX";

        }

        /// <summary>
        /// Loads every table one claim needs, keyed from the RxV_RxProcessing row for RxID. Later
        /// queries take their keys from that first row, such as DrugId, PrescriberId, PatientID and
        /// InsurancePlanId. When DtRx has no row, those keys come back empty.
        /// </summary>
        private void RefreshRxData(string RxID)
        {
            DtRx = gen.ReturnDataTable("Select Recordid as 'RxID',convert(varchar(50),DOB, 112) as DOB , * from RXV_RxProcessing Where Recordid = '" + SqlText(RxID.Trim()) + "'");
            DtRx_Other = gen.ReturnDataTable("select * from rx_rxother Where Rxid = '" + SqlText(RxID.Trim()) + "'");
            DtRx_Pricing = gen.ReturnDataTable("select * from rx_rxpricing Where Rxid = '" + SqlText(RxID.Trim()) + "'");
            // Reads QtyFilled from the prescription named by this one's ParentRxID. If no parent
            // row comes back, QtyFilledInParent keeps its previous value, which is '0' on a new
            // instance.
            DataTable DtParentrx = gen.ReturnDataTable("select convert(money,isnull(QtyFilled,'0')) as 'QtyFilled' from RX_Process where RecordID in (select ParentRxID from rx_process where Recordid = '" + SqlText(RxID) + "')");
            if (DtParentrx.Rows.Count > 0)
            {
                // An empty or non-numeric parent quantity is stored as '0', so the refill
                // comparison never parses invalid text.
                if (DtParentrx.Rows[0]["QtyFilled"].ToString() != "" && ClsGeneral.IsNumeric(DtParentrx.Rows[0]["QtyFilled"].ToString()))
                {
                    QtyFilledInParent = DtParentrx.Rows[0]["QtyFilled"].ToString();
                }
                else
                {
                    QtyFilledInParent = "0";
                }
            }


            RxPrintID = _General.GetDataField(DtRx, "RxPrintID", 0);
            RxGroupID = _General.GetDataField(DtRx, "RxGroupID", 0);
            DtDugCompTime = gen.ReturnDataTable("select CompoundTime as CompoundTime,Intervention_Exception_Code,ISNULL(CompoundTotalMin,'0') as 'CompoundSubTotal' from rx_drug Where RecordID = '" + _General.GetDataField(DtRx, "DrugId", 0).Trim() + "'");
            DtPrescriber = gen.ReturnDataTable("Select * from RX_Prescriber Where RecordID = " + _General.GetDataField(DtRx, "PrescriberId", 0).Trim());
            DtEmployer = gen.ReturnDataTable("Select * from RX_Employer Where PatientID = " + _General.GetDataField(DtRx, "PatientID", 0).Trim());
            DtInsurancePlan = gen.ReturnDataTable("Select * from RX_InsurancePlan Where RecordID = " + _General.GetDataField(DtRx, "InsurancePlanId", 0).Trim());
            // The insurance master is read only when the plan row exists. Otherwise
            // DtInsuranceMaster keeps whatever an earlier call loaded, or stays null.
            if (DtInsurancePlan.Rows.Count > 0)
            {
                DtInsuranceMaster = gen.ReturnDataTable("Select * from RX_Insurance Where RecordID = " + _General.GetDataField(DtInsurancePlan, "Plan_ID", 0).Trim());
            }
            DtDURPPS = gen.ReturnDataTable("Select * from RX_ProcessDurCodes Where RxID = '" + _General.GetDataField(DtRx, "RxID", 0).Trim() + "'");
            DtDigCode = gen.ReturnDataTable("Select * from RX_RxDigCode Where RxID = " + _General.GetDataField(DtRx, "RxID", 0).Trim());
            // Nursing home rows are fetched only when NursingID is set, and child documentation
            // rows only when parent documentation exists. Both tables otherwise keep their earlier
            // contents.
            if (_General.GetDataField(DtRx, "NursingID", 0).Trim() != "")
            {
                DtNursing = gen.ReturnDataTable("Select * from RX_NursingHome Where RecordID = " + _General.GetDataField(DtRx, "NursingID", 0).Trim());
            }
            DtPrtDocu = gen.ReturnDataTable("Select * from RX_AdditionalDocumentation Where RxID = " + _General.GetDataField(DtRx, "RxID", 0).Trim());
            if (DtPrtDocu.Rows.Count > 0)
            {
                DtChdDocu = gen.ReturnDataTable("Select * from RX_AddDocm Where AdditionalId = " + _General.GetDataField(DtPrtDocu, "RecordId", 0).Trim());
            }
            DtDrugCmpd = gen.ReturnDataTable("Select * from Rx_Drugcmddtl where RefRecordID = " + _General.GetDataField(DtRx, "DrugId", 0).Trim());
        }

        /// <summary>
        /// Turns a decimal quantity string into digits with three implied decimals. Whole numbers
        /// get '000' appended, so '12' becomes '12000'. With a dot, the integer part is followed by
        /// the fraction padded to three characters through AddStringToRight, and an empty fraction
        /// as in '12.' is treated as '0'. Only the first two dot-separated parts are used.
        /// </summary>
        public string FormatQTY(string qtydispensed)
        {
            if (qtydispensed.Contains("."))
            {
                string[] arrQty = qtydispensed.Split('.');
                qtydispensed = arrQty[0].ToString() + _General.AddStringToRight(arrQty[1] == "" ? "0" : arrQty[1].ToString(), 3, "0");
            }
            else
            {
                qtydispensed += "000";
            }
            return qtydispensed;
        }

        public double FormatQTYCanada(string qtydispensed)
        {
            double Qty = Convert.ToDouble(qtydispensed);
            if (qtydispensed.Contains("."))
            {
                Qty = Qty / 10d;
            }
            else
            {
                Qty = Qty / 10d;
            }
            return Qty;
        }

        /// <summary>
        /// Builds the same implied-decimal digits as FormatQTY but with two places ('7' becomes
        /// '700', '7.5' pads '5' to two characters). It then passes the result to
        /// General.FormatAmount along with DtMaster, so DtMaster should be loaded before the call.
        /// </summary>
        public string FormatPercent(string qtydispensed)
        {
            if (qtydispensed.Contains("."))
            {
                string[] arrQty = qtydispensed.Split('.');
                qtydispensed = arrQty[0].ToString() + _General.AddStringToRight(arrQty[1] == "" ? "0" : arrQty[1].ToString(), 2, "0");
            }
            else
            {
                qtydispensed += "00";
            }
            return _General.FormatAmount(DtMaster, qtydispensed);
        }

        /// <summary>
        /// Builds a claim request for the first id in RxID; any further ids are not read. The
        /// segments are filled in order (header, provider, beneficiary, prescription). Each is
        /// checked against its rx_claimrequestreport rules, and a failing check throws with the
        /// rule message. Any exception is logged through WriteError and thrown again. An empty RxID
        /// array returns an empty string.
        /// </summary>
        public string GenerateRequest(string[] RxID, string TraceNo)
        {
            try
            {
                CurrentDate = gen.ServerDate();
                if (RxID.Length > 0)
                {
                    // DtMaster serves as the lookup table for every SearchDataField call below,
                    // which turns a stored RecordID into its TransmitCode or Code. It has to be
                    // loaded before RefreshRxData and the segment fills.
                    DtMaster = gen.ReturnDataTable("Select * from RX_Master");
                    Dtpharmacy = gen.ReturnDataTable("Select top 1 * from Rx_Pharmacy");
                    RefreshRxData(RxID[0]);
                    //---------- Transaction Header -------------
                    TransactionHeader.IIN = _General.GetDataField(DtRx, "Plan_Bin", 0);
                    TransactionHeader.VERSIONNUMBER = "03";
                    TransactionHeader.TRANSACTIONCODE = "01";
                    TransactionHeader.ProviderSoftwareId = _General.GetDataField(DtInsuranceMaster, "Software_Vendor_Id", 0);
                    TransactionHeader.ProviderSoftwareVersion = "01";
                    // Five spaces are not null or empty, so ValidateRequest's ActiveDeviceId check
                    // passes with this value.
                    TransactionHeader.ActiveDeviceId = "     ";

                    // Validation happens only when rules exist for the class. ValidateSegment
                    // returns an empty string on success; any other text aborts the request with
                    // an exception.
                    dtSSMaster = gen.ReturnDataTable("select * from rx_claimrequestreport where class='MessageDestination'");
                    if (dtSSMaster.Rows.Count > 0)
                    {
                        string valMessage = _General.ValidateSegment(TransactionHeader.GetType(), TransactionHeader, dtSSMaster);
                        if (valMessage != "")
                        {
                            throw new Exception(valMessage + "\r\n Electronic Refill could not be send..!!");
                        }
                        dtSSMaster = null;
                    }
                    //---------------------------------------------

                    //-------- Provider Segment ------------

                    ProviderInfo.PharmacyIdCode = _General.GetDataField(DtInsuranceMaster, "Processor_Control", 0);
                    // Provider date is six characters: two-digit year, then month and day each
                    // left-padded with '0' to two places. The server date stands in when the fill
                    // date is empty.
                    string FillDate = _General.GetDataField(DtRx, "Fill_date", 0);
                    if (FillDate != "")
                    {
                        ProviderInfo.ProviderTransDate = _General.AddStringToLeft(Convert.ToDateTime(FillDate).ToString("yy"), 2, "0") + _General.AddStringToLeft(Convert.ToDateTime(FillDate).Month.ToString(), 2, "0") + _General.AddStringToLeft(Convert.ToDateTime(FillDate).Day.ToString(), 2, "0");
                    }
                    else
                    {
                        ProviderInfo.ProviderTransDate = _General.AddStringToLeft(CurrentDate.ToString("yy"), 2, "0") + _General.AddStringToLeft(CurrentDate.Month.ToString(), 2, "0") + _General.AddStringToLeft(CurrentDate.Day.ToString(), 2, "0");
                    }

                    // The caller's trace number wins when given; otherwise the RxID column of the
                    // prescription row is used.
                    if (TraceNo != "")
                    {
                        ProviderInfo.TraceNumber = TraceNo;
                    }
                    else { ProviderInfo.TraceNumber = _General.GetDataField(DtRx, "RxID", 0); }
                    dtSSMaster = gen.ReturnDataTable("select * from rx_claimrequestreport where class='ProviderInfo'");
                    if (dtSSMaster.Rows.Count > 0)
                    {
                        string valMessage = _General.ValidateSegment(ProviderInfo.GetType(), ProviderInfo, dtSSMaster);
                        if (valMessage != "")
                        {
                            throw new Exception(valMessage + "\r\n Electronic Refill could not be send..!!");
                        }
                        dtSSMaster = null;
                    }
                    //---------------------------------------------
                    //----------- Beneficial Information ---------
                    string ODBPlan = _General.GetDataField(DtInsuranceMaster, "ODBPlan", 0);
                    // For an ODB plan whose intervention code maps (case-insensitively) to the
                    // TransmitCode 'MJ', the carrier id and patient names are sent empty. Every
                    // other case fills them from the plan and prescription rows.
                    if (ODBPlan == "1")
                    {
                        if (_General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtDugCompTime, "Intervention_Exception_Code", 0), "TransmitCode", "").ToLower() == "MJ".ToLower())
                        {
                            BeneficiaryInformation.CarrierId = "";
                            BeneficiaryInformation.PatientFirstName = "";
                            BeneficiaryInformation.PatientLastName = "";
                        }
                        else
                        {
                            BeneficiaryInformation.CarrierId = _General.GetDataField(DtInsurancePlan, "CarrierId", 0);
                            // Names go through RemoveSpecialCharac with 12 for the first name and
                            // 15 for the last name.
                            BeneficiaryInformation.PatientFirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "FName", 0), 12);
                            BeneficiaryInformation.PatientLastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "LName", 0), 15);
                        }
                    }
                    else
                    {
                        BeneficiaryInformation.CarrierId = _General.GetDataField(DtInsurancePlan, "CarrierId", 0);
                        BeneficiaryInformation.PatientFirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "FName", 0), 12);
                        BeneficiaryInformation.PatientLastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "LName", 0), 15);
                    }
                    BeneficiaryInformation.GroupNumorCode = _General.GetDataField(DtRx, "GroupNo", 0);
                    BeneficiaryInformation.ClientIdorCode = _General.GetDataField(DtRx, "CardID", 0);
                    BeneficiaryInformation.PatientCode = _General.GetDataField(DtRx, "PersonCode", 0);
                    BeneficiaryInformation.PatientDOB = _General.GetDateField(DtRx, "DOB", 0);
                    BeneficiaryInformation.CardHolderId = _General.GetDataField(DtInsurancePlan, "Cardholder_Name", 0);
                    // Relation is stored as a master RecordID; its TransmitCode is sent, and '0'
                    // is used when no match is found.
                    BeneficiaryInformation.Relationship = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "Relation", 0), "TransmitCode", "0");
                    BeneficiaryInformation.ProvincialHealthcareId = _General.GetDataField(DtRx, "SocialSecurityNo", 0);
                    BeneficiaryInformation.PatientGender = "";
                    // The gender's master Code is compared case-insensitively with 'MALE' and
                    // 'FEMALE' to give 'M' or 'F'. Any other code leaves the field empty.
                    if (_General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "Gender", 0), "Code", "").ToUpper() == "MALE")
                    {
                        BeneficiaryInformation.PatientGender = "M";
                    }
                    else if (_General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "Gender", 0), "Code", "").ToUpper() == "FEMALE")
                    {
                        BeneficiaryInformation.PatientGender = "F";
                    }
                    dtSSMaster = gen.ReturnDataTable("select * from rx_claimrequestreport where class='BeneficiaryInfo'");
                    if (dtSSMaster.Rows.Count > 0)
                    {
                        string valMessage = _General.ValidateSegment(BeneficiaryInformation.GetType(), BeneficiaryInformation, dtSSMaster);
                        if (valMessage != "")
                        {
                            throw new Exception(valMessage + "\r\n Electronic Refill could not be send..!!");
                        }
                        dtSSMaster = null;
                    }
                    //------------ Prescription Records Segment --------------------
                    PrescriptionAndProfessionalService.MedicalReasonReference = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "IntermediateAuthTypeID", 0), "TransmitCode", "");
                    PrescriptionAndProfessionalService.MedicalCondition = _General.GetDataField(DtRx, "IntermediateAuthId", 0);
                    // Both the original and current prescription numbers are RxGroupID with its
                    // dashes removed.
                    PrescriptionAndProfessionalService.OriginalPrescriptionNumber = RxGroupID.Replace("-", "").Trim();

            // RxRefillID is parsed as an integer, so '03' is sent as '3'. An empty or non-numeric
            // value throws here.
            PrescriptionAndProfessionalService.RefillRepeatAuthorization = Convert.ToInt32(_General.GetDataField(DtRx, "RxRefillID", 0)).ToString();

            string strRxPrintID = RxPrintID;
            string[] arrRxPrintID = strRxPrintID.Split('-');
            // Joins the first two dash-separated parts of RxPrintID. A value without a dash makes
            // the second index throw, and the catch below logs and rethrows.
            RxPrintID = arrRxPrintID[0].ToString() + arrRxPrintID[1].ToString();
            PrescriptionAndProfessionalService.CurrentRxNumber = RxGroupID.Replace("-","").Trim(); 	
            PrescriptionAndProfessionalService.DINGPPIN = _General.GetDataField(DtRx, "NDC_ProductID", 0);
            PrescriptionAndProfessionalService.SSC = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "SSC", 0), "TransmitCode", "");
            double QtyFilled = Convert.ToDouble(_General.GetDataField(DtRx, "QtyFilled", 0));
            // Quantity is formatted with one decimal and the dot removed, so 30 gives '300' and
            // 12.5 gives '125'. This assumes the current culture writes '.' as the decimal
            // separator.
            PrescriptionAndProfessionalService.Quantity = string.Format("{0:0.0}", QtyFilled).Replace(".", "");
            // IsRefill '0' gives 'N'. For '1', 'R' is used when the parent's filled quantity
            // equals this fill and 'Q' otherwise. Any other value leaves the code from the
            // previous call on this instance.
            if (_General.GetDataField(DtRx, "IsRefill", 0).Trim() == "0")
            {
                PrescriptionAndProfessionalService.NewRefillCode = "N";
            }
            else if (_General.GetDataField(DtRx, "IsRefill", 0).Trim() == "1")
            {
                if (Convert.ToDouble(QtyFilledInParent) == QtyFilled)
                {
                    PrescriptionAndProfessionalService.NewRefillCode = "R";
                }
                else
                {
                    PrescriptionAndProfessionalService.NewRefillCode = "Q";
                }
            }
            PrescriptionAndProfessionalService.DaysSupply = _General.GetDataField(DtRx, "Days", 0);
            PrescriptionAndProfessionalService.PrescriberId = _General.GetDataField(DtPrescriber, "State_License", 0);
            PrescriptionAndProfessionalService.PrescriberIdReference = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "PrescriberIDReference", 0), "TransmitCode", "0");
            PrescriptionAndProfessionalService.ProductSelection = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "DAW", 0), "TransmitCode", "0");
            PrescriptionAndProfessionalService.UnlistedCompound = _General.SearchDataField(DtMaster, "RecordId", _General.GetDataField(DtRx, "UnlistedCompound", 0), "TransmitCode", "");
            PrescriptionAndProfessionalService.SpecialAuthNumOrCode = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "Prior_Auth_Type", 0), "TransmitCode", "");
            PrescriptionAndProfessionalService.InterventionAndExceptionCode = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtDugCompTime, "Intervention_Exception_Code", 0), "TransmitCode", "");
            // Money fields are formatted with two decimals and the dot removed, so 15.5 gives
            // '1550'.
            double TotalDrugCost = Convert.ToDouble(_General.GetDataFieldCost(DtRx, "Cost", 0));
            PrescriptionAndProfessionalService.DrugCost = string.Format("{0:0.00}", TotalDrugCost).Replace(".", "");
            double TotalIngredientCost = Convert.ToDouble(_General.GetDataFieldCost(DtRx, "Markup", 0));
            PrescriptionAndProfessionalService.CostUpcharge = string.Format("{0:0.00}", TotalIngredientCost).Replace(".", "");
            double TotalDispensingFee = Convert.ToDouble(_General.GetDataFieldCost(DtRx, "Fee", 0));
            PrescriptionAndProfessionalService.ProfessionalFee = string.Format("{0:0.00}", TotalDispensingFee).Replace(".", "");
            // Compounding charge and time are copied as text from the rx_drug row, with
            // CompoundSubTotal defaulting to '0' in the query.
            PrescriptionAndProfessionalService.CompoundingCharge = _General.GetDataField(DtDugCompTime, "CompoundSubTotal", 0);
            PrescriptionAndProfessionalService.CompoundingTime = _General.GetDataField(DtDugCompTime, "CompoundTime", 0);
            double TotalOtherAmount = Convert.ToDouble(_General.GetDataFieldCost(DtRx, "SSfee", 0));
            PrescriptionAndProfessionalService.SpecialServiceFee = string.Format("{0:0.00}", TotalOtherAmount).Replace(".", "");
            PrescriptionAndProfessionalService.PreviouslyPaid = "";
            PrescriptionAndProfessionalService.PhamacistId = _General.GetDataField(Dtpharmacy, "NCPDP", 0);
            string AdjuDate = _General.GetDataField(DtRx, "AdjudicationDate", 0);
            if (AdjuDate != "")
            {
                PrescriptionAndProfessionalService.AdjudicaionDate = _General.AddStringToLeft(Convert.ToDateTime(AdjuDate).ToString("yy"), 2, "0") + _General.AddStringToLeft(Convert.ToDateTime(AdjuDate).Month.ToString(), 2, "0") + _General.AddStringToLeft(Convert.ToDateTime(AdjuDate).Day.ToString(), 2, "0");
            }
            else
            {
                PrescriptionAndProfessionalService.AdjudicaionDate = _General.AddStringToLeft(CurrentDate.ToString("yy"), 2, "0") + _General.AddStringToLeft(CurrentDate.Month.ToString(), 2, "0") + _General.AddStringToLeft(CurrentDate.Day.ToString(), 2, "0");
            }
            PrescriptionAndProfessionalService.AdjudicaionDate = "000000";
            dtSSMaster = gen.ReturnDataTable("select * from rx_claimrequestreport where class='PrescriptionAndProfessionalService'");
            if (dtSSMaster.Rows.Count > 0)
            {
                string valMessage = _General.ValidateSegment(PrescriptionAndProfessionalService.GetType(), PrescriptionAndProfessionalService, dtSSMaster);
                if (valMessage != "")
                {
                    throw new Exception(valMessage + "\r\n Electronic Refill could not be send..!!");
                }
                dtSSMaster = null;
            }

            // With all four header segments filled and checked, the parameterless GenerateRequest
            // validates the header and assembles the result.
            return GenerateRequest();

                }
        }
        catch (Exception es)
        {
            // Logs under the GenerateRequest name and rethrows, so callers still see the failure.
            _General.WriteError("GenerateRequest", "ShowForm", es.Message, es);
            throw es;
        }
        return string.Empty;
    }

    /// <summary>
    /// Builds a detail-records request from the RX_Insurance row RecID rather than from a
    /// prescription. It fills RequestForDetailRecords, checks it against its rx_claimrequestreport
    /// rules, and then calls GenerateRequestForDetail. An unknown RecID returns an empty string.
    /// </summary>
    public string GenerateRequestForDetailRecords(string RecID, string TransactionCode, string AdjudicationDate, string TraceNo)
    {


        try
        {
            // An empty transaction code defaults to '30'.
            if (TransactionCode == "")
            {
                TransactionCode = "30";
            }

            CurrentDate = gen.ServerDate();
            DataTable InsInfoDT = gen.ReturnDataTable("select * from RX_Insurance where RecordId = '" + SqlText(RecID) + "'");
            if (InsInfoDT.Rows.Count == 0) return "";
            RequestForDetailRecords.IssuerIdentificationNumber = _General.GetDataField(InsInfoDT, "Plan_Bin", 0);
            RequestForDetailRecords.VersionNumber = "03";
            RequestForDetailRecords.TransactionCode = TransactionCode;
            RequestForDetailRecords.ProviderSoftwareID = _General.GetDataField(InsInfoDT, "Software_Vendor_Id", 0);
            RequestForDetailRecords.ProviderSoftwareVersion = "01";
            RequestForDetailRecords.ActiveDeviceID = "   ";

            //-------- Provider Segment ------------

            RequestForDetailRecords.PharmacyIDCode = _General.GetDataField(InsInfoDT, "Processor_Control", 0);
            // The caller's adjudication date is used both as the provider transaction date and as
            // the adjudication date.
            RequestForDetailRecords.ProviderTransactionDate = AdjudicationDate;
            RequestForDetailRecords.TraceNumber = TraceNo;

            RequestForDetailRecords.CarrierID = _General.GetDataField(InsInfoDT, "CarrierId", 0);
            RequestForDetailRecords.GroupNumberOrCode = _General.GetDataField(InsInfoDT, "GroupNo", 0);
            RequestForDetailRecords.AdjudicationDate = AdjudicationDate;
            // Beginning and end record markers are fixed to eight zeros.
            RequestForDetailRecords.BeginningofRecord = "00000000";
            RequestForDetailRecords.EndofRecord = "00000000";


            dtSSMaster = gen.ReturnDataTable("select * from rx_claimrequestreport where class='RequestForDetailRecords'");
            if (dtSSMaster.Rows.Count > 0)
            {
                string valMessage = _General.ValidateSegment(RequestForDetailRecords.GetType(), RequestForDetailRecords, dtSSMaster);
                if (valMessage != "")
                {
                    throw new Exception(valMessage + "\r\n Electronic Refill could not be send..!!");
                }
                dtSSMaster = null;
            }
            return GenerateRequestForDetail();

        }
        catch (Exception es)
        {
            _General.WriteError("GenerateRequest", "ShowForm", es.Message, es);
            throw es;
        }
    }

    /// <summary>
    /// Returns only the serialized COBOP_main segment of the claim. It reads the main object that
    /// GenerateRequestForCOB creates, so that method or other code must set COBOP_main first.
    /// </summary>
    public string GenerateRequestForReverseCOB(BillingClaim bClaim)
    {
        try
        {
            string Temp_str = "";

            Temp_str = bClaim.COBOP_main.GetSegment(bClaim.COBOP_main.GetType()) + Temp_str;
            return Temp_str;
        }
        catch (Exception es)
        {
            throw es;
        }
    }
    /// <summary>
    /// Serializes every COB child of the claim, then builds a fresh COBOP_main whose count is the
    /// number of children and puts its segment in front. A null or empty child array returns an
    /// empty string, so the claim string carries no COB part. Each call replaces bClaim.COBOP_main.
    /// </summary>
    public string GenerateRequestForCOB(BillingClaim bClaim)
    {
        try
        {
            Coordination_Of_Benefits_Other_Payments_Child CO = new Coordination_Of_Benefits_Other_Payments_Child();
            if (bClaim.arrCOBOP_child == null) return "";
            if (bClaim.arrCOBOP_child.Length == 0) return "";
            string strFS = "#_V_S_#";

            string temp_pharmacy = "";
            // Each child is serialized by GetSegmentForCOB, passing the type of the blank child
            // CO.
            foreach (Coordination_Of_Benefits_Other_Payments_Child obj in bClaim.arrCOBOP_child)
            {
                temp_pharmacy += obj.GetSegmentForCOB(CO.GetType());
            }
            // When the marker '#_V_S_#' appears anywhere, its length in characters is removed from
            // the start. This assumes the joined text begins with the marker.
            if (temp_pharmacy.Contains(strFS))
                temp_pharmacy = temp_pharmacy.Remove(0, strFS.Length);


            // The main segment gets the current separators, and its count is the child array's
            // length as text, for example '2' for two other payers.
            bClaim.COBOP_main = new Coordination_Of_Benefits_Other_Payments_Main(FieldSeperator, GroupSeperator, SegmentSeperator);
            bClaim.COBOP_main.COORDINATIONOFBENEFITSOTHERPAYMENTSCOUNT = bClaim.arrCOBOP_child.Length.ToString();
            temp_pharmacy = bClaim.COBOP_main.GetSegment(bClaim.COBOP_main.GetType()) + temp_pharmacy;

            return temp_pharmacy;
        }
        catch (Exception es)
        {
            throw es;
        }
    }

    /// <summary>
    /// ValidateRequest runs first; if any header field is missing, the result is '$hlserror$  '
    /// followed by that message. Otherwise the claims are walked and the returned text comes from
    /// General.GetSeperator applied to General.Messagesegment.
    /// </summary>
    public string GenerateRequest()
    {
        string ValidationMsg = ValidateRequest();
        try
        {
            if (ValidationMsg != "1")
            {
                return "$hlserror$  " + ValidationMsg;
            }
            string strDetail = string.Empty;
            if (BillingClaims != null)
            {
                // Each claim's segments are joined in a fixed order: claim, pricing, pharmacy,
                // prescriber, COB, worker compensation, DUR/PPS, coupon, compound, clinical,
                // additional documentation, facility, narrative. GenerateRequestForCOB also
                // replaces each claim's COBOP_main.
                foreach (BillingClaim bClaim in BillingClaims)
                {
                    strDetail = strDetail + GroupSeperator + bClaim.Claim.GetSegment(bClaim.Claim.GetType()) +
                                  bClaim.Pricing.GetSegment(bClaim.Pricing.GetType()) +
                                    bClaim.Pharmacy.GetSegment(bClaim.Pharmacy.GetType()) +
                                    bClaim.Prescriber.GetSegment(bClaim.Prescriber.GetType()) +
                                    GenerateRequestForCOB(bClaim) +
                                    bClaim.WorkerCompensation.GetSegment(bClaim.WorkerCompensation.GetType()) +
                                    bClaim.DURPPS.GetSegment(bClaim.DURPPS.GetType()) +
                                     bClaim.Coupon.GetSegment(bClaim.Coupon.GetType()) +
                                     bClaim.Compound.GetSegment(bClaim.Compound.GetType()) +
                                    bClaim.Clinical.GetSegment(bClaim.Clinical.GetType()) +
                                    bClaim.AdditionalDocInfo.GetSegment(bClaim.AdditionalDocInfo.GetType()) +
                                    bClaim.Facility.GetSegment(bClaim.Facility.GetType()) +
                                    bClaim.Narrative.GetSegment(bClaim.Narrative.GetType());
                }

            }
            return _General.GetSeperator(_General.Messagesegment);
        }
        catch (Exception ex)
        {
            throw ex;
        }

    }
    /// <summary>
    /// Same flow as GenerateRequest(), but the missing-field check runs on RequestForDetailRecords
    /// through ValidateRequestForDetail.
    /// </summary>
    public string GenerateRequestForDetail()
    {
        string ValidationMsg = ValidateRequestForDetail();
        try
        {
            if (ValidationMsg != "1")
            {
                return "$hlserror$  " + ValidationMsg;
            }
            string strDetail = string.Empty;
            if (BillingClaims != null)
            {
                foreach (BillingClaim bClaim in BillingClaims)
                {
                    strDetail = strDetail + GroupSeperator + bClaim.Claim.GetSegment(bClaim.Claim.GetType()) +
                                  bClaim.Pricing.GetSegment(bClaim.Pricing.GetType()) +
                                    bClaim.Pharmacy.GetSegment(bClaim.Pharmacy.GetType()) +
                                    bClaim.Prescriber.GetSegment(bClaim.Prescriber.GetType()) +
                                   GenerateRequestForCOB(bClaim) +
                                    bClaim.WorkerCompensation.GetSegment(bClaim.WorkerCompensation.GetType()) +
                                    bClaim.DURPPS.GetSegment(bClaim.DURPPS.GetType()) +
                                     bClaim.Coupon.GetSegment(bClaim.Coupon.GetType()) +
                                     bClaim.Compound.GetSegment(bClaim.Compound.GetType()) +
                                    bClaim.Clinical.GetSegment(bClaim.Clinical.GetType()) +
                                    bClaim.AdditionalDocInfo.GetSegment(bClaim.AdditionalDocInfo.GetType()) +
                                    bClaim.Facility.GetSegment(bClaim.Facility.GetType()) +
                                    bClaim.Narrative.GetSegment(bClaim.Narrative.GetType());
                }

            }
            return _General.GetSeperator(_General.Messagesegment);
        }
        catch (Exception ex)
        {
            throw ex;
        }

    }

    /// <summary>
    /// Builds the reversal variant of GenerateRequest(string[], string) for the first id only. It
    /// sends transaction code '11' and a three-space device id, and has no ODB branch: carrier and
    /// patient names are always filled. Errors are logged and rethrown, and an empty id array
    /// returns an empty string.
    /// </summary>
    public string GenerateRequestForReverse(string[] RxID, string TraceNo)
    {

        try
        {
            CurrentDate = gen.ServerDate();
            if (RxID.Length > 0)
            {
                DtMaster = gen.ReturnDataTable("Select * from RX_Master");
                Dtpharmacy = gen.ReturnDataTable("Select top 1 * from Rx_Pharmacy");
                RefreshRxData(RxID[0]);
                //---------- Transaction Header -------------
                TransactionHeader.IIN = _General.GetDataField(DtRx, "Plan_Bin", 0);
                TransactionHeader.VERSIONNUMBER = "03";
                string VERSIONNUMBER = _General.GetDataField(DtInsuranceMaster, "VERSIONNUMBER", 0);
                TransactionHeader.TRANSACTIONCODE = "11";
                TransactionHeader.ProviderSoftwareId = _General.GetDataField(DtInsuranceMaster, "Software_Vendor_Id", 0);
                TransactionHeader.ProviderSoftwareVersion = "01";
                TransactionHeader.ActiveDeviceId = "   ";

                dtSSMaster = gen.ReturnDataTable("select * from rx_claimrequestreport where class='MessageDestination'");
                if (dtSSMaster.Rows.Count > 0)
                {
                    string valMessage = _General.ValidateSegment(TransactionHeader.GetType(), TransactionHeader, dtSSMaster);
                    if (valMessage != "")
                    {
                        throw new Exception(valMessage + "\r\n Electronic Refill could not be send..!!");
                    }
                    dtSSMaster = null;
                }
                //---------------------------------------------

                //-------- Provider Segment ------------

                ProviderInfo.PharmacyIdCode = _General.GetDataField(DtInsuranceMaster, "Processor_Control", 0);
                string FillDate = _General.GetDataField(DtRx, "Fill_Date", 0);
                if (FillDate != "")
                {
                    ProviderInfo.ProviderTransDate = _General.AddStringToLeft(Convert.ToDateTime(FillDate).ToString("yy"), 2, "0") + _General.AddStringToLeft(Convert.ToDateTime(FillDate).Month.ToString(), 2, "0") + _General.AddStringToLeft(Convert.ToDateTime(FillDate).Day.ToString(), 2, "0");
                }
                else
                {
                    ProviderInfo.ProviderTransDate = _General.AddStringToLeft(CurrentDate.ToString("yy"), 2, "0") + _General.AddStringToLeft(CurrentDate.Month.ToString(), 2, "0") + _General.AddStringToLeft(CurrentDate.Day.ToString(), 2, "0");
                }

                if (TraceNo != "")
                {
                    ProviderInfo.TraceNumber = TraceNo;
                }
                else { ProviderInfo.TraceNumber = _General.GetDataField(DtRx, "RxID", 0); }
                dtSSMaster = gen.ReturnDataTable("select * from rx_claimrequestreport where class='ProviderInfo'");
                if (dtSSMaster.Rows.Count > 0)
                {
                    string valMessage = _General.ValidateSegment(ProviderInfo.GetType(), ProviderInfo, dtSSMaster);
                    if (valMessage != "")
                    {
                        throw new Exception(valMessage + "\r\n Electronic Refill could not be send..!!");
                    }
                    dtSSMaster = null;
                }
                //---------------------------------------------
                //----------- Beneficial Information ---------
                BeneficiaryInformation.CarrierId = _General.GetDataField(DtInsurancePlan, "CarrierId", 0);
                BeneficiaryInformation.GroupNumorCode = _General.GetDataField(DtRx, "GroupNo", 0);
                BeneficiaryInformation.ClientIdorCode = _General.GetDataField(DtRx, "CardID", 0);
                BeneficiaryInformation.PatientCode = _General.GetDataField(DtRx, "PersonCode", 0);
                BeneficiaryInformation.PatientDOB = _General.GetDateField(DtRx, "DOB", 0);
                BeneficiaryInformation.CardHolderId = _General.GetDataField(DtInsurancePlan, "Cardholder_Name", 0);
                BeneficiaryInformation.Relationship = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "Relation", 0), "TransmitCode", "0");
                BeneficiaryInformation.PatientFirstName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "FName", 0), 12);
                BeneficiaryInformation.PatientLastName = _General.RemoveSpecialCharac(_General.GetDataField(DtRx, "LName", 0), 15);
                BeneficiaryInformation.ProvincialHealthcareId = _General.GetDataField(DtRx, "SocialSecurityNo", 0);
                BeneficiaryInformation.PatientGender = "";
                if (_General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "Gender", 0), "Code", "").ToUpper() == "MALE")
                {
                    BeneficiaryInformation.PatientGender = "M";
                }
                else if (_General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "Gender", 0), "Code", "").ToUpper() == "FEMALE")
                {
                    BeneficiaryInformation.PatientGender = "F";
                }
                dtSSMaster = gen.ReturnDataTable("select * from rx_claimrequestreport where class='BeneficiaryInfo'");
                if (dtSSMaster.Rows.Count > 0)
                {
                    string valMessage = _General.ValidateSegment(BeneficiaryInformation.GetType(), BeneficiaryInformation, dtSSMaster);
                    if (valMessage != "")
                    {
                        throw new Exception(valMessage + "\r\n Electronic Refill could not be send..!!");
                    }
                    dtSSMaster = null;
                }
                //------------ Prescription Records Segment --------------------
                PrescriptionAndProfessionalService.MedicalReasonReference = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "IntermediateAuthTypeID", 0), "TransmitCode", "");
                PrescriptionAndProfessionalService.MedicalCondition = _General.GetDataField(DtRx, "IntermediateAuthId", 0);
                double QtyFilled = Convert.ToDouble(_General.GetDataField(DtRx, "QtyFilled", 0));
                // Refill code rules match GenerateRequest: '0' gives 'N', and '1' gives 'R' or 'Q'
                // depending on whether the parent quantity equals this fill.
                if (_General.GetDataField(DtRx, "IsRefill", 0).Trim() == "0")
                {
                    PrescriptionAndProfessionalService.NewRefillCode = "N";
                }
                if (_General.GetDataField(DtRx, "IsRefill", 0).Trim() == "1")
                {
                    if (Convert.ToDouble(QtyFilledInParent) == QtyFilled)
                    {
                        PrescriptionAndProfessionalService.NewRefillCode = "R";
                    }
                    else
                    {
                        PrescriptionAndProfessionalService.NewRefillCode = "Q";
                    }
                }
                PrescriptionAndProfessionalService.OriginalPrescriptionNumber = RxGroupID.Replace("-", "").Trim();

                PrescriptionAndProfessionalService.RefillRepeatAuthorization = Convert.ToInt32(_General.GetDataField(DtRx, "RxRefillID", 0)).ToString();
                PrescriptionAndProfessionalService.CurrentRxNumber = RxGroupID.Replace("-", "").Trim();
                PrescriptionAndProfessionalService.DINGPPIN = _General.GetDataField(DtRx, "NDC_ProductID", 0);
                PrescriptionAndProfessionalService.SSC = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "SSC", 0), "TransmitCode", "");
                PrescriptionAndProfessionalService.Quantity = string.Format("{0:0.0}", QtyFilled).Replace(".", "");
                PrescriptionAndProfessionalService.DaysSupply = _General.GetDataField(DtRx, "Days", 0);
                PrescriptionAndProfessionalService.PrescriberIdReference = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "PrescriberIDReference", 0), "TransmitCode", "0");
                PrescriptionAndProfessionalService.PrescriberId = _General.GetDataField(DtPrescriber, "State_License", 0);
                PrescriptionAndProfessionalService.ProductSelection = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "DAW", 0), "TransmitCode", "0");
                PrescriptionAndProfessionalService.UnlistedCompound = _General.SearchDataField(DtMaster, "RecordId", _General.GetDataField(DtRx, "UnlistedCompound", 0), "TransmitCode", "");
                PrescriptionAndProfessionalService.SpecialAuthNumOrCode = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtRx, "Prior_Auth_Type", 0), "TransmitCode", "");
                PrescriptionAndProfessionalService.InterventionAndExceptionCode = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtDugCompTime, "Intervention_Exception_Code", 0), "TransmitCode", "");
                double TotalDrugCost = Convert.ToDouble(_General.GetDataFieldCost(DtRx, "Cost", 0));
                PrescriptionAndProfessionalService.DrugCost = string.Format("{0:0.00}", TotalDrugCost).Replace(".", "");
                double TotalIngredientCost = Convert.ToDouble(_General.GetDataFieldCost(DtRx, "Markup", 0));
                PrescriptionAndProfessionalService.CostUpcharge = string.Format("{0:0.00}", TotalIngredientCost).Replace(".", "");
                double TotalDispensingFee = Convert.ToDouble(_General.GetDataFieldCost(DtRx, "Fee", 0));
                PrescriptionAndProfessionalService.ProfessionalFee = string.Format("{0:0.00}", TotalDispensingFee).Replace(".", "");
                PrescriptionAndProfessionalService.CompoundingCharge = _General.GetDataField(DtDugCompTime, "CompoundSubTotal", 0);
                PrescriptionAndProfessionalService.CompoundingTime = _General.GetDataField(DtDugCompTime, "CompoundTime", 0);
                double TotalOtherAmount = Convert.ToDouble(_General.GetDataFieldCost(DtRx, "SSfee", 0));
                PrescriptionAndProfessionalService.SpecialServiceFee = string.Format("{0:0.00}", TotalOtherAmount).Replace(".", "");
                PrescriptionAndProfessionalService.PreviouslyPaid = "";
                PrescriptionAndProfessionalService.PhamacistId = _General.GetDataField(Dtpharmacy, "NCPDP", 0);
                string AdjuDate = _General.GetDataField(DtRx, "AdjudicationDate", 0);
                if (AdjuDate != "")
                {
                    PrescriptionAndProfessionalService.AdjudicaionDate = _General.AddStringToLeft(Convert.ToDateTime(AdjuDate).ToString("yy"), 2, "0") + _General.AddStringToLeft(Convert.ToDateTime(AdjuDate).Month.ToString(), 2, "0") + _General.AddStringToLeft(Convert.ToDateTime(AdjuDate).Day.ToString(), 2, "0");
                }
                else
                {
                    PrescriptionAndProfessionalService.AdjudicaionDate = _General.AddStringToLeft(CurrentDate.ToString("yy"), 2, "0") + _General.AddStringToLeft(CurrentDate.Month.ToString(), 2, "0") + _General.AddStringToLeft(CurrentDate.Day.ToString(), 2, "0");
                }

                dtSSMaster = gen.ReturnDataTable("select * from rx_claimrequestreport where class='PrescriptionAndProfessionalService'");
                if (dtSSMaster.Rows.Count > 0)
                {
                    string valMessage = _General.ValidateSegment(PrescriptionAndProfessionalService.GetType(), PrescriptionAndProfessionalService, dtSSMaster);
                    if (valMessage != "")
                    {
                        throw new Exception(valMessage + "\r\n Electronic Refill could not be send..!!");
                    }
                    dtSSMaster = null;
                }

                return GenerateRequest();

            }
        }
        catch (Exception es)
        {
            _General.WriteError("GenerateRequest", "ShowForm", es.Message, es);
            throw es;
        }
        return string.Empty;
    }



    /// <summary>
    /// Returns the Insurance segment followed by each claim's segments, each claim starting with
    /// the group separator. Literal '&lt;1e&gt;', '&lt;1c&gt;' and '&lt;1d&gt;' tokens are then
    /// replaced by the control characters 30, 28 and 29. A failed header check returns the
    /// '$hlserror$' message instead.
    /// </summary>
    public string GenerateClaimRequestOnly()
    {
        string ValidationMsg = ValidateRequest();
        try
        {
            if (ValidationMsg != "1")
            {
                return "$hlserror$  " + ValidationMsg;
            }
            string strDetail = Insurance.GetSegment(Insurance.GetType());
            if (BillingClaims != null)
            {
                foreach (BillingClaim bClaim in BillingClaims)
                {
                    strDetail = strDetail + GroupSeperator + bClaim.Claim.GetSegment(bClaim.Claim.GetType()) +
                                  bClaim.Pricing.GetSegment(bClaim.Pricing.GetType()) +
                                    bClaim.Pharmacy.GetSegment(bClaim.Pharmacy.GetType()) +
                                    bClaim.Prescriber.GetSegment(bClaim.Prescriber.GetType()) +
                                   GenerateRequestForCOB(bClaim) +
                                    bClaim.WorkerCompensation.GetSegment(bClaim.WorkerCompensation.GetType()) +
                                    bClaim.DURPPS.GetSegment(bClaim.DURPPS.GetType()) +
                                     bClaim.Coupon.GetSegment(bClaim.Coupon.GetType()) +
                                     bClaim.Compound.GetSegment(bClaim.Compound.GetType()) +
                                     bClaim.Clinical.GetSegment(bClaim.Clinical.GetType()) +
                                    bClaim.AdditionalDocInfo.GetSegment(bClaim.AdditionalDocInfo.GetType()) +
                                    bClaim.Facility.GetSegment(bClaim.Facility.GetType()) +
                                    bClaim.Narrative.GetSegment(bClaim.Narrative.GetType());
                }

            }
            // Replacement runs after every segment is joined, so tokens coming from any segment or
            // from the configured separators become the real control characters.
            strDetail = strDetail.Replace("<1e>", ((char)30).ToString()).Replace("<1c>", ((char)28).ToString()).Replace("<1d>", ((char)29).ToString());
            return strDetail;
        }
        catch (Exception ex)
        {
            throw ex;
        }

    }
    /// <summary>
    /// Returns the header, provider, beneficiary and prescription segments joined in that order,
    /// after the same header validation as GenerateRequest().
    /// </summary>
    public string GenerateHeaderOnly()
    {
        string ValidationMsg = ValidateRequest();
        try
        {
            if (ValidationMsg != "1")
            {
                return "$hlserror$  " + ValidationMsg;
            }
            string strDetail = string.Empty;
            strDetail = TransactionHeader.GetSegment() + ProviderInfo.GetSegment() + BeneficiaryInformation.GetSegment() + PrescriptionAndProfessionalService.GetSegment();
            return strDetail;

        }
        catch (Exception ex)
        {
            throw ex;
        }

    }
    /// <summary>
    /// Creates a ClaimTransmit for each call and returns whatever TransmitRSIClaim produces for the
    /// request text, file path and transmission flag.
    /// </summary>
    public string TransmitRequest(string Request, string FilePath, string ActiveTransmission)
    {
        try
        {
            ClaimTransmit _ClaimTransmit = new ClaimTransmit();
            return _ClaimTransmit.TransmitRSIClaim(Request, FilePath, ActiveTransmission);
        }
        catch (Exception es)
        {
            throw es;
        }
    }

    /// <summary>
    /// Parsing of a response is delegated to General. This wrapper and the ones that follow only
    /// rethrow what those calls raise.
    /// </summary>
    public ArrayList ExtactResponse(string Response)
    {
        try
        {
            return _General.ExtactResponse(Response);
        }
        catch (Exception es)
        {
            throw es;
        }
    }
    public ArrayList ExtactResponseForDetailedRecord(string Response)
    {
        try
        {
            return _General.ExtactResponseForDetailedRecord(Response);
        }
        catch (Exception es)
        {
            throw es;
        }
    }
    public ArrayList ExtactResponseDetail(string Response)
    {
        try
        {
            return _General.ExtactResponseForDetail(Response);
        }
        catch (Exception es)
        {
            throw es;
        }
    }
    public ArrayList TestingResponse()
    {
        try
        {
            return _General.TestingResponse();
        }
        catch (Exception es)
        {
            throw es;
        }
    }
    /// <summary>
    /// Passes the connection wrapper gen along, so General can read or write the database while
    /// judging the response.
    /// </summary>
    public bool CheckResponseStatus(ArrayList MyArr, string Type, string RxID, bool IsCob, string PatientInsPlanID)
    {
        try
        {
            return _General.CheckResponseStatus(MyArr, Type, RxID, IsCob, PatientInsPlanID, gen);
        }
        catch (Exception es)
        {
            throw es;
        }
    }
    public bool IsResponseAccepted(string Response, string Type, string RxID, bool IsCob, string PatientInsPlanID)
    {
        try
        {
            return _General.IsResponseAccepted(Response, Type, RxID, IsCob, PatientInsPlanID, gen);
        }
        catch (Exception es)
        {
            throw es;
        }
    }
    /// <summary>
    /// The request extractors receive the current server date along with the text.
    /// </summary>
    public ArrayList ExtactRequest(string Response)
    {
        try
        {
            return _General.ExtactRequest(Response, gen.ServerDate());
        }
        catch (Exception es)
        {
            throw es;
        }
    }
    public ArrayList ExtactRequestDetail(string Response)
    {
        try
        {
            return _General.ExtactRequestForDetail(Response, gen.ServerDate());
        }
        catch (Exception es)
        {
            throw es;
        }
    }
    public string WriteResponse(ArrayList myarr)
    {
        try
        {
            return _General.WriteResponse(myarr);
        }
        catch (Exception es)
        {
            throw es;
        }
    }

    /// <summary>
    /// Checks the header fields in a fixed order and returns the first missing one as an upper-case
    /// message, or '1' when all are present. Callers compare with '1' only, so any other text
    /// counts as failure.
    /// </summary>
    public string ValidateRequest()
    {
        try
        {
            if (this == null) return "EligibilityVerificationProcess Missing".ToUpper();
            if (TransactionHeader == null) return "TransactionHeader Missing".ToUpper();
            if (string.IsNullOrEmpty(TransactionHeader.IIN)) return "TransactionHeader BINNUMBER Missing".ToUpper();
            if (string.IsNullOrEmpty(TransactionHeader.VERSIONNUMBER)) return "TransactionHeader VERSIONRELEASENUMBER Missing".ToUpper();
            if (string.IsNullOrEmpty(TransactionHeader.TRANSACTIONCODE)) return "TransactionHeader TRANSACTIONCODE Missing".ToUpper();
            if (string.IsNullOrEmpty(TransactionHeader.ActiveDeviceId)) return "TransactionHeader ActiveDeviceid Missing".ToUpper();
            if (string.IsNullOrEmpty(TransactionHeader.ProviderSoftwareVersion)) return "TransactionHeader SoftwareVersion Missing".ToUpper();
            if (string.IsNullOrEmpty(TransactionHeader.ProviderSoftwareId)) return "TransactionHeader ProviderSoftwareId Missing".ToUpper();
            return "1";
        }
        catch (Exception es)
        {
            throw es;
        }
    }
    /// <summary>
    /// Runs the same checks on RequestForDetailRecords. The messages still say TRANSACTIONHEADER.
    /// </summary>
    public string ValidateRequestForDetail()
    {
        try
        {
            if (this == null) return "RequestForDetailRecords Missing".ToUpper();
            if (RequestForDetailRecords == null) return "TransactionHeader Missing".ToUpper();
            if (string.IsNullOrEmpty(RequestForDetailRecords.IssuerIdentificationNumber)) return "TransactionHeader BINNUMBER Missing".ToUpper();
            if (string.IsNullOrEmpty(RequestForDetailRecords.VersionNumber)) return "TransactionHeader VERSIONRELEASENUMBER Missing".ToUpper();
            if (string.IsNullOrEmpty(RequestForDetailRecords.TransactionCode)) return "TransactionHeader TRANSACTIONCODE Missing".ToUpper();
            if (string.IsNullOrEmpty(RequestForDetailRecords.ActiveDeviceID)) return "TransactionHeader ActiveDeviceid Missing".ToUpper();
            if (string.IsNullOrEmpty(RequestForDetailRecords.ProviderSoftwareVersion)) return "TransactionHeader SoftwareVersion Missing".ToUpper();
            if (string.IsNullOrEmpty(RequestForDetailRecords.ProviderSoftwareID)) return "TransactionHeader ProviderSoftwareId Missing".ToUpper();

            return "1";
        }
        catch (Exception es)
        {
            throw es;
        }
    }

    /// <summary>
    /// Splits the multi-valued DUR/PPS fields of obj into one child DUR_PPS per reason-for-service
    /// code, stored in obj._arrDURPPS. Entry i of each other field goes to child i, and a field
    /// with fewer entries gives ''. For example, REASONFORSERVICECODE 'A#_V_S_#B' with
    /// PROFESSIONALSERVICECODE 'X' gives child 1 (A, X) and child 2 (B, ''). Without a reason code,
    /// _arrDURPPS stays null.
    /// </summary>
    DUR_PPS SetDurPPS(DUR_PPS obj)
    {
        obj._arrDURPPS = null;
        System.Reflection.PropertyInfo[] _Properties = obj.GetType().GetProperties();
        string MyValue = "";
        string[] array_RFSC = { "#_V_S_#" };
        string[] arrRFSC = null;
        string[] arrPSC = null;
        string[] arrROC = null;
        string[] arrDURPPSLOC = null;
        string[] arrDURCOAI = null;
        string[] arrDURCOA = null;
        int index = 0;
        foreach (System.Reflection.PropertyInfo _PropertyInfo in _Properties)
        {
            MyValue = "";
            // Properties whose names contain '_' are read as empty, so only the plain upper-case
            // field properties feed the split.
            if (!_PropertyInfo.Name.Contains("_"))
            {
                MyValue = _PropertyInfo.GetValue(obj, null) == null ? string.Empty : _PropertyInfo.GetValue(obj, null).ToString().Trim();
            }
            if (!string.IsNullOrEmpty(MyValue))
            {
                if (_PropertyInfo.Name == "SEGMENTIDENTIFICATION") continue;
                // Values are upper-cased before splitting on '#_V_S_#', so the child codes are
                // always upper case.
                string[] _Tmp = MyValue.ToUpper().Trim().Split(array_RFSC, StringSplitOptions.None);

                if (_PropertyInfo.Name == "REASONFORSERVICECODE")
                {
                    arrRFSC = _Tmp;
                }
                else if (_PropertyInfo.Name == "PROFESSIONALSERVICECODE")
                {
                    arrPSC = _Tmp;
                }
                else if (_PropertyInfo.Name == "RESULTOFSERVICECODE")
                {
                    arrROC = _Tmp;
                }
                else if (_PropertyInfo.Name == "DURPPSLEVELOFEFFORT")
                {
                    arrDURPPSLOC = _Tmp;
                }
                else if (_PropertyInfo.Name == "DURCOAGENTIDQUALIFIER")
                {
                    arrDURCOAI = _Tmp;
                }
                else if (_PropertyInfo.Name == "DURCOAGENTID")
                {
                    arrDURCOA = _Tmp;
                }
            }
        }
        index = 0;
        if (arrRFSC != null)
        {
            obj._arrDURPPS = new DUR_PPS[arrRFSC.Length];
            foreach (string val in arrRFSC)
            {
                // Each child takes obj's separators and a 1-based counter as text.
                DUR_PPS durpps = new DUR_PPS(obj._FieldSeperator, obj._GroupSeperator, obj._SegmentSeperator);
                durpps.DURPPSCODECOUNTER = (index + 1).ToString();
                if (val != null)
                {
                    durpps.REASONFORSERVICECODE = val;
                }
                else
                {
                    durpps.REASONFORSERVICECODE = "";
                }
                if (arrPSC != null)
                {
                    if (index < arrPSC.Length)
                    {
                        durpps.PROFESSIONALSERVICECODE = (arrPSC[index]) == null ? "" : arrPSC[index].ToString();
                    }
                    else
                    {
                        durpps.PROFESSIONALSERVICECODE = "";
                    }
                }
                else
                {
                    durpps.PROFESSIONALSERVICECODE = "";
                }
                if (arrROC != null)
                {
                    if (index < arrROC.Length)
                    {
                        durpps.RESULTOFSERVICECODE = (arrROC[index]) == null ? "" : arrROC[index].ToString();
                    }
                    else
                    {
                        durpps.RESULTOFSERVICECODE = "";
                    }
                }
                else
                {
                    durpps.RESULTOFSERVICECODE = "";
                }
                if (arrDURPPSLOC != null)
                {
                    if (index < arrDURPPSLOC.Length)
                    {
                        durpps.DURPPSLEVELOFEFFORT = (arrDURPPSLOC[index]) == null ? "" : arrDURPPSLOC[index].ToString();
                    }
                    else
                    {
                        durpps.DURPPSLEVELOFEFFORT = "";
                    }
                }
                else
                {
                    durpps.DURPPSLEVELOFEFFORT = "";
                }
                if (arrDURCOAI != null)
                {
                    if (index < arrDURCOAI.Length)
                    {
                        durpps.DURCOAGENTIDQUALIFIER = (arrDURCOAI[index]) == null ? "" : arrDURCOAI[index].ToString();
                    }
                    else
                    {
                        durpps.DURCOAGENTIDQUALIFIER = "";
                    }
                }
                else
                {
                    durpps.DURCOAGENTIDQUALIFIER = "";
                }
                if (arrDURCOA != null)
                {
                    if (index < arrDURCOA.Length)
                    {
                        durpps.DURCOAGENTID = (arrDURCOA[index]) == null ? "" : arrDURCOA[index].ToString();
                    }
                    else
                    {
                        durpps.DURCOAGENTID = "";
                    }
                }
                else
                {
                    durpps.DURCOAGENTID = "";
                }

                obj._arrDURPPS[index] = durpps;
                index++;

            }
        }
        return obj;
    }

    /// <summary>
    /// Builds a coordination-of-benefits request for RxID against the plan NewInsPlanID. A new
    /// ClaimBillingProcess first builds the primary request, and its fields are then overwritten
    /// with the new plan's insurance, coupon, COB and prescriber data. GenerateType 'ClaimsOnly' or
    /// 'HeaderOnly' picks the output; any other value goes through GenerateRequest().
    /// </summary>
    public string CreateCOBRequest(string ConnectionString, DataTable DTRxMaster, string RxID, string ClaimTransitID, string NewInsPlanID, string Previous_Request, string Previous_Response, string GenerateType, bool IsDirectCOBTransmisstion)
    {
        try
        {
            // This instance's lookups below use the caller's master table, while the helper
            // instance loads its own RX_Master in GenerateRequest.
            DtMaster = DTRxMaster;
            DataTable dtTemp = gen.ReturnDataTable("Select Other_cov_Code from rx_process where recordid='" + SqlText(RxID) + "'");
            // A zero or empty other-coverage code is written as 171 for direct transmission and
            // 410 otherwise. dtTemp still holds the value read before this update, and strrecordid
            // is derived from that value.
            if (_General.GetDataField(dtTemp, "Other_cov_Code", 0).Trim() == "0" || _General.GetDataField(dtTemp, "Other_cov_Code", 0).Trim() == "")
                gen.ReturnDataTable("update rx_process set Other_cov_Code = " + ((IsDirectCOBTransmisstion == true) ? "171" : "410") + "  where recordid='" + SqlText(RxID) + "'");
            ClaimBillingProcess oBilProcess = new ClaimBillingProcess(BillingType.Billing, ConnectionString);
            oBilProcess.BillingClaims = new BillingClaim[] { oBilProcess.bClaim };
            // The request text returned here is discarded. The call matters only because it fills
            // the helper's header and segment objects and loads its tables.
            oBilProcess.GenerateRequest(new string[] { RxID }, "");
            // Plan data for the new plan. The insurance master and prescriber are reloaded only
            // when the plan row exists; otherwise they keep whatever this instance loaded earlier.
            DtInsurancePlan = gen.ReturnDataTable("Select * from RX_InsurancePlan Where RecordID ='" + SqlText(NewInsPlanID) + "'");

            if (DtInsurancePlan.Rows.Count > 0)
            {
                DtInsuranceMaster = gen.ReturnDataTable("Select * from RX_Insurance Where RecordID = " + _General.GetDataField(DtInsurancePlan, "Plan_ID", 0).Trim());
                DtPrescriber = gen.ReturnDataTable("Select * from RX_Prescriber Where RecordID in (select top 1 prescriberid from rx_process where recordid='" + SqlText(RxID) + "') ");
            }
            oBilProcess.TransactionHeader.ProviderSoftwareId = _General.GetDataField(DtInsuranceMaster, "Software_Vendor_Id", 0);
            oBilProcess.TransactionHeader.IIN = _General.GetDataField(DtInsuranceMaster, "Plan_Bin", 0);

            oBilProcess.bClaim.Claim.MEDICAIDSUBROGATIONINTERNALCONTROLNUMBERTRANSACTIONCONTROLNUMBERICNTCN = _General.GetDataField(DtInsuranceMaster, "MedicaidSubrogationInternalControlNo", 0);
            // Coupon fields are set only when the plan's coupon amount is non-empty and greater
            // than zero. Text that is not numeric makes Convert.ToDecimal throw.
            if (_General.GetDataField(DtInsurancePlan, "CouponvalueAmount", 0).Trim() != "")
            {
                if (Convert.ToDecimal(_General.GetDataField(DtInsurancePlan, "CouponvalueAmount", 0)) > 0)
                {
                    oBilProcess.bClaim.Coupon.COUPONTYPE = _General.SearchDataField(DtMaster, "RecordId", _General.GetDataField(DtInsurancePlan, "CouponType", 0), "TransmitCode", "");
                    oBilProcess.bClaim.Coupon.COUPONNUMBER = _General.GetDataField(DtInsurancePlan, "CouponNumber", 0);
                    oBilProcess.bClaim.Coupon.COUPONVALUEAMOUNT = _General.FormatAmount(DtMaster, _General.GetDataField(DtInsurancePlan, "CouponvalueAmount", 0));
                }
            }
            // Insurance segment identification uses prefix 'AM' and value '04', with cardholder,
            // plan, group and Medicaid fields taken from the new plan.
            oBilProcess.Insurance._SEGMENTIDENTIFICATION_FieldPrefix = "AM";
            oBilProcess.Insurance.SEGMENTIDENTIFICATION = "04";
            oBilProcess.Insurance.CARDHOLDERID = _General.GetDataField(DtInsurancePlan, "CardID", 0);
            oBilProcess.Insurance.HOMEPLAN = _General.GetDataField(DtInsurancePlan, "Home_Plan", 0);
            oBilProcess.Insurance.PLANID = _General.GetDataField(DtInsurancePlan, "PatientPlanCode", 0);
            oBilProcess.Insurance.GROUPID = _General.GetDataField(DtInsurancePlan, "GroupNo", 0);
            oBilProcess.Insurance.PERSONCODE = _General.GetDataField(DtInsurancePlan, "PersonCode", 0);
            oBilProcess.Insurance.PATIENTRELATIONSHIPCODE = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtInsurancePlan, "Relation", 0), "TransmitCode", "0");
            oBilProcess.Insurance.MEDIGAPID = _General.GetDataField(DtInsurancePlan, "MedigapID", 0);
            oBilProcess.Insurance.MEDICAIDIDNUMBER = _General.GetDataField(DtInsurancePlan, "MedicadId", 0);
            oBilProcess.Insurance.MEDICAIDAGENCYNUMBER = _General.GetDataField(DtInsuranceMaster, "MedicaidAgencyNo", 0);
            /*overrides*/
            Insurance.MEDICAIDIDNUMBER = _General.GetDataField(DtRx, "MedicadId", 0);
            Insurance.MEDICAIDAGENCYNUMBER = _General.GetDataField(DtRx, "MedicaidAgencyNo", 0);
            /*Overrides*/
            string strFS = "#_V_S_#";
            string strrecordid = _General.SearchDataField(DtMaster, "RecordId", _General.GetDataField(dtTemp, "Other_cov_Code", 0), "TransmitCode", "");
            // Direct transmission takes only the newest rx_cob row that is rejected and not
            // reversed, plus its details. Otherwise every rx_cob row that is neither rejected nor
            // reversed is used, with all their details.
            if (IsDirectCOBTransmisstion == true)
            {
                DtCOB = gen.ReturnDataTable("select top 1 * from rx_cob where isnull(IsRejected,0) = 1 and isnull(isreversed,0)=0 and rxid = '" + SqlText(RxID) + "' order by recordid desc ");
                if (DtCOB.Rows.Count > 0)
                {
                    DtCOBDetails = gen.ReturnDataTable(" select * from rx_cobdetail where cobid in (" + DtCOB.Rows[0]["RecordID"].ToString() + " )");
                }
                else
                {
                    DtCOBDetails = gen.ReturnDataTable(" select * from rx_cobdetail where cobid in (select top 1 recordid from rx_cob where isnull(IsRejected,0) = 1 and isnull(isreversed,0)=0 and rxid = '" + SqlText(RxID) + "'  order by recordid desc  )");
                }

            }
            else
            {
                DtCOB = gen.ReturnDataTable("select * from rx_cob where isnull(IsRejected,0) = 0 and isnull(isreversed,0)=0 and rxid = '" + SqlText(RxID) + "'");
                DtCOBDetails = gen.ReturnDataTable(" select * from rx_cobdetail where cobid in (select recordid from rx_cob where isnull(IsRejected,0) = 0 and isnull(isreversed,0)=0 and rxid = '" + SqlText(RxID) + "')");
            }
            // Children are built only when there are both COB rows and detail rows. Otherwise
            // arrCOBOP_child is left as the helper created it.
            if (DtCOB.Rows.Count > 0 && DtCOBDetails.Rows.Count > 0)
            {
                Coordination_Of_Benefits_Other_Payments_Child[] COArr = new Coordination_Of_Benefits_Other_Payments_Child[DtCOB.Rows.Count];
                for (int cnt = 0; cnt < DtCOB.Rows.Count; cnt++)
                {
                    Coordination_Of_Benefits_Other_Payments_Child COInfo = new Coordination_Of_Benefits_Other_Payments_Child(oBilProcess.FieldSeperator, oBilProcess.GroupSeperator, oBilProcess.SegmentSeperator);
                    // Each value is appended after the marker, and because the field starts out
                    // null, the first append produces the marker followed by the value. The
                    // cleanup loop below removes that leading marker.
                    COInfo.OTHERPAYERCOVERAGETYPE = COInfo.OTHERPAYERCOVERAGETYPE + strFS + _General.SearchDataField(DtMaster, "RecordId", _General.GetDataField(DtCOB, "OP_Coverage_Type", cnt), "TransmitCode", "");
                    COInfo.OTHERPAYERIDQUALIFIER = COInfo.OTHERPAYERIDQUALIFIER + strFS + _General.SearchDataField(DtMaster, "RecordId", _General.GetDataField(DtCOB, "OP_ID_Qualifier", cnt), "TransmitCode", "");
                    COInfo.OTHERPAYERID = COInfo.OTHERPAYERID + strFS + _General.GetDataField(DtCOB, "OP_Id", cnt);
                    // The other-payer date is the creation date of the linked Rx_ClaimTransmission
                    // row, formatted as a four-digit year followed by two-digit month and day.
                    DateTime dtClaimTransmitted = Convert.ToDateTime(_General.GetDataField(gen.ReturnDataTable("select createddate from dbo.Rx_ClaimTransmission where recordid = (" + _General.GetDataField(DtCOB, "ClaimTransmitID", cnt) + ")"), "CreatedDate", 0));
                    COInfo.OTHERPAYERDATE = COInfo.OTHERPAYERDATE + strFS + _General.AddStringToLeft(dtClaimTransmitted.Year.ToString(), 4, "0") + _General.AddStringToLeft(dtClaimTransmitted.Month.ToString(), 2, "0") + _General.AddStringToLeft(dtClaimTransmitted.Day.ToString(), 2, "0");
                    COInfo.INTERNALCONTROLNUMBER = COInfo.INTERNALCONTROLNUMBER + strFS + _General.GetDataField(DtCOB, "InternalControlNo", cnt);
                    // Detail rows are matched to this COB row by COBID, so each child carries only
                    // its own payer's amounts.
                    DataRow[] drCOBDetais = DtCOBDetails.Select("COBID=" + _General.GetDataField(DtCOB, "RecordID", cnt));
                    if (drCOBDetais.Length > 0)
                    {
                        // Counts start empty and become '1', '2' and so on as qualifying detail
                        // rows are found. A child with no qualifying rows sends empty counts.
                        COInfo.OTHERPAYERAMOUNTPAIDCOUNT = "";
                        COInfo.OTHERPAYERPATIENTRESPONSIBILITYAMOUNTCOUNT = "";
                        COInfo.OTHERPAYERREJECTCOUNT = "";
                        COInfo.BENEFITSTAGECOUNT = "";
                        foreach (DataRow obDR in drCOBDetais)
                        {


                            // Paid amounts are skipped entirely when the other-coverage code maps
                            // to TransmitCode '08'.
                            if (strrecordid != "08")
                            {
                                if (obDR["AmtPaidQualifier"].ToString().Trim() != "" && obDR["OPAmountPaid"].ToString().Trim() != "")
                                {
                                    if (obDR["AmtPaidQualifier"].ToString() != "0" && obDR["AmtPaidQualifier"].ToString() != "")
                                    {
                                        // Two qualifying rows give count '2', and the qualifier
                                        // and amount fields become two values joined by '#_V_S_#'
                                        // once the leading marker is stripped.
                                        if (COInfo.OTHERPAYERAMOUNTPAIDCOUNT == "") COInfo.OTHERPAYERAMOUNTPAIDCOUNT = "0";
                                        COInfo.OTHERPAYERAMOUNTPAIDCOUNT = (Convert.ToInt32(COInfo.OTHERPAYERAMOUNTPAIDCOUNT) + 1).ToString();
                                        COInfo.OTHERPAYERAMOUNTPAIDQUALIFIER = COInfo.OTHERPAYERAMOUNTPAIDQUALIFIER + strFS + _General.SearchDataField(DtMaster, "RecordId", obDR["AmtPaidQualifier"].ToString(), "TransmitCode", "");
                                        COInfo.OTHERPAYERAMOUNTPAID = COInfo.OTHERPAYERAMOUNTPAID + strFS + _General.FormatAmount(DtMaster, obDR["OPAmountPaid"].ToString());
                                    }
                                }
                            }
                            if (obDR["OPResponsibilityAmtQuali"].ToString().Trim() != "" && obDR["OPResponsibilityAmt"].ToString().Trim() != "")
                            {
                                if (obDR["OPResponsibilityAmtQuali"].ToString() != "0" && obDR["OPResponsibilityAmtQuali"].ToString() != "")
                                {
                                    if (COInfo.OTHERPAYERPATIENTRESPONSIBILITYAMOUNTCOUNT == "") COInfo.OTHERPAYERPATIENTRESPONSIBILITYAMOUNTCOUNT = "0";
                                    COInfo.OTHERPAYERPATIENTRESPONSIBILITYAMOUNTCOUNT = (Convert.ToInt32(COInfo.OTHERPAYERPATIENTRESPONSIBILITYAMOUNTCOUNT) + 1).ToString();
                                    COInfo.OTHERPAYERPATIENTRESPONSIBILITYAMOUNTQUALIFIER = COInfo.OTHERPAYERPATIENTRESPONSIBILITYAMOUNTQUALIFIER + strFS + _General.SearchDataField(DtMaster, "RecordId", obDR["OPResponsibilityAmtQuali"].ToString(), "TransmitCode", "");
                                    COInfo.OTHERPAYERPATIENTRESPONSIBILITYAMOUNT = COInfo.OTHERPAYERPATIENTRESPONSIBILITYAMOUNT + strFS + _General.FormatAmount(DtMaster, obDR["OPResponsibilityAmt"].ToString());
                                }
                            }
                            // Any non-blank reject code counts; unlike the amount pairs, there is
                            // no qualifier check.
                            if (obDR["OPRejectCode"].ToString().Trim() != "")
                            {
                                if (COInfo.OTHERPAYERREJECTCOUNT == "") COInfo.OTHERPAYERREJECTCOUNT = "0";
                                COInfo.OTHERPAYERREJECTCOUNT = (Convert.ToInt32(COInfo.OTHERPAYERREJECTCOUNT) + 1).ToString();
                                COInfo.OTHERPAYERREJECTCODE = COInfo.OTHERPAYERREJECTCODE + strFS + obDR["OPRejectCode"].ToString();
                            }
                            if (obDR["BenifitStageQualifier"].ToString().Trim() != "" && obDR["BenifitStageAmt"].ToString().Trim() != "")
                            {
                                if (obDR["BenifitStageQualifier"].ToString() != "0" && obDR["BenifitStageQualifier"].ToString() != "")
                                {
                                    if (COInfo.BENEFITSTAGECOUNT == "") COInfo.BENEFITSTAGECOUNT = "0";
                                    COInfo.BENEFITSTAGECOUNT = (Convert.ToInt32(COInfo.BENEFITSTAGECOUNT) + 1).ToString();
                                    COInfo.BENEFITSTAGEQUALIFIER = COInfo.BENEFITSTAGEQUALIFIER + strFS + _General.SearchDataField(DtMaster, "RecordId", obDR["BenifitStageQualifier"].ToString(), "TransmitCode", "");
                                    COInfo.BENEFITSTAGEAMOUNT = COInfo.BENEFITSTAGEAMOUNT + strFS + _General.FormatAmount(DtMaster, obDR["BenifitStageAmt"].ToString());
                                }
                            }
                        }
                    }
                    COArr[cnt] = COInfo;
                }
                // Strips the leading marker from every multi-valued field, leaving values
                // separated only by the marker, which the segment code splits later.
                foreach (Coordination_Of_Benefits_Other_Payments_Child COInfo in COArr)
                {
                    if (COInfo.OTHERPAYERCOVERAGETYPE != null) if (COInfo.OTHERPAYERCOVERAGETYPE.Contains(strFS)) COInfo.OTHERPAYERCOVERAGETYPE = COInfo.OTHERPAYERCOVERAGETYPE.Remove(0, strFS.Length);
                    if (COInfo.OTHERPAYERIDQUALIFIER != null) if (COInfo.OTHERPAYERIDQUALIFIER.Contains(strFS)) COInfo.OTHERPAYERIDQUALIFIER = COInfo.OTHERPAYERIDQUALIFIER.Remove(0, strFS.Length);
                    if (COInfo.OTHERPAYERID != null) if (COInfo.OTHERPAYERID.Contains(strFS)) COInfo.OTHERPAYERID = COInfo.OTHERPAYERID.Remove(0, strFS.Length);
                    if (COInfo.OTHERPAYERDATE != null) if (COInfo.OTHERPAYERDATE.Contains(strFS)) COInfo.OTHERPAYERDATE = COInfo.OTHERPAYERDATE.Remove(0, strFS.Length);
                    if (COInfo.INTERNALCONTROLNUMBER != null) if (COInfo.INTERNALCONTROLNUMBER.Contains(strFS)) COInfo.INTERNALCONTROLNUMBER = COInfo.INTERNALCONTROLNUMBER.Remove(0, strFS.Length);
                    if (COInfo.OTHERPAYERAMOUNTPAIDQUALIFIER != null) if (COInfo.OTHERPAYERAMOUNTPAIDQUALIFIER.Contains(strFS)) COInfo.OTHERPAYERAMOUNTPAIDQUALIFIER = COInfo.OTHERPAYERAMOUNTPAIDQUALIFIER.Remove(0, strFS.Length);
                    if (COInfo.OTHERPAYERAMOUNTPAID != null) if (COInfo.OTHERPAYERAMOUNTPAID.Contains(strFS)) COInfo.OTHERPAYERAMOUNTPAID = COInfo.OTHERPAYERAMOUNTPAID.Remove(0, strFS.Length);
                    if (COInfo.OTHERPAYERPATIENTRESPONSIBILITYAMOUNTQUALIFIER != null) if (COInfo.OTHERPAYERPATIENTRESPONSIBILITYAMOUNTQUALIFIER.Contains(strFS)) COInfo.OTHERPAYERPATIENTRESPONSIBILITYAMOUNTQUALIFIER = COInfo.OTHERPAYERPATIENTRESPONSIBILITYAMOUNTQUALIFIER.Remove(0, strFS.Length);
                    if (COInfo.OTHERPAYERPATIENTRESPONSIBILITYAMOUNT != null) if (COInfo.OTHERPAYERPATIENTRESPONSIBILITYAMOUNT.Contains(strFS)) COInfo.OTHERPAYERPATIENTRESPONSIBILITYAMOUNT = COInfo.OTHERPAYERPATIENTRESPONSIBILITYAMOUNT.Remove(0, strFS.Length);
                    if (COInfo.OTHERPAYERREJECTCODE != null) if (COInfo.OTHERPAYERREJECTCODE.Contains(strFS)) COInfo.OTHERPAYERREJECTCODE = COInfo.OTHERPAYERREJECTCODE.Remove(0, strFS.Length);
                    if (COInfo.BENEFITSTAGEQUALIFIER != null) if (COInfo.BENEFITSTAGEQUALIFIER.Contains(strFS)) COInfo.BENEFITSTAGEQUALIFIER = COInfo.BENEFITSTAGEQUALIFIER.Trim().Remove(0, strFS.Length);
                    if (COInfo.BENEFITSTAGEAMOUNT != null) if (COInfo.BENEFITSTAGEAMOUNT.Contains(strFS)) COInfo.BENEFITSTAGEAMOUNT = COInfo.BENEFITSTAGEAMOUNT.Remove(0, strFS.Length);
                }
                oBilProcess.bClaim.arrCOBOP_child = COArr;
            }
            foreach (BillingClaim bClaim in oBilProcess.BillingClaims)
            {
                // The plan's Provider_ID_Qualifier is looked up to its Description, and that
                // Description is then used as a RecordID to find a TransmitCode, defaulting to
                // '00'. A non-numeric result becomes '01'.
                string PrescriberIDQu = _General.SearchDataField(DtMaster, "RecordID", _General.GetDataField(DtInsuranceMaster, "Provider_ID_Qualifier", 0), "Description", "");
                string PrescriberIDQuQ = _General.SearchDataField(DtMaster, "RecordID", PrescriberIDQu, "TransmitCode", "00");
                if (!ClsGeneral.IsNumeric(PrescriberIDQuQ)) PrescriberIDQuQ = "01";
                // Qualifier 1 sends the prescriber's NPI, 8 the State_License and 12 the
                // DEA_Number. Any other number, including '00', leaves the prescriber fields as
                // the primary request set them.
                if (ClsGeneral.IsNumeric(PrescriberIDQuQ) && Convert.ToInt32(PrescriberIDQuQ) == 1)
                {
                    bClaim.Prescriber.PRESCRIBERIDQUALIFIER = PrescriberIDQuQ;
                    bClaim.Prescriber.PRESCRIBERID = _General.GetDataField(DtPrescriber, "NPI", 0);
                }
                else if (ClsGeneral.IsNumeric(PrescriberIDQuQ) && Convert.ToInt32(PrescriberIDQuQ) == 8)
                {
                    bClaim.Prescriber.PRESCRIBERIDQUALIFIER = PrescriberIDQuQ;
                    bClaim.Prescriber.PRESCRIBERID = _General.GetDataField(DtPrescriber, "State_License", 0);
                }
                else if (ClsGeneral.IsNumeric(PrescriberIDQuQ) && Convert.ToInt32(PrescriberIDQuQ) == 12)
                {
                    bClaim.Prescriber.PRESCRIBERIDQUALIFIER = PrescriberIDQuQ;
                    bClaim.Prescriber.PRESCRIBERID = _General.GetDataField(DtPrescriber, "DEA_Number", 0);
                }
                // An empty or '0' prescriber id clears both the id and its qualifier, so no
                // half-filled pair is sent.
                if (bClaim.Prescriber.PRESCRIBERID == null || bClaim.Prescriber.PRESCRIBERID == "" || bClaim.Prescriber.PRESCRIBERID == "0")
                {
                    bClaim.Prescriber.PRESCRIBERID = "";
                    bClaim.Prescriber.PRESCRIBERIDQUALIFIER = "";
                }
            }
            if (GenerateType == "ClaimsOnly")
            {
                return oBilProcess.GenerateClaimRequestOnly();
            }
            else if (GenerateType == "HeaderOnly")
            {
                return oBilProcess.GenerateHeaderOnly();
            }
            else
            {
                return oBilProcess.GenerateRequest();
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    public string CreateReverseRequest(string ConnectionString, DataTable DTRxMaster, string Previous_Request, string ClaimTransmitID, string[] RxID)
    {
        try
        {
            return "";
        }
        catch (Exception es)
        {
            _General.WriteError("CreateReverseRequest", "ShowForm", es.Message, es);
            throw es;
        }
    }

    /// <summary>
    /// Maps each comma-separated RxID to the response items that belong to it. Each group starts at
    /// a ResponseStatus item and is keyed by the RxID at the same position, with leading zeros
    /// removed by Int64 parsing. ResponseClaimElements items are gathered separately and appended
    /// to every id's list at the end. More ResponseStatus items than ids makes the index throw.
    /// </summary>
    public Hashtable GetSpecificRxArray(string RxIDs, string Response)
    {
        Hashtable _Hashtable = new Hashtable();
        try
        {
            ArrayList arrResponseClaimHeaders = ExtactResponse(Response);
            ArrayList CurntHeaderTransferResponse = new ArrayList();
            ArrayList CurrentData = new ArrayList();
            string newBeginstring = "";
            string MyRxGroupid = "";
            string MyFillDate = "";
            string[] arrRxIDs = RxIDs.Split(new char[] { ',' });
            // Every id starts with a null entry, so ids with no response group still appear as
            // keys. Non-numeric ids throw here.
            foreach (string Items in RxIDs.Split(new char[] { ',' }))
            {
                string RxID = Items;
                if (!_Hashtable.Contains(System.Convert.ToInt64(RxID).ToString()))
                    _Hashtable.Add(System.Convert.ToInt64(RxID).ToString(), null);
            }
            int ExtactedRequestCounter = -1;
            foreach (var item in arrResponseClaimHeaders)
            {
                // A type matches when its upper-case name, with the Classes namespace removed,
                // occurs inside the listed name text. Types in the outer namespace keep a prefix
                // and fall through to the next branch.
                if ("ResponseClaimElements,".ToUpper().Contains(item.GetType().ToString().ToUpper().Replace("GARLADOR.ClaimProcess.Classes.".ToUpper(), "")))
                {
                    if ("ResponseClaimElements".ToUpper().Contains(item.GetType().ToString().ToUpper().Replace("GARLADOR.ClaimProcess.Classes.".ToUpper(), "")))
                    {
                        // The date of service of a claim element and the reference number of a
                        // claim are combined through GetRxid. This happens only while no key is
                        // known, which is the case before the first status item or when the id at
                        // that position is empty.
                        MyFillDate = GetFieldResponse(item, "ResponseClaimElements", "DATEOFSERVICE", "");
                    }
                    if ((MyRxGroupid != "" && MyFillDate != "") && newBeginstring == "")
                    {
                        newBeginstring = GetRxid(MyRxGroupid, MyFillDate);
                    }
                    CurrentData.Add(item);
                }
                else if ("ResponseStatus,ResponseClaim,ResponsePricing,Response_DUR_PPS,ResponseCoordinationofBenefits_OtherPayers,ResponsePriorAuthorization,ResponseInsuranceAdditionalInfo".ToUpper().Contains(item.GetType().ToString().ToUpper().Replace("GARLADOR.ClaimProcess.".ToUpper(), "")))
                {

                    if ("ResponseStatus".ToUpper().Contains(item.GetType().ToString().ToUpper().Replace("GARLADOR.ClaimProcess.".ToUpper(), "")))
                    {
                        CurntHeaderTransferResponse = new ArrayList();
                        ExtactedRequestCounter = ExtactedRequestCounter + 1;
                        // The key comes from the caller's list by position, so the third status
                        // item takes the third id, and '007' becomes '7'.
                        newBeginstring = arrRxIDs[ExtactedRequestCounter].ToString();
                        if (newBeginstring != "")
                        {
                            newBeginstring = System.Convert.ToInt64(newBeginstring).ToString();
                        }
                    }
                    else if ("ResponseClaim".ToUpper().Contains(item.GetType().ToString().ToUpper().Replace("GARLADOR.ClaimProcess.".ToUpper(), "")))
                    {
                        // When GetRxid finds no single matching prescription it returns '0', so
                        // the group is stored under key '0'.
                        MyRxGroupid = GetFieldResponse(item, "ResponseClaim", "PRESCRIPTIONSERVICEREFERENCENUMBER", "");
                        if ((MyRxGroupid != "" && MyFillDate != "") && newBeginstring == "")
                        {
                            newBeginstring = GetRxid(MyRxGroupid, MyFillDate);
                        }

                    }

                    CurntHeaderTransferResponse.Add(item);
                    // The list is stored by reference, so items added later to the same group
                    // appear under that key without storing it again.
                    if (newBeginstring != "")
                    {
                        _Hashtable[newBeginstring] = (CurntHeaderTransferResponse);
                    }
                }

            }
            // Lookup here uses each id's text as given, not the Int64 form used above. Each id's
            // list then receives every ResponseClaimElements item from the response.
            foreach (string Items in RxIDs.Split(new char[] { ',' }))
            {
                string RxID = Items;
                ArrayList temparr = (ArrayList)_Hashtable[RxID];
                foreach (var item in CurrentData)
                {
                    if (temparr == null)
                    {
                        temparr = new ArrayList();
                    }
                    temparr.Add(item);
                }
                _Hashtable[RxID] = temparr;
            }
            return _Hashtable;
        }
        catch (Exception es)
        {
            throw es;
        }
    }
    /// <summary>
    /// Turns 'YYYYMMDD' into 'MM/DD/YYYY', the form SQL Server convert style 101 produces, so '20'
    /// + '0115' style input becomes month, day, year. Any length other than 8 returns an empty
    /// string.
    /// </summary>
    string FormatDate(string date)
    {
        if (date.Length == 8)
        {
            string Y = date.Substring(0, 4);
            string M = date.Substring(4, 2);
            string D = date.Substring(6, 2);

            date = _General.AddStringToLeft(M, 2, "0") + "/" + _General.AddStringToLeft(D, 2, "0") + "/" + _General.AddStringToLeft(Y.ToString(), 4, "0");
            return date;
        }
        else return string.Empty;
    }
    /// <summary>
    /// Finds the rx_process record whose fill date and search or group id match. It returns the id
    /// only when exactly one row matches; no match, several matches or any exception all return
    /// '0'.
    /// </summary>
    string GetRxid(string MyRxGroupId, string FillDate)
    {
        try
        {
            // Removes the literal '<1D>' token from the reference number, and dashes are removed
            // from it before the comparison.
            MyRxGroupId = MyRxGroupId.Replace("<1D>", "");
            FillDate = FormatDate(FillDate);
            DataTable DT = gen.ReturnDataTable("Select Recordid from rx_process where convert(varchar(50),fill_date,101) = '" + SqlText(FillDate) + "' and (rxsearchid = '" + SqlText(MyRxGroupId.Replace("-", "")) + "' or rxgroupid = '" + SqlText(MyRxGroupId.Replace("-", "")) + "')");
            if (DT.Rows.Count == 1)
            {
                return DT.Rows[0]["Recordid"].ToString();
            }
            return "0";
        }
        catch { return "0"; }

    }
    /// <summary>
    /// Doubles single quotes so the value can sit inside a quoted SQL literal: "a'b" becomes
    /// "a''b". Null stays null.
    /// </summary>
    string SqlText(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }
    /// <summary>
    /// Reads one property of obj by name, case-insensitively, when obj's type name contains
    /// classname. It returns prefix plus the trimmed value with CR-LF pairs removed. An empty
    /// value, a non-matching class, or a property name containing '_' all give an empty string.
    /// </summary>
    public string GetFieldResponse(object obj, string classname, string fieldname, string prefix)
    {
        object requiredObj;
        System.Reflection.PropertyInfo[] _Properties;
        string MyValue = "";
        if (obj.GetType().ToString().Trim().ToLower().Contains(classname.Trim().ToLower()))
        {
            requiredObj = Activator.CreateInstance(obj.GetType());
            _Properties = obj.GetType().GetProperties();
            foreach (System.Reflection.PropertyInfo _PropertyInfo in _Properties)
            {
                MyValue = "";
                if (!_PropertyInfo.Name.Contains("_") && _PropertyInfo.Name.Trim().ToLower() == fieldname.Trim().ToLower())
                {
                    MyValue = _PropertyInfo.GetValue(obj, null) == null ? string.Empty : _PropertyInfo.GetValue(obj, null).ToString().Trim();
                    if (!string.IsNullOrEmpty(MyValue))
                    {
                        return prefix + MyValue.Replace("\r\n", "");
                    }
                    else
                    {
                        return "";
                    }
                }
            }
        }
        return "";
    }
    /// <summary>
    /// Returns the fieldtosearch value of the rows whose TypeName equals TypeValue and whose
    /// FieldToSearch equals FieldValue, ignoring case and surrounding spaces. When several rows
    /// match, the last one wins. A non-empty result gets Prefix in front, and a blank FieldValue
    /// returns an empty string at once.
    /// </summary>
    public string SearchField(DataTable DtSource, string TypeName, string TypeValue, string FieldToSearch, string FieldValue, string fieldtosearch, string Prefix)
    {
        try
        {
            if (FieldValue.Trim() == "") return "";
            string ret = "";
            // TypeValue is placed inside quotes in the filter expression, so a value containing a
            // single quote breaks the expression and DataTable.Select throws.
            DataRow[] rows = DtSource.Select(TypeName + "='" + TypeValue.Trim().ToLower() + "'");
            foreach (DataRow dr in rows)
            {
                if ((dr[FieldToSearch] == null ? "" : dr[FieldToSearch].ToString().Trim().ToLower()) == FieldValue.Trim().ToLower())
                {
                    ret = dr[fieldtosearch] == null ? "" : dr[fieldtosearch].ToString().Trim();
                }
            }
            return ret.Trim() == "" ? "" : Prefix + ret.Trim();
        }
        catch (Exception es)
        {
            throw es;
        }
    }
    /// <summary>
    /// Delegates to General.FormatamountForRead with DtMaster, so DtMaster should be loaded by an
    /// earlier build.
    /// </summary>
    public string Formatamount(string str, string prefix)
    {
        try
        {
            return _General.FormatamountForRead(str, prefix, DtMaster);
        }
        catch (Exception es)
        {
            throw es;
        }
    }
    /// <summary>
    /// Returns the index-th part of str after turning '#_V_S_#' markers into commas and splitting
    /// on the first character of sep. For example, 'a#_V_S_#b' with index 1 and sep ',' gives 'b'.
    /// Blank input or an index past the end gives an empty string.
    /// </summary>
    public string getstring(string str, int index, string sep)
    {
        try
        {
            if (str.Trim() == "") return "";
            str = str.Replace("#_V_S_#", ",");
            // Convert.ToChar needs sep to be exactly one character; any other length throws
            // FormatException.
            string[] strAr = str.Split(Convert.ToChar(sep));
            if (strAr.Length <= index) return "";
            return (strAr[index]) == null ? "" : strAr[index].ToString();
        }
        catch (Exception es)
        {
            throw es;
        }
    }
}
}
