/*
 * Handles the chart form's mouse input and its menu and toolbar commands. A click in signing mode
 * reads the hovered point from the tooltip text, asks for signature details and adds a signature
 * point; otherwise a click can move cursor 1. Mouse down selects the pane under the pointer and
 * decides whether cursor 1 or cursor 2 starts dragging, and mouse up ends the drag. Other handlers
 * toggle panels, zoom out, export, copy, preview, and save or load the chart state. Saving copies
 * UI state into the shared serializableObject through SetSerializableObject, and loading pushes it
 * back through GetSerializableObject, so these two must stay mirror images.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using DataManagerPro.BusinessLogic;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess;
using DataManagerPro.DataAccess.DTO;
using DataManagerPro.DataAccess.Utility;
using DataManagerProfessional.Classes;
using DataManagerProfessional.UI;
using LightGraph;
using ZedGraph;
using Telerik.WinControls;
using Timer = System.Windows.Forms.Timer;

namespace DataManagerProfessional
{
    public partial class HiDataChart : Form
    {
        /// <summary>
        /// When signing mode is on, the click is used up to create a signature. Otherwise the click
        /// is ignored during chart editing, during a Go To operation, or when the first pane has no
        /// graph objects. Only then can it move cursor 1, and only when that cursor is visible and
        /// moveCursor is set.
        /// </summary>
        private void zedGraphControl1_MouseClick(object sender, MouseEventArgs e)
        {
            if (lightGraph1.IsChartSigning)
            {
                toolStripStatusLabelStatusMessage.Text = string.Empty;
                // The point to sign comes from the hover tooltip text, not from the click
                // location. An empty tooltip means the pointer is not over a point, so signing
                // mode is switched off and nothing is added.
                string mouseHoverPoints = lightGraph1.pointToolTip.GetToolTip(this.lightGraph1);
                if (string.IsNullOrEmpty(mouseHoverPoints))
                {
                    lightGraph1.IsChartSigning = false;
                    lightGraph1.IsShowCursorValues = false;
                    return;
                }

                // The first and last characters of the tooltip are dropped, and the rest is split
                // on commas. Element 0 is parsed as the point's DateTime and element 1 as its Y
                // value.
                mouseHoverPoints = mouseHoverPoints.Substring(1, mouseHoverPoints.Length - 2);
                mouseHoverPoints = mouseHoverPoints.Trim();
                string[] hoverPoints = mouseHoverPoints.Split(",".ToCharArray());

                DateTime signaturedDateTime = DateTime.Parse(hoverPoints[0]);
                // Only year through second are passed to XDate, so any fraction of a second in the
                // parsed time is dropped from the X value.
                double xSignaturedValue = new XDate(signaturedDateTime.Year, signaturedDateTime.Month,
                    signaturedDateTime.Day, signaturedDateTime.Hour,
                    signaturedDateTime.Minute, signaturedDateTime.Second);
                double ySignaturedValue = double.Parse(hoverPoints[1]);

                ChartSignature chartSingatureForm =
                    new ChartSignature(new DataManagerPro.DataAccess.DTO.SignatureDetails()
                        {xValue = signaturedDateTime, yValue = ySignaturedValue});
                chartSingatureForm.dataTableTraceList = new DataTable();
                // The dialog gets the same trace list table instance, not a copy.
                chartSingatureForm.dataTableTraceList = serializableObject.dataTableTraceList;
                // Builds a one-column table of labels, one per trace row and in the same order as
                // the trace list, so row i in the dialog matches trace i. Column 1 supplies the
                // instrument tag and column 5 the channel tag. When column 5 is empty, column 24
                // is used instead. For example, instrument "T1" with channel "C3" gives "T1 - C3".
                DataTable dataTable = new DataTable();
                dataTable.Columns.Add("ID");
                for (int i = 0; i < serializableObject.dataTableTraceList.Rows.Count; i++)
                {
                    DataRow row = dataTable.NewRow();
                    string instrumentTag = (string) (serializableObject.dataTableTraceList.Rows[i][1]);
                    string channelTag = (string) (serializableObject.dataTableTraceList.Rows[i][5]);
                    if (string.IsNullOrEmpty(channelTag))
                    {
                        channelTag = (string) (serializableObject.dataTableTraceList.Rows[i][24]);
                    }
                    row[0] = instrumentTag + " - " + channelTag;
                    dataTable.Rows.Add(row);
                }
                chartSingatureForm.traceDetailsDataTable = new DataTable();
                chartSingatureForm.traceDetailsDataTable = dataTable;
                bool isFromDl = false;
                // A signature is added only when the dialog returns OK. Cancelling still ends
                // signing mode below.
                if (chartSingatureForm.ShowDialog() == DialogResult.OK)
                {
                    // FindTraceIndex returns 0 both for a match on the first row and for no match.
                    // The value passed to AddChartSignature is one more than the row index.
                    int index = FindTraceIndex(chartSingatureForm.SignatureDetails);
                    // Tests whether the signed time, shifted back one hour, falls inside any
                    // saving window. The start and end arrays are read in parallel by the same
                    // index j. The shift is applied before each comparison and undone after each
                    // miss, so after a full miss the time is back at its original value. On a
                    // match, the loop breaks with the time still one hour earlier, and that
                    // shifted time becomes the point's X. For example, signing at 10:30 with a
                    // window of 09:00 to 09:45 matches at 09:30, and the point is placed at 09:30.
                    for (int j = 0; j < this.serializableObject.DLSavingStartTimeArray.Count; j++)
                    {
                        DateTime savingStartTime = (DateTime)this.serializableObject.DLSavingStartTimeArray[j];
                        DateTime savingEndTime = (DateTime)this.serializableObject.DLSavingEndTimeArray[j];
                        signaturedDateTime = signaturedDateTime.AddHours(-1);
                        if (signaturedDateTime.Ticks >= savingStartTime.Ticks &&
                            signaturedDateTime.Ticks <= savingEndTime.Ticks)
                        {
                            isFromDl = true;
                            break;
                        }
                        isFromDl = false;
                        signaturedDateTime = signaturedDateTime.AddHours(1);
                    }
                    xSignaturedValue = new XDate(signaturedDateTime.Year, signaturedDateTime.Month,
                        signaturedDateTime.Day, signaturedDateTime.Hour,
                        signaturedDateTime.Minute, signaturedDateTime.Second);
                    // The point's Tag carries the bool saying whether the signed time fell inside
                    // a saving window.
                    PointPair pointPair = new PointPair(xSignaturedValue, ySignaturedValue) { Tag = isFromDl };
                    AddChartSignature(chartSingatureForm.SignatureDetails, pointPair, index + 1);
                }

                // Signing is one-shot: every click in signing mode ends it, whatever the dialog
                // returned, and resets the form's point-value and cursor-value flags.
                lightGraph1.IsChartSigning = false;
                isShowPointValues = false;
                isShowCursorValues = false;
                return;
            }

            if (hiDataChartFlags.isEditChart)
            {
                return;
            }

            if (isGoToFunction)
            {
                return;
            }

            // Only the first pane is checked for graph objects, whichever pane was clicked.
            GraphPane pane = lightGraph1.MasterPane.PaneList[0];
            if (pane.GraphObjList.Count == 0)
            {
                return;
            }

            if (chartCursors.Cursor1 != null && chartCursors.Cursor1.IsVisible)
            {
                if (moveCursor)
                {
                    // Moves cursor 1 to the click position, then refreshes the highlighted row for
                    // the new position.
                    MoveCursorToNewLocation(pane, e.Location);
                    HighlightCursorPositionRow();
                }
            }
        }

        /// <summary>
        /// Returns the first trace row whose SerialNumber, InstrumentTag, PG and ChannelTag columns
        /// all equal the signature's fields, compared as exact strings. When no row matches, it
        /// returns 0, the same value as a match on the first row.
        /// </summary>
        private int FindTraceIndex(DataManagerPro.DataAccess.DTO.SignatureDetails signatureDetails)
        {
            for (int i = 0; i < serializableObject.dataTableTraceList.Rows.Count; i++)
            {
                if (signatureDetails.instrumentSerialNumber ==
                    serializableObject.dataTableTraceList.Rows[i]["SerialNumber"].ToString() &&
                    signatureDetails.instrumentTag ==
                    serializableObject.dataTableTraceList.Rows[i]["InstrumentTag"].ToString() &&
                    signatureDetails.processGroupName ==
                    serializableObject.dataTableTraceList.Rows[i]["PG"].ToString() &&
                    signatureDetails.channelTag ==
                    serializableObject.dataTableTraceList.Rows[i]["ChannelTag"].ToString())
                {
                    return i;
                }
            }
            return 0;
        }

        #region Cursor mouse down events

        /// <summary>
        /// Returns false on every path, so ZedGraph still runs its own mouse-down handling after
        /// this one.
        /// </summary>
        private bool zedGraphControl1_MouseDownEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            // The first step is to find the pane that was clicked.
            // This uses the overload of FindPane that takes a graphics location
            GraphPane pane = lightGraph1.MasterPane.FindPane(e.Location);

            // See if a pane was clicked
            if (pane == null)
            {
                return false;
            }

            int paneIndex = FindSelectedPaneIndex(pane.Title.Text);
            // When the clicked pane differs from the current one, selectedPaneIndex is updated.
            // The value indicator is refreshed if the lower panel is shown; if that panel is
            // collapsed, timer1 is stopped instead.
            if (paneIndex != selectedPaneIndex)
            {
                selectedPaneIndex = paneIndex;
                if (!splitContainer1.Panel2Collapsed)
                {
                    ShowValueIndicator();
                }
                else
                {
                    timer1.Enabled = false;
                }
            }

            double minimumAxis = pane.XAxis.Scale.Min;
            double maxAxis = pane.XAxis.Scale.Max;
            // Stores the pane's current X minimum in XAxisMin.
            XAxisMin = minimumAxis;

            // The hit tolerance is one hundredth of the visible X range, not a true pixel width.
            // For example, with an X axis from 0 to 200 the tolerance is 2, so a click at X 49
            // grabs a cursor at 50, because 49 lies within 48 to 52.
            double rangePerPixel = (maxAxis - minimumAxis) / 100;

            double topCursorMinRange = chartCursors.Cursor1X;
            double bottomCursorMinRange = chartCursors.Cursor2X;

            double yAxis, xAxis;
            // Converts the screen point into axis units so it can be compared with the cursor X
            // positions.
            pane.ReverseTransform(e.Location, out xAxis, out yAxis);

            // Cursor 1 is tested first, so when both cursors are within tolerance of the click,
            // cursor 1 is the one selected.
            if ((xAxis >= topCursorMinRange - rangePerPixel) && (xAxis <= topCursorMinRange + rangePerPixel))
            {
                selectedCursor = 1;
                isMovingCursor = true;
            }
            else if ((xAxis >= bottomCursorMinRange - rangePerPixel) && (xAxis <= bottomCursorMinRange + rangePerPixel))
            {
                // Cursor 2 can be grabbed only while it is visible.
                if (chartCursors.Cursor2.IsVisible)
                {
                    selectedCursor = 2;
                    isMovingCursor = true;
                }
            }
            else
            {
                isMovingCursor = false;
            }
            return false;
        }

        /// <summary>
        /// Returns the index of the first pane whose title equals paneTitle. If several panes share
        /// a title, the earliest one wins. If none matches, the result is 0, the first pane.
        /// </summary>
        private int FindSelectedPaneIndex(string paneTitle)
        {
            int paneIndex = 0;
            for (int i = 0; i < lightGraph1.MasterPane.PaneList.Count; i++)
            {
                if (lightGraph1.MasterPane.PaneList[i].Title.Text == paneTitle)
                {
                    paneIndex = i;
                    break;
                }
                paneIndex = 0;
            }

            return paneIndex;
        }

        #endregion

        /// <summary>
        /// Ends any cursor drag, hides the value indicator text and repaints. It returns false so
        /// ZedGraph also handles the event.
        /// </summary>
        private bool zedGraphControl1_MouseUpEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            isMovingCursor = false;
            valueIndicatorText.IsVisible = false;
            lightGraph1.Invalidate();
            return false;
        }

        /// <summary>
        /// The menu item's checked state decides the toggle. The panel, the menu item and the
        /// toolbar button are then set together so they stay in step.
        /// </summary>
        private void toolStripButtonBatchInfo_Click(object sender, EventArgs e)
        {
            if (batchInfoToolStripMenuItem.Checked)
            {
                panel1.Visible = false;
                batchInfoToolStripMenuItem.Checked = false;
                toolStripButtonBatchInfo.Checked = false;
            }
            else
            {
                panel1.Visible = true;
                batchInfoToolStripMenuItem.Checked = true;
                toolStripButtonBatchInfo.Checked = true;
            }
        }

        private void chartToolbarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item's checked state is the only record of whether the toolbar is shown.
            if (chartToolbarToolStripMenuItem.Checked)
            {
                toolStrip1.Visible = false;
                chartToolbarToolStripMenuItem.Checked = false;
            }
            else
            {
                toolStrip1.Visible = true;
                chartToolbarToolStripMenuItem.Checked = true;
            }
        }

        /// <summary>
        /// Disables chart operations, the scroll bar, Add Trace and Edit Chart while zooming out,
        /// so no other chart action starts part way through.
        /// </summary>
        private void tsbZoomOutInStages_Click(object sender, EventArgs e)
        {
            toolStripProgressBar.Visible = true;
            isNeedZoomOut = false;
            EnableChartOperationButtons(false);

            radHorizScrollBar.Enabled = false;
            toolStripButtonAddTrace.Enabled = false;
            editChartToolStripMenuItem1.Enabled = false;
            GraphPane pane = lightGraph1.MasterPane.PaneList[0];
            // Staged zoom-out is used only for a chart not opened from a batch and while Back To
            // Chart is disabled. Otherwise a single ZoomOut is applied to the first pane.
            if (!hiDataChartFlags.isFromBatch && !toolStripButtonBackToChart.Enabled)
            {
                ZoomOutInStages();
            }
            else
            {
                lightGraph1.ZoomOut(pane);
                lightGraph1.Invalidate();
                lightGraph1.AxisChange();
            }
            EnableChartOperationButtons(true);
            toolStripProgressBar.Visible = false;
            radHorizScrollBar.Enabled = true;
            // Add Trace is re-enabled only when the chart was not opened from a package.
            if (!hiDataChartFlags.isOpenPackage)
                toolStripButtonAddTrace.Enabled = true;
            editChartToolStripMenuItem1.Enabled = true;

            // Batch charts and quick views switch their editing controls off again here. These
            // checks must stay after the general re-enable above, or the controls would be left
            // enabled.
            if (hiDataChartFlags.isFromBatch)
            {
                editChartToolStripMenuItem.Enabled = false;
                editChartToolStripMenuItem1.Enabled = false;
                toolStripButtonAddTrace.Enabled = false;
                goToToolStripMenuItem.Enabled = false;
                goToToolStripMenuItem1.Enabled = false;
                toolStripMenuItemGoToRange.Enabled = false;
                goToRangeToolStripMenuItem.Enabled = false;
            }
            if (isQuickView)
            {
                editChartToolStripMenuItem.Enabled = false;
                editChartToolStripMenuItem1.Enabled = false;
                toolStripButtonAddTrace.Enabled = false;
            }
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            try
            {
                // Checks for Excel by creating an Excel ApplicationClass COM object. Any exception
                // is taken to mean Excel is not installed: an error is shown and the export is
                // skipped. The created instance is not kept.
                new Excel.ApplicationClass();
            }
            catch (Exception)
            {
                string notInstalled = LanguageStringManager.GetNlsString("excel_not_installed");
                Utility.ErrorMessageBox(notInstalled);
                return;
            }

            DoExport();
        }

        private void DoExport()
        {
            // Groups chart traces by instrument serial number into a Hashtable of ArrayLists.
            // Traces with a null or empty serial number are left out of the grouping.
            Hashtable instrumentCurveCount = new Hashtable();
            int totalCount = chartTraceInfo.arChartList.Count;

            for (int i = 0; i < totalCount; i++)
            {
                DataFileHeader pointList = ((PointPairListWithHeader) chartTraceInfo.arChartList[i]).dataFileHeader;
                string key = pointList.InstrumentSerialNumber;
                if (!string.IsNullOrEmpty(key))
                {
                    // The first trace seen for a serial number creates that serial's list. Later
                    // traces are appended in chart order.
                    if (!instrumentCurveCount.Contains(key))
                    {
                        instrumentCurveCount.Add(key, new ArrayList());
                        ((ArrayList) instrumentCurveCount[key]).Add((PointPairListWithHeader)
                            chartTraceInfo.arChartList[i]);
                    }
                    else
                    {
                        ((ArrayList) instrumentCurveCount[key]).Add((PointPairListWithHeader)
                            chartTraceInfo.arChartList[i]);
                    }
                }
            }

            GraphPane pane = lightGraph1.GraphPane;
            // The visible X range is passed as the export range. With no pane, both ends are 0.
            double current1LeftPoint = (pane != null) ? pane.XAxis.Scale.Min : 0;
            double current2LeftPoint = (pane != null) ? pane.XAxis.Scale.Max : 0;

            // The shared chart objects are passed by ref, so the dialog may replace any of them.
            // ShowDialog blocks until the export dialog closes.
            new DataExportUI(ref chartDetailsInfo, ref chartTraceInfo,
                ref serializableObject, ref hiDataChartFlags, ref current1LeftPoint, ref current2LeftPoint)
            {
                InstrumentCurveCount = instrumentCurveCount,
                FileList = GetChartFiles(),
                ExportDataType = ExportDataType.ChannelData
            }.ShowDialog();
        }

        /// <summary>
        /// Collects column 6 of each trace row as a file path, in trace order. A DBNull cell
        /// becomes an empty string through ToString.
        /// </summary>
        private ArrayList GetChartFiles()
        {
            ArrayList fileList = new ArrayList();
            foreach (DataRow row in serializableObject.dataTableTraceList.Rows)
            {
                string filePath = row[6].ToString();
                fileList.Add(filePath);
            }
            return fileList;
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copying is done only while the window is not minimized. Otherwise a message asks the
            // user to restore the window first.
            if (WindowState != FormWindowState.Minimized)
            {
                lightGraph1.Copy(true);
            }
            else
            {
                MessageBox.Show(LanguageStringManager.GetNlsString("window_restore"),
                    LanguageStringManager.GetNlsString("datamanagerpro"), MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }
        }

        private void scaleSelectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ScaleSelect();
        }

        private void scaleSelectOffToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GraphPane pane = lightGraph1.MasterPane.PaneList[0];
            // When Scale Select Off is checked, every Y axis after the first is hidden.
            if (scaleSelectOffToolStripMenuItem.Checked)
            {
                if (pane.YAxisList.Count > 1)
                {
                    for (int i = 1; i < pane.YAxisList.Count; i++)
                    {
                        pane.YAxisList[i].IsVisible = false;
                    }
                    lightGraph1.Invalidate();
                }
            }
            else
            {
                // When it is unchecked, only the axes whose indices are stored in selectedYAxes
                // are shown again. Each index is parsed with invariant culture and used directly
                // as a YAxisList position.
                foreach (object val in serializableObject.selectedYAxes)
                {
                    int j = int.Parse(val.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                    pane.YAxisList[j].IsVisible = true;
                }
                lightGraph1.Invalidate();
            }
        }

        private void showCursorValueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowPointValues();
        }

        /// <summary>
        /// Point-value mode is toggled from showCursorValueToolStripMenuItem's checked state, and
        /// both menu items are then set to the same state. Turning it on loads a cursor from an
        /// embedded resource named relative to the form's type.
        /// </summary>
        private void ShowPointValues()
        {
            if (showCursorValueToolStripMenuItem.Checked)
            {
                Cursor = Cursors.Default;
                isShowPointValues = false;
                showCursorValueToolStripMenuItem.Checked = false;
                showPointValuesToolStripMenuItem.Checked = false;
            }
            else
            {
                Cursor = new Cursor(GetType(), "Resources.UpArrow.cur");
                isShowPointValues = true;
                showCursorValueToolStripMenuItem.Checked = true;
                showPointValuesToolStripMenuItem.Checked = true;
            }
        }

        private void editChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EditChart();
        }

        private void PrintPreview()
        {
            // The PrintManager is created for every source but is used only for the grid sources.
            // The chart source uses the form's own DoPrintPreview. A printSource value not listed
            // here previews nothing.
            PrintManager printManager = new PrintManager {PrintSource = printSource};

            switch (printSource)
            {
                case PrintSource.Chart:
                    DoPrintPreview();
                    break;
                case PrintSource.ChannelData:
                    printManager.DataGridViewRowCollection = dataGridViewChannelData.Rows;
                    printManager.DoPrintPreview();
                    break;
                case PrintSource.AuditLog:
                    printManager.DataGridViewControl = dataGridAuditLogView;
                    printManager.DoPrintPreview();
                    break;
                case PrintSource.AlarmEventLog:
                    printManager.DataGridViewControl = dataGridAlarmLogView;
                    printManager.DoPrintPreview();
                    break;
                case PrintSource.TotalizerLog:
                    printManager.DataGridViewControl = totalizerLogGridView;
                    printManager.DoPrintPreview();
                    break;
            }
        }

        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            CancelChartOperation();
        }

        /// <summary>
        /// Returns the chart to a neutral state. Point-value mode is turned off only when both
        /// point-value menu items are unchecked. The helper cancels any chart operations, the pan
        /// and zoom controls are unchecked, the cursors go back to their stored visibility, and all
        /// four cursor indicators are hidden.
        /// </summary>
        private void CancelChartOperation()
        {
            if (showCursorValueToolStripMenuItem.Checked == false && showPointValuesToolStripMenuItem.Checked == false)
            {
                isShowPointValues = false;
            }

            isShowCursorValues = false;
            hiDataChartHelper.CancelAllChartOperations(lightGraph1);
            toolStripStatusLabelStatusMessage.Text = string.Empty;
            horizontalPanToolStripMenuItem.Checked = false;
            verticalPanToolStripMenuItem.Checked = false;
            // Each cursor object is checked for null before use, because the cursors may not have
            // been created yet.
            if (chartCursors.Cursor1 != null) chartCursors.Cursor1.IsVisible = isCursor1Visible;
            if (chartCursors.Cursor2 != null) chartCursors.Cursor2.IsVisible = isCursor2Visible;
            if (chartCursors.Cursor1TopIndicator != null) chartCursors.Cursor1TopIndicator.IsVisible = false;
            if (chartCursors.Cursor1BottomIndicator != null) chartCursors.Cursor1BottomIndicator.IsVisible = false;
            if (chartCursors.Cursor2TopIndicator != null) chartCursors.Cursor2TopIndicator.IsVisible = false;
            if (chartCursors.Cursor2BottomIndicator != null) chartCursors.Cursor2BottomIndicator.IsVisible = false;
            toolStripButtonZoomX.Checked = false;
            toolStripButtonZoomY.Checked = false;
            toolStripButtonZoomXY.Checked = false;
        }

        private void saveChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveChartAsDataFile();
        }

        private void SaveChartAsDataFile()
        {
            // Saving is allowed only when selectedDataSource is 0. Any other source shows a
            // message and returns without saving.
            if (selectedDataSource != 0)
            {
                string markerIssues = LanguageStringManager.GetNlsString("save_chart_Error_message");
                string issueMessage = LanguageStringManager.GetNlsString("save_failed");
                Utility.InformationMessageBox(markerIssues, issueMessage);
                return;
            }

            // Both branches make sure the SavedCharts folder exists under the database location.
            // CreateDirectory also creates any missing parent folders.
            if (Directory.Exists(DatabaseParameters.databaseLocation))
            {
                if (!Directory.Exists(DatabaseParameters.databaseLocation + "\\SavedCharts\\"))
                {
                    Directory.CreateDirectory(DatabaseParameters.databaseLocation + "\\SavedCharts\\");
                }
            }
            else
            {
                Directory.CreateDirectory(DatabaseParameters.databaseLocation + "\\SavedCharts\\");
            }

            GraphPane graphPane = lightGraph1.MasterPane.PaneList[0];
            // The suggested file name is the first pane's title with every invalid file-name
            // character removed. For example, "Line A/B: 1" becomes "Line AB 1".
            string chartFileName = graphPane.Title.Text;
            char[] invalidFileChar = Path.GetInvalidFileNameChars();
            foreach (char c in invalidFileChar)
            {
                string invalidName = c.ToString();
                chartFileName = chartFileName.Replace(invalidName, string.Empty);
            }
            
            var fileNameInput = new FileNameInput {ChartFileName = chartFileName};

            // The trace list is copied before the dialog opens and restored afterwards. Changes
            // made to serializableObject's trace list while saving therefore do not stay on the
            // form.
            DataTable dataTableTraceList = new DataTable();
            dataTableTraceList = serializableObject.dataTableTraceList.Copy();
            SetSerializableObject();
            fileNameInput.SerializableObject = serializableObject;
            fileNameInput.ShowDialog();
            serializableObject.dataTableTraceList = dataTableTraceList.Copy();

            GraphPane pane = lightGraph1.MasterPane.PaneList[0];
            // Marker settings are reapplied because SetSerializableObject reset the marker Y
            // positions to their stored original values.
            ApplyMarkerSettings(ref pane);
        }

        /// <summary>
        /// Copies annotations, marker and chart settings, and each toolbar toggle's checked state
        /// into serializableObject. GetSerializableObject reads back the same fields, so a new
        /// toggle must be added to both. Marker Y values are restored from duplicateMarkerList
        /// before markerList is stored.
        /// </summary>
        private void SetSerializableObject()
        {
            serializableObject.chartAnnotation = chartAnnotation.ChartAnnotationsInfo;
            serializableObject.chartMarkers = chartSettingsUIInfo.chartMarkers;
            serializableObject.chartSettings = chartSettingsUIInfo.chartSettings;
            serializableObject.duplicateMarkerList = chartSettingsUIInfo.duplicateMarkerList;
            SetMarkerYValueToOriginalValue();
            serializableObject.markerList = chartSettingsUIInfo.markerList;

            serializableObject.isShowSingleCursor = toolStripButtonShowCursor.Checked;
            serializableObject.isShowDualCursor = toolStripButtonShowDualCursor.Checked;
            serializableObject.isShowDualCursorStatistic = toolStripButtonShowDualCursorStatistics.Checked;
            serializableObject.isShowMarkers = toolStripButtonShowMarkers.Checked;
            serializableObject.isShowAppSignature = showSignaturesToolStripMenuItem.Checked;
            serializableObject.isShowAuditLog = tsbAuditLog.Checked;
            serializableObject.isShowAlarmLog = toolStripButtonShowAlarmLog.Checked;
            serializableObject.isShowTotalizerLog = toolStripButtonShowTotalizerLog.Checked;
            serializableObject.isShowBatchLog = toolStripButtonShowBatchLog.Checked;
            serializableObject.isShowTabularAuditLog = toolStripButtonAuditLog.Checked;
            serializableObject.isShowTabularAlarmLog = toolStripButtonAlarmLog.Checked;
            serializableObject.isShowTabularTotalizerLog = toolStripButtonTotalizerLog.Checked;
            serializableObject.isShowF0TotalizerLog = toolStripButtonF0TotalizerLog.Checked;
            serializableObject.isShowTabularChannelData = toolStripButtonChannelData.Checked;
            serializableObject.isShowBatchInfoPanel = toolStripButtonBatchInfo.Checked;
            serializableObject.isShowValueIndicator = toolStripButtonValueIndicator.Checked;
        }

        /// <summary>
        /// Overwrites marker i's line Y with element i of duplicateMarkerList. duplicateMarkerList
        /// needs at least as many entries as markerList, each one a boxed double, in the same
        /// order.
        /// </summary>
        private void SetMarkerYValueToOriginalValue()
        {
            // Put Original value from duplicateMarkerList to markerList
            for (int i = 0; i < chartSettingsUIInfo.markerList.Count; i++)
            {
                ((LineObj) chartSettingsUIInfo.markerList[i]).Location.Y = (double) chartSettingsUIInfo.duplicateMarkerList[i];
            }
        }

        /// <summary>
        /// Pushes a loaded serializableObject into the chart objects and toolbar states. It also
        /// keeps a separate copy of the trace list in chartTraceInfo.duplicateDataTableTraceList.
        /// </summary>
        private void GetSerializableObject()
        {
            chartAnnotation.ChartAnnotationsInfo = serializableObject.chartAnnotation;
            chartSettingsUIInfo.chartMarkers = serializableObject.chartMarkers;
            chartSettingsUIInfo.chartSettings = serializableObject.chartSettings;
            chartSettingsUIInfo.duplicateMarkerList = serializableObject.duplicateMarkerList;
            chartSettingsUIInfo.markerList = serializableObject.markerList;
            chartTraceInfo.duplicateDataTableTraceList = serializableObject.dataTableTraceList.Copy();

            toolStripButtonShowCursor.Checked = serializableObject.isShowSingleCursor;
            toolStripButtonShowDualCursor.Checked = serializableObject.isShowDualCursor;
            toolStripButtonShowDualCursorStatistics.Checked = serializableObject.isShowDualCursorStatistic;
            toolStripButtonShowMarkers.Checked = serializableObject.isShowMarkers;
            showSignaturesToolStripMenuItem.Checked = serializableObject.isShowAppSignature;
            tsbAuditLog.Checked = serializableObject.isShowAuditLog;
            toolStripButtonShowAlarmLog.Checked = serializableObject.isShowAlarmLog;
            toolStripButtonShowTotalizerLog.Checked = serializableObject.isShowTotalizerLog;
            toolStripButtonShowBatchLog.Checked = serializableObject.isShowBatchLog;
            toolStripButtonAuditLog.Checked = serializableObject.isShowTabularAuditLog;
            toolStripButtonAlarmLog.Checked = serializableObject.isShowTabularAlarmLog;
            toolStripButtonTotalizerLog.Checked = serializableObject.isShowTabularTotalizerLog;
            toolStripButtonF0TotalizerLog.Checked = serializableObject.isShowF0TotalizerLog;
            toolStripButtonChannelData.Checked = serializableObject.isShowTabularChannelData;
            toolStripButtonBatchInfo.Checked = serializableObject.isShowBatchInfoPanel;
            toolStripButtonValueIndicator.Checked = serializableObject.isShowValueIndicator;
        }

        /// <summary>
        /// Sets up the Kc key-check object. This must run before DeserializeBinary, which uses Kc
        /// without creating it.
        /// </summary>
        public void InstantKeyCheckForTemplates()
        {
            Kc = new Ekc.InstantKeyCheck();
            Kc.KeyID = 1204578694;
            Kc.ProgramID = 0;
            Kc.ModuleID = 9;
            Kc.AppPath = Application.ExecutablePath;
            Kc.SystemImageFile = Application.StartupPath + @"\Prg0.sif";
        }

        /// <summary>
        /// Loads a saved chart. The key protection check runs first; if it fails, any error text is
        /// shown and the method returns false. The method returns true only when deserialization
        /// succeeds and the chart's file paths are remapped to the current database location, after
        /// which the UI is refreshed from the object. A missing file returns false with no message.
        /// </summary>
        public bool DeserializeBinary(string fileName)
        {
            if (!Kc.InstantProtection(this.Handle))
            {
                if (Kc.ErrStr != "")
                {
                    MessageBox.Show(Kc.ErrStr, LanguageStringManager.GetNlsString("error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return false;
            }
            bool isSuccess = false;
            FileStream fileStream = null;
            if (File.Exists(fileName))
            {
                try
                {
                    fileStream = new FileStream(fileName, FileMode.Open);
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
                        new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new Utility.ChartFileBinder() };
                    var obj = bf.Deserialize(fileStream);
                    try
                    {
                        serializableObject = (DataManagerPro.BusinessLogic.DTO.SerializableObjects) obj;
                    }
                    catch (InvalidCastException)
                    {
                        // If the cast to the BusinessLogic DTO type fails, the object is cast to
                        // SerializableObjects instead, and TemplateUtility.TemplateCompatible
                        // builds serializableObject from it.
                        var oldSerialObject = (SerializableObjects) obj;
                        TemplateUtility.TemplateCompatible(ref oldSerialObject, ref serializableObject);
                    }

                    // If remapping the file paths fails, an error is shown and isSuccess stays
                    // false, so the UI is not updated from the loaded object.
                    if (!Utility.ChangeFilePathAsPerNewDBLocation(serializableObject))
                    {
                        string issueMessage = LanguageStringManager.GetNlsString("Files_related_to_Chart_are_missing");
                        Utility.ErrorMessageBox(issueMessage);
                    }
                    else
                    {
                        GetSerializableObject();
                        isSuccess = true;
                    }
                }
                catch (ArgumentNullException)
                {
                    string issueMessage = LanguageStringManager.GetNlsString("open_chart_failed");
                    Utility.ErrorMessageBox(issueMessage);
                }
                catch (System.Runtime.Serialization.SerializationException)
                {
                    string issueMessage = LanguageStringManager.GetNlsString("open_chart_failed");
                    Utility.ErrorMessageBox(issueMessage);
                }
                //This exception is to handle the Binary Formatter exception while shareing the saved charts
                catch (System.Reflection.TargetInvocationException)
                {
                    string issueMessage = LanguageStringManager.GetNlsString("open_chart_failed");
                    Utility.ErrorMessageBox(issueMessage);
                }
                finally
                {
                    fileStream.Close();
                }
                return isSuccess;
            }
            return false;
        }

        private void pageSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DoPageSetup();
        }

        /// <summary>
        /// Quick view asks the user to pick files and loads them sorted by path string, passing
        /// each file's position in that order as its index. It stops and returns false at the first
        /// file that fails to load, and also returns false if the dialog is cancelled.
        /// </summary>
        private bool FillObjectStructureForQuickView()
        {
            if (openFileDialog2.ShowDialog() == DialogResult.OK)
            {
                // DoEvents lets the closed file dialog repaint before the wait cursor and progress
                // bar appear.
                Application.DoEvents();
                Cursor = Cursors.WaitCursor;
                toolStripProgressBar.Visible = true;
                var files = new ArrayList();
                foreach (string selectedFilePath in openFileDialog2.FileNames)
                {
                    files.Add(selectedFilePath);
                }

                files.Sort();

                for (int i = 0; i < files.Count; i++)
                {
                    if (!RetriveChartDataFromFilesForQuickView(files[i].ToString(), i))
                    {
                        string invalidFile =
                            LanguageStringManager.GetNlsString("invalid_file_or_file_not_supported");
                        string issueMessage = LanguageStringManager.GetNlsString("invalid_file");
                        Utility.ErrorMessageBox(invalidFile, issueMessage);
                        return false;
                    }
                }
                // If flag24channels was set while the files loaded, the 24-channel warning is
                // shown and the flag is cleared, but the load still returns true.
                if (flag24channels)
                {
                    Utility.ErrorMessageBox(LanguageStringManager.GetNlsString("max_24_channels"));
                    flag24channels = false;
                }
                return true;
            }
            return false;
        }
    }
}
