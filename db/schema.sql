-- The pharmacy system's database as far as the parts' jobs read and write it (SQL Server T-SQL; batches end with GO).

CREATE TABLE rx_master (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Code varchar(100) NULL,
    TransmitCode varchar(20) NULL,
    SortColumn1 varchar(50) NULL,
    Description varchar(100) NULL,
    Type varchar(50) NULL
)
GO

CREATE TABLE rx_pharmacy (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Name varchar(100) NULL,
    DEA varchar(20) NULL,
    Address varchar(100) NULL,
    City varchar(50) NULL,
    State bigint NULL,
    Zip varchar(10) NULL,
    NCPDP varchar(10) NULL,
    NPI varchar(10) NULL,
    Phone varchar(20) NULL,
    ContactName varchar(100) NULL,
    State_License_DPS varchar(50) NULL,
    Fax varchar(20) NULL,
    StoreNumber varchar(20) NULL
)
GO

CREATE TABLE rx_Emar (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    TransmitName varchar(50) NULL
)
GO

CREATE TABLE rx_nursinghome (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Nursing_HomeName varchar(100) NULL,
    refemarID varchar(50) NULL,
    emarid bigint NULL,
    Address1 varchar(100) NULL,
    Address2 varchar(100) NULL,
    City varchar(50) NULL,
    State bigint NULL,
    Zip varchar(10) NULL,
    Phone varchar(20) NULL
)
GO

CREATE TABLE rx_prescriber (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PrescriberName varchar(100) NULL,
    LName varchar(50) NULL,
    FName varchar(50) NULL,
    MName varchar(50) NULL,
    NPI varchar(10) NULL,
    DEA_Number varchar(20) NULL,
    State_License varchar(20) NULL,
    Office_Phone varchar(20) NULL,
    Address varchar(100) NULL,
    City varchar(50) NULL,
    State bigint NULL,
    Zip varchar(10) NULL,
    Sure_Scripts_SPI varchar(20) NULL,
    AddressLine2 varchar(100) NULL,
    Fax_Phone varchar(20) NULL,
    Clinic_Name varchar(100) NULL,
    AssPresciber varchar(100) NULL
)
GO

CREATE TABLE rx_patient (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    LName varchar(50) NULL,
    FName varchar(50) NULL,
    MName varchar(50) NULL,
    DOB datetime NULL,
    Gender bigint NULL,
    Address varchar(100) NULL,
    AddressLine2 varchar(100) NULL,
    City varchar(50) NULL,
    State bigint NULL,
    Zip varchar(10) NULL,
    Phone varchar(20) NULL,
    Work_Phone varchar(20) NULL,
    MaritalStatus bigint NULL,
    SocialSecNo varchar(20) NULL,
    PatientIDQaulifier bigint NULL,
    socialsecurityno varchar(20) NULL,
    DiagnosisCode1 varchar(100) NULL,
    NursingID bigint NULL,
    NHWing varchar(50) NULL,
    FloorNo varchar(10) NULL,
    RoomNo varchar(10) NULL,
    BedNo varchar(10) NULL,
    AdmissionDate datetime NULL,
    Diet varchar(100) NULL,
    AttendingPhysician bigint NULL,
    AlternatePhysician bigint NULL,
    LocationCode bigint NULL,
    Pickingup_IdQualifier varchar(10) NULL,
    Pickingup_PatientID varchar(50) NULL,
    Pickingup_Relationship varchar(10) NULL,
    Pickingup_Identifier varchar(10) NULL,
    Cell_Phone varchar(20) NULL,
    IsPrintOnMar int NULL,
    Delivery int NULL,
    ChargeAccount int NULL,
    RefiilRemind int NULL,
    MarTimingFormat int NULL,
    LabelLanguage varchar(20) NULL,
    Residence varchar(20) NULL,
    LongRemark varchar(500) NULL
)
GO

