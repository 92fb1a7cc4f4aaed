/*
 * Copies rows of a DataTable into two-dimensional object arrays of at most about 65,000 rows, so a
 * large table can be handed out page by page. The instance field rowCounter holds the next unread
 * row. The time-filtered overload, GetPointPairDataPRIDERIX and GetLogDatainArray start reading at
 * rowCounter and advance it, so repeated calls on one instance walk the table a page at a time.
 * The start-index overload reads rowCounter only to size its array. The point-pair methods read
 * column 0 as a time stamp and copy the remaining columns as they are.
 */
using System;
using System.Collections;
using System.Linq;
using System.Data;
using DataManagerPro.BusinessLogic.DTO;


namespace DataManagerProfessional.Classes
{
    #region Array 

    class ExcelArrayImporter
    {
        /// <summary>
        /// Offset of the first row not yet handed out. It starts at 0 and grows with each paging
        /// call on this instance, and all four methods read it, so mixing them on one instance
        /// shifts where the others begin.
        /// </summary>
        int rowCounter;
        /// <summary>
        /// Copies up to 65,000 rows starting at startIndex. The time stamp from column 0 goes into
        /// column 0 of the result, and cells from column 1 onward are copied unchanged.
        /// </summary>
        public Object[,] GetPointPairData(DataTable dataTable, int startIndex, SampleRateType stype)
        {
            int rowCount = dataTable.Rows.Count;
            int colCount = dataTable.Columns.Count;


            // Sized from the rows past rowCounter: more than 65,000 remaining allocates 65,001
            // rows, otherwise exactly the remaining count. Example: 70,000 rows with rowCounter 0
            // give 65,001 rows, and 1,200 rows give 1,200.
            Object[,] arrayObject = (rowCount - rowCounter) > 65000 ? new Object[65000 + 1, colCount] : new Object[rowCount - rowCounter, colCount];

            int i; int j = 0;
            // Stops at the end of the table or after 65,000 rows, whichever comes first. i is the
            // source row and j the write position in the result.
            for (i = startIndex; i < rowCount && i < (startIndex + 65000); i++)
            {
                Object val1 = dataTable.Rows[i][0];
                // A non-zero sample rate type drops the milliseconds, so 10:15:30.750 becomes
                // 10:15:30.000; type 0 keeps the full time.
                if (stype != 0)
                {
                    arrayObject[j, 0] = Convert.ToDateTime(val1).AddMilliseconds(-Convert.ToDateTime(val1).Millisecond);
                }
                else
                {
                    arrayObject[j, 0] = Convert.ToDateTime(val1);
                }

                for (int k = 1; k < colCount; k++)
                {
                    try
                    {
                        // If reading a cell raises ArgumentOutOfRangeException, the cell stays
                        // null and copying goes on with the next column.
                        arrayObject[j, k] = dataTable.Rows[i][k];
                    }
                    catch (ArgumentOutOfRangeException)
                    {

                    }
                }

                j++;
            }


            return arrayObject;
        }

