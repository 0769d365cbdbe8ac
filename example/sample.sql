-- The example's sample data (T-SQL; batches end with GO).
INSERT INTO rx_master (RecordID, Code) VALUES (5, 'NY');
INSERT INTO rx_pharmacy (Name, DEA, Address, City, State, Zip) VALUES ('Main Street Pharmacy', 'AB1234563', '1 Main St', 'Albany', 5, '12207');
GO
-- 006 ZenreNor: a patient in a nursing home whose eMAR is QUICKMAR, with one Rx.
UPDATE rx_pharmacy SET NCPDP = '3312345', NPI = '1112223330', Phone = '518-555-0100';
UPDATE rx_master SET TransmitCode = 'NY' WHERE RecordID = 5;
INSERT INTO rx_master (RecordID, Code, SortColumn1) VALUES (1201, 'TABLET', 'TAB');
INSERT INTO rx_Emar (TransmitName) VALUES ('QUICKMAR');
INSERT INTO rx_nursinghome (Nursing_HomeName, refemarID, emarid) VALUES ('Sunny Acres', 'SA01', 1);
INSERT INTO rx_prescriber (PrescriberName, LName, FName, MName, NPI, DEA_Number) VALUES ('SMITH, JOHN', 'SMITH', 'JOHN', 'A', '1234567893', 'BS1234563');
INSERT INTO rx_patient (LName, FName, DOB, Gender, Address, City, State, Zip, Phone, DiagnosisCode1, NursingID, NHWing, FloorNo, RoomNo, BedNo, AdmissionDate, Diet, AttendingPhysician)
    VALUES ('Doe', 'Jane', '1950-03-05 00:00:00', 879, '12 Elm St', 'Albany', 5, '12207', '518-555-0101', 'Hypertension', 1, 'B', '2', '210', 'A', '2024-01-15 00:00:00', 'Low salt', 1);
INSERT INTO rx_drug (Drug_Name, BrandDrugName, NDC_ProductID, DrugStrength, DrugDosageForm, Unit_Of_Measure, Manufacturer, Pkg_Size) VALUES ('Lisinopril 10 MG Tablet', 'Zestril', '00093-1111-01', '10', 'TABLET', 1201, 'Teva', '100');
INSERT INTO Rx_PatientAlergyMaster (PatientID, AlergyType, AlergyText) VALUES (1, 3, 'Penicillin');
INSERT INTO rx_process (RxGroupID, PatientID, DrugID, PrescriberID, emarid, Fill_Date, DiscontinueDate, QtyFilled, Refills, Days, DAW, Siginfo, IsPRN, IsOtherTime, Timings, MarTextTiming, DispillQty, Barcode, Lot)
    VALUES ('1001', 1, 1, 1, 1, '2024-03-01 09:30:00', '2024-06-01 00:00:00', 60, 2, 30, 0, 'Take 1 tablet twice daily', 0, 0, '08:00 AM,08:00 PM', 0, '1,1', '00093-1111', 'L123');
INSERT INTO Rx_DispillTiming (RxID, IntakeDay1, IntakeDay2) VALUES (1, 0, 0);
GO

