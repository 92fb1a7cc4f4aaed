-- settings.mdb: one row, the database and backup locations with their share credentials.
CREATE TABLE settings (
    DatabaseLocation TEXT,
    BackupLocation TEXT,
    DatabaseLocationUserName TEXT,
    DatabaseLocationPassword TEXT,
    BackupLocationUserName TEXT,
    BackupLocationPassword TEXT
);
INSERT INTO settings VALUES ('', '', '', '', '', '');
