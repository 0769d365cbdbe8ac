using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace GARLADOR.DaldeVio
{
    public class Process
    {
        #region declaration
        UNA objUNA;
        UIB objUIB;
        UIH objUIH;
        REQ objREQ;
        RES objRES;
        STS objSTS;
        PVD objPVD;
        PVD_SK objPVD_SK;
        PVD_P2 objPVD_P2;
        PTT objPTT;
        DRU objDRU;
        SIG objSIG;
        OBS objOBS;
        COO objCOO;
        ALG objALG;
        DIA objDIA;
        UIT objUIT;
        UIZ objUIZ;

        INS objINS;

        BIL objBIL;

        string valueSep = "#_V_S_#";
        string HeaderDetail = string.Empty;
        string FooterDetail = string.Empty;
        string MsgDetail = string.Empty;
        string DataFieldDetail = string.Empty;
        string DRUDetail = string.Empty;
        public string MsgID = string.Empty;
        public string MsgRelatedID = string.Empty;
        public string MsgRefNo = string.Empty;
        public string NoOfSegment = string.Empty;
        public string ALGDetail = "";
        public string COODetail = "";
        public string DIADetail = "";
        public string OBSDetail = "";
        public string PVD_SKDetail = "";
        public string SIGDetail = "";
        string Req = "";
        DataTable dtRxDB, dtRxParent, dtDrug;
        DateTime CurrentDate;
        DataTable dtMaster, dtSSMaster, dtDosage, dtUnitMeasure, dtPatient, dtPrescriber, dtPharmacy, dtDispillRx, dtUser, dtNursingHome, DtDrug;

        #endregion


        public Process(string ConnectionString)
        {
            _General = new General();
            gen = new ClsGeneral(ConnectionString);
            this._SegmentSeperator = this._General.ReadConfig("SegmentSep");
            this._DataSeperator = this._General.ReadConfig("DataSep");
            this._DecimalSeperator = this._General.ReadConfig("DecimalSep");
            this._RepeatSeperator = this._General.ReadConfig("RepeatSep");
            this._ReleaseSeperator = this._General.ReadConfig("ReleaseSep");
            this._ComponentSeperator = this._General.ReadConfig("ComponentSep");
            objUNA = new UNA();
            objUIB = new UIB();
            objUIH = new UIH();
            objREQ = new REQ();
            objRES = new RES();
            objSTS = new STS();
            objPVD = new PVD();
            objPVD_SK = new PVD_SK();
            objPVD_P2 = new PVD_P2();
            objPTT = new PTT();
            objDRU = new DRU();
            objSIG = new SIG();
            objOBS = new OBS();
            objCOO = new COO();
            objALG = new ALG();
            objDIA = new DIA();
            objUIT = new UIT();
            objUIZ = new UIZ();
            objBIL = new BIL();
            objINS = new INS();

            CurrentDate = gen.ServerDate();
        }

        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _ComponentSeperator { get; set; }
        public string _RepeatSeperator { get; set; }
        public string _ReleaseSeperator { get; set; }
        public string _DecimalSeperator { get; set; }
        private General _General { get; set; }
        private ClsGeneral gen { get; set; }

        public string TransferDaldeVioRx(string TransferToNCPDP, string TransferUser, string RecordID)
        {
            try
            {

                int k = 0;
                string parentid = "";
                string Rxid = "";
                string RxPrintid = "";
                if (TransferToNCPDP == "" || TransferToNCPDP == "0")
                {
                    return "Invalid Transfer Out Pharmacy..!!";
                }
                DataTable dt1 = gen.ReturnDataTable("select top 1 ncpdp  from rx_pharmacy");
                string FromPharmacyNCPDP = ClsGeneral.GetDataField(dt1, "ncpdp", 0);

                DataTable dt = gen.ReturnDataTable("select Recordid, NCPDP from TransferPharmacy where NCPDP='" + TransferToNCPDP.Replace("'", "''") + "'");
                if (dt.Rows.Count <= 0)
                {
                    return "Invalid Transfer Out Pharmacy..!!";
                }
                string TransferToPharmID = dt.Rows[0]["Recordid"].ToString().Trim();
                string FromPharmacyID = TransferToNCPDP;
                string multiRecordID = RecordID;

                if (multiRecordID == "") { return "No Record Selected..!!"; }
                if (!TryNormalizeIdList(RecordID, out multiRecordID)) { return "Invalid Record Selected..!!"; }
                string userbyrxcentral = "0";
                DataTable dt2 = gen.ReturnDataTable("Select  isnull(AutoRefillUserID,0) AutoRefillUserID from RX_Miscellaneous");
                if (dt2.Rows.Count > 0)
                {
                    userbyrxcentral = dt2.Rows[0]["AutoRefillUserID"].ToString().Trim();
                }


                string query = "SELECT  ParentRxID = STUFF((SELECT ',' + convert(varchar(20),ParentRxID) FROM rx_process WHERE recordid in (" + multiRecordID + ") ORDER BY CHARINDEX(',' + convert(varchar(20),recordid) + ',', '," + multiRecordID + ",') FOR XML PATH('')), 1, 1, '')";

                string query1 = "SELECT  RxPrintID = STUFF((SELECT ',' + convert(varchar(20),RxPrintID) FROM rx_process WHERE recordid in (" + multiRecordID + ") ORDER BY CHARINDEX(',' + convert(varchar(20),recordid) + ',', '," + multiRecordID + ",') FOR XML PATH('')), 1, 1, '')";

                string[] arrParent = gen.ReturnDataTable(query).Rows[0][0].ToString().Trim().Split(',');


                string[] arrPrint = gen.ReturnDataTable(query1).Rows[0][0].ToString().Trim().Split(',');

                string Paid = "0";
                string QTYRem = "0";
                decimal qtyNeedToTransfer = 0;
                string NewRXid = "0";
                string TransferResult = "";
                foreach (string s in multiRecordID.Split(','))
                {
                    Rxid = s;
                    NewRXid = "0";
                    parentid = arrParent[k].ToString();
                    RxPrintid = arrPrint[k].ToString();

                    if (parentid.Trim() == "") return "Invalid Rx# " + RxPrintid;
                    if (RxPrintid.Trim() == "") return "Invalid Rx# " + RxPrintid;
                    k = k + 1;

                    DataTable Refallcountdt = gen.ReturnDataTable("RXP_RefillQtyAllowed", "@ParentRxID", parentid);
                    if (Refallcountdt.Rows.Count > 0)
                    {
                        //Remaining Qty Count
                        QTYRem = Refallcountdt.Rows[0]["TotalQTYRem"].ToString();
                        if (!ClsGeneral.IsNumeric(QTYRem)) QTYRem = "0";
                        DataTable FilledCount = gen.ReturnDataTable("select sum(convert(money,isnull(QtyFilled,0))) as 'QtyFilled' from rx_process where parentrxid=" + parentid + " and rxstatus=6");
                        // donot fill Qty Count
                        if (FilledCount.Rows.Count > 0) Paid = FilledCount.Rows[0]["QtyFilled"].ToString().Trim();
                        if (!ClsGeneral.IsNumeric(Paid)) Paid = "0";

                        //Total Ref QTy
                        qtyNeedToTransfer = Convert.ToDecimal(QTYRem) + Convert.ToDecimal(Paid);
                        if (qtyNeedToTransfer <= 0)
                        {
                            return "No Refills left for this Rx# " + RxPrintid;
                        }

                        DataTable dtSe = gen.ReturnDataTable("select RxPrintID,rxstatus from rx_process where recordid in ( select top 1 rxid from rx_patientprofile where ParentRxProfileID = " + parentid + " )");
                        if (dtSe.Rows.Count > 0)
                        {
                            if (dtSe.Rows[0]["rxstatus"].ToString().Trim() == "2")
                            {
                                return "Since Rx# " + dtSe.Rows[0]["RxPrintID"].ToString().Trim() + " is in T-Q.\r\nNo Transfer In allowd..!!";
                            }
                            else if (dtSe.Rows[0]["rxstatus"].ToString().Trim() == "4")
                            {
                                return "Since Rx# " + dtSe.Rows[0]["RxPrintID"].ToString().Trim() + " is in T-R.\r\nNo Transfer In allowd..!!";
                            }
                            else if (dtSe.Rows[0]["rxstatus"].ToString().Trim() == "7")
                            {
                                return "Since Rx# " + dtSe.Rows[0]["RxPrintID"].ToString().Trim() + " is in UB.\r\nNo Transfer In allowd..!!";
                            }
                        }
                        else
                        {
                            continue;
                        }

                        QTYRem = "0";
                        int transferout = 0;
                        decimal qtyQtyFilled = 0;
                        string LastUpdateRxProcessID = "0";
                        qtyQtyFilled = Convert.ToDecimal(Paid);
                        QTYRem = qtyNeedToTransfer.ToString();
                        transferout = 1;
                        //to fill lastupdated record id
                        if (transferout == 1)
                        {
                            DataTable dtlastupdate = gen.ReturnDataTable("select top 1 recordid  from rx_process where rxstatus=6 and ParentRxid in (" + parentid + ") order by recordid desc ");
                            LastUpdateRxProcessID = ClsGeneral.GetDataField(dtlastupdate, "recordid", 0);
                        }

                        QTYRem = QTYRem.Replace(".0000", "").Replace(".00", "");
                        if (gen.TransferOutRx(Rxid, QTYRem, "1", userbyrxcentral, TransferToPharmID, "DaldeVio Transfer Out Rx To " + TransferToNCPDP + " By User - " + TransferUser, userbyrxcentral, LastUpdateRxProcessID, out NewRXid) != "0")
                        {
                            DataTable dtA = gen.ReturnDataTable("RXP_RefillQtyAllowed", "@ParentRxID", parentid);
                            if (dtA.Rows.Count > 0)
                            {
                                if (dtA.Rows[0]["TotalQTYRem"] != null)
                                {
                                    if (Convert.ToDecimal(dtA.Rows[0]["TotalQTYRem"].ToString()) <= 0)
                                    {
                                        gen.ReturnDataTable("update rx_process set IsTransferOut = '1' where parentrxid ='" + parentid + "'");
                                    }
                                }
                            }

                            TransferResult += DaldeVioTransferRx(TransferUser, userbyrxcentral, Rxid, RxPrintid, FromPharmacyNCPDP, FromPharmacyID, "TransferRX", TransferToPharmID, NewRXid, QTYRem);
                        }
                    }
                }

                if (TransferResult != "") return TransferResult;
                return "No Refills left for this Rx# " + RxPrintid;
            }
            catch (Exception Ex)
            {
                return Ex.Message;
            }

        }

        private static bool TryNormalizeIdList(string ids, out string normalized)
        {
            normalized = "";
            List<string> parts = new List<string>();
            foreach (string part in ids.Split(','))
            {
                long value;
                if (!long.TryParse(part.Trim(), out value)) return false;
                parts.Add(value.ToString());
            }
            normalized = string.Join(",", parts.ToArray());
            return true;
        }

        public string DaldeVioTransferRx(string TransferUser, string UserID, string RxID, string RxPrintID, string FromNcpdp, string ToNCPDP, string msgType, string ToPharmacyID, string TransferOutRecordID, string TransferedOutQty)
        {
            try
            {
                string type = "";
                string PharmacyNCPDP = FromNcpdp;
                string RecNCPDP = ToNCPDP.Trim();
                string msgID = GenerateUniqueIntegerID().ToString();
                string Note = "Rx# " + RxPrintID.Trim() + " Transfer From " + PharmacyNCPDP + " to " + RecNCPDP + " and Transfered By - " + TransferUser + ".";
                DataTable dt = gen.ReturnDataTable("select p.orderedQty,d.DrugDosageForm, p.rxprintid,p.Refills,  case when m.transmitcode ='0' then '0' when m.transmitcode='1' then '1' else '0' end  as 'DAW'  from rx_process p inner join  rx_drug d  on p.drugid=d.recordid left join rx_master m on m.recordid=p.daw  where p.recordid=" + RxID);
                DataTable dtSS = gen.ReturnDataTable("select DosageCode,Definition from SS_DosageFormCode where definition='" + dt.Rows[0]["DrugDosageForm"].ToString().Trim().Replace("'", "''") + "'");
                if (dtSS.Rows.Count > 0)
                {
                    type = dtSS.Rows[0]["DosageCode"].ToString().Trim();

                }
                if (type == "")
                {
                    type = "10";
                }

                string unit = UnitOfMeasureString(dt.Rows[0]["DrugDosageForm"].ToString().Trim());
                if (unit == "")
                {
                    unit = "U2";
                }

                string DAW = dt.Rows[0]["DAW"].ToString().Trim();
                string RefillCode = "0";
                string Qty = dt.Rows[0]["orderedQty"].ToString().Trim();
                if (!ClsGeneral.IsNumeric(TransferedOutQty))
                {
                    TransferedOutQty = "0";
                }
                if (!ClsGeneral.IsNumeric(Qty) || Convert.ToDecimal(Qty) <= 0)
                {
                    RefillCode = "0";
                    Qty = "0";
                }
                else
                {

                    if (Convert.ToDecimal(TransferedOutQty) > Convert.ToDecimal(Qty))
                    {
                        TransferedOutQty = (Convert.ToDecimal(TransferedOutQty) - Convert.ToDecimal(Qty)).ToString();
                        RefillCode = (Convert.ToDecimal(TransferedOutQty) / Convert.ToDecimal(Qty)).ToString();
                    }
                    else if (Convert.ToDecimal(TransferedOutQty) <= Convert.ToDecimal(Qty))
                    {
                        RefillCode = "0";
                        Qty = TransferedOutQty;
                    }

                }

                if (RefillCode.Trim() == "") RefillCode = "0";
                if (Qty.Trim() == "") Qty = "0";


                string RequestStr = GenerateTransferRX(RecNCPDP, PharmacyNCPDP, RxID, msgID, msgType, type, unit, DAW, string.Format("{0:0.00}", Convert.ToDouble(Qty)), string.Format("{0:0.00}", Convert.ToDouble(RefillCode)), Note, UserID);

                string XML = XMLRequestString(RecNCPDP, PharmacyNCPDP, msgID, msgID, RequestStr, msgID);

                DataTable dt1 = gen.ReturnDataTable("insert into DaldeVio_TransferOutRxRequest(RxID,TransferOutRecordID,ToPharmacyID,MessageID,MsgType,message, CreatedDate,SentDate,IsSent) values('" + RxID + "','" + TransferOutRecordID + "','" + ToPharmacyID + "','" + msgID + "','" + msgType + "','" + XML.Replace("'", "''").Trim() + "',getdate(),getdate(),'1')");
                return XML;
            }
            catch (Exception Ex)
            {
                return Ex.Message;
            }
        }

        public string UnitOfMeasureString(string unit)
        {
            DataTable dtS = gen.ReturnDataTable("select TransactionCode,Definition from SS_UnitsOfMeasure where definition like '%" + unit.Trim().Replace("'", "''") + "%'");
            if (dtS.Rows.Count > 0)
            {
                return dtS.Rows[0]["TransactionCode"].ToString().Trim();
            }
            else
                return "";
        }

        #region BuildMessage
        /// <summary>
        /// GenerateHeaderRequest
        /// </summary>
        /// <param name="To"></param>
        /// <param name="From"></param>
        /// <param name="RxID"></param>
        /// <param name="MsgID"></param>
        /// <param name="MsgType"></param>
        /// <returns></returns>
        public string GenerateHeaderRequest(string To, string From, string RxID, string MsgID, string MsgType, string UserID)
        {
            CurrentDate = gen.ServerDate().ToUniversalTime();
            if (RxID == "") return "";

            if (RxID != null)
            {
                dtRxDB = gen.ReturnDataTable("select * from rx_process where RecordID =  " + RxID);
                if (dtRxDB.Rows.Count == 1)
                {
                    dtPatient = gen.ReturnDataTable("select * from rx_patient where recordid =  " + dtRxDB.Rows[0]["PatientID"].ToString());
                    dtPrescriber = gen.ReturnDataTable("select * from rx_Prescriber where recordid =  " + dtRxDB.Rows[0]["PrescriberID"].ToString());
                    dtDrug = gen.ReturnDataTable("select * from rx_Drug where recordid =  " + dtRxDB.Rows[0]["DrugID"].ToString());
                }
                else
                {
                    throw new Exception("Invalid Rx#");
                }

                dtMaster = gen.ReturnDataTable("select * from rx_master");
                dtPharmacy = gen.ReturnDataTable("select * from RX_Pharmacy");
                dtUser = gen.ReturnDataTable("select * from RX_User where recordID = " + UserID);
            }
            #region UNIbridge
            // interchange header segment
            objUIB.syntaxidentifier = "UNOA";
            objUIB.SyntaxVersionNumber = "0";
            objUIB.TransactionControlReference = MsgID;
            objUIB.Initiatorreferenceidentifier = "";
            objUIB.ControlAgencyCodedTertiaryIdentifier = "";
            objUIB.SenderIdentificationLevelOne = dtPharmacy.Rows[0]["NCPDP"].ToString();
            objUIB.LevelOneIdentificationCodeQualifier = "P";
            objUIB.SenderIdentificationLevelTwo = "";
            objUIB.SenderIdentificationLevelThree = "";
            objUIB.RecipientIdentificationLevelOne = To;
            objUIB.RecipientLevelOneIdentificationCodeQualifier = "P";
            objUIB.RecipientIdentificationLevelTwo = "";
            objUIB.RecipientIdentificationLevelThree = "";
            objUIB.Date = FormatDate(CurrentDate);
            objUIB.EventTime = FormatTime(CurrentDate);
            objUIB.TestIndicator = "1";
            #endregion

            #region UNIheader
            // interchange Header segment
            objUIH.MessageType = "SCRIPT";
            objUIH.MessageVersionNumber = "010";
            objUIH.MessageReleaseNumber = "006";
            objUIH.MessageFunction = MsgType;
            objUIH.AssociationAssignedCode = "";
            objUIH.MessageReferenceNumber = dtRxDB.Rows[0]["RxPrintID"].ToString().Trim().Replace("-", "");
            objUIH.InitiatorControlReference = "";
            objUIH.InitiatorReferenceIdentifier = "";
            objUIH.Date = FormatDate(CurrentDate);
            objUIH.EventTime = FormatTime(CurrentDate);
            #endregion

            HeaderDetail = objUIB.GetSegment(objUIB.GetType()) + objUIH.GetSegment(objUIH.GetType());
            HeaderDetail = "UNA" + ClsGeneral.ReadConfig("DataSep") + ClsGeneral.ReadConfig("ComponentSep") + ClsGeneral.ReadConfig("DecimalSep") + ClsGeneral.ReadConfig("ReleaseSep") + ClsGeneral.ReadConfig("RepeatSep") + ClsGeneral.ReadConfig("SegmentSep") + HeaderDetail;
            return HeaderDetail;
        }

        /// <summary>
        /// GenerateFooterRequest
        /// </summary>
        /// <param name="RxPrintID"></param>
        /// <returns></returns>
        public string GenerateFooterRequest(string RxPrintID)
        {
            objUIT.MessageReferenceNumber = RxPrintID.Replace("-", "");
            objUIT.NumberOfSegmentsInMessage = "7";
            objUIZ.InterchangeControlCount = "1";
            FooterDetail = objUIT.GetSegment(objUIT.GetType()) + objUIZ.GetSegment(objUIZ.GetType());
            return FooterDetail;
        }

        /// <summary>
        /// GenerateMessageFieldRequest
        /// </summary>
        /// <param name="MsgType"></param>
        /// <param name="MsgFunCoded"></param>
        /// <param name="ResponseCode"></param>
        /// <param name="DeniedCode"></param>
        /// <param name="DeniedReason"></param>
        /// <param name="StatusTypeCode"></param>
        /// <param name="StatusRejectionCode"></param>
        /// <param name="StatusReason"></param>
        /// <returns></returns>
        public string GenerateMessageFieldRequest(string MsgType, string MsgFunCoded, string ResponseCode, string DeniedCode, string DeniedReason, string StatusTypeCode, string StatusRejectionCode, string StatusReason
            )
        {

            MsgDetail = GenerateREQField(MsgType, MsgFunCoded) + GenerateRESField(MsgType, ResponseCode, DeniedCode, DeniedReason) + GenerateSTSField(MsgType, StatusTypeCode, StatusRejectionCode, StatusReason);
            return MsgDetail;

        }

        /// <summary>
        /// GenerateREQField
        /// </summary>
        /// <param name="MsgType"></param>
        /// <param name="MsgFunCoded"></param>
        /// <returns></returns>
        public string GenerateREQField(string MsgType, string MsgFunCoded)
        {


            if (MsgType == "RXCHG")
            {
                objREQ.MessageFunctionCoded = MsgFunCoded;
            }
            else
            {
                return "";
            }
            MsgDetail = objREQ.GetSegment(objREQ.GetType());
            return MsgDetail;

        }

        /// <summary>
        /// GenerateRESField
        /// </summary>
        /// <param name="MsgType"></param>
        /// <param name="ResponseCode"></param>
        /// <param name="DeniedCode"></param>
        /// <param name="DeniedReason"></param>
        /// <returns></returns>
        public string GenerateRESField(string MsgType, string ResponseCode, string DeniedCode, string DeniedReason)
        {
            if (MsgType == "REFRES" || MsgType == "RXFILL" || MsgType == "CHGRES" || MsgType == "CANRES")
            {
                objRES.ResponseType = ResponseCode;
                objRES.codelistqualifier = DeniedCode;
                objRES.FreeText = DeniedReason;
            }
            else
            {
                return "";
            }
            MsgDetail = objRES.GetSegment(objRES.GetType()); ;
            return MsgDetail;

        }

        /// <summary>
        /// GenerateSTSField
        /// </summary>
        /// <param name="MsgType"></param>
        /// <param name="StatusTypeCode"></param>
        /// <param name="StatusRejectionCode"></param>
        /// <param name="StatusReason"></param>
        /// <returns></returns>
        public string GenerateSTSField(string MsgType, string StatusTypeCode, string StatusRejectionCode, string StatusReason)
        {
            if (MsgType == "VERIFY" || MsgType == "STATUS" || MsgType == "ERROR")
            {
                objSTS.StatusTypeCoded = StatusTypeCode;
                objSTS.CodeListQualifier = StatusRejectionCode;
                objSTS.FreeText = StatusReason;

            }
            else
            {
                return "";
            }
            MsgDetail = objSTS.GetSegment(objSTS.GetType()); ;
            return MsgDetail;
        }

        /// <summary>
        /// GenerateDataFieldRequest
        /// </summary>
        /// <returns></returns>
        public string GenerateDataFieldRequest()
        {
            //PVD 
            objPVD.ProviderCoded = "PC";
            objPVD.Referencenumber = dtPrescriber.Rows[0]["NPI"].ToString();
            objPVD.ReferenceQualifier = "HPI";

            if (dtPrescriber.Rows[0]["DEA_Number"].ToString().Trim() != "")
            {
                objPVD.Referencenumber = objPVD.Referencenumber + valueSep + dtPrescriber.Rows[0]["DEA_Number"].ToString();
                objPVD.ReferenceQualifier = objPVD.ReferenceQualifier + valueSep + "DH";
            }
            else if (dtPrescriber.Rows[0]["State_License"].ToString().Trim() != "")
            {
                objPVD.Referencenumber = objPVD.Referencenumber + valueSep + dtPrescriber.Rows[0]["State_License"].ToString();
                objPVD.ReferenceQualifier = objPVD.ReferenceQualifier + valueSep + "0B";
            }

            objPVD.PartyName = dtPrescriber.Rows[0]["LName"].ToString().Trim();
            objPVD.FirstName = dtPrescriber.Rows[0]["FName"].ToString().Trim();
            objPVD.MiddleName = dtPrescriber.Rows[0]["MName"].ToString().Trim();
            objPVD.ClinicPartyName = dtPrescriber.Rows[0]["Clinic_Name"].ToString().Trim();
            if (dtPrescriber.Rows[0]["Address"].ToString().Trim().Replace("\r\n", "").Length > 35)
                objPVD.StreetAndNumberPoBox = dtPrescriber.Rows[0]["Address"].ToString().Trim().Replace("\r\n", "").Substring(0, 35);
            else
                objPVD.StreetAndNumberPoBox = dtPrescriber.Rows[0]["Address"].ToString().Trim().Replace("\r\n", "");

            if (dtPrescriber.Rows[0]["AddressLine2"].ToString().Trim().Replace("\r\n", "") != "")
            {
                objPVD.PlaceLocationIdentifier = "AD2";
                if (dtPrescriber.Rows[0]["AddressLine2"].ToString().Trim().Replace("\r\n", "").Length > 35)
                    objPVD.PlaceLocation = dtPrescriber.Rows[0]["AddressLine2"].ToString().Replace("\r\n", "").Trim();
                else
                    objPVD.PlaceLocation = dtPrescriber.Rows[0]["AddressLine2"].ToString().Replace("\r\n", "").Trim();
            }

            objPVD.CityName = dtPrescriber.Rows[0]["City"].ToString().Trim();
            objPVD.CountrySubEntityIdentification = getMasterCode(dtMaster, dtPrescriber.Rows[0]["State"].ToString().Trim(), "TransmitCode");
            objPVD.PostcodeIdentification = dtPrescriber.Rows[0]["Zip"].ToString().Trim();

            if (dtPrescriber.Rows[0]["Office_Phone"].ToString().Trim().Replace("-", "") != "")
            {
                objPVD.CommunicationNumber = dtPrescriber.Rows[0]["Office_Phone"].ToString().Trim().Replace("-", "");
                objPVD.CodeListQualifier = "TE";
            }
            else
            {
                objPVD.CommunicationNumber = "";
                objPVD.CodeListQualifier = "";
            }
          

            if (dtPrescriber.Rows[0]["AssPresciber"].ToString().Trim() != "")
            {
                objPVD.AsstPartyName = dtPrescriber.Rows[0]["AssPresciber"].ToString().Trim();
                objPVD.AsstFirstName = "";
                objPVD.AsstMiddleName = "";
            }
            else
            {
                objPVD.AsstPartyName = "";
                objPVD.AsstFirstName = "";
                objPVD.AsstMiddleName = "";
                objPVD.AsstNamePrefix = "";
                objPVD.AsstNameSuffix = "";
            }


            //PVD_P2
            objPVD_P2.ProviderCoded = "P2";
            objPVD_P2.Referencenumber = "";
            objPVD_P2.ReferenceQualifier = "";
            objPVD_P2.Referencenumber = dtPharmacy.Rows[0]["npi"].ToString();
            objPVD_P2.ReferenceQualifier = "HPI";
            if (dtPharmacy.Rows[0]["NCPDP"].ToString().Trim() != "")
            {
                objPVD_P2.Referencenumber = objPVD_P2.Referencenumber + valueSep + dtPharmacy.Rows[0]["NCPDP"].ToString();
                objPVD_P2.ReferenceQualifier = objPVD_P2.ReferenceQualifier + valueSep + "D3";
            }

            if (dtPharmacy.Rows[0]["DEA"].ToString().Trim() != "")
            {
                objPVD_P2.Referencenumber = objPVD_P2.Referencenumber + valueSep + dtPharmacy.Rows[0]["DEA"].ToString();
                objPVD_P2.ReferenceQualifier = objPVD_P2.ReferenceQualifier + valueSep + "DH";
            }

            if (dtPharmacy.Rows[0]["State_License_DPS"].ToString().Trim() != "")
            {
                objPVD_P2.Referencenumber = objPVD_P2.Referencenumber + valueSep + dtPharmacy.Rows[0]["State_License_DPS"].ToString();
                objPVD_P2.ReferenceQualifier = objPVD_P2.ReferenceQualifier + valueSep + "0B";
            }

            objPVD_P2.PartyName = dtUser.Rows[0]["LastName"].ToString();
            objPVD_P2.FirstName = dtUser.Rows[0]["FirstName"].ToString();
            objPVD_P2.MiddleName = "";
            objPVD_P2.PharmacyStoreName = dtPharmacy.Rows[0]["Name"].ToString().Trim();
            if (dtPharmacy.Rows[0]["Address"].ToString().Replace("\r\n", "").Trim().Length > 70)
            {

                objPVD_P2.StreetAndNumberPoBox = dtPharmacy.Rows[0]["Address"].ToString().Replace("\r\n", "").ToUpper().Trim().Substring(0, 35);
                objPVD_P2.PlaceLocationIdentifier = "AD2";
                objPVD_P2.PlaceLocation = dtPharmacy.Rows[0]["Address"].ToString().Replace("\r\n", "").ToUpper().Trim().Substring(35, 35);
            }
            else if (dtPharmacy.Rows[0]["Address"].ToString().Replace("\r\n", "").Trim().Length > 35 && dtPharmacy.Rows[0]["Address"].ToString().Replace("\r\n", "").Trim().Length <= 70)
            {
                objPVD_P2.StreetAndNumberPoBox = dtPharmacy.Rows[0]["Address"].ToString().Replace("\r\n", "").ToUpper().Trim().Substring(0, 35);
                objPVD_P2.PlaceLocationIdentifier = "AD2";

                objPVD_P2.PlaceLocation = dtPharmacy.Rows[0]["Address"].ToString().Replace("\r\n", "").ToUpper().Trim().Substring(35, dtPharmacy.Rows[0]["Address"].ToString().Replace("\r\n", "").ToUpper().Trim().Length - 35);
            }
            else
            {
                objPVD_P2.StreetAndNumberPoBox = dtPharmacy.Rows[0]["Address"].ToString().Replace("\r\n", "").ToUpper().Trim();

            }
            objPVD_P2.CityName = dtPharmacy.Rows[0]["City"].ToString().Trim();
            objPVD_P2.CountrySubEntityIdentification = getMasterCode(dtMaster, dtPharmacy.Rows[0]["State"].ToString().Trim(), "TransmitCode");
            objPVD_P2.PostcodeIdentification = dtPharmacy.Rows[0]["Zip"].ToString().Trim();

            if (dtPharmacy.Rows[0]["Phone"].ToString().Trim().Replace("-", "") != "")
            {
                objPVD_P2.CommunicationNumber = dtPharmacy.Rows[0]["Phone"].ToString().Trim().Replace("-", "");
                objPVD_P2.CodeListQualifier = "TE";
            }
            if (dtPharmacy.Rows[0]["Fax"].ToString().Trim().Replace("-", "") != "" && dtPharmacy.Rows[0]["Phone"].ToString().Trim().Replace("-", "") != "")
            {

                objPVD_P2.CommunicationNumber = objPVD_P2.CommunicationNumber + valueSep + dtPharmacy.Rows[0]["Fax"].ToString().Trim().Replace("-", "");
                objPVD_P2.CodeListQualifier = objPVD_P2.CodeListQualifier + valueSep + "FX";
            }
            else if (dtPharmacy.Rows[0]["Fax"].ToString().Trim().Replace("-", "") != "")
            {
                objPVD_P2.CommunicationNumber = dtPharmacy.Rows[0]["Fax"].ToString().Trim().Replace("-", "");
                objPVD_P2.CodeListQualifier = "FX";
            }


            //PTT
            DataTable dt = gen.ReturnDataTable("select * from rx_insuranceplan where recordid=" + dtRxDB.Rows[0]["InsurancePlanId"].ToString().Trim());
            if (dt.Rows.Count > 0)
            {
                objPTT.RelationshipToCardHolder = getMasterCode(dtMaster, dt.Rows[0]["Relation"].ToString().Trim(), "TransmitCode");
            }
            else
            {
                objPTT.RelationshipToCardHolder = "";
            }
            objPTT.CenturyDate = Convert.ToDateTime(dtPatient.Rows[0]["DOB"].ToString()).ToString("yyyyMMdd"); ;
            objPTT.PartyName = dtPatient.Rows[0]["LName"].ToString().Trim();
            objPTT.FirstName = dtPatient.Rows[0]["FName"].ToString().Trim();
            objPTT.MiddleName = dtPatient.Rows[0]["MName"].ToString().Trim();
            if (dtPatient.Rows[0]["Gender"].ToString().Trim() == "878")
            {
                objPTT.GenderCoded = "M";
            }
            else
            {
                objPTT.GenderCoded = "F";
            }

            objPTT.ReferenceNumber = "";
            objPTT.ReferenceQualifier = "";
            if (dtPatient.Rows[0]["PatientIDQaulifier"].ToString().Trim() == "120")
            {
                if (dtPatient.Rows[0]["SocialSecurityNo"].ToString().Trim() != "")
                {
                    objPTT.ReferenceNumber = dtPatient.Rows[0]["SocialSecurityNo"].ToString().Trim();
                    objPTT.ReferenceQualifier = "SY";
                }
                else if (dtPatient.Rows[0]["SocialSecNo"].ToString().Trim() != "")
                {
                    objPTT.ReferenceNumber = dtPatient.Rows[0]["SocialSecNo"].ToString().Trim();
                    objPTT.ReferenceQualifier = "SY";
                }
            }
            else
            {
                if (dtPatient.Rows[0]["SocialSecNo"].ToString().Trim() != "")
                {
                    objPTT.ReferenceNumber = dtPatient.Rows[0]["SocialSecNo"].ToString().Trim();
                    objPTT.ReferenceQualifier = "SY";
                }
            }

            objPTT.StreetAndNumberPoBox = dtPatient.Rows[0]["Address"].ToString().Replace("\r\n", "").Trim();
            if (dtPatient.Rows[0]["AddressLine2"].ToString().Replace("\r\n", "").Trim() != "")
            {
                objPTT.PlaceLocationIdentifier = "AD2";
                objPTT.PlaceLocation = dtPatient.Rows[0]["AddressLine2"].ToString().Replace("\r\n", "").Trim();
            }

            objPTT.CityName = dtPatient.Rows[0]["City"].ToString().Trim();
            objPTT.CountrySubEntityIdentification = getMasterCode(dtMaster, dtPatient.Rows[0]["State"].ToString().Trim(), "TransmitCode");
            objPTT.PostcodeIdentification = dtPatient.Rows[0]["Zip"].ToString().Trim();

            if (dtPatient.Rows[0]["Phone"].ToString().Trim().Replace("-", "") != "")
            {
                objPTT.CommunicationNumber = dtPatient.Rows[0]["Phone"].ToString().Trim().Replace("-", "");
                objPTT.CodeListQualifier = "TE";
            }
            else
            {
                objPTT.CommunicationNumber = "";
                objPTT.CodeListQualifier = "";
            }
            if (dtPatient.Rows[0]["NursingID"].ToString().Trim() != "0")
            {
                objPTT.PatientType = "LTC";
            }
            else
            {
                objPTT.PatientType = "Retail";
            }

            //Allergy Info
            objPTT.AllergyType = "";
            objPTT.AllergyID = "";
            objPTT.AllergyText = "";

            string sqlstr = "select * from ( select replace(isnull(NDC_ProductID,'0'),'-','') as 'AlergyId', ra.AlergyType,d.Drug_Name as 'AlergyText'  from Rx_PatientAlergyMaster ra inner join rx_drug d on ra.alergyid = d.recordid where alergytype = 2 and patientid =" + dtRxDB.Rows[0]["PatientID"].ToString().Trim() + " union select convert(varchar(20),Ra.AlergyId) as 'AlergyId',ra.AlergyType,la.Search_name as 'AlergyText'  from Rx_PatientAlergyMaster ra inner join Lexi_ALLERGY_CLASS la on ra.alergyid = la.allergy_class_id   where alergytype = 1 and patientid =" + dtRxDB.Rows[0]["PatientID"].ToString().Trim() + " union select convert(varchar(20),AlergyId) as 'AlergyId',AlergyType,AlergyText from Rx_PatientAlergyMaster where alergytype = 3 and patientid = " + dtRxDB.Rows[0]["PatientID"].ToString().Trim() + " ) abc  order by alergytype";

            DataTable dtA = gen.ReturnDataTable(sqlstr);
            if (dtA.Rows.Count > 0)
            {
                if (dtA.Rows.Count == 1)
                {
                    objPTT.AllergyID = dtA.Rows[0]["AlergyId"].ToString().Trim();
                    objPTT.AllergyType = dtA.Rows[0]["AlergyType"].ToString().Trim();
                    objPTT.AllergyText = dtA.Rows[0]["AlergyText"].ToString().Trim();

                }
                else
                {
                    int i = 0;
                    foreach (System.Data.DataRow dr in dtA.Rows)
                    {
                        if (i == 0)
                        {
                            objPTT.AllergyID = dr["AlergyId"].ToString().Trim();
                            objPTT.AllergyType = dr["AlergyType"].ToString().Trim();
                            objPTT.AllergyText = dr["AlergyText"].ToString().Trim();
                        }
                        else
                        {
                            objPTT.AllergyID = objPTT.AllergyID + valueSep + dr["AlergyId"].ToString().Trim();
                            objPTT.AllergyType = objPTT.AllergyType + valueSep + dr["AlergyType"].ToString().Trim();
                            objPTT.AllergyText = objPTT.AllergyText + valueSep + dr["AlergyText"].ToString().Trim();
                        }
                        i++;
                    }
                }
            }

            objPTT.PrintOnMar = dtPatient.Rows[0]["IsPrintOnMar"].ToString().Trim();
            objPTT.Delivery = dtPatient.Rows[0]["Delivery"].ToString().Trim();
            objPTT.ChargeAcc = dtPatient.Rows[0]["ChargeAccount"].ToString().Trim();
            objPTT.RefillRemind = dtPatient.Rows[0]["RefiilRemind"].ToString().Trim();
            objPTT.MarTimingFormat = dtPatient.Rows[0]["MarTimingFormat"].ToString().Trim();
            objPTT.DefaultLabel = dtPatient.Rows[0]["LabelLanguage"].ToString().Trim();
            objPTT.LocCode = dtPatient.Rows[0]["LocationCode"].ToString().Trim();
            objPTT.ResidenceCode = dtPatient.Rows[0]["Residence"].ToString().Trim();
            objPTT.Remarks = dtPatient.Rows[0]["LongRemark"].ToString().Trim();

            objPTT.PatientID = dtPatient.Rows[0]["PatientIDQaulifier"].ToString().Trim();
            objPTT.PatientRefNo = dtPatient.Rows[0]["SocialSecurityNo"].ToString().Trim();
            objPTT.FacilityUnit = "";
            objPTT.Room = "";
            objPTT.Bed = "";

            //billing 
            string segBil = "";
            DataTable dtB = gen.ReturnDataTable("select * from rx_billing where PatientID=" + dtRxDB.Rows[0]["PatientID"].ToString().Trim());
            int n = 0;
            if (dtB.Rows.Count > 0)
            {
                foreach (System.Data.DataRow dr in dtB.Rows)
                {
                    n = n + 1;
                    objBIL.BillingRepeaterID = n.ToString().Trim();
                    objBIL.PartyName = dr["PName"].ToString().ToUpper().Trim();
                    objBIL.FirstName = "";
                    objBIL.MiddleName = "";
                    objBIL.NameSuffix = "";
                    objBIL.NamePrefix = "";
                    objBIL.CreditCardNo = dr["CreditCard"].ToString();
                    objBIL.CvvNo = dr["CvvNo"].ToString();
                    objBIL.ExpDate = dr["Exp_Date"].ToString().Trim() == "" ? "" : Convert.ToDateTime(dr["Exp_Date"].ToString().Trim()).ToString("MM/dd/yyyy");
                    objBIL.BillingType = getMasterCode(dtMaster, dr["BillingMode"].ToString().ToUpper().Trim(), "Code");
                    objBIL.BillingTypeQualifier = dr["BillingMode"].ToString().ToUpper().Trim();
                    objBIL.StreetAndNumberPoBox = dr["Address"].ToString().ToUpper().Trim();
                    objBIL.CityName = dr["City"].ToString().ToUpper().Trim();
                    objBIL.CountrySubEntityIdentification = getMasterCode(dtMaster, dr["State"].ToString().ToUpper().Trim(), "TransmitCode");
                    objBIL.PostcodeIdentification = dr["Zip"].ToString().ToUpper().Trim();
                    objBIL.CommunicationNumber = dr["Phone"].ToString().ToUpper().Trim();
                    objBIL.CodeListQualifier = "TE";
                    if (dr["EmailID"].ToString().ToUpper().Trim() != "")
                    {
                        objBIL.CommunicationNumber = objBIL.CommunicationNumber + valueSep + dr["EmailID"].ToString().ToUpper().Trim();
                        objBIL.CodeListQualifier = objBIL.CodeListQualifier + valueSep + "EM";
                    }
                    objBIL.Remark = dr["Remark"].ToString().ToUpper().Trim();
                    objBIL.Status = dr["Status"].ToString().ToUpper().Trim();
                    objBIL.Description = dr["Description"].ToString().Trim();
                    objBIL.Primary = dr["IsPrimary"].ToString().ToUpper().Trim();
                    segBil = segBil + objBIL.GetSegment(objBIL.GetType());
                }
            }

            //insuranceplan
            string segInsu = "";
            DataTable dti = gen.ReturnDataTable("select isnull(CardID,'') as 'CardID',isnull(PersonCode,'') as 'PersonCode',isnull(Relation,'') as 'Relation',isnull(GroupNo,'') as 'GroupNo',  isnull(Primaryplan,'') as 'PlanType',isnull(Cardholder_Name,'') as 'CardHolderName',isnull(Remark,'') as 'Remark', isnull(Status,'0') as 'Status',Plan_ID from rx_insurancePlan where isnull(Status,0)=1 and patientid=" + dtRxDB.Rows[0]["PatientID"].ToString());
            int m = 0;
            if (dti.Rows.Count > 0)
            {
                foreach (System.Data.DataRow dr in dti.Rows)
                {
                    DataTable dti1 = gen.ReturnDataTable("select isnull(PlanName,'') as 'PlanName',isnull(PlanCode,'') as 'PlanCode',isnull(Plan_Bin,'') as 'Bin',isnull(Processor_Control,'') as 'PCN' from rx_insurance where recordid=" + dr["Plan_ID"].ToString().ToUpper().Trim());
                    m = m + 1;
                    objINS.InsuranceRepeaterID = m.ToString();
                    objINS.PlanName = dti1.Rows[0]["PlanName"].ToString().ToUpper().Trim();
                    objINS.PlanCode = dti1.Rows[0]["PlanCode"].ToString().ToUpper().Trim();
                    objINS.Bin = dti1.Rows[0]["Bin"].ToString().Trim();
                    objINS.PCN = dti1.Rows[0]["PCN"].ToString().Trim();
                    objINS.CardID = dr["CardID"].ToString();
                    objINS.PersonCode = dr["PersonCode"].ToString();
                    objINS.Relation = dr["Relation"].ToString();
                    objINS.GroupNo = dr["GroupNo"].ToString();
                    objINS.PlanType = dr["PlanType"].ToString().Trim();
                    objINS.CardHolderName = dr["CardHolderName"].ToString().ToUpper().Trim();
                    objINS.Remark = dr["Remark"].ToString().ToUpper().Trim();
                    objINS.Status = dr["Status"].ToString().Trim();
                    segInsu = segInsu + objINS.GetSegment(objINS.GetType());
                }
            }
            string sec5 = "";
            if (dtPatient.Rows[0]["NursingID"].ToString().Trim() != "0")
            {
                sec5 = GeneratePVD_SKRequest(dtPatient.Rows[0]["NursingID"].ToString().Trim());
            }

            DataFieldDetail = objPVD.GetSegment(objPVD.GetType()) + objPVD_P2.GetSegment(objPVD_P2.GetType()) + objPTT.GetSegment(objPTT.GetType());
            if (segBil.Trim() != "") DataFieldDetail += segBil;
            if (segInsu.Trim() != "") DataFieldDetail += segInsu;
            if (sec5.Trim() != "") DataFieldDetail += sec5;
            return DataFieldDetail;
        }

        private string GetTimeFormat(string Timings, string martexttiming, string dispillqty, DataTable dtDispillDays)
        {
            // first concat timings with comma to it. create its Array
            // create Array of dispill days
            // join two together
            if (Timings.Trim() == "") return "";
            string MessageCode = "";
            // Timings contains a comma then the string is parsed
            string[] TimingsArray = Timings.Split(',');
            string[] DispillQtyArray = dispillqty.Split(',');
            int Xpos = 0;
            foreach (string Timeitem in TimingsArray)
            {
                try
                {
                    if (Timeitem.Trim() == "") continue;
                    string TimeQualifier = Timeitem;
                    MessageCode = MessageCode + GetQty(DispillQtyArray, Xpos) + "~" + TimeQualifier + "~" + GetDays(dtDispillDays, Xpos) + "#";

                }
                catch
                {
                    continue;
                }
                finally
                {
                    Xpos++;
                }
            }
            return MessageCode.Length == 0 ? "" : MessageCode.Remove(MessageCode.Length - 1);
        }
        private string GetDays(DataTable dtDispillDays, int index)
        {
            // the index is 0 based , already incremented
            return dtDispillDays.Rows[0]["days" + (index + 1)].ToString();
        }
        private string GetQty(string[] arrQty, int index)
        {
            // this is 0 based
            try
            {
                if (arrQty.Length > index)
                {
                    if (ClsGeneral.IsNumeric(arrQty[index]))
                    {
                        return arrQty[index];
                    }
                    else
                    {
                        return "1";
                    }
                }
                else
                {
                    return "1";
                }
            }
            catch
            {
                return "1";
            }
        }
        public string GetStrengthDescription(string Qualifier)
        {
            if (Qualifier == "") return "";

            DataTable dtD = gen.ReturnDataTable("select TransactionCode,Definition from SS_UnitsOfMeasure where Definition like '%" + Qualifier.Replace("'", "''") + "%'");
            if (dtD.Rows.Count > 0)
            {
                return dtD.Rows[0]["TransactionCode"].ToString().Trim();
            }
            else
            {
                return Qualifier.Trim();
            }
        }
        /// <summary>
        /// GenerateDRURequest
        /// </summary>
        /// <param name="MsgType"></param>
        /// <returns></returns>
        public string GenerateDRURequest(string MsgType, string DosagCode, string UnitCode, string DAW, string Qty, string Refills, string Note)
        {
            objDRU.ItemDescriptionIdentification = "P";
            if (MsgType == "STATUS" || MsgType == "GETMSG" || MsgType == "ERROR" || MsgType == "VERIFY")
            {
                objDRU.ItemDescriptionIdentification = string.Empty;
            }
            string d = dtDrug.Rows[0]["Drug_Name"].ToString().Trim();
            if (d.Length > 0 && d.Length <= 35)
            {
                objDRU.ItemDescription = d;
                objDRU.DrugItemDescription = "";
                objDRU.DrugLongNameItemDescription = "";
                objDRU.StrengthItemDescription = "";
            }
            else if (d.Length > 35 && d.Length <= 70)
            {
                objDRU.ItemDescription = d.Substring(0, 35);
                objDRU.DrugItemDescription = d.Substring(0, 35);
                objDRU.DrugLongNameItemDescription = d.Substring(35, d.Length - 35);
                objDRU.StrengthItemDescription = "";
            }
            else if (d.Length > 70 && d.Length <= 105)
            {
                objDRU.ItemDescription = d.Substring(0, 35);
                objDRU.DrugItemDescription = d.Substring(0, 35);
                objDRU.DrugLongNameItemDescription = d.Substring(35, 35);
                objDRU.StrengthItemDescription = d.Substring(70, d.Length - 70);
            }
            else
            {
                objDRU.ItemDescription = d.Substring(0, 35);
                objDRU.DrugItemDescription = d.Substring(0, 35);
                objDRU.DrugLongNameItemDescription = d.Substring(35, 35);
                objDRU.StrengthItemDescription = d.Substring(70, 35);
            }
            if (dtDrug.Rows[0]["ndc_ProductID"].ToString().Trim() != "")
            {
                // item number max limit 35
                if (dtDrug.Rows[0]["compound_drug"].ToString().Trim() == "1")
                {
                    objDRU.DrugCoverageStatusCode = "CP";
                }
                else if (dtDrug.Rows[0]["SupplyItem"].ToString().Trim() == "1")
                {
                    objDRU.DrugCoverageStatusCode = "SP";
                }
                else
                {
                    if (dtDrug.Rows[0]["ndc_ProductID"].ToString().Replace("-", "").Trim().Length > 35)
                        objDRU.ItemNumber = dtDrug.Rows[0]["ndc_ProductID"].ToString().Replace("-", "").Trim().Substring(0, 35);
                    else
                        objDRU.ItemNumber = dtDrug.Rows[0]["ndc_ProductID"].ToString().Replace("-", "").Trim();
                    objDRU.CodeListResponsibilityAgency = "ND";
                }


            }
            else if (dtDrug.Rows[0]["compound_drug"].ToString().Trim() == "1")
            {
                objDRU.DrugCoverageStatusCode = "CP";
            }
            else if (dtDrug.Rows[0]["SupplyItem"].ToString().Trim() == "1")
            {
                objDRU.DrugCoverageStatusCode = "SP";
            }

            if (MsgType == "CANRX")
            {
                objDRU.ItemNumber = string.Empty;
                objDRU.CodeListResponsibilityAgency = string.Empty;
            }
            objDRU.ReferenceNumber = "";
            objDRU.ReferenceQualifier = "";

            // dosage code and Strong Form
            if (DosagCode != "")
            {
                objDRU.SourceCodeList = "AA";
                objDRU.ItemFormCode = DosagCode;
            }

            //Strength Field

            if (dtDrug.Rows[0]["DrugStrength"].ToString().Trim() != "")
            {
                if (dtDrug.Rows[0]["DrugStrength"].ToString().Trim().Length > 15)
                {
                    string s = dtDrug.Rows[0]["DrugStrength"].ToString().Trim();
                    s = s.Substring(0, 15);
                    objDRU.StrengthSourceCodeList = "AB";
                    objDRU.StrengthItemFormCode = GetStrengthDescription(s);
                }
                else
                {
                    objDRU.StrengthSourceCodeList = "AB";
                    objDRU.StrengthItemFormCode = GetStrengthDescription(dtDrug.Rows[0]["DrugStrength"].ToString().Trim());
                }
            }
            else
            {
                objDRU.StrengthSourceCodeList = "AB";
                objDRU.StrengthItemFormCode = "C38046";
            }

            objDRU.Quantity = Qty;
            objDRU.QualifierCodeList = "38";
            //Potency Unit Field

            if (UnitCode != "")
            {
                objDRU.UnitSourceCode = "AC";
                objDRU.PotencyUnitCode = UnitCode;
            }

            objDRU.DosageIdentification = "";
            string p;
            p = RemoveSigSpecialCharac(dtRxDB.Rows[0]["SigInfo"].ToString().Trim().Replace("''","'"));
            if (p.Length > 140)
            {
                objDRU.Dosage = p.Substring(0, 70);
                objDRU.AdditionalDosage = p.Substring(70, 70);
            }
            else if (p.Length > 70)
            {
                objDRU.Dosage = p.Substring(0, 70);
                objDRU.AdditionalDosage = p.Substring(70, p.Length - 70);
            }
            else
            {
                objDRU.Dosage = p;
            }
            objDRU.DateTimePeriodQualifier = "85";
            objDRU.DateTimePeriod = Convert.ToDateTime(dtRxDB.Rows[0]["Written_Date"].ToString()).ToString("yyyyMMdd");
            objDRU.DateTimePeriodFormatQualifier = "102";

            DataTable dt1 = gen.ReturnDataTable("select isnull(days1,'') + '#' + isnull(days2,'') + '#' + isnull(days3,'') + '#' + isnull(days4,'') + '#' + isnull(days5,'') + '#' + isnull(days6,'') + '#' DispillDays from dbo.Rx_DispillTiming where rxid  = " + dtRxDB.Rows[0]["RecordID"].ToString().Trim());
            objDRU.PrintOnMar = dtRxDB.Rows[0]["PrintOnMar"].ToString().Trim();
            objDRU.IsPRN = dtRxDB.Rows[0]["IsPRN"].ToString().Trim();
            objDRU.IsOtherTime = dtRxDB.Rows[0]["IsOtherTime"].ToString().Trim();
            objDRU.OtherTiming = dtRxDB.Rows[0]["PRNType"].ToString().Trim();
            objDRU.IsTreatment = dtRxDB.Rows[0]["IsTreatment"].ToString().Trim();
            objDRU.MarTextTiming = dtRxDB.Rows[0]["MarTextTiming"].ToString().Trim();
            objDRU.Timings = dtRxDB.Rows[0]["timings"].ToString().Replace("-", "").Trim();
            objDRU.DispillQty = dtRxDB.Rows[0]["dispillqty"].ToString().Replace("-", "").Trim();
            objDRU.DispillDays = "";
            if (dt1.Rows.Count > 0)
            {
                objDRU.DispillDays = dt1.Rows[0]["DispillDays"].ToString().Replace("-", "").Trim();
            }

            //Days supply
            if (dtRxDB.Rows[0]["Days"].ToString().Trim() != "")
            {
                if (!ClsGeneral.IsNumeric(dtRxDB.Rows[0]["Days"].ToString().Trim()))
                {
                    throw new Exception("Days supply should be numeric\r\n Electronic Refill could not be send..!!");
                }
                if (dtRxDB.Rows[0]["Days"].ToString().Trim().Length > 3)
                {
                   
                    throw new Exception("Days supply should not be more than 3 digits.\r\n Electronic Refill could not be send..!!");
                }
                objDRU.DateTimePeriodQualifier = objDRU.DateTimePeriodQualifier + valueSep + "ZDS";
                objDRU.DateTimePeriod = objDRU.DateTimePeriod + valueSep + dtRxDB.Rows[0]["Days"].ToString();
                objDRU.DateTimePeriodFormatQualifier = objDRU.DateTimePeriodFormatQualifier + valueSep + "804";

            }

            objDRU.DateTimePeriodQualifier = objDRU.DateTimePeriodQualifier + valueSep + "LD";
            objDRU.DateTimePeriod = objDRU.DateTimePeriod + valueSep + Convert.ToDateTime(dtRxDB.Rows[0]["Fill_date"].ToString()).ToString("yyyyMMdd");
            objDRU.DateTimePeriodFormatQualifier = objDRU.DateTimePeriodFormatQualifier + valueSep + "102";

            //DAW
            objDRU.ProductServiceSubstitutionCoded = DAW;
            //RefillsQuantity
            if (Refills.Trim() != "")
            {
                if (Refills.Trim() != "0")
                {
                    if (ClsGeneral.IsNumeric(Refills))
                    {
                        objDRU.RefillsQuantityQualifier = "P";
                        objDRU.RefillsQuantity = Refills;
                    }
                }
            }

            //ClinicalInformation
            objDRU.ClinicalInformationQualifier = "";
            objDRU.ClinicalInformationPrimary = "";
            objDRU.PrimaryCodeListQualifier = "";
            objDRU.ClinicalInformationSecondary = "";
            objDRU.SecondaryCodeListQualifier = "";

            //PriorAuthNo
            objDRU.PrescriptionReferenceNumber = "";
            objDRU.PrescriptionReferenceQualifier = "";
            if (dtRxDB.Rows[0]["Prior_Auth_Type"].ToString().Trim() == "172")
            {
                objDRU.PrescriptionReferenceNumber = dtRxDB.Rows[0]["Prior_Auth"].ToString().Trim(); ;
                objDRU.PrescriptionReferenceQualifier = "G1";
            }

            objDRU.PrescriptionFreeText = Note;
            objDRU.DueReasonForServiceCode = "";
            objDRU.DueProfessionalServiceCode = "";
            objDRU.DueResultOfServiceCode = "";
            objDRU.DueCoagentId = "";
            objDRU.DueCoagentQualifier = "";
            objDRU.DueClinicalSignificanceCode = "";
            objDRU.DueAcknowledgementReason = "";
            objDRU.PriorAuthorizationStatus = "";
            objDRU.DoNotFillProfileFlag = "";
            objDRU.NeedNoLaterThanDateTimePeriodQualifier = "";
            objDRU.NeedNoLaterThanDateOrQuantity = "";
            objDRU.NeedNoLaterThanDateTimePeriodFormatQualifier = "";
            objDRU.TimeZoneIdentifier = "";
            objDRU.TimeZoneDifferenceQuantity = "";
            objDRU.NeededNoLaterThanReason = "";
            DRUDetail = objDRU.GetSegment(objDRU.GetType());
            return DRUDetail;
        }


        public string RemoveInitialSpace(string str, int len)
        {
            if (str == "") return str;

            int index = str.IndexOf(" ");

            if (index == 1)
            {
                return " " + str.Trim();
            }
            else if (index == len)
            {
                return str.Trim() + " ";
            }
            else
            return str.Trim();
        }

        public string RemoveAllSpace(string str)
        {
            if (str == "") return str;
            return str.Trim();
        }

        public string GenerateALGRequest(string MsgType, string Note)
        {
            objALG.NoKnownAllergies = "";
            objALG.SourceOfInformation = "";
            objALG.DateTimePeriodQualifier = "";
            objALG.DateTimePeriod = "";
            objALG.DateTimePeriodFormatQualifier = "";
            objALG.ItemDescriptionLong = "";
            objALG.ItemNumber = "";
            objALG.CodeListResponsibilityAgency = "";
            objALG.DrugProductCodedItemDescriptionLong = "";
            objALG.DrugProductCodedItemNumber = "";
            objALG.DrugProductCodedCodeListResponsibilityAgency = "";
            objALG.ReactionCodedItemDescriptionLong = "";
            objALG.ReactionCodedItemNumber = "";
            objALG.ReactionCodedCodeListResponsibilityAgency = "";
            objALG.SeverityCodedItemDescriptionLong = "";
            objALG.SeverityCodedItemNumber = "";
            objALG.SeverityCodedCodeListResponsibilityAgency = "";
            ALGDetail = objALG.GetSegment(objALG.GetType());
            return ALGDetail;
        }

        public string GenerateCOORequest(string MsgType, string Note)
        {
            objCOO.ReferenceNumber = "";
            objCOO.ReferenceQualifier = "";
            objCOO.PartyName = "";
            objCOO.ServiceTypeCode = "";
            objCOO.CardHolderReferenceNumber = "";
            objCOO.CardHolderReferenceQualifier = "";
            objCOO.PartyName = "";
            objCOO.FirstName = "";
            objCOO.MiddleName = "";
            objCOO.Suffix = "";
            objCOO.Prefix = "";
            objCOO.GroupIDReferenceNumber = "";
            objCOO.GroupPartyName = "";
            objCOO.StreetAndNumberPOBox = "";
            objCOO.CityName = "";
            objCOO.State = "";
            objCOO.PostalCode = "";
            objCOO.PlaceLocationQualifier = "";
            objCOO.PlaceLocation = "";
            objCOO.Date = "";
            objCOO.InsuranceTypeCode = "";
            objCOO.Address1 = "";
            objCOO.ReferenceNumber1 = "";
            objCOO.ConditionResponseCoded = "";
            objCOO.PatientIdentifier = "";
            objCOO.CommunicationNumber = "";
            objCOO.CodeListQualifier = "";
            COODetail = objCOO.GetSegment(objCOO.GetType());
            return COODetail;
        }

        public string GenerateDIARequest(string MsgType, string Note)
        {
            objDIA.SourceOfInformation = "";
            objDIA.DateTimePeriodQualifier = "";
            objDIA.DateTimePeriod = "";
            objDIA.DateTimePeriodFormatQualifier = "";
            objDIA.ItemDescriptionLong = "";
            objDIA.ItemNumber = "";
            objDIA.CodeListResponsibilityAgency = "";
            objDIA.ProblemNameCodedItemDescriptionLong = "";
            objDIA.ProblemNameCodedItemNumber = "";
            objDIA.ProblemNameCodedCodeListResponsibilityAgency = "";
            DIADetail = objDIA.GetSegment(objDIA.GetType());
            return DIADetail;
        }

        public string GenerateOBSRequest(string MsgType, string Note)
        {
            objOBS.MeasurementDimensionCoded = "";
            objOBS.MeasurementValue = "";
            objOBS.MeasurementUnitQualifier = "";
            objOBS.MeasurementDateTimePeriod = "";
            objOBS.MeasurementDateTimePeriodFormatQualifier = "";
            objOBS.MeasurementDataQualifier = "";
            objOBS.SourceCodeList = "";
            objOBS.MeasurementUnitCode = "";
            objOBS.FreeTextMeasurementDimensionCoded = "";
            objOBS.FreeTextMeasurementValue = "";
            objOBS.FreeTextMeasurementDataQualifier = "";
            objOBS.FreeTextSourceCodeList = "";
            objOBS.FreeTextMeasurementUnitCode = "";
            OBSDetail = objOBS.GetSegment(objOBS.GetType());
            return OBSDetail;
        }

        public string GeneratePVD_SKRequest(string NursingHomeID)
        {
            DataTable dtNursingHome = gen.ReturnDataTable("select * from rx_nursinghome where recordid =  " + NursingHomeID);
            if (dtNursingHome.Rows.Count <= 0) return "";
            objPVD_SK.ProviderCoded = "SK";
            objPVD_SK.Referencenumber = "";
            objPVD_SK.ReferenceQualifier = "";
            objPVD_SK.PartyName = dtNursingHome.Rows[0]["Nursing_HomeName"].ToString().Trim();
            string Address = dtNursingHome.Rows[0]["Address1"].ToString().Replace("\r\n", " ").Replace("     ", " ").Replace("    ", " ").Replace("   ", " ").Replace("  ", " ").Trim() + " " + dtNursingHome.Rows[0]["Address2"].ToString().Replace("\r\n", " ").Replace("     ", " ").Replace("    ", " ").Replace("   ", " ").Replace("  ", " ").Trim();
            objPVD_SK.StreetAndNumberPoBox = Address.Trim(); ;
            objPVD_SK.CityName = dtNursingHome.Rows[0]["City"].ToString().Trim();
            objPVD_SK.CountrySubEntityIdentification = getMasterCode(dtMaster, dtNursingHome.Rows[0]["State"].ToString().Trim(), "TransmitCode");
            objPVD_SK.PostcodeIdentification = dtNursingHome.Rows[0]["Zip"].ToString().Trim();

            if (dtNursingHome.Rows[0]["Phone"].ToString().Trim().Replace("-", "") != "")
            {
                objPVD_SK.CommunicationNumber = dtNursingHome.Rows[0]["Phone"].ToString().Trim().Replace("-", "");
                objPVD_SK.CodeListQualifier = "TE";
            }
            else
            {
                objPVD_SK.CommunicationNumber = "";
                objPVD_SK.CodeListQualifier = "";
            }

            PVD_SKDetail = objPVD_SK.GetSegment(objPVD_SK.GetType());
            return PVD_SKDetail;
        }

        public string GenerateSIGRequest(string MsgType, string Note)
        {
            #region clear variables
            objSIG.SigSequencePositionNumber = "";
            objSIG.MultipleSigModifier = "";
            objSIG.SNOMEDVersion = "";
            objSIG.FMTVersion = "";
            objSIG.SigFreeTextStringIndicator = "";
            objSIG.SigFreeText = "";
            objSIG.DoseCompositeIndicator = "";
            objSIG.DoseDeliveryMethodText = "";
            objSIG.DoseDeliveryMethodModifierCodeQualifier = "";
            objSIG.DoseDeliveryMethodCode = "";
            objSIG.DoseDeliveryMethodModifierText = "";
            objSIG.DoseDeliveryMethodModifierCodeQualifier = "";
            objSIG.DoseDeliveryMethodModifierCode = "";
            objSIG.DoseQuantity = "";
            objSIG.DoseFormText = "";
            objSIG.DoseFormCodeQualifier = "";
            objSIG.DoseFormCode = "";
            objSIG.DoseRangeModifier = "";
            objSIG.DosingBasisNumericValue = "";
            objSIG.DosingBasisUnitOfMeasureCode = "";
            objSIG.DosingBasisUnitOfMeasureCodeQualifier = "";
            objSIG.DosingBasisUnitOfMeasureCode = "";
            objSIG.BodyMetricQualifier = "";
            objSIG.BodyMetricValue = "";
            objSIG.CalculatedDosesNumeric = "";
            objSIG.CalculatedDoseUnitOfMeasureText = "";
            objSIG.CalculatedDoseUnitOfMeasureCodeQualifier = "";
            objSIG.CalculatedDoseUnitOfMeasureCode = "";
            objSIG.DosingBasisRangeModifier = "";
            objSIG.VehicleName = "";
            objSIG.VehicleNameCodeQualifier = "";
            objSIG.VehicleNameCode = "";
            objSIG.VehicleQuantity = "";
            objSIG.VehicleUnitOfMeasureText = "";
            objSIG.VehicleUnitOfMeasureCodeQualifier = "";
            objSIG.VehicleUnitofMeasureCode = "";
            objSIG.MultipleVehicleModifier = "";
            objSIG.RouteOfAdministrationText = "";
            objSIG.RouteOfAdministrationCodeQualifier = "";
            objSIG.RouteOfAdministrationCode = "";
            objSIG.MultipleRouteOfAdministrationModifier = "";
            objSIG.SiteOfAdministrationText = "";
            objSIG.SiteOfAdministrationCodeQualifier = "";
            objSIG.SiteOfAdministrationCode = "";
            objSIG.MultipleSiteOfAdministrationTimingModifier = "";
            objSIG.AdministrationTimingText = "";
            objSIG.AdministrationTimingCodeQualifier = "";
            objSIG.AdministrationTimingCode = "";
            objSIG.MultipleAdministrationTimingModifier = "";
            objSIG.RateOfAdministration = "";
            objSIG.RateUnitOfMeasureText = "";
            objSIG.RateUnitOfMeasureCodeQualifier = "";
            objSIG.RateUnitOfMeasureCode = "";
            objSIG.TimePeriodBasisText = "";
            objSIG.TimePeriodBasisCodeQualifier = "";
            objSIG.TimePeriodBasisCode = "";
            objSIG.FrequencyNumericValue = "";
            objSIG.FrequencyUnitsText = "";
            objSIG.FrequencyUnitsCodeQualifier = "";
            objSIG.FrequencyUnitsCode = "";
            objSIG.VariableFrequencyModifier = "";
            objSIG.IntervalNumericValue = "";
            objSIG.IntervalUnitsText = "";
            objSIG.IntervalUnitsCodeQualifier = "";
            objSIG.IntervalUnitsCode = "";
            objSIG.VariableIntervalModifier = "";
            objSIG.DurationNumericValue = "";
            objSIG.DurationText = "";
            objSIG.DurationTextCodeQualifier = "";
            objSIG.DurationTextCode = "";
            objSIG.MaximumDoseRestrictionNumericeValue = "";
            objSIG.MaximumDoseRestrictionUnitsText = "";
            objSIG.MaximumDoseRestrictionCodeQualifier = "";
            objSIG.MaximumDoseRestrictionUnitsCode = "";
            objSIG.MaximumDoseRestrictionVariableNumericValue = "";
            objSIG.MaximumDoseRestrictionVariableUnitsText = "";
            objSIG.MaximumDoseRestrictionVariableUnitsCodeQualifier = "";
            objSIG.MaximumDoseRestrictionVariableUnitsCode = "";
            objSIG.MaximumDoseRestrictionVariableDuratioinModifier = "";
            objSIG.IndicationPrecursorText = "";
            objSIG.IndicationPrecursorCodeQualifier = "";
            objSIG.IndicationPrecursorCode = "";
            objSIG.IndicationText = "";
            objSIG.IndicationTextCodeQualifier = "";
            objSIG.IndicationTextCode = "";
            objSIG.IndicationValueText = "";
            objSIG.IndicationValueUnit = "";
            objSIG.IndicationValueUnitOfMeasureCodeQualifier = "";
            objSIG.IndicationValueUnitOfMeasureCode = "";
            objSIG.IndicationVariableModifier = "";
            objSIG.StopIndicator = "";
            #endregion
            SIGDetail = objSIG.GetSegment(objSIG.GetType());
            return SIGDetail;
        }



        #endregion
        /// <summary>
        /// getDosageCode
        /// </summary>
        /// <param name="DrugDosageForm"></param>
        /// <returns></returns>
        private string getDosageCode(string DrugDosageForm)
        {
            if (dtDosage == null) dtDosage = gen.ReturnDataTable("select * from SS_DosageFormCode");
            DataRow[] r = dtDosage.Select("Definition='" + DrugDosageForm + "'");
            if (r.Length > 0)
            {
                return r[0]["DosageCode"].ToString().Trim();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// getUnitMeasureCode
        /// </summary>
        /// <param name="DrugUnitOfMeasure"></param>
        /// <returns></returns>
        private string getUnitMeasureCode(string DrugUnitOfMeasure)
        {
            if (dtUnitMeasure == null) dtUnitMeasure = gen.ReturnDataTable("select * from SS_UnitsOfMeasure");
            DataRow[] r = dtUnitMeasure.Select("Definition='" + DrugUnitOfMeasure + "'");
            if (r.Length > 0)
            {
                return r[0]["TransactionCode"].ToString().Trim();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// getMasterCode
        /// </summary>
        /// <param name="dtMaster"></param>
        /// <param name="State"></param>
        /// <param name="colname"></param>
        /// <returns></returns>
        private string getMasterCode(DataTable dtMaster, string State, string colname)
        {
            if (State == "") return "";
            DataRow[] r = dtMaster.Select("recordid='" + State + "'");
            if (r.Length > 0)
            {
                return r[0][colname].ToString().Trim();
            }
            else
            {
                return "";
            }
        }

        public string FormatDate(DateTime Date)
        {
            return _General.AddStringToLeft(Date.Year.ToString(), 4, "0") + _General.AddStringToLeft(Date.Month.ToString(), 2, "0") + _General.AddStringToLeft(Date.Day.ToString(), 2, "0");
        }

        public string FormatTime(DateTime Date)
        {
            return _General.AddStringToLeft(Date.Hour.ToString(), 2, "0") + _General.AddStringToLeft(Date.Minute.ToString(), 2, "0") + _General.AddStringToLeft(Date.Second.ToString(), 2, "0");
        }

        public long GenerateUniqueIntegerID()
        {
            byte[] buffer = Guid.NewGuid().ToByteArray();
            return BitConverter.ToInt64(buffer, 0);
        }
        public string GenerateUniqueStringId()
        {
            CurrentDate = gen.ServerDate();
            try
            {
                long i = 1;
                foreach (byte b in Guid.NewGuid().ToByteArray())
                    i *= ((int)b + 1);
                return string.Format("{0:x}", i - CurrentDate.Ticks);
            }
            catch
            {
                return null;
            }
        }
        public string EncodeTo64(string toEncode)
        {
            byte[] toEncodeAsBytes
                  = System.Text.Encoding.UTF8.GetBytes(toEncode.ToCharArray());
            string returnValue
                  = System.Convert.ToBase64String(toEncodeAsBytes);
            return returnValue;
        }

        public string DecodeFrom64(string encodedData)
        {
            byte[] encodedDataAsBytes
                = System.Convert.FromBase64String(encodedData);
            string returnValue =
               System.Text.Encoding.UTF8.GetString(encodedDataAsBytes);
            return returnValue;
        }

        public string CheckField(string field)
        {
            if (field.Trim() != "")
            {
                return field.Trim();
            }
            return "    ";
        }
        public static string RemoveSpecialCharac(string Name)
        {
            Name = Name.Replace("\r\n", "").Replace("\r", "").Replace("\n", "").Replace("*", "").Replace("(", "").Replace(")", "").Replace(",", "").Replace("%", "").Replace("`", "").Replace("~", "").Replace("^", "").Replace("&", "").Replace("$", "").Replace("!", "").Replace("-", "").Replace("@", "").Replace("$", "").Replace("!", "").Replace("'", "").Replace("\"", "").Replace(";", "").Replace(":", "").Replace("<", "").Replace(">", "").Replace(".", "").Replace("/", "").Replace("\\", "").Replace("{", "").Replace("}", "").Replace("[", "").Replace("]", "").Replace("|", "").Replace("=", "").Replace("+", "");
          
            return Name.Trim();
        }

        private static string RemoveSigSpecialCharac(string Name)
        {
            Name = Name.Replace("\r\n", "").Replace("\r", "").Replace("\n", "").Replace("*", "").Replace("(", "").Replace(")", "").Replace(",", "").Replace("%", "").Replace("`", "").Replace("~", "").Replace("^", "").Replace("&", "").Replace("$", "").Replace("!", "").Replace("@", "").Replace("'", "").Replace("\"", "").Replace(";", "").Replace(":", "").Replace("<", "").Replace(">", "").Replace("\\", "").Replace("{", "").Replace("}", "").Replace("[", "").Replace("]", "").Replace("|", "").Replace("=", "").Replace("+", "");

            return Name.Trim();
        }

        public string GenerateTransferRX(string To, string From, string RxID, string MsgID, string MsgType, string DosagCode, string UnitCode, string DAW, string Qty, string Refills, string Note, string UserID)
        {
            string Strrequest = string.Empty;
            Strrequest += GenerateHeaderRequest(To, From, RxID, MsgID, MsgType,UserID);
            Strrequest += GenerateDataFieldRequest();
            Strrequest += GenerateDRURequest(MsgType, DosagCode, UnitCode, DAW, Qty, Refills, Note);
            Strrequest += GenerateFooterRequest(dtRxDB.Rows[0]["RxPrintID"].ToString().Replace("-", ""));
            return Strrequest;
        }

        public string getUIH_UIB(string To, string From, string MessageReferenceNumber, string MsgID, string MsgType, string MsgRelatedID, string OrderNo)
        {
            CurrentDate = DateTime.Now;

            #region UNIbridge
            // interchange header segment
            objUIB.syntaxidentifier = "UNOA";
            objUIB.SyntaxVersionNumber = "0";
            objUIB.TransactionControlReference = MsgID;
            objUIB.Initiatorreferenceidentifier = MsgRelatedID; //Prescriber OrderNo
            objUIB.ControlAgencyCodedTertiaryIdentifier = "";
            objUIB.SenderIdentificationLevelOne = To;
            objUIB.LevelOneIdentificationCodeQualifier = "P";
            objUIB.SenderIdentificationLevelTwo = "";
            objUIB.SenderIdentificationLevelThree = "";
            objUIB.RecipientIdentificationLevelOne = From;
            objUIB.RecipientLevelOneIdentificationCodeQualifier = "D";
            objUIB.RecipientIdentificationLevelTwo = "";
            objUIB.RecipientIdentificationLevelThree = "";
            objUIB.Date = FormatDate(CurrentDate);
            objUIB.EventTime = FormatTime(CurrentDate);
            objUIB.TestIndicator = "";

            #endregion

            #region UNIheader
            // interchange Header segment
            objUIH.MessageType = "SCRIPT";
            objUIH.MessageVersionNumber = "010";
            objUIH.MessageReleaseNumber = "006";
            objUIH.MessageFunction = MsgType;
            objUIH.AssociationAssignedCode = "";
            objUIH.MessageReferenceNumber = MessageReferenceNumber;
            objUIH.InitiatorControlReference = OrderNo;
            objUIH.InitiatorReferenceIdentifier = "";
            objUIH.Date = FormatDate(CurrentDate);
            objUIH.EventTime = FormatTime(CurrentDate);
            #endregion

            HeaderDetail = objUIB.GetSegment(objUIB.GetType()) + objUIH.GetSegment(objUIH.GetType());
            HeaderDetail = "UNA" + ClsGeneral.ReadConfig("DataSep") + ClsGeneral.ReadConfig("ComponentSep") + ClsGeneral.ReadConfig("DecimalSep") + ClsGeneral.ReadConfig("ReleaseSep") + ClsGeneral.ReadConfig("RepeatSep") + ClsGeneral.ReadConfig("SegmentSep") + HeaderDetail;
            return HeaderDetail;

        }



        /// <summary>
        /// STATUSMsg
        /// </summary>
        /// <param name="To"></param>
        /// <param name="From"></param>
        /// <param name="MessageReferenceNumber"></param>
        /// <param name="MsgID"></param>
        /// <param name="MsgType"></param>
        /// <param name="MsgRelatedID"></param>
        /// <param name="OrderNo"></param>
        /// <param name="StatusTypeCode"></param>
        /// <param name="StatusRejectionCode"></param>
        /// <param name="StatusReason"></param>
        /// <returns></returns>
        public string STATUSMsg(string To, string From, string MessageReferenceNumber, string MsgID, string MsgType, string MsgRelatedID, string OrderNo, string StatusTypeCode, string StatusRejectionCode, string StatusReason)
        {
            string Request = string.Empty;
            MsgDetail = GenerateSTSField(MsgType, StatusTypeCode, StatusRejectionCode, StatusReason);
            Request += getUIH_UIB(To, From, MessageReferenceNumber, MsgID, MsgType, MsgRelatedID, OrderNo);
            Request += MsgDetail;
            return Request;

        }

        /// <summary>
        /// ErrorMsg
        /// </summary>
        /// <param name="To"></param>
        /// <param name="From"></param>
        /// <param name="MessageReferenceNumber"></param>
        /// <param name="MsgID"></param>
        /// <param name="MsgType"></param>
        /// <param name="MsgRelatedID"></param>
        /// <param name="OrderNo"></param>
        /// <param name="ResponseCode"></param>
        /// <param name="DeniedCode"></param>
        /// <param name="DeniedReason"></param>
        /// <returns></returns>
        public string ErrorMsg(string To, string From, string MessageReferenceNumber, string MsgID, string MsgType, string MsgRelatedID, string OrderNo, string ResponseCode, string DeniedCode, string DeniedReason)
        {
            string Request = string.Empty;

            Request = getUIH_UIB(To, From, MessageReferenceNumber, MsgID, MsgType, MsgRelatedID, OrderNo);
            MsgDetail = GenerateRESField(MsgType, ResponseCode, DeniedCode, DeniedReason) + GenerateSTSField(MsgType, ResponseCode, DeniedCode, DeniedReason);
            Request += MsgDetail;

            return Request;

        }

        /// <summary>
        /// VerifyMsg
        /// </summary>
        /// <param name="To"></param>
        /// <param name="From"></param>
        /// <param name="MessageReferenceNumber"></param>
        /// <param name="MsgID"></param>
        /// <param name="MsgType"></param>
        /// <param name="MsgRelatedID"></param>
        /// <param name="OrderNo"></param>
        /// <param name="ResponseCode"></param>
        /// <param name="DeniedCode"></param>
        /// <param name="DeniedReason"></param>
        /// <returns></returns>
        public string VerifyMsg(string To, string From, string MessageReferenceNumber, string MsgID, string MsgType, string MsgRelatedID, string OrderNo, string ResponseCode, string DeniedCode, string DeniedReason)
        {
            string Request = string.Empty;
            Request = getUIH_UIB(To, From, MessageReferenceNumber, MsgID, MsgType, MsgRelatedID, OrderNo);
            MsgDetail = GenerateRESField(MsgType, ResponseCode, DeniedCode, DeniedReason) + GenerateSTSField(MsgType, ResponseCode, DeniedCode, DeniedReason);
            Request += MsgDetail;
            return Request;

        }

        public string GetSeperator(string Request)
        {
            Request = Request.Replace("<1e>", ((char)30).ToString())
                         .Replace("<1c>", ((char)28).ToString())
                         .Replace("<1d>", ((char)29).ToString())
                         .Replace("<1f>", ((char)31).ToString())
                         .Replace("<space>", ((char)32).ToString());
            return Request;
        }

        /// <summary>
        /// XMLRequestString
        /// </summary>
        /// <param name="To"></param>
        /// <param name="From"></param>
        /// <param name="MsgID"></param>
        /// <param name="RelatesToMessageID"></param>
        /// <param name="Request"></param>
        /// <param name="OrderNumber"></param>
        /// <returns></returns>
        public string XMLRequestString(string To, string From, string MsgID, string RelatesToMessageID, string Request, string OrderNumber)
        {
            try
            {
                Request = EncodeTo64(GetSeperator(Request));

                DateTime msgdate = System.DateTime.Now;
                Classes.Message _Message = new Classes.Message();
                _Message.xmlns = "http://www.surescripts.com/messaging";
                _Message.Header.To = To.Trim();
                _Message.Header.From = From.Trim();
                _Message.Header.RelatesToMessageID = RelatesToMessageID;
                _Message.Header.MessageID = MsgID;
                DateTime Date = msgdate.ToUniversalTime();
                _Message.Header.SentTime = Date.ToString("yyyy-MM-ddTHH:mm:ss.fZ");
                Classes.SenderSoftware SenderSoftware = new Classes.SenderSoftware();
                SenderSoftware.SenderSoftwareDeveloper = "Sample Rx Vendor";
                SenderSoftware.SenderSoftwareProduct = "AdvancedRx";
                SenderSoftware.SenderSoftwareVersionRelease = "1.0.0";
                _Message.Header.SenderSoftware = SenderSoftware;
                _Message.Header.PrescriberOrderNumber = OrderNumber;
                _Message.Header.TestMessage = "1";
                Classes.Body Body = new Classes.Body();
                Body.EDIFACTMessage = Request;
                _Message.Body = Body;

                string record = ObjectXMLSerializer<Classes.Message>.SaveToXMLFormat(_Message);
                record = record.Replace("Type=", "version= \"010\" release= \"006\" xmlns=").Replace("Message   xmlns=", "Message xmlns=").Replace("<To>", "<To Qualifier=\"D\">").Replace("<From>", "<From Qualifier=\"P\">");
                return record;
            }
            catch
            {
                return "";
            }
        }

        public string GenerateXmlREFREQ(string ConnectionString, string RxID, bool IsMax)
        {
            Req = "";
            _General = new General();
            gen = new ClsGeneral(ConnectionString);
            dtRxDB = gen.ReturnDataTable("select top 1 * from rx_process where Parentrxid in ( select Parentrxid from rxv_process where rxv_process.RecordID =  " + RxID + ") order by recordid desc ");
            if (dtRxDB.Rows.Count <= 0) return Req;

            dtPharmacy = gen.ReturnDataTable("select * from rx_pharmacy");
            dtPatient = gen.ReturnDataTable("select * from rx_patient where recordid=" + dtRxDB.Rows[0]["PatientID"].ToString().Trim());
            dtPrescriber = gen.ReturnDataTable("select * from rx_prescriber where recordid=" + dtRxDB.Rows[0]["PrescriberId"].ToString().Trim());
            dtNursingHome = gen.ReturnDataTable("select * from rx_NursingHome where recordid=" + dtPatient.Rows[0]["NursingID"].ToString().Trim());
            DtDrug = gen.ReturnDataTable("select * from rx_drug where recordid=" + dtRxDB.Rows[0]["DrugID"].ToString().Trim());
            #region generate XML

            Classes.Message _Message = new Classes.Message();
            Classes.Body Body = new Classes.Body("RefillRequest");

            GenerateXMLHeader(RxID, _Message, dtPharmacy, dtPrescriber, IsMax);

            #region Request
            Classes.Request _Request = null;
            //Request is  optional field
            if (IsMax)
            {
                _Request = new GARLADOR.DaldeVio.Classes.Request();
            }

            if (_Request != null)
            {
                _Request.ReturnReceipt = "a";
                _Request.RequestReferenceNumber = "Test";   //Optional Field

                Body.RefillRequest.Request = _Request;
            }
            #endregion


            #region Pharmacy

            Classes.Pharmacy _Pharmacy = null;
            // Pharmacy is a mandatorya field and only reason any of the vales in its segment is omitted because we dont have the data for them

            _Pharmacy = new GARLADOR.DaldeVio.Classes.Pharmacy();
            if (_Pharmacy != null)
            {
                Classes.Identification _Identification = new GARLADOR.DaldeVio.Classes.Identification();
                Classes.Address _Address = new GARLADOR.DaldeVio.Classes.Address();
                Classes.CommunicationNumbers _CommunicationNumbers = new GARLADOR.DaldeVio.Classes.CommunicationNumbers();
                #region Pharmacist
                // Pharmacist is an optional segment, it is used when we need to communicate another individual within the pharmacy
                if (IsMax)
                {
                    Classes.Pharmacist _Pharmacist = new GARLADOR.DaldeVio.Classes.Pharmacist();

                    //set mutually defined and specialty and the pHARMACIST ELEMENT IN IDENTIFICATION are optional segments.
                    _Identification.MutuallyDefined = "   ";
                    _Pharmacy.Specialty = "Test";

                    // address line 2 is a mandatary field
                    _Address.AddressLine2 = "Test";
                    _Address.PlaceLocationQualifier = "AD1";

                    // Split the values of name field by ',' to separate first name and last name
                    string[] arrName = dtPharmacy.Rows[0]["ContactName"].ToString().Trim().Split(',');
                    if (arrName.Length > 2)
                    {
                        _Pharmacist.LastName = arrName[1];
                        _Pharmacist.FirstName = arrName[0];
                        _Pharmacist.MiddleName = arrName[2];
                    }
                    else if (arrName.Length == 2)
                    {
                        _Pharmacist.LastName = arrName[1];
                        _Pharmacist.FirstName = arrName[0];
                        _Pharmacist.MiddleName = " ";
                    }
                    else
                    {
                        _Pharmacist.LastName = "Test";
                        _Pharmacist.FirstName = CheckField(dtPharmacy.Rows[0]["ContactName"].ToString().Trim()); //It is a manadatory field
                        _Pharmacist.MiddleName = " ";

                    }
                    _Pharmacist.Prefix = "Test";
                    _Pharmacist.Suffix = "Test";

                    _Pharmacy.Pharmacist = _Pharmacist;
                }
                #endregion
                _Identification.NCPDPID = CheckField(dtPharmacy.Rows[0]["NCPDP"].ToString().Trim());
                _Identification.NPI = CheckField(dtPharmacy.Rows[0]["npi"].ToString().Trim());
                _Pharmacy.Identification = _Identification;

                _Pharmacy.StoreName = CheckField(dtPharmacy.Rows[0]["Name"].ToString().Trim());

                #region Address
                if (dtPharmacy.Rows[0]["Address"].ToString().Replace("\r\n", " ").Replace("     ", " ").Replace("    ", " ").Replace("   ", " ").Replace("  ", " ").Trim().Length > 35)
                {
                    _Address.AddressLine1 = dtPharmacy.Rows[0]["Address"].ToString().Replace("\r\n", " ").Replace("     ", " ").Replace("    ", " ").Replace("   ", " ").Replace("  ", " ").Trim().Substring(0, 35);
                }
                else
                {
                    _Address.AddressLine1 = CheckField(dtPharmacy.Rows[0]["Address"].ToString().Replace("\r\n", " ").Replace("     ", " ").Replace("    ", " ").Replace("   ", " ").Replace("  ", " ").Trim()); //It is a manadatory field
                }

                _Address.City = CheckField(dtPharmacy.Rows[0]["City"].ToString().Trim());

                _Address.State = "FL";

                _Address.ZipCode = CheckField(dtPharmacy.Rows[0]["Zip"].ToString().Trim());

                _Pharmacy.Address = _Address;
                #endregion

                _CommunicationNumbers.Communication.Number = CheckField(dtPharmacy.Rows[0]["Phone"].ToString().Trim().Replace("-", ""));
                _CommunicationNumbers.Communication.Qualifier = "TE";
                _Pharmacy.CommunicationNumbers = _CommunicationNumbers;
                Body.RefillRequest.Pharmacy = _Pharmacy;
            }

            #endregion

            #region Prescriber

            Classes.Prescriber _Prescriber = null;
            _Prescriber = new GARLADOR.DaldeVio.Classes.Prescriber();

            if (_Prescriber != null)
            {
                Classes.Identification _Identification = new GARLADOR.DaldeVio.Classes.Identification();
                Classes.Name _Name = new GARLADOR.DaldeVio.Classes.Name();
                Classes.Address _Address = new GARLADOR.DaldeVio.Classes.Address();
                Classes.PrescriberAgent _PrescriberAgent = new GARLADOR.DaldeVio.Classes.PrescriberAgent();
                if (IsMax)
                {
                    _Identification.MutuallyDefined = "Test";   //Optional field
                    _Prescriber.Speciality = "Test";
                    _Prescriber.ClinicName = CheckField(dtPrescriber.Rows[0]["Clinic_Name"].ToString().Trim());
                    _Name.MiddleName = " ";
                    _Name.Suffix = "Jr.";
                    _Name.Prefix = "Mr.";
                    _Address.AddressLine2 = "Test";
                    _PrescriberAgent.LastName = CheckField(dtPrescriber.Rows[0]["LName"].ToString().Trim());
                    _PrescriberAgent.FirstName = CheckField(dtPrescriber.Rows[0]["FName"].ToString().Trim());
                    _PrescriberAgent.MiddleName = " ";
                    _PrescriberAgent.Suffix = "Jr.";
                    _PrescriberAgent.Prefix = "Mr.";
                    _Prescriber.PrescriberAgent = _PrescriberAgent;
                }

                #region Identification
                _Identification.NPI = CheckField(dtPrescriber.Rows[0]["NPI"].ToString().Trim());

                //Optional field
                _Identification.DEANumber = CheckField(dtPrescriber.Rows[0]["DEA_Number"].ToString().Trim());

                _Prescriber.Identification = _Identification;
                #endregion

                #region Name
                _Name.LastName = CheckField(dtPrescriber.Rows[0]["LName"].ToString().Trim());

                _Name.FirstName = CheckField(dtPrescriber.Rows[0]["FName"].ToString().Trim());

                //Optional field
                _Name.Suffix = "Jr.";
                _Name.Prefix = "Mr.";
                _Prescriber.Name = _Name;
                #endregion

                #region Address
                if (dtPrescriber.Rows[0]["Address"].ToString().Replace("\r\n", " ").Replace("     ", " ").Replace("    ", " ").Replace("   ", " ").Replace("  ", " ").Trim().Length > 35)
                {
                    _Address.AddressLine1 = dtPrescriber.Rows[0]["Address"].ToString().Replace("\r\n", " ").Replace("     ", " ").Replace("    ", " ").Replace("   ", " ").Replace("  ", " ").Trim().Substring(0, 35);
                }
                else
                {
                    _Address.AddressLine1 = CheckField(dtPrescriber.Rows[0]["Address"].ToString().Replace("\r\n", " ").Replace("     ", " ").Replace("    ", " ").Replace("   ", " ").Replace("  ", " ").Trim());
                }

                _Address.City = CheckField(dtPrescriber.Rows[0]["City"].ToString().Trim());

                _Address.State = "FL";

                _Address.ZipCode = CheckField(dtPrescriber.Rows[0]["Zip"].ToString().Trim());

                _Prescriber.Address = _Address;
                #endregion

                #region CommunicationNumbers
                Classes.CommunicationNumbers _CommunicationNumbers = new GARLADOR.DaldeVio.Classes.CommunicationNumbers();

                _CommunicationNumbers.Communication.Number = CheckField(dtPrescriber.Rows[0]["Office_Phone"].ToString().Trim().Replace("-", ""));

                _CommunicationNumbers.Communication.Qualifier = "TE";

                _Prescriber.CommunicationNumbers = _CommunicationNumbers;
                #endregion

                Body.RefillRequest.Prescriber = _Prescriber;
            }
            #endregion


            #region Supervisor
            // supervisor is an optional element 
            Classes.Supervisor _Supervisor = null;
            if (IsMax)
            {
                _Supervisor = new GARLADOR.DaldeVio.Classes.Supervisor();
            }
            if (_Supervisor != null)
            {

                #region Identification
                //Identification is a mandatary elemnet, in identification only NPI has mandatory field

                _Supervisor.Identification.MutuallyDefined = "Test";   //Optional field

                _Supervisor.Identification.NPI = CheckField(dtPrescriber.Rows[0]["NPI"].ToString().Trim());

                //Optional field

                _Supervisor.Identification.FileID = "Test";
                #endregion

                //Specialty is an optional field
                _Supervisor.Specialty = "Test";
                #region Name
                //Name is an optional element

                _Supervisor.Name.LastName = CheckField(dtPrescriber.Rows[0]["LName"].ToString().Trim());

                _Supervisor.Name.FirstName = CheckField(dtPrescriber.Rows[0]["FName"].ToString().Trim());

                //Optional field
                _Supervisor.Name.MiddleName = " ";
                _Supervisor.Name.Suffix = "Jr.";

                _Supervisor.Name.Prefix = "Mr.";
                #endregion

                //ClinicName is an optional field
                _Supervisor.ClinicName = CheckField(dtPrescriber.Rows[0]["Clinic_Name"].ToString().Trim());
                #region Address
                //Address is a mandatary field
                if (dtPrescriber.Rows[0]["Address"].ToString().Replace("\r\n", " ").Replace("     ", " ").Replace("    ", " ").Replace("   ", " ").Replace("  ", " ").Trim().Length > 35)
                {
                    _Supervisor.Address.AddressLine1 = dtPrescriber.Rows[0]["Address"].ToString().Replace("\r\n", " ").Replace("     ", " ").Replace("    ", " ").Replace("   ", " ").Replace("  ", " ").Trim().Substring(0, 35);
                }
                else
                {
                    _Supervisor.Address.AddressLine1 = CheckField(dtPrescriber.Rows[0]["Address"].ToString().Replace("\r\n", " ").Replace("     ", " ").Replace("    ", " ").Replace("   ", " ").Replace("  ", " ").Trim());
                }

                _Supervisor.Address.AddressLine2 = "Test";

                _Supervisor.Address.City = CheckField(dtPrescriber.Rows[0]["City"].ToString().Trim());

                _Supervisor.Address.State = "FL"; //It is a mandatory field

                _Supervisor.Address.ZipCode = CheckField(dtPrescriber.Rows[0]["Zip"].ToString().Trim());//It is a mandatory field

                //Address qualifier
                _Supervisor.Address.PlaceLocationQualifier = "AD1";
                #endregion

                //comunication numbers

                _Supervisor.CommunicationNumbers.Communication.Number = CheckField(dtPrescriber.Rows[0]["Office_Phone"].ToString().Trim().Replace("-", ""));

                _Supervisor.CommunicationNumbers.Communication.Qualifier = "TE";
                Body.RefillRequest.Supervisor = _Supervisor;
            }

            #endregion


            #region Facility
            Classes.Facility _Facility = null;
            //FacilityName is an optional field
            if (IsMax)
            {
                _Facility = new GARLADOR.DaldeVio.Classes.Facility();
            }
            if (_Facility != null)
            {

                _Facility.Identification.MutuallyDefined = "Test";
                _Facility.Identification.NPI = "Test";
                _Facility.Identification.FileID = "Test";
                _Facility.FacilityName = CheckField(dtNursingHome.Rows[0]["Nursing_HomeName"].ToString().Trim());

                //Address is a mandatory field
                if (dtNursingHome.Rows[0]["Address1"].ToString().Trim().Length > 35)
                {
                    _Facility.Address.AddressLine1 = dtNursingHome.Rows[0]["Address1"].ToString().Trim().Substring(0, 35);
                }
                else
                {
                    _Facility.Address.AddressLine1 = CheckField(dtNursingHome.Rows[0]["Address1"].ToString().Trim());
                }

                //Optional field
                if (dtNursingHome.Rows[0]["Address2"].ToString().Trim().Length > 35)
                {
                    _Facility.Address.AddressLine2 = dtNursingHome.Rows[0]["Address2"].ToString().Trim().Substring(0, 35);
                }
                else
                {
                    _Facility.Address.AddressLine2 = CheckField(dtNursingHome.Rows[0]["Address2"].ToString().Trim());
                }

                _Facility.Address.City = CheckField(dtNursingHome.Rows[0]["City"].ToString().Trim()); //It is a mandatory field

                _Facility.Address.State = "FL";//It is a mandatory field

                _Facility.Address.ZipCode = CheckField(dtNursingHome.Rows[0]["Zip"].ToString().Trim()); ;//It is a mandatory field

                //Address qualifier
                _Facility.Address.PlaceLocationQualifier = "AD1";

                _Facility.CommunicationNumbers.Communication.Number = CheckField(dtNursingHome.Rows[0]["Phone"].ToString().Trim().Replace("-", ""));

                _Facility.CommunicationNumbers.Communication.Qualifier = "TE";
                Body.RefillRequest.Facility = _Facility;
            }
            #endregion


            #region Patient
            Classes.Patient _Patient = null;
            _Patient = new GARLADOR.DaldeVio.Classes.Patient();
            if (_Patient != null)
            {
                Classes.Name _Name = new GARLADOR.DaldeVio.Classes.Name();
                Classes.Address _Address = new GARLADOR.DaldeVio.Classes.Address();
                Classes.CommunicationNumbers _CommunicationNumbers = new GARLADOR.DaldeVio.Classes.CommunicationNumbers();
                if (IsMax)
                {
                    //PatientRelationship is an optional field
                    _Patient.PatientRelationship = "Test";

                    #region Identification
                    Classes.Identification _Identification = new GARLADOR.DaldeVio.Classes.Identification();

                    //Optional field
                    _Identification.FileID = "Test";

                    _Identification.SocialSecurity = CheckField(dtPatient.Rows[0]["SocialSecurityNo"].ToString().Trim());

                    _Patient.Identification = _Identification;
                    #endregion

                    //Optional field
                    _Name.MiddleName = " ";
                    _Name.Suffix = "Jr.";

                    _Name.Prefix = "Mr.";

                    //Optional field
                    _Address.AddressLine2 = "Test";

                    #region PatientLocation
                    Classes.PatientLocation _PatientLocation = new GARLADOR.DaldeVio.Classes.PatientLocation();

                    _PatientLocation.FacilityUnit = "Test";
                    _PatientLocation.Bed = CheckField(dtPatient.Rows[0]["BedNo"].ToString().Trim());
                    _PatientLocation.Room = CheckField(dtPatient.Rows[0]["RoomNo"].ToString().Trim());

                    _Patient.PatientLocation = _PatientLocation;
                    #endregion
                }

                _Name.LastName = CheckField(dtPatient.Rows[0]["LName"].ToString().Trim());

                _Name.FirstName = CheckField(dtPatient.Rows[0]["FName"].ToString().Trim());
                _Name.Suffix = "Jr.";
                _Name.Prefix = "Mr.";

                _Patient.Name = _Name;

                //Gender is a mandatory field
                if (dtPatient.Rows[0]["Gender"].ToString().Trim() == "878")
                {
                    _Patient.Gender = "M";
                }
                else
                {
                    _Patient.Gender = "F";
                }

                #region Address
                //Address is a mandatary field
                if (dtPatient.Rows[0]["Address"].ToString().Replace("\r\n", " ").Replace("     ", " ").Replace("    ", " ").Replace("   ", " ").Replace("  ", " ").Trim().Length > 35)
                {
                    _Address.AddressLine1 = dtPatient.Rows[0]["Address"].ToString().Replace("\r\n", " ").Replace("     ", " ").Replace("    ", " ").Replace("   ", " ").Replace("  ", " ").Trim().Substring(0, 35);
                }
                else
                {
                    _Address.AddressLine1 = CheckField(dtPatient.Rows[0]["Address"].ToString().Replace("\r\n", " ").Replace("     ", " ").Replace("    ", " ").Replace("   ", " ").Replace("  ", " ").Trim());
                }

                _Address.City = CheckField(dtPatient.Rows[0]["City"].ToString().Trim());//It is a mandatory field

                _Address.State = "FL"; //It is a mandatory field

                _Address.ZipCode = CheckField(dtPatient.Rows[0]["Zip"].ToString().Trim()); ;//It is a mandatory field

                _Patient.Address = _Address;
                #endregion

                //comunication numbers
                _CommunicationNumbers.Communication.Number = CheckField(dtPatient.Rows[0]["Phone"].ToString().Trim().Replace("-", ""));
                _CommunicationNumbers.Communication.Qualifier = "TE";

                _Patient.CommunicationNumbers = _CommunicationNumbers;

                #region DateOfBirth
                Classes.DateOfBirth _DateOfBirth = new GARLADOR.DaldeVio.Classes.DateOfBirth();
                _DateOfBirth.Date = Convert.ToDateTime(dtPatient.Rows[0]["DOB"].ToString().Trim() == "" ? "01/01/1900" : dtPatient.Rows[0]["DOB"].ToString().Trim()).ToString("yyyy-MM-dd");

                _Patient.DateOfBirth = _DateOfBirth;
                #endregion

                Body.RefillRequest.Patient = _Patient;
            }
            #endregion


            #region MedicationPrescribed
            Classes.MedicationPrescribed _MedicationPrescribed = null;
            _MedicationPrescribed = new GARLADOR.DaldeVio.Classes.MedicationPrescribed();
            if (_MedicationPrescribed != null)
            {
                Classes.DrugCoded _DrugCoded = new GARLADOR.DaldeVio.Classes.DrugCoded();

                Classes.Quantity _PQuantity = new GARLADOR.DaldeVio.Classes.Quantity();

                Classes.Refills _Refills = new GARLADOR.DaldeVio.Classes.Refills();

                Classes.WrittenDate _WrittenDate = new GARLADOR.DaldeVio.Classes.WrittenDate();

                Classes.LastFillDate _LastFillDate = new GARLADOR.DaldeVio.Classes.LastFillDate();
                if (IsMax)
                {
                    //make sure all the data in this element is valid eg : dosage etc. all of these fields are valid

                    _DrugCoded.Strength = "Test";
                    _DrugCoded.DrugDBCode = "Test";
                    _DrugCoded.DrugDBCodeQualifier = "E";
                    _DrugCoded.FormSourceCode = "Test";
                    _DrugCoded.FormCode = "01";
                    _DrugCoded.StrengthSourceCode = "Test";
                    _DrugCoded.StrengthCode = "00";

                    //Optional field
                    _MedicationPrescribed.DaysSupply = "Test";

                    //Optional field
                    _MedicationPrescribed.Note = "Test";

                    //Optional field
                    _LastFillDate.Date = "Test";
                    _MedicationPrescribed.LastFillDate = _LastFillDate;

                    //Optional field
                    Classes.ExpirationDate _ExpirationDate = new GARLADOR.DaldeVio.Classes.ExpirationDate();
                    _ExpirationDate.Date = "Test";
                    _MedicationPrescribed.ExpirationDate = _ExpirationDate;

                    //Optional field
                    Classes.EffectiveDate _EffectiveDate = new GARLADOR.DaldeVio.Classes.EffectiveDate();
                    _EffectiveDate.DateTime = "Test";
                    _MedicationPrescribed.EffectiveDate = _EffectiveDate;

                    //Optional field
                    Classes.PeriodEnd _PeriodEnd = new GARLADOR.DaldeVio.Classes.PeriodEnd();
                    _PeriodEnd.Date = "Test";
                    _MedicationPrescribed.PeriodEnd = _PeriodEnd;

                    //Optional field
                    Classes.DeliveredOnDate _DeliveredOnDate = new GARLADOR.DaldeVio.Classes.DeliveredOnDate();
                    _DeliveredOnDate.Date = "Test";
                    _MedicationPrescribed.DeliveredOnDate = _DeliveredOnDate;

                    //Optional field
                    Classes.DateValidated _DateValidated = new GARLADOR.DaldeVio.Classes.DateValidated();
                    _DateValidated.Date = "Test";
                    _MedicationPrescribed.DateValidated = _DateValidated;

                    //to be used whenever data is available
                    Classes.Diagnosis _Diagnosis = new GARLADOR.DaldeVio.Classes.Diagnosis();
                    _Diagnosis.ClinicalInformationQualifier = "Test";

                    _Diagnosis.Primary.Qualifier = "ICD-9";
                    _Diagnosis.Primary.Value = "Test";

                    _Diagnosis.Secondary.Qualifier = "ICD-9";
                    _Diagnosis.Secondary.Value = "Test";
                    _MedicationPrescribed.Diagnosis = _Diagnosis;

                    //Optional field
                    Classes.PriorAuthorization _PriorAuthorization = new GARLADOR.DaldeVio.Classes.PriorAuthorization();
                    _PriorAuthorization.Qualifier = "GI";
                    _PriorAuthorization.Value = "Test";
                    _MedicationPrescribed.PriorAuthorization = _PriorAuthorization;

                    //SureScripts define this is an Optional field but as per the certification doc it is mandatory
                    Classes.DrugUseEvaluation _DrugUseEvaluation = new GARLADOR.DaldeVio.Classes.DrugUseEvaluation();
                    _DrugUseEvaluation.ServiceReasonCode = "Test";
                    _DrugUseEvaluation.ProfessionalServiceCode = "Test";
                    _DrugUseEvaluation.ServiceResultCode = "Test";
                    _DrugUseEvaluation.CoAgent.CoAgentID = "Test";
                    _DrugUseEvaluation.CoAgent.CoAgentQualifier = "Test";
                    _DrugUseEvaluation.ClinicalSignificanceCode = "Test";
                    _DrugUseEvaluation.AcknowledgementReason = "Test";
                    _MedicationPrescribed.DrugUseEvaluation = _DrugUseEvaluation;

                    _MedicationPrescribed.DrugCoverageStatusCode = "Test";
                    _MedicationPrescribed.DrugCoverageStatusCode = "Test";
                    _MedicationPrescribed.DrugCoverageStatusCode = "Test";
                    _MedicationPrescribed.DrugCoverageStatusCode = "Test";
                    _MedicationPrescribed.DrugCoverageStatusCode = "Test";

                    _MedicationPrescribed.PriorAuthorizationStatus = "Test";

                    #region StructuredSIG
                    Classes.StructuredSIG _StructuredSIG = new GARLADOR.DaldeVio.Classes.StructuredSIG();

                    #region RepeatingSIG
                    _StructuredSIG.RepeatingSIG.SigSequencePositionNumber = "Test"; //Optional field
                    _StructuredSIG.RepeatingSIG.MultipleSigModifier = "Test"; // Optional field
                    #endregion

                    #region CodeSystem
                    _StructuredSIG.CodeSystem.SNOMEDVersion = "Test";// Optional field
                    _StructuredSIG.CodeSystem.FMTVersion = "Test"; // Optional field
                    #endregion

                    #region FreeText
                    _StructuredSIG.FreeText.SigFreeTextStringIndicator = "Test"; // Optional field
                    _StructuredSIG.FreeText.SigFreeText = "Test"; // Optional field
                    #endregion

                    #region Dose
                    _StructuredSIG.Dose.DoseCompositeIndicator = "Test"; // Optional field
                    _StructuredSIG.Dose.DoseDeliveryMethodText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Dose.DoseDeliveryMethodCodeQualifier = "Test";
                    _StructuredSIG.Dose.DoseDeliveryMethodCode = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Dose.DoseDeliveryMethodModifierText = "Test";
                    //Optional field
                    _StructuredSIG.Dose.DoseDeliveryMethodModifierCodeQualifier = "Test";
                    _StructuredSIG.Dose.DoseDeliveryMethodModifierCode = "Test"; // Optional field
                    _StructuredSIG.Dose.DoseQuantity = "Test"; // Optional field
                    _StructuredSIG.Dose.DoseFormText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Dose.DoseFormCodeQualifier = "Test";
                    _StructuredSIG.Dose.DoseFormCode = "Test"; // Optional field
                    _StructuredSIG.Dose.DoseRangeModifier = "Test";// Optional field
                    #endregion

                    #region DoseCalculation
                    //Optional field
                    _StructuredSIG.DoseCalculation.DosingBasisNumericValue = "Test";
                    _StructuredSIG.DoseCalculation.DosingBasisUnitofMeasureText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.DoseCalculation.DosingBasisUnitofMeasureCodeQualifier = "Test";
                    //Optional field
                    _StructuredSIG.DoseCalculation.DosingBasisUnitofMeasureCode = "Test";
                    //Optional field
                    _StructuredSIG.DoseCalculation.BodyMetricQualifier = "Test";
                    _StructuredSIG.DoseCalculation.BodyMetricValue = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.DoseCalculation.CalculatedDoseNumeric = "Test";
                    //Optional field
                    _StructuredSIG.DoseCalculation.CalculatedDoseUnitofMeasureText = "Test";
                    //Optional field
                    _StructuredSIG.DoseCalculation.CalculatedDoseUnitofMeasureCodeQualifier = "Test";
                    //Optional field
                    _StructuredSIG.DoseCalculation.CalculatedDoseUnitofMeasureCode = "Test";
                    _StructuredSIG.DoseCalculation.DosingBasisRangeModifier = "Test"; // Optional field
                    #endregion

                    #region Vehicle
                    _StructuredSIG.Vehicle.VehicleName = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Vehicle.VehicleNameCodeQualifier = "Test";
                    _StructuredSIG.Vehicle.VehicleNameCode = "Test"; // Optional field
                    _StructuredSIG.Vehicle.VehicleQuantity = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Vehicle.VehicleUnitOfMeasureText = "Test";
                    //Optional field
                    _StructuredSIG.Vehicle.VehicleUnitOfMeasureCodeQualifier = "Test";
                    //Optional field
                    _StructuredSIG.Vehicle.VehicleUnitOfMeasureCode = "Test";
                    _StructuredSIG.Vehicle.MultipleVehicleModifier = "Test"; // Optional field
                    #endregion

                    #region RouteofAdministration
                    _StructuredSIG.RouteofAdministration.RouteofAdministrationText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.RouteofAdministration.RouteofAdministrationCodeQualifier = "Test";
                    //Optional field
                    _StructuredSIG.RouteofAdministration.RouteofAdministrationCode = "Test";
                    _StructuredSIG.RouteofAdministration.MultipleRouteofAdministrationModifier = "Test"; // Optional field
                    #endregion

                    #region SiteofAdministration
                    _StructuredSIG.SiteofAdministration.SiteofAdministrationText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.SiteofAdministration.SiteofAdministrationCodeQualifier = "Test";
                    _StructuredSIG.SiteofAdministration.SiteofAdministrationCode = "Test"; // Optional field
                    _StructuredSIG.SiteofAdministration.MultipleAdministrationTimingModifier = "Test"; // Optional field
                    #endregion

                    #region Timing
                    _StructuredSIG.Timing.AdministrationTimingText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Timing.AdministrationTimingCodeQualifier = "Test";
                    _StructuredSIG.Timing.AdministrationTimingCode = "Test"; // Optional field
                    _StructuredSIG.Timing.MultipleAdministrationTimingModifier = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Timing.RateofAdministration = "Test";
                    // Optional field
                    _StructuredSIG.Timing.RateUnitofMeasureText = "Test";
                    //Optional field
                    _StructuredSIG.Timing.RateUnitofMeasureCode = "Test";
                    _StructuredSIG.Timing.TimePeriodBasisText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Timing.TimePeriodBasisCodeQualifier = "Test";
                    _StructuredSIG.Timing.TimePeriodBasisCode = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Timing.FrequencyNumericValue = "Test";
                    _StructuredSIG.Timing.FrequencyUnitsText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Timing.FrequencyUnitsCodeQualifier = "Test";
                    _StructuredSIG.Timing.FrequencyUnitsCode = "Test"; // Optional field
                    _StructuredSIG.Timing.VariableFrequencyModifier = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Timing.IntervalNumericValue = "Test";
                    _StructuredSIG.Timing.IntervalUnitsText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Timing.IntervalUnitsCodeQualifier = "Test";
                    _StructuredSIG.Timing.IntervalUnitsCode = "Test"; // Optional field
                    _StructuredSIG.Timing.VariableIntervalModifier = "Test"; // Optional field
                    #endregion

                    #region Duration
                    _StructuredSIG.Duration.DurationNumericValue = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Duration.DurationText = "Test";
                    //Optional field
                    _StructuredSIG.Duration.DurationTextCodeQualifier = "Test";
                    _StructuredSIG.Duration.DurationTextCode = "Test"; // Optional field
                    #endregion

                    #region MaximumDoseRestriction
                    _StructuredSIG.MaximumDoseRestriction.MaximumDoseRestrictionNumericValue = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.MaximumDoseRestriction.MaximumDoseRestrictionUnitsText = "Test";
                    //Optional field
                    _StructuredSIG.MaximumDoseRestriction.MaximumDoseRestrictionCodeQualifier = "Test";
                    _StructuredSIG.MaximumDoseRestriction.MaximumDoseRestrictionUnitsCode = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.MaximumDoseRestriction.MaximumDoseRestrictionVariableNumericValue = "Test";
                    //Optional field
                    _StructuredSIG.MaximumDoseRestriction.MaximumDoseRestrictionVariableUnitsText = "Test";
                    //Optional field
                    _StructuredSIG.MaximumDoseRestriction.MaximumDoseRestrictionVariableUnitsCodeQualifier = "Test";
                    //Optional field
                    _StructuredSIG.MaximumDoseRestriction.MaximumDoseRestrictionVariableUnitsCode = "Test";
                    _StructuredSIG.MaximumDoseRestriction.MaximumDoseRestrictionVariableDurationModifier = "Test"; // Optional field
                    #endregion

                    #region Indication
                    _StructuredSIG.Indication.IndicationPrecursorText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Indication.IndicationPrecursorCodeQualifier = "Test";
                    _StructuredSIG.Indication.IndicationPrecursorCode = "Test"; // Optional field
                    _StructuredSIG.Indication.IndicationText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Indication.IndicationTextCodeQualifier = "Test";
                    _StructuredSIG.Indication.IndicationTextCode = "Test"; // Optional field
                    _StructuredSIG.Indication.IndicationValueText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Indication.IndicationValueUnit = "Test";
                    //Optional field
                    _StructuredSIG.Indication.IndicationValueUnitofMeasureText = "Test";
                    //Optional field
                    _StructuredSIG.Indication.IndicationValueUnitofMeasureCodeQualifier = "Test";
                    //Optional field
                    _StructuredSIG.Indication.IndicationValueUnitofMeasureCode = "Test";
                    _StructuredSIG.Indication.IndicationVariableModifier = "Test"; // Optional field
                    #endregion

                    #region Stop
                    _StructuredSIG.Stop.StopIndicator = "Test"; // Optional field
                    #endregion
                    _MedicationPrescribed.StructuredSIG = _StructuredSIG;
                    #endregion
                }

                if (DtDrug.Rows[0]["drug_name"].ToString().Trim().Length > 105)
                {
                    _MedicationPrescribed.DrugDescription = DtDrug.Rows[0]["drug_name"].ToString().Trim().Substring(0, 105);
                }
                else
                {
                    _MedicationPrescribed.DrugDescription = CheckField(DtDrug.Rows[0]["drug_name"].ToString().Trim());
                }

                _DrugCoded.ProductCode = CheckField(DtDrug.Rows[0]["ndc_productid"].ToString().Trim());

                _DrugCoded.ProductCodeQualifier = "ND";

                _MedicationPrescribed.DrugCoded = _DrugCoded;

                _PQuantity.Value = CheckField(dtRxDB.Rows[0]["QtyFilled"].ToString().Trim());

                _MedicationPrescribed.Quantity = _PQuantity;

                //Optional field
                if (dtRxDB.Rows[0]["SigInfo"].ToString().Trim().Length > 140)
                {
                    _MedicationPrescribed.Directions = dtRxDB.Rows[0]["SigInfo"].ToString().Trim().Substring(0, 140);
                }
                else
                {
                    _MedicationPrescribed.Directions = CheckField(dtRxDB.Rows[0]["SigInfo"].ToString().Trim()); //It is a mandatory field
                }

                _Refills.Qualifier = "PRN";

                _Refills.Value = CheckField(dtRxDB.Rows[0]["Refills"].ToString().Trim());

                _MedicationPrescribed.Refills = _Refills;

                _MedicationPrescribed.Substitutions = "0";

                _WrittenDate.DateTime = Convert.ToDateTime(dtRxDB.Rows[0]["Written_date"].ToString().Trim() == "" ? "01/01/1900" : dtRxDB.Rows[0]["Written_date"].ToString().Trim()).ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffzzz");
                _MedicationPrescribed.WrittenDate = _WrittenDate;

                _LastFillDate.Date = Convert.ToDateTime(dtRxDB.Rows[0]["fill_date"].ToString().Trim() == "" ? "01/01/1900" : dtRxDB.Rows[0]["fill_date"].ToString().Trim()).ToString("yyyy-MM-dd");
                _MedicationPrescribed.LastFillDate = _LastFillDate;

                Body.RefillRequest.MedicationPrescribed = _MedicationPrescribed;
            }
            #endregion

            #region MedicationDispensed

            Classes.MedicationDispensed _MedicationDispensed = null;
            _MedicationDispensed = new GARLADOR.DaldeVio.Classes.MedicationDispensed();
            if (_MedicationDispensed != null)
            {
                Classes.DrugCoded _DrugCoded1 = new GARLADOR.DaldeVio.Classes.DrugCoded();

                Classes.Quantity _PQuantity1 = new GARLADOR.DaldeVio.Classes.Quantity();

                Classes.Refills _Refills1 = new GARLADOR.DaldeVio.Classes.Refills();

                Classes.LastFillDate _LastFillDate1 = new GARLADOR.DaldeVio.Classes.LastFillDate();
                if (IsMax)
                {
                    //Optional field
                    _MedicationPrescribed.DaysSupply = "Test";

                    //Optional field
                    _MedicationPrescribed.Note = "Test";

                    //Optional field
                    Classes.ExpirationDate _ExpirationDate1 = new GARLADOR.DaldeVio.Classes.ExpirationDate();
                    _ExpirationDate1.Date = "Test";
                    _MedicationPrescribed.ExpirationDate = _ExpirationDate1;

                    //Optional field
                    Classes.EffectiveDate _EffectiveDate1 = new GARLADOR.DaldeVio.Classes.EffectiveDate();
                    _EffectiveDate1.DateTime = "Test";
                    _MedicationPrescribed.EffectiveDate = _EffectiveDate1;

                    //Optional field
                    Classes.PeriodEnd _PeriodEnd1 = new GARLADOR.DaldeVio.Classes.PeriodEnd();
                    _PeriodEnd1.Date = "Test";
                    _MedicationPrescribed.PeriodEnd = _PeriodEnd1;

                    //Optional field
                    Classes.DeliveredOnDate _DeliveredOnDate1 = new GARLADOR.DaldeVio.Classes.DeliveredOnDate();
                    _DeliveredOnDate1.Date = "Test";
                    _MedicationPrescribed.DeliveredOnDate = _DeliveredOnDate1;

                    //Optional field
                    Classes.DateValidated _DateValidated1 = new GARLADOR.DaldeVio.Classes.DateValidated();
                    _DateValidated1.Date = "Test";
                    _MedicationPrescribed.DateValidated = _DateValidated1;

                    //to be used whenever data is available
                    Classes.Diagnosis _Diagnosis1 = new GARLADOR.DaldeVio.Classes.Diagnosis();
                    _Diagnosis1.ClinicalInformationQualifier = "Test";

                    _Diagnosis1.Primary.Qualifier = "Test";
                    _Diagnosis1.Primary.Value = "Test";

                    _Diagnosis1.Secondary.Qualifier = "Test";
                    _Diagnosis1.Secondary.Value = "Test";
                    _MedicationPrescribed.Diagnosis = _Diagnosis1;

                    //Optional field
                    Classes.PriorAuthorization _PriorAuthorization1 = new GARLADOR.DaldeVio.Classes.PriorAuthorization();
                    _PriorAuthorization1.Qualifier = "Test";
                    _PriorAuthorization1.Value = "Test";
                    _MedicationPrescribed.PriorAuthorization = _PriorAuthorization1;

                    //SureScripts define this is an Optional field but as per the certification doc it is mandatory
                    Classes.DrugUseEvaluation _DrugUseEvaluation1 = new GARLADOR.DaldeVio.Classes.DrugUseEvaluation();
                    _DrugUseEvaluation1.ServiceReasonCode = "Test";
                    _DrugUseEvaluation1.ProfessionalServiceCode = "Test";
                    _DrugUseEvaluation1.ServiceResultCode = "Test";
                    _DrugUseEvaluation1.CoAgent.CoAgentID = "Test";
                    _DrugUseEvaluation1.CoAgent.CoAgentQualifier = "Test";
                    _DrugUseEvaluation1.ClinicalSignificanceCode = "Test";
                    _DrugUseEvaluation1.AcknowledgementReason = "Test";
                    _MedicationPrescribed.DrugUseEvaluation = _DrugUseEvaluation1;

                    _MedicationPrescribed.DrugCoverageStatusCode = "Test";
                    _MedicationPrescribed.DrugCoverageStatusCode = "Test";
                    _MedicationPrescribed.DrugCoverageStatusCode = "Test";
                    _MedicationPrescribed.DrugCoverageStatusCode = "Test";
                    _MedicationPrescribed.DrugCoverageStatusCode = "Test";

                    _MedicationPrescribed.PriorAuthorizationStatus = "Test";

                    #region StructuredSIG
                    Classes.StructuredSIG _StructuredSIG1 = new GARLADOR.DaldeVio.Classes.StructuredSIG();

                    #region RepeatingSIG
                    _StructuredSIG1.RepeatingSIG.SigSequencePositionNumber = "Test"; //Optional field
                    _StructuredSIG1.RepeatingSIG.MultipleSigModifier = "Test"; // Optional field
                    #endregion

                    #region CodeSystem
                    _StructuredSIG1.CodeSystem.SNOMEDVersion = "Test";// Optional field
                    _StructuredSIG1.CodeSystem.FMTVersion = "Test"; // Optional field
                    #endregion

                    #region FreeText
                    _StructuredSIG1.FreeText.SigFreeTextStringIndicator = "Test"; // Optional field
                    _StructuredSIG1.FreeText.SigFreeText = "Test"; // Optional field
                    #endregion

                    #region Dose
                    _StructuredSIG1.Dose.DoseCompositeIndicator = "Test"; // Optional field
                    _StructuredSIG1.Dose.DoseDeliveryMethodText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG1.Dose.DoseDeliveryMethodCodeQualifier = "Test";
                    _StructuredSIG1.Dose.DoseDeliveryMethodCode = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG1.Dose.DoseDeliveryMethodModifierText = "Test";
                    //Optional field
                    _StructuredSIG1.Dose.DoseDeliveryMethodModifierCodeQualifier = "Test";
                    _StructuredSIG1.Dose.DoseDeliveryMethodModifierCode = "Test"; // Optional field
                    _StructuredSIG1.Dose.DoseQuantity = "Test"; // Optional field
                    _StructuredSIG1.Dose.DoseFormText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG1.Dose.DoseFormCodeQualifier = "Test";
                    _StructuredSIG1.Dose.DoseFormCode = "Test"; // Optional field
                    _StructuredSIG1.Dose.DoseRangeModifier = "Test";// Optional field
                    #endregion

                    #region DoseCalculation
                    //Optional field
                    _StructuredSIG1.DoseCalculation.DosingBasisNumericValue = "Test";
                    _StructuredSIG1.DoseCalculation.DosingBasisUnitofMeasureText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG1.DoseCalculation.DosingBasisUnitofMeasureCodeQualifier = "Test";
                    //Optional field
                    _StructuredSIG1.DoseCalculation.DosingBasisUnitofMeasureCode = "Test";
                    //Optional field
                    _StructuredSIG1.DoseCalculation.BodyMetricQualifier = "Test";
                    _StructuredSIG1.DoseCalculation.BodyMetricValue = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG1.DoseCalculation.CalculatedDoseNumeric = "Test";
                    //Optional field
                    _StructuredSIG1.DoseCalculation.CalculatedDoseUnitofMeasureText = "Test";
                    //Optional field
                    _StructuredSIG1.DoseCalculation.CalculatedDoseUnitofMeasureCodeQualifier = "Test";
                    //Optional field
                    _StructuredSIG1.DoseCalculation.CalculatedDoseUnitofMeasureCode = "Test";
                    _StructuredSIG1.DoseCalculation.DosingBasisRangeModifier = "Test"; // Optional field
                    #endregion

                    #region Vehicle
                    _StructuredSIG1.Vehicle.VehicleName = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG1.Vehicle.VehicleNameCodeQualifier = "Test";
                    _StructuredSIG1.Vehicle.VehicleNameCode = "Test"; // Optional field
                    _StructuredSIG1.Vehicle.VehicleQuantity = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG1.Vehicle.VehicleUnitOfMeasureText = "Test";
                    //Optional field
                    _StructuredSIG1.Vehicle.VehicleUnitOfMeasureCodeQualifier = "Test";
                    //Optional field
                    _StructuredSIG1.Vehicle.VehicleUnitOfMeasureCode = "Test";
                    _StructuredSIG1.Vehicle.MultipleVehicleModifier = "Test"; // Optional field
                    #endregion

                    #region RouteofAdministration
                    _StructuredSIG1.RouteofAdministration.RouteofAdministrationText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG1.RouteofAdministration.RouteofAdministrationCodeQualifier = "Test";
                    //Optional field
                    _StructuredSIG1.RouteofAdministration.RouteofAdministrationCode = "Test";
                    _StructuredSIG1.RouteofAdministration.MultipleRouteofAdministrationModifier = "Test"; // Optional field
                    #endregion

                    #region SiteofAdministration
                    _StructuredSIG1.SiteofAdministration.SiteofAdministrationText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG1.SiteofAdministration.SiteofAdministrationCodeQualifier = "Test";
                    _StructuredSIG1.SiteofAdministration.SiteofAdministrationCode = "Test"; // Optional field
                    _StructuredSIG1.SiteofAdministration.MultipleAdministrationTimingModifier = "Test"; // Optional field
                    #endregion

                    #region Timing
                    _StructuredSIG1.Timing.AdministrationTimingText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG1.Timing.AdministrationTimingCodeQualifier = "Test";
                    _StructuredSIG1.Timing.AdministrationTimingCode = "Test"; // Optional field
                    _StructuredSIG1.Timing.MultipleAdministrationTimingModifier = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG1.Timing.RateofAdministration = "Test";
                    // Optional field
                    _StructuredSIG1.Timing.RateUnitofMeasureText = "Test";
                    //Optional field
                    _StructuredSIG1.Timing.RateUnitofMeasureCode = "Test";
                    _StructuredSIG1.Timing.TimePeriodBasisText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG1.Timing.TimePeriodBasisCodeQualifier = "Test";
                    _StructuredSIG1.Timing.TimePeriodBasisCode = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG1.Timing.FrequencyNumericValue = "Test";
                    _StructuredSIG1.Timing.FrequencyUnitsText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG1.Timing.FrequencyUnitsCodeQualifier = "Test";
                    _StructuredSIG1.Timing.FrequencyUnitsCode = "Test"; // Optional field
                    _StructuredSIG1.Timing.VariableFrequencyModifier = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG1.Timing.IntervalNumericValue = "Test";
                    _StructuredSIG1.Timing.IntervalUnitsText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG1.Timing.IntervalUnitsCodeQualifier = "Test";
                    _StructuredSIG1.Timing.IntervalUnitsCode = "Test"; // Optional field
                    _StructuredSIG1.Timing.VariableIntervalModifier = "Test"; // Optional field
                    #endregion

                    #region Duration
                    _StructuredSIG1.Duration.DurationNumericValue = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG1.Duration.DurationText = "Test";
                    //Optional field
                    _StructuredSIG1.Duration.DurationTextCodeQualifier = "Test";
                    _StructuredSIG1.Duration.DurationTextCode = "Test"; // Optional field
                    #endregion

                    #region MaximumDoseRestriction
                    _StructuredSIG1.MaximumDoseRestriction.MaximumDoseRestrictionNumericValue = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG1.MaximumDoseRestriction.MaximumDoseRestrictionUnitsText = "Test";
                    //Optional field
                    _StructuredSIG1.MaximumDoseRestriction.MaximumDoseRestrictionCodeQualifier = "Test";
                    _StructuredSIG1.MaximumDoseRestriction.MaximumDoseRestrictionUnitsCode = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG1.MaximumDoseRestriction.MaximumDoseRestrictionVariableNumericValue = "Test";
                    //Optional field
                    _StructuredSIG1.MaximumDoseRestriction.MaximumDoseRestrictionVariableUnitsText = "Test";
                    //Optional field
                    _StructuredSIG1.MaximumDoseRestriction.MaximumDoseRestrictionVariableUnitsCodeQualifier = "Test";
                    //Optional field
                    _StructuredSIG1.MaximumDoseRestriction.MaximumDoseRestrictionVariableUnitsCode = "Test";
                    _StructuredSIG1.MaximumDoseRestriction.MaximumDoseRestrictionVariableDurationModifier = "Test"; // Optional field
                    #endregion

                    #region Indication
                    _StructuredSIG1.Indication.IndicationPrecursorText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG1.Indication.IndicationPrecursorCodeQualifier = "Test";
                    _StructuredSIG1.Indication.IndicationPrecursorCode = "Test"; // Optional field
                    _StructuredSIG1.Indication.IndicationText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG1.Indication.IndicationTextCodeQualifier = "Test";
                    _StructuredSIG1.Indication.IndicationTextCode = "Test"; // Optional field
                    _StructuredSIG1.Indication.IndicationValueText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG1.Indication.IndicationValueUnit = "Test";
                    //Optional field
                    _StructuredSIG1.Indication.IndicationValueUnitofMeasureText = "Test";
                    //Optional field
                    _StructuredSIG1.Indication.IndicationValueUnitofMeasureCodeQualifier = "Test";
                    //Optional field
                    _StructuredSIG1.Indication.IndicationValueUnitofMeasureCode = "Test";
                    _StructuredSIG1.Indication.IndicationVariableModifier = "Test"; // Optional field
                    #endregion

                    #region Stop
                    _StructuredSIG1.Stop.StopIndicator = "Test"; // Optional field
                    #endregion
                    _MedicationDispensed.StructuredSIG = _StructuredSIG1;
                    #endregion
                }

                if (DtDrug.Rows[0]["drug_name"].ToString().Trim().Length > 105)
                {
                    _MedicationDispensed.DrugDescription = DtDrug.Rows[0]["drug_name"].ToString().Trim().Substring(0, 105);
                }
                else
                {
                    _MedicationDispensed.DrugDescription = CheckField(DtDrug.Rows[0]["drug_name"].ToString().Trim());
                }

                _DrugCoded1.ProductCode = CheckField(DtDrug.Rows[0]["ndc_productid"].ToString().Trim());

                _DrugCoded1.ProductCodeQualifier = "ND";

                _MedicationDispensed.DrugCoded = _DrugCoded1;

                _PQuantity1.Value = CheckField(dtRxDB.Rows[0]["QtyFilled"].ToString().Trim());

                _MedicationDispensed.Quantity = _PQuantity1;

                if (dtRxDB.Rows[0]["SigInfo"].ToString().Trim().Length > 140)
                {
                    _MedicationDispensed.Directions = dtRxDB.Rows[0]["SigInfo"].ToString().Trim().Substring(0, 140);
                }
                else
                {
                    _MedicationDispensed.Directions = CheckField(dtRxDB.Rows[0]["SigInfo"].ToString().Trim());//It is a mandatory field
                }

                _Refills1.Qualifier = "PRN";

                _Refills1.Value = CheckField(dtRxDB.Rows[0]["Refills"].ToString().Trim());

                _MedicationDispensed.Refills = _Refills1;

                _MedicationDispensed.Substitutions = "0";

                _LastFillDate1.Date = Convert.ToDateTime(dtRxDB.Rows[0]["fill_date"].ToString().Trim() == "" ? "01/01/1900" : dtRxDB.Rows[0]["fill_date"].ToString().Trim()).ToString("yyyy-MM-dd");
                _MedicationDispensed.LastFillDate = _LastFillDate1;

                Body.RefillRequest.MedicationDispensed = _MedicationDispensed;
            }
            #endregion

            #region Observation

            Classes.Observation _Observation = null;
            // Observation is an optional segment
            if (IsMax)
            {
                _Observation = new GARLADOR.DaldeVio.Classes.Observation();
            }
            if (_Observation != null)
            {

                #region Measurement
                _Observation.Measurement.Dimension = "Test"; // optional field

                _Observation.Measurement.Value = "Test"; // optional field

                _Observation.Measurement.ObservationDate.Date = "Test"; // optional field

                _Observation.Measurement.MeasurementDataQualifier = "Test"; // optional field

                _Observation.Measurement.MeasurementSourceCode = "Test"; // optional field

                _Observation.Measurement.MeasurementUnitCode = "Test";  // optional field

                #endregion

                //Observation Notes is are an optional element
                _Observation.ObservationNotes = "Test"; // optional field

                Body.RefillRequest.Observation = _Observation;
            }

            #endregion

            _Message.Body = Body;
            #endregion
            Req = ObjectXMLSerializer<Classes.Message>.SaveToXMLFormat(_Message);
            Req = Req.Replace("Message   Type=", "Message   xmlns=").Replace("\">\r\n", "\" version= \"010\" release= \"006\">\r\n").Replace("<To>", "<To Qualifier=\"D\">").Replace("<From>", "<From Qualifier=\"P\">");
            return Req;
        }

        public string GenerateXmlRXCHG(string ConnectionString, string RxID, bool IsMax)
        {
            Req = "";
            _General = new General();
            gen = new ClsGeneral(ConnectionString);
            dtRxDB = gen.ReturnDataTable("select * from rx_process where RxSearchID=" + RxID.Trim().Replace("-", ""));
            if (dtRxDB.Rows.Count <= 0) return Req;

            dtPharmacy = gen.ReturnDataTable("select * from rx_pharmacy");
            dtPatient = gen.ReturnDataTable("select * from rx_patient where recordid=" + dtRxDB.Rows[0]["PatientID"].ToString().Trim());
            dtPrescriber = gen.ReturnDataTable("select * from rx_prescriber where recordid=" + dtRxDB.Rows[0]["PrescriberId"].ToString().Trim());
            dtNursingHome = gen.ReturnDataTable("select * from rx_NursingHome where recordid=" + dtPatient.Rows[0]["NursingID"].ToString().Trim());
            DtDrug = gen.ReturnDataTable("select * from rx_drug where recordid=" + dtRxDB.Rows[0]["DrugID"].ToString().Trim());
            #region generate XML

            Classes.Message _Message = new Classes.Message();
            Classes.Body Body = new Classes.Body("RxChangeRequest");

            GenerateXMLHeader(RxID, _Message, dtPharmacy, dtPrescriber, IsMax);

            #region Request
            Classes.Request _Request = null;
            if (IsMax)
            {
                _Request = new GARLADOR.DaldeVio.Classes.Request();
            }

            if (_Request != null)
            {
                _Request.ReturnReceipt = "a";
                _Request.RequestReferenceNumber = "Test";   //Optional Field

                Body.RxChangeRequest.Request = _Request;
            }
            #endregion


            #region Pharmacy
            Classes.Pharmacy _Pharmacy = null;
            _Pharmacy = new GARLADOR.DaldeVio.Classes.Pharmacy();
            if (_Pharmacy != null)
            {
                Classes.Identification _Identification = new GARLADOR.DaldeVio.Classes.Identification();
                Classes.Address _Address = new GARLADOR.DaldeVio.Classes.Address();
                Classes.CommunicationNumbers _CommunicationNumbers = new GARLADOR.DaldeVio.Classes.CommunicationNumbers();
                #region Pharmacist
                // Pharmacist is an optional segment, it is used when we need to communicate another individual within the pharmacy
                if (IsMax)
                {
                    Classes.Pharmacist _Pharmacist = new GARLADOR.DaldeVio.Classes.Pharmacist();

                    //set mutually defined and specialty and the pHARMACIST ELEMENT IN IDENTIFICATION are optional segments.
                    _Identification.MutuallyDefined = "   ";
                    _Pharmacy.Specialty = "Test";

                    // address line 2 is a mandatary field
                    _Address.AddressLine2 = "Test";

                    // Split the values of name field by ',' to separate first name and last name
                    string[] arrName = dtPharmacy.Rows[0]["ContactName"].ToString().Trim().Split(',');
                    if (arrName.Length > 2)
                    {
                        _Pharmacist.LastName = arrName[1];
                        _Pharmacist.FirstName = arrName[0];
                        _Pharmacist.MiddleName = arrName[2];
                    }
                    else if (arrName.Length == 2)
                    {
                        _Pharmacist.LastName = arrName[1];
                        _Pharmacist.FirstName = arrName[0];
                        _Pharmacist.MiddleName = " ";
                    }
                    else
                    {
                        _Pharmacist.LastName = "Test";
                        _Pharmacist.FirstName = dtPharmacy.Rows[0]["ContactName"].ToString().Trim(); //It is a manadatory field
                        _Pharmacist.MiddleName = " ";

                    }
                    _Pharmacist.Prefix = "Mr.";
                    _Pharmacist.Suffix = "Jr.";

                    _Pharmacy.Pharmacist = _Pharmacist;
                }
                #endregion
                _Identification.NCPDPID = dtPharmacy.Rows[0]["NCPDP"].ToString().Trim();
                _Identification.NPI = dtPharmacy.Rows[0]["npi"].ToString().Trim();
                _Pharmacy.Identification = _Identification;

                _Pharmacy.StoreName = dtPharmacy.Rows[0]["Name"].ToString().Trim();

                #region Address

                _Address.AddressLine1 = dtPharmacy.Rows[0]["Address"].ToString().Replace("\r\n", " ").Replace("     ", " ").Replace("    ", " ").Replace("   ", " ").Replace("  ", " ").Trim(); //It is a mandatory field

                _Address.City = dtPharmacy.Rows[0]["City"].ToString().Trim();  //It is a mandatory field

                _Address.State = "FL";//It is a mandatory field

                _Address.ZipCode = dtPharmacy.Rows[0]["Zip"].ToString().Trim(); //It is a mandatory field

                _Address.PlaceLocationQualifier = "AD1";

                _Pharmacy.Address = _Address;
                #endregion

                #region Communication

                _CommunicationNumbers.Communication.Number = dtPharmacy.Rows[0]["Phone"].ToString().Trim().Replace("-", "");
                _CommunicationNumbers.Communication.Qualifier = "TE";
                _Pharmacy.CommunicationNumbers = _CommunicationNumbers;
                #endregion
                Body.RxChangeRequest.Pharmacy = _Pharmacy;
            }

            #endregion


            #region Prescriber

            Classes.Prescriber _Prescriber = null;
            _Prescriber = new GARLADOR.DaldeVio.Classes.Prescriber();

            if (_Prescriber != null)
            {
                Classes.Identification _Identification = new GARLADOR.DaldeVio.Classes.Identification();
                Classes.Name _Name = new GARLADOR.DaldeVio.Classes.Name();
                Classes.Address _Address = new GARLADOR.DaldeVio.Classes.Address();
                Classes.PrescriberAgent _PrescriberAgent = new GARLADOR.DaldeVio.Classes.PrescriberAgent();
                if (IsMax)
                {
                    _Identification.MutuallyDefined = "Test";   //Optional field
                    _Prescriber.Speciality = "Test";
                    _Prescriber.ClinicName = dtPrescriber.Rows[0]["Clinic_Name"].ToString().Trim();

                    _Name.FirstName = dtPrescriber.Rows[0]["FName"].ToString().Trim();

                    //Optional field
                    _Name.MiddleName = " ";

                    //Optional field
                    _Name.Suffix = "Jr.";

                    //Optional field
                    _Name.Prefix = "Mr.";

                    _Address.AddressLine2 = "Test";

                    _PrescriberAgent.LastName = dtPrescriber.Rows[0]["LName"].ToString().Trim();
                    _PrescriberAgent.FirstName = dtPrescriber.Rows[0]["FName"].ToString().Trim();
                    _PrescriberAgent.MiddleName = " ";
                    _PrescriberAgent.Suffix = "Test";
                    _PrescriberAgent.Prefix = "Test";
                    _Prescriber.PrescriberAgent = _PrescriberAgent;
                }

                #region Identification
                _Identification.NPI = dtPrescriber.Rows[0]["NPI"].ToString().Trim();

                //Optional field
                _Identification.DEANumber = dtPrescriber.Rows[0]["DEA_Number"].ToString().Trim();

                _Prescriber.Identification = _Identification;
                #endregion

                #region Name
                _Name.LastName = dtPrescriber.Rows[0]["LName"].ToString().Trim();

                _Prescriber.Name = _Name;
                #endregion

                #region Address
                _Address.AddressLine1 = dtPrescriber.Rows[0]["Address"].ToString().Replace("\r\n", " ").Replace("     ", " ").Replace("    ", " ").Replace("   ", " ").Replace("  ", " ").Trim();
                //Address qualifier
                _Address.PlaceLocationQualifier = "AD1";
                _Address.City = dtPrescriber.Rows[0]["City"].ToString().Trim();

                _Address.State = "FL";

                _Address.ZipCode = dtPrescriber.Rows[0]["Zip"].ToString().Trim();

                _Prescriber.Address = _Address;
                #endregion

                #region CommunicationNumbers
                Classes.CommunicationNumbers _CommunicationNumbers = new GARLADOR.DaldeVio.Classes.CommunicationNumbers();

                _CommunicationNumbers.Communication.Number = dtPrescriber.Rows[0]["Office_Phone"].ToString().Trim().Replace("-", "");

                _CommunicationNumbers.Communication.Qualifier = "TE";

                _Prescriber.CommunicationNumbers = _CommunicationNumbers;
                #endregion

                Body.RxChangeRequest.Prescriber = _Prescriber;
            }
            #endregion

            #region Supervisor
            // supervisor is an optional element
            Classes.Supervisor _Supervisor = null;
            if (IsMax)
            {
                _Supervisor = new GARLADOR.DaldeVio.Classes.Supervisor();
            }
            if (_Supervisor != null)
            {

                #region Identification

                _Supervisor.Identification.MutuallyDefined = "Test";   //Optional field

                _Supervisor.Identification.NPI = dtPrescriber.Rows[0]["NPI"].ToString().Trim();

                //Optional field

                _Supervisor.Identification.FileID = "Test";
                #endregion

                //Specialty is an optional field
                _Supervisor.Specialty = "Test";
                #region Name

                _Supervisor.Name.LastName = dtPrescriber.Rows[0]["LName"].ToString().Trim();

                _Supervisor.Name.FirstName = dtPrescriber.Rows[0]["FName"].ToString().Trim();

                //Optional field
                _Supervisor.Name.MiddleName = " ";
                _Supervisor.Name.Suffix = "Jr.";

                _Supervisor.Name.Prefix = "Mr.";
                #endregion

                //ClinicName is an optional field
                _Supervisor.ClinicName = dtPrescriber.Rows[0]["Clinic_Name"].ToString().Trim();
                #region Address
                _Supervisor.Address.AddressLine1 = dtPrescriber.Rows[0]["Address"].ToString().Replace("\r\n", " ").Replace("     ", " ").Replace("    ", " ").Replace("   ", " ").Replace("  ", " ").Trim();

                _Supervisor.Address.AddressLine2 = "Test";

                _Supervisor.Address.City = dtPrescriber.Rows[0]["City"].ToString().Trim();

                _Supervisor.Address.State = "FL"; //It is a mandatory field

                _Supervisor.Address.ZipCode = dtPrescriber.Rows[0]["Zip"].ToString().Trim();//It is a mandatory field

                //Address qualifier 
                _Supervisor.Address.PlaceLocationQualifier = "AD1";

                #endregion

                //comunication numbers

                _Supervisor.CommunicationNumbers.Communication.Number = dtPrescriber.Rows[0]["Office_Phone"].ToString().Trim().Replace("-", "");

                _Supervisor.CommunicationNumbers.Communication.Qualifier = "TE";
                Body.RxChangeRequest.Supervisor = _Supervisor;
            }

            #endregion


            #region Facility
            Classes.Facility _Facility = null;
            //FacilityName is an optional field
            if (IsMax)
            {
                _Facility = new GARLADOR.DaldeVio.Classes.Facility();
            }
            if (_Facility != null)
            {

                _Facility.Identification.MutuallyDefined = "Test";
                _Facility.Identification.NPI = "Test";
                _Facility.Identification.FileID = "Test";
                _Facility.FacilityName = dtNursingHome.Rows[0]["Nursing_HomeName"].ToString().Trim();

                _Facility.Address.AddressLine1 = dtNursingHome.Rows[0]["Address1"].ToString().Trim();
                _Facility.Address.AddressLine2 = dtNursingHome.Rows[0]["Address2"].ToString().Trim();

                _Facility.Address.City = dtNursingHome.Rows[0]["City"].ToString().Trim(); //It is a mandatory field

                _Facility.Address.State = "FL";//It is a mandatory field

                _Facility.Address.ZipCode = dtNursingHome.Rows[0]["Zip"].ToString().Trim();//It is a mandatory field

                //Address qualifier
                _Facility.Address.PlaceLocationQualifier = "AD1";

                _Facility.CommunicationNumbers.Communication.Number = dtNursingHome.Rows[0]["Phone"].ToString().Trim().Replace("-", "");

                _Facility.CommunicationNumbers.Communication.Qualifier = "TE";

                Body.RxChangeRequest.Facility = _Facility;
            }
            #endregion


            #region Patient

            Classes.Patient _Patient = null;
            _Patient = new GARLADOR.DaldeVio.Classes.Patient();

            if (_Patient != null)
            {
                Classes.Name _Name = new GARLADOR.DaldeVio.Classes.Name();
                if (IsMax)
                {
                    //PatientRelationship is an optional field
                    _Patient.PatientRelationship = "Test";

                    #region Identification
                    Classes.Identification _Identification = new GARLADOR.DaldeVio.Classes.Identification();

                    _Identification.FileID = "Test";

                    _Identification.SocialSecurity = dtPatient.Rows[0]["SocialSecurityNo"].ToString().Trim();

                    _Patient.Identification = _Identification;
                    #endregion

                    //Optional field
                    _Name.MiddleName = " ";
                    _Name.Suffix = "Jr.";

                    _Name.Prefix = "Mr.";

                    #region Address

                    Classes.Address _Address = new GARLADOR.DaldeVio.Classes.Address();
                    Classes.CommunicationNumbers _CommunicationNumbers = new GARLADOR.DaldeVio.Classes.CommunicationNumbers();
                    _Address.AddressLine1 = dtPatient.Rows[0]["Address"].ToString().Replace("\r\n", " ").Replace("     ", " ").Replace("    ", " ").Replace("   ", " ").Replace("  ", " ").Trim();
                    _Address.AddressLine2 = "Test";

                    _Address.City = dtPatient.Rows[0]["City"].ToString().Trim();

                    _Address.State = "FL";

                    _Address.ZipCode = dtPatient.Rows[0]["Zip"].ToString().Trim();
                    _Address.PlaceLocationQualifier = "AD1";

                    _Patient.Address = _Address;
                    #endregion

                    //Telecommunication details
                    _CommunicationNumbers.Communication.Number = dtPatient.Rows[0]["Phone"].ToString().Trim().Replace("-", "");
                    _CommunicationNumbers.Communication.Qualifier = "TE";

                    _Patient.CommunicationNumbers = _CommunicationNumbers;

                    #region PatientLocation

                    Classes.PatientLocation _PatientLocation = new GARLADOR.DaldeVio.Classes.PatientLocation();

                    _PatientLocation.FacilityUnit = "Test";
                    _PatientLocation.Bed = dtPatient.Rows[0]["BedNo"].ToString().Trim();
                    _PatientLocation.Room = dtPatient.Rows[0]["RoomNo"].ToString().Trim();

                    _Patient.PatientLocation = _PatientLocation;

                    #endregion
                }
                _Name.LastName = dtPatient.Rows[0]["LName"].ToString().Trim();

                _Name.FirstName = dtPatient.Rows[0]["FName"].ToString().Trim();

                _Patient.Name = _Name;

                //Gender is a mandatory field
                if (dtPatient.Rows[0]["Gender"].ToString().Trim() == "878")
                {
                    _Patient.Gender = "M";
                }
                else
                {
                    _Patient.Gender = "F";
                }

                #region DateOfBirth
                Classes.DateOfBirth _DateOfBirth = new GARLADOR.DaldeVio.Classes.DateOfBirth();
                _DateOfBirth.Date = Convert.ToDateTime(dtPatient.Rows[0]["DOB"].ToString().Trim() == "" ? "01/01/1900" : dtPatient.Rows[0]["DOB"].ToString().Trim()).ToString("yyyy-MM-dd");

                _Patient.DateOfBirth = _DateOfBirth;
                #endregion

                Body.RxChangeRequest.Patient = _Patient;
            }
            #endregion


            #region MedicationPrescribed
            Classes.MedicationPrescribed _MedicationPrescribed = null;
            _MedicationPrescribed = new GARLADOR.DaldeVio.Classes.MedicationPrescribed();

            if (_MedicationPrescribed != null)
            {
                Classes.DrugCoded _DrugCoded = new GARLADOR.DaldeVio.Classes.DrugCoded();
                Classes.Quantity _Quantity = new GARLADOR.DaldeVio.Classes.Quantity();
                Classes.Refills _Refills = new GARLADOR.DaldeVio.Classes.Refills();
                Classes.WrittenDate _WrittenDate = new GARLADOR.DaldeVio.Classes.WrittenDate();
                //it is a optional segment
                if (IsMax)
                {
                    _DrugCoded.Strength = "Test";
                    _DrugCoded.DrugDBCode = "Test";
                    _DrugCoded.DrugDBCodeQualifier = "Test";
                    _DrugCoded.FormSourceCode = "Test";
                    _DrugCoded.FormCode = "Test";
                    _DrugCoded.StrengthSourceCode = "Test";
                    _DrugCoded.StrengthCode = "Test";

                    //Optional field
                    _MedicationPrescribed.DaysSupply = "Test";

                    //Optional field
                    _MedicationPrescribed.Note = "Test";

                    //Optional field
                    Classes.LastFillDate _LastFillDate = new GARLADOR.DaldeVio.Classes.LastFillDate();
                    _LastFillDate.Date = "Test";
                    _MedicationPrescribed.LastFillDate = _LastFillDate;

                    //Optional field
                    Classes.ExpirationDate _ExpirationDate = new GARLADOR.DaldeVio.Classes.ExpirationDate();
                    _ExpirationDate.Date = "Test";
                    _MedicationPrescribed.ExpirationDate = _ExpirationDate;

                    //Optional field
                    Classes.EffectiveDate _EffectiveDate = new GARLADOR.DaldeVio.Classes.EffectiveDate();
                    _EffectiveDate.DateTime = "Test";
                    _MedicationPrescribed.EffectiveDate = _EffectiveDate;

                    //Optional field
                    Classes.PeriodEnd _PeriodEnd = new GARLADOR.DaldeVio.Classes.PeriodEnd();
                    _PeriodEnd.Date = "Test";
                    _MedicationPrescribed.PeriodEnd = _PeriodEnd;

                    //Optional field
                    Classes.DeliveredOnDate _DeliveredOnDate = new GARLADOR.DaldeVio.Classes.DeliveredOnDate();
                    _DeliveredOnDate.Date = "Test";
                    _MedicationPrescribed.DeliveredOnDate = _DeliveredOnDate;

                    //Optional field
                    Classes.DateValidated _DateValidated = new GARLADOR.DaldeVio.Classes.DateValidated();
                    _DateValidated.Date = "Test";
                    _MedicationPrescribed.DateValidated = _DateValidated;

                    //to be used whenever data is available
                    Classes.Diagnosis _Diagnosis = new GARLADOR.DaldeVio.Classes.Diagnosis();
                    _Diagnosis.ClinicalInformationQualifier = "Test";

                    _Diagnosis.Primary.Qualifier = "Test";
                    _Diagnosis.Primary.Value = "Test";

                    _Diagnosis.Secondary.Qualifier = "Test";
                    _Diagnosis.Secondary.Value = "Test";
                    _MedicationPrescribed.Diagnosis = _Diagnosis;

                    //Optional field
                    Classes.PriorAuthorization _PriorAuthorization = new GARLADOR.DaldeVio.Classes.PriorAuthorization();
                    _PriorAuthorization.Qualifier = "Test";
                    _PriorAuthorization.Value = "Test";
                    _MedicationPrescribed.PriorAuthorization = _PriorAuthorization;

                    //SureScripts define this is an Optional field but as per the certification doc it is mandatory
                    Classes.DrugUseEvaluation _DrugUseEvaluation = new GARLADOR.DaldeVio.Classes.DrugUseEvaluation();
                    _DrugUseEvaluation.ServiceReasonCode = "Test";
                    _DrugUseEvaluation.ProfessionalServiceCode = "Test";
                    _DrugUseEvaluation.ServiceResultCode = "Test";
                    _DrugUseEvaluation.CoAgent.CoAgentID = "Test";
                    _DrugUseEvaluation.CoAgent.CoAgentQualifier = "Test";
                    _DrugUseEvaluation.ClinicalSignificanceCode = "Test";
                    _DrugUseEvaluation.AcknowledgementReason = "Test";
                    _MedicationPrescribed.DrugUseEvaluation = _DrugUseEvaluation;

                    _MedicationPrescribed.DrugCoverageStatusCode = "Test";
                    _MedicationPrescribed.DrugCoverageStatusCode = "Test";
                    _MedicationPrescribed.DrugCoverageStatusCode = "Test";
                    _MedicationPrescribed.DrugCoverageStatusCode = "Test";
                    _MedicationPrescribed.DrugCoverageStatusCode = "Test";

                    _MedicationPrescribed.PriorAuthorizationStatus = "Test";

                    #region StructuredSIG
                    Classes.StructuredSIG _StructuredSIG = new GARLADOR.DaldeVio.Classes.StructuredSIG();

                    #region RepeatingSIG
                    _StructuredSIG.RepeatingSIG.SigSequencePositionNumber = "Test"; //Optional field
                    _StructuredSIG.RepeatingSIG.MultipleSigModifier = "Test"; // Optional field
                    #endregion

                    #region CodeSystem
                    _StructuredSIG.CodeSystem.SNOMEDVersion = "Test";// Optional field
                    _StructuredSIG.CodeSystem.FMTVersion = "Test"; // Optional field
                    #endregion

                    #region FreeText
                    _StructuredSIG.FreeText.SigFreeTextStringIndicator = "Test"; // Optional field
                    _StructuredSIG.FreeText.SigFreeText = "Test"; // Optional field
                    #endregion

                    #region Dose
                    _StructuredSIG.Dose.DoseCompositeIndicator = "Test"; // Optional field
                    _StructuredSIG.Dose.DoseDeliveryMethodText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Dose.DoseDeliveryMethodCodeQualifier = "Test";
                    _StructuredSIG.Dose.DoseDeliveryMethodCode = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Dose.DoseDeliveryMethodModifierText = "Test";
                    //Optional field
                    _StructuredSIG.Dose.DoseDeliveryMethodModifierCodeQualifier = "Test";
                    _StructuredSIG.Dose.DoseDeliveryMethodModifierCode = "Test"; // Optional field
                    _StructuredSIG.Dose.DoseQuantity = "Test"; // Optional field
                    _StructuredSIG.Dose.DoseFormText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Dose.DoseFormCodeQualifier = "Test";
                    _StructuredSIG.Dose.DoseFormCode = "Test"; // Optional field
                    _StructuredSIG.Dose.DoseRangeModifier = "Test";// Optional field
                    #endregion

                    #region DoseCalculation
                    //Optional field
                    _StructuredSIG.DoseCalculation.DosingBasisNumericValue = "Test";
                    _StructuredSIG.DoseCalculation.DosingBasisUnitofMeasureText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.DoseCalculation.DosingBasisUnitofMeasureCodeQualifier = "Test";
                    //Optional field
                    _StructuredSIG.DoseCalculation.DosingBasisUnitofMeasureCode = "Test";
                    //Optional field
                    _StructuredSIG.DoseCalculation.BodyMetricQualifier = "Test";
                    _StructuredSIG.DoseCalculation.BodyMetricValue = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.DoseCalculation.CalculatedDoseNumeric = "Test";
                    //Optional field
                    _StructuredSIG.DoseCalculation.CalculatedDoseUnitofMeasureText = "Test";
                    //Optional field
                    _StructuredSIG.DoseCalculation.CalculatedDoseUnitofMeasureCodeQualifier = "Test";
                    //Optional field
                    _StructuredSIG.DoseCalculation.CalculatedDoseUnitofMeasureCode = "Test";
                    _StructuredSIG.DoseCalculation.DosingBasisRangeModifier = "Test"; // Optional field
                    #endregion

                    #region Vehicle
                    _StructuredSIG.Vehicle.VehicleName = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Vehicle.VehicleNameCodeQualifier = "Test";
                    _StructuredSIG.Vehicle.VehicleNameCode = "Test"; // Optional field
                    _StructuredSIG.Vehicle.VehicleQuantity = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Vehicle.VehicleUnitOfMeasureText = "Test";
                    //Optional field
                    _StructuredSIG.Vehicle.VehicleUnitOfMeasureCodeQualifier = "Test";
                    //Optional field
                    _StructuredSIG.Vehicle.VehicleUnitOfMeasureCode = "Test";
                    _StructuredSIG.Vehicle.MultipleVehicleModifier = "Test"; // Optional field
                    #endregion

                    #region RouteofAdministration
                    _StructuredSIG.RouteofAdministration.RouteofAdministrationText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.RouteofAdministration.RouteofAdministrationCodeQualifier = "Test";
                    //Optional field
                    _StructuredSIG.RouteofAdministration.RouteofAdministrationCode = "Test";
                    _StructuredSIG.RouteofAdministration.MultipleRouteofAdministrationModifier = "Test"; // Optional field
                    #endregion

                    #region SiteofAdministration
                    _StructuredSIG.SiteofAdministration.SiteofAdministrationText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.SiteofAdministration.SiteofAdministrationCodeQualifier = "Test";
                    _StructuredSIG.SiteofAdministration.SiteofAdministrationCode = "Test"; // Optional field
                    _StructuredSIG.SiteofAdministration.MultipleAdministrationTimingModifier = "Test"; // Optional field
                    #endregion

                    #region Timing
                    _StructuredSIG.Timing.AdministrationTimingText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Timing.AdministrationTimingCodeQualifier = "Test";
                    _StructuredSIG.Timing.AdministrationTimingCode = "Test"; // Optional field
                    _StructuredSIG.Timing.MultipleAdministrationTimingModifier = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Timing.RateofAdministration = "Test";
                    // Optional field
                    _StructuredSIG.Timing.RateUnitofMeasureText = "Test";
                    //Optional field
                    _StructuredSIG.Timing.RateUnitofMeasureCode = "Test";
                    _StructuredSIG.Timing.TimePeriodBasisText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Timing.TimePeriodBasisCodeQualifier = "Test";
                    _StructuredSIG.Timing.TimePeriodBasisCode = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Timing.FrequencyNumericValue = "Test";
                    _StructuredSIG.Timing.FrequencyUnitsText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Timing.FrequencyUnitsCodeQualifier = "Test";
                    _StructuredSIG.Timing.FrequencyUnitsCode = "Test"; // Optional field
                    _StructuredSIG.Timing.VariableFrequencyModifier = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Timing.IntervalNumericValue = "Test";
                    _StructuredSIG.Timing.IntervalUnitsText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Timing.IntervalUnitsCodeQualifier = "Test";
                    _StructuredSIG.Timing.IntervalUnitsCode = "Test"; // Optional field
                    _StructuredSIG.Timing.VariableIntervalModifier = "Test"; // Optional field
                    #endregion

                    #region Duration
                    _StructuredSIG.Duration.DurationNumericValue = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Duration.DurationText = "Test";
                    //Optional field
                    _StructuredSIG.Duration.DurationTextCodeQualifier = "Test";
                    _StructuredSIG.Duration.DurationTextCode = "Test"; // Optional field
                    #endregion

                    #region MaximumDoseRestriction
                    _StructuredSIG.MaximumDoseRestriction.MaximumDoseRestrictionNumericValue = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.MaximumDoseRestriction.MaximumDoseRestrictionUnitsText = "Test";
                    //Optional field
                    _StructuredSIG.MaximumDoseRestriction.MaximumDoseRestrictionCodeQualifier = "Test";
                    _StructuredSIG.MaximumDoseRestriction.MaximumDoseRestrictionUnitsCode = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.MaximumDoseRestriction.MaximumDoseRestrictionVariableNumericValue = "Test";
                    //Optional field
                    _StructuredSIG.MaximumDoseRestriction.MaximumDoseRestrictionVariableUnitsText = "Test";
                    //Optional field
                    _StructuredSIG.MaximumDoseRestriction.MaximumDoseRestrictionVariableUnitsCodeQualifier = "Test";
                    //Optional field
                    _StructuredSIG.MaximumDoseRestriction.MaximumDoseRestrictionVariableUnitsCode = "Test";
                    _StructuredSIG.MaximumDoseRestriction.MaximumDoseRestrictionVariableDurationModifier = "Test"; // Optional field
                    #endregion

                    #region Indication
                    _StructuredSIG.Indication.IndicationPrecursorText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Indication.IndicationPrecursorCodeQualifier = "Test";
                    _StructuredSIG.Indication.IndicationPrecursorCode = "Test"; // Optional field
                    _StructuredSIG.Indication.IndicationText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Indication.IndicationTextCodeQualifier = "Test";
                    _StructuredSIG.Indication.IndicationTextCode = "Test"; // Optional field
                    _StructuredSIG.Indication.IndicationValueText = "Test"; // Optional field
                    //Optional field
                    _StructuredSIG.Indication.IndicationValueUnit = "Test";
                    //Optional field
                    _StructuredSIG.Indication.IndicationValueUnitofMeasureText = "Test";
                    //Optional field
                    _StructuredSIG.Indication.IndicationValueUnitofMeasureCodeQualifier = "Test";
                    //Optional field
                    _StructuredSIG.Indication.IndicationValueUnitofMeasureCode = "Test";
                    _StructuredSIG.Indication.IndicationVariableModifier = "Test"; // Optional field
                    #endregion

                    #region Stop
                    _StructuredSIG.Stop.StopIndicator = "Test"; // Optional field
                    #endregion
                    _MedicationPrescribed.StructuredSIG = _StructuredSIG;
                    #endregion
                }

                _MedicationPrescribed.DrugDescription = CheckField(DtDrug.Rows[0]["drug_name"].ToString().Trim());

                _DrugCoded.ProductCode = CheckField(DtDrug.Rows[0]["ndc_productid"].ToString().Trim());

                _DrugCoded.ProductCodeQualifier = "ND";

                _DrugCoded.DEASchedule = "Test";

                _MedicationPrescribed.DrugCoded = _DrugCoded;

                _Quantity.Value = CheckField(dtRxDB.Rows[0]["QtyFilled"].ToString().Trim());
                _Quantity.CodeListQualifier = "Test";
                _Quantity.UnitSourceCode = "Test";
                _Quantity.PotencyUnitCode = "Test";
                _MedicationPrescribed.Quantity = _Quantity;

                _MedicationPrescribed.Directions = CheckField(dtRxDB.Rows[0]["SigInfo"].ToString().Trim());

                _Refills.Qualifier = "R";

                _Refills.Value = CheckField(dtRxDB.Rows[0]["Refills"].ToString().Trim());

                _MedicationPrescribed.Refills = _Refills;

                _MedicationPrescribed.Substitutions = "Test";

                #region WrittenDate
                _WrittenDate.DateTime = Convert.ToDateTime(dtRxDB.Rows[0]["Written_date"].ToString().Trim() == "" ? "01/01/1900" : dtRxDB.Rows[0]["Written_date"].ToString().Trim()).ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffzzz");
                _MedicationPrescribed.WrittenDate = _WrittenDate;
                #endregion

                Body.RxChangeRequest.MedicationPrescribed = _MedicationPrescribed;
            }
            #endregion



            #region MedicationRequested
            Classes.MedicationRequested _MedicationRequested = null;

            if (IsMax)
            {
                _MedicationRequested = new GARLADOR.DaldeVio.Classes.MedicationRequested();
            }

            if (_MedicationRequested != null)
            {

                _MedicationRequested.DrugDescription = "Test";
                #region DrugCoded
                Classes.DrugCoded _DrugCoded1 = new GARLADOR.DaldeVio.Classes.DrugCoded();

                _DrugCoded1.Strength = "Test";
                _DrugCoded1.DrugDBCode = "Test";
                _DrugCoded1.DrugDBCodeQualifier = "Test";
                _DrugCoded1.FormSourceCode = "Test";
                _DrugCoded1.FormCode = "Test";
                _DrugCoded1.StrengthSourceCode = "Test";
                _DrugCoded1.StrengthCode = "Test";

                _DrugCoded1.ProductCode = "Test";

                _DrugCoded1.ProductCodeQualifier = "Test";

                _DrugCoded1.DEASchedule = "Test";

                _MedicationRequested.DrugCoded = _DrugCoded1;
                #endregion

                #region Quantity

                Classes.Quantity _Quantity1 = new GARLADOR.DaldeVio.Classes.Quantity();
                _Quantity1.Value = "Test";

                //Optional field
                _Quantity1.CodeListQualifier = "Test";

                //Optional field
                _Quantity1.UnitSourceCode = "Test";

                //Optional field
                _Quantity1.PotencyUnitCode = "Test";

                _MedicationRequested.Quantity = _Quantity1;
                #endregion

                _MedicationRequested.Directions = "Test";

                #region Refill

                Classes.Refills _Refills1 = new GARLADOR.DaldeVio.Classes.Refills();

                _Refills1.Qualifier = "Test";

                _Refills1.Value = "Test";

                _MedicationRequested.Refills = _Refills1;
                #endregion

                _MedicationRequested.Substitutions = "Test";

                #region WrittenDate
                Classes.WrittenDate _WrittenDate1 = new GARLADOR.DaldeVio.Classes.WrittenDate();

                _WrittenDate1.DateTime = "Test";
                _MedicationRequested.WrittenDate = _WrittenDate1;
                #endregion

                _MedicationRequested.DaysSupply = "Test";

                _MedicationRequested.Note = "Test";

                #region LastFillDate
                Classes.LastFillDate _LastFillDate1 = new GARLADOR.DaldeVio.Classes.LastFillDate();

                _LastFillDate1.Date = "Test";
                _MedicationRequested.LastFillDate = _LastFillDate1;
                #endregion

                #region ExpirationDate
                //Optional field
                Classes.ExpirationDate _ExpirationDate1 = new GARLADOR.DaldeVio.Classes.ExpirationDate();
                _ExpirationDate1.Date = "Test";
                _MedicationRequested.ExpirationDate = _ExpirationDate1;
                #endregion

                #region EffectiveDate
                //Optional field
                Classes.EffectiveDate _EffectiveDate1 = new GARLADOR.DaldeVio.Classes.EffectiveDate();
                _EffectiveDate1.DateTime = "Test";
                _MedicationRequested.EffectiveDate = _EffectiveDate1;
                #endregion

                #region PeriodEnd
                //Optional field
                Classes.PeriodEnd _PeriodEnd1 = new GARLADOR.DaldeVio.Classes.PeriodEnd();
                _PeriodEnd1.Date = "Test";
                _MedicationRequested.PeriodEnd = _PeriodEnd1;
                #endregion

                #region DeliveredOnDate
                //Optional field
                Classes.DeliveredOnDate _DeliveredOnDate1 = new GARLADOR.DaldeVio.Classes.DeliveredOnDate();
                _DeliveredOnDate1.Date = "Test";
                _MedicationRequested.DeliveredOnDate = _DeliveredOnDate1;
                #endregion

                #region DateValidated
                //Optional field
                Classes.DateValidated _DateValidated1 = new GARLADOR.DaldeVio.Classes.DateValidated();
                _DateValidated1.Date = "Test";
                _MedicationRequested.DateValidated = _DateValidated1;
                #endregion

                #region Diagnosis
                //to be used whenever data is available
                Classes.Diagnosis _Diagnosis1 = new GARLADOR.DaldeVio.Classes.Diagnosis();
                _Diagnosis1.ClinicalInformationQualifier = "Test";

                _Diagnosis1.Primary.Qualifier = "Test";
                _Diagnosis1.Primary.Value = "Test";

                _Diagnosis1.Secondary.Qualifier = "Test";
                _Diagnosis1.Secondary.Value = "Test";
                _MedicationRequested.Diagnosis = _Diagnosis1;
                #endregion

                #region PriorAuthorization
                //Optional field
                Classes.PriorAuthorization _PriorAuthorization1 = new GARLADOR.DaldeVio.Classes.PriorAuthorization();
                _PriorAuthorization1.Qualifier = "Test";
                _PriorAuthorization1.Value = "Test";
                _MedicationRequested.PriorAuthorization = _PriorAuthorization1;
                #endregion

                #region DrugUseEvaluation
                //SureScripts define this is an Optional field but as per the certification doc it is mandatory
                Classes.DrugUseEvaluation _DrugUseEvaluation = new GARLADOR.DaldeVio.Classes.DrugUseEvaluation();
                _DrugUseEvaluation.ServiceReasonCode = "Test";
                _DrugUseEvaluation.ProfessionalServiceCode = "Test";
                _DrugUseEvaluation.ServiceResultCode = "Test";
                _DrugUseEvaluation.CoAgent.CoAgentID = "Test";
                _DrugUseEvaluation.CoAgent.CoAgentQualifier = "Test";
                _DrugUseEvaluation.ClinicalSignificanceCode = "Test";
                _DrugUseEvaluation.AcknowledgementReason = "Test";
                _MedicationRequested.DrugUseEvaluation = _DrugUseEvaluation;

                _MedicationRequested.DrugCoverageStatusCode = "Test";
                _MedicationRequested.DrugCoverageStatusCode = "Test";
                _MedicationRequested.DrugCoverageStatusCode = "Test";
                _MedicationRequested.DrugCoverageStatusCode = "Test";
                _MedicationRequested.DrugCoverageStatusCode = "Test";

                _MedicationRequested.PriorAuthorizationStatus = "Test";
                #endregion

                #region StructuredSIG
                Classes.StructuredSIG _StructuredSIG = new GARLADOR.DaldeVio.Classes.StructuredSIG();

                #region RepeatingSIG
                _StructuredSIG.RepeatingSIG.SigSequencePositionNumber = "Test"; //Optional field
                _StructuredSIG.RepeatingSIG.MultipleSigModifier = "Test"; // Optional field
                #endregion

                #region CodeSystem
                _StructuredSIG.CodeSystem.SNOMEDVersion = "Test";// Optional field
                _StructuredSIG.CodeSystem.FMTVersion = "Test"; // Optional field
                #endregion

                #region FreeText
                _StructuredSIG.FreeText.SigFreeTextStringIndicator = "Test"; // Optional field
                _StructuredSIG.FreeText.SigFreeText = "Test"; // Optional field
                #endregion

                #region Dose
                _StructuredSIG.Dose.DoseCompositeIndicator = "Test"; // Optional field
                _StructuredSIG.Dose.DoseDeliveryMethodText = "Test"; // Optional field
                //Optional field
                _StructuredSIG.Dose.DoseDeliveryMethodCodeQualifier = "Test";
                _StructuredSIG.Dose.DoseDeliveryMethodCode = "Test"; // Optional field
                //Optional field
                _StructuredSIG.Dose.DoseDeliveryMethodModifierText = "Test";
                //Optional field
                _StructuredSIG.Dose.DoseDeliveryMethodModifierCodeQualifier = "Test";
                _StructuredSIG.Dose.DoseDeliveryMethodModifierCode = "Test"; // Optional field
                _StructuredSIG.Dose.DoseQuantity = "Test"; // Optional field
                _StructuredSIG.Dose.DoseFormText = "Test"; // Optional field
                //Optional field
                _StructuredSIG.Dose.DoseFormCodeQualifier = "Test";
                _StructuredSIG.Dose.DoseFormCode = "Test"; // Optional field
                _StructuredSIG.Dose.DoseRangeModifier = "Test";// Optional field
                #endregion

                #region DoseCalculation
                //Optional field
                _StructuredSIG.DoseCalculation.DosingBasisNumericValue = "Test";
                _StructuredSIG.DoseCalculation.DosingBasisUnitofMeasureText = "Test"; // Optional field
                //Optional field
                _StructuredSIG.DoseCalculation.DosingBasisUnitofMeasureCodeQualifier = "Test";
                //Optional field
                _StructuredSIG.DoseCalculation.DosingBasisUnitofMeasureCode = "Test";
                //Optional field
                _StructuredSIG.DoseCalculation.BodyMetricQualifier = "Test";
                _StructuredSIG.DoseCalculation.BodyMetricValue = "Test"; // Optional field
                //Optional field
                _StructuredSIG.DoseCalculation.CalculatedDoseNumeric = "Test";
                //Optional field
                _StructuredSIG.DoseCalculation.CalculatedDoseUnitofMeasureText = "Test";
                //Optional field
                _StructuredSIG.DoseCalculation.CalculatedDoseUnitofMeasureCodeQualifier = "Test";
                //Optional field
                _StructuredSIG.DoseCalculation.CalculatedDoseUnitofMeasureCode = "Test";
                _StructuredSIG.DoseCalculation.DosingBasisRangeModifier = "Test"; // Optional field
                #endregion

                #region Vehicle
                _StructuredSIG.Vehicle.VehicleName = "Test"; // Optional field
                //Optional field
                _StructuredSIG.Vehicle.VehicleNameCodeQualifier = "Test";
                _StructuredSIG.Vehicle.VehicleNameCode = "Test"; // Optional field
                _StructuredSIG.Vehicle.VehicleQuantity = "Test"; // Optional field
                //Optional field
                _StructuredSIG.Vehicle.VehicleUnitOfMeasureText = "Test";
                //Optional field
                _StructuredSIG.Vehicle.VehicleUnitOfMeasureCodeQualifier = "Test";
                //Optional field
                _StructuredSIG.Vehicle.VehicleUnitOfMeasureCode = "Test";
                _StructuredSIG.Vehicle.MultipleVehicleModifier = "Test"; // Optional field
                #endregion

                #region RouteofAdministration
                _StructuredSIG.RouteofAdministration.RouteofAdministrationText = "Test"; // Optional field
                //Optional field
                _StructuredSIG.RouteofAdministration.RouteofAdministrationCodeQualifier = "Test";
                //Optional field
                _StructuredSIG.RouteofAdministration.RouteofAdministrationCode = "Test";
                _StructuredSIG.RouteofAdministration.MultipleRouteofAdministrationModifier = "Test"; // Optional field
                #endregion

                #region SiteofAdministration
                _StructuredSIG.SiteofAdministration.SiteofAdministrationText = "Test"; // Optional field
                //Optional field
                _StructuredSIG.SiteofAdministration.SiteofAdministrationCodeQualifier = "Test";
                _StructuredSIG.SiteofAdministration.SiteofAdministrationCode = "Test"; // Optional field
                _StructuredSIG.SiteofAdministration.MultipleAdministrationTimingModifier = "Test"; // Optional field
                #endregion

                #region Timing
                _StructuredSIG.Timing.AdministrationTimingText = "Test"; // Optional field
                //Optional field
                _StructuredSIG.Timing.AdministrationTimingCodeQualifier = "Test";
                _StructuredSIG.Timing.AdministrationTimingCode = "Test"; // Optional field
                _StructuredSIG.Timing.MultipleAdministrationTimingModifier = "Test"; // Optional field
                //Optional field
                _StructuredSIG.Timing.RateofAdministration = "Test";
                // Optional field
                _StructuredSIG.Timing.RateUnitofMeasureText = "Test";
                //Optional field
                _StructuredSIG.Timing.RateUnitofMeasureCode = "Test";
                _StructuredSIG.Timing.TimePeriodBasisText = "Test"; // Optional field
                //Optional field
                _StructuredSIG.Timing.TimePeriodBasisCodeQualifier = "Test";
                _StructuredSIG.Timing.TimePeriodBasisCode = "Test"; // Optional field
                //Optional field
                _StructuredSIG.Timing.FrequencyNumericValue = "Test";
                _StructuredSIG.Timing.FrequencyUnitsText = "Test"; // Optional field
                //Optional field
                _StructuredSIG.Timing.FrequencyUnitsCodeQualifier = "Test";
                _StructuredSIG.Timing.FrequencyUnitsCode = "Test"; // Optional field
                _StructuredSIG.Timing.VariableFrequencyModifier = "Test"; // Optional field
                //Optional field
                _StructuredSIG.Timing.IntervalNumericValue = "Test";
                _StructuredSIG.Timing.IntervalUnitsText = "Test"; // Optional field
                //Optional field
                _StructuredSIG.Timing.IntervalUnitsCodeQualifier = "Test";
                _StructuredSIG.Timing.IntervalUnitsCode = "Test"; // Optional field
                _StructuredSIG.Timing.VariableIntervalModifier = "Test"; // Optional field
                #endregion

                #region Duration
                _StructuredSIG.Duration.DurationNumericValue = "Test"; // Optional field
                //Optional field
                _StructuredSIG.Duration.DurationText = "Test";
                //Optional field
                _StructuredSIG.Duration.DurationTextCodeQualifier = "Test";
                _StructuredSIG.Duration.DurationTextCode = "Test"; // Optional field
                #endregion

                #region MaximumDoseRestriction
                _StructuredSIG.MaximumDoseRestriction.MaximumDoseRestrictionNumericValue = "Test"; // Optional field
                //Optional field
                _StructuredSIG.MaximumDoseRestriction.MaximumDoseRestrictionUnitsText = "Test";
                //Optional field
                _StructuredSIG.MaximumDoseRestriction.MaximumDoseRestrictionCodeQualifier = "Test";
                _StructuredSIG.MaximumDoseRestriction.MaximumDoseRestrictionUnitsCode = "Test"; // Optional field
                //Optional field
                _StructuredSIG.MaximumDoseRestriction.MaximumDoseRestrictionVariableNumericValue = "Test";
                //Optional field
                _StructuredSIG.MaximumDoseRestriction.MaximumDoseRestrictionVariableUnitsText = "Test";
                //Optional field
                _StructuredSIG.MaximumDoseRestriction.MaximumDoseRestrictionVariableUnitsCodeQualifier = "Test";
                //Optional field
                _StructuredSIG.MaximumDoseRestriction.MaximumDoseRestrictionVariableUnitsCode = "Test";
                _StructuredSIG.MaximumDoseRestriction.MaximumDoseRestrictionVariableDurationModifier = "Test"; // Optional field
                #endregion

                #region Indication
                _StructuredSIG.Indication.IndicationPrecursorText = "Test"; // Optional field
                //Optional field
                _StructuredSIG.Indication.IndicationPrecursorCodeQualifier = "Test";
                _StructuredSIG.Indication.IndicationPrecursorCode = "Test"; // Optional field
                _StructuredSIG.Indication.IndicationText = "Test"; // Optional field
                //Optional field
                _StructuredSIG.Indication.IndicationTextCodeQualifier = "Test";
                _StructuredSIG.Indication.IndicationTextCode = "Test"; // Optional field
                _StructuredSIG.Indication.IndicationValueText = "Test"; // Optional field
                //Optional field
                _StructuredSIG.Indication.IndicationValueUnit = "Test";
                //Optional field
                _StructuredSIG.Indication.IndicationValueUnitofMeasureText = "Test";
                //Optional field
                _StructuredSIG.Indication.IndicationValueUnitofMeasureCodeQualifier = "Test";
                //Optional field
                _StructuredSIG.Indication.IndicationValueUnitofMeasureCode = "Test";
                _StructuredSIG.Indication.IndicationVariableModifier = "Test"; // Optional field
                #endregion

                #region Stop
                _StructuredSIG.Stop.StopIndicator = "Test"; // Optional field
                #endregion

                _MedicationRequested.StructuredSIG = _StructuredSIG;
                #endregion
                Body.RxChangeRequest.MedicationRequested = _MedicationRequested;
            }
            #endregion

            #region Observation

            Classes.Observation _Observation = null;
            if (IsMax)
            {
                _Observation = new GARLADOR.DaldeVio.Classes.Observation();
            }
            if (_Observation != null)
            {

                #region Measurement
                _Observation.Measurement.Dimension = "Test"; // optional field

                _Observation.Measurement.Value = "Test"; // optional field

                _Observation.Measurement.ObservationDate.Date = "Test"; // optional field

                _Observation.Measurement.MeasurementDataQualifier = "Test"; // optional field

                _Observation.Measurement.MeasurementSourceCode = "Test"; // optional field

                _Observation.Measurement.MeasurementUnitCode = "Test";  // optional field

                #endregion

                //Observation Notes is are an optional element
                _Observation.ObservationNotes = "Test"; // optional field

                Body.RxChangeRequest.Observation = _Observation;
            }

            #endregion


            #region BenifitsCoordination
            Classes.BenifitsCoordination _BenifitsCoordination = null;
            //BenifitsCoordination is an optional segment
            if (IsMax)
            {
                _BenifitsCoordination = new GARLADOR.DaldeVio.Classes.BenifitsCoordination();
            }

            if (_BenifitsCoordination != null)
            {
                #region PayerIdentification

                _BenifitsCoordination.PayerIdentification.BINLocationNumber = "Test"; // Optional field

                //Optional field
                _BenifitsCoordination.PayerIdentification.ProcessorIdentificationNumber = "Test";

                _BenifitsCoordination.PayerIdentification.PayerID = "Test";  // Optional field
                #endregion

                _BenifitsCoordination.PayerName = "Test"; // Optional field

                _BenifitsCoordination.CardholderID = "Test"; // Optional field

                #region CardholderName
                _BenifitsCoordination.CardHolderName.LastName = "Test";  //  field is a mandatory element
                _BenifitsCoordination.CardHolderName.FirstName = "Test";  // Optional field
                _BenifitsCoordination.CardHolderName.MiddleName = "Test";  // Optional field
                _BenifitsCoordination.CardHolderName.Suffix = "Jr.";// Optional field
                _BenifitsCoordination.CardHolderName.Prefix = "Mr.";  // Optional field
                #endregion

                _BenifitsCoordination.GroupID = "Test"; //  field is a mandatory element

                Body.RxChangeRequest.BenifitsCoordination = _BenifitsCoordination;
            }
            #endregion

            _Message.Body = Body;
            #endregion
            Req = ObjectXMLSerializer<Classes.Message>.SaveToXMLFormat(_Message);
            Req = Req.Replace("Message   Type=", "Message   xmlns=").Replace("\">\r\n", "\" version= \"010\" release= \"006\">\r\n").Replace("<To>", "<To Qualifier=\"D\">").Replace("<From>", "<From Qualifier=\"P\">");
            return Req;
        }

        public void GenerateXMLHeader(string Rxid, Classes.Message _Message, DataTable dtPharmacy, DataTable dtPrescriber, Boolean IsMax)
        {
            DateTime CurrentDate = gen.ServerDate();
            _Message.xmlns = "http://www.surescripts.com/messaging";
            _Message.Header.To = dtPrescriber.Rows[0]["sure_scripts_spi"].ToString().Trim();
            _Message.Header.From = dtPharmacy.Rows[0]["ncpdp"].ToString().Trim();
            _Message.Header.MessageID = GenerateUniqueIntegerID().ToString();
            DateTime Date = CurrentDate.ToUniversalTime();
            _Message.Header.SentTime = Date.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffzzz");
            Classes.SenderSoftware SenderSoftware = new Classes.SenderSoftware();
            SenderSoftware.SenderSoftwareDeveloper = "Sample Rx Vendor's";
            SenderSoftware.SenderSoftwareProduct = "AdvancedRx";
            SenderSoftware.SenderSoftwareVersionRelease = "1.0";
            _Message.Header.SenderSoftware = SenderSoftware;
            if (IsMax)
            {
                Classes.Security _Security = new GARLADOR.DaldeVio.Classes.Security();
                _Message.Header.RelatesToMessageID = GenerateUniqueIntegerID().ToString();
                _Security.UsernameToken.Nonce = "Test";
                _Security.UsernameToken.Created = CurrentDate.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffzzz");

                Classes.Sender _Sender = new GARLADOR.DaldeVio.Classes.Sender();
                _Sender.SecondaryIdentification = "Test";
                _Sender.TertiaryIdentification = "Test";
                _Security.Sender = _Sender;

                Classes.Receiver _Receiver = new GARLADOR.DaldeVio.Classes.Receiver();
                _Receiver.SecondaryIdentification = "Test";
                _Receiver.TertiaryIdentification = "Test";
                _Security.Receiver = _Receiver;

                Classes.Mailbox _Mailbox = new GARLADOR.DaldeVio.Classes.Mailbox();
                _Mailbox.MailboxID = "1195";
                _Mailbox.DeliveredID = GenerateUniqueIntegerID().ToString();
                _Mailbox.AdditionalTraceNumber = "123";
                _Mailbox.AcknowledgementID = GenerateUniqueIntegerID().ToString();
                _Message.Header.Mailbox = _Mailbox;

                _Message.Header.TestMessage = "Test";

                _Message.Header.TertiaryIdentifier = "Test";

                Classes.DigitalSignature _DigitalSignature = new GARLADOR.DaldeVio.Classes.DigitalSignature();
                _DigitalSignature.DigestValue = "Test";
                _DigitalSignature.SignatureValue = "Test";
                _DigitalSignature.X509Data = "Test";

                _Message.Header.DigitalSignature = _DigitalSignature;
                _Message.Header.Security = _Security;

            }


        }
    }
}
