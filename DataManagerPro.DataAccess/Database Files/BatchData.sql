-- BatchData.mdb: batch log records; the code inserts and reads them by column position.
CREATE TABLE BatchLog (
    DateTime1 DATETIME,
    Instrument TEXT,
    Event TEXT,
    ProcessGroup TEXT,
    Field1Title TEXT,
    Field1 TEXT,
    Field2Title TEXT,
    Field2 TEXT,
    Field3Title TEXT,
    Field3 TEXT,
    BatchNo TEXT,
    Operator TEXT,
    ScreenInterval TEXT,
    DS TEXT,
    IsValid BOOLEAN
);
