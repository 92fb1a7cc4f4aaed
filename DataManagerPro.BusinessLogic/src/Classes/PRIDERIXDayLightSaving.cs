using DataManagerPro.BusinessLogic.ENUMS;
using DataManagerPro.DataAccess;
using DataManagerPro.DataAccess.Utility;
using DataManagerPro.DataAccess.DTO;
using DataManagerPro_Utility.Classes;
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;

namespace DataManagerPro.BusinessLogic.Classes
{
    /// <summary>
    /// Holds all its state in static fields, so two scans running at once would overwrite each
    /// other's file content and offsets.
    /// </summary>
    public static class PRIDERIXDayLightSaving
    {
        #region Instance Variables
        private static byte[] _rvgbinaryFileContent;  // Holds the Complete Binary File Content in Byte
        private static int _offsetBlockSize;           // Header Size 
        private static int _blockSize;                 // Block Size
        private static int _sampleSize;                // Sample Size
        private static int _offsetSamplesInFirstBlock; // Offset for Samples in First Block
        private static int _offsetFirstSampleStart;    // Offset for First Sample Start
        private static int _offsetSampleRate;          // Offset for Sample Rate
        private static int _offsetFirstBlockStartTime; // Offset for First Block Start Time 
        private static int _maxSamples;                // Maximum samples in block
        private static int _maximumBlocksRead;         // Max blocks to be read for day light saving
        private static DataTable _binaryFileStructureDataTable;  // Holds the Binary File Offset Information
        #endregion

        public static byte[] PRIDERIXBinaryFileContent
        {
            get { return _rvgbinaryFileContent; }
            set { _rvgbinaryFileContent = value; }
        }

        public static int OffsetBlockSize
        {
            get { return _offsetBlockSize; }
            set { _offsetBlockSize = value; }
        }

        public static int BlockSize
        {
            get { return _blockSize; }
            set { _blockSize = value; }
        }

        public static int SampleSize
        {
            get { return _sampleSize; }
            set { _sampleSize = value; }
        }

        public static int OffsetSamplesInFirstBlock
        {
            get { return _offsetSamplesInFirstBlock; }
            set { _offsetSamplesInFirstBlock = value; }
        }

        public static int OffsetFirstSampleStart
        {
            get { return _offsetFirstSampleStart; }
            set { _offsetFirstSampleStart = value; }
        }

        public static int OffsetSampleRate
        {
            get { return _offsetSampleRate; }
            set { _offsetSampleRate = value; }
        }

        public static int OffsetFirstBlockStartTime
        {
            get { return _offsetFirstBlockStartTime; }
            set { _offsetFirstBlockStartTime = value; }
        }

        public static int MaxSamples
        {
            get { return _maxSamples; }
            set { _maxSamples = value; }
        }

        public static int MaximumBlocksRead
        {
            get { return _maximumBlocksRead; }
            set { _maximumBlocksRead = value; }
        }

        /// <summary>
        /// Read Offset details from the file structure database for the particular File Schema
        /// </summary>
        public static void ReadOffsetDetails(int fileSchema, bool isdigital)
        {

            // To hold the query which to used to filter the Structure binary File Structure
            string query = string.Empty;

            // Digital and analog files use different structure rows, chosen by DataType 1 or 0.
            if (!isdigital)
            {
                query = "SchemaValue=" + fileSchema.ToString(CultureInfo.InvariantCulture) +
                            " and DataType=0";
            }
            else
            {
                query = "SchemaValue=" + fileSchema.ToString(CultureInfo.InvariantCulture) +
                           " and DataType=1";
            }

            _binaryFileStructureDataTable =
                StructureDatabase.GetFileStructureDetailsFromDb();

            // Takes the first matching row by column position. If no row matches the schema, an
            // index exception is thrown to the caller, since this method has no catch.
            var rowsFromDataTable =
                _binaryFileStructureDataTable.Select(query);

            // Offset Block 
            _offsetBlockSize = int.Parse(rowsFromDataTable[0][10].ToString(), CultureInfo.InvariantCulture);

            // Header Block
            _blockSize = OffsetBlockSize;

            // Sample size in block
            _sampleSize = int.Parse(rowsFromDataTable[0][21].ToString(), CultureInfo.InvariantCulture);

            // Number of Samples in Block holding first data
            _offsetSamplesInFirstBlock = int.Parse(rowsFromDataTable[0][23].ToString(), CultureInfo.InvariantCulture);

            // First Sample Start Position in the Block
            _offsetFirstSampleStart = int.Parse(rowsFromDataTable[0][22].ToString(), CultureInfo.InvariantCulture);

            // Sample Rate in the Block
            _offsetSampleRate = int.Parse(rowsFromDataTable[0][24].ToString(), CultureInfo.InvariantCulture);

            // First Block Start Time
            _offsetFirstBlockStartTime = int.Parse(rowsFromDataTable[0][25].ToString(), CultureInfo.InvariantCulture);

            // Max Sample 
            _maxSamples = int.Parse(rowsFromDataTable[0][26].ToString(), CultureInfo.InvariantCulture);

        }


