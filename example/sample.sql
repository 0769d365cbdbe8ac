-- The example's sample data (T-SQL; batches end with GO).
INSERT INTO rx_master (RecordID, Code) VALUES (5, 'NY');
INSERT INTO rx_pharmacy (Name, DEA, Address, City, State, Zip) VALUES ('Main Street Pharmacy', 'AB1234563', '1 Main St', 'Albany', 5, '12207');
GO
