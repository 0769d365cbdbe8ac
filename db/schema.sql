-- The pharmacy system's database as far as the parts' jobs read and write it (SQL Server T-SQL; batches end with GO).

CREATE TABLE rx_master (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Code varchar(100) NULL,
    TransmitCode varchar(10) NULL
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
    Phone varchar(20) NULL,
    NPI varchar(10) NULL,
    NCPDP varchar(10) NULL,
    ContactName varchar(100) NULL,
    State_License_DPS varchar(50) NULL
)
GO

CREATE TABLE rx_user (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    State_License varchar(50) NULL
)
GO

CREATE TABLE rx_patient (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    LName varchar(50) NULL,
    FName varchar(50) NULL,
    Address varchar(100) NULL,
    City varchar(50) NULL,
    State bigint NULL,
    Zip varchar(10) NULL,
    Phone varchar(20) NULL,
    DOB datetime NULL,
    Gender bigint NULL,
    SocialSecurityNo varchar(20) NULL,
    PatientIDQaulifier bigint NULL,
    LocationCode bigint NULL,
    Pickingup_IdQualifier varchar(10) NULL,
    Pickingup_PatientID varchar(50) NULL,
    Pickingup_Relationship varchar(10) NULL,
    Pickingup_Identifier varchar(10) NULL
)
GO

CREATE TABLE rx_prescriber (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    LName varchar(50) NULL,
    FName varchar(50) NULL,
    NPI varchar(10) NULL,
    DEA_Number varchar(20) NULL,
    State_License varchar(50) NULL,
    Office_Phone varchar(20) NULL,
    Address varchar(100) NULL,
    City varchar(50) NULL,
    State bigint NULL,
    Zip varchar(10) NULL
)
GO

CREATE TABLE rx_drug (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    NDC_ProductID varchar(20) NULL,
    Control_Class varchar(5) NULL,
    Unit_Of_Measure bigint NULL,
    Compound_Drug int NULL
)
GO

CREATE TABLE rx_insurance (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PlanName varchar(100) NULL,
    IsWorkmen int NULL
)
GO

CREATE TABLE rx_process (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RxPrintID varchar(20) NULL,
    PatientID bigint NULL,
    DrugID bigint NULL,
    PrescriberID bigint NULL,
    Plan_ID bigint NULL,
    RxStatus int NULL,
    PendingStatus int NULL,
    Written_Date datetime NULL,
    Fill_Date datetime NULL,
    RxRefillID int NULL,
    Refills int NULL,
    QtyFilled decimal(18,3) NULL,
    Days int NULL,
    Rx_Origin bigint NULL,
    PickupDate datetime NULL,
    Triplicate varchar(20) NULL,
    AutoGenerateClaimResponse bit NULL,
    PMPIndicator int NULL,
    CreatedBy bigint NULL,
    SurescriptMsgID varchar(50) NULL,
    SurescriptOrderNo varchar(50) NULL
)
GO

CREATE TABLE Rx_PartialFillHistory (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RxID bigint NULL,
    IsPartialCompleted bit NULL
)
GO

CREATE TABLE Rx_Drugcmddtl (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RefRecordID bigint NULL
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
    CCTo varchar(100) NULL
)
GO

-- One row a prescription fill, with its patient, drug, prescriber and plan.
CREATE VIEW RXv_Process AS
SELECT r.RecordID, r.RxPrintID, r.PatientID, r.DrugID, r.RxStatus, r.PendingStatus, r.Written_Date, r.Fill_Date,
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

CREATE VIEW RXV_RxProcessing AS
SELECT * FROM RXv_Process
GO

CREATE VIEW RXV_RxProcessingHistory AS
SELECT * FROM RXv_Process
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
