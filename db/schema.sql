-- The pharmacy system's database as far as the parts' jobs read and write it (SQL Server T-SQL; batches end with GO).

CREATE TABLE rx_master (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Code varchar(100) NULL
)
GO

CREATE TABLE rx_pharmacy (
    RecordID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Name varchar(100) NULL,
    DEA varchar(20) NULL,
    Address varchar(100) NULL,
    City varchar(50) NULL,
    State bigint NULL,
    Zip varchar(10) NULL
)
GO
