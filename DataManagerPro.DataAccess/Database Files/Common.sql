-- Common.mdb: download schedules, time synchronisation, instruments and chart signatures.
-- GARRERIA, RecorderTimeSync and InstrumentAddress are read and written by column position.
CREATE TABLE GARRERIA (
    ScheduleID INT PRIMARY KEY,
    ScheduleName TEXT,
    InstrumentTag TEXT,
    InstrumentType TEXT,
    UserName TEXT,
    InstrumentPassword TEXT,
    UnitIPAddress TEXT,
    PortNumber INT,
    Hourly BOOLEAN,
    FirstTransfer DATETIME,
    SecondTransfer DATETIME,
    ThirdTransfer DATETIME,
    FourthTransfer DATETIME,
    HourlyStart DATETIME,
    HourlyEnd DATETIME,
    OnProgramStart BOOLEAN,
    Status INT
);
CREATE TABLE ScheduleTimeandDays (
    ScheduleDayTimeID INT PRIMARY KEY,
    ScheduleID INT,
    DayOfWeek TEXT
);
CREATE TABLE RecorderTimeSync (
    Recorder_IP TEXT,
    Port INT,
    Frequency TEXT,
    On1 TEXT,
    At1 TEXT,
    User_Name TEXT,
    Password TEXT,
    PRIMARY KEY (Recorder_IP, Port)
);
CREATE TABLE InstrumentAddress (
    IPAddress TEXT,
    Port INT,
    UserName TEXT,
    Password1 TEXT
);
CREATE TABLE ChartSignature (
    ChartSignatureID INT PRIMARY KEY,
    OperatorID TEXT,
    PointDateTime DATETIME,
    PointValue DOUBLE,
    SignatureDateTime DATETIME,
    OperatorMessage TEXT,
    InstrumentSerialNumber TEXT,
    InstrumentTag TEXT,
    ProcessGroup TEXT,
    ChannelTag TEXT
);
