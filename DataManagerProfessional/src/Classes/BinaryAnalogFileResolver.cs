/*
 * Reads raw bytes of a binary analog log file. One check tells from the first two bytes whether
 * the file has the expected schema; the other counts the datapoints in one numbered block, using
 * offsets and sizes that ArchiveFileParser supplies after ReadOffsetDetails is given byte 1.
 */
using System;

namespace DataManagerProfessional.Classes
{
    public class BinaryAnalogFileResolver
    {
        /// <summary>
        /// determine if the file is EDS or PRIDERIX200 file
        /// </summary>
        /// <param name="binaryData">PRIDERIX200 file in bytes</param>
        /// <returns>true/false</returns>
        public static bool IsPRIDERIX200LogFileSchemaAnalogfile(byte[] binaryData)
        {
            if (binaryData == null)
            {
                return false;
            }

            // True only when byte 0 is 0 and byte 1 is 8; the array must hold at least two bytes.
            return (binaryData[1] != 8 || binaryData[0] != 0) ? false : true;
        }

        /// <summary>
        /// Calculates number of datapoints the block has
        /// </summary>
        /// <param name="block">Block number</param>
        /// <param name="binaryData">PRIDERIX200 file in bytes</param>
        /// <returns>int/datapoints</returns>
        public static int GetBlockDatapointsCount(int block, byte[] binaryData)
        {
            int i = 0, j = 0;
            DateTime lastTimeStamp = DateTime.MinValue;
            if (binaryData == null)
            {
                return 0;
            }

            ArchiveFileParser archiveFileParser = new ArchiveFileParser();

            // Must come before any offset or size below is read. Blocks are 1-based, so block N
            // sits (N - 1) * BlockSize past each first-block offset.
            archiveFileParser.ReadOffsetDetails(binaryData[1]);

            int firstSampleStart = BitConverter.ToInt16(binaryData, archiveFileParser.OffsetFirstSampleStart + (block - 1) * archiveFileParser.BlockSize);
            // A stored first-sample value equal to MaxSamples is returned as the count without
            // scanning.
            if(firstSampleStart == archiveFileParser.MaxSamples)
            {
                return firstSampleStart;
            }

            DateTime timeStamp = new DateTime(BitConverter.ToInt64(binaryData, archiveFileParser.OffsetFirstBlockStartTime + (block - 1) * archiveFileParser.BlockSize));
            timeStamp = timeStamp.AddYears(1600);

            // Counts the whole blocks after the header. For any block but the last, the next
            // block's start time bounds this block's samples; for the last block lastTimeStamp
            // stays MinValue and the bound check is skipped.
            int blockMissCount = (binaryData.Length - archiveFileParser.HeaderSize) / archiveFileParser.BlockSize;

            if (blockMissCount != block)
            {
                lastTimeStamp = new DateTime(BitConverter.ToInt64(binaryData, archiveFileParser.OffsetFirstBlockStartTime + (block * archiveFileParser.BlockSize)));
                lastTimeStamp = lastTimeStamp.AddYears(1600);
            }

            // Formatting and reparsing drops fractions of a second, so the loop compares both
            // times at whole seconds.
            DateTime actNextTimeStamp = Convert.ToDateTime(lastTimeStamp.ToString("yyyy-MM-dd HH:mm:ss"));
            int sampleRate = BitConverter.ToInt32(binaryData, archiveFileParser.OffsetSampleRate + (block - 1) * archiveFileParser.BlockSize);

            for (int k = archiveFileParser.OffsetFirstSampleStart + archiveFileParser.BlockSize * (block - 1); k < archiveFileParser.OffsetFirstSampleStart + archiveFileParser.BlockSize * (block - 1) + archiveFileParser.MaxSamples * archiveFileParser.SampleSize; timeStamp = timeStamp.AddMilliseconds(sampleRate), k += archiveFileParser.SampleSize)
            {
                DateTime actTimeStamp = Convert.ToDateTime(timeStamp.ToString("yyyy-MM-dd HH:mm:ss"));
                if(blockMissCount != block && actTimeStamp >= actNextTimeStamp)
                {
                    break;
                }
                
                double analog;
                // Values that fail to parse, are infinite or are NaN still count as datapoints
                // through j.
                bool isValid = Double.TryParse(Convert.ToString(BitConverter.ToSingle(binaryData, k)), out analog);
                if(analog == Double.PositiveInfinity || analog == Double.NegativeInfinity || Double.IsNaN(analog))
                {
                    isValid = false;
                }
                if (!isValid)
                {
                    j += 1;
                    continue;
                }

                analog = Math.Round(analog, 2);

                // Zeros are held in i rather than counted. Three in a row end the scan, and a
                // nonzero value after fewer adds them back. For 5, 0, 0, 7, 0, 0, 0: j becomes 1,
                // then 1 + 2 + 1 = 4, and the scan stops at 4. Fewer than three zeros at the end
                // are never counted.
                if (analog == 0.0)
                {
                    i += 1;
                    if (i == 3)
                    {
                        break;
                    }
                }
                else
                {
                    if (i != 0)
                    {
                        j += i;
                        i = 0;
                    }
                    j += 1;
                }
            }

            archiveFileParser = null;

            return j;
        }
    }
}