-- RecordID is the patient's, one row per earlier nursing-home stay.
CREATE TABLE RX_Patient_History (
    RecordID bigint NULL,
    NursingID bigint NULL,
    emarid bigint NULL
)
GO

CREATE TABLE rx_insurance (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    plancode varchar(20) NULL,
    Plan_bin varchar(10) NULL,
    Processor_Control varchar(20) NULL,
    Software_Vendor_Id varchar(10) NULL,
    ODBPlan int NULL,
    VERSIONNUMBER varchar(2) NULL,
    ProviderSoftwareVersion varchar(2) NULL,
    ActiveDeviceId varchar(8) NULL,
    MedicaidSubrogationInternalControlNo varchar(30) NULL,
    MedicaidAgencyNo varchar(20) NULL,
    Provider_ID_Qualifier bigint NULL,
    CarrierId varchar(10) NULL,
    GroupNo varchar(20) NULL,
    PlanName varchar(100) NULL,
    IsWorkmen int NULL
)
GO

CREATE TABLE rx_drug (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Drug_Name varchar(100) NULL,
    BrandDrugName varchar(100) NULL,
    NDC_ProductID varchar(15) NULL,
    DrugStrength varchar(20) NULL,
    DrugDosageForm varchar(50) NULL,
    Unit_Of_Measure bigint NULL,
    Manufacturer varchar(100) NULL,
    Pkg_Size varchar(20) NULL,
    CompoundTime varchar(5) NULL,
    Intervention_Exception_Code bigint NULL,
    CompoundTotalMin varchar(10) NULL,
    Control_Class varchar(5) NULL,
    Compound_Drug int NULL,
    SupplyItem int NULL,
    UPC varchar(20) NULL
)
GO

CREATE TABLE Lexi_ALLERGY_CLASS (
    allergy_class_id bigint NOT NULL PRIMARY KEY,
    Search_name varchar(100) NULL
)
GO

-- alergytype: 1 an allergy class, 2 a drug (alergyid names the row), 3 free text.
CREATE TABLE Rx_PatientAlergyMaster (
    PatientID bigint NULL,
    AlergyType int NULL,
    AlergyID bigint NULL,
    AlergyText varchar(100) NULL
)
GO

CREATE TABLE rx_process (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RxGroupID varchar(20) NULL,
    ParentRxID bigint NULL,
    SameDataFromRxID bigint NULL,
    RxPrintID varchar(20) NULL,
    PatientID bigint NULL,
    DrugID bigint NULL,
    PrescriberID bigint NULL,
    emarid bigint NULL,
    Fill_Date datetime NULL,
    DiscontinueDate datetime NULL,
    QtyFilled decimal(10,2) NULL,
    Refills int NULL,
    Days int NULL,
    DAW bigint NULL,
    Siginfo varchar(500) NULL,
    IsPRN int NULL,
    PrnType varchar(100) NULL,
    IsOtherTime int NULL,
    Timings varchar(200) NULL,
    MarTextTiming int NULL,
    DispillQty varchar(100) NULL,
    Barcode varchar(50) NULL,
    Lot varchar(20) NULL,
    rxsearchid varchar(20) NULL,
    RxRefillID varchar(5) NULL,
    InsurancePlanId bigint NULL,
    NursingID bigint NULL,
    IsRefill int NULL,
    SSC bigint NULL,
    PrescriberIDReference bigint NULL,
    UnlistedCompound bigint NULL,
    Prior_Auth_Type bigint NULL,
    IntermediateAuthTypeID bigint NULL,
    IntermediateAuthId varchar(20) NULL,
    Cost decimal(10,2) NULL,
    Markup decimal(10,2) NULL,
    Fee decimal(10,2) NULL,
    SSfee decimal(10,2) NULL,
    AdjudicationDate datetime NULL,
    Other_cov_Code bigint NULL,
    Plan_ID bigint NULL,
    RxStatus int NULL,
    PendingStatus int NULL,
    Written_Date datetime NULL,
    Rx_Origin bigint NULL,
    PickupDate datetime NULL,
    Triplicate varchar(20) NULL,
    AutoGenerateClaimResponse bit NULL,
    PMPIndicator int NULL,
    CreatedBy bigint NULL,
    SurescriptMsgID varchar(50) NULL,
    SurescriptOrderNo varchar(50) NULL,
    OrderedQty decimal(10,2) NULL,
    PrintOnMar int NULL,
    IsTreatment int NULL,
    Prior_Auth varchar(20) NULL,
    -- An Rx transferred out to another pharmacy: the flag, the pharmacy (TransferPharmacy), the remark and user, the last do-not-fill fill of its chain.
    IsTransferOut int NULL,
    TransferPharmacyID bigint NULL,
    TransferRemark varchar(200) NULL,
    TransferUserID bigint NULL,
    LastUpdateRxProcessID bigint NULL
)
GO

