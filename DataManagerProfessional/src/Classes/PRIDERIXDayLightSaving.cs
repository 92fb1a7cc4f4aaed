/*
 * Finds the time spans in which a binary recorder file's blocks carry a daylight saving flag, and
 * looks up that flag for a given moment. The methods that take a file name read the whole file,
 * take the number of full blocks from the 32-bit integer at byte 412, and treat the file as
 * digital when byte 0 is 1. Before they read per-block fields they load offsets for schema 8 from
 * the structure database through ReadOffsetDetails. For each flagged block a start and end time
 * are derived and merged into start/end pairs in two caller-owned lists. isNewCycle is passed by
 * reference so a span can continue across successive files. Offsets and loaded content sit in
 * static fields shared by all calls, so each call overwrites what the previous one set.
 */
using System;
using System.Collections;
using System.Linq;
using System.IO;
using System.Data;
using System.Windows.Forms;
using DataManagerPro.BusinessLogic;
using DataManagerPro.DataAccess;
using System.Globalization;


namespace DataManagerProfessional.Classes
{
    public static class PRIDERIXDayLightSaving
    {
        #region Property Declarations

        /// <summary>
        /// Whole file bytes as loaded by CalculateDayLightSavingRegionsPRIDERIX and
        /// SetDaylightFlagForChartMinAndMax; IsDaylightFile and GetDaylightSavingRegion work on
        /// their own array instead.
        /// </summary>
        private static byte[] _rvgbinaryFileContent;
        /// <summary>
        /// Taken from column 10 of the schema row; ReadOffsetDetails copies the same value into
        /// _blockSize.
        /// </summary>
        private static int _offsetBlockSize;
        /// <summary>
        /// Stride between blocks when reading the per-block sample rate and sample count; the flag
        /// and start time use a fixed 512-byte stride instead.
        /// </summary>
        private static int _blockSize;
        /// <summary>
        /// Bytes between successive sample timestamps in a digital block, used to locate a digital
        /// block's end time.
        /// </summary>
        private static int _sampleSize;
        private static int _offsetSamplesInFirstBlock;
        private static int _offsetFirstSampleStart;
        private static int _offsetSampleRate;
        private static int _offsetFirstBlockStartTime;
        private static int _maxSamples;
        private static int _maximumBlocksRead;


        /// <summary>
        /// Table most recently returned by the structure database; replaced on every
        /// ReadOffsetDetails call.
        /// </summary>
        private static DataTable _binaryFileStructureDataTable;

        public static byte[] PRIDERIXBinaryFileContent
        {
            get
            {
                return _rvgbinaryFileContent;
            }
            set
            {
                _rvgbinaryFileContent = value;
            }
        }
        public static int OffsetBlockSize
        {
            get
            {
                return _offsetBlockSize;
            }
            set
            {
                _offsetBlockSize = value;
            }
        }
        public static int BlockSize
        {
            get
            {
                return _blockSize;
            }
            set
            {
                _blockSize = value;
            }
        }
        public static int SampleSize
        {
            get
            {
                return _sampleSize;
            }
            set
            {
                _sampleSize = value;
            }
        }
        public  static int OffsetSamplesInFirstBlock
        {
            get
            {
                return _offsetSamplesInFirstBlock;
            }
            set
            {
                _offsetSamplesInFirstBlock = value;
            }
        } 
        public static int OffsetFirstSampleStart
        {
            get
            {
                return _offsetFirstSampleStart;
            }
            set
            {
                _offsetFirstSampleStart = value;
            }
        }  
        public static int OffsetSampleRate
        {
            get
            {
                return _offsetSampleRate;
            }
            set
            {
                _offsetSampleRate = value;
            }
        } 
        public static int OffsetFirstBlockStartTime
        {
            get
            {
                return _offsetFirstBlockStartTime;
            }
            set
            {
                _offsetFirstBlockStartTime = value;
            }
        }  

