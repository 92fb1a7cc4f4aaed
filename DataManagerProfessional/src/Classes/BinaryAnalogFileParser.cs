/*
 * Reads a single-channel analog archive held in BinaryFileContent, which is a header followed by
 * fixed-size blocks. Each block carries its own start-time ticks, sample count and sample rate at
 * the same relative offsets. ReadFileHeader and ReadFileHeaderChannelDetail fill fileHeader with
 * channel name, tags, units, decimal places and engineering range. The parse methods then walk the
 * blocks, advance a running timestamp by the sample rate and scale each raw value, producing
 * DataTable rows or ZedGraph PointPairList points; unparsable values and gaps become
 * double.MaxValue or DBNull. The GetBlock methods map dates to 1-based block numbers for the
 * ranged overloads, which read fileHeader and so need a header read first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using DataManagerPro.DataAccess.Utility;
using DataManagerProfessional.Classes;
using DataManagerPro.BusinessLogic.Classes;
using LightGraph;
using ZedGraph;
using DataManagerPro.BusinessLogic.DTO;

namespace DataManagerProfessional.Classes
{
    /// <summary>
    /// Handles one analog channel per file. Block n (1-based) lies (n - 1) * DataBlockSize past
    /// block 1, so every per-block field is read at its block-1 offset plus that stride. The
    /// offsets, HeaderSize, BlockSize, SampleSize, MaxSamples and FileSchema used throughout are
    /// inherited from ArchiveFileParser.
    /// </summary>
    [Serializable]
    public class BinaryAnalogFileParser : ArchiveFileParser
    {
        #region Private Fields
        /// <summary>
        /// Single-slot array that ReadFileHeaderChannelDetail hands to
        /// fileHeader.ChannelHeaderData. That method writes slot 0 both through this field and
        /// through fileHeader, so the two are treated as the same array, and each header read
        /// replaces slot 0 with a new ChannelHeader.
        /// </summary>
        private readonly ChannelHeader[] _channelHeaderData = new ChannelHeader[1];
        /// <summary>
        /// Message prefix made of the localized word for error followed by -04;
        /// ReadFileHeaderChannelDetail appends 001- and the exception text to it.
        /// </summary>
        private readonly string _errorCode = LanguageStringManager.GetNlsString("error") + "-04";
        /// <summary>
        /// Written by the SampleRate getter on each read; the parse methods keep their own local
        /// rate instead of using this field.
        /// </summary>
        private int _sampleRate;
        /// <summary>
        /// First block number of the window read by the most recent PointPairList parse. It is set
        /// before the block loop starts, whether or not that block later passes the checks.
        /// </summary>
        internal int BlocksRead;
        #endregion
        #region Public Properties
        /// <summary>
        /// Byte offset of the 16-bit sample count in block 1. The count for block n lies at this
        /// offset plus (n - 1) * DataBlockSize, and every caller reads it as an Int16.
        /// </summary>
        public int FirstBlockSizeOffset
        {
            get
            {
                // Offset for the first block of samples in the overall data content
                return OffsetSamplesInFirstBlock;
            }
        }
        /// <summary>
        /// Byte offset of the first sample in block 1. The samples of block n begin at this offset
        /// plus (n - 1) * DataBlockSize and run for count * SampleSize bytes.
        /// </summary>
        public int FirstDataOffset
        {
            get
            {
                return OffsetFirstSampleStart;
            }
        }
        /// <summary>
        /// Stride between blocks in bytes. Every per-block offset in this class adds (n - 1) times
        /// this value to a block-1 offset.
        /// </summary>
        public int DataBlockSize
        {
            get
            {
                //Size of each data block in the file
                return BlockSize;
            }
        }
        /// <summary>
        /// Integer division drops a trailing partial block. For example, 10,240 bytes of content
        /// with a 1,024-byte header and 512-byte blocks gives 9,216 / 512 = 18 blocks. The value is
        /// recomputed on every read, and a zero block size would throw DivideByZeroException.
        /// </summary>
        public int BlockCount
        {
            get
            {
                //Number of blocks available in the overall file
                int blockCount = (BinaryFileContent.Length - HeaderSize) / DataBlockSize;
                return blockCount;
            }
        }
        /// <summary>
        /// Returns block 1's rate in the millisecond-per-sample unit that the parsers add to
        /// timestamps. Later blocks can carry other rates, which the parsers read from each block.
        /// </summary>
        public int SampleRate
        {
            get
            {
                _sampleRate = BitConverter.ToInt32(BinaryFileContent, OffsetSampleRate);
                return _sampleRate;
            }
        }
        #endregion

        #region Methods to parse Analog Data from .pla file content

        /// <summary>
        /// Builds a table of one time column and one value column from every block in the file. A
        /// block is kept only if its start time can be read, falls in 1980 or later, is later than
        /// the last kept block and is not repeated by the next block. Each row time is the block
        /// start plus whole sample steps, shifted one hour on daylight-saving files unless
        /// isOpenPackage is set. A block's sampling stops once a time reaches NextFileStartTime.
        /// </summary>
        internal override DataTable ParseFileToDataTable(string fileName, out DataFileHeader dataFileHeader, bool isOpenPackage, bool isNextFileDayLightSavingFile, bool isSinglePRIDERIXFile)
        {
            //Retreives header information of the file
            base.ReadFileHeader(fileName);
            // Unlike this class's ReadFileHeader override, this path has no explicit
            // ReadOffsetDetails call and no empty-content check before the channel detail is read.
            ReadFileHeaderChannelDetail(fileName);
            dataFileHeader = fileHeader;
            // ChannelHeaderData is the parser's slot array, so the Instant filter type is visible
            // through fileHeader as well as through the out parameter.
            dataFileHeader.ChannelHeaderData[0].ChannelFilterType = FilterType.Instant;
            //Retrieves information about the channel-name and value for the next sample
            var isDaylightSaving = dataFileHeader.IsDaylightSavingFile;
            var tableChannelData = new DataTable("ChannelData");
            var dataColumnTime = new DataColumn("DateTime1", typeof(DateTime));
            ArchivedFileTypes arcFileType = FileTypeChecker.CheckFileType(fileName);
            // The column name is derived from the file name: dots become underscores and the text
            // is upper-cased, so tank.level gives TANK_LEVEL.
            var arcChannelName = GetChannelName(fileName, arcFileType);
            arcChannelName = arcChannelName.Replace('.', '_');
            arcChannelName = arcChannelName.ToUpper();
            // The value column is created without a type, so it takes the DataColumn default of
            // string and the numbers stored in it are kept as text.
            var dataColumnChannel = new DataColumn(arcChannelName);
            tableChannelData.Columns.AddRange(new[] { dataColumnTime, dataColumnChannel });
            // Block 1's rate is only a starting value; each accepted block reloads the rate from
            // its own header.
            int sampleRate = BitConverter.ToInt32(BinaryFileContent, OffsetSampleRate);//default sample rate
            int headerSize = HeaderSize;
            int dataBlockSize = DataBlockSize;
            //takes number of blocks available in the file
            int totalBlocksInFile = (BinaryFileContent.Length - headerSize) / dataBlockSize;
            int dataOffset = FirstDataOffset;
            // Number of decimal places used to scale raw values. A value of 0 or less leaves
            // values unscaled.
            var dataEngRange = fileHeader.ChannelHeaderData[0].EngRangeDps;
            // Start time of the last accepted block. A block must start strictly later than this,
            // so out-of-order and repeated blocks are dropped.
            DateTime prevBlockStartTime = DateTime.MinValue;
            // Reset on each call; it becomes true when any sample time reaches NextFileStartTime.
            IsOverlappedData = false;
            if (!isOpenPackage)
            {
                // Both sides of the condition require isDaylightSaving. So for a daylight-saving
                // file outside an open package, NextFileStartTime moves one hour later, matching
                // the hour that is added to each row time inside the sample loop.
                if ((isDaylightSaving && isNextFileDayLightSavingFile == false) || isDaylightSaving)
                {
                    // MinValue means no following file is known, so there is no cutoff to shift.
                    if (NextFileStartTime != DateTime.MinValue)
                    {
                        NextFileStartTime = NextFileStartTime.AddHours(1);
                    }
                }
            }
            try
            {
                if (tableChannelData.Rows.Count == 0)
                {
                    // Blocks are numbered from 1. The header fields of block n are read at the
                    // block-1 offsets plus (n - 1) * DataBlockSize.
                    for (int currentBlock = 1; currentBlock <= totalBlocksInFile; currentBlock++)
                    {
                        //Deriving Datetime for the file
                        DateTime blockStartTime; //derived block start time value
                        try
                        {
                            // The stored 64-bit value is taken as DateTime ticks and moved 1600
                            // years forward, so a stored 0 becomes 1601-01-01 00:00. Out-of-range
                            // ticks, or a read past the end of the content, throw
                            // ArgumentException subtypes, which the catch below turns into
                            // skipping the block.
                            blockStartTime = new DateTime(BitConverter.ToInt64(BinaryFileContent, OffsetFirstBlockStartTime + (currentBlock - 1) * DataBlockSize));
                            blockStartTime = blockStartTime.AddYears(+1600);

                            // A block is skipped when the next block has the same start, so only
                            // the last block of a run of equal starts is read. For example, if
                            // blocks 5 and 6 both start at 08:00, only block 6 is read. The last
                            // block has no successor and is never skipped by this check.
                            if (currentBlock < BlockCount)
                            {
                                var nextblockStartTime = new DateTime(BitConverter.ToInt64(BinaryFileContent, OffsetFirstBlockStartTime + currentBlock * DataBlockSize));
                                nextblockStartTime = nextblockStartTime.AddYears(+1600);
                                if (blockStartTime == nextblockStartTime)
                                    //Checks if there are multiple blocks with same start time and ignores
                                    continue;
                            }
                        }
                        catch (ArgumentException)
                        {
                            continue;
                        }
                        // A start before 1980, or one not later than the previous accepted block,
                        // drops the whole block. prevBlockStartTime advances only for blocks that
                        // pass this test.
                        if ((blockStartTime.Year >= 1980) && (blockStartTime > prevBlockStartTime))
                        {
                            prevBlockStartTime = blockStartTime;
                            // A negative count, or one above MaxSamples, gives the block no rows,
                            // even though prevBlockStartTime has already moved to its start. A
                            // count of 0 also gives no rows.
                            int samplesTotalInBlock = BitConverter.ToInt16(BinaryFileContent, FirstBlockSizeOffset + ((currentBlock - 1) * DataBlockSize));
                            if (samplesTotalInBlock <= MaxSamples && samplesTotalInBlock >= 0)
                            {
                                sampleRate = BitConverter.ToInt32(BinaryFileContent, OffsetSampleRate + ((currentBlock - 1) * DataBlockSize));
                                // Only schema 8 has a per-block daylight-saving flag, read at
                                // offset 512 plus the block stride. Other schemas keep the
                                // file-level flag for every block.
                                if (FileSchema == 8)
                                    isDaylightSaving = PRIDERIXDayLightSaving.IsDaylightSavingFilePRIDERIX(BinaryFileContent, 512 + ((currentBlock - 1) * DataBlockSize));
                                // i walks the byte offsets of this block's samples, SampleSize
                                // bytes apart. For example, 100 samples of 2 bytes cover 200 bytes
                                // from the block's first sample.
                                for (int i = dataOffset + (DataBlockSize * (currentBlock - 1)); i < dataOffset + (DataBlockSize * (currentBlock - 1)) + (samplesTotalInBlock * SampleSize); i += SampleSize)
                                {
                                    //ignores the samples which have adjusted on the DayLight saving end day
                                    if (isSinglePRIDERIXFile || (!fileHeader.IsPRIDERIXFile || !isDaylightSaving || (!fileHeader.IsDayLightSavingStartBlock || fileHeader.IsDayLightSavingEndBlock)))
                                    {
                                        // The only case that drops a sample is a file that is not
                                        // a single PRIDERIX file, is PRIDERIX, is in daylight
                                        // saving, has IsDayLightSavingStartBlock set and has
                                        // IsDayLightSavingEndBlock clear. The two block flags come
                                        // from fileHeader and never change inside the loop; only
                                        // isDaylightSaving can vary from block to block.
                                        DataRow row = tableChannelData.NewRow();
                                        // Formatting to text and parsing back drops sub-second
                                        // parts. At rates of 1000 ms or more only whole seconds
                                        // remain, so 12:00:05.730 becomes 12:00:05. Below 1000 ms
                                        // one decimal is kept, giving 12:00:05.7. The running
                                        // blockStartTime keeps its full precision.
                                        DateTime dtTime = Convert.ToDateTime(blockStartTime.ToString("yyyy-MM-dd HH:mm:ss"));
                                        if (sampleRate < 1000)
                                            dtTime = Convert.ToDateTime(blockStartTime.ToString("yyyy-MM-dd HH:mm:ss.f"));
                                        if (!isOpenPackage)
                                        {
                                            // The hour is added only to this row's time. The
                                            // running blockStartTime stays unshifted, so the shift
                                            // never builds up across samples.
                                            if (isDaylightSaving)
                                            {
                                                dtTime = dtTime.AddHours(1);

                                            }
                                        }
                                        //validates the current data-time with the next file start time to ignore overlapped data
                                        if (dtTime >= NextFileStartTime && NextFileStartTime != DateTime.MinValue)
                                        {
                                            // The check is made after the daylight shift, against
                                            // a NextFileStartTime shifted the same way. The break
                                            // ends only this block's samples; later blocks are
                                            // still visited and checked in the same way.
                                            IsOverlappedData = true;
                                            break;
                                        }
                                        row[0] = dtTime;
                                        // Schema 8 stores 32-bit floats; other schemas store an
                                        // Int32 when SampleSize is 4 and an Int16 otherwise. The
                                        // number is turned into text and parsed back, and a float
                                        // NaN or infinity comes back as the matching double, which
                                        // the next check rejects.
                                        var strChannelValue = FileSchema == 8 ? Convert.ToString(BitConverter.ToSingle(BinaryFileContent, i)) : SampleSize == 4 ? Convert.ToString(BitConverter.ToInt32(BinaryFileContent, i)) : Convert.ToString(BitConverter.ToInt16(BinaryFileContent, i));

                                        double dValue;
                                        bool isValue = Double.TryParse(strChannelValue, out dValue);
                                        // A failed TryParse leaves dValue at 0, so this check only
                                        // affects values that parsed but are not finite.
                                        if (dValue == Double.PositiveInfinity || dValue == Double.NegativeInfinity || Double.IsNaN(dValue))
                                            isValue = false;
                                        //dark green color will be plotted for the data which is unable to parsed
                                        if (!isValue)
                                        {
                                            // Open packages get double.MaxValue as the marker for
                                            // an unusable value; otherwise the cell is left
                                            // DBNull.
                                            if (isOpenPackage)
                                                row[1] = double.MaxValue;
                                            else
                                                row[1] = DBNull.Value;
                                        }
                                        else
                                        {
                                            // Convert the data-value from stored to human readable form based on the dps set
                                            if (dataEngRange > 0)
                                            {
                                                // Non-PRIDERIX values are integers scaled by the
                                                // decimal places, so 1234 with dps 2 gives 12.34.
                                                // PRIDERIX values are already real and are only
                                                // rounded, so 12.3456 with dps 2 gives 12.35.
                                                if (!fileHeader.IsPRIDERIXFile)
                                                    dValue = dValue / Math.Pow(10, dataEngRange);
                                                else
                                                    dValue = Math.Round(dValue, dataEngRange);
                                            }
                                            row[1] = dValue;
                                        }
                                        // The step per sample depends on the schema. At a 1000 ms
                                        // rate, schema 5 adds 1000.4 ms, schema 8 exactly 1000 ms
                                        // and other schemas 1004 ms. Over a 100-sample block, the
                                        // 1004 ms step puts the last sample 396 ms later than a
                                        // plain 1000 ms step would.
                                        if (FileSchema == 5)
                                            blockStartTime = blockStartTime.AddMilliseconds(sampleRate * 1.0004);
                                        else if (FileSchema == 8)
                                            blockStartTime = blockStartTime.AddMilliseconds(sampleRate * 1.0);
                                        else
                                            blockStartTime = blockStartTime.AddMilliseconds(sampleRate * 1.004);
                                        // Running out of memory while adding a row ends only this
                                        // block's sample loop, and the next block tries again. The
                                        // same exception thrown elsewhere in the loop is caught by
                                        // the outer handler.
                                        try
                                        {
                                            tableChannelData.Rows.Add(row);
                                        }
                                        catch (OutOfMemoryException)
                                        {
                                            break;
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    var strErrorMessage = LanguageStringManager.GetNlsString("data_for_the_given_file_already_exist");
                    Utility.ErrorMessageBox(strErrorMessage);
                }
            }
            catch (IOException exp)
            {
                Utility.ErrorMessageBox(exp.Message);
            }
            catch (DataException exp)
            {
                Utility.ErrorMessageBox(exp.Message);
            }
            catch (OutOfMemoryException)
            {
                //if operator tries to load the data for Full Day(s) for faster graph.
            }
            catch (Exception)
            {

            }
            // The table is returned whatever happened above. IO and data errors show a message,
            // while out-of-memory and all other exceptions end parsing silently, keeping the rows
            // gathered so far.
            return tableChannelData;
        }
        /// <summary>
        /// Builds a table with a time column and two value columns, one row per value pair stored
        /// in a max/min file. Every block whose sample count is in range is read. There is no year,
        /// ordering or duplicate-start check here, and no catch around the block time read. Row
        /// times keep milliseconds and step by exactly the block's sample rate.
        /// </summary>
        internal DataTable ParseMaxMinDataToDataTable(string fileName, out DataFileHeader dataFileHeader, bool isOpenPackage, bool isNextFileDayLightSavingFile, bool isSinglePRIDERIXFile)
        {

            //Retreives header information of the file
            base.ReadFileHeader(fileName);
            ReadFileHeaderChannelDetail(fileName);
            dataFileHeader = fileHeader;
            dataFileHeader.ChannelHeaderData[0].ChannelFilterType = FilterType.MaxMin;
            //Retrieves information about the channel-name and value for the next sample
            var isDaylightSaving = dataFileHeader.IsDaylightSavingFile;
            var tableChannelData = new DataTable("ChannelData");
            var dataColumnTime = new DataColumn("DateTime1", typeof(DateTime));
            // The name comes from the header's ChannelName, which ReadFileHeaderChannelDetail sets
            // from GetChannelName; it gets the same dot and case changes as the instant table.
            string arcChannelName = dataFileHeader.ChannelHeaderData[0].ChannelName;

            arcChannelName = arcChannelName.Replace('.', '_');
            arcChannelName = arcChannelName.ToUpper();
            var dataColumnChannel = new DataColumn(arcChannelName);
            // Holds the second value of each pair; the first value goes to the plain channel
            // column.
            var dataColumnChannelMinMax = new DataColumn(arcChannelName + "MaxMin");
            tableChannelData.Columns.AddRange(new[] { dataColumnTime, dataColumnChannel, dataColumnChannelMinMax });
            // This first-block time is replaced at the start of every block, so it only matters
            // until the loop begins.
            DateTime blockStartTime = new DateTime(BitConverter.ToInt64(BinaryFileContent, OffsetFirstBlockStartTime));
            int sampleRate = BitConverter.ToInt32(BinaryFileContent, OffsetSampleRate);//default sample rate
            int headerSize = HeaderSize;
            int dataBlockSize = DataBlockSize;
            int totalBlocksInFile = (BinaryFileContent.Length - headerSize) / dataBlockSize;
            blockStartTime = blockStartTime.AddYears(+1600);
            var dataEngRange = fileHeader.ChannelHeaderData[0].EngRangeDps;
            IsOverlappedData = false;
            // Bytes per pair: schema 8 holds two 4-byte floats and other schemas two 2-byte
            // integers. The loop end is counted in SampleSize units, so 60 samples of 2 bytes make
            // 120 bytes and 30 rows.
            int sampleOffset = 0;


            if (FileSchema == 8)
                sampleOffset = 8;
            else
                sampleOffset = 4;

            if (!isOpenPackage)
            {
                // As in ParseFileToDataTable, a daylight-saving file outside an open package moves
                // NextFileStartTime one hour later.
                if ((isDaylightSaving && isNextFileDayLightSavingFile == false) || isDaylightSaving)
                {
                    if (NextFileStartTime != DateTime.MinValue)
                    {
                        NextFileStartTime = NextFileStartTime.AddHours(1);
                    }
                }
            }
            try
            {
                if (tableChannelData.Rows.Count == 0)
                {
                    for (int currentBlock = 1; currentBlock <= totalBlocksInFile; currentBlock++)
                    {
                        //Deriving Datetime for the file
                        blockStartTime = new DateTime(BitConverter.ToInt64(BinaryFileContent, OffsetFirstBlockStartTime + (currentBlock - 1) * DataBlockSize));
                        // Each block restarts from its own stored time, so the daylight hour added
                        // inside the pair loop does not carry into the next block.
                        blockStartTime = blockStartTime.AddYears(+1600);

                        // An out-of-range count skips the block, and a count of 0 gives no rows.
                        int samplesTotalInBlock = BitConverter.ToInt16(BinaryFileContent, FirstBlockSizeOffset + ((currentBlock - 1) * DataBlockSize));
                        if (samplesTotalInBlock <= MaxSamples && samplesTotalInBlock >= 0)
                        {
                            sampleRate = BitConverter.ToInt32(BinaryFileContent, OffsetSampleRate + ((currentBlock - 1) * DataBlockSize));
                            if (FileSchema == 8)
                                isDaylightSaving = PRIDERIXDayLightSaving.IsDaylightSavingFilePRIDERIX(BinaryFileContent, 512 + ((currentBlock - 1) * DataBlockSize));
                            // Pairs advance by sampleOffset bytes rather than SampleSize, while
                            // the end offset is still count * SampleSize bytes past the block's
                            // first sample.
                            for (int i = FirstDataOffset + (DataBlockSize * (currentBlock - 1)); i < FirstDataOffset + (DataBlockSize * (currentBlock - 1)) + (samplesTotalInBlock * SampleSize); i += sampleOffset)
                            {
                                if (!isOpenPackage)
                                {
                                    // Here the hour is added to the running block time once per
                                    // block, on the first pair. With 3 pairs in a
                                    // daylight-saving block, the third time is 1 hour plus 2
                                    // sample steps after the stored start.
                                    if (isDaylightSaving && i == FirstDataOffset + (DataBlockSize * (currentBlock - 1)))
                                    {
                                        blockStartTime = blockStartTime.AddHours(1);
                                    }
                                }
                                // Same keep rule as the instant table: pairs are dropped only for
                                // a non-single PRIDERIX daylight-saving file flagged as a start
                                // block and not as an end block.
                                if (isSinglePRIDERIXFile || (!fileHeader.IsPRIDERIXFile || !isDaylightSaving || (!fileHeader.IsDayLightSavingStartBlock || fileHeader.IsDayLightSavingEndBlock)))
                                {
                                    //validates the current data-time with the next file start time to ignore overlapped data
                                    if (blockStartTime >= NextFileStartTime && NextFileStartTime != DateTime.MinValue)
                                    {
                                        // The running time already carries the daylight hour and
                                        // is compared with the shifted NextFileStartTime; the
                                        // break ends only this block's pairs.
                                        IsOverlappedData = true;
                                        break;
                                    }
                                    DataRow row = tableChannelData.NewRow();
                                    // Millisecond precision is kept here, unlike the instant
                                    // table, which cuts times to whole seconds or tenths.
                                    row[0] = Convert.ToDateTime(blockStartTime.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                                    // Non-schema-8 values are always read as Int16 here, whatever
                                    // SampleSize is.
                                    string strChannelValue = FileSchema == 8 ? Convert.ToString(BitConverter.ToSingle(BinaryFileContent, i)) : Convert.ToString(BitConverter.ToInt16(BinaryFileContent, i));
                                    double dValue;
                                    bool isValue = Double.TryParse(strChannelValue, out dValue);
                                    if (dValue == Double.PositiveInfinity || dValue == Double.NegativeInfinity || Double.IsNaN(dValue))
                                        isValue = false;
                                    //dark green color will be plotted for the data which is unable to parsed
                                    if (!isValue)
                                    {
                                        if (isOpenPackage)
                                            row[1] = double.MaxValue;
                                        else
                                            row[1] = DBNull.Value;
                                    }
                                    else
                                    {
                                        // Convert the data-value from stored to human readable form based on the dps set
                                        if (dataEngRange > 0)
                                        {
                                            if (!fileHeader.IsPRIDERIXFile)
                                                dValue = dValue / Math.Pow(10, dataEngRange);
                                            else
                                                dValue = Math.Round(dValue, dataEngRange);
                                        }
                                        row[1] = dValue;
                                    }
                                    // The second value lies 4 bytes on for schema 8 floats and 2
                                    // bytes on for Int16 values, and it gets the same validation,
                                    // marker and scaling as the first.
                                    strChannelValue = FileSchema == 8 ? Convert.ToString(BitConverter.ToSingle(BinaryFileContent, i + 4)) : Convert.ToString(BitConverter.ToInt16(BinaryFileContent, i + 2));
                                    //dark green color will be plotted for the data which is unable to parsed
                                    isValue = Double.TryParse(strChannelValue, out dValue);
                                    if (dValue == Double.PositiveInfinity || dValue == Double.NegativeInfinity || Double.IsNaN(dValue))
                                        isValue = false;
                                    if (!isValue)
                                    {
                                        if (isOpenPackage)
                                            row[2] = double.MaxValue;
                                        else
                                            row[2] = DBNull.Value;
                                    }
                                    else
                                    {
                                        // Convert the data-value from stored to human readable form based on the dps set
                                        if (dataEngRange > 0)
                                        {
                                            if (!fileHeader.IsPRIDERIXFile)
                                                dValue = dValue / Math.Pow(10, dataEngRange);
                                            else
                                                dValue = Math.Round(dValue, dataEngRange);
                                        }
                                        row[2] = dValue;
                                    }

                                    // The step is the raw sample rate with no schema factor. It is
                                    // taken before the row is added, so an overlap break never
                                    // leaves a half-filled row in the table.
                                    blockStartTime = blockStartTime.AddMilliseconds(sampleRate);
                                    tableChannelData.Rows.Add(row);
                                }
                            }
                        }
                    }
                }
                else
                {
                    var strErrorMessage = LanguageStringManager.GetNlsString("data_for_the_given_file_already_exist");
                    Utility.ErrorMessageBox(strErrorMessage);
                }
            }
            catch (IOException exp)
            {
                Utility.ErrorMessageBox(exp.Message);
            }
            catch (DataException exp)
            {
                Utility.ErrorMessageBox(exp.Message);
            }
            catch (InvalidCastException exp)
            {
                Utility.ErrorMessageBox(exp.Message);
            }
            // IO, data and cast errors show a message. The rows gathered so far are returned in
            // those cases.
            return tableChannelData;
        }
        /// <summary>
        /// Reads the file header and returns a graph series for the last blocks only, from
        /// BlockCount - MaximumBlocksRead (at least 1) to the end. Each point carries an XDate x,
        /// the scaled value and the block's daylight flag. Unparsable values, and gaps after short
        /// blocks, are marked with a y of double.MaxValue.
        /// </summary>
        internal override PointPairList ParseFileToPointPair(string fileName, out DataFileHeader dataFileHeader)
        {
            // FileName is set before the header read and stays on the parser after the call.
            FileName = fileName;
            ReadFileHeader(fileName);
            dataFileHeader = FileHeader;
            var dataEngRange = fileHeader.ChannelHeaderData[0].EngRangeDps;
            var pointPairList = new PointPairList();
            var prevBlockStartTime = DateTime.MinValue;
            DateTime blockStartTime;
            blockStartTime = new DateTime();
            bool isDaylightSaving = false;


            try
            {
                //Deriving Datetime for the file

                blockStartTime = new DateTime(BitConverter.ToInt64(BinaryFileContent, OffsetFirstBlockStartTime));
                // This block-1 time only seeds the carried-over value on the first pass. A failed
                // read leaves the default DateTime.
                blockStartTime = blockStartTime.AddYears(+1600);
            }
            catch (ArgumentException)
            {
            }

            IsOverlappedData = false;
            // With 500 blocks and a MaximumBlocksRead of 100, reading runs from block 400 to block
            // 500, which is 101 blocks. A file with 60 blocks starts at block 1.
            int blockNoToStart = BlockCount - MaximumBlocksRead;//to get number of blocks available in the file
            if (blockNoToStart < 1)
            {
                blockNoToStart = 1;
            }
            // The rate of the starting block is a default only; each accepted block replaces it
            // with its own.
            int sampleRate = BitConverter.ToInt32(BinaryFileContent, OffsetSampleRate + ((blockNoToStart - 1) * DataBlockSize));//default sample rate
            BlocksRead = blockNoToStart;
            try
            {
                for (int currentBlock = blockNoToStart; currentBlock <= BlockCount; currentBlock++)
                {
                    //Deriving Datetime for the file
                    DateTime prevcurrentBlkStart = blockStartTime;
                    try
                    {
                        blockStartTime = new DateTime(BitConverter.ToInt64(BinaryFileContent, OffsetFirstBlockStartTime + ((currentBlock - 1) * DataBlockSize)));
                        blockStartTime = blockStartTime.AddYears(+1600);

                        if (currentBlock < BlockCount)
                        {
                            // When there is a next block, prevcurrentBlkStart takes that block's
                            // stored start, which the gap check after the sample loop uses. For
                            // the last block it keeps the running time carried over from the block
                            // before.
                            prevcurrentBlkStart = new DateTime(BitConverter.ToInt64(BinaryFileContent, OffsetFirstBlockStartTime + (currentBlock * DataBlockSize)));
                            prevcurrentBlkStart = prevcurrentBlkStart.AddYears(+1600);
                            if (blockStartTime == prevcurrentBlkStart)
                                //Checks if there are multiple blocks with same start time and ignores
                                continue;
                        }
                    }
                    catch
                    {
                        // Any failure reading the block times skips the block, or ends the loop if
                        // it was the last one.
                        if (currentBlock >= BlockCount)
                            break;
                        continue;
                    }
                    // The block start must fall in the years 1980 to 2100 and be later than the
                    // previous accepted block.
                    if ((blockStartTime.Year >= 1980) && (blockStartTime.Year <= 2100) && (blockStartTime > prevBlockStartTime))
                    {
                        prevBlockStartTime = blockStartTime;
                        var samplesTotalInBlock = BitConverter.ToInt16(BinaryFileContent, FirstBlockSizeOffset + ((currentBlock - 1) * DataBlockSize));
                        if (samplesTotalInBlock <= MaxSamples && samplesTotalInBlock >= 0)
                        {
                            // dataOffset is recomputed for each block and advances by SampleSize
                            // per sample.
                            int dataOffset = FirstDataOffset + (DataBlockSize * (currentBlock - 1));
                            sampleRate = BitConverter.ToInt32(BinaryFileContent, OffsetSampleRate + ((currentBlock - 1) * DataBlockSize));//default sample rate
                            // For other schemas every point carries false, because this method
                            // never reads the file-level daylight flag.
                            if (FileSchema == 8)
                                isDaylightSaving = PRIDERIXDayLightSaving.IsDaylightSavingFilePRIDERIX(BinaryFileContent, 512 + ((currentBlock - 1) * DataBlockSize));
                            for (int index = 0; index < samplesTotalInBlock; index++)
                            {
                                // Milliseconds are kept, and no daylight hour is added to the
                                // time; the daylight flag travels with the point instead.
                                var dt = Convert.ToDateTime(blockStartTime.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                                // The break ends only this block's samples; later blocks are still
                                // visited and checked the same way.
                                if (dt >= NextFileStartTime && NextFileStartTime != DateTime.MinValue)
                                {
                                    IsOverlappedData = true;
                                    break;
                                }
                                // XDate turns the broken-down time into ZedGraph's double date,
                                // which serves as the x value.
                                var xValue = (double)new XDate(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, dt.Millisecond);
                                // The value is decoded as in ParseFileToDataTable: a float for
                                // schema 8, otherwise an Int32 or Int16 chosen by SampleSize.
                                var strChannelValue = FileSchema == 8 ? Convert.ToString(BitConverter.ToSingle(BinaryFileContent, dataOffset)) : SampleSize == 4 ? Convert.ToString(BitConverter.ToInt32(BinaryFileContent, dataOffset)) : Convert.ToString(BitConverter.ToInt16(BinaryFileContent, dataOffset));
                                double dValue;
                                bool isValue = Double.TryParse(strChannelValue, out dValue);
                                if (dValue == Double.PositiveInfinity || dValue == Double.NegativeInfinity || Double.IsNaN(dValue))
                                    isValue = false;
                                //dark green color will be plotted for the data which is unable to parsed
                                if (!isValue)
                                {
                                    // double.MaxValue is the y used for samples that cannot be
                                    // plotted.
                                    pointPairList.Add(xValue, double.MaxValue, isDaylightSaving);
                                }
                                else
                                {
                                    // Convert the data-value from stored to human readable form based on the dps set
                                    if (dataEngRange > 0)
                                    {
                                        if (!fileHeader.IsPRIDERIXFile)
                                            dValue = dValue / Math.Pow(10, dataEngRange);
                                        else
                                            dValue = Math.Round(dValue, dataEngRange);
                                    }
                                    pointPairList.Add(xValue, dValue, isDaylightSaving);
                                }
                                // The step is the raw sample rate with no schema factor, unlike
                                // the table parser and the ranged overload.
                                blockStartTime = blockStartTime.AddMilliseconds(sampleRate);
                                //Increments to next data offset
                                dataOffset += SampleSize;
                            }
                            // A short block that is not the last can be followed by a gap marker.
                            // At a 1000 ms rate, a last sample at 10:00:09.500 leaves the running
                            // time at 10:00:10.500, and one more step trimmed to seconds gives
                            // 10:00:11. If the next block starts by 10:00:11 (also trimmed), no
                            // marker is added. If it starts at 10:00:30, the time steps back to
                            // 10:00:09.500 and a double.MaxValue point is added there.
                            if (currentBlock < BlockCount && samplesTotalInBlock < MaxSamples)
                            {
                                //Addin Gap in session start time

                                var actualCurrBlockStartTime = blockStartTime;
                                blockStartTime = blockStartTime.AddMilliseconds(sampleRate);
                                blockStartTime = blockStartTime.AddMilliseconds(-blockStartTime.Millisecond);
                                prevcurrentBlkStart = prevcurrentBlkStart.AddMilliseconds(-prevcurrentBlkStart.Millisecond);
                                // continue moves straight to the next block; the last-block break
                                // below is not needed on this path because currentBlock is below
                                // BlockCount.
                                if (blockStartTime == prevcurrentBlkStart || prevcurrentBlkStart < blockStartTime)
                                    //Checks if there are multiple blocks with same start time and ignores
                                    continue;
                                blockStartTime = actualCurrBlockStartTime;


                                // With no points yet there is nothing to separate, so no marker is
                                // added.
                                if (pointPairList.Count > 0)
                                {
                                    blockStartTime = blockStartTime.AddMilliseconds(-sampleRate);
                                    var dt = Convert.ToDateTime(blockStartTime.ToString("yyyy-MM-dd HH:mm:ss.fff"));


                                    var xValue = (double)new XDate(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, dt.Millisecond);
                                    pointPairList.Add(xValue, double.MaxValue, isDaylightSaving);

                                }


                            }

                            // Ends the loop once the last block has been processed.
                            if (currentBlock >= BlockCount)
                                break;
                        }
                    }
                }
            }
            catch (IOException exp)
            {
                Utility.ErrorMessageBox(exp.Message);
            }
            catch (FormatException exp)
            {
                Utility.ErrorMessageBox(exp.Message);
            }
            // Points gathered before an IO or format error are still returned after its message is
            // shown.
            return pointPairList;
        }
        /// <summary>
        /// Returns the graph series for blocks startBlock through endBlock of content already
        /// loaded by a header read; nothing is read from disk. Sample steps use the schema factor.
        /// A gap marker is added before a block that starts more than two steps after the last
        /// point, and after a short block whose successor starts later than the next step. The list
        /// is empty when there is no content or startBlock is past BlockCount.
        /// </summary>
        internal PointPairList ParseFileToPointPair(int startBlock, int endBlock)
        {
            var pointPairList = new PointPairList();
            var prevBlockStartTime = DateTime.MinValue;
            // Null content returns an empty list and leaves IsOverlappedData as it was.
            if (BinaryFileContent != null)
            {
                IsOverlappedData = false;
                DateTime blockStartTime = DateTime.MinValue;
                // fileHeader must already hold channel data from a header read, or this line
                // throws.
                var dataEngRange = fileHeader.ChannelHeaderData[0].EngRangeDps;
                try
                {
                    // Block numbers are 1-based, and zero or negative bounds become 1, so a
                    // request for (0, 0) reads only block 1.
                    if (startBlock <= 0)
                        startBlock = 1;
                    if (endBlock <= 0)
                        endBlock = 1;

                    try
                    {
                        // Seeds the running time with the start block's time. If that read fails,
                        // DateTime.MinValue remains.
                        blockStartTime = new DateTime(BitConverter.ToInt64(BinaryFileContent, OffsetFirstBlockStartTime + ((startBlock - 1) * DataBlockSize)));
                        blockStartTime = blockStartTime.AddYears(+1600);
                    }
                    catch (ArgumentException)
                    {
                    }

                    // A start past the last block returns the empty list without changing
                    // BlocksRead.
                    if (startBlock > BlockCount)
                        return pointPairList;
                    BlocksRead = startBlock;

                    // The rate of the start block is a default only; each accepted block replaces
                    // it.
                    int sampleRate = BitConverter.ToInt32(BinaryFileContent, OffsetSampleRate + ((startBlock - 1) * DataBlockSize));//default sample rate
                    for (int currentBlock = startBlock; currentBlock <= endBlock; currentBlock++)
                    {
                        //Deriving Datetime for the file
                        DateTime prevcurrentBlkStart = blockStartTime;
                        try
                        {
                            blockStartTime = new DateTime(BitConverter.ToInt64(BinaryFileContent, OffsetFirstBlockStartTime + ((currentBlock - 1) * DataBlockSize)));
                            blockStartTime = blockStartTime.AddYears(+1600);
                            if (currentBlock < BlockCount)
                            {
                                prevcurrentBlkStart = new DateTime(BitConverter.ToInt64(BinaryFileContent, OffsetFirstBlockStartTime + (currentBlock * DataBlockSize)));
                                prevcurrentBlkStart = prevcurrentBlkStart.AddYears(+1600);
                                // Duplicate starts are skipped as elsewhere, except at endBlock
                                // itself, so the requested end block is still read when it passes
                                // the other checks.
                                if (blockStartTime == prevcurrentBlkStart && currentBlock != endBlock)
                                    //Checks if there are multiple blocks with same start time and ignores
                                    continue;
                            }
                        }
                        catch
                        {
                            // Any failure reading the block times skips just this block.
                            continue;
                        }

                        if ((blockStartTime.Year >= 1980) && (blockStartTime.Year <= 2100) && (blockStartTime > prevBlockStartTime))
                        {
                            prevBlockStartTime = blockStartTime;

                            var samplesTotalInBlock = BitConverter.ToInt16(BinaryFileContent, FirstBlockSizeOffset + ((currentBlock - 1) * DataBlockSize));
                            if (samplesTotalInBlock <= MaxSamples && samplesTotalInBlock >= 0)
                            {
                                sampleRate = BitConverter.ToInt32(BinaryFileContent, OffsetSampleRate + ((currentBlock - 1) * DataBlockSize));
                                // Reset for every block; only schema 8 blocks can set it.
                                var isDaylightSaving = false;
                                if (FileSchema == 8)
                                    isDaylightSaving = PRIDERIXDayLightSaving.IsDaylightSavingFilePRIDERIX(BinaryFileContent, 512 + ((currentBlock - 1) * DataBlockSize));
                                // Before each block after the first, the time from the last point
                                // to this block's start is compared with twice the previous
                                // block's step. For example, a 1000 ms rate in a schema other than
                                // 5 or 8 gives a 1004 ms step, so a start more than 2008 ms after
                                // the last point adds a double.MaxValue marker at that point's x.
                                // Both branches below apply the same test.
                                if (currentBlock != startBlock)
                                {
                                    // The count and rate come straight from block currentBlock -
                                    // 1, even if that block was skipped above.
                                    var prevBlockSampleCount = BitConverter.ToInt16(BinaryFileContent, FirstBlockSizeOffset + ((currentBlock - 2) * DataBlockSize));
                                    var prevBlocksampleRate = BitConverter.ToInt32(BinaryFileContent, OffsetSampleRate + ((currentBlock - 2) * DataBlockSize));
                                    if (prevBlockSampleCount == MaxSamples)
                                    {
                                        if (pointPairList.Count > 0)
                                        {
                                            // Converts the last point's x back to a DateTime; that
                                            // point may itself be an earlier marker.
                                            var previous = XDate.XLDateToDateTime(pointPairList[pointPairList.Count - 1].X);
                                            var duration = blockStartTime - previous;
                                            double prevBlockDuration;
                                            switch (FileSchema)
                                            {
                                                case 5:
                                                    prevBlockDuration = prevBlocksampleRate * 1.0004;
                                                    break;
                                                case 8:
                                                    prevBlockDuration = prevBlocksampleRate * 1.0;
                                                    break;
                                                default:
                                                    prevBlockDuration = prevBlocksampleRate * 1.004;
                                                    break;
                                            }
                                            if (duration.TotalMilliseconds > (2 * prevBlockDuration))
                                            {
                                                var ss = XDate.DateTimeToXLDate(previous);
                                                pointPairList.Add(ss, double.MaxValue, isDaylightSaving);
                                            }
                                        }

                                    }
                                    else if (pointPairList.Count > 0)
                                    {
                                        var previous = XDate.XLDateToDateTime(pointPairList[pointPairList.Count - 1].X);
                                        var duration = blockStartTime - previous;
                                        double prevBlockDuration;
                                        switch (FileSchema)
                                        {
                                            case 5:
                                                prevBlockDuration = prevBlocksampleRate * 1.0004;
                                                break;
                                            case 8:
                                                prevBlockDuration = prevBlocksampleRate * 1.0;
                                                break;
                                            default:
                                                prevBlockDuration = prevBlocksampleRate * 1.004;
                                                break;
                                        }
                                        if (duration.TotalMilliseconds > (2 * prevBlockDuration))
                                        {
                                            var ss = XDate.DateTimeToXLDate(previous);
                                            pointPairList.Add(ss, double.MaxValue, isDaylightSaving);

                                        }

                                    }
                                }


                                // Walks the sample byte offsets of this block, SampleSize bytes
                                // apart, for samplesTotalInBlock samples.
                                for (int i = FirstDataOffset + (DataBlockSize * (currentBlock - 1)); i < FirstDataOffset + (DataBlockSize * (currentBlock - 1)) + (samplesTotalInBlock * SampleSize); i += SampleSize)
                                {
                                    var dPoint = Convert.ToDateTime(blockStartTime.ToString("yyyy-MM-dd HH:mm:ss.fff"));

                                    // Milliseconds are kept in the comparison, and the break ends
                                    // only this block's samples.
                                    if (dPoint >= NextFileStartTime && NextFileStartTime != DateTime.MinValue)
                                    {
                                        IsOverlappedData = true;
                                        break;
                                    }
                                    var xValue = (double)new XDate(dPoint.Year, dPoint.Month, dPoint.Day, dPoint.Hour, dPoint.Minute, dPoint.Second, dPoint.Millisecond);
                                    string strChannelValue;
                                    // Same decoding as the file overload: a float for schema 8,
                                    // otherwise an Int32 or Int16 chosen by SampleSize.
                                    if (FileSchema == 8)
                                        strChannelValue = Convert.ToString(BitConverter.ToSingle(BinaryFileContent, i));
                                    else if (SampleSize == 4)
                                        strChannelValue = Convert.ToString(BitConverter.ToInt32(BinaryFileContent, i));
                                    else
                                        strChannelValue = Convert.ToString(BitConverter.ToInt16(BinaryFileContent, i));
                                    double dValue;
                                    bool isValue = Double.TryParse(strChannelValue, out dValue);
                                    if (dValue == Double.PositiveInfinity || dValue == Double.NegativeInfinity || Double.IsNaN(dValue))
                                        isValue = false;
                                    //dark green color will be plotted for the data which is unable to parsed
                                    if (!isValue)
                                    {
                                        //a dummy point added to create new point
                                        pointPairList.Add(xValue, double.MaxValue, isDaylightSaving);
                                    }
                                    else
                                    {
                                        // Convert the data-value from stored to human readable form based on the dps set
                                        if (dataEngRange > 0)
                                        {
                                            if (!fileHeader.IsPRIDERIXFile)
                                                dValue = dValue / Math.Pow(10, dataEngRange);
                                            else
                                                dValue = Math.Round(dValue, dataEngRange);
                                        }
                                        pointPairList.Add(xValue, dValue, isDaylightSaving);
                                    }
                                    // With the schema factor, a 1000 ms rate advances 1000.4 ms
                                    // for schema 5, 1000 ms for schema 8 and 1004 ms for other
                                    // schemas.
                                    if (FileSchema == 5)
                                        blockStartTime = blockStartTime.AddMilliseconds(sampleRate * 1.0004);
                                    else if (FileSchema == 8)
                                        blockStartTime = blockStartTime.AddMilliseconds(sampleRate * 1.0);
                                    else
                                        blockStartTime = blockStartTime.AddMilliseconds(sampleRate * 1.004);

                                }
                                // Same trailing gap test as the file overload, but the trial step
                                // and the step back both use the schema factor, so the marker
                                // lands on the last sample's time.
                                if (currentBlock < BlockCount && samplesTotalInBlock < MaxSamples)
                                {
                                    //Addin Gap in session start time

                                    var actualCurrBlockStartTime = blockStartTime;
                                    switch (FileSchema)
                                    {
                                        case 5:
                                            blockStartTime = blockStartTime.AddMilliseconds(sampleRate * 1.0004);
                                            break;
                                        case 8:
                                            blockStartTime = blockStartTime.AddMilliseconds(sampleRate * 1.0);
                                            break;
                                        default:
                                            blockStartTime = blockStartTime.AddMilliseconds(sampleRate * 1.004);
                                            break;
                                    }
                                    blockStartTime = blockStartTime.AddMilliseconds(-blockStartTime.Millisecond);
                                    prevcurrentBlkStart = prevcurrentBlkStart.AddMilliseconds(-prevcurrentBlkStart.Millisecond);
                                    if (blockStartTime == prevcurrentBlkStart || prevcurrentBlkStart < blockStartTime)
                                        //Checks if there are multiple blocks with same start time and ignores
                                        continue;
                                    blockStartTime = actualCurrBlockStartTime;


                                    // With no points yet, nothing is marked.
                                    if (pointPairList.Count > 0)
                                    {
                                        switch (FileSchema)
                                        {
                                            case 5:
                                                blockStartTime = blockStartTime.AddMilliseconds(-(sampleRate * 1.0004));
                                                break;
                                            case 8:
                                                blockStartTime = blockStartTime.AddMilliseconds(-(sampleRate * 1.0));
                                                break;
                                            default:
                                                blockStartTime = blockStartTime.AddMilliseconds(-(sampleRate * 1.004));
                                                break;
                                        }
                                        var dPoint = Convert.ToDateTime(blockStartTime.ToString("yyyy-MM-dd HH:mm:ss.fff"));


                                        var xValue = (double)new XDate(dPoint.Year, dPoint.Month, dPoint.Day, dPoint.Hour, dPoint.Minute, dPoint.Second, dPoint.Millisecond);
                                        pointPairList.Add(xValue, double.MaxValue, isDaylightSaving);

                                    }


                                }

                                // Ends the loop once the last block has been processed, even if
                                // endBlock is larger.
                                if (currentBlock >= BlockCount)
                                    break;
                            }
                        }

                    }
                }
                catch (FormatException)
                {
                }
            }
            // Points gathered before a format error are returned without any message.
            return pointPairList;
        }
        #endregion

        #region Block Related Methods

        /// <summary>
        /// Searches backwards from endBlock over at most MaximumBlocksRead blocks for one whose
        /// span contains expDate, and returns its number or 0. A span runs from the start to start
        /// + count * rate ms, both ends included, so 600 samples at 1000 ms cover 10 minutes.
        /// Blocks before 1980, with unreadable times or with out-of-range counts are passed over.
        /// Duplicate starts are not checked, so the later of two equal blocks is found first.
        /// </summary>
        internal int GetBlockNumberForDate(int endBlock, DateTime expDate)
        {
            var blockNo = 0;
            if (BinaryFileContent != null)
            {
                var currBlockStart = DateTime.MinValue;
                var currBlockEnd = currBlockStart;
                bool isDateValid = false;
                // The lower bound is exclusive: endBlock 300 with a MaximumBlocksRead of 100 scans
                // blocks 300 down to 201, and an endBlock below MaximumBlocksRead scans down to 1.
                // The window is worked out from endBlock as passed in, before the cap to
                // BlockCount below.
                int maxBlockReadNo = endBlock - MaximumBlocksRead;//to get number of blocks available in the file
                if (endBlock < MaximumBlocksRead)
                    maxBlockReadNo = 0;
                if (BlockCount < endBlock)
                    endBlock = BlockCount;
                try
                {
                    blockNo = endBlock;
                    for (; blockNo > maxBlockReadNo; blockNo--)
                    {
                        //Deriving Datetime for the file

                        try
                        {
                            currBlockStart = new DateTime(BitConverter.ToInt64(BinaryFileContent, OffsetFirstBlockStartTime + ((blockNo - 1) * DataBlockSize)));
                            currBlockStart = currBlockStart.AddYears(+1600);
                        }
                        catch (ArgumentException)
                        {
                            continue;
                        }
                        if (currBlockStart.Year >= 1980)
                        {
                            var samplesTotalInBlock = BitConverter.ToInt16(BinaryFileContent, FirstBlockSizeOffset + ((blockNo - 1) * DataBlockSize));
                            if (samplesTotalInBlock <= MaxSamples && samplesTotalInBlock >= 0)
                            {
                                int sampleRate = BitConverter.ToInt32(BinaryFileContent, OffsetSampleRate + ((blockNo - 1) * DataBlockSize));
                                // Uses the raw rate with no schema factor, and full millisecond
                                // precision on both sides of the comparison.
                                currBlockEnd = currBlockStart.AddMilliseconds(samplesTotalInBlock * sampleRate);
                                if (expDate >= currBlockStart && expDate <= currBlockEnd)
                                {
                                    isDateValid = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (!isDateValid)
                    {
                        //If there are no exact blocks with the given time,returns 0 as the block number
                        blockNo = 0;
                    }
                }
                catch (FormatException exp)
                {
                    Utility.ErrorMessageBox(exp.Message);
                }
            }
            return blockNo;
        }

        /// <summary>
        /// Scans forward from block 1 and returns the first block whose span contains expDate. If
        /// expDate falls in the gap between the previous block's end and this block's start, the
        /// block after the gap is returned. If nothing matches, the result is 0. Times are compared
        /// to whole seconds, there is no 1980 check, and the whole file is scanned.
        /// </summary>
        internal int GetBlockNumberForDate(DateTime expDate)
        {
            var blockNo = 0;
            if (BinaryFileContent != null)
            {
                var currBlockStart = DateTime.MinValue;
                var currBlockEnd = currBlockStart;
                var prevBlockEnd = currBlockStart;
                var isDateValid = false;
                var blockCount = BlockCount;
                try
                {
                    for (blockNo = 1; blockNo <= blockCount; blockNo++)
                    {
                        //Deriving Datetime for the file

                        try
                        {
                            currBlockStart = new DateTime(BitConverter.ToInt64(BinaryFileContent, OffsetFirstBlockStartTime + ((blockNo - 1) * DataBlockSize)));
                            currBlockStart = currBlockStart.AddYears(+1600);
                        }
                        catch (ArgumentException)
                        {
                            continue;
                        }
                        var samplesTotalInBlock = BitConverter.ToInt16(BinaryFileContent, FirstBlockSizeOffset + ((blockNo - 1) * DataBlockSize));
                        if (samplesTotalInBlock <= MaxSamples && samplesTotalInBlock >= 0)
                        {
                            int sampleRate = BitConverter.ToInt32(BinaryFileContent, OffsetSampleRate + ((blockNo - 1) * DataBlockSize));
                            currBlockEnd = currBlockStart.AddMilliseconds(samplesTotalInBlock * sampleRate);
                            // Milliseconds are cut from the block start, the block end and
                            // expDate, so 10:00:00.900 is compared as 10:00:00. Trimming expDate
                            // again on later blocks leaves it unchanged.
                            currBlockStart = currBlockStart.AddMilliseconds(-currBlockStart.Millisecond);
                            expDate = expDate.AddMilliseconds(-expDate.Millisecond);
                            currBlockEnd = currBlockEnd.AddMilliseconds(-currBlockEnd.Millisecond);

                            // For block 1 the previous end is set to its own end, so the gap test
                            // cannot match before the first block, and a date earlier than block 1
                            // returns 0.
                            if (blockNo == 1)
                            {
                                prevBlockEnd = currBlockEnd;
                            }
                            // Suppose block 3 ends at 10:10:00 and block 4 starts at 10:15:00.
                            // Then 10:12:00 matches block 4 by the gap rule.
                            if (expDate >= currBlockStart && expDate <= currBlockEnd
                                ||
                          (expDate > prevBlockEnd && expDate < currBlockStart))
                            {
                                isDateValid = true;
                                break;
                            }
                            // Only blocks with an in-range count update prevBlockEnd, so a gap can
                            // stretch across blocks skipped for bad times or counts.
                            prevBlockEnd = currBlockEnd;
                        }

                    }
                    if (!isDateValid)
                    {
                        //If there are no exact blocks with the given time,returns 0 as the block number
                        blockNo = 0;
                    }
                }
                catch (FormatException exp)
                {
                    Utility.ErrorMessageBox(exp.Message);
                }
            }
            return blockNo;
        }
        /// <summary>
        /// Same forward search as the one-argument GetBlockNumberForDate, except that a block whose
        /// next block has the same stored start is passed over. Among equal starts, the last block
        /// is the one returned.
        /// </summary>
        internal int GetBlockNumberForEndDate(DateTime expDate)
        {
            var blockNo = 0;
            if (BinaryFileContent != null)
            {
                var currBlockStart = DateTime.MinValue;
                var currBlockEnd = currBlockStart;
                var prevBlockEnd = currBlockStart;
                var isDateValid = false;
                var blockCount = BlockCount;
                try
                {
                    for (blockNo = 1; blockNo <= blockCount; blockNo++)
                    {
                        //Deriving Datetime for the file

                        try
                        {
                            currBlockStart = new DateTime(BitConverter.ToInt64(BinaryFileContent, OffsetFirstBlockStartTime + ((blockNo - 1) * DataBlockSize)));
                            currBlockStart = currBlockStart.AddYears(+1600);

                            // The duplicate test compares full-precision stored times, before the
                            // millisecond trimming below.
                            if (blockNo < BlockCount)
                            {
                                var nextblockStartTime = new DateTime(BitConverter.ToInt64(BinaryFileContent, OffsetFirstBlockStartTime + (blockNo * DataBlockSize)));
                                nextblockStartTime = nextblockStartTime.AddYears(+1600);
                                if (currBlockStart == nextblockStartTime)
                                    //Checks if there are multiple blocks with same start time and ignores
                                    continue;
                            }
                        }
                        catch (ArgumentException)
                        {
                            continue;
                        }
                        var samplesTotalInBlock = BitConverter.ToInt16(BinaryFileContent, FirstBlockSizeOffset + ((blockNo - 1) * DataBlockSize));
                        if (samplesTotalInBlock <= MaxSamples && samplesTotalInBlock >= 0)
                        {
                            int sampleRate = BitConverter.ToInt32(BinaryFileContent, OffsetSampleRate + ((blockNo - 1) * DataBlockSize));
                            currBlockEnd = currBlockStart.AddMilliseconds(samplesTotalInBlock * sampleRate);
                            currBlockStart = currBlockStart.AddMilliseconds(-currBlockStart.Millisecond);
                            expDate = expDate.AddMilliseconds(-expDate.Millisecond);
                            currBlockEnd = currBlockEnd.AddMilliseconds(-currBlockEnd.Millisecond);

                            if (blockNo == 1)
                            {
                                prevBlockEnd = currBlockEnd;
                            }
                            if (expDate >= currBlockStart && expDate <= currBlockEnd
                                ||
                          (expDate > prevBlockEnd && expDate < currBlockStart))
                            {
                                isDateValid = true;
                                break;
                            }
                            prevBlockEnd = currBlockEnd;
                        }

                    }
                    if (!isDateValid)
                    {
                        //If there are no exact blocks with the given time,returns 0 as the block number
                        blockNo = 0;
                    }
                }
                catch (FormatException exp)
                {
                    Utility.ErrorMessageBox(exp.Message);
                }
            }
            return blockNo;
        }
        #endregion
        #region Methods to  read the file contents

        /// <summary>
        /// Only forwards to the base implementation.
        /// </summary>
        internal override void ReadOffsetDetails(int fileSchema)
        {
            base.ReadOffsetDetails(fileSchema);
        }
        /// <summary>
        /// After the base read, offsets and channel detail are loaded only when there is content.
        /// The schema passed to ReadOffsetDetails is the FileSchema in effect after the base read.
        /// </summary>
        internal override void ReadFileHeader(string fileName)
        {
            base.ReadFileHeader(fileName);
            if (BinaryFileContent.Length > 0)
            {
                ReadOffsetDetails(FileSchema);

                ReadFileHeaderChannelDetail(fileName);
            }
        }
        /// <summary>
        /// Fills slot 0 of the channel array with name, log-scale flag, trace colour, tags, units,
        /// decimal places and engineering range, reading fixed or schema-dependent offsets in
        /// BinaryFileContent. FileSchema and the offset values must already be set. The channel is
        /// always marked as analog.
        /// </summary>
        internal void ReadFileHeaderChannelDetail(string fileName)
        {
            // The rest of this method writes slot 0 both through fileHeader.ChannelHeaderData and
            // through _channelHeaderData, so it depends on the two being the same array after this
            // assignment.
            fileHeader.ChannelHeaderData = _channelHeaderData;
            _channelHeaderData[0] = new ChannelHeader();
            var arcType = FileTypeChecker.CheckFileType(fileName);
            fileHeader.ChannelHeaderData[0].ChannelName = GetChannelName(fileName, arcType);


            // Schema 5 is log scale only when the 16-bit value at byte 160 equals 13752; every
            // other value means linear.
            if (FileSchema == 5)
            {
                var isLogScale = BitConverter.ToInt16(BinaryFileContent, 160);
                _channelHeaderData[0].IsLogScale = isLogScale == 13752;
            }
            else if (FileSchema == 8)
            {

                // Schema 8 also carries a trace colour, stored as an Int32.
                _channelHeaderData[0].TraceColor = BitConverter.ToInt32(BinaryFileContent, OffsetTraceColor);
                var isLogScale = BitConverter.ToInt16(BinaryFileContent, 408);
                // For schema 8 only 13752 and 13748 set the flag. Any other value leaves
                // IsLogScale as the new ChannelHeader had it.
                if (isLogScale == 13752)
                {
                    _channelHeaderData[0].IsLogScale = true;
                }
                else if (isLogScale == 13748)
                {
                    _channelHeaderData[0].IsLogScale = false;
                }
            }
            else
            {
                // All schemas other than 5 and 8 are treated as linear.
                _channelHeaderData[0].IsLogScale = false;
            }
            // Tags are UTF-16 text in fixed-size fields; the size is a byte count, and the text is
            // cut at the first NUL. An empty tag falls back to the channel name.
            string chTag = Encoding.Unicode.GetString(BinaryFileContent, OffsetChannelTag, SizeChannelTag);
            int indexOfNullChar = chTag.IndexOf('\0');
            if (indexOfNullChar != -1)
            {
                chTag = chTag.Substring(0, indexOfNullChar);
            }
            if (string.IsNullOrEmpty(chTag))
            {
                chTag = fileHeader.ChannelHeaderData[0].ChannelName;
            }
            fileHeader.ChannelHeaderData[0].Tag = chTag;

            // An empty short tag falls back to the tag, which may itself already be the channel
            // name, so the fallback chain is short tag, then tag, then channel name.
            string shortTag = Encoding.Unicode.GetString(BinaryFileContent, OffsetShortChannelTag, SizeShortChannelTag);
            indexOfNullChar = shortTag.IndexOf('\0');
            if (indexOfNullChar != -1)
            {
                shortTag = shortTag.Substring(0, indexOfNullChar);
            }
            if (string.IsNullOrEmpty(shortTag))
            {
                shortTag = fileHeader.ChannelHeaderData[0].Tag;
            }
            fileHeader.ChannelHeaderData[0].ShortTag = shortTag;

            // Units are cut at the first NUL like the tags but have no fallback, so they may be
            // empty.
            string units = Encoding.Unicode.GetString(BinaryFileContent, OffsetUnits, SizeUnits);
            indexOfNullChar = units.IndexOf('\0');
            if (indexOfNullChar != -1)
            {
                units = units.Substring(0, indexOfNullChar);
            }
            fileHeader.ChannelHeaderData[0].Unit = units;
            // Decimal places, read as Int16, which every parse method uses to scale or round
            // values.
            fileHeader.ChannelHeaderData[0].EngRangeDps = BitConverter.ToInt16(BinaryFileContent, OffsetEngRangeDPs);

            int dataEngRange = fileHeader.ChannelHeaderData[0].EngRangeDps;
            long engineeringRangeHigh = 0;
            long engineeringRangeLow = 0;
            float engineeringRangeHighReal = 0;
            float engineeringRangeLowReal = 0;
            // Log-scale schema 5 channels get a fixed high bound of 10^9. The low bound is cast to
            // long, and 10^-9 truncates to 0.
            if (_channelHeaderData[0].IsLogScale && FileSchema == 5)
            {
                engineeringRangeHigh = (long)Math.Pow(10, 9);
                engineeringRangeLow = (long)Math.Pow(10, -9);
            }
            else if (FileSchema == 8)
            {
                // Schema 8 uses real bounds: a fixed 10^9 and 10^-9 for log scale, otherwise
                // floats read from the file.
                if (_channelHeaderData[0].IsLogScale)
                {
                    engineeringRangeHighReal = (float)Math.Pow(10, 9);
                    engineeringRangeLowReal = (float)Math.Pow(10, -9);
                }
                else
                {
                    engineeringRangeHighReal = BitConverter.ToSingle(BinaryFileContent, OffsetEngRangeHigh);
                    engineeringRangeLowReal = BitConverter.ToSingle(BinaryFileContent, OffsetEngRangeLow);
                }
            }
            else if ((OffsetEngRangeLow - OffsetEngRangeHigh) == 2)
            {
                // For other schemas the field width is taken from the distance between the high
                // and low offsets: 2 bytes means Int16, 4 bytes means Int32, and any other
                // distance falls back to Int16.
                engineeringRangeHigh = BitConverter.ToInt16(BinaryFileContent, OffsetEngRangeHigh);
                engineeringRangeLow = BitConverter.ToInt16(BinaryFileContent, OffsetEngRangeLow);
            }
            else if ((OffsetEngRangeLow - OffsetEngRangeHigh) == 4)
            {
                engineeringRangeHigh = BitConverter.ToInt32(BinaryFileContent, OffsetEngRangeHigh);
                engineeringRangeLow = BitConverter.ToInt32(BinaryFileContent, OffsetEngRangeLow);
            }
            else
            {
                engineeringRangeHigh = BitConverter.ToInt16(BinaryFileContent, OffsetEngRangeHigh);
                engineeringRangeLow = BitConverter.ToInt16(BinaryFileContent, OffsetEngRangeLow);
            }
            // Integer ranges are scaled like samples, so dps 1 turns 500 into 50.0. PRIDERIX real
            // ranges are only rounded.
            if (dataEngRange > 0)
            {
                try
                {
                    // This branch uses the PRIDERIX flag, but the real values are only filled for
                    // schema 8. An PRIDERIX file with another schema gets a range of 0.
                    if (fileHeader.IsPRIDERIXFile)
                    {
                        fileHeader.ChannelHeaderData[0].EngRangeHigh = Math.Round(engineeringRangeHighReal, dataEngRange);
                        fileHeader.ChannelHeaderData[0].EngRangeLow = Math.Round(engineeringRangeLowReal, dataEngRange);
                    }
                    else
                    {
                        fileHeader.ChannelHeaderData[0].EngRangeHigh = engineeringRangeHigh / Math.Pow(10, dataEngRange);
                        fileHeader.ChannelHeaderData[0].EngRangeLow = engineeringRangeLow / Math.Pow(10, dataEngRange);
                    }
                }
                catch (IOException exp)
                {
                    Utility.ErrorMessageBox(_errorCode + "001-" + exp.Message);
                }
            }
            else
            {
                // With no decimal places the bounds are stored unscaled. PRIDERIX files again take
                // the real bounds, which stay 0 unless the schema is 8.
                if (fileHeader.IsPRIDERIXFile)
                {
                    fileHeader.ChannelHeaderData[0].EngRangeHigh = engineeringRangeHighReal;
                    fileHeader.ChannelHeaderData[0].EngRangeLow = engineeringRangeLowReal;
                }
                else
                {
                    fileHeader.ChannelHeaderData[0].EngRangeHigh = engineeringRangeHigh;
                    fileHeader.ChannelHeaderData[0].EngRangeLow = engineeringRangeLow;
                }
            }
            fileHeader.ChannelHeaderData[0].ChannelType = ChannelType.Analog;
        }
        /// <summary>
        /// Gives block blockNumber's stored start and the time of its last sample, start + (count -
        /// 1) * rate ms, so 600 samples at 1000 ms end 599 s after the start. The local startTime
        /// holds the sample count, and a count of 0 puts the end one step before the start. The
        /// rate has no schema factor, and no check is made on blockNumber.
        /// </summary>
        public void GetBlockStartEndDate(int blockNumber, out DateTime startDate, out DateTime endDate)
        {
            var startTime = BitConverter.ToInt16(BinaryFileContent, FirstBlockSizeOffset + ((blockNumber - 1) * DataBlockSize));
            var currBlockStart = new DateTime(BitConverter.ToInt64(BinaryFileContent, OffsetFirstBlockStartTime + ((blockNumber - 1) * DataBlockSize)));
            currBlockStart = currBlockStart.AddYears(+1600);
            startDate = currBlockStart;
            var rate = BitConverter.ToInt32(BinaryFileContent, OffsetSampleRate + ((blockNumber - 1) * DataBlockSize));
            endDate = startDate.AddMilliseconds((startTime - 1) * rate);
        }
        /// <summary>
        /// Same computation as GetBlockStartEndDate, returned as a BlockDateRange. An
        /// ArgumentException from an out-of-range read is swallowed, leaving whichever of start and
        /// end had already been set.
        /// </summary>
        internal BlockDateRange GetBlockDateRange(int blockNumber)
        {
            BlockDateRange blockRange = new BlockDateRange();
            try
            {
                var startTime = BitConverter.ToInt16(BinaryFileContent, FirstBlockSizeOffset + ((blockNumber - 1) * DataBlockSize));
                var currBlockStart = new DateTime(BitConverter.ToInt64(BinaryFileContent, OffsetFirstBlockStartTime + ((blockNumber - 1) * DataBlockSize)));
                currBlockStart = currBlockStart.AddYears(+1600);
                blockRange.start = currBlockStart;
                var rate = BitConverter.ToInt32(BinaryFileContent, OffsetSampleRate + ((blockNumber - 1) * DataBlockSize));
                blockRange.end = currBlockStart.AddMilliseconds((startTime - 1) * rate);
            }
            catch (ArgumentException)
            {
            }
            return blockRange;
        }
        /// <summary>
        /// This method returns number of samples in a block
        /// </summary>
        /// <param name="blockIndex"></param>
        /// <returns></returns>
        internal int GetSamplesInBlock(int blockIndex)
        {
            // blockIndex is 1-based like the other block methods; the count is read as a signed
            // Int16 and is not range-checked.
            var totalsample = BitConverter.ToInt16(BinaryFileContent, FirstBlockSizeOffset + ((blockIndex - 1) * DataBlockSize));
            return totalsample;
        }
        #endregion

        #region methods to  parse min-max data of file content
        /// <summary>
        /// Read binary data and represent it as a point pair list
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="dataFileHeader"></param>
        /// <returns></returns>
        internal PointPairList ParseMaxMinData(string fileName, out DataFileHeader dataFileHeader)
        {
            // A missing file returns an empty list and a new DataFileHeader before any parser
            // state is changed.
            var pointPairlist = new PointPairList();
            dataFileHeader = new DataFileHeader();
            if (!File.Exists(fileName))
                return pointPairlist;
            FileName = fileName;
            // Uses this class's override, so offsets and channel detail are loaded when the
            // content is non-empty.
            ReadFileHeader(fileName);

            dataFileHeader = FileHeader;
            IsOverlappedData = false;
            var isDaylightSaving = false;
            var dataEngRange = fileHeader.ChannelHeaderData[0].EngRangeDps;
            // The same trailing window as ParseFileToPointPair: 500 blocks with a
            // MaximumBlocksRead of 100 start at block 400.
            int blockNoToStart = BlockCount - MaximumBlocksRead;//to get number of blocks available in the file
            int sampleOffset = 0;


            // Bytes per pair: two 4-byte floats for schema 8, two 2-byte integers otherwise.
            if (FileSchema == 8)
                sampleOffset = 8;
            else
                sampleOffset = 4;
            if (blockNoToStart < 1)
            {
                blockNoToStart = 1;
            }
            int sampleRate = BitConverter.ToInt32(BinaryFileContent, OffsetSampleRate + ((blockNoToStart - 1) * DataBlockSize));//default sample rate
            BlocksRead = blockNoToStart;
            try
            {
                // Block times here are read without a catch or a year check, and the sample count
                // is not range-checked before the pair loop uses it.
                for (int currentBlock = blockNoToStart; currentBlock <= BlockCount; currentBlock++)
                {
                    //Deriving Datetime for the file
                    DateTime blockStartTime = new DateTime(BitConverter.ToInt64(BinaryFileContent, OffsetFirstBlockStartTime + ((currentBlock - 1) * DataBlockSize)));
                    blockStartTime = blockStartTime.AddYears(+1600);
                    DateTime prevcurrentBlkStart = blockStartTime;

                    if (currentBlock < BlockCount)
                    {
                        prevcurrentBlkStart = new DateTime(BitConverter.ToInt64(BinaryFileContent, OffsetFirstBlockStartTime + (currentBlock * DataBlockSize)));
                        prevcurrentBlkStart = prevcurrentBlkStart.AddYears(+1600);
                        // Of equal starts, only the last block is read; the last block in the file
                        // is never skipped by this check.
                        if (blockStartTime == prevcurrentBlkStart)
                            //Checks if there are multiple blocks with same start time and ignores
                            continue;
                    }

                    var samplesTotalInBlock = BitConverter.ToInt16(BinaryFileContent, FirstBlockSizeOffset + ((currentBlock - 1) * DataBlockSize));
                    sampleRate = BitConverter.ToInt32(BinaryFileContent, OffsetSampleRate + ((currentBlock - 1) * DataBlockSize));
                    if (FileSchema == 8)
                        isDaylightSaving = PRIDERIXDayLightSaving.IsDaylightSavingFilePRIDERIX(BinaryFileContent, 512 + ((currentBlock - 1) * DataBlockSize));
                    // Pairs advance by sampleOffset bytes while the end offset is count *
                    // SampleSize bytes past the block's first sample.
                    for (int nOffsetStart = FirstDataOffset + (DataBlockSize * (currentBlock - 1)); nOffsetStart < FirstDataOffset + (DataBlockSize * (currentBlock - 1)) + (samplesTotalInBlock * SampleSize); nOffsetStart += sampleOffset)
                    {
                        var dPoint = Convert.ToDateTime(blockStartTime.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                        // The break ends only this block's pairs; later blocks are still visited.
                        if (dPoint >= NextFileStartTime && NextFileStartTime != DateTime.MinValue)
                        {
                            IsOverlappedData = true;
                            break;
                        }
                        double dMin, dMax;
                        var xValue = (double)new XDate(dPoint.Year, dPoint.Month, dPoint.Day, dPoint.Hour, dPoint.Minute, dPoint.Second, dPoint.Millisecond);
                        // Schema 8 pairs are two floats and others two Int16 values. The first
                        // value is taken as the minimum and the second as the maximum.
                        if (FileSchema == 8)
                        {
                            dMin = Convert.ToDouble(BitConverter.ToSingle(BinaryFileContent, nOffsetStart));
                            dMax = Convert.ToDouble(BitConverter.ToSingle(BinaryFileContent, nOffsetStart + 4));
                        }
                        else
                        {
                            dMin = Convert.ToDouble(BitConverter.ToInt16(BinaryFileContent, nOffsetStart));
                            dMax = Convert.ToDouble(BitConverter.ToInt16(BinaryFileContent, nOffsetStart + 2));
                        }
                        // The scaling choice here uses the schema rather than the PRIDERIX flag. Schema
                        // 8 values are rounded, and others are divided by 10^dps.
                        if (dataEngRange > 0)
                        {
                            if (FileSchema != 8)
                            {
                                dMin = dMin / Math.Pow(10, dataEngRange);
                                dMax = dMax / Math.Pow(10, dataEngRange);
                            }
                            else
                            {
                                dMin = Math.Round(dMin, dataEngRange);
                                dMax = Math.Round(dMax, dataEngRange);
                            }
                        }
                        // The step is the raw sample rate with no schema factor.
                        blockStartTime = blockStartTime.AddMilliseconds(sampleRate);
                        // Two points share one x, minimum first and maximum second, so the list
                        // holds two entries per pair.
                        pointPairlist.Add(xValue, dMin, isDaylightSaving);
                        pointPairlist.Add(xValue, dMax, isDaylightSaving);
                    }
                    // Same trailing gap test as ParseFileToPointPair, using raw rate steps and
                    // whole-second comparison.
                    if (currentBlock < BlockCount && samplesTotalInBlock < MaxSamples)
                    {
                        var actualCurrBlockStartTime = blockStartTime;
                        blockStartTime = blockStartTime.AddMilliseconds(sampleRate);
                        blockStartTime = blockStartTime.AddMilliseconds(-blockStartTime.Millisecond);
                        prevcurrentBlkStart = prevcurrentBlkStart.AddMilliseconds(-prevcurrentBlkStart.Millisecond);
                        if (blockStartTime == prevcurrentBlkStart || prevcurrentBlkStart < blockStartTime)
                            //Checks if there are multiple blocks with same start time and ignores
                            continue;
                        blockStartTime = actualCurrBlockStartTime;
                        if (pointPairlist.Count > 0)
                        {
                            blockStartTime = blockStartTime.AddMilliseconds(-sampleRate);
                            var dPoint = Convert.ToDateTime(blockStartTime.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                            var xValue = (double)new XDate(dPoint.Year, dPoint.Month, dPoint.Day, dPoint.Hour, dPoint.Minute, dPoint.Second, dPoint.Millisecond);
                            // Markers are added in twos so the list keeps two entries per x.
                            pointPairlist.Add(xValue, double.MaxValue, isDaylightSaving);
                            pointPairlist.Add(xValue, double.MaxValue, isDaylightSaving);
                        }
                    }
                    if (currentBlock >= BlockCount)
                        break;
                }
            }
            catch (IOException exp)
            {
                Utility.ErrorMessageBox(exp.Message);
            }
            // fileHeader is reassigned from the FileHeader property before the list is returned.
            fileHeader = FileHeader;
            return pointPairlist;
        }

        /// <summary>
        /// Read binary data and represent it as a point pair list
        /// </summary>
        /// <param name="startBlock"></param>
        /// <param name="endBlock"></param>
        /// <returns></returns>
        internal PointPairList ParseMaxMinData(int startBlock, int endBlock)
        {
            var pointPairList = new PointPairList();
            IsOverlappedData = false;
            // Reads FileHeader, so a header read must already have loaded the channel data;
            // nothing is read from disk.
            var dataEngRange = FileHeader.ChannelHeaderData[0].EngRangeDps;
            bool isDayLightSaving = false;
            try
            {
                // Only startBlock is raised to 1. endBlock is used as given, and the loop stops at
                // BlockCount once a processed block reaches it.
                if (startBlock <= 0)
                    startBlock = 1;

                DateTime blockStartTime = new DateTime(BitConverter.ToInt64(BinaryFileContent, OffsetFirstBlockStartTime + ((startBlock - 1) * DataBlockSize)));
                blockStartTime = blockStartTime.AddYears(+1600);
                // BlocksRead records the requested start even before any block has been checked.
                BlocksRead = startBlock;
                int sampleRate = BitConverter.ToInt32(BinaryFileContent, OffsetSampleRate + ((startBlock - 1) * DataBlockSize));
                int sampleOffset = 0;
                // Two 4-byte floats per pair for schema 8, two 2-byte integers otherwise.
                sampleOffset = FileSchema == 8 ? 8 : 4;
                for (var currentBlock = startBlock; currentBlock <= endBlock; currentBlock++)
                {
                    //Deriving Datetime for the file

                    var prevcurrentBlkStart = blockStartTime;
                    try
                    {
                        blockStartTime = new DateTime(BitConverter.ToInt64(BinaryFileContent, OffsetFirstBlockStartTime + ((currentBlock - 1) * DataBlockSize)));
                        blockStartTime = blockStartTime.AddYears(+1600);
                        if (currentBlock < BlockCount)
                        {
                            prevcurrentBlkStart = new DateTime(BitConverter.ToInt64(BinaryFileContent, OffsetFirstBlockStartTime + (currentBlock * DataBlockSize)));
                            prevcurrentBlkStart = prevcurrentBlkStart.AddYears(+1600);
                            // Duplicate starts are skipped except at endBlock, so the requested
                            // end block is still read when its count is in range.
                            if (blockStartTime == prevcurrentBlkStart && currentBlock != endBlock)
                                //Checks if there are multiple blocks with same start time and ignores
                                continue;
                        }
                    }
                    catch (ArgumentException)
                    {
                        continue;
                    }


                    var samplesTotalInBlock = BitConverter.ToInt16(BinaryFileContent, FirstBlockSizeOffset + ((currentBlock - 1) * DataBlockSize));
                    // An out-of-range count skips the block's pairs and the last-block break
                    // below.
                    if (samplesTotalInBlock <= MaxSamples && samplesTotalInBlock >= 0)
                    {
                        sampleRate = BitConverter.ToInt32(BinaryFileContent, OffsetSampleRate + ((currentBlock - 1) * DataBlockSize));

                        if (FileSchema == 8)
                            isDayLightSaving = PRIDERIXDayLightSaving.IsDaylightSavingFilePRIDERIX(BinaryFileContent, 512 + ((currentBlock - 1) * DataBlockSize));
                        // Pairs advance by sampleOffset bytes while the end offset is count *
                        // SampleSize bytes past the block's first sample.
                        for (int nOffsetStart = FirstDataOffset + (DataBlockSize * (currentBlock - 1)); nOffsetStart < FirstDataOffset + (DataBlockSize * (currentBlock - 1)) + (samplesTotalInBlock * SampleSize); nOffsetStart += sampleOffset)
                        {
                            var dPoint = Convert.ToDateTime(blockStartTime.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                            // The break ends only this block's pairs; later blocks in the range
                            // are still visited.
                            if (dPoint >= NextFileStartTime && NextFileStartTime != DateTime.MinValue)
                            {
                                IsOverlappedData = true;
                                break;
                            }
                            var xValue = (double)new XDate(dPoint.Year, dPoint.Month, dPoint.Day, dPoint.Hour, dPoint.Minute, dPoint.Second, dPoint.Millisecond);
                            double dMin, dMax;
                            if (FileSchema == 8)
                            {
                                dMin = Convert.ToDouble(BitConverter.ToSingle(BinaryFileContent, nOffsetStart));
                                dMax = Convert.ToDouble(BitConverter.ToSingle(BinaryFileContent, nOffsetStart + 4));
                            }
                            else
                            {
                                dMin = Convert.ToDouble(BitConverter.ToInt16(BinaryFileContent, nOffsetStart));
                                dMax = Convert.ToDouble(BitConverter.ToInt16(BinaryFileContent, nOffsetStart + 2));
                            }
                            if (dataEngRange > 0)
                            {
                                if (FileSchema != 8)
                                {
                                    dMin = dMin / Math.Pow(10, dataEngRange);
                                    dMax = dMax / Math.Pow(10, dataEngRange);
                                }
                                else
                                {
                                    dMin = Math.Round(dMin, dataEngRange);
                                    dMax = Math.Round(dMax, dataEngRange);
                                }
                            }
                            // The step is the raw sample rate with no schema factor, taken before
                            // the two points are added.
                            blockStartTime = blockStartTime.AddMilliseconds(sampleRate);
                            pointPairList.Add(xValue, dMin, isDayLightSaving);
                            pointPairList.Add(xValue, dMax, isDayLightSaving);
                        }
                        // A short block that is not the last gets two double.MaxValue markers at
                        // its last pair's time when the next block starts later than one more
                        // step, compared to whole seconds.
                        if (currentBlock < BlockCount && samplesTotalInBlock < MaxSamples)
                        {
                            //Addin Gap in session start time

                            var actualCurrBlockStartTime = blockStartTime;
                            blockStartTime = blockStartTime.AddMilliseconds(sampleRate);
                            blockStartTime = blockStartTime.AddMilliseconds(-blockStartTime.Millisecond);
                            prevcurrentBlkStart = prevcurrentBlkStart.AddMilliseconds(-prevcurrentBlkStart.Millisecond);

                            if (blockStartTime == prevcurrentBlkStart || prevcurrentBlkStart < blockStartTime)
                                //Checks if there are multiple blocks with same start time and ignores
                                continue;
                            blockStartTime = actualCurrBlockStartTime;

                            if (pointPairList.Count > 0)
                            {
                                blockStartTime = blockStartTime.AddMilliseconds(-sampleRate);
                                var dPoint = Convert.ToDateTime(blockStartTime.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                                var xValue = (double)new XDate(dPoint.Year, dPoint.Month, dPoint.Day, dPoint.Hour, dPoint.Minute, dPoint.Second, dPoint.Millisecond);
                                pointPairList.Add(xValue, double.MaxValue, isDayLightSaving);
                                pointPairList.Add(xValue, double.MaxValue, isDayLightSaving);

                            }
                        }
                        // Ends the loop once the last block has been processed, even if endBlock
                        // is larger.
                        if (currentBlock >= BlockCount)
                            break;
                    }

                }
            }
            catch (FormatException exp)
            {
                Utility.ErrorMessageBox(exp.Message);
            }
            // Points gathered before a format error are returned after its message is shown.
            return pointPairList;
        }
        #endregion


    }
}
