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