        public static int MaxSamples
        {
            get
            {
                return _maxSamples;
            }
            set
            {
                _maxSamples = value;
            }
        }
        public static int MaximumBlocksRead
        {
            get
            {
                return _maximumBlocksRead;
            }
            set
            {
                _maximumBlocksRead = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the offset details for the given file schema
        /// </summary>
        /// <param name="fileSchema">File Schema for which Offset values are to be read</param>
        public static void ReadOffsetDetails(int fileSchema,bool isdigital)
        {

            string sRecord = string.Empty;
            if (!isdigital)
            {
                // Filter expression for DataTable.Select: DataType 0 selects the analog row and 1
                // the digital row, e.g. schema 8 analog gives "SchemaValue=8 and DataType=0".
                sRecord= "SchemaValue=" + fileSchema.ToString(CultureInfo.InvariantCulture)+" and DataType=0";
            }
            else
            {
                sRecord = "SchemaValue=" + fileSchema.ToString(CultureInfo.InvariantCulture) +" and DataType=1";
            }
            _binaryFileStructureDataTable = StructureDatabase.GetFileStructureDetailsFromDb();
            // Only the first matching row is used; if no row matches, Currrow[0] throws
            // IndexOutOfRangeException before any offset changes.
            DataRow[] Currrow = _binaryFileStructureDataTable.Select(sRecord);
            // Columns are read by position, and int.Parse throws FormatException when a cell's
            // text is not an integer.
            _offsetBlockSize = int.Parse(Currrow[0][10].ToString(), CultureInfo.InvariantCulture);
            // BlockSize is not read from a column of its own; it always equals the
            // offset-block-size value.
            _blockSize = OffsetBlockSize;
            _sampleSize = int.Parse(Currrow[0][21].ToString(), CultureInfo.InvariantCulture);
            _offsetSamplesInFirstBlock = int.Parse(Currrow[0][23].ToString(), CultureInfo.InvariantCulture);
            _offsetFirstSampleStart = int.Parse(Currrow[0][22].ToString(), CultureInfo.InvariantCulture);
            _offsetSampleRate = int.Parse(Currrow[0][24].ToString(), CultureInfo.InvariantCulture);
            _offsetFirstBlockStartTime = int.Parse(Currrow[0][25].ToString(), CultureInfo.InvariantCulture);
            _maxSamples = int.Parse(Currrow[0][26].ToString(), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Calculate daylightsaving Region
        /// </summary>
        /// <param name="DLSavingStartTimeArray"></param>
        /// <param name="DLSavingEndTimeArray"></param>
        /// <param name="fileName"></param>
        /// <param name="fileschema"></param>
        /// <param name="fileRecordEndDate"></param>
        /// <param name="isNewCycle"></param>
        public static void CalculateDayLightSavingRegionsPRIDERIX(ref ArrayList DLSavingStartTimeArray, ref ArrayList DLSavingEndTimeArray,string fileName, int fileschema, DateTime fileRecordEndDate, ref bool isNewCycle)
        {
            // Replaces the shared static content with this file, so later reads of the property
            // see this file.
            PRIDERIXBinaryFileContent = File.ReadAllBytes(fileName);
            // A zero or negative count makes the loop run no times and leaves both lists and
            // isNewCycle unchanged.
            int noFullBlocks = (int)BitConverter.ToInt32(PRIDERIXBinaryFileContent, 412);
            int sampleRate = 0;
            bool isDigital = false;
            // When byte 0 is neither 0 nor 1, sampleRate stays 0 and an analog block's end time
            // equals its start time.
            if (PRIDERIXBinaryFileContent[0] == 1)
            {
                sampleRate = 100;
                isDigital = true;
            }
            // Must run before the loop, because every offset used below comes from the row it
            // loads.
            ReadOffsetDetails(8, isDigital);
            // A block without the flag sets isNewCycle, so flagged blocks separated by unflagged
            // blocks open separate spans.
            for (int blockNumber = 1; blockNumber <= noFullBlocks; blockNumber++)
            {
                if (PRIDERIXBinaryFileContent[0] == 0)
                {
                    // Analog files store a rate in each block, read at a BlockSize stride; block 1
                    // reads at OffsetSampleRate itself.
                    sampleRate = BitConverter.ToInt32(PRIDERIXBinaryFileContent, OffsetSampleRate + ((blockNumber - 1) * BlockSize));
                }
                // The sample count is a 16-bit integer at the same BlockSize stride.
                int no_samples = BitConverter.ToInt16(PRIDERIXBinaryFileContent, OffsetSamplesInFirstBlock + (((blockNumber - 1) * BlockSize)));
                if (BinaryAnalogFileResolver.IsPRIDERIX200LogFileSchemaAnalogfile(PRIDERIXBinaryFileContent))
                {
                    // For files the resolver recognises, its per-block count replaces the stored
                    // 16-bit value.
                    no_samples = BinaryAnalogFileResolver.GetBlockDatapointsCount(blockNumber, PRIDERIXBinaryFileContent);
                } 

                #region  DateTime
                DateTime date;
                // Block flags sit 512 bytes apart starting at byte 512, so block 3's flag is read
                // at 512 + 2 * 512 = 1536.
                if (PRIDERIXDayLightSaving.IsDaylightSavingFilePRIDERIX(PRIDERIXBinaryFileContent, 512 + ((blockNumber - 1) * 512)))
                {
                    // Start time read at the same 512-byte stride; BlockTime returns
                    // DateTime.MinValue for ticks that form no date.
                    DateTime startDate = BlockTime(PRIDERIXBinaryFileContent, OffsetFirstBlockStartTime + ((blockNumber - 1) * 512));

                    // sampleRate is used as milliseconds per sample: 600 samples at 100 give 60000
                    // ms, an end one minute after the start.
                    if (!isDigital)
                        date = startDate.AddMilliseconds(no_samples * sampleRate);
                    else
                    {
                        // After the increment the offset adds SampleSize times the original count,
                        // e.g. 4 samples with SampleSize 8 read the timestamp 32 bytes past the
                        // block start time.
                        no_samples += 1;
                        date = BlockTime(PRIDERIXBinaryFileContent, OffsetFirstBlockStartTime + 512 * (blockNumber - 1) + SampleSize *
                                   (no_samples - 1));
                    }

                    // Rejects the DateTime.MinValue that BlockTime returns for bad ticks; a
                    // rejected flagged block neither opens nor extends a span and leaves
                    // isNewCycle as it was.
                    if (startDate.Year >= 1980 && startDate.Year <= 2100 && date.Year >= 1980 && date.Year <= 2100)
                    {
                        // Opens a new span: start and end are added together, so both lists always
                        // keep the same length.
                        if (isNewCycle)
                        {
                            DLSavingStartTimeArray.Add(startDate);

                            DLSavingEndTimeArray.Add(date);
                            isNewCycle = false;
                        }
                        else
                        {
                            // Extends the open span; the end list must already hold an entry,
                            // otherwise the index is -1 and ArgumentOutOfRangeException is thrown.
                            // A block ending earlier never shortens the span.
                            if (date > (DateTime)DLSavingEndTimeArray[DLSavingEndTimeArray.Count - 1])
                            {
                                DLSavingEndTimeArray.RemoveAt(DLSavingEndTimeArray.Count - 1);
                                DLSavingEndTimeArray.Add(date);
                            }

                        }
                    }
                }
                else
                {
                    // An unflagged block closes the open span, so the next flagged block starts a
                    // new pair.
                    isNewCycle = true;
                }
                #endregion
            }
        }

        /// <summary>
        /// check current file is daylight saving or not
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="DLSavingStartTimeArray"></param>
        /// <param name="DLSavingEndTimeArray"></param>
        /// <param name="isNewCycle"></param>
        public static void IsDaylightFile(string fileName, ref ArrayList DLSavingStartTimeArray, ref ArrayList DLSavingEndTimeArray, ref bool isNewCycle)
        {
            // Local array, so the shared static content is not replaced; the static offsets are
            // still shared.
            byte[] PRIDERIXBinaryFileContent;
            PRIDERIXBinaryFileContent = File.ReadAllBytes(fileName);
            int noFullBlocks = (int)BitConverter.ToInt32(PRIDERIXBinaryFileContent, 412);
            int endblock = 0;
            // One fifth of the block count by integer division, e.g. 27 blocks give 5; below 5
            // blocks it stays 0.
            if (noFullBlocks >= 5)
                endblock = noFullBlocks / 5;

            int blockNumber = 1;
            // Sampling applies only when the fifth is at least 5, i.e. 25 or more blocks; with 27
            // blocks it checks blocks 1, 6, 11, 16, 21 and 27. A mixed result goes to
            // GetDaylightSavingRegion with the block count as its endblock and the fifth as
            // divideblock.
            if (endblock >= 5)
            {//check evenly spaced blocks and the last block first; only if they differ check block by block
                bool[] result = new bool[6];
                result[0] = PRIDERIXDayLightSaving.IsDaylightSavingFilePRIDERIX(PRIDERIXBinaryFileContent, 512 + ((blockNumber - 1) * 512));

                result[1] = PRIDERIXDayLightSaving.IsDaylightSavingFilePRIDERIX(PRIDERIXBinaryFileContent, 512 + ((blockNumber - 1 + endblock) * 512));
                result[2] = PRIDERIXDayLightSaving.IsDaylightSavingFilePRIDERIX(PRIDERIXBinaryFileContent, 512 + ((blockNumber - 1 + (endblock * 2)) * 512));
                result[3] = PRIDERIXDayLightSaving.IsDaylightSavingFilePRIDERIX(PRIDERIXBinaryFileContent, 512 + ((blockNumber - 1 + (endblock * 3)) * 512));
                result[4] = PRIDERIXDayLightSaving.IsDaylightSavingFilePRIDERIX(PRIDERIXBinaryFileContent, 512 + ((blockNumber - 1 + (endblock * 4)) * 512));
                result[5] = PRIDERIXDayLightSaving.IsDaylightSavingFilePRIDERIX(PRIDERIXBinaryFileContent, 512 + ((noFullBlocks - 1) * 512));
                // All six unflagged: the file adds nothing and closes any open span; unsampled
                // blocks are not examined.
                if (result[0] == false && result[1] == false && result[2] == false && result[3] == false && result[4] == false && result[5] == false)
                {
                    isNewCycle = true;
                    return ;
                }
                else if (result[0] == true && result[1] == true && result[2] == true && result[3] == true && result[4] == true && result[5] == true)
                {
                    // All six flagged: the span comes from the file header's record start and end
                    // rather than from block times, with RecordStartDate used as ticks.
                    FileHeaderManager fileHdr = new FileHeaderManager(fileName);
                    if (isNewCycle)
                    {
                        DLSavingStartTimeArray.Add(new DateTime(fileHdr.RecordStartDate));

                        DLSavingEndTimeArray.Add(fileHdr.RecordEndDate);
                        isNewCycle = false;
                    }
                    else
                    {
                        // Unlike the block-by-block path, the last end is replaced even when the
                        // header end is earlier; the end list must already hold an entry.
                        DLSavingEndTimeArray.RemoveAt(DLSavingEndTimeArray.Count - 1);
                        DLSavingEndTimeArray.Add(fileHdr.RecordEndDate);
                    }
                    // The header is closed before returning in this branch.
                    fileHdr.CloseFiles();
                    return;
                }
                else
                {
                    //the checked blocks differ in their daylight saving flag so check the regions block by block
                    GetDaylightSavingRegion(ref DLSavingStartTimeArray, ref DLSavingEndTimeArray, ref isNewCycle, ref PRIDERIXBinaryFileContent, result, noFullBlocks,endblock);
                }

            }
            else
            {
                // Files with fewer than 25 blocks are scanned block by block with the same
                // per-block rules as CalculateDayLightSavingRegionsPRIDERIX.
                for (; blockNumber <= noFullBlocks; blockNumber++)
                {
                    int sampleRate = 0;
                    bool isDigital = false;
                    if (PRIDERIXBinaryFileContent[0] == 1)
                    {
                        sampleRate = 100;
                        isDigital = true;
                    }
                    // Runs on every iteration and so queries the database once per block; the
                    // loaded offsets are the same each time because schema and data type do not
                    // change.
                    ReadOffsetDetails(8, isDigital);
                    if (PRIDERIXBinaryFileContent[0] == 0)
                    {
                        sampleRate = BitConverter.ToInt32(PRIDERIXBinaryFileContent, OffsetSampleRate + ((blockNumber - 1) * BlockSize));
                    }
                    int no_samples = BitConverter.ToInt16(PRIDERIXBinaryFileContent, OffsetSamplesInFirstBlock + (((blockNumber - 1) * BlockSize)));
                    if (BinaryAnalogFileResolver.IsPRIDERIX200LogFileSchemaAnalogfile(PRIDERIXBinaryFileContent))
                    {
                        no_samples = BinaryAnalogFileResolver.GetBlockDatapointsCount(blockNumber, PRIDERIXBinaryFileContent);
                    } 
                    #region  DateTime
                    DateTime date;
                    if (PRIDERIXDayLightSaving.IsDaylightSavingFilePRIDERIX(PRIDERIXBinaryFileContent, 512 + ((blockNumber - 1) * 512)))
                    {
                        DateTime startDate = BlockTime(PRIDERIXBinaryFileContent, OffsetFirstBlockStartTime + ((blockNumber - 1) * 512));

                        if (!isDigital)
                            date = startDate.AddMilliseconds(no_samples * sampleRate);
                        else
                        {
                            no_samples += 1;
                            date = BlockTime(PRIDERIXBinaryFileContent, OffsetFirstBlockStartTime + 512 * (blockNumber - 1) + SampleSize *
                                       (no_samples - 1));
                        }

                        if (startDate.Year >= 1980 && startDate.Year <= 2100 && date.Year >= 1980 && date.Year <= 2100)
                        {
                            if (isNewCycle)
                            {
                                DLSavingStartTimeArray.Add(startDate);

                                DLSavingEndTimeArray.Add(date);
                                isNewCycle = false;
                            }
                            else
                            {
                                if (date > (DateTime)DLSavingEndTimeArray[DLSavingEndTimeArray.Count - 1])
                                {
                                    DLSavingEndTimeArray.RemoveAt(DLSavingEndTimeArray.Count - 1);
                                    DLSavingEndTimeArray.Add(date);
                                }

                            }
                        }
                    }
                    else
                    {
                        // An unflagged block closes the open span.
                        if (isNewCycle == false)
                        {
                            isNewCycle = true;
                        }
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Daylaight region when any one of block have missing daylight flag
        /// </summary>
        /// <param name="DLSavingStartTimeArray"></param>
        /// <param name="DLSavingEndTimeArray"></param>
        /// <param name="isNewCycle"></param>
        /// <param name="PRIDERIXBinaryFileContent"></param>
        /// <param name="isRegionDayLight"></param>
        /// <param name="endblock"></param>
        /// <param name="divideblock"></param>
        private static void GetDaylightSavingRegion(ref ArrayList DLSavingStartTimeArray, ref ArrayList DLSavingEndTimeArray, ref bool isNewCycle, ref byte[] PRIDERIXBinaryFileContent, bool[] isRegionDayLight, int endblock, int divideblock)
        {
            int region = 0;
                int sampleRate = 0;
                bool isDigital = false;
                // Byte 0 equal to 1 marks a digital file with a fixed sampleRate of 100; analog
                // files read their rate per block below.
                if (PRIDERIXBinaryFileContent[0] == 1)
                {
                    sampleRate = 100;
                    isDigital = true;

                }

                // Offsets must be loaded before the region loop, which reads all of them.
                ReadOffsetDetails(8, isDigital);
                // Five ranges cover the file; with 27 blocks and divideblock 5 they are 1–5, 5–10,
                // 10–15, 15–20 and 20–27. Each boundary block is visited twice, and the second
                // visit adds nothing because its end is not later than the stored end.
                for (; region < 5; region++)
                {
                    int startblock = 0;
                    int endBlock = 0;
                    if (region > 0)
                    {
                        startblock = region * divideblock;
                        // The last range runs to the final block so the remainder left by the
                        // integer division is included.
                        if (region == 4)
                            endBlock = endblock;
                        else
                            endBlock = (region + 1) * divideblock;
                    }
                    else
                    {
                        // Blocks are numbered from 1 in every offset formula, so the first range
                        // starts at 1 rather than 0.
                        startblock = 1;
                        endBlock = (region + 1) * divideblock;
                    }
                    for (int blockNumber = startblock; blockNumber <= endBlock; blockNumber++)
                    {

                        if (PRIDERIXBinaryFileContent[0] == 0)
                        {
                            sampleRate = BitConverter.ToInt32(PRIDERIXBinaryFileContent, OffsetSampleRate + ((blockNumber - 1) * BlockSize));
                        }
                        int no_samples = BitConverter.ToInt16(PRIDERIXBinaryFileContent, OffsetSamplesInFirstBlock + (((blockNumber - 1) * BlockSize)));
                        if (BinaryAnalogFileResolver.IsPRIDERIX200LogFileSchemaAnalogfile(PRIDERIXBinaryFileContent))
                        {
                            no_samples = BinaryAnalogFileResolver.GetBlockDatapointsCount(blockNumber, PRIDERIXBinaryFileContent);
                        }

                        #region DateTime
                        DateTime date;
                        // Same flag, time and merge rules as the other block scans.
                        if (PRIDERIXDayLightSaving.IsDaylightSavingFilePRIDERIX(PRIDERIXBinaryFileContent, 512 + ((blockNumber - 1) * 512)))
                        {
                            DateTime startDate = BlockTime(PRIDERIXBinaryFileContent, OffsetFirstBlockStartTime + ((blockNumber - 1) * 512));

                            if (!isDigital)
                                date = startDate.AddMilliseconds(no_samples * sampleRate);
                            else
                            {
                                no_samples += 1;
                                date = BlockTime(PRIDERIXBinaryFileContent, OffsetFirstBlockStartTime + 512 * (blockNumber - 1) + SampleSize *
                                           (no_samples - 1));
                            }

                            // Out-of-window times, including DateTime.MinValue from BlockTime, are
                            // skipped without changing isNewCycle.
                            if (startDate.Year >= 1980 && startDate.Year <= 2100 && date.Year >= 1980 && date.Year <= 2100)
                            {
                                if (isNewCycle)
                                {
                                    DLSavingStartTimeArray.Add(startDate);

                                    DLSavingEndTimeArray.Add(date);
                                    isNewCycle = false;
                                }
                                else
                                {
                                    // The end list must hold an entry here; only a later end
                                    // replaces the stored one.
                                    if (date > (DateTime)DLSavingEndTimeArray[DLSavingEndTimeArray.Count - 1])
                                    {
                                        DLSavingEndTimeArray.RemoveAt(DLSavingEndTimeArray.Count - 1);
                                        DLSavingEndTimeArray.Add(date);
                                    }

                                }
                            }
                        }
                        else
                        {
                            if (isNewCycle == false)
                            {
                                isNewCycle = true;
                            }
                        }
                        #endregion
                    }
                }
        }

        /// <summary>
        /// The time stored at the offset, shifted forward 1600 years to the calendar date, or
        /// DateTime.MinValue where the ticks form no date, so that the block counts as bad data.
        /// </summary>
        private static DateTime BlockTime(byte[] binaryFileContent, int offset)
        {
            // Reads eight bytes, so offset + 8 must lie within the array or BitConverter throws.
            long ticks = BitConverter.ToInt64(binaryFileContent, offset);
            // The upper bound stops AddYears(1600) from passing DateTime.MaxValue, and negative
            // ticks would make the constructor throw; both cases give DateTime.MinValue, whose
            // year 1 fails the callers' year window.
            return ticks < 0 || ticks > DateTime.MaxValue.AddYears(-1600).Ticks ? DateTime.MinValue : new DateTime(ticks).AddYears(1600);
        }

        /// <summary>
        /// Check that current file is daylight or not
        /// </summary>
        /// <param name="binaryFileContent"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public static bool IsDaylightSavingFilePRIDERIX(byte[] binaryFileContent, int offset)
        {
            // Four bytes become hex text, e.g. D1 00 00 00 gives "D1-00-00-00" and then
            // "D1000000".
            string daylightsaving = BitConverter.ToString(binaryFileContent, offset, 4);
            daylightsaving = daylightsaving.Replace("-", "");
            // Only the first hex digit, the high nibble of the first byte, decides: C gives false,
            // D gives true, anything else false; the other three bytes are ignored.
            if (daylightsaving.StartsWith("C"))
            {
                return false;
            }
            else if (daylightsaving.StartsWith("D"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same four bytes as hex text, returned through str_daylightsaving; disabled needs an
        /// exact match of the whole string, enabled only a matching prefix, and any other text is
        /// replaced by the invalid constant with false returned.
        /// </summary>
        public static bool IsDaylightSavingFilePRIDERIXWithString(byte[] binaryFileContent, int offset, out string str_daylightsaving)
        {
            str_daylightsaving = BitConverter.ToString(binaryFileContent, offset, 4);
            str_daylightsaving = str_daylightsaving.Replace("-", "");
            if (str_daylightsaving.Equals(DataManagerPro.BusinessLogic.ENUMS.PRIDERIXDaylightSavingFlag.DaylightSavingDisabled))
            {
                return false;
            }
            else if (str_daylightsaving.StartsWith(DataManagerPro.BusinessLogic.ENUMS.PRIDERIXDaylightSavingFlag.DaylightSavingEnabled))
            {
                return true;
            }
            else
            {
                str_daylightsaving = DataManagerPro.BusinessLogic.ENUMS.PRIDERIXDaylightSavingFlag.DaylightSavingInvalid;
                return false;
            }
        }


        internal static bool SetDaylightFlagForChartMinAndMax(string fileName, DateTime datetime)
        {
            // Replaces the shared static content with this file.
            PRIDERIXBinaryFileContent = File.ReadAllBytes(fileName);
            int noFullBlocks = (int)BitConverter.ToInt32(PRIDERIXBinaryFileContent, 412);
            int sampleRate = 0;
            bool isDigital = false;
            bool isEnabled = false;
            if (PRIDERIXBinaryFileContent[0] == 1)
            {
                sampleRate = 100;
                isDigital = true;
            }
            // Must precede the loop, which reads the offsets it loads.
            ReadOffsetDetails(8, isDigital);
            for (int blockNumber = 1; blockNumber <= noFullBlocks; blockNumber++)
            {
                if (PRIDERIXBinaryFileContent[0] == 0)
                {
                    sampleRate = BitConverter.ToInt32(PRIDERIXBinaryFileContent, OffsetSampleRate + ((blockNumber - 1) * BlockSize));
                }
                int no_samples = BitConverter.ToInt16(PRIDERIXBinaryFileContent, OffsetSamplesInFirstBlock + (((blockNumber - 1) * BlockSize)));
                if (BinaryAnalogFileResolver.IsPRIDERIX200LogFileSchemaAnalogfile(PRIDERIXBinaryFileContent))
                {
                    no_samples = BinaryAnalogFileResolver.GetBlockDatapointsCount(blockNumber, PRIDERIXBinaryFileContent);
                }
                // No year window is applied here, so a block with bad ticks has a start of
                // DateTime.MinValue.
                DateTime startdatetime = BlockTime(PRIDERIXBinaryFileContent, OffsetFirstBlockStartTime + ((blockNumber - 1) * 512));

                DateTime enddatetime;
                if (!isDigital)
                    enddatetime = startdatetime.AddMilliseconds(no_samples * sampleRate);
                else
                {
                    no_samples += 1;
                    // Digital end time uses the same timestamp lookup as the span scans,
                    // SampleSize times the original sample count past the block start time.
                    enddatetime = BlockTime(PRIDERIXBinaryFileContent, OffsetFirstBlockStartTime + 512 * (blockNumber - 1) + SampleSize *
                               (no_samples - 1));
                }

                // Both ends are inclusive, and the first block in file order that contains
                // datetime decides the result, even when later blocks overlap it.
                if (startdatetime <= datetime && datetime <= enddatetime)
                {
                    isEnabled = PRIDERIXDayLightSaving.IsDaylightSavingFilePRIDERIX(PRIDERIXBinaryFileContent, 512 + ((blockNumber - 1) * 512));
                    return isEnabled;
                }

            }

            // No block contains datetime, so the result is false.
            return isEnabled;

        }
        #endregion
    }
}