        /// <summary>
        /// Copies only rows whose column-0 time lies between startTime and endTime, inclusive at
        /// both ends. It begins at rowCounter and stops after 65,000 matches.
        /// </summary>
        public Object[,] GetPointPairData(DataTable dataTable, DateTime startTime, DateTime endTime, SampleRateType stype, ArrayList DLSavingStartTimeArray, ArrayList DLSavingEndTimeArray)
        {
            int rowCount = 0;
            int colCount = dataTable.Columns.Count;


            // Afterwards rowCount equals the table's row count when there is at least one column,
            // and 0 when there are none.
            for (int colCounter = 0; colCounter < colCount; colCounter++)
            {
                if (dataTable.Rows.Count > rowCount)
                {
                    rowCount = dataTable.Rows.Count;
                }
            }


            // Sized to the rows remaining past rowCounter, capped at 65,000. Rows outside the time
            // range are skipped, so trailing rows of the result that are never filled stay null.
            Object[,] arrayObject = (rowCount - rowCounter) > 65000 ? new Object[65000, colCount] : new Object[rowCount - rowCounter, colCount];

            int i;
            int j = 0;
            for (i = 0; i < (rowCount - rowCounter); i++)
            {
                Object val1 = dataTable.Rows[i + rowCounter][0];
                DateTime time = Convert.ToDateTime(val1);
                if (time >= startTime && time <= endTime)
                {

                    if (stype != 0)
                    {
                        arrayObject[j, 0] = time.AddMilliseconds(-time.Millisecond);
                    }
                    else
                    {
                        arrayObject[j, 0] = time;
                    }

                    for (int k = 1; k < colCount; k++)
                    {
                        try
                        {
                            arrayObject[j, k] = dataTable.Rows[i + rowCounter][k];
                        }
                        catch (ArgumentOutOfRangeException)
                        {

                        }
                    }

                    j++;

                    // The page is full at 65,000 rows. i is stepped past the row just written
                    // before breaking.
                    if (j >= 65000)
                    {
                        i++;
                        break;
                    }
                }
            }

            // Advances by the number of rows scanned, including skipped out-of-range rows.
            // Example: rowCounter 0, page fills at row 64,999, so i is 65,000 after the break and
            // the next call starts at row 65,000.
            rowCounter = rowCounter + i;
            return arrayObject;
        }


        /// <summary>
        /// Pages through rows from rowCounter like the time-filtered overload, but writes every row
        /// it visits without checking its time.
        /// </summary>
        public Object[,] GetPointPairDataPRIDERIX(DataTable dataTable, DateTime startTime, DateTime endTime, SampleRateType stype)
        {

            int rowCount = 0;
            int colCount = dataTable.Columns.Count;


            for (int colCounter = 0; colCounter < colCount; colCounter++)
            {
                if (dataTable.Rows.Count > rowCount)
                {
                    rowCount = dataTable.Rows.Count;
                }
            }


            Object[,] arrayObject = (rowCount - rowCounter) > 65000 ? new Object[65000, colCount] : new Object[rowCount - rowCounter, colCount];

            int i;
            int j = 0;
            // After a full page, i is stepped past the last row written before the break.
            // The next call therefore starts on the row after this page.
            for (i = 0; i < (rowCount - rowCounter); i++)
            {
                Object val1 = dataTable.Rows[i + rowCounter][0];
                DateTime time = Convert.ToDateTime(val1);


                if (stype != 0)
                {
                    arrayObject[j, 0] = time.AddMilliseconds(-time.Millisecond);
                }
                else
                {
                    arrayObject[j, 0] = time;
                }

                for (int k = 1; k < colCount; k++)
                {
                    try
                    {
                        arrayObject[j, k] = dataTable.Rows[i + rowCounter][k];
                    }
                    catch (ArgumentOutOfRangeException)
                    {

                    }
                }

                j++;

                if (j >= 65000)
                {
                    i++;
                    break;
                }

            }

            rowCounter = rowCounter + i;
            return arrayObject;
        }


        /// <summary>
        /// Copies every column, column 0 included, without conversion. It starts at rowCounter and
        /// copies at most 65,000 rows per call.
        /// </summary>
        public Object[,] GetLogDatainArray(DataTable dataTable)
        {
            int rowCount = dataTable.Rows.Count;
            int colCount = dataTable.Columns.Count;

            // Sized from the whole table's row count, capped at 65,000, so on a later page the
            // rows beyond those remaining stay null. Example: with 66,000 rows, the second call
            // allocates 65,000 rows and fills 1,000.
            Object[,] arrayObject = dataTable.Rows.Count > 65000 ? new Object[65000, colCount] : new Object[dataTable.Rows.Count, colCount];


            

            int i;
            for (i = 0; (i < rowCount - rowCounter && i < 65000); i++)
            {

                for (int k = 0; k < colCount; k++)
                {
                    try
                    {
                        arrayObject[i, k] = dataTable.Rows[i + rowCounter][k];
                    }
                    catch (ArgumentOutOfRangeException)
                    {

                    }
                }

            }

            // Here i equals the number of rows copied, because the loop
            // ends by its condition rather than by a break.
            rowCounter = rowCounter + i;
            return arrayObject;

        }
    }

    #endregion
}
