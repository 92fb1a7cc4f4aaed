/*
 * Reads one digital channel from a binary archive file held in BinaryFileContent and turns it into
 * a DataTable for storage or a ZedGraph PointPairList for charting. ReadFileHeader comes first: it
 * loads the content through the base parser, ReadOffsetDetails takes schema-specific offsets,
 * MaxSamples and the header size from GlobalData.binaryFileStructureDataTable, and
 * ReadFileHeaderChannelDetail fills the single ChannelHeader. Data follows the header in
 * fixed-size blocks, each with a stored sample count and a run of samples made of a tick timestamp
 * and a value, where only 0 and 1 count as valid readings. The parsers share NextFileStartTime,
 * IsOverlappedData and BlocksRead with their callers, and the block search methods and
 * GetPrevYValueForDate let charting choose a block range and the level in force at a chart edge.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.BusinessLogic.Classes;
using DataManagerPro.DataAccess.Utility;

using LightGraph;
using ZedGraph;


namespace DataManagerProfessional.Classes
{
    /// <summary>
    /// Handles a single channel per file: only element 0 of ChannelHeaderData is filled, and each
    /// sample becomes one time/value pair. Blocks are numbered from 1, so block n begins at
    /// firstDataOffSet + (n - 1) * DataBlockSize, and block 1 starts at firstDataOffSet itself.
    /// </summary>
    [Serializable]
    class BinaryDigitalFileParser : ArchiveFileParser
    {
        #region PRIVATE VARIABLES

        /// <summary>
        /// Cached header length, where zero means not yet known. ReadOffsetDetails overwrites it
        /// from the structure table, and HeaderSize falls back to its constant sum only while the
        /// field is still zero.
        /// </summary>
        private int _headerSize;
        private int _dataBlockSize;
        /// <summary>
        /// Each point-pair parse sets this to the block it started from, so a caller can see where
        /// the read window began; it is not incremented as blocks are read.
        /// </summary>
        internal int BlocksRead;
        private int _firstDataOffset;
        private int _firstBlockSizeOffset;
        private int _sampleSize;

        #endregion PRIVATE VARIABLES

        #region PROPERTIES

        /// <summary>
        /// Number of whole data blocks after the header, found by integer division: content of
        /// HeaderSize + 2.5 * DataBlockSize bytes gives 2, so a trailing partial block is not
        /// counted. It is recomputed on every get and depends on FileSchema through DataBlockSize
        /// and on _headerSize through HeaderSize, so it reflects the loaded file only after
        /// ReadFileHeader has run.
        /// </summary>
        public int BlockCount
        {
            get
            {
                int blockCount = (BinaryFileContent.Length - HeaderSize) / DataBlockSize;

                return blockCount;
            }
        }

        /// <summary>
        /// Returns the table-supplied header length once ReadOffsetDetails has set _headerSize;
        /// before that, or if the table gave zero, it stores and returns CONSTANTS.TwoFiftyTwo +
        /// CONSTANTS.Twenty.
        /// </summary>
        public int HeaderSize
        {
            get
            {
                if (_headerSize == 0)
                {
                    _headerSize = CONSTANTS.TwoFiftyTwo + CONSTANTS.Twenty;
                }

                return _headerSize;
            }
        }

        /// <summary>
        /// Block length depends on the schema: schema CONSTANTS.Eight uses CONSTANTS.FiveOneTwo
        /// bytes per block and every other schema CONSTANTS.SixOneTwo. It is recomputed on each
        /// get, so it follows FileSchema when another file is loaded.
        /// </summary>
        public int DataBlockSize
        {
            get
            {
                _dataBlockSize = FileSchema == CONSTANTS.Eight
                    ? CONSTANTS.FiveOneTwo
                    : CONSTANTS.SixOneTwo;
                return _dataBlockSize;
            }
        }

        /// <summary>
        /// Length of one sample record as a sum of three constants. Methods multiply a block's
        /// stored sample count by it to reach the timestamp of that block's last sample, while the
        /// sample loops step from record to record by CONSTANTS.Twelve.
        /// </summary>
        public int SampleSize
        {
            get
            {
                _sampleSize = CONSTANTS.Four + CONSTANTS.Two + CONSTANTS.Six;
                return _sampleSize;
            }
        }

        public int FirstBlockSizeOffset
        {
            get
            {
                _firstBlockSizeOffset = CONSTANTS.TwoSeventyEight;
                return _firstBlockSizeOffset;
            }
        }

        public int FirstDataOffset
        {
            get
            {
                _firstDataOffset = CONSTANTS.TwoEighty;
                return _firstDataOffset;
            }
        }

        #endregion PROPERTIES

        #region PUBLIC VARIABLES

        /// <summary>
        /// One-element array for the file's only channel header. ReadFileHeaderChannelDetail hands
        /// this same array to fileHeader, so a write through either reference is seen through the
        /// other.
        /// </summary>
        public ChannelHeader[] ChannelHeaderData = new ChannelHeader[1];

        /// <summary>
        /// Chart start date
        /// </summary>
        public DateTime ChartStartDate = DateTime.MinValue;

        /// <summary>
        /// Chart end date
        /// </summary>
        public DateTime ChartEndDate = DateTime.MinValue;

        #endregion PUBLIC VARIABLES

        #region PUBLIC FUNCTIONS

        /// <summary>
        /// I Open the data file, process it and return the datatable back for storing to DB.
        /// Assumptions : None
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal override DataTable ParseFileToDataTable(string fileName, out DataFileHeader dataFileHeader,
            bool isOpenPackage, bool isNextFileDayLightSavingFile, bool isSinglePRIDERIXFile)
        {
            // For all binary digital parsing operation, 
            // we retrieve the file header before processing
            // the binary file
            ReadFileHeader(fileName);
            // The header read loads BinaryFileContent and the schema offsets, so it has to come
            // before any offset arithmetic below; the caller gets FileHeader through the out
            // parameter even when no rows follow.
            dataFileHeader = FileHeader;

            DataTable mydatatable = new DataTable("ChannelData");
            DataColumn timeStamp = new DataColumn("DateTime1", typeof(DateTime));
            ArchivedFileTypes archivedFileTypes = FileTypeChecker.CheckFileType(fileName);
            // The value column is named after the channel, with dots replaced by underscores and
            // the text upper-cased, so a channel named a.b gives the column A_B.
            string channelName = GetChannelName(fileName, archivedFileTypes);

            channelName = channelName.Replace('.', '_');
            channelName = channelName.ToUpper();
            DataColumn yValues = new DataColumn(channelName);
            mydatatable.Columns.AddRange(new[] { timeStamp, yValues });

            bool isDayLightSaving = dataFileHeader.IsDaylightSavingFile;
            // Byte 1 of the content picks the schema row of the structure table, filtered to
            // DataType 1. The code takes rows[0], so the table must hold such a row or an
            // IndexOutOfRangeException follows. Column Twenty_Five gives the offset of the first
            // block's first timestamp and column Twenty_Three the offset of the first block's
            // stored sample count.
            int schemaValue = Convert.ToInt32(BinaryFileContent[1]);
            string filter = "SchemaValue=" + schemaValue.ToString(CultureInfo.InvariantCulture) + " and DataType = 1";
            DataRow[] rows = GlobalData.binaryFileStructureDataTable.Select(filter);

            int firstDataOffSet = int.Parse(rows[0][CONSTANTS.Twenty_Five].ToString(), CultureInfo.InvariantCulture);
            int firstBlckSzOffset = int.Parse(rows[0][CONSTANTS.Twenty_Three].ToString(), CultureInfo.InvariantCulture);
            int numberOfSamplesinLastBlock = BitConverter.ToInt16(BinaryFileContent, firstBlckSzOffset +
                (BlockCount - 1) * DataBlockSize);

            int timeStampOffset = firstDataOffSet + (DataBlockSize * (BlockCount - 1)) +
                                        (numberOfSamplesinLastBlock * SampleSize);

            DateTime fileStartDateTime = new DateTime(BitConverter.ToInt64(BinaryFileContent, timeStampOffset));
            fileStartDateTime = fileStartDateTime.AddYears(CONSTANTS.SixteenHundred);
            DateTime prevDateTime = DateTime.MinValue;
            IsOverlappedData = false;

            string nlsString;

            if (!isOpenPackage)
            {
                // When no package is being opened and the header marks the file as daylight
                // saving, the next file's start moves one hour later. This matches the hour added
                // to each sample below, so both sides of the overlap test are on the same clock. A
                // MinValue start means there is no next file, and it is left unchanged.
                if ((isDayLightSaving && isNextFileDayLightSavingFile == false) || isDayLightSaving)
                {
                    if (NextFileStartTime != DateTime.MinValue)
                    {
                        NextFileStartTime = NextFileStartTime.AddHours(1);
                    }
                }
            }

            try
            {
                if (mydatatable.Rows.Count == 0)
                {
                    // Blocks run from 1 to BlockCount inclusive; block 3, for example, begins at
                    // firstDataOffSet + 2 * DataBlockSize.
                    for (int blockIndex = (int)CONSTANTS.One; blockIndex <= BlockCount; blockIndex++)
                    {
                        DateTime tempStartTime;

                        // A block is skipped when its first timestamp cannot be read or converted,
                        // for example an offset past the end or ticks outside DateTime's range, or
                        // when its start equals the next block's start. The last block has no next
                        // block, so for it only readability is checked.
                        try
                        {
                            // Ticks are read as a DateTime and shifted forward by
                            // CONSTANTS.SixteenHundred years, the conversion every timestamp in
                            // this class goes through; the DateTime constructor throws for ticks
                            // outside its range, and the catch below turns that into a skipped
                            // block.
                            tempStartTime = new DateTime(BitConverter.ToInt64(BinaryFileContent,
                                firstDataOffSet + ((blockIndex - (int)CONSTANTS.One) * DataBlockSize)));
                            tempStartTime = tempStartTime.AddYears(CONSTANTS.SixteenHundred);

                            if (blockIndex < BlockCount)
                            {
                                DateTime tempEndTime = new DateTime(BitConverter.ToInt64(BinaryFileContent,
                                    firstDataOffSet + (blockIndex * DataBlockSize)));
                                tempEndTime = tempEndTime.AddYears(CONSTANTS.SixteenHundred);

                                if (tempStartTime == tempEndTime)
                                {
                                    continue;
                                }
                            }
                        }
                        catch
                        {
                            continue;
                        }

                        // A block is accepted only when its start year is between
                        // CONSTANTS.OneNineEighty and 2100 and its start is strictly later than
                        // the previously accepted block. A block that steps back in time is
                        // therefore dropped together with all of its samples, and prevDateTime
                        // moves only on acceptance.
                        if (tempStartTime.Year >= CONSTANTS.OneNineEighty && tempStartTime.Year <= 2100 &&
                            tempStartTime > prevDateTime)
                        {
                            prevDateTime = tempStartTime;

                            // The stored count is treated as the index of the last sample, so one
                            // is added: a stored 4 gives 5 samples, and a stored -1 gives 0, which
                            // reads nothing.
                            int samples = BitConverter.ToInt16(BinaryFileContent,
                                firstBlckSzOffset + ((blockIndex - (int)CONSTANTS.One) * DataBlockSize)) + (int)CONSTANTS.One;

                            // For schema CONSTANTS.Eight the daylight saving flag is read again
                            // for each block, at CONSTANTS.FiveOneTwo bytes into the block span,
                            // and replaces the header value for this block's samples.
                            if (FileSchema == CONSTANTS.Eight)
                            {
                                isDayLightSaving = PRIDERIXDayLightSaving.IsDaylightSavingFilePRIDERIX(BinaryFileContent,
                                                                            CONSTANTS.FiveOneTwo + ((blockIndex - (int)CONSTANTS.One) * DataBlockSize));
                            }

                            // Blocks whose sample count is outside 0 to CONSTANTS.Fifty are
                            // skipped whole. The point-pair methods use MaxSamples from the
                            // structure table for this bound.
                            if (samples <= CONSTANTS.Fifty && samples >= CONSTANTS.Zero)
                            {
                                // Each sample record starts with an Int64 tick timestamp at
                                // sampleTimeStampOffset and holds an Int16 value CONSTANTS.Eight
                                // bytes later; the offset moves by CONSTANTS.Twelve per record.
                                int sampleTimeStampOffset = firstDataOffSet + (DataBlockSize * (blockIndex - 1));

                                for (int sampleIndex = (int)CONSTANTS.Zero; sampleIndex < samples; sampleIndex++)
                                {
                                    DateTime sampleTime;

                                    try
                                    {
                                        sampleTime = new DateTime(BitConverter.ToInt64(BinaryFileContent,
                                                                                                     sampleTimeStampOffset));
                                        sampleTime = sampleTime.AddYears(CONSTANTS.SixteenHundred);
                                    }
                                    catch
                                    {
                                        // When a sample's timestamp cannot be read, the offset is
                                        // moved to the next sample before continuing, so only
                                        // this sample is skipped.
                                        sampleTimeStampOffset += CONSTANTS.Twelve;
                                        continue;
                                    }

                                    // In case of non-existing files we will use the origional date and time from the header
                                    // for the package creation hence there will not be any need to do a day light saving adjustment
                                    if (!isOpenPackage)
                                    {
                                        // When no package is being opened, each sample of a
                                        // daylight saving block is shifted one hour later, the
                                        // same shift NextFileStartTime received above.
                                        if (isDayLightSaving)
                                        {
                                            sampleTime = sampleTime.AddHours(1);
                                        }
                                    }

                                    // For a multi-file PRIDERIX set in daylight saving, samples are
                                    // kept only in end blocks or non-start blocks. In a daylight
                                    // saving start block every sample is skipped, and its stride
                                    // is not advanced.
                                    if (isSinglePRIDERIXFile ||
                                        !fileHeader.IsPRIDERIXFile ||
                                        !isDayLightSaving ||
                                        !fileHeader.IsDayLightSavingStartBlock ||
                                        fileHeader.IsDayLightSavingEndBlock)
                                    {
                                        // A sample at or after the next file's start belongs to
                                        // that file. The break ends only this block's sample loop;
                                        // the block loop goes on to the next block, whose samples
                                        // face the same test.
                                        if (sampleTime >= NextFileStartTime && NextFileStartTime != DateTime.MinValue)
                                        {
                                            // if there is overlap return the datatable fetched so far
                                            IsOverlappedData = true;
                                            break;
                                        }

                                        DataRow newRow = mydatatable.NewRow();
                                        // Formatting as yyyy-MM-dd HH:mm:ss.fff and parsing back
                                        // removes ticks below a millisecond, so 10:00:00.1234567
                                        // is stored as 10:00:00.123.
                                        newRow[CONSTANTS.Zero] = Convert.ToDateTime(sampleTime.ToString("yyyy-MM-dd HH:mm:ss.fff"));

                                        // CONVERT THE y VALUE TO DOUBLE
                                        double yValue = Convert.ToDouble(BitConverter.ToInt16(BinaryFileContent, sampleTimeStampOffset + CONSTANTS.Eight));
                                        // Only 0 and 1 are stored as they are. Any other reading
                                        // becomes double.MaxValue when isOpenPackage is set, and
                                        // DBNull otherwise, which leaves the value cell empty for
                                        // that time.
                                        if (yValue == CONSTANTS.Zero || yValue == CONSTANTS.One)
                                        {
                                            newRow[CONSTANTS.One] = yValue;
                                        }
                                        // In case of live data an invalid sample is denoted by the maximum value
                                        else if (isOpenPackage)
                                        {
                                            newRow[CONSTANTS.One] = double.MaxValue;
                                        }
                                        else
                                        {
                                            newRow[CONSTANTS.One] = DBNull.Value;
                                        }

                                        mydatatable.Rows.Add(newRow);

                                        sampleTimeStampOffset += CONSTANTS.Twelve;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    nlsString = LanguageStringManager.GetNlsString("data_for_the_given_file_already_exist");
                    Utility.ErrorMessageBox(nlsString);
                }
            }
            catch (IOException exc)
            {
                Utility.ErrorMessageBox(exc.Message);
            }
            catch (DataException exc)
            {
                Utility.ErrorMessageBox(exc.Message);
            }

            // If an IOException or DataException was reported by message box, the rows gathered
            // before it are still returned; other exception types leave the method.
            return mydatatable;
        }

        /// <summary>
        /// I Open the data file, process it and return the datatable back for storing to DB.
        /// Assumptions : None
        /// </summary>
        internal DataTable ParseFileToDataTableForSpecificDateRange(string fileName, out DataFileHeader dataFileHeader,
            double slowestSampleRate, bool isSavePackage, bool isNextFileDayLightSavingFile, bool isSinglePRIDERIXFile)
        {
            // For all binary digital parsing operation, 
            // we retrieve the file header before processing
            // the binary file
            ReadFileHeader(fileName);
            // Follows ParseFileToDataTable step for step, with isSavePackage in place of
            // isOpenPackage, and also inserts filler rows so that consecutive rows in the table
            // are at most slowestSampleRate milliseconds apart.
            dataFileHeader = FileHeader;

            DataTable mydatatable = new DataTable("ChannelData");
            DataColumn timeStamp = new DataColumn("DateTime1", typeof(DateTime));
            ArchivedFileTypes archivedFileTypes = FileTypeChecker.CheckFileType(fileName);
            string channelName = GetChannelName(fileName, archivedFileTypes);

            channelName = channelName.Replace('.', '_');
            channelName = channelName.ToUpper();
            DataColumn yValues = new DataColumn(channelName);
            mydatatable.Columns.AddRange(new[] { timeStamp, yValues });

            bool isDayLightSaving = dataFileHeader.IsDaylightSavingFile;
            int schemaValue = Convert.ToInt32(BinaryFileContent[1]);
            string filter = "SchemaValue=" + schemaValue.ToString(CultureInfo.InvariantCulture) + " and DataType = 1";
            DataRow[] rows = GlobalData.binaryFileStructureDataTable.Select(filter);

            int firstDataOffSet = int.Parse(rows[0][CONSTANTS.Twenty_Five].ToString(), CultureInfo.InvariantCulture);
            int firstBlckSzOffset = int.Parse(rows[0][CONSTANTS.Twenty_Three].ToString(), CultureInfo.InvariantCulture);
            int numberOfSamplesinLastBlock = BitConverter.ToInt16(BinaryFileContent, firstBlckSzOffset +
                (BlockCount - 1) * DataBlockSize);

            int timeStampOffset = firstDataOffSet + (DataBlockSize * (BlockCount - 1)) +
                                        (numberOfSamplesinLastBlock * SampleSize);

            DateTime fileStartDateTime = new DateTime(BitConverter.ToInt64(BinaryFileContent, timeStampOffset));
            fileStartDateTime = fileStartDateTime.AddYears(CONSTANTS.SixteenHundred);
            DateTime prevDateTime = DateTime.MinValue;
            IsOverlappedData = false;

            string nlsString;

            // Same next-file shift as in ParseFileToDataTable, here skipped when a package is
            // being saved.
            if (!isSavePackage)
            {
                if ((isDayLightSaving && isNextFileDayLightSavingFile == false) || isDayLightSaving)
                {
                    if (NextFileStartTime != DateTime.MinValue)
                    {
                        NextFileStartTime = NextFileStartTime.AddHours(1);
                    }
                }
            }

            try
            {
                if (mydatatable.Rows.Count == 0)
                {
                    for (int blockIndex = (int)CONSTANTS.One; blockIndex <= BlockCount; blockIndex++)
                    {
                        DateTime tempStartTime;

                        try
                        {
                            tempStartTime = new DateTime(BitConverter.ToInt64(BinaryFileContent,
                                firstDataOffSet + ((blockIndex - (int)CONSTANTS.One) * DataBlockSize)));
                            tempStartTime = tempStartTime.AddYears(CONSTANTS.SixteenHundred);

                            if (blockIndex < BlockCount)
                            {
                                DateTime tempEndTime = new DateTime(BitConverter.ToInt64(BinaryFileContent,
                                    firstDataOffSet + (blockIndex * DataBlockSize)));
                                tempEndTime = tempEndTime.AddYears(CONSTANTS.SixteenHundred);

                                if (tempStartTime == tempEndTime)
                                {
                                    continue;
                                }
                            }
                        }
                        catch
                        {
                            continue;
                        }

                        if (tempStartTime.Year >= CONSTANTS.OneNineEighty && tempStartTime.Year <= 2100 &&
                            tempStartTime > prevDateTime)
                        {
                            prevDateTime = tempStartTime;

                            int samples = BitConverter.ToInt16(BinaryFileContent,
                                firstBlckSzOffset + ((blockIndex - (int)CONSTANTS.One) * DataBlockSize)) + (int)CONSTANTS.One;

                            if (FileSchema == CONSTANTS.Eight)
                            {
                                isDayLightSaving = PRIDERIXDayLightSaving.IsDaylightSavingFilePRIDERIX(BinaryFileContent,
                                                                            CONSTANTS.FiveOneTwo + ((blockIndex - (int)CONSTANTS.One) * DataBlockSize));
                            }

                            if (samples <= CONSTANTS.Fifty && samples >= CONSTANTS.Zero)
                            {
                                int sampleTimeStampOffset = firstDataOffSet + (DataBlockSize * (blockIndex - 1));

                                for (int sampleIndex = (int)CONSTANTS.Zero; sampleIndex < samples; sampleIndex++)
                                {
                                    DateTime sampleTime;

                                    try
                                    {
                                        sampleTime = new DateTime(BitConverter.ToInt64(BinaryFileContent,
                                                                                                     sampleTimeStampOffset));
                                        sampleTime = sampleTime.AddYears(CONSTANTS.SixteenHundred);
                                    }
                                    catch
                                    {
                                        sampleTimeStampOffset += CONSTANTS.Twelve;
                                        continue;
                                    }

                                    // In case of non-existing files we will use the origional date and time from the header
                                    // for the package creation hence there will not be any need to do a day light saving adjustment
                                    if (!isSavePackage)
                                    {
                                        if (isDayLightSaving)
                                        {
                                            sampleTime = sampleTime.AddHours(1);
                                        }
                                    }

                                    // Same filter as in ParseFileToDataTable: a sample is dropped
                                    // only for a multi-file PRIDERIX set in daylight saving whose
                                    // header marks a start block and not an end block.
                                    if (isSinglePRIDERIXFile ||
                                        !fileHeader.IsPRIDERIXFile ||
                                        !isDayLightSaving ||
                                        !fileHeader.IsDayLightSavingStartBlock ||
                                        fileHeader.IsDayLightSavingEndBlock)
                                    {
                                        if (sampleTime >= NextFileStartTime && NextFileStartTime != DateTime.MinValue)
                                        {
                                            // if there is overlap return the datatable fetched so far
                                            IsOverlappedData = true;
                                            break;
                                        }

                                        // The time is cut to milliseconds before it is stored and
                                        // before the gap to the previous row is measured, so gaps
                                        // are computed on the values the table holds.
                                        sampleTime = Convert.ToDateTime(sampleTime.ToString("yyyy-MM-dd HH:mm:ss.fff"));

                                        // CONVERT THE y VALUE TO DOUBLE
                                        double yValue = Convert.ToDouble(BitConverter.ToInt16(BinaryFileContent, sampleTimeStampOffset + CONSTANTS.Eight));
                                        // The sample's row is built here but added only after any
                                        // filler rows, which keeps the table in time order.
                                        DataRow newRow = mydatatable.NewRow();
                                        newRow[CONSTANTS.Zero] = sampleTime;
                                        if (yValue == CONSTANTS.Zero || yValue == CONSTANTS.One)
                                        {
                                            newRow[CONSTANTS.One] = yValue;
                                        }
                                        // In case of live data an invalid sample is denoted by the maximum value
                                        else if (isSavePackage)
                                        {
                                            newRow[CONSTANTS.One] = double.MaxValue;
                                        }
                                        else
                                        {
                                            newRow[CONSTANTS.One] = DBNull.Value;
                                        }

                                        // When the previous row lies more than slowestSampleRate
                                        // ms before this sample, filler rows are added one step
                                        // apart from the previous row's time until at most one
                                        // step remains. With the last row at 10:00:00.000, a
                                        // sample at 10:00:00.350 and a rate of 100, fillers go in
                                        // at .100, .200 and .300 and then the sample row. The
                                        // first row of the table gets no fillers.
                                        if (sampleIndex < samples && sampleIndex >= CONSTANTS.Zero && mydatatable.Rows.Count > CONSTANTS.Zero)
                                        {
                                            DateTime lastDate = Convert.ToDateTime(mydatatable.Rows[mydatatable.Rows.Count -
                                                1][CONSTANTS.Zero]);
                                            TimeSpan timeSpan = sampleTime - lastDate;

                                            if (timeSpan.TotalMilliseconds > slowestSampleRate)
                                            {
                                                while (timeSpan.TotalMilliseconds > slowestSampleRate)
                                                {
                                                    lastDate = lastDate.AddMilliseconds(slowestSampleRate);

                                                    DataRow additionalRow = mydatatable.NewRow();
                                                    additionalRow[CONSTANTS.Zero] = lastDate;

                                                    if (yValue == CONSTANTS.Zero || yValue == CONSTANTS.One)
                                                    {
                                                        // For a valid new sample, or when saving a package,
                                                        // each filler copies the value of the table's last
                                                        // row, which after the first filler is the filler
                                                        // before it, so one value is carried across the
                                                        // whole gap; otherwise each filler gets DBNull.
                                                        additionalRow[CONSTANTS.One] = mydatatable.Rows[mydatatable.Rows.Count - 1][CONSTANTS.One];
                                                    }
                                                    // In case of live data the previous value is repeated
                                                    else if (isSavePackage)
                                                    {
                                                        additionalRow[CONSTANTS.One] = mydatatable.Rows[mydatatable.Rows.Count -
                                                            1][CONSTANTS.One];
                                                    }
                                                    else
                                                    {
                                                        additionalRow[CONSTANTS.One] = DBNull.Value;
                                                    }

                                                    timeSpan = sampleTime - lastDate;
                                                    mydatatable.Rows.Add(additionalRow);
                                                }
                                            }
                                        }

                                        mydatatable.Rows.Add(newRow);

                                        sampleTimeStampOffset += CONSTANTS.Twelve;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    nlsString = LanguageStringManager.GetNlsString("data_for_the_given_file_already_exist");
                    Utility.ErrorMessageBox(nlsString);
                }
            }
            catch (IOException exc)
            {
                Utility.ErrorMessageBox(exc.Message);
            }
            catch (DataException exc)
            {
                Utility.ErrorMessageBox(exc.Message);
            }

            return mydatatable;
        }

        /// <summary>
        /// I Open the data file, process it and return the PointPair back for storing to DB.
        /// Assumptions : None
        /// </summary>
        internal override PointPairList ParseFileToPointPair(string fileName, out DataFileHeader dataFileHeader)
        {
            // Charts the tail of the file: FileName is recorded and the header reloaded, then
            // blocks from MaximumBlocksRead before the last block up to the last block are turned
            // into points. MaximumBlocksRead is only known after this header read, because
            // ReadOffsetDetails sets it.
            FileName = fileName;
            ReadFileHeader(fileName);
            dataFileHeader = FileHeader;

            PointPairList pointPairList = new PointPairList();

            DateTime prevDateTime = DateTime.MinValue;
            int schemaValue = Convert.ToInt32(BinaryFileContent[1]);
            string filter = "SchemaValue=" + schemaValue.ToString(CultureInfo.InvariantCulture) + " and DataType = 1";
            DataRow[] rows = GlobalData.binaryFileStructureDataTable.Select(filter);

            int firstDataOffSet = int.Parse(rows[0][CONSTANTS.Twenty_Five].ToString(), CultureInfo.InvariantCulture);
            int firstBlckSzOffset = int.Parse(rows[0][CONSTANTS.Twenty_Three].ToString(), CultureInfo.InvariantCulture);

            DateTime fileStartDateTime = new DateTime(BitConverter.ToInt64(BinaryFileContent, firstDataOffSet));
            fileStartDateTime = fileStartDateTime.AddYears(CONSTANTS.SixteenHundred);
            IsOverlappedData = false;
            // Passed as the third argument of every Add below. It is reassigned only for schema
            // CONSTANTS.Eight, so for other schemas it stays false.
            bool isdaylightsavingStartBlock = false;

            // The window ends at the last block and starts MaximumBlocksRead blocks before it, but
            // not below block 1: with BlockCount 50 and MaximumBlocksRead 20, blocks 30 to 50 are
            // read, and with BlockCount 10, blocks 1 to 10.
            int blockStart = BlockCount - MaximumBlocksRead;

            if (blockStart < 1)
            {
                blockStart = (int)CONSTANTS.One;
            }

            // Callers read BlocksRead to learn the first block of the window.
            BlocksRead = blockStart;

            try
            {
                for (int blockIndex = blockStart; blockIndex <= BlockCount; blockIndex++)
                {
                    DateTime tempStartTime;

                    try
                    {
                        tempStartTime = new DateTime(BitConverter.ToInt64(BinaryFileContent, firstDataOffSet +
                                                                                                      ((blockIndex - (int)CONSTANTS.One) *
                                                                                                       DataBlockSize)));
                        tempStartTime = tempStartTime.AddYears(CONSTANTS.SixteenHundred);

                        if (blockIndex < BlockCount)
                        {
                            DateTime tempEndTime = new DateTime(BitConverter.ToInt64(BinaryFileContent,
                                firstDataOffSet + (blockIndex * DataBlockSize)));
                            tempEndTime = tempEndTime.AddYears(CONSTANTS.SixteenHundred);

                            if (tempStartTime == tempEndTime)
                            {
                                continue;
                            }
                        }
                    }
                    catch
                    {
                        continue;
                    }


                    if (tempStartTime.Year >= CONSTANTS.OneNineEighty && tempStartTime.Year <= 2100 &&
                        tempStartTime > prevDateTime)
                    {
                        prevDateTime = tempStartTime;

                        // One is added to the stored count as in the table parsers, and the result
                        // is checked against MaxSamples from the structure table.
                        int samples = BitConverter.ToInt16(BinaryFileContent, firstBlckSzOffset +
                                                                                                 ((blockIndex - (int)CONSTANTS.One) * DataBlockSize)) + 1;

                        if (samples <= MaxSamples && samples >= CONSTANTS.Zero)
                        {
                            int sampleTimeStampOffset = firstDataOffSet + (DataBlockSize * (blockIndex - 1));

                            if (schemaValue == CONSTANTS.Eight)
                            {
                                isdaylightsavingStartBlock = PRIDERIXDayLightSaving.IsDaylightSavingFilePRIDERIX(BinaryFileContent,
                                                                            CONSTANTS.FiveOneTwo + ((blockIndex - (int)CONSTANTS.One) * DataBlockSize));
                            }

                            for (int sampleIndex = (int)CONSTANTS.Zero; sampleIndex < samples; sampleIndex++)
                            {
                                DateTime timeStamp;

                                try
                                {
                                    timeStamp = new DateTime(BitConverter.ToInt64(BinaryFileContent, sampleTimeStampOffset));
                                }
                                catch
                                {
                                    // As in the table parse, the offset is moved to the next
                                    // sample before continuing, so only the unreadable sample
                                    // is skipped.
                                    sampleTimeStampOffset += CONSTANTS.Twelve;
                                    continue;
                                }
                                timeStamp = timeStamp.AddYears(CONSTANTS.SixteenHundred);
                                timeStamp = Convert.ToDateTime(timeStamp.ToString("yyyy-MM-dd HH:mm:ss.fff"));

                                // No daylight saving hour is added in this parse, so stored
                                // timestamps are compared to NextFileStartTime as they are.
                                if (timeStamp >= NextFileStartTime && NextFileStartTime != DateTime.MinValue)
                                {
                                    // The sample overlaps the next file
                                    IsOverlappedData = true;
                                    break;
                                }

                                // XDate turns the timestamp into ZedGraph's double date, used as
                                // the point's X value.
                                double xValue = new XDate(timeStamp.Year, timeStamp.Month, timeStamp.Day, timeStamp.Hour,
                                                              timeStamp.Minute, timeStamp.Second, timeStamp.Millisecond);

                                // CONVERT THE y VALUE TO DOUBLE
                                // In digital channel value woud be either 0 or 1, hence based on that I need to check when to convert sample to digital
                                double yValue = FileSchema == CONSTANTS.Eight
                                                            ? Convert.ToDouble(BinaryFileContent[sampleTimeStampOffset + CONSTANTS.Eight])
                                                            : Convert.ToDouble(BitConverter.ToInt16(BinaryFileContent,
                                                                                                   sampleTimeStampOffset + CONSTANTS.Eight));

                                // When the new sample lies more than CONSTANTS.OneHundred ms after
                                // the last point, a point repeating the last Y is placed
                                // CONSTANTS.OneHundred ms before the new sample, so the trace
                                // holds its level and then steps. With the last point at 10:00:00
                                // with Y 0 and a sample at 10:00:05 with Y 1, the list gets the
                                // new time minus CONSTANTS.OneHundred ms with Y 0, then 10:00:05
                                // with Y 1.
                                if (pointPairList.Count > CONSTANTS.Zero)
                                {
                                    DateTime lastDate = XDate.XLDateToDateTime(pointPairList[pointPairList.Count - 1].X);

                                    if ((timeStamp - lastDate).TotalMilliseconds > CONSTANTS.OneHundred)
                                    {
                                        lastDate = timeStamp.AddMilliseconds(-CONSTANTS.OneHundred);
                                        double newXValue = new XDate(lastDate.Year, lastDate.Month, lastDate.Day, lastDate.Hour,
                                                              lastDate.Minute, lastDate.Second, lastDate.Millisecond);
                                        double newYValue = pointPairList[pointPairList.Count - 1].Y;
                                        if ((timeStamp - lastDate).TotalMilliseconds <= CONSTANTS.OneHundred)
                                        {
                                            // Add the last value again so that we denote a square wave
                                            pointPairList.Add(newXValue, newYValue, isdaylightsavingStartBlock);
                                        }
                                    }
                                }

                                // Readings other than 0 and 1 are plotted at double.MaxValue.
                                if ((yValue == CONSTANTS.Zero || yValue == CONSTANTS.One))
                                {
                                    pointPairList.Add(xValue, yValue, isdaylightsavingStartBlock);
                                }
                                else
                                {
                                    pointPairList.Add(xValue, double.MaxValue, isdaylightsavingStartBlock);
                                }

                                sampleTimeStampOffset += CONSTANTS.Twelve;
                            }

                            // After an accepted block the scan stops once an overlap was found or
                            // the last block was processed; blocks rejected by the checks above
                            // never reach this test.
                            if (IsOverlappedData || blockIndex >= BlockCount)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch (IOException exc)
            {
                Utility.ErrorMessageBox(exc.Message);
            }
            catch (FormatException exc)
            {
                Utility.ErrorMessageBox(exc.Message);
            }

            return pointPairList;
        }

        /// <summary>
        /// Parse the blocks from the start block up to the end block into a point pair list
        /// </summary>
        /// <param name="startBlock">First block to read</param>
        /// <param name="endBlock">Last block to read</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal PointPairList ParseFileToPointPair(int startBlock, int endBlock)
        {
            // Reads an explicit block range without reloading the header, so BinaryFileContent,
            // FileSchema, MaxSamples and the structure table need to be set by an earlier
            // ReadFileHeader. A startBlock of 0 or less becomes 1, and endBlock is used as given.
            PointPairList pointPairList = new PointPairList();

            DateTime prevDateTime = DateTime.MinValue;

            if (startBlock <= CONSTANTS.Zero)
            {
                startBlock = (int)CONSTANTS.One;
            }

            int schemaValue = Convert.ToInt32(BinaryFileContent[1]);
            string filter = "SchemaValue=" + schemaValue.ToString(CultureInfo.InvariantCulture) + " and DataType = 1";
            DataRow[] rows = GlobalData.binaryFileStructureDataTable.Select(filter);

            int firstDataOffSet = int.Parse(rows[0][CONSTANTS.Twenty_Five].ToString(),CultureInfo.InvariantCulture);
            int firstBlckSzOffset = int.Parse(rows[0][CONSTANTS.Twenty_Three].ToString(),CultureInfo.InvariantCulture);

            DateTime fileStartDateTime = new DateTime(BitConverter.ToInt64(BinaryFileContent, firstDataOffSet));
            fileStartDateTime = fileStartDateTime.AddYears(CONSTANTS.SixteenHundred);
            IsOverlappedData = false;

            int blockStart = startBlock;

            BlocksRead = blockStart;

            try
            {
                for (int blockIndex = blockStart; blockIndex <= endBlock; blockIndex++)
                {
                    DateTime tempStartTime;

                    try
                    {
                        tempStartTime = new DateTime(BitConverter.ToInt64(BinaryFileContent, firstDataOffSet +
                                                                                                      ((blockIndex - (int)CONSTANTS.One) *
                                                                                                       DataBlockSize)));
                        tempStartTime = tempStartTime.AddYears(CONSTANTS.SixteenHundred);

                        if (blockIndex < BlockCount)
                        {
                            DateTime tempEndTime = new DateTime(BitConverter.ToInt64(BinaryFileContent,
                                firstDataOffSet + (blockIndex * DataBlockSize)));
                            tempEndTime = tempEndTime.AddYears(CONSTANTS.SixteenHundred);

                            if (tempStartTime == tempEndTime)
                            {
                                continue;
                            }
                        }
                    }
                    catch
                    {
                        continue;
                    }

                    // This overload accepts block start years from CONSTANTS.OneEightHundred,
                    // where the table parsers require CONSTANTS.OneNineEighty.
                    if (tempStartTime.Year >= CONSTANTS.OneEightHundred && tempStartTime.Year <= 2100 &&
                        tempStartTime > prevDateTime)
                    {
                        prevDateTime = tempStartTime;

                        // The stored count is used here without adding one; the inclusive loop
                        // below visits record offsets 0 through stored, so a stored 4 still reads
                        // 5 records.
                        int samples = BitConverter.ToInt16(BinaryFileContent, firstBlckSzOffset +
                                                                                                 ((blockIndex - (int)CONSTANTS.One) * DataBlockSize));
                        int msecgap = CONSTANTS.OneHundred;

                        if (samples <= MaxSamples && samples >= CONSTANTS.Zero)
                        {
                            bool isdaylightsavingStartBlock = false;

                            if (FileSchema == CONSTANTS.Eight)
                            {
                                isdaylightsavingStartBlock = PRIDERIXDayLightSaving.IsDaylightSavingFilePRIDERIX(BinaryFileContent,
                                                                            CONSTANTS.FiveOneTwo + ((blockIndex - (int)CONSTANTS.One) * DataBlockSize));
                            }

                            // Each pass moves to the next record in the for statement itself, so
                            // an unreadable timestamp skips exactly one record through continue.
                            for (int sampleTimeStampOffset = (firstDataOffSet + (DataBlockSize * (blockIndex - 1)));
                                sampleTimeStampOffset <= (firstDataOffSet + (DataBlockSize * (blockIndex - 1)) +
                                                                                (samples * SampleSize));
                                sampleTimeStampOffset += CONSTANTS.Twelve)
                            {
                                DateTime timeStamp;

                                try
                                {
                                    timeStamp = new DateTime(BitConverter.ToInt64(BinaryFileContent, sampleTimeStampOffset));
                                    timeStamp = timeStamp.AddYears(CONSTANTS.SixteenHundred);
                                }
                                catch
                                {
                                    continue;
                                }

                                timeStamp = Convert.ToDateTime(timeStamp.ToString("yyyy-MM-dd HH:mm:ss.fff"));

                                // On overlap only the sample loop ends; the block loop stops when
                                // it passes endBlock or processes BlockCount.
                                if (timeStamp >= NextFileStartTime && NextFileStartTime != DateTime.MinValue)
                                {
                                    // The sample overlaps the next file
                                    IsOverlappedData = true;
                                    break;
                                }

                                double xValue = new XDate(timeStamp.Year, timeStamp.Month, timeStamp.Day, timeStamp.Hour,
                                                              timeStamp.Minute, timeStamp.Second, timeStamp.Millisecond);

                                // CONVERT THE y VALUE TO DOUBLE
                                // In digital channel value woud be either 0 or 1, hence based on that I need to check when to convert sample to digital
                                double yValue = Convert.ToDouble(BitConverter.ToInt16(BinaryFileContent,
                                                                                        sampleTimeStampOffset + CONSTANTS.Eight));

                                if (pointPairList.Count > CONSTANTS.Zero)
                                {
                                    DateTime lastDate = XDate.XLDateToDateTime(pointPairList[pointPairList.Count - 1].X);
                                    if ((timeStamp - lastDate).TotalMilliseconds > msecgap)
                                    {
                                        lastDate = timeStamp.AddMilliseconds(-msecgap);
                                        double newXValue = new XDate(lastDate.Year, lastDate.Month, lastDate.Day, lastDate.Hour,
                                                              lastDate.Minute, lastDate.Second, lastDate.Millisecond);
                                        double newYValue = pointPairList[pointPairList.Count - 1].Y;
                                        if ((timeStamp - lastDate).TotalMilliseconds <= msecgap)
                                        {
                                            // Add the last value again so that we denote a square wave
                                            pointPairList.Add(newXValue, newYValue, isdaylightsavingStartBlock);
                                        }
                                    }
                                }

                                if ((yValue == CONSTANTS.Zero || yValue == CONSTANTS.One))
                                {
                                    pointPairList.Add(xValue, yValue, isdaylightsavingStartBlock);
                                }
                                else
                                {
                                    pointPairList.Add(xValue, double.MaxValue, isdaylightsavingStartBlock);
                                }
                            }

                            if (blockIndex >= BlockCount)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch (FormatException exc)
            {
                Utility.ErrorMessageBox(exc.Message);
            }

            return pointPairList;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal int GetBlockNumberForDate(int endBlock, DateTime expDate)
        {
            // Searches backward from endBlock for a block holding a sample at or before expDate
            // and returns its number, or 0 when none matches or no content is loaded.
            int blockNumber = CONSTANTS.Zero;

            if (BinaryFileContent != null)
            {
                bool blockFound = false;
                // At most MaximumBlocksRead blocks are searched, from endBlock down to blockStart
                // + 1: with endBlock 40 and MaximumBlocksRead 20, blocks 40 to 21 are checked, and
                // when endBlock is below MaximumBlocksRead every block down to 1 is checked.
                int blockStart = endBlock - MaximumBlocksRead;

                if (endBlock < MaximumBlocksRead)
                {
                    blockStart = (int)CONSTANTS.Zero;
                }

                int schemaValue = Convert.ToInt32(BinaryFileContent[1]);
                string filter = "SchemaValue=" + schemaValue.ToString(CultureInfo.InvariantCulture) + " and DataType = 1";
                DataRow[] rows = GlobalData.binaryFileStructureDataTable.Select(filter);

                int firstDataOffSet = int.Parse(rows[0][CONSTANTS.Twenty_Five].ToString(), CultureInfo.InvariantCulture);
                int firstBlckSzOffset = int.Parse(rows[0][CONSTANTS.Twenty_Three].ToString(), CultureInfo.InvariantCulture);

                try
                {
                    for (blockNumber = endBlock; blockNumber > blockStart; blockNumber--)
                    {
                        try
                        {
                            // This read only checks that the block's first timestamp can be read
                            // and converted; the value itself is not used.
                            DateTime tempStartTime = new DateTime(BitConverter.ToInt64(BinaryFileContent, firstDataOffSet +
                                                                                                          ((blockNumber - (int)CONSTANTS.One) *
                                                                                                           DataBlockSize)));
                            tempStartTime = tempStartTime.AddYears(CONSTANTS.SixteenHundred);
                        }
                        catch
                        {
                            continue;
                        }

                        int samples = BitConverter.ToInt16(BinaryFileContent, firstBlckSzOffset +
                                                                                                 ((blockNumber - (int)CONSTANTS.One) * DataBlockSize));
                        // nextOffset is the offset of the block's last sample record, the stored
                        // count times SampleSize past the block start, and the loop includes it.
                        int nextOffset = firstDataOffSet + (DataBlockSize * (blockNumber - 1)) +
                            (samples * SampleSize);

                        for (int lastDataPointOffset = (firstDataOffSet + (DataBlockSize * (blockNumber - 1)));
                                lastDataPointOffset <= nextOffset;
                                lastDataPointOffset += CONSTANTS.Twelve)
                        {
                            DateTime timeStamp;

                            try
                            {
                                timeStamp = new DateTime(BitConverter.ToInt64(BinaryFileContent, lastDataPointOffset));
                                timeStamp = timeStamp.AddYears(CONSTANTS.SixteenHundred);
                                timeStamp = Convert.ToDateTime(timeStamp.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                            }
                            catch
                            {
                                continue;
                            }

                            // The block matches on the first sample found at or before expDate.
                            // Because blocks are walked from newest to oldest, the result is the
                            // latest block within the window that reaches back to expDate.
                            if (expDate >= timeStamp)
                            {
                                blockFound = true;

                                //I found what i needed, so break away
                                break;
                            }
                        }

                        if (blockFound)
                        {
                            break;
                        }
                    }

                    if (!blockFound)
                    {
                        blockNumber = CONSTANTS.Zero;
                    }
                }
                catch (FormatException exc)
                {
                    Utility.ErrorMessageBox(exc.Message);
                }
            }

            return blockNumber;
        }

        /// <summary>
        /// Geta the block number where this dateTime exists
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
Justification = "Whenever any exception occurs, I simply have to read the next block and so I do not care about specific exception")]
        internal int GetBlockNumberForDate(DateTime expDate)
        {
            // Walks from BlockCount down to block 1 and returns the first block whose time span
            // contains expDate at whole-second precision, or 0 when none does or no content is
            // loaded. Blocks with an unreadable first or last timestamp, or with a count outside 0
            // to MaxSamples, are passed over.
            int blockNumber = CONSTANTS.Zero;

            if (BinaryFileContent != null)
            {
                DateTime tempStartTime = DateTime.MinValue;
                DateTime tempEndTime = tempStartTime;
                bool blockFound = false;
                int blockStart = BlockCount;
                int schemaValue = Convert.ToInt32(BinaryFileContent[1]);
                string filter = "SchemaValue=" + schemaValue.ToString(CultureInfo.InvariantCulture) + " and DataType = 1";
                DataRow[] rows = GlobalData.binaryFileStructureDataTable.Select(filter);

                int firstDataOffSet = int.Parse(rows[0][CONSTANTS.Twenty_Five].ToString(), CultureInfo.InvariantCulture);
                int firstBlckSzOffset = int.Parse(rows[0][CONSTANTS.Twenty_Three].ToString(), CultureInfo.InvariantCulture);

                // Milliseconds are removed so expDate compares on whole seconds: 10:00:05.750
                // becomes 10:00:05.000.
                expDate = expDate.AddMilliseconds(-expDate.Millisecond);

                try
                {
                    for (blockNumber = blockStart; blockNumber > CONSTANTS.Zero; blockNumber--)
                    {
                        try
                        {
                            tempStartTime = new DateTime(BitConverter.ToInt64(BinaryFileContent, firstDataOffSet +
                                                                                                          ((blockNumber - (int)CONSTANTS.One) *
                                                                                                           DataBlockSize)));
                            tempStartTime = tempStartTime.AddYears(CONSTANTS.SixteenHundred);
                        }
                        catch
                        {
                            continue;
                        }

                        int samples = BitConverter.ToInt16(BinaryFileContent, firstBlckSzOffset +
                                                                                                 ((blockNumber - (int)CONSTANTS.One) *
                                                                                                  DataBlockSize));

                        if (samples <= MaxSamples && samples >= CONSTANTS.Zero)
                        {
                            // The end of the block is the timestamp of its last sample, the stored
                            // count times SampleSize past the block start.
                            int timeStampOffset = firstDataOffSet + (DataBlockSize * (blockNumber - 1)) +
                                        (samples * SampleSize);

                            try
                            {
                                tempEndTime = new DateTime(BitConverter.ToInt64(BinaryFileContent, timeStampOffset));
                                tempEndTime = tempEndTime.AddYears(CONSTANTS.SixteenHundred);
                            }
                            catch
                            {
                                continue;
                            }

                            // Both ends also lose their milliseconds, and the start is rebuilt
                            // from its date and time parts, which also removes sub-millisecond
                            // ticks. A block from 10:00:04.300 to 10:00:05.900 then spans 10:00:04
                            // to 10:00:05 and contains an expDate of 10:00:05.750.
                            tempStartTime = tempStartTime.AddMilliseconds(-tempStartTime.Millisecond);
                            tempEndTime = tempEndTime.AddMilliseconds(-tempEndTime.Millisecond);

                            tempStartTime = new DateTime(tempStartTime.Year, tempStartTime.Month, tempStartTime.Day,
                                tempStartTime.Hour, tempStartTime.Minute, tempStartTime.Second);

                            if (expDate >= tempStartTime && expDate <= tempEndTime)
                            {
                                blockFound = true;

                                break;
                            }
                        }
                    }

                    if (!blockFound)
                    {
                        blockNumber = CONSTANTS.Zero;
                    }
                }
                catch (FormatException exc)
                {
                    Utility.ErrorMessageBox(exc.Message);
                }
            }

            return blockNumber;
        }

        /// <summary>
        /// Get the samples in the block
        /// </summary>
        internal int GetSamplesInBlock(int blockIndex)
        {
            // Returns the stored count of the 1-based block plus one, the number of samples the
            // table parsers read from it: a stored 4 gives 5.
            int schemaValue = Convert.ToInt32(BinaryFileContent[1]);
            string filter = "SchemaValue=" + schemaValue.ToString(CultureInfo.InvariantCulture) + " and DataType = 1";
            DataRow[] rows = GlobalData.binaryFileStructureDataTable.Select(filter);

            int firstBlckSzOffset = int.Parse(rows[0][CONSTANTS.Twenty_Three].ToString(), CultureInfo.InvariantCulture);

            int samples = BitConverter.ToInt16(BinaryFileContent, firstBlckSzOffset +
                                                                                         ((blockIndex - (int)CONSTANTS.One) *
                                                                                          DataBlockSize)) + (int)CONSTANTS.One;

            return samples;
        }

        /// <summary>
        /// Gets the block date range
        /// </summary>
        internal BlockDateRange GetBlockDateRange(int blockNumber)
        {
            // Builds the range from the block's first sample time to the time at (samples - 1) *
            // SampleSize past the block start, which after the added one is the stored count times
            // SampleSize, the block's last sample.
            BlockDateRange blockDateRange = new BlockDateRange();

            try
            {
                int schemaValue = Convert.ToInt32(BinaryFileContent[1]);
                string filter = "SchemaValue=" + schemaValue.ToString(CultureInfo.InvariantCulture) + " and DataType = 1";
                DataRow[] rows = GlobalData.binaryFileStructureDataTable.Select(filter);

                int firstDataOffSet = int.Parse(rows[0][CONSTANTS.Twenty_Five].ToString(), CultureInfo.InvariantCulture);
                int firstBlckSzOffset = int.Parse(rows[0][CONSTANTS.Twenty_Three].ToString(), CultureInfo.InvariantCulture);

                int samples = BitConverter.ToInt16(BinaryFileContent, firstBlckSzOffset +
                                                                                         ((blockNumber - (int)CONSTANTS.One) * DataBlockSize)) +
                                                                                          (int)CONSTANTS.One;

                DateTime timeStamp = new DateTime(BitConverter.ToInt64(BinaryFileContent, firstDataOffSet +
                                                                                              ((blockNumber - (int)CONSTANTS.One) *
                                                                                               DataBlockSize)));
                timeStamp = timeStamp.AddYears(CONSTANTS.SixteenHundred);

                blockDateRange.start = timeStamp;

                int lastTimeStampOffset = firstDataOffSet + (DataBlockSize * (blockNumber - 1)) +
                                                            ((samples - (int)CONSTANTS.One) * SampleSize);

                timeStamp = new DateTime(BitConverter.ToInt64(BinaryFileContent, lastTimeStampOffset));
                timeStamp = timeStamp.AddYears(CONSTANTS.SixteenHundred);

                blockDateRange.end = timeStamp;
            }
            catch (ArgumentException)
            {
            }

            // An ArgumentException, which covers out-of-range offsets and tick values, ends the
            // reading silently; a failure on the end timestamp leaves start filled and end as the
            // new BlockDateRange had it.
            return blockDateRange;
        }

        /// <summary>
        /// Read the offset of the required file parameters based on the schema value
        /// and the data type
        /// </summary>
        internal override void ReadOffsetDetails(int fileSchema)
        {
            // The base class reads its part first; then the DataType 1 row for this schema
            // supplies each header field's offset and size by column index, so the column order of
            // binaryFileStructureDataTable has to match these indices.
            base.ReadOffsetDetails(fileSchema);

            // So now I have the schema number, so its time to get the required values
            string filter = "SchemaValue=" + fileSchema.ToString(CultureInfo.InvariantCulture) + " and DataType=1";
            DataRow[] rows = GlobalData.binaryFileStructureDataTable.Select(filter);

            OffsetSerialNumber = int.Parse(rows[0][CONSTANTS.Two].ToString(), CultureInfo.InvariantCulture);
            SizeSerialNumber = int.Parse(rows[0][CONSTANTS.Three].ToString(), CultureInfo.InvariantCulture);
            OffsetShortChannelTag = int.Parse(rows[0][CONSTANTS.Four].ToString(), CultureInfo.InvariantCulture);
            SizeShortChannelTag = int.Parse(rows[0][CONSTANTS.Five].ToString(), CultureInfo.InvariantCulture);
            OffsetProcessGroup = int.Parse(rows[0][CONSTANTS.Eight].ToString(), CultureInfo.InvariantCulture);
            SizeProcessGroup = int.Parse(rows[0][CONSTANTS.Nine].ToString(), CultureInfo.InvariantCulture);
            OffsetBlockSize = int.Parse(rows[0][CONSTANTS.Ten].ToString(), CultureInfo.InvariantCulture);
            OffsetEngRangeHigh = int.Parse(rows[0][CONSTANTS.Eleven].ToString(), CultureInfo.InvariantCulture);
            OffsetEngRangeLow = int.Parse(rows[0][CONSTANTS.Twelve].ToString(), CultureInfo.InvariantCulture);
            OffsetEngRangeDPs = int.Parse(rows[0][CONSTANTS.Thirteen].ToString(), CultureInfo.InvariantCulture);

            OffsetUnits = int.Parse(rows[0][CONSTANTS.Fourteen].ToString(), CultureInfo.InvariantCulture);
            SizeUnits = int.Parse(rows[0][CONSTANTS.Fifteen].ToString(), CultureInfo.InvariantCulture);
            OffsetOffTag = int.Parse(rows[0][CONSTANTS.Sixteen].ToString(), CultureInfo.InvariantCulture);
            SizeOffTag = int.Parse(rows[0][CONSTANTS.Seventeen].ToString(), CultureInfo.InvariantCulture);
            OffsetOnTag = int.Parse(rows[0][CONSTANTS.Eighteen].ToString(), CultureInfo.InvariantCulture);
            SizeOnTag = int.Parse(rows[0][CONSTANTS.Nineteen].ToString(), CultureInfo.InvariantCulture);

            // MaxSamples comes from column TwentySix and also sizes the read window:
            // MaximumBlocksRead is MaximumRecordsRead divided by MaxSamples in integer division,
            // so 1000 records at 50 samples per block give 20 blocks, and 1010 still give 20. A
            // MaxSamples of 0 throws DivideByZeroException.
            MaxSamples = int.Parse(rows[0][CONSTANTS.TwentySix].ToString(), CultureInfo.InvariantCulture);
            MaximumBlocksRead = GlobalData.globalSettings.MaximumRecordsRead / MaxSamples;
            // Setting _headerSize here makes HeaderSize, and with it BlockCount, use the table
            // value instead of the constant sum.
            _headerSize = int.Parse(rows[0][CONSTANTS.Twenty].ToString(), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// I would be reading the file, determining the schema, the data format and all other relevant
        /// details
        /// </summary>
        internal override void ReadFileHeader(string fileName)
        {
            // The base call loads the file. When it leaves no content, the method returns before
            // the offsets and the channel header are read, so those keep whatever values they
            // already had.
            base.ReadFileHeader(fileName);

            if (BinaryFileContent == null || BinaryFileContent.Length <= CONSTANTS.Zero)
            {
                return;
            }

            // So now I have the schema number, so its time to get the required values
            ReadOffsetDetails(FileSchema);

            // Offsets are read first because the channel detail uses OffsetShortChannelTag,
            // OffsetOnTag, OffsetOffTag and their sizes.
            ReadFileHeaderChannelDetail(fileName);
        }

        /// <summary>
        /// Read file header details
        /// </summary>
        internal void ReadFileHeaderChannelDetail(string fileName)
        {
            // fileHeader and this object share the one-element ChannelHeaderData array, and
            // element 0 is replaced with a new ChannelHeader on each header read.
            fileHeader.ChannelHeaderData = ChannelHeaderData;
            ChannelHeaderData[0] = new ChannelHeader();

            // Get the channel name
            ArchivedFileTypes archivedFileTypes = FileTypeChecker.CheckFileType(fileName);
            fileHeader.ChannelHeaderData[CONSTANTS.Zero].ChannelName = GetChannelName(fileName, archivedFileTypes);

            // Tag text is decoded as UTF-16 from SizeShortChannelTag bytes at
            // OffsetShortChannelTag and cut at the first NUL character, so the bytes for A, B,
            // NUL, NUL give AB. An empty result falls back to the channel name taken from the file
            // name.
            string tempTag = Encoding.Unicode.GetString(BinaryFileContent, OffsetShortChannelTag, SizeShortChannelTag);

            int index = tempTag.IndexOf('\0');

            if (index != -1)
            {
                tempTag = tempTag.Substring(CONSTANTS.Zero, index);
            }

            if (string.IsNullOrEmpty(tempTag))
            {
                tempTag = fileHeader.ChannelHeaderData[CONSTANTS.Zero].ChannelName;
            }

            fileHeader.ChannelHeaderData[CONSTANTS.Zero].Tag = tempTag;

            // Note : In these binary files, I cannot see any short channel tag, so I would be doing the same tag
            // As short tag
            tempTag = Encoding.Unicode.GetString(BinaryFileContent, OffsetShortChannelTag, SizeShortChannelTag);
            index = tempTag.IndexOf('\0');

            if (index != -1)
            {
                tempTag = tempTag.Substring(CONSTANTS.Zero, index);
            }

            // An empty short tag falls back to Tag, which itself already fell back to the channel
            // name, so ShortTag is empty only when both sources are.
            if (string.IsNullOrEmpty(tempTag))
            {
                tempTag = fileHeader.ChannelHeaderData[CONSTANTS.Zero].Tag;
            }
            fileHeader.ChannelHeaderData[CONSTANTS.Zero].ShortTag = tempTag;

            // On and off tags are cut at the first NUL like the others but have no fallback, so
            // either may end up empty.
            tempTag = Encoding.Unicode.GetString(BinaryFileContent, OffsetOnTag, SizeOnTag);
            index = tempTag.IndexOf('\0');

            if (index != -1)
            {
                tempTag = tempTag.Substring(CONSTANTS.Zero, index);
            }

            fileHeader.ChannelHeaderData[CONSTANTS.Zero].OnTag = tempTag;

            tempTag = Encoding.Unicode.GetString(BinaryFileContent, OffsetOffTag, SizeOffTag);
            index = tempTag.IndexOf('\0');

            if (index != -1)
            {
                tempTag = tempTag.Substring(CONSTANTS.Zero, index);
            }

            fileHeader.ChannelHeaderData[CONSTANTS.Zero].OffTag = tempTag;

            // The engineering range comes from constants rather than from the file: CONSTANTS.Two
            // + CONSTANTS.Eighteen for the high end and -CONSTANTS.Two for the low end.
            fileHeader.ChannelHeaderData[CONSTANTS.Zero].EngRangeHigh = CONSTANTS.Two + CONSTANTS.Eighteen;
            fileHeader.ChannelHeaderData[CONSTANTS.Zero].EngRangeLow = -CONSTANTS.Two;
            fileHeader.ChannelHeaderData[CONSTANTS.Zero].ChannelType = ChannelType.Digital;

            if (FileSchema == CONSTANTS.Eight)
            {
                // Only schema CONSTANTS.Eight stores a trace colour, read as an Int32 at the fixed
                // offset CONSTANTS.fourSixfour; other schemas leave TraceColor as the new
                // ChannelHeader set it.
                fileHeader.ChannelHeaderData[CONSTANTS.Zero].TraceColor = BitConverter.ToInt32(BinaryFileContent, CONSTANTS.fourSixfour);
            }          
        }

        /// <summary>
        /// In case if we need to get the previous value for a given datetime.
        /// Used by the partial view for LHM, which is not intended to show the original graph, but however show a PPV.
        /// As in PPV we need to see all the sample points for the given marking in the graph
        /// which includes also those samples which are not within the selected duration.And also if the 
        /// start time of the selection is in between to 2 samples then to denote the same, 
        /// you will need to show also that sample which is not falling in the selected duration.
        /// </summary>
        internal double GetPrevYValueForDate(DateTime dtCheck, int blockNumber)
        {
            // Returns the value of the latest sample at or before dtCheck, searching backward from
            // blockNumber. -1 (CONSTANTS.NegativeOne) is returned when no content is loaded or
            // when the matching sample's value is not 0 or 1.
            double yValue = CONSTANTS.NegativeOne;
            if (BinaryFileContent != null)
            {
                int blockStart = blockNumber;
                int schemaValue = Convert.ToInt32(BinaryFileContent[1]);
                string filter = "SchemaValue=" + schemaValue.ToString(CultureInfo.InvariantCulture) + " and DataType = 1";
                DataRow[] rows = GlobalData.binaryFileStructureDataTable.Select(filter);

                int firstDataOffSet = int.Parse(rows[0][CONSTANTS.Twenty_Five].ToString(), CultureInfo.InvariantCulture);
                int firstBlckSzOffset = int.Parse(rows[0][CONSTANTS.Twenty_Three].ToString(), CultureInfo.InvariantCulture);

                try
                {
                    // Blocks are walked from blockNumber toward block 1, and those whose stored
                    // count is outside 0 to MaxSamples are skipped.
                    for (int _blockNumber = blockStart; _blockNumber > CONSTANTS.Zero; _blockNumber--)
                    {
                        int samples = BitConverter.ToInt16(BinaryFileContent, firstBlckSzOffset +
                            ((_blockNumber - (int)CONSTANTS.One) * DataBlockSize));

                        if (samples <= MaxSamples && samples >= CONSTANTS.Zero)
                        {
                            int tempFalagToBreak = CONSTANTS.Zero;
                            int fromOffSet = firstDataOffSet + (DataBlockSize * (_blockNumber - 1));
                            int toOffSet = firstDataOffSet + (DataBlockSize * (_blockNumber - 1)) +
                            (samples * SampleSize);

                            // Within a block, samples are read from last to first, starting at the
                            // record that is the stored count times SampleSize past the block
                            // start and stepping back CONSTANTS.Twelve bytes each time.
                            for (int sampleTimeStampOffset = toOffSet;
                                sampleTimeStampOffset >= fromOffSet;
                                sampleTimeStampOffset -= CONSTANTS.Twelve)
                            {
                                DateTime timeStamp;

                                try
                                {
                                    timeStamp = new DateTime(BitConverter.ToInt64(BinaryFileContent, sampleTimeStampOffset));
                                    timeStamp = timeStamp.AddYears(CONSTANTS.SixteenHundred);
                                }
                                catch
                                {
                                    continue;
                                }

                                timeStamp = Convert.ToDateTime(timeStamp.ToString("yyyy-MM-dd HH:mm:ss.fff"));

                                // we will begin to read from the end, until we reach the first point which
                                // equals our start time
                                if (dtCheck >= timeStamp)
                                {
                                    tempFalagToBreak = CONSTANTS.One;
                                }

                                // yValue is overwritten for every readable sample, so when no
                                // sample reaches back to dtCheck the method returns the value of
                                // the last sample read, the earliest one scanned, without the 0 or
                                // 1 check.
                                yValue = Convert.ToDouble(BitConverter.ToInt16(BinaryFileContent, sampleTimeStampOffset + CONSTANTS.Eight));

                                if (tempFalagToBreak == CONSTANTS.One)
                                {
                                    if (yValue == CONSTANTS.Zero || yValue == CONSTANTS.One)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        yValue = CONSTANTS.NegativeOne;
                                        break;
                                    }
                                }
                            }

                            // The block loop also ends after the first block when blockNumber is
                            // BlockCount or more, so in that case only that block is searched.
                            if (tempFalagToBreak == CONSTANTS.One || _blockNumber >= BlockCount)
                            {
                                break;
                            }
                        }
                    }

                    return yValue;
                }
                catch (FormatException exc)
                {
                    Utility.ErrorMessageBox(exc.Message);
                }
            }

            return yValue;
        }

        /// <summary>
        /// Parses the file into a point pair list for the partial view of 
        /// a file from Life History.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal PointPairList ParseFileToPointPair(int startBlock, int endBlock, double slowestSampleRate,
            double chartStartDate, double chartEndDate, bool isdaylightsavingStartBlock, DateTime traceStartDate)
        {
            // Builds chart points for the window chartStartDate to chartEndDate, given as ZedGraph
            // double dates, over blocks startBlock to endBlock, and pads gaps with points
            // slowestSampleRate ms apart. Padding before the first sample and after the last uses
            // the level GetPrevYValueForDate finds at the window edge, padding between samples
            // repeats the last point's Y, and readings other than 0 and 1 are plotted at
            // double.MaxValue.
            PointPairList pointPairList = new PointPairList();

            DateTime prevDateTime = DateTime.MinValue;
            DateTime chartStartAsDate = XDate.XLDateToDateTime(chartStartDate);
            DateTime chartEndAsDate = XDate.XLDateToDateTime(chartEndDate);
            // Both window bounds are cut to milliseconds so they compare with sample times built
            // the same way.
            chartEndAsDate = Convert.ToDateTime(chartEndAsDate.ToString("yyyy-MM-dd HH:mm:ss.fff"));
            chartStartAsDate = Convert.ToDateTime(chartStartAsDate.ToString("yyyy-MM-dd HH:mm:ss.fff"));

            if (startBlock <= CONSTANTS.Zero)
            {
                startBlock = (int)CONSTANTS.One;
            }

            // An endBlock of 0 means reading up to the last block.
            if (endBlock == (int)CONSTANTS.Zero)
            {
                endBlock = BlockCount;
            }

            int schemaValue = Convert.ToInt32(BinaryFileContent[1]);
            string filter = "SchemaValue=" + schemaValue.ToString(CultureInfo.InvariantCulture) + " and DataType = 1";
            DataRow[] rows = GlobalData.binaryFileStructureDataTable.Select(filter);

            int firstDataOffSet = int.Parse(rows[0][CONSTANTS.Twenty_Five].ToString(), CultureInfo.InvariantCulture);
            int firstBlckSzOffset = int.Parse(rows[0][CONSTANTS.Twenty_Three].ToString(), CultureInfo.InvariantCulture);

            DateTime fileStartDateTime = new DateTime(BitConverter.ToInt64(BinaryFileContent, firstDataOffSet));
            fileStartDateTime = fileStartDateTime.AddYears(CONSTANTS.SixteenHundred);

            // The last sample time of endBlock decides whether the whole window lies after the
            // data; if it is earlier than the window start, FillGapPrevData pads the window with
            // the level in force at its start before any block is read.
            int lastBlockSampleCount = BitConverter.ToInt16(BinaryFileContent, firstBlckSzOffset +
                                                                                        ((endBlock - (int)CONSTANTS.One) * DataBlockSize));

            int timeStampOffset = firstDataOffSet + (DataBlockSize * (endBlock - 1)) +
                                                (lastBlockSampleCount * SampleSize);

            DateTime lastBlockLastSampleTime = new DateTime(BitConverter.ToInt64(BinaryFileContent, timeStampOffset));
            lastBlockLastSampleTime = lastBlockLastSampleTime.AddYears(CONSTANTS.SixteenHundred);

            bool isdaylightsavingStartBlockTemp = false;
            double prevXValue = chartStartDate;
            // prevXValue starts at the window start, so a leading pad begins there unless the
            // trace starts later.
            double prevYValue = GetPrevYValueForDate(chartStartAsDate, startBlock);
            if (lastBlockLastSampleTime < chartStartAsDate)
            {
                FillGapPrevData(ref pointPairList, chartStartAsDate, chartEndAsDate, lastBlockLastSampleTime, slowestSampleRate, prevXValue, prevYValue,
                    isdaylightsavingStartBlock, traceStartDate);
            }

            IsOverlappedData = false;

            int blockStart = startBlock;

            BlocksRead = blockStart;

            // blockStartTime ends up holding the start of the last block read; the fill for an
            // empty list at the end uses it as the lower edge of the data.
            DateTime blockStartTime = fileStartDateTime;

            try
            {
                for (int blockIndex = blockStart; blockIndex <= endBlock; blockIndex++)
                {
                    try
                    {
                        blockStartTime = new DateTime(BitConverter.ToInt64(BinaryFileContent, firstDataOffSet +
                                                                                                      ((blockIndex - (int)CONSTANTS.One) *
                                                                                                       DataBlockSize)));

                        blockStartTime = blockStartTime.AddYears(CONSTANTS.SixteenHundred);

                        if (blockIndex < BlockCount)
                        {
                            DateTime tempEndTime = new DateTime(BitConverter.ToInt64(BinaryFileContent,
                                firstDataOffSet + (blockIndex * DataBlockSize)));
                            tempEndTime = tempEndTime.AddYears(CONSTANTS.SixteenHundred);

                            if (blockStartTime == tempEndTime)
                            {
                                continue;
                            }
                        }
                    }
                    catch
                    {
                        continue;
                    }

                    // Block start years from CONSTANTS.OneEightHundred are accepted here, as in
                    // the two-argument overload.
                    if (blockStartTime.Year >= CONSTANTS.OneEightHundred && blockStartTime.Year <= 2100 &&
                        blockStartTime > prevDateTime)
                    {
                        prevDateTime = blockStartTime;

                        // The stored count is used as it is, and the inclusive loop below reads
                        // stored + 1 records.
                        int totalSamplesRead = BitConverter.ToInt16(BinaryFileContent, firstBlckSzOffset +
                                                                           ((blockIndex - (int)CONSTANTS.One) *
                                                                           DataBlockSize));


                        if (totalSamplesRead <= MaxSamples && totalSamplesRead >= CONSTANTS.Zero)
                        {
                            
                            if (FileSchema == CONSTANTS.Eight)
                            {
                                isdaylightsavingStartBlockTemp = PRIDERIXDayLightSaving.IsDaylightSavingFilePRIDERIX(BinaryFileContent, CONSTANTS.FiveOneTwo + ((blockIndex - (int)CONSTANTS.One) * DataBlockSize));
                            }

                            for (int sampleTimeStampOffset = (firstDataOffSet + (DataBlockSize * (blockIndex - 1)));
                                sampleTimeStampOffset <= (firstDataOffSet + (DataBlockSize * (blockIndex - 1)) +
                                                                                (totalSamplesRead * SampleSize));
                                sampleTimeStampOffset += CONSTANTS.Twelve)
                            {
                                DateTime timeStamp;

                                try
                                {
                                    timeStamp = new DateTime(BitConverter.ToInt64(BinaryFileContent, sampleTimeStampOffset));

                                    timeStamp = timeStamp.AddYears(CONSTANTS.SixteenHundred);
                                }
                                catch
                                {
                                    continue;
                                }

                                timeStamp = Convert.ToDateTime(timeStamp.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                                // The window bounds take on the current sample's milliseconds, so
                                // only date and second are compared: with a window start of
                                // 10:00:05.800, a sample at 10:00:05.200 is kept because the start
                                // becomes 10:00:05.200. The bounds stay changed after the loop and
                                // carry the milliseconds of the last sample read.
                                chartStartAsDate = chartStartAsDate.AddMilliseconds(-chartStartAsDate.Millisecond);
                                chartEndAsDate = chartEndAsDate.AddMilliseconds(-chartEndAsDate.Millisecond);
                                chartStartAsDate = chartStartAsDate.AddMilliseconds(timeStamp.Millisecond);
                                chartEndAsDate = chartEndAsDate.AddMilliseconds(timeStamp.Millisecond);

                                // In case start time is less than required time or end time is greater than the required
                                // time then we will not have to add a point to the list.
                                if (timeStamp < chartStartAsDate || timeStamp > chartEndAsDate)
                                {
                                    continue;
                                }

                                // An overlap with the next file is only flagged here; the sample
                                // is still plotted and reading goes on.
                                if (timeStamp >= NextFileStartTime && NextFileStartTime != DateTime.MinValue)
                                {
                                    // The sample overlaps the next file
                                    IsOverlappedData = true;
                                }

                                // CONVERT THE x VALUE TO DOUBLE
                                double xValue = new XDate(timeStamp.Year, timeStamp.Month, timeStamp.Day, timeStamp.Hour,
                                                              timeStamp.Minute, timeStamp.Second, timeStamp.Millisecond);

                                // CONVERT THE y VALUE TO DOUBLE
                                // In digital channel value woud be either 0 or 1, hence based on that I need to check when to convert sample to digital
                                double yValue = Convert.ToDouble(BitConverter.ToInt16(BinaryFileContent,
                                                                                        sampleTimeStampOffset + CONSTANTS.Eight));

                                // I will have to check for potential gaps and if there, then to fill it with slowest sample rate
                                if (pointPairList.Count == (int)CONSTANTS.Zero && chartStartAsDate < timeStamp)
                                {
                                    TimeSpan preDiff;
                                    // For the first point, the gap is measured from the trace
                                    // start when the trace began after the window start, and the
                                    // pad then starts at the trace start; otherwise it is measured
                                    // from the window start.
                                    if (traceStartDate > chartStartAsDate)
                                    {
                                        preDiff = timeStamp - traceStartDate;
                                        prevXValue = XDate.DateTimeToXLDate(traceStartDate);
                                    }
                                    else
                                    {
                                        preDiff = timeStamp - chartStartAsDate;    
                                    }
                                    
                                    // A gap wider than slowestSampleRate begins with the earlier
                                    // level at prevXValue and adds points one step apart until the
                                    // sample is within one step. With the window start at
                                    // 10:00:00.000, a first sample at 10:00:00.250 and a rate of
                                    // 100, points go in at .000, .100 and .200 before the sample.
                                    if (preDiff.TotalMilliseconds > slowestSampleRate)
                                    {
                                        if (prevYValue == CONSTANTS.Zero || prevYValue == CONSTANTS.One)
                                        {
                                            pointPairList.Add(prevXValue, prevYValue, isdaylightsavingStartBlockTemp);
                                        }
                                        else
                                        {
                                            pointPairList.Add(prevXValue, double.MaxValue, isdaylightsavingStartBlockTemp);
                                        }

                                        DateTime tempLastDate = XDate.XLDateToDateTime(pointPairList[pointPairList.Count - 1].X);

                                        TimeSpan tempTimeSpan = timeStamp - tempLastDate;

                                        // A non-digital earlier level is padded as
                                        // double.MaxValue, matching how the first pad point was
                                        // written.
                                        if (prevYValue != CONSTANTS.Zero && prevYValue != CONSTANTS.One)
                                        {
                                            prevYValue = double.MaxValue;
                                        }
                                        while (tempTimeSpan.TotalMilliseconds > slowestSampleRate)
                                        {
                                            tempLastDate = tempLastDate.AddMilliseconds(slowestSampleRate);
                                            tempTimeSpan = timeStamp - tempLastDate;

                                            prevXValue = new XDate(tempLastDate.Year, tempLastDate.Month, tempLastDate.Day, tempLastDate.Hour,
                                                            tempLastDate.Minute, tempLastDate.Second, tempLastDate.Millisecond);

                                            pointPairList.Add(prevXValue, prevYValue, isdaylightsavingStartBlockTemp);
                                        }
                                    }
                                }

                                // Between samples, a gap wider than slowestSampleRate is filled
                                // with points one step apart after the last point, each repeating
                                // the last point's Y, so the level stays flat up to the new
                                // sample.
                                if (pointPairList.Count > CONSTANTS.Zero)
                                {
                                    DateTime lastDate = XDate.XLDateToDateTime(pointPairList[pointPairList.Count - CONSTANTS.One].X);
                                    TimeSpan diff = timeStamp - lastDate;

                                    if (diff.TotalMilliseconds > slowestSampleRate)
                                    {
                                        while (diff.TotalMilliseconds > slowestSampleRate)
                                        {
                                            lastDate = lastDate.AddMilliseconds(slowestSampleRate);
                                            // CONVERT THE x VALUE TO DOUBLE
                                            double addxValue = new XDate(lastDate.Year, lastDate.Month, lastDate.Day, lastDate.Hour,
                                                                          lastDate.Minute, lastDate.Second, lastDate.Millisecond);

                                            // CONVERT THE y VALUE TO DOUBLE
                                            // In digital channel value woud be either 0 or 1, hence based on that I need to check when to convert sample to digital
                                            double addyValue = pointPairList[pointPairList.Count - CONSTANTS.One].Y;
                                            diff = timeStamp - lastDate;
                                            pointPairList.Add(addxValue, addyValue, isdaylightsavingStartBlockTemp);
                                        }
                                    }
                                }

                                if ((yValue == CONSTANTS.Zero || yValue == CONSTANTS.One))
                                {
                                    pointPairList.Add(xValue, yValue, isdaylightsavingStartBlockTemp);
                                }
                                else
                                {
                                    pointPairList.Add(xValue, double.MaxValue, isdaylightsavingStartBlockTemp);
                                }
                            }

                            if (blockIndex >= BlockCount)
                            {
                                break;
                            }
                        }
                    }
                }

                // When we have reached the end of the file, we need to check if the last sample received
                // is less than the end date of the required to view the graph. If yes, then we will have to fill up
                // the gap by adding data to the list
                if (pointPairList.Count > CONSTANTS.Zero)
                {
                    // After the blocks, a last point that is more than one step before the window
                    // end gets a trailing pad up to that end.
                    DateTime lastDate = XDate.XLDateToDateTime(pointPairList[pointPairList.Count - CONSTANTS.One].X);

                    if (chartEndAsDate > lastDate)
                    {
                        // Now check if the difference is more than the slowest sample rate, then we need to add data for the gap
                        TimeSpan gapDiff = chartEndAsDate - lastDate;

                        if (gapDiff.TotalMilliseconds > slowestSampleRate)
                        {
                            // The trailing pad uses the level in force at the window end, read
                            // again from endBlock, instead of the last plotted Y; a level other
                            // than 0 or 1 is padded as double.MaxValue.
                            prevYValue = GetPrevYValueForDate(chartEndAsDate, endBlock);
                            // The pad position moves one step past the last point before the loop
                            // adds its first point one step further: a last point at 10:00:00.000,
                            // a window end at 10:00:00.500 and a rate of 100 give points at .200,
                            // .300 and .400.
                            lastDate = lastDate.AddMilliseconds(slowestSampleRate);
                            // CONVERT THE x VALUE TO DOUBLE
                            prevXValue = XDate.DateTimeToXLDate(lastDate);
                            DateTime tempLastDate = lastDate;
                            TimeSpan tempGapDiff = chartEndAsDate - tempLastDate;

                            if (prevYValue != CONSTANTS.Zero && prevYValue != CONSTANTS.One)
                            {
                                prevYValue = double.MaxValue;
                            }
                            while (tempGapDiff.TotalMilliseconds > slowestSampleRate)
                            {
                                tempLastDate = tempLastDate.AddMilliseconds(slowestSampleRate);
                                tempGapDiff = chartEndAsDate - tempLastDate;

                                // CONVERT THE x VALUE TO DOUBLE
                                prevXValue = new XDate(tempLastDate.Year, tempLastDate.Month, tempLastDate.Day, tempLastDate.Hour,
                                                                tempLastDate.Minute, tempLastDate.Second, tempLastDate.Millisecond);
                                pointPairList.Add(prevXValue, prevYValue, isdaylightsavingStartBlockTemp);
                            }

                        }
                    }
                }
                // check if the total points added is still zero and the chartStartAsDate >= timeStamp
                if (pointPairList.Count == (int)CONSTANTS.Zero && chartStartAsDate >= blockStartTime
                    && chartEndAsDate <= lastBlockLastSampleTime)
                {
                    // When no point was added and the window lies within the data, between the
                    // start of the last block read and the last sample of endBlock, the window
                    // falls between two samples. It is then filled with prevYValue, the level at
                    // the window start, from one step after the window start until within one step
                    // of its end.
                    TimeSpan preDiff = chartEndAsDate - chartStartAsDate;
                    DateTime tempLastDate = chartStartAsDate;

                    if (preDiff.TotalMilliseconds > slowestSampleRate)
                    {
                        while (preDiff.TotalMilliseconds > slowestSampleRate)
                        {
                            tempLastDate = tempLastDate.AddMilliseconds(slowestSampleRate);

                            // CONVERT THE x VALUE TO DOUBLE
                            double addxValue = new XDate(tempLastDate.Year, tempLastDate.Month, tempLastDate.Day, tempLastDate.Hour,
                                                          tempLastDate.Minute, tempLastDate.Second, tempLastDate.Millisecond);

                            // CONVERT THE y VALUE TO DOUBLE
                            // In digital channel value woud be either 0 or 1, hence based on that I need to check when to convert sample to digital
                            double addyValue = prevYValue;

                            preDiff = chartEndAsDate - tempLastDate;
                            pointPairList.Add(addxValue, addyValue, isdaylightsavingStartBlockTemp);
                        }
                    }
                }

            }
            catch (FormatException exc)
            {
                Utility.ErrorMessageBox(exc.Message);
            }

            return pointPairList;
        }

        /// <summary>
        /// In case the graph start date is greater than the last date for the last processed sample by the DB, 
        /// then we need to check if there is a gap between the graph start date and end date. The probability is that
        /// this graph start to end may lie in between the 2 data of a smaple. If so, then we need to fill up the gap first.
        /// For example let say we have the follwoing sample : 
        ///                                         A-(0), B-(1), C-(2), D-(3)
        /// Where A, B, C and D represent time stamp and 0,1, 2 and 3 represent the value.
        /// Note that A occurs before B before C and before D.
        /// In such case is the graph start date is between C and D (say X)and the graph end date is between C and D(say Y)
        /// for example A-(0), B-(1), X-C-(2), Y-D-(3), then if we fetch data from DB, from X, we will only get D, however ideally we should also fetch C, so
        /// to denote the square wave. To achieve this, we need to fill up the gap till Y
        /// </summary>
        private void FillGapPrevData(ref PointPairList pointPairList, DateTime stDate, DateTime enDate, DateTime endDate, double slowestSampleRate,
            double prevX, double prevY, bool isdaylightsavingStartBlock, DateTime traceStartDate)
        {
            // stDate and enDate are the chart window and endDate the time of the last data sample.
            // Points are added only to an empty list when the data ends before the window starts,
            // and none when the trace starts after the window ends.
            if (pointPairList.Count == (int)CONSTANTS.Zero && endDate < stDate)
            {
                if (traceStartDate > enDate)
                {
                    return;
                }

                // For a window longer than one step, the first point is at prevX with the earlier
                // level, or double.MaxValue if that is not 0 or 1, followed by points one step
                // apart until within one step of enDate. With prevX at 10:00:00.000, enDate
                // 10:00:00.350 and a rate of 100, points fall at .000, .100, .200 and .300.
                if ((enDate - stDate).TotalMilliseconds > slowestSampleRate)
                {
                    // Add the previous data

                    if (prevY == CONSTANTS.Zero || prevY == CONSTANTS.One)
                    {
                        pointPairList.Add(prevX, prevY, isdaylightsavingStartBlock);
                    }
                    else
                    {
                        pointPairList.Add(prevX, double.MaxValue, isdaylightsavingStartBlock);
                    }

                    DateTime tempLastDate = XDate.XLDateToDateTime(pointPairList[pointPairList.Count - CONSTANTS.One].X);

                    TimeSpan tempTimeSpan = enDate - tempLastDate;

                    if (prevY != CONSTANTS.Zero && prevY != CONSTANTS.One)
                    {
                        prevY = double.MaxValue;
                    }
                    while (tempTimeSpan.TotalMilliseconds > slowestSampleRate)
                    {
                        tempLastDate = tempLastDate.AddMilliseconds(slowestSampleRate);
                        tempTimeSpan = enDate - tempLastDate;

                        // CONVERT THE x VALUE TO DOUBLE
                        prevX = new XDate(tempLastDate.Year, tempLastDate.Month, tempLastDate.Day, tempLastDate.Hour,
                                                        tempLastDate.Minute, tempLastDate.Second, tempLastDate.Millisecond);

                        pointPairList.Add(prevX, prevY, isdaylightsavingStartBlock);
                    }

                }
            }
        }

        #endregion PUBLIC FUNCTIONS
    }
}
