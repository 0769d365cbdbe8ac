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
    Phone varchar(20) NULL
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
    emarid bigint NULL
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
    State_License varchar(20) NULL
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
    AlternatePhysician bigint NULL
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
    GroupNo varchar(20) NULL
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
    CompoundTotalMin varchar(10) NULL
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
    QtyFilled decimal(10,3) NULL,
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
    Other_cov_Code bigint NULL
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
    QtyFilled decimal(10,3) NULL,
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
    Lot varchar(20) NULL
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
    MedicadId varchar(20) NULL
)
GO

-- One row per Rx fill with its patient, plan, insurer and drug, as the claim builder reads it.
CREATE VIEW RXV_RxProcessing AS
SELECT p.RecordID, p.RxGroupID, p.RxPrintID, p.RxRefillID, p.PatientID, p.PrescriberId, p.DrugId, p.InsurancePlanId, p.NursingID,
    p.Fill_date, p.QtyFilled, p.IsRefill, p.Days, p.SSC, p.DAW, p.PrescriberIDReference, p.UnlistedCompound, p.Prior_Auth_Type,
    p.IntermediateAuthTypeID, p.IntermediateAuthId, p.Cost, p.Markup, p.Fee, p.SSfee, p.AdjudicationDate,
    pt.FName, pt.LName, pt.DOB, pt.Gender, pt.SocialSecurityNo,
    ip.GroupNo, ip.CardID, ip.PersonCode, ip.Relation, ip.MedicadId,
    i.Plan_Bin, i.MedicaidAgencyNo, d.NDC_ProductID
FROM rx_process p
LEFT JOIN rx_patient pt ON pt.RecordID = p.PatientID
LEFT JOIN rx_insuranceplan ip ON ip.RecordID = p.InsurancePlanId
LEFT JOIN rx_insurance i ON i.RecordID = ip.Plan_ID
LEFT JOIN rx_drug d ON d.RecordID = p.DrugId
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

CREATE TABLE rx_drugcmddtl (RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY, RefRecordID bigint NULL)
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