-- One row per change of an Rx; RecordID is the Rx (rx_process.RecordID).
CREATE TABLE rx_history (
    TransID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RecordID bigint NULL,
    RxGroupID varchar(20) NULL,
    ParentRxID bigint NULL,
    SameDataFromRxID bigint NULL,
    PatientID bigint NULL,
    DrugID bigint NULL,
    PrescriberID bigint NULL,
    emarid bigint NULL,
    Fill_Date datetime NULL,
    DiscontinueDate datetime NULL,
    QtyFilled decimal(10,2) NULL,
    Refills int NULL,
    Days int NULL,
    DAW bigint NULL,
    Siginfo varchar(500) NULL,
    IsPRN int NULL,
    PrnType varchar(100) NULL,
    IsOtherTime int NULL,
    Timings varchar(200) NULL,
    MarTextTiming int NULL,
    DispillQty varchar(100) NULL,
    Barcode varchar(50) NULL,
    Lot varchar(20) NULL,
    RxPrintID varchar(20) NULL,
    PendingStatus int NULL,
    Written_Date datetime NULL,
    RxRefillID varchar(5) NULL,
    Rx_Origin bigint NULL,
    PickupDate datetime NULL,
    AutoGenerateClaimResponse bit NULL,
    Plan_ID bigint NULL
)
GO

CREATE TABLE rx_rxother (
    RxID bigint NOT NULL PRIMARY KEY,
    OtherTimeFormat int NULL,
    OtherTimeInfo varchar(20) NULL,
    OtherTimeQty varchar(20) NULL,
    OtherTimeStartDate datetime NULL
)
GO

CREATE TABLE Rx_SplitSig (
    RxID bigint NOT NULL PRIMARY KEY,
    Active bit NULL,
    Sig1 varchar(200) NULL,
    Sig1Time varchar(100) NULL,
    Qty1 varchar(20) NULL,
    SigCode1 varchar(20) NULL,
    StartDate1 datetime NULL,
    EndDate1 datetime NULL,
    Sig2 varchar(200) NULL,
    Sig2Time varchar(100) NULL,
    Qty2 varchar(20) NULL,
    SigCode2 varchar(20) NULL,
    StartDate2 datetime NULL,
    EndDate2 datetime NULL,
    Sig3 varchar(200) NULL,
    Sig3Time varchar(100) NULL,
    Qty3 varchar(20) NULL,
    SigCode3 varchar(20) NULL,
    StartDate3 datetime NULL,
    EndDate3 datetime NULL,
    Sig4 varchar(200) NULL,
    Sig4Time varchar(100) NULL,
    Qty4 varchar(20) NULL,
    SigCode4 varchar(20) NULL,
    StartDate4 datetime NULL,
    EndDate4 datetime NULL,
    Sig5 varchar(200) NULL,
    Sig5Time varchar(100) NULL,
    Qty5 varchar(20) NULL,
    SigCode5 varchar(20) NULL,
    StartDate5 datetime NULL,
    EndDate5 datetime NULL,
    Sig6 varchar(200) NULL,
    Sig6Time varchar(100) NULL,
    Qty6 varchar(20) NULL,
    SigCode6 varchar(20) NULL,
    StartDate6 datetime NULL,
    EndDate6 datetime NULL
)
GO

