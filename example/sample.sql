-- The example's sample data (T-SQL; batches end with GO).
INSERT INTO rx_master (RecordID, Code) VALUES (5, 'NY');
INSERT INTO rx_pharmacy (Name, DEA, Address, City, State, Zip) VALUES ('Main Street Pharmacy', 'AB1234563', '1 Main St', 'Albany', 5, '12207');
GO
UPDATE rx_master SET TransmitCode = 'NY' WHERE RecordID = 5;
INSERT INTO rx_master (RecordID, Code) VALUES (2, 'FEMALE');
UPDATE rx_pharmacy SET Phone = '518-555-0100', NPI = '1234567893', NCPDP = '3312345', State_License_DPS = 'PH12345';
INSERT INTO rx_patient (LName, FName, Address, City, State, Zip, Phone, DOB, Gender, SocialSecurityNo, PatientIDQaulifier, LocationCode)
    VALUES ('Doe', 'Jane', '2 Elm St', 'Albany', 5, '12208', '518-555-0111', '1980-04-02 00:00:00', 2, '123456789', 123, 73);
INSERT INTO rx_prescriber (LName, FName, NPI, DEA_Number, State_License, Office_Phone) VALUES ('Smith', 'John', '1922334455', 'BS1234563', 'MD555', '518-555-0199');
INSERT INTO rx_drug (NDC_ProductID, Control_Class, Unit_Of_Measure) VALUES ('00406-0512-01', '2', 124);
INSERT INTO rx_insurance (PlanName) VALUES ('Medicaid');
INSERT INTO rx_user (State_License) VALUES ('RPH777');
INSERT INTO rx_process (RxPrintID, PatientID, DrugID, PrescriberID, Plan_ID, RxStatus, Written_Date, Fill_Date, RxRefillID, Refills, QtyFilled, Days, Rx_Origin, CreatedBy)
    VALUES ('RX1001', 1, 1, 1, 1, 1, '2024-03-01 00:00:00', '2024-03-05 00:00:00', 0, 2, 30, 10, 177, 1);
GO
