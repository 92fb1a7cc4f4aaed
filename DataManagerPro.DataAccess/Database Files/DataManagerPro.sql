-- DataManagerPro.mdb: the imported files of each channel, names relative to the database location.
CREATE TABLE FileDetails (
    InstrumentSerialNumber TEXT,
    InstrumentTag TEXT,
    ProcessGroup TEXT,
    ChannelName TEXT,
    ChannelTag TEXT,
    FileName TEXT,
    StartTime DATETIME,
    EndTime DATETIME,
    IsValid INT
);