-- IntakeDayN: how often the Nth time of the Rx is given (0 daily ... 8 on the weekdays in daysN, 1 = MON).
CREATE TABLE Rx_DispillTiming (
    RxID bigint NOT NULL PRIMARY KEY,
    IntakeDay1 int NULL,
    IntakexxDay1 int NULL,
    IntakeDate1 datetime NULL,
    days1 varchar(20) NULL,
    IntakeDay2 int NULL,
    IntakexxDay2 int NULL,
    IntakeDate2 datetime NULL,
    days2 varchar(20) NULL,
    IntakeDay3 int NULL,
    IntakexxDay3 int NULL,
    IntakeDate3 datetime NULL,
    days3 varchar(20) NULL,
    IntakeDay4 int NULL,
    IntakexxDay4 int NULL,
    IntakeDate4 datetime NULL,
    days4 varchar(20) NULL,
    IntakeDay5 int NULL,
    IntakexxDay5 int NULL,
    IntakeDate5 datetime NULL,
    days5 varchar(20) NULL,
    IntakeDay6 int NULL,
    IntakexxDay6 int NULL,
    IntakeDate6 datetime NULL,
    days6 varchar(20) NULL
)
GO

-- Code tables of HL7; TableNo 0162 holds the routes of administration.
CREATE TABLE hl7_master (
    TableNo varchar(10) NULL,
    Code varchar(20) NULL,
    Description varchar(100) NULL,
    status bit NULL
)
GO

CREATE TABLE rx_insuranceplan (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Plan_ID bigint NULL,
    Patientid bigint NULL,
    CarrierId varchar(10) NULL,
    Cardholder_Name varchar(50) NULL,
    GroupNo varchar(20) NULL,
    CardID varchar(20) NULL,
    PersonCode varchar(3) NULL,
    Relation bigint NULL,
    CouponvalueAmount decimal(10,2) NULL,
    CouponType bigint NULL,
    CouponNumber varchar(20) NULL,
    Home_Plan varchar(10) NULL,
    PatientPlanCode varchar(20) NULL,
    MedigapID varchar(20) NULL,
    MedicadId varchar(20) NULL,
    Primaryplan varchar(10) NULL,
    Remark varchar(200) NULL,
    Status int NULL
)
GO

-- The field rules of 005's fixed-width records: one row per field that is sent, in the record's field order.
CREATE TABLE rx_claimrequestreport (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    class varchar(50) NULL,
    FieldName varchar(50) NULL,
    FieldDisplayName varchar(100) NULL,
    Length int NULL,
    Format varchar(5) NULL
)
GO

CREATE TABLE rx_rxpricing (RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY, Rxid bigint NULL)
GO

CREATE TABLE rx_employer (RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY, PatientID bigint NULL)
GO

CREATE TABLE rx_processdurcodes (RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY, RxID bigint NULL)
GO

CREATE TABLE rx_rxdigcode (RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY, RxID bigint NULL)
GO

CREATE TABLE rx_additionaldocumentation (RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY, RxID bigint NULL)
GO

CREATE TABLE rx_adddocm (RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY, AdditionalId bigint NULL)
GO

CREATE TABLE rx_drugcmddtl (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RefRecordID bigint NULL
)
GO

-- Earlier transmissions of a claim and the other payers' answers, which a secondary-payer claim reports.
CREATE TABLE rx_claimtransmission (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CreatedDate datetime NULL
)
GO

