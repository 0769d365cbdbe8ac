-- The pharmacy system's database as far as the parts' jobs read and write it (SQL Server T-SQL; batches end with GO).

CREATE TABLE rx_master (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Code varchar(100) NULL,
    TransmitCode varchar(20) NULL,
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
    NCPDP varchar(20) NULL
)
GO

-- 005 ClaimProcess: the Rx fills, patients, plans and insurers that its claims, reversals and eligibility requests read.
CREATE TABLE rx_patient (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    FName varchar(50) NULL,
    LName varchar(50) NULL,
    DOB datetime NULL,
    Gender bigint NULL,
    SocialSecurityNo varchar(20) NULL,
    Address varchar(100) NULL,
    Addressline2 varchar(100) NULL,
    City varchar(50) NULL,
    State bigint NULL,
    ZIP varchar(10) NULL
)
GO

CREATE TABLE rx_insurance (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Plan_Bin varchar(10) NULL,
    Software_Vendor_Id varchar(10) NULL,
    Processor_Control varchar(20) NULL,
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

CREATE TABLE rx_prescriber (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    State_License varchar(20) NULL,
    NPI varchar(10) NULL,
    DEA_Number varchar(20) NULL
)
GO

CREATE TABLE rx_drug (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    NDC_ProductID varchar(20) NULL,
    CompoundTime varchar(5) NULL,
    Intervention_Exception_Code bigint NULL,
    CompoundTotalMin varchar(10) NULL
)
GO

CREATE TABLE rx_process (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RxGroupID varchar(20) NULL,
    RxPrintID varchar(20) NULL,
    rxsearchid varchar(20) NULL,
    RxRefillID varchar(5) NULL,
    ParentRxID bigint NULL,
    PatientID bigint NULL,
    PrescriberId bigint NULL,
    DrugId bigint NULL,
    InsurancePlanId bigint NULL,
    NursingID bigint NULL,
    Fill_date datetime NULL,
    QtyFilled decimal(10,3) NULL,
    IsRefill int NULL,
    Days int NULL,
    SSC bigint NULL,
    DAW bigint NULL,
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

-- Rows the claim builder selects with nothing read from them.
CREATE TABLE rx_rxother (RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY, Rxid bigint NULL)
GO
CREATE TABLE rx_rxpricing (RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY, Rxid bigint NULL)
GO
CREATE TABLE rx_employer (RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY, PatientID bigint NULL)
GO
CREATE TABLE rx_processdurcodes (RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY, RxID bigint NULL)
GO
CREATE TABLE rx_rxdigcode (RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY, RxID bigint NULL)
GO
CREATE TABLE rx_nursinghome (RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY)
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