-- 005 ClaimProcess: the field rules of its fixed-width claim and eligibility records, and a second patient's Rx (RecordID 2) with its plan.
INSERT INTO rx_claimrequestreport (class, FieldName, FieldDisplayName, Length, Format) VALUES
('MessageDestination', 'IIN', 'Issuer identification number', 6, 'N'),
('MessageDestination', 'VERSIONNUMBER', 'Version number', 2, 'N'),
('MessageDestination', 'TRANSACTIONCODE', 'Transaction code', 2, 'N'),
('MessageDestination', 'ProviderSoftwareId', 'Provider software ID', 2, 'A/N'),
('MessageDestination', 'ProviderSoftwareVersion', 'Provider software version', 2, 'A/N'),
('MessageDestination', 'ActiveDeviceId', 'Active device ID', 8, 'A/N'),
('ProviderInfo', 'PharmacyIdCode', 'Pharmacy ID code', 10, 'A/N'),
('ProviderInfo', 'ProviderTransDate', 'Provider transaction date', 6, 'D'),
('ProviderInfo', 'TraceNumber', 'Trace number', 6, 'N'),
('BeneficiaryInfo', 'CarrierId', 'Carrier ID', 2, 'A/N'),
('BeneficiaryInfo', 'GroupNumorCode', 'Group number or code', 10, 'A/N'),
('BeneficiaryInfo', 'ClientIdorCode', 'Client ID or code', 15, 'A/N'),
('BeneficiaryInfo', 'PatientCode', 'Patient code', 3, 'A/N'),
('BeneficiaryInfo', 'PatientDOB', 'Patient date of birth', 8, 'D'),
('BeneficiaryInfo', 'CardHolderId', 'Cardholder identity', 5, 'A/N'),
('BeneficiaryInfo', 'Relationship', 'Relationship', 1, 'N'),
('BeneficiaryInfo', 'PatientFirstName', 'Patient first name', 12, 'A/N'),
('BeneficiaryInfo', 'PatientLastName', 'Patient last name', 15, 'A/N'),
('BeneficiaryInfo', 'ProvincialHealthcareId', 'Provincial health care ID', 13, 'A/N'),
('BeneficiaryInfo', 'PatientGender', 'Patient gender', 1, 'A'),
('BeneficiaryInformationUpdate', 'CarrierId', 'Carrier ID', 2, 'A/N'),
('BeneficiaryInformationUpdate', 'GroupNumorCode', 'Group number or code', 10, 'A/N'),
('BeneficiaryInformationUpdate', 'ClientIdorCode', 'Client ID or code', 15, 'A/N'),
('BeneficiaryInformationUpdate', 'PatientCode', 'Patient code', 3, 'A/N'),
('BeneficiaryInformationUpdate', 'PatientDOB', 'Patient date of birth', 8, 'D'),
('BeneficiaryInformationUpdate', 'CardHolderId', 'Cardholder identity', 5, 'A/N'),
('BeneficiaryInformationUpdate', 'Relationship', 'Relationship', 1, 'N'),
('BeneficiaryInformationUpdate', 'PatientFirstName', 'Patient first name', 12, 'A/N'),
('BeneficiaryInformationUpdate', 'PatientLastName', 'Patient last name', 15, 'A/N'),
('BeneficiaryInformationUpdate', 'ProvincialHealthcareId', 'Provincial health care ID', 13, 'A/N'),
('BeneficiaryInformationUpdate', 'PatientGender', 'Patient gender', 1, 'A'),
('BeneficiaryInformationUpdate', 'BeneficiaryAddressLine1', 'Address line 1', 32, 'A/N'),
('BeneficiaryInformationUpdate', 'BeneficiaryAddressLine2', 'Address line 2', 32, 'A/N'),
('BeneficiaryInformationUpdate', 'CityorMunicipality', 'City or municipality', 30, 'A/N'),
('BeneficiaryInformationUpdate', 'ProvinceorStateCode', 'Province or state code', 2, 'A/N'),
('BeneficiaryInformationUpdate', 'PostalZIPCode', 'Postal or ZIP code', 10, 'A/N'),
('BeneficiaryInformationUpdate', 'CountryCode', 'Country code', 3, 'A/N'),
('BeneficiaryInformationUpdate', 'AddressType', 'Address type', 1, 'A/N'),
('PrescriptionAndProfessionalService', 'MedicalReasonReference', 'Medical reason reference', 1, 'A/N'),
('PrescriptionAndProfessionalService', 'MedicalCondition', 'Medical condition', 6, 'A/N'),
('PrescriptionAndProfessionalService', 'NewRefillCode', 'New/refill code', 1, 'A'),
('PrescriptionAndProfessionalService', 'OriginalPrescriptionNumber', 'Original prescription number', 9, 'N'),
('PrescriptionAndProfessionalService', 'RefillRepeatAuthorization', 'Refill/repeat authorization', 2, 'N'),
('PrescriptionAndProfessionalService', 'CurrentRxNumber', 'Current Rx number', 9, 'N'),
('PrescriptionAndProfessionalService', 'DINGPPIN', 'DIN/GP#/PIN', 8, 'N'),
('PrescriptionAndProfessionalService', 'SSC', 'Special services code', 3, 'A/N'),
('PrescriptionAndProfessionalService', 'Quantity', 'Quantity', 6, 'N'),
('PrescriptionAndProfessionalService', 'DaysSupply', 'Days supply', 3, 'N'),
('PrescriptionAndProfessionalService', 'PrescriberIdReference', 'Prescriber ID reference', 2, 'N'),
('PrescriptionAndProfessionalService', 'PrescriberId', 'Prescriber ID', 10, 'A/N'),
('PrescriptionAndProfessionalService', 'ProductSelection', 'Product selection', 1, 'A/N'),
('PrescriptionAndProfessionalService', 'UnlistedCompound', 'Unlisted compound', 1, 'A/N'),
('PrescriptionAndProfessionalService', 'SpecialAuthNumOrCode', 'Special authorization number or code', 8, 'A/N'),
('PrescriptionAndProfessionalService', 'InterventionAndExceptionCode', 'Intervention and exception codes', 4, 'A/N'),
('PrescriptionAndProfessionalService', 'DrugCost', 'Drug cost', 6, 'N'),
('PrescriptionAndProfessionalService', 'CostUpcharge', 'Cost upcharge', 5, 'N'),
('PrescriptionAndProfessionalService', 'ProfessionalFee', 'Professional fee', 5, 'N'),
('PrescriptionAndProfessionalService', 'CompoundingCharge', 'Compounding charge', 5, 'N'),
('PrescriptionAndProfessionalService', 'CompoundingTime', 'Compounding time', 2, 'N'),
('PrescriptionAndProfessionalService', 'SpecialServiceFee', 'Special services fee', 5, 'N'),
('PrescriptionAndProfessionalService', 'PreviouslyPaid', 'Previously paid', 6, 'N'),
('PrescriptionAndProfessionalService', 'PhamacistId', 'Pharmacist ID', 6, 'A/N'),
('PrescriptionAndProfessionalService', 'AdjudicaionDate', 'Adjudication date', 6, 'D');
INSERT INTO rx_master (RecordID, Code, TransmitCode, Type) VALUES (101, 'Male', '', 'Gender'), (102, 'Female', '', 'Gender'), (103, 'Cardholder', '1', 'Relation'),
(104, 'No product selection', '0', 'DAW'), (106, 'State license', '01', 'PrescriberIDReference'), (107, 'New York', 'NY', 'State');
-- The claim records take a six-character pharmacy code.
UPDATE rx_pharmacy SET NCPDP = '123456';
INSERT INTO rx_patient (FName, LName, DOB, Gender, SocialSecurityNo, Address, City, State, ZIP) VALUES ('Mary', 'Jones', '1975-06-30', 102, '987654321', '22 Elm St', 'Albany', 107, '12208');
INSERT INTO rx_insurance (Plan_Bin, Software_Vendor_Id, Processor_Control, ODBPlan, VERSIONNUMBER, ProviderSoftwareVersion, CarrierId, GroupNo) VALUES ('610415', 'PX', 'PCN0001', 0, '03', '01', '01', 'GRP1');
INSERT INTO rx_insuranceplan (Plan_ID, Patientid, CarrierId, Cardholder_Name, GroupNo, CardID, PersonCode, Relation) VALUES (1, 2, '01', 'MJONE', 'GRP100', 'CARD55501', '001', 103);
INSERT INTO rx_prescriber (State_License, NPI, DEA_Number) VALUES ('SL98765', '1987654321', 'BJ7654321');
INSERT INTO rx_drug (NDC_ProductID) VALUES ('02242903');
INSERT INTO rx_process (RxGroupID, RxPrintID, rxsearchid, RxRefillID, PatientID, PrescriberId, DrugId, InsurancePlanId, Fill_date, QtyFilled, IsRefill, Days, DAW, PrescriberIDReference, Cost, Markup, Fee, SSfee)
VALUES ('200101', '200101-00', '200101', '0', 2, 2, 2, 1, '2024-03-05 00:00:00', 30, 0, 30, 104, 106, 8.40, 0.84, 9.99, 0);
GO