CREATE TABLE rx_cob (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RxID bigint NULL,
    ClaimTransmitID bigint NULL,
    OP_Coverage_Type bigint NULL,
    OP_ID_Qualifier bigint NULL,
    OP_Id varchar(20) NULL,
    InternalControlNo varchar(30) NULL,
    IsRejected bit NULL,
    IsReversed bit NULL
)
GO

CREATE TABLE rx_cobdetail (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    COBID bigint NULL,
    AmtPaidQualifier bigint NULL,
    OPAmountPaid decimal(10,2) NULL,
    OPResponsibilityAmtQuali bigint NULL,
    OPResponsibilityAmt decimal(10,2) NULL,
    OPRejectCode varchar(5) NULL,
    BenifitStageQualifier bigint NULL,
    BenifitStageAmt decimal(10,2) NULL
)
GO

CREATE TABLE rx_user (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    State_License varchar(50) NULL,
    FirstName varchar(50) NULL,
    LastName varchar(50) NULL
)
GO

CREATE TABLE Rx_PartialFillHistory (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RxID bigint NULL,
    IsPartialCompleted bit NULL
)
GO

CREATE TABLE Rx_DrugCmdDtlCost (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RefRecordID bigint NULL,
    DrugId bigint NULL,
    Quantity decimal(18,3) NULL,
    NDC_productID varchar(20) NULL
)
GO

CREATE TABLE pos_pos (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Pickingup_Lname varchar(50) NULL,
    Pickingup_Fname varchar(50) NULL,
    Pickingup_IdQualifier varchar(10) NULL,
    Pickingup_PatientID varchar(50) NULL,
    Pickingup_Relationship varchar(10) NULL,
    Pickingup_Identifier varchar(10) NULL
)
GO

CREATE TABLE pos_posdetail (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    POSID bigint NULL,
    RxID bigint NULL,
    ReturnStatus bit NULL
)
GO

CREATE TABLE RX_PMPProcess (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    TransControlNo varchar(100) NULL,
    RXID bigint NULL,
    RxPrintId varchar(20) NULL,
    TransHeader varchar(max) NULL,
    TransDetail varchar(max) NULL,
    TransSummary varchar(max) NULL,
    CompleteRequest varchar(max) NULL,
    Type varchar(10) NULL,
    AllRxId varchar(max) NULL,
    FromDate datetime NULL,
    ToDate datetime NULL,
    IsSent bit NULL,
    CreatedBy varchar(50) NULL,
    CreatedOn datetime NULL,
    RefTCN varchar(100) NULL,
    Response varchar(max) NULL
)
GO

CREATE TABLE RX_PhrmRxProsessing (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PMPFTPURL varchar(200) NULL,
    FTPUserName varchar(50) NULL,
    FTPPassword varchar(50) NULL,
    PMPEmail varchar(100) NULL
)
GO

CREATE TABLE RX_Miscellaneous (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    EmailFrom varchar(100) NULL,
    EmailPassword varchar(100) NULL,
    SMTPServer varchar(100) NULL,
    SMTPPort varchar(10) NULL,
    BCCTo varchar(100) NULL,
    CCTo varchar(100) NULL,
    AutoRefillUserID bigint NULL
)
GO

-- The e-prescribing network's settings: the pharmacy's mailbox.
CREATE TABLE ss_setting (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SureScriptMailboxID varchar(50) NULL
)
GO

-- The units of measure of e-prescribing messages: the code of each unit's name.
CREATE TABLE SS_UnitsOfMeasure (
    TransactionCode varchar(20) NULL,
    Definition varchar(100) NULL
)
GO

-- The pharmacies that Rx are transferred out to.
CREATE TABLE TransferPharmacy (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    NCPDP varchar(10) NULL
)
GO

-- The patient profile: one row an Rx chain (ParentRxProfileID, the first Rx of the chain) with its current Rx.
CREATE TABLE rx_patientprofile (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RxID bigint NULL,
    ParentRxProfileID bigint NULL
)
GO

