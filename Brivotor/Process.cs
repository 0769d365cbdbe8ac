/*
 * Builds an X12 850 purchase order interchange as one string from order rows and a settings row.
 * Each segment helper fills the matching segment object held in a field and returns that object's
 * GetSegment text. GeneratePurchaseOrderRequest concatenates ISA, GS, ST, BEG, N1, one PO1 per
 * order row, CTT, SE, GE and IEA. It then strips "<BLANK>" markers and turns "<!!!BLANK>" into ten
 * spaces. The segment objects and CurrentDate are instance state reused across calls, so values
 * written by one helper call stay in that object until overwritten.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

namespace GARLADOR.Brivotor
{
    /// <summary>
    /// Holds one reusable instance of each segment type plus the server date, so a single Process
    /// can emit several documents, each overwriting the same objects.
    /// </summary>
    public class Process
    {

        #region Variables

        /// <summary>
        /// Segment objects are created once in the constructor and refilled by each helper call
        /// rather than recreated.
        /// </summary>
        ACK objACK;
        AK1 objAK1;
        AK2 objAK2;
        AK3 objAK3;
        AK4 objAK4;
        AK5 objAK5;
        AK9 objAK9;
        BAK objBAK;
        BCT objBCT;
        BEG objBEG;
        BIA objBIA;
        BIG objBIG;
        BLI objBLI;
        BMG objBMG;
        CSH objCSH;
        CTB objCTB;
        CTP objCTP;
        CTT objCTT;
        DTM objDTM;
        G53 objG53;
        GE objGE;
        GS objGS;
        IEA objIEA;
        ISA objISA;
        IT1 objIT1;
        IT3 objIT3;
        ITD objITD;
        LDT objLDT;
        LIN objLIN;
        LX objLX;
        MEA objMEA;
        MIT objMIT;
        MSG objMSG;
        N1 objN1;
        N2 objN2;
        N3 objN3;
        N4 objN4;
        N9 objN9;
        NTE objNTE;
        PER objPER;
        PID objPID;
        PO1 objPO1;
        PO4 objPO4;
        QTY objQTY;
        RDR objRDR;
        REF objREF;
        SAC objSAC;
        SE objSE;
        SI objSI;
        SLN objSLN;
        ST objST;
        TD4 objTD4;
        TDS objTDS;
        TXI objTXI;

        #endregion

        #region Properties

        /// <summary>
        /// Only the data and segment separators are given values in the constructor; the other
        /// separator properties stay null unless a caller sets them.
        /// </summary>
        public string _DataSeperator { get; set; }
        public string _SegmentSeperator { get; set; }
        public string _ComponentSeperator { get; set; }

        public string _RepeatSeperator { get; set; }
        public string _ReleaseSeperator { get; set; }
        public string _DecimalSeperator { get; set; }
        /// <summary>
        /// Supplies AddStringToLeft for FormatDate and FormatTime.
        /// </summary>
        private General _General { get; set; }
        /// <summary>
        /// Database helper built from the connection string; used for the server date and the
        /// pharmacy lookup.
        /// </summary>
        private ClsGeneral gen { get; set; }

        #endregion

        #region Custom Variables

        string HeaderDetail = string.Empty;
        string FooterDetail = string.Empty;
        string MsgDetail = string.Empty;
        string DataFieldDetail = string.Empty;
        string DRUDetail = string.Empty;

        public const string XML_FILE_NAME = "BrivotorSentRequest.xml";
        public string MsgID = string.Empty;
        public string MsgRelatedID = string.Empty;
        public string MsgRefNo = string.Empty;        
        public string NoOfSegment = string.Empty;
        /// <summary>
        /// Set once from the server clock in the constructor and refreshed only by
        /// GenerateUniqueStringId, so ISA and GS dates reflect that moment, not the time of each
        /// order.
        /// </summary>
        DateTime CurrentDate = new DateTime();	
        #endregion

        /// <summary>
        /// Requires a working connection string, since the constructor queries the server date
        /// before any document is built.
        /// </summary>
        public Process(string ConnectionString)
        {
            _General = new General();

            gen = new ClsGeneral(ConnectionString);
            // The escaped literal is a single backslash, used as the segment terminator; "*"
            // separates elements.
            _SegmentSeperator = "\\";
            _DataSeperator = "*";
            objACK = new ACK();
            objAK1 = new AK1();
            objAK2 = new AK2();
            objAK3 = new AK3();
            objAK4 = new AK4();
            objAK5 = new AK5();
            objAK9 = new AK9();
            objBAK = new BAK();
            objBCT = new BCT();
            objBEG = new BEG();
            objBIA = new BIA();
            objBIG = new BIG();
            objBLI = new BLI();
            objBMG = new BMG();
            objCSH = new CSH();
            objCTB = new CTB();
            objCTP = new CTP();
            objCTT = new CTT();
            objDTM = new DTM();
            objG53 = new G53();
            objGE = new GE();
            objGS = new GS();
            objIEA = new IEA();
            objISA = new ISA();
            objIT1 = new IT1();
            objIT3 = new IT3();
            objITD = new ITD();
            objLDT = new LDT();
            objLIN = new LIN();
            objLX = new LX();
            objMEA = new MEA();
            objMIT = new MIT();
            objMSG = new MSG();
            objN1 = new N1();
            objN2 = new N2();
            objN3 = new N3();
            objN4 = new N4();
            objN9 = new N9();
            objNTE = new NTE();
            objPER = new PER();
            objPID = new PID();
            objPO1 = new PO1();
            objPO4 = new PO4();
            objQTY = new QTY();
            objRDR = new RDR();
            objREF = new REF();
            objSAC = new SAC();
            objSE = new SE();
            objSI = new SI();
            objSLN = new SLN();
            objST = new ST();
            objTD4 = new TD4();
            objTDS = new TDS();
            objTXI = new TXI();
            // Read last, after every segment object exists; a failure here leaves the constructor
            // throwing and no instance returned.
            CurrentDate = gen.ServerDate();
        }


        #region Purchase Order

        /// <summary>
        /// Expects dt to have NDC, UPC, ItemNo and OrdQty columns, and dtSetting to have its first
        /// row holding the ISA IDs, qualifiers, islive, N1Qualifier and CustomerAccountNumber.
        /// Returns an empty string when dtSetting has no rows.
        /// </summary>
        public string GeneratePurchaseOrderRequest(System.Data.DataTable dt, string orderNO, DataTable dtSetting)
        {
            string _String = "";

            if (dtSetting.Rows.Count <= 0) return "";
            string strPO1 = "";
            // Cuts the order number to 9 characters, e.g. "PO12345678901" becomes "PO1234567";
            // BEG's own 22-character limit then never applies here.
            if (orderNO.Length > 9) orderNO = orderNO.Substring(0, 9);
            // Only the first returned row's Name is used, so at least one pharmacy row must exist
            // or Rows[0] throws.
            DataTable dtPhmDetails = gen.ReturnDataTable("select DEA,Name,isnull([address],'') as 'Address',isnull(city,'') as 'City',isnull(rx_master.code,'') as 'State',isnull(zip,'') as 'zip' from rx_pharmacy left join rx_master on rx_master.recordid=rx_pharmacy.state");
            // Counter starts at 0 and is incremented before use, so PO1 line numbers run 1, 2, 3
            // in row order; every row gets a line, including ones with neither NDC nor UPC.
            int i = 0;
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                i++;
                // Dashes are removed before testing, so an NDC of "12345-678-90" is sent as
                // "1234567890" with qualifier N4; a blank NDC falls back to the UPC with qualifier
                // UI.
                if (dr["NDC"].ToString().Replace("-", "").Trim() != "")
                {
                    strPO1 = strPO1 + PO1(i.ToString().Trim(), dr["OrdQty"].ToString().Trim(), "VN", dr["ItemNo"].ToString().Replace("-", "").Trim(), "N4", dr["NDC"].ToString().Replace("-", "").Trim());
                }
                else
                {
                    strPO1 = strPO1 + PO1(i.ToString().Trim(), dr["OrdQty"].ToString().Trim(), "VN", dr["ItemNo"].ToString().Replace("-", "").Trim(), "UI", dr["UPC"].ToString().Replace("-", "").Trim());
                }
            }

            string Isa = "";

            objISA.AuthorizationInformationQualifier = "00";
            // "<!!!BLANK>" survives the later "<BLANK>" removal (the "<" is not followed by "B")
            // and becomes ten spaces, keeping these fixed-width ISA fields filled.
            objISA.AuthorizationInformation = "<!!!BLANK>";
            objISA.SecurityInformationQualifier = "00";
            objISA.SecurityInformation = "<!!!BLANK>";

            objISA.InterchangeIDQualifierSender = dtSetting.Rows[0]["SenderISAQualifier"].ToString().Trim();
            // Sender and receiver IDs go through AddStringToRight with width 15 and a space, the
            // fixed length the ISA segment uses for these IDs.
            objISA.InterchangeSenderID = ClsGeneral.AddStringToRight(dtSetting.Rows[0]["SenderISAID"].ToString().Trim(), 15, " ");
            objISA.InterchangeIDQualifierReceiver = dtSetting.Rows[0]["VendorISAQualifier"].ToString().Trim();
            objISA.InterchangeReceiverID = ClsGeneral.AddStringToRight(dtSetting.Rows[0]["VendorISAID"].ToString().Trim(), 15, " ");
            objISA.InterchangeDate = CurrentDate.ToString("yyMMdd");
            objISA.InterchangeTime = CurrentDate.ToString("HHmm");
            objISA.InterchangeControlStandardsIdentifier = "U";
            objISA.InterchangeControlVersionNumber = "00401";
            // Takes the remainder before Math.Abs so the value lies strictly between -999999999
            // and 999999999 and Abs cannot overflow. For example -1234567890123 gives -567890123,
            // then "567890123", and 42 gives "000000042" through the D9 padding.
            string controlNo = Math.Abs(GenerateUniqueIntegerID() % 1000000000).ToString("D9");
            // The same nine-digit number is reused for GS06, GE02 and IEA02, so envelope headers
            // and trailers always match.
            objISA.InterchangeControlNumber = controlNo;
            objISA.AcknowledgmentRequested = "1";
            // Only an exact "1" after trimming marks production (P); any other value, including
            // blank, sends a test interchange (T).
            if (dtSetting.Rows[0]["islive"].ToString().Trim() == "1")
            {
                objISA.UsageIndicator = "P";
            }
            else
            {
                objISA.UsageIndicator = "T";
            }
            // Written into the ISA as the component separator; the constructor's
            // _ComponentSeperator property is not involved.
            objISA.ComponentElementSeperator = "|";
            Isa = objISA.GetSegment(objISA.GetType());
            string Gs = "";
            objGS.FunctionalIdentifierCode = "PO";
            objGS.ApplicationSendersCode = dtSetting.Rows[0]["SenderISAID"].ToString().Trim();
            objGS.ApplicationReceiversCode = dtSetting.Rows[0]["VendorISAID"].ToString().Trim();
            // GS uses an 8-digit date while ISA uses 6 digits, both taken from the same
            // CurrentDate.
            objGS.Date = CurrentDate.ToString("yyyyMMdd");
            objGS.Time = CurrentDate.ToString("HHmm");
            objGS.GroupControlNumber = controlNo;
            objGS.ResponsibleAgencyCode = "X";
            objGS.VersionReleaseIndustryIdentifierCode = "004010";
            Gs = objGS.GetSegment(objGS.GetType());

            // The SE count is rows + 5: one PO1 per row plus ST, BEG, N1, CTT and SE itself. With
            // 3 rows that is "8". CTT carries the raw row count, here "3". The transaction set
            // control number "0001" must match between ST and SE.
            _String = Isa + Gs + ST("0001") + BEG(orderNO, CurrentDate.ToString("yyyyMMdd")) + N1(dtSetting.Rows[0]["N1Qualifier"].ToString().Trim(), dtPhmDetails.Rows[0]["Name"].ToString().Trim(), "91", dtSetting.Rows[0]["CustomerAccountNumber"].ToString().Trim()) + strPO1 + CTT(dt.Rows.Count.ToString().Trim()) + SE((dt.Rows.Count + 5).ToString().Trim(), "0001") + GE(controlNo) + IEA(controlNo);
                      

            // Empty optional elements are removed entirely, while the ISA placeholders become
            // spaces; GetSegment output must therefore carry these exact marker strings.
            return _String.Replace("<BLANK>", "").Replace("<!!!BLANK>","          ");
        }

        public string ST(string TranscationSetControlNumber)
        {
            string _String = "";

            // Fixes the transaction set to 850, so every document built through ST is a purchase
            // order.
            objST.TranscationSetIdentifiercode = "850";
            objST.TranscationSetControlNumber = TranscationSetControlNumber;

            _String = objST.GetSegment(objST.GetType());
            return (_String);
        }

        public string BEG(string PurchaseOrderNo, string date)
        {
            string _String = "";
            // Order numbers longer than 22 characters are truncated before being stored.
            if (PurchaseOrderNo.Length > 22) PurchaseOrderNo = PurchaseOrderNo.Substring(0, 22);
            // Purpose "00" and type "NE" are fixed; all other BEG elements are emitted empty.
            objBEG.TranscationSetPurposeCode = "00";
            objBEG.PurchaseOrderTypeCode = "NE";
            objBEG.PurchaseOrderNumber = PurchaseOrderNo;
            objBEG.ReleaseNumner = "<BLANK>";
            objBEG.Date = date;
            objBEG.ContractNumber = "<BLANK>";
            objBEG.AcknowledgmentType = "<BLANK>";
            objBEG.InvoiceTypeCode = "<BLANK>";
            objBEG.ContractTypeCode = "<BLANK>";
            objBEG.PurchaseCategory = "<BLANK>";
            objBEG.SecurityLevelCode = "<BLANK>";
            objBEG.TranscationTypeCode = "<BLANK>";
            _String = objBEG.GetSegment(objBEG.GetType());

            return (_String);
        }

        public string REF(string ReferenceIdentificationQualifier, string ReferenceIdentification)
        {
            string _String = "";
            objREF.ReferenceIdentificationQualifier = ReferenceIdentificationQualifier;
            objREF.ReferenceIdentification = ReferenceIdentification;
            objREF.Description = "<BLANK>";
            objREF.ReferenceIdentifier = "<BLANK>";
            _String = objREF.GetSegment(objREF.GetType());
            return (_String);
        }

        public string ITD()
        {
            string _String = "";

            // Every value is a constant, so each call produces the same payment terms segment.
            objITD.TermsTypeCode = "01";
            objITD.TermsBasisDateCode = "3";
            objITD.TermsDiscountPercent = "0.000";
            objITD.TermsDiscountDaysDue = "15";
            objITD.TermsNetDays = "16";
            objITD.Description = "1/15 NET 30";
            _String = objITD.GetSegment(objITD.GetType());

            return (_String);
        }

        public string DTM(string Date)
        {
            string _String = "";

            // Qualifier is fixed at "002"; only the date varies between calls.
            objDTM.DateTimeQualifier = "002";
            objDTM.Date = Date;
            objDTM.Time = "<BLANK>";
            objDTM.TimeCode = "<BLANK>";
            objDTM.DateTimePeriodFormatQualifier = "<BLANK>";
            objDTM.DateTimePeriod = "<BLANK>";

            _String = objDTM.GetSegment(objDTM.GetType());
            return (_String);
        }

        public string N1(string EntityIdentifierCode, string Name, string IdentificationCodeQualifier, string IdentificationCode)
        {
            string _String = "";
            // An empty entity code defaults to "BY", and names longer than 60 characters are cut
            // to 60.
            if (EntityIdentifierCode == "") EntityIdentifierCode = "BY";
            if (Name.Length > 60) Name = Name.Substring(0, 60);
            objN1.EntityIdentifierCode = EntityIdentifierCode;
            objN1.Name = Name;
            objN1.IdentificationCodeQualifier = IdentificationCodeQualifier;
            objN1.IdentificationCode = IdentificationCode;
            objN1.EntityRelationshipCode = "<BLANK>";

            _String = objN1.GetSegment(objN1.GetType());

            return (_String);
        }

        public string N3(string AddressInformation)
        {
            string _String = "";

            objN3.AddressInformation = AddressInformation;

            _String = objN3.GetSegment(objN3.GetType());
            return (_String);
        }

        public string N4(string CityName, string StateCode, string PostalCode)
        {
            string _String = "";

            objN4.CityName = CityName;
            objN4.StateOrProvinceCode = StateCode;
            objN4.PostalCode = PostalCode;

            _String = objN4.GetSegment(objN4.GetType());
            return (_String);
        }

        /// <summary>
        /// The vendor qualifier and item number fill the first qualifier/ID pair, and the second
        /// pair (fields 08 and 09) carries the NDC or UPC. Unit of measure and price are always
        /// emitted empty.
        /// </summary>
        public string PO1(string AssignedIdentification, string QtyOrdered, string VendorServiceIDQualifier, string ItemNo, string ProductServiceIDQualifier, string ProductServiceId)
        {
            string _String = "";
            objPO1.AssignedIdentification = AssignedIdentification;
            objPO1.QuantityOrdered = QtyOrdered;
            objPO1.UnitORBasisForMesurmentCode = "<BLANK>";
            objPO1.UnitPrice = "<BLANK>";
            objPO1.BasisOfUnitPriceCode = "<BLANK>";
            objPO1.ProductServiceIDQualifier = VendorServiceIDQualifier;
            objPO1.ProductServiceID = ItemNo;
            objPO1.ProductServiceIDQualifier08 = ProductServiceIDQualifier;
            objPO1.ProductServiceID09 = ProductServiceId;
            _String = objPO1.GetSegment(objPO1.GetType());

            return (_String);
        }


        public string PID(string Description)
        {
            string _String = "";

            // Description type is fixed at "F"; only the free-form description varies.
            objPID.ItemDescriptionType = "F";
            objPID.ProductProcessCharacteristicCode = "<BLANK>";
            objPID.AgencyQualifierCode = "<BLANK>";
            objPID.ProductDescriptionCode = "<BLANK>";
            objPID.Description = Description;
            objPID.SurfaceLayerPositionCode = "<BLANK>";
            objPID.SourceSubqulifier = "<BLANK>";
            objPID.YesNoConditionORReasonCode = "<BLANK>";
            objPID.LanguageCode = "<BLANK>";
            _String = objPID.GetSegment(objPID.GetType());

            return (_String);
        }

        public string PO4(string Pack, string Size, string UnitOrBasisForMeasurmentCode)
        {
            string _String = "";

            // Only pack, size and unit code vary; every other PO4 element is emitted empty.
            objPO4.Pack = Pack;
            objPO4.Size = Size;
            objPO4.UnitOrBasisForMeasurmentCode = UnitOrBasisForMeasurmentCode;
            objPO4.PackagingCode = "<BLANK>";
            objPO4.WeightQualifier = "<BLANK>";
            objPO4.GrossWeightPerPack = "<BLANK>";
            objPO4.GrossVolumePerPack = "<BLANK>";
            objPO4.Length = "<BLANK>";
            objPO4.Width = "<BLANK>";
            objPO4.Height = "<BLANK>";
            objPO4.InnerPack = "<BLANK>";
            objPO4.SurfaceLayerPositionCode = "<BLANK>";
            objPO4.AssignedIdentification = "<BLANK>";
            objPO4.Number = "<BLANK>";

            _String = objPO4.GetSegment(objPO4.GetType());
            return (_String);
        }

        public string CTT(string NoOfLineItems)
        {
            string _String = "";

            // Receives the line count as text; the caller passes dt.Rows.Count, which equals the
            // number of PO1 segments produced.
            objCTT.NumberOfLineItems = NoOfLineItems;
            objCTT.HashTotal = "<BLANK>";
            objCTT.Weight = "<BLANK>";
            objCTT.UnitOrBasisForMeasurmentCode = "<BLANK>";
            objCTT.Volume = "<BLANK>";
            objCTT.UnitOrBasisForMeasurmentCode = "<BLANK>";
            objCTT.Description = "<BLANK>";

            _String = objCTT.GetSegment(objCTT.GetType());

            return (_String);
        }

        public string SE(string NoOfIncludedSeg, string TransactionSetControlNo)
        {
            string _String = "";

            objSE.NumberOfIncludedSegments = NoOfIncludedSeg;
            objSE.TransactionSetControlNumber = TransactionSetControlNo;

            _String = objSE.GetSegment(objSE.GetType());
            return (_String);
        }

        public string GE(string GroupControlNumber)
        {
            string _String = "";

            // Always reports one transaction set, matching the single ST/SE pair that
            // GeneratePurchaseOrderRequest emits.
            objGE.NumberOfTranscationSetsIncluded = "1";
            objGE.GroupControlNumber = GroupControlNumber;

            _String = objGE.GetSegment(objGE.GetType());
            return (_String);
        }

        public string IEA(string InterchangeControlNumber)
        {
            string _String = "";

            // Always reports one functional group, matching the single GS/GE pair.
            objIEA.NumberOfIncludedFunctionalGroup = "1";
            objIEA.InterchangeControlNumber = InterchangeControlNumber;

            _String = objIEA.GetSegment(objIEA.GetType());

            return (_String);
        }

        #endregion

        #region 845

        public string CSH()
        {
            string _String = "";

            // Only the sales requirement code "Y" is set; every other element is emitted empty.
            objCSH.SalesRequirementCode = "Y";
            objCSH.ActionCode = "<BLANK>";
            objCSH.Amount = "<BLANK>";
            objCSH.AccountNumber = "<BLANK>";
            objCSH.Date = "<BLANK>";
            objCSH.AgencyQualifierCode = "<BLANK>";
            objCSH.SpecialServicesCode = "<BLANK>";
            objCSH.ProductServicesSubstitutionCode = "<BLANK>";
            objCSH.Percent = "<BLANK>";
            objCSH.PercentQualifier = "<BLANK>";

            _String = objCSH.GetSegment(objCSH.GetType());
            return (_String);
        }

        public string SI(string ServiceCharacteristicsQualifier, string Product_Service_Id)
        {
            string _String = "";

            // Agency "SP" and qualifier "L4" are written as constants, and only Product_Service_Id
            // comes from the arguments.
            objSI.AgencyQualifierCode = "SP";
            objSI.ServiceCharacteristicsQualifier = "L4";
            objSI.ProductServiceID = Product_Service_Id;

            _String = objSI.GetSegment(objSI.GetType());
            return (_String);
        }

        public string CTP(string priceIdentifierCode, string UnitPrice, string PriceMultiplierQualifier, string Multiplier)
        {
            string _String = "";

            // Price identifier "CHG" and multiplier qualifier "CSD" are written as constants; unit
            // price and multiplier come from the arguments.
            objCTP.ClassOfTradeCode = "<BLANK>";
            objCTP.priceIdentifierCode = "CHG";
            objCTP.UnitPrice = UnitPrice;
            objCTP.Quantity = "<BLANK>";
            objCTP.compositeUnitOfMesure = "<BLANK>";
            objCTP.priceMultiplierQualifier = "CSD";
            objCTP.MultiPlier = Multiplier;
            objCTP.MonetryAmount = "<BLANK>";
            objCTP.BasisOfUnitPriceCode = "<BLANK>";
            objCTP.ConditionValue = "<BLANK>";
            objCTP.MultiplePriceQuantity = "<BLANK>";

            _String = objCTP.GetSegment(objCTP.GetType());
            return (_String);
        }

        #endregion

        #region Common Methods

        public string FormatDate(DateTime Date)
        {
            // Builds year, month and day separately, each passed to AddStringToLeft with a width
            // of 4 or 2 and a "0" fill, giving a yyyyMMdd string.
            return (_General.AddStringToLeft(Date.Year.ToString(), 4, "0") + _General.AddStringToLeft(Date.Month.ToString(), 2, "0") + _General.AddStringToLeft(Date.Day.ToString(), 2, "0"));
        }

        public string FormatTime(DateTime Date)
        {
            // Same approach for hour, minute and second, each with width 2, giving HHmmss.
            return (_General.AddStringToLeft(Date.Hour.ToString(), 2, "0") + _General.AddStringToLeft(Date.Minute.ToString(), 2, "0") + _General.AddStringToLeft(Date.Second.ToString(), 2, "0"));
        }

        public long GenerateUniqueIntegerID()
        {
            // Reads the first 8 of the GUID's 16 bytes as a signed long, so the result can be
            // negative; callers must handle the sign, as the ISA control number does.
            byte[] data = Guid.NewGuid().ToByteArray();
            return BitConverter.ToInt64(data, 0);
        }

        public string GenerateUniqueStringId()
        {
            // Also overwrites CurrentDate, so documents built after this call use the newer server
            // time in ISA and GS.
            CurrentDate = gen.ServerDate();
            try
            {
                long i = 1;
                foreach (byte b in Guid.NewGuid().ToByteArray())
                {
                    // The product of all 16 (byte + 1) factors exceeds a long and wraps in the
                    // default unchecked context. The result is an arbitrary 64-bit value rather
                    // than a true product.
                    i *= ((int)b + 1);
                }
                // Formatted as lowercase hex of the 64-bit difference; any exception in the block
                // returns null instead of an ID.
                return string.Format("{0:x}", i - CurrentDate.Ticks);
            }
            catch { return null; }
        }

        public string EncodeTo64(string toEncode)
        {
            // Encodes as UTF-8 before Base64; a null input throws when ToCharArray is called.
            byte[] toEncodeAsBytes = System.Text.Encoding.UTF8.GetBytes(toEncode.ToCharArray());
            string returnValue = System.Convert.ToBase64String(toEncodeAsBytes);

            return returnValue;
        }

        public string DecodeFrom64(string encodedData)
        {
            // Input that is not valid Base64 throws a FormatException, which is not caught here.
            byte[] encodedDataAsBytes = System.Convert.FromBase64String(encodedData);
            string returnValue = System.Text.Encoding.UTF8.GetString(encodedDataAsBytes);

            return returnValue;
        }

        public string CheckField(string field)
        {
            // Whitespace-only or empty input returns four spaces rather than an empty string;
            // non-blank input is returned trimmed, and a null field throws.
            if (field.Trim() != "")
            {
                return field.Trim();
            }
            return "    ";

        }

        #endregion

    }
}
