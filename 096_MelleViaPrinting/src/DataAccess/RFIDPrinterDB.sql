-- RFIDPrinterDB.db, the RFID label base that RFIDPrintingApi (LabelDataDB) reads, in its plainest form: the print
-- jobs, and for each label printed its uid, print date (an OLE Automation date), TID, EPC and its description,
-- whether the ERP has loaded it, the barcodes encoded in its tag and all the barcodes on it.
CREATE TABLE IF NOT EXISTS Job (
    JobID INTEGER PRIMARY KEY,
    PrinterName TEXT,
    JobName TEXT);
CREATE TABLE IF NOT EXISTS Labels (
    LabelID INTEGER PRIMARY KEY,
    JobID INTEGER NOT NULL REFERENCES Job (JobID),
    LabelUid TEXT NOT NULL,
    PrintingDate REAL NOT NULL,
    TID TEXT,
    EPC TEXT,
    EPCDescription TEXT,
    LoadedToERP BOOLEAN NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS LabelEncBarcodes (
    LabelID INTEGER NOT NULL REFERENCES Labels (LabelID),
    Barcode TEXT NOT NULL);
CREATE TABLE IF NOT EXISTS LabelAllBarcodes (
    LabelID INTEGER NOT NULL REFERENCES Labels (LabelID),
    Barcode TEXT NOT NULL);