-- The Rx transfer messages made for the Rx transferred out.
CREATE TABLE DaldeVio_TransferOutRxRequest (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RxID bigint NULL,
    TransferOutRecordID bigint NULL,
    ToPharmacyID bigint NULL,
    MessageID varchar(50) NULL,
    MsgType varchar(20) NULL,
    message varchar(max) NULL,
    CreatedDate datetime NULL,
    SentDate datetime NULL,
    IsSent bit NULL
)
GO

-- The billing accounts of a patient; BillingMode is an rx_master row.
CREATE TABLE rx_billing (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PatientID bigint NULL,
    PName varchar(100) NULL,
    CreditCard varchar(20) NULL,
    CvvNo varchar(5) NULL,
    Exp_Date datetime NULL,
    BillingMode bigint NULL,
    Address varchar(100) NULL,
    City varchar(50) NULL,
    State bigint NULL,
    Zip varchar(10) NULL,
    Phone varchar(20) NULL,
    EmailID varchar(100) NULL,
    Remark varchar(200) NULL,
    Status int NULL,
    Description varchar(200) NULL,
    IsPrimary int NULL
)
GO

-- The dosage forms of e-prescribing messages: the code of each form's name.
CREATE TABLE SS_DosageFormCode (
    DosageCode varchar(20) NULL,
    Definition varchar(100) NULL
)
GO

-- One row a prescription fill, with its patient, drug, prescriber and plan.
CREATE VIEW RXv_Process AS
SELECT r.RecordID, r.ParentRxID, r.RxPrintID, r.PatientID, r.DrugID, r.RxStatus, r.PendingStatus, r.Written_Date, r.Fill_Date,
    r.RxRefillID, r.Refills, r.QtyFilled, r.Days, r.Rx_Origin, r.PickupDate, r.Triplicate,
    r.AutoGenerateClaimResponse, r.PMPIndicator, r.Plan_ID,
    pt.LName, pt.FName, pt.Address, pt.City, pt.State, pt.Zip, pt.Phone, pt.DOB, pt.Gender,
    pt.SocialSecurityNo, pt.PatientIDQaulifier, pt.LocationCode,
    d.NDC_ProductID, d.Control_Class AS RxControlClass, d.Unit_Of_Measure, d.Compound_Drug,
    i.PlanName AS [Plan], i.IsWorkmen,
    p.NPI, p.DEA_Number, p.State_License, p.LName AS PrLName, p.FName AS PrFName, p.Office_Phone,
    p.Address AS PrAddress, p.City AS PrCity, p.State AS PrState, p.Zip AS PrZip
FROM rx_process r
LEFT OUTER JOIN rx_patient pt ON pt.RecordID = r.PatientID
LEFT OUTER JOIN rx_drug d ON d.RecordID = r.DrugID
LEFT OUTER JOIN rx_prescriber p ON p.RecordID = r.PrescriberID
LEFT OUTER JOIN rx_insurance i ON i.RecordID = r.Plan_ID
GO

-- One row per Rx fill: RXv_Process's columns, and the plan, insurer and prices that the claim builder reads.
CREATE VIEW RXV_RxProcessing AS
SELECT v.*, r.RxGroupID, r.PrescriberID, r.InsurancePlanId, r.NursingID, r.IsRefill, r.SSC, r.DAW, r.PrescriberIDReference,
    r.UnlistedCompound, r.Prior_Auth_Type, r.IntermediateAuthTypeID, r.IntermediateAuthId, r.Cost, r.Markup, r.Fee, r.SSfee,
    r.AdjudicationDate, ip.GroupNo, ip.CardID, ip.PersonCode, ip.Relation, ip.MedicadId, ci.Plan_Bin, ci.MedicaidAgencyNo
FROM RXv_Process v
INNER JOIN rx_process r ON r.RecordID = v.RecordID
LEFT JOIN rx_insuranceplan ip ON ip.RecordID = r.InsurancePlanId
LEFT JOIN rx_insurance ci ON ci.RecordID = ip.Plan_ID
GO