-- 001 PMP: a third patient's controlled-substance Rx (RecordID 3) filled in March 2024.
INSERT INTO rx_master (RecordID, Code) VALUES (2, 'FEMALE');
UPDATE rx_pharmacy SET State_License_DPS = 'PH12345';
INSERT INTO rx_patient (LName, FName, Address, City, State, Zip, Phone, DOB, Gender, SocialSecurityNo, PatientIDQaulifier, LocationCode)
    VALUES ('Doe', 'Jane', '2 Elm St', 'Albany', 5, '12208', '518-555-0111', '1980-04-02 00:00:00', 2, '123456789', 123, 73);
INSERT INTO rx_prescriber (LName, FName, NPI, DEA_Number, State_License, Office_Phone) VALUES ('Smith', 'John', '1922334455', 'BS1234563', 'MD555', '518-555-0199');
INSERT INTO rx_drug (NDC_ProductID, Control_Class, Unit_Of_Measure) VALUES ('00406-0512-01', '2', 124);
INSERT INTO rx_insurance (PlanName) VALUES ('Medicaid');
INSERT INTO rx_user (State_License) VALUES ('RPH777');
INSERT INTO rx_process (RxPrintID, PatientID, DrugID, PrescriberID, Plan_ID, RxStatus, Written_Date, Fill_Date, RxRefillID, Refills, QtyFilled, Days, Rx_Origin, CreatedBy)
    VALUES ('RX1001', 3, 3, 3, 2, 1, '2024-03-01 00:00:00', '2024-03-05 00:00:00', 0, 2, 30, 10, 177, 1);
