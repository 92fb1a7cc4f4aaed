-- structure.mdb: byte layout of the binary channel data files, one row per file schema and
-- data type (0 analog, 1 digital), read by column position. Schema 8 is the PRIDERIX recorder's:
-- 512-byte header and 512-byte blocks whose first four bytes mark daylight saving; a digital
-- block holds its sample count less one at +6 and 12-byte samples from +16 (offset 528), the
-- first sample's time being the block's start time.
CREATE TABLE FileStructure (
    SchemaValue INT,
    DataType INT,
    OffsetSerialNumber INT,
    SizeSerialNumber INT,
    OffsetShortChannelTag INT,
    SizeShortChannelTag INT,
    OffsetChannelTag INT,
    SizeChannelTag INT,
    OffsetProcessGroup INT,
    SizeProcessGroup INT,
    OffsetBlockSize INT,
    OffsetEngRangeHigh INT,
    OffsetEngRangeLow INT,
    OffsetEngRangeDps INT,
    OffsetUnits INT,
    SizeUnits INT,
    OffsetOffTag INT,
    SizeOffTag INT,
    OffsetOnTag INT,
    SizeOnTag INT,
    HeaderSize INT,
    SampleSize INT,
    OffsetFirstSampleStart INT,
    OffsetSamplesInFirstBlock INT,
    OffsetSampleRate INT,
    OffsetFirstBlockStartTime INT,
    MaxSamples INT,
    OffsetDaylightSavingMarker INT,
    OffsetBlockStatus INT,
    OffsetFilterType INT
);
INSERT INTO FileStructure VALUES (8, 0, 126, 32, 200, 8, 208, 42, 250, 42, 512, 292, 300, 308, 312, 16, 328, 16, 344, 16, 512, 4, 512, 518, 532, 520, 120, 512, 516, 409);
INSERT INTO FileStructure VALUES (8, 1, 126, 32, 200, 8, 208, 42, 250, 42, 512, 292, 300, 308, 312, 16, 328, 16, 344, 16, 512, 12, 528, 518, 532, 528, 41, 512, 516, 409);