-- A deleted Rx as it last stood: the latest rx_history row of each Rx, with its patient, drug, prescriber and plan.
CREATE VIEW RXV_RxProcessingHistory AS
SELECT h.RecordID, h.RxPrintID, h.PatientID, h.DrugID, h.PendingStatus, h.Written_Date, h.Fill_Date,
    h.RxRefillID, h.Refills, h.QtyFilled, h.Days, h.Rx_Origin, h.PickupDate, h.AutoGenerateClaimResponse, h.Plan_ID,
    pt.LName, pt.FName, pt.Address, pt.City, pt.State, pt.Zip, pt.Phone, pt.DOB, pt.Gender,
    pt.SocialSecurityNo, pt.PatientIDQaulifier, pt.LocationCode,
    d.NDC_ProductID, d.Control_Class AS RxControlClass, d.Unit_Of_Measure, d.Compound_Drug,
    i.PlanName AS [Plan], i.IsWorkmen,
    p.NPI, p.DEA_Number, p.State_License, p.LName AS PrLName, p.FName AS PrFName, p.Office_Phone
FROM rx_history h
LEFT OUTER JOIN rx_patient pt ON pt.RecordID = h.PatientID
LEFT OUTER JOIN rx_drug d ON d.RecordID = h.DrugID
LEFT OUTER JOIN rx_prescriber p ON p.RecordID = h.PrescriberID
LEFT OUTER JOIN rx_insurance i ON i.RecordID = h.Plan_ID
WHERE h.TransID = (SELECT MAX(x.TransID) FROM rx_history x WHERE x.RecordID = h.RecordID)
GO

-- Logs a PMP transaction: 'PMPProcess.Add' adds one row a prescription, 'PMPProcess.Update'
-- stores the complete request on the rows of its control number.
CREATE PROCEDURE RXP_PMPProcess
    @RecordID bigint,
    @TransControlNo varchar(100),
    @RXID bigint,
    @RxPrintId varchar(20),
    @TransHeader varchar(max),
    @TransDetail varchar(max),
    @TransSummary varchar(max),
    @CompleteRequest varchar(max),
    @Type varchar(10),
    @AllRxId varchar(max),
    @FromDate datetime,
    @ToDate datetime,
    @IsSent varchar(5),
    @CreatedBy varchar(50),
    @RefTCN varchar(100),
    @func varchar(50),
    @ErrorCode bigint OUTPUT
AS
INSERT INTO RX_PMPProcess (TransControlNo, RXID, RxPrintId, TransHeader, TransDetail, TransSummary, CompleteRequest,
    Type, AllRxId, FromDate, ToDate, IsSent, CreatedBy, CreatedOn, RefTCN)
SELECT @TransControlNo, @RXID, @RxPrintId, @TransHeader, @TransDetail, @TransSummary, @CompleteRequest,
    @Type, @AllRxId, @FromDate, @ToDate, @IsSent, @CreatedBy, GETDATE(), @RefTCN
WHERE @func = 'PMPProcess.Add';
UPDATE RX_PMPProcess SET CompleteRequest = @CompleteRequest
WHERE TransControlNo = @TransControlNo AND @func = 'PMPProcess.Update';
SET @ErrorCode = 0;
GO

-- The quantity of an Rx chain not yet used: the quantity of its first Rx times its fills (refills and the first),
-- less the quantity of every row of the chain (fills, do-not-fill fills, transfers out).
CREATE PROCEDURE RXP_RefillQtyAllowed
    @ParentRxID bigint
AS
SELECT p.OrderedQty * (ISNULL(p.Refills, 0) + 1) - ISNULL((SELECT SUM(c.QtyFilled) FROM rx_process c WHERE c.ParentRxID = p.RecordID), 0) AS TotalQTYRem
FROM rx_process p WHERE p.RecordID = @ParentRxID;
GO