GO

-- 002 SurescriptXML: a fourth patient's Rx (RecordID 4) whose prescriber is on the e-prescribing network, and the pharmacy's mailbox.
INSERT INTO ss_setting (SureScriptMailboxID) VALUES ('MBX100');
UPDATE rx_pharmacy SET Fax = '518-555-0109';
INSERT INTO rx_patient (LName, FName, DOB, Gender, Address, City, State, Zip, Phone) VALUES ('Roe', 'Richard', '1961-07-04 00:00:00', 878, '5 Pine Rd', 'Troy', 5, '12180', '518-555-0130');
INSERT INTO rx_prescriber (LName, FName, NPI, Sure_Scripts_SPI, Address, City, State, Zip, Office_Phone) VALUES ('Brown', 'Ann', '1555666777', '6901234567001', '9 Oak Ave', 'Albany', 5, '12210', '518-555-0120');
INSERT INTO rx_drug (Drug_Name, NDC_ProductID, Unit_Of_Measure, Compound_Drug) VALUES ('Metformin 500 MG Tablet', '00093104801', 1201, 0);
INSERT INTO rx_process (ParentRxID, PatientID, DrugID, PrescriberID, OrderedQty, QtyFilled, Refills, Days, Written_Date, Fill_Date, DAW, Siginfo)
    VALUES (4, 4, 4, 4, 60, 60, 3, 30, '2024-03-01 00:00:00', '2024-03-02 00:00:00', 205, 'Take 1 tablet twice daily with meals');
GO

-- 004 DaldeVio: Rx 4 transferred out to the pharmacy 7654321 by the user who transfers (RX_Miscellaneous.AutoRefillUserID);
-- its chain in the patient profile; it is paid in cash and its patient is in no nursing home.
UPDATE rx_process SET RxPrintID = '400401', InsurancePlanId = 0 WHERE RecordID = 4;
UPDATE rx_patient SET NursingID = 0 WHERE RecordID = 4;
UPDATE rx_user SET FirstName = 'Pat', LastName = 'Lee' WHERE RecordID = 1;
INSERT INTO RX_Miscellaneous (AutoRefillUserID) SELECT 1 WHERE NOT EXISTS (SELECT * FROM RX_Miscellaneous);
UPDATE RX_Miscellaneous SET AutoRefillUserID = 1;
INSERT INTO TransferPharmacy (NCPDP) VALUES ('7654321');
INSERT INTO rx_patientprofile (RxID, ParentRxProfileID) VALUES (4, 4);
GO