        /// <summary>
        /// This method calculates the DayLightSaving regions for each priderix binary file
        /// </summary>
        public static void CalculateDayLightSavingRegionsPRIDERIX(ref ArrayList DLSavingStartTimeArray, ref ArrayList DLSavingEndTimeArray, string fileName, int fileschema, DateTime fileRecordEndDate, ref bool isNewCycle)
        {
            //File Contents
            PRIDERIXBinaryFileContent = File.ReadAllBytes(fileName);

            // A file too short to hold the current record number has no blocks to examine
            if (!HasBytes(PRIDERIXBinaryFileContent, PRIDERIXConstants.CurrentRecordNumberOffset, 4))
            {
                return;
            }

            //Get Max Blocks Read
            var maxBlocksInFile =
                BitConverter.ToInt32(PRIDERIXBinaryFileContent,
                    PRIDERIXConstants.CurrentRecordNumberOffset);

            // Holds the Sample rate value 
            var sampleRate = 0;

            // Bool variable to hold the condition of existence the SampleRate in the block or not
            bool isdigital = false;

            // In case of a digital file the SampleRate is not read from the block and defaults to 100
            
            if(PRIDERIXBinaryFileContent[0] == 1)
            {
                sampleRate = 100;
                isdigital = true;
            }

            // Parse the Offset Details from the file structure database
            ReadOffsetDetails(fileschema, isdigital);

            // Block n's daylight saving marker is at 512 + (n-1)*512, so block 1 starts at 512.
            // Any read that would pass the end of the file stops the scan.
            for (int fileindex = 1; fileindex <= maxBlocksInFile; fileindex++)
            {
                long blockIndex = fileindex - 1;

                // Retrieve the SampleRate if the file is non digital 
                // In case of  a Digital file sample rate is 100 by default
                if(PRIDERIXBinaryFileContent[0] == 0)
                {
                    if (!HasBytes(PRIDERIXBinaryFileContent, OffsetSampleRate + (blockIndex * BlockSize), 4))
                    {
                        break;
                    }

                    sampleRate =
                        BitConverter.ToInt32(PRIDERIXBinaryFileContent, OffsetSampleRate + ((fileindex - 1) * BlockSize));
                }

                if (!HasBytes(PRIDERIXBinaryFileContent, OffsetSamplesInFirstBlock + (blockIndex * BlockSize), 2) ||
                    !HasBytes(PRIDERIXBinaryFileContent, 512 + (blockIndex * 512), 4))
                {
                    break;
                }

                // Determine no of samples in the particular block
                int numberofsamples =
                    BitConverter.ToInt16(PRIDERIXBinaryFileContent,
                        OffsetSamplesInFirstBlock + ((fileindex - 1)*BlockSize));

                var start =
                    512 + ((fileindex - 1) * 512);

                // If the Day Light Saving is enabled calculate the difference
                if (IsDaylightSavingFilePRIDERIX(PRIDERIXBinaryFileContent, start))
                {
                    if (!HasBytes(PRIDERIXBinaryFileContent, OffsetFirstBlockStartTime + (blockIndex * 512), 8))
                    {
                        break;
                    }

                    var startTicks =
                        BitConverter.ToInt64(PRIDERIXBinaryFileContent, OffsetFirstBlockStartTime + ((fileindex - 1) * 512));

                    // A timestamp that cannot form a date is bad data, so the block is dropped
                    if (startTicks < 0 || startTicks > DateTime.MaxValue.AddYears(-1600).Ticks)
                    {
                        continue;
                    }

                    var sampleStartTime =
                        new DateTime(startTicks).AddYears(1600);

                    DateTime sampleEndTime;

                    if (!isdigital)
                    {
                        // The rate is in milliseconds, so 600 samples at a rate of 100 give an end
                        // time 60 seconds after the start.
                        sampleEndTime = sampleStartTime.AddMilliseconds(numberofsamples*sampleRate);
                    }
                    else
                    {
                        // Digital blocks read the end time from the last sample's timestamp. The
                        // count is raised by one so the last index is numberofsamples; for
                        // example, a count of 4 reads the sample at index 4.
                        numberofsamples++;

                        // Skip the block if its last sample lies outside the file
                        if (!HasBytes(PRIDERIXBinaryFileContent,
                                OffsetFirstBlockStartTime + (512 * blockIndex) +
                                ((long)SampleSize * (numberofsamples - 1)), 8))
                        {
                            // Only this block is skipped. The scan goes on to the next block.
                            continue;
                        }

                         //Retrieving the time of the last appended sample
                        var endTicks =
                            BitConverter.ToInt64(PRIDERIXBinaryFileContent,
                                OffsetFirstBlockStartTime + (512*(fileindex - 1)) +
                                (SampleSize*(numberofsamples - 1)));
                        if (endTicks < 0 || endTicks > DateTime.MaxValue.AddYears(-1600).Ticks)
                        {
                            continue;
                        }
                        sampleEndTime = new DateTime(endTicks).AddYears(1600);
                    }

                    // Times outside the years 1980 to 2100 are treated as bad data and dropped.
                    if (sampleStartTime.Year >= 1980 && sampleStartTime.Year <= 2100 &&
                        sampleEndTime.Year >= 1980 && sampleEndTime.Year <= 2100)
                    {
                        // A new cycle opens a new range. Otherwise only the end of the last range
                        // is pushed later, and the start is never changed.
                        if (isNewCycle)
                        {
                            DLSavingStartTimeArray.Add(sampleStartTime);
                            DLSavingEndTimeArray.Add(sampleEndTime);
                            isNewCycle = false;
                        }
                        else if (sampleEndTime > (DateTime)DLSavingEndTimeArray[DLSavingEndTimeArray.Count - 1])
                        {
                            DLSavingEndTimeArray.RemoveAt(DLSavingEndTimeArray.Count - 1);
                            DLSavingEndTimeArray.Add(sampleEndTime);
                        }
                    }
                }
                else
                {
                    isNewCycle = true;
                }
            }
        }

        /// <summary>
        /// Returns true if the first 4 bytes of the block at the given offset
        /// indicate a day-light saving block.
        /// </summary>
        /// <param name="binaryFileContent">All the bytes in the log file</param>
        /// <param name="offset">offset to the block we want to check</param>
        public static bool IsDaylightSavingFilePRIDERIX(byte[] binaryFileContent, int offset)
        {
            // Get the first four bytes in header string
            string firstFourBytes = BitConverter.ToString(binaryFileContent, offset, 4);

            // Remove dashes
            firstFourBytes = firstFourBytes.Replace("-", "");

            // C = Constant, D = Daylight Saving
            if (firstFourBytes.StartsWith("C"))
            { return false; }
            if (firstFourBytes.StartsWith("D"))
            { return true; }
            return false;
        }

        /// <summary>
        /// Returns true if the given number of bytes starting at offset lie within the content.
        /// </summary>
        private static bool HasBytes(byte[] content, long offset, int count)
        {
            // Assumes count is positive. A negative offset returns false instead of throwing.
            return offset >= 0 && offset + count <= content.Length;
        }
    }



}
