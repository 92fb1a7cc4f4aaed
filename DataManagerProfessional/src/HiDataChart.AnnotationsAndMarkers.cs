/*
 * Fills the 24 value indicators and flags readings from corrupted binary blocks or from CSV files
 * whose signature check failed. It also rounds numeric text, lays out the master pane, adds and
 * toggles audit, alarm and batch log annotations, switches the dual-cursor panel, loads tabular
 * channel data, and places marker lines on their matching Y axes. Annotation settings in
 * chartSettingsUIInfo are loaded by whichever method first finds them null. AddMarkers records the
 * span of marker objects in the first pane, and HideMarkers hides exactly that span, so
 * HideMarkers must run after AddMarkers. hiDataChartFlags.isOpenPackage switches audit sources,
 * marker matching and error icons.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Threading;
using System.Windows.Forms;
using System.Collections;
using System.Globalization;
using System.Security.Principal;
using System.Xml.Serialization;

using DataManagerPro_Utility;
using LightGraph;
using ZedGraph;
using Telerik.WinControls.UI;

using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.BusinessLogic;
using DataManagerPro.DataAccess.Utility;
using DataManagerPro.DataAccess;
using DataManagerProfessional.Classes;
using DataManagerProfessional.UI;
using ValueIndicator;

namespace DataManagerProfessional
{
	/// <summary>
	/// The form contains control to display charts.
	/// </summary>
	public partial class HiDataChart : Form
	{
		/// <summary>
		/// Maps indicatorIndex 1 to 24 onto the matching value indicator control, and any other
		/// index falls through the switch and changes nothing. A checked control gets its Y value
		/// from ShowYValueforCheckBoxValueIndicator and then has its error icon refreshed. An
		/// unchecked control is blanked but keeps whatever error icon it already had. The other
		/// three arguments go unchanged to both calls.
		/// </summary>
		public void ShowHideValueIndicatorText( int indicatorIndex, int pointPairCount, PointPairListWithHeader pointPairWithHeader, int csvChannelCount )
        {            
            // Each case repeats the same two steps for its own control, so adding an indicator
            // means adding a case here.
            switch ( indicatorIndex )
            {
                case 1:
                    if ( valueIndicatorControl1.Checked )
                    {
                        // The reading is shown whether or not the check below flags it; the error
                        // icon only sits beside the value and does not replace it.
                        valueIndicatorControl1.Value = ShowYValueforCheckBoxValueIndicator( indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                        SetErrorProviderForTextBox( valueIndicatorControl1, indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                    }
                    else valueIndicatorControl1.Value = string.Empty;

                    break;
                case 2:
                    if ( valueIndicatorControl2.Checked )
                    {
                        valueIndicatorControl2.Value = ShowYValueforCheckBoxValueIndicator( indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                        SetErrorProviderForTextBox( valueIndicatorControl2, indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                    }
                    else valueIndicatorControl2.Value = string.Empty;

                    break;
                case 3:
                    if ( valueIndicatorControl3.Checked )
                    {
                        valueIndicatorControl3.Value = ShowYValueforCheckBoxValueIndicator( indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                        SetErrorProviderForTextBox( valueIndicatorControl3, indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                    }
                    else valueIndicatorControl3.Value = string.Empty;
                    break;
                case 4:
                    if ( valueIndicatorControl4.Checked )
                    {
                        valueIndicatorControl4.Value = ShowYValueforCheckBoxValueIndicator( indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                        SetErrorProviderForTextBox( valueIndicatorControl4, indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                    }
                    else valueIndicatorControl4.Value = string.Empty;
                    break;
                case 5:
                    if ( valueIndicatorControl5.Checked )
                    {
                        valueIndicatorControl5.Value = ShowYValueforCheckBoxValueIndicator( indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                        SetErrorProviderForTextBox( valueIndicatorControl5, indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                    }
                    else valueIndicatorControl5.Value = string.Empty;
                    break;
                case 6:
                    if ( valueIndicatorControl6.Checked )
                    {
                        valueIndicatorControl6.Value = ShowYValueforCheckBoxValueIndicator( indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                        SetErrorProviderForTextBox( valueIndicatorControl6, indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                    }
                    else valueIndicatorControl6.Value = string.Empty;
                    break;
                case 7:
                    if ( valueIndicatorControl7.Checked )
                    {
                        valueIndicatorControl7.Value = ShowYValueforCheckBoxValueIndicator( indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                        SetErrorProviderForTextBox( valueIndicatorControl7, indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                    }
                    else valueIndicatorControl7.Value = string.Empty;
                    break;
                case 8:
                    if ( valueIndicatorControl8.Checked )
                    {
                        valueIndicatorControl8.Value = ShowYValueforCheckBoxValueIndicator( indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                        SetErrorProviderForTextBox( valueIndicatorControl8, indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                    }
                    else valueIndicatorControl8.Value = string.Empty;
                    break;
                case 9:
                    if ( valueIndicatorControl9.Checked )
                    {
                        valueIndicatorControl9.Value = ShowYValueforCheckBoxValueIndicator( indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                        SetErrorProviderForTextBox( valueIndicatorControl9, indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                    }
                    else valueIndicatorControl9.Value = string.Empty;
                    break;
                case 10:
                    if ( valueIndicatorControl10.Checked )
                    {
                        valueIndicatorControl10.Value = ShowYValueforCheckBoxValueIndicator( indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                        SetErrorProviderForTextBox( valueIndicatorControl10, indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                    }
                    else valueIndicatorControl10.Value = string.Empty;
                    break;
                case 11:
                    if ( valueIndicatorControl11.Checked )
                    {
                        valueIndicatorControl11.Value = ShowYValueforCheckBoxValueIndicator( indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                        SetErrorProviderForTextBox( valueIndicatorControl11, indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                    }
                    else valueIndicatorControl11.Value = string.Empty;
                    break;
                case 12:
                    if ( valueIndicatorControl12.Checked )
                    {
                        valueIndicatorControl12.Value = ShowYValueforCheckBoxValueIndicator( indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                        SetErrorProviderForTextBox( valueIndicatorControl12, indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                    }
                    else valueIndicatorControl12.Value = string.Empty;
                    break;
                case 13:
                    if ( valueIndicatorControl13.Checked )
                    {
                        valueIndicatorControl13.Value = ShowYValueforCheckBoxValueIndicator( indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                        SetErrorProviderForTextBox( valueIndicatorControl13, indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                    }
                    else valueIndicatorControl13.Value = string.Empty;
                    break;
                case 14:
                    if ( valueIndicatorControl14.Checked )
                    {
                        valueIndicatorControl14.Value = ShowYValueforCheckBoxValueIndicator( indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                        SetErrorProviderForTextBox( valueIndicatorControl14, indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                    }
                    else valueIndicatorControl14.Value = string.Empty;
                    break;
                case 15:
                    if ( valueIndicatorControl15.Checked )
                    {
                        valueIndicatorControl15.Value = ShowYValueforCheckBoxValueIndicator( indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                        SetErrorProviderForTextBox( valueIndicatorControl15, indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                    }
                    else valueIndicatorControl15.Value = string.Empty;
                    break;
                case 16:
                    if ( valueIndicatorControl16.Checked )
                    {
                        valueIndicatorControl16.Value = ShowYValueforCheckBoxValueIndicator( indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                        SetErrorProviderForTextBox( valueIndicatorControl16, indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                    }
                    else valueIndicatorControl16.Value = string.Empty;
                    break;
                case 17:
                    if ( valueIndicatorControl17.Checked )
                    {
                        valueIndicatorControl17.Value = ShowYValueforCheckBoxValueIndicator( indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                        SetErrorProviderForTextBox( valueIndicatorControl17, indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                    }
                    else valueIndicatorControl17.Value = string.Empty;
                    break;
                case 18:
                    if ( valueIndicatorControl18.Checked )
                    {
                        valueIndicatorControl18.Value = ShowYValueforCheckBoxValueIndicator( indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                        SetErrorProviderForTextBox( valueIndicatorControl18, indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                    }
                    else valueIndicatorControl18.Value = string.Empty;
                    break;
                case 19:
                    if ( valueIndicatorControl19.Checked )
                    {
                        valueIndicatorControl19.Value = ShowYValueforCheckBoxValueIndicator( indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                        SetErrorProviderForTextBox( valueIndicatorControl19, indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                    }
                    else valueIndicatorControl19.Value = string.Empty;
                    break;
                case 20:
                    if ( valueIndicatorControl20.Checked )
                    {
                        valueIndicatorControl20.Value = ShowYValueforCheckBoxValueIndicator( indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                        SetErrorProviderForTextBox( valueIndicatorControl20, indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                    }
                    else valueIndicatorControl20.Value = string.Empty;
                    break;
                case 21:
                    if ( valueIndicatorControl21.Checked )
                    {
                        valueIndicatorControl21.Value = ShowYValueforCheckBoxValueIndicator( indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                        SetErrorProviderForTextBox( valueIndicatorControl21, indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                    }
                    else valueIndicatorControl21.Value = string.Empty;
                    break;
                case 22:
                    if ( valueIndicatorControl22.Checked )
                    {
                        valueIndicatorControl22.Value = ShowYValueforCheckBoxValueIndicator( indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                        SetErrorProviderForTextBox( valueIndicatorControl22, indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                    }
                    else valueIndicatorControl22.Value = string.Empty;
                    break;
                case 23:
                    if ( valueIndicatorControl23.Checked )
                    {
                        valueIndicatorControl23.Value = ShowYValueforCheckBoxValueIndicator( indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                        SetErrorProviderForTextBox( valueIndicatorControl23, indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                    }
                    else valueIndicatorControl23.Value = string.Empty;
                    break;
                case 24:
                    if ( valueIndicatorControl24.Checked )
                    {
                        valueIndicatorControl24.Value = ShowYValueforCheckBoxValueIndicator( indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                        SetErrorProviderForTextBox( valueIndicatorControl24, indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount );
                    }
                    else valueIndicatorControl24.Value = string.Empty;
                    break;                                
            }
        }

        /// <summary>
        /// Shows or clears the invalid-data icon next to one indicator control. For an open package
        /// it returns before touching errorProvider1, so any icon already set stays as it is.
        /// </summary>
        private void SetErrorProviderForTextBox( ValueIndicatorControl valueIndicatorControl, int indicatorIndex, int pointpaircount, PointPairListWithHeader pointPairWithHeader, int csvChannelCount )
        {
            if ( hiDataChartFlags.isOpenPackage )            
                return;            
            if ( ValidateForCorruptedData( indicatorIndex, pointpaircount, pointPairWithHeader, csvChannelCount ) )
            {
                // The message text comes from the localized string table, and the icon is placed
                // 25 pixels beyond the control's edge.
                errorProvider1.SetError( valueIndicatorControl, LanguageStringManager.GetNlsString( "invalid_data" ) );
                errorProvider1.SetIconPadding( valueIndicatorControl, 25 );
            }
            else
            {
                // An empty message removes the icon for this control.
                errorProvider1.SetError( valueIndicatorControl, "" );
            }
        }

        /// <summary>
        /// Returns true when the sample under the indicator falls in a block that the binary file
        /// header lists as corrupted, or when a CSV file's signature is not correct.
        /// csvChannelCount selects the point list. pointpaircount is used as a one-based channel
        /// number into ChannelHeaderData, so pointpaircount 1 reads entry 0. File types other than
        /// the two binary and two CSV kinds always yield false.
        /// </summary>
        private bool ValidateForCorruptedData( int indicatorIndex, int pointpaircount, PointPairListWithHeader pointPairWithHeader, int csvChannelCount )
        {
            DataFileHeader header = pointPairWithHeader.dataFileHeader;
            PointPairList pair = pointPairWithHeader.pointPairList[csvChannelCount];
            int dataIndex = 0;
            // nearestPointArray holds one point index per indicator at position indicatorIndex -
            // 1. When it has fewer entries than that, the first point is used; for example,
            // indicatorIndex 3 with only two entries falls back to index 0.
            if ( nearestPointArray.Count < indicatorIndex )
                dataIndex = 0;
            else
                dataIndex = (int)nearestPointArray[indicatorIndex - 1];

            // An index past the end of the list, or an empty list, is reported as valid data
            // instead of being read.
            if ( pair.Count <= dataIndex || pair.Count == 0 )
            {
                return false;
            }
            // X values are stored as XL dates and are turned back into a DateTime so the parser
            // can find which block holds that moment.
            DateTime date = XDate.XLDateToDateTime( pair[dataIndex].X );

            bool isInvalidData = false;

            if ( header.FileType == ArchivedFileTypes.BinaryBatchDataFile || 
                 header.FileType == ArchivedFileTypes.BinaryChannelDataFile )
            {
                ArrayList corruptedBlocks = pointPairWithHeader.dataFileHeader.CorruptedBlocks;
                int blockNumber = 0;
                // The parser is cast to the digital or analog class according to the channel's
                // type. Both map the date to a block number over the blocks built from ReadRecords
                // and MaxSamples.
                if ( header.ChannelHeaderData[pointpaircount - 1].ChannelType == ChannelType.Digital )
                {
                    BinaryDigitalFileParser fileParser = ( BinaryDigitalFileParser )pointPairWithHeader.pointPairFileParser;

                    blockNumber = fileParser.GetBlockNumberForDate(
                        GetBlocks( pointPairWithHeader.ReadRecords, pointPairWithHeader.pointPairFileParser.MaxSamples ), date );
                }
                else
                {
                    BinaryAnalogFileParser fileParser = ( BinaryAnalogFileParser )pointPairWithHeader.pointPairFileParser;

                    blockNumber = fileParser.GetBlockNumberForDate(
                        GetBlocks( pointPairWithHeader.ReadRecords, pointPairWithHeader.pointPairFileParser.MaxSamples ), date );
                }
                // CorruptedBlocks is an untyped list, so each entry is turned to text and parsed
                // with the invariant culture before it is compared with the block number. The
                // first match ends the search.
                foreach ( object block in corruptedBlocks )
                {
                    int num = int.Parse( block.ToString(), CultureInfo.InvariantCulture );
                    if ( num == blockNumber )
                    {
                        isInvalidData = true;
                        break;
                    }
                }
            }
            else
                if ( header.FileType == ArchivedFileTypes.CsvChannelDataFile ||
                     header.FileType == ArchivedFileTypes.CsvBatchDataFile )
                {
                    CsvAnalogFileParser analogParser = ( CsvAnalogFileParser )pointPairWithHeader.pointPairFileParser;
                    // For CSV files, any signature state other than correct flags every sample,
                    // whichever point the indicator is on.
                    if ( analogParser.fileHeader.SignatureInfo != FileSignatureInfo.SignatureIsCorrect )
                        isInvalidData = true;
                }

            return isInvalidData;
        }

		/// <summary>
		/// Rounds a numeric string to i decimal places, from 0 to 10, and the leading #0 keeps at
		/// least one digit before the point. For example, i = 2 turns "3.14159" into "3.14", and i
		/// = 0 turns "0.6" into "1". Any other i returns cellval unchanged. Both parsing and
		/// formatting use the current culture.
		/// </summary>
		private static string GetStringFormat( short i, string cellval )
		{
			switch ( i )
			{
				case 0:
					cellval = string.Format( "{0:#0}", Convert.ToDouble( cellval ) );
					break;
				case 1:
					cellval = string.Format( "{0:#0.0}", Convert.ToDouble( cellval ) );
					break;
				case 2:
					cellval = string.Format( "{0:#0.00}", Convert.ToDouble( cellval ) );
					break;

				case 3:
					cellval = string.Format( "{0:#0.000}", Convert.ToDouble( cellval ) );
					break;

				case 4:
					cellval = string.Format( "{0:#0.0000}", Convert.ToDouble( cellval ) );
					break;

				case 5:
					cellval = string.Format( "{0:#0.00000}", Convert.ToDouble( cellval ) );
					break;

				case 6:
					cellval = string.Format( "{0:#0.000000}", Convert.ToDouble( cellval ) );
					break;

				case 7:
					cellval = string.Format( "{0:#0.0000000}", Convert.ToDouble( cellval ) );
					break;

				case 8:
					cellval = string.Format( "{0:#0.00000000}", Convert.ToDouble( cellval ) );
					break;

				case 9:
					cellval = string.Format( "{0:#0.000000000}", Convert.ToDouble( cellval ) );
					break;

				case 10:
					cellval = string.Format( "{0:#0.0000000000}", Convert.ToDouble( cellval ) );
					break;

			}
			return cellval;
		}

		/// <summary>
		/// Lays out the panes of the chart's master pane.
		/// </summary>
		public void CreateMasterPaneChart()
		{
			// SetLayout needs a Graphics to size the panes for the ForceSquare layout, and this
			// one is disposed when the block ends. AxisChange then recalculates the axis scales
			// for the new pane sizes.
			using(Graphics g = this.CreateGraphics())
			{
				lightGraph1.MasterPane.SetLayout( g, PaneLayout.ForceSquare );
				lightGraph1.AxisChange();
			}

		}

		/// <summary>
		/// Adds audit log annotations to the first pane. An open package takes its entries from
		/// auditLogTable and adds nothing when that table is null. Otherwise the fileName overload
		/// runs and receives the trace, serialization and settings objects by reference, so it can
		/// replace them. Unlike the DataTable overload, this one leaves the menu and toolbar check
		/// states alone.
		/// </summary>
		internal void AddAuditLogAnnotation(string fileName)
		{
			GraphPane packagePane = (GraphPane)lightGraph1.MasterPane.PaneList[0];
			Graphics graph = lightGraph1.CreateGraphics();
			// Settings are loaded once and kept in chartSettingsUIInfo, so later calls reuse the
			// same object.
			if(chartSettingsUIInfo.annotationSettings == null)
			{
				chartSettingsUIInfo.annotationSettings = DeserializeAnnotationSettings();
			}
			if(hiDataChartFlags.isOpenPackage)
			{
				if(auditLogTable != null)
				{
					chartAnnotation.AddAuditChartAnnotation(packagePane,AnnotationType.AuditLog,graph,ref chartSettingsUIInfo.annotationSettings,auditLogTable);
				}
			}
			else
			{
				chartAnnotation.AddAuditChartAnnotation(packagePane,AnnotationType.AuditLog,graph,fileName,ref chartTraceInfo,ref serializableObject,ref chartSettingsUIInfo);
			}
			// Queues a repaint so the new annotations are drawn.
			lightGraph1.Invalidate();
		}

		//Use to create batch audit log chart
		internal void AddAuditLogAnnotation(DataTable auditlogtable)
		{
			// The annotations always go on the first pane of the master pane, the same one the
			// file-based overload uses.
			GraphPane packagePane = (GraphPane)lightGraph1.MasterPane.PaneList[0];
		
			Graphics graph = lightGraph1.CreateGraphics();
			if(chartSettingsUIInfo.annotationSettings == null)
			{
				chartSettingsUIInfo.annotationSettings = DeserializeAnnotationSettings();
			}
			
			if(auditlogtable != null)
			{
				chartAnnotation.AddAuditChartAnnotation(packagePane,AnnotationType.AuditLog,graph,ref chartSettingsUIInfo.annotationSettings,auditlogtable);
			}
				
			// The menu item and toolbar button are marked checked even when auditlogtable is null
			// and nothing was added.
			auditLogDataToolStripMenuItem.Checked = true;
            tsbAuditLog.Checked = true;
				
			lightGraph1.Invalidate();
		}

		internal void ShowAuditLogAnnotation(bool isShow)
		{
			// Only toggles the visibility of annotations already added. The settings are passed as
			// they are, without the DeserializeAnnotationSettings load that ShowBatchLog does.
			// Invalidate(true) repaints child controls as well.
			chartAnnotation.ShowAnnotation(isShow, AnnotationType.AuditLog, ref chartSettingsUIInfo.annotationSettings);
			lightGraph1.Invalidate(true);
		}

		//implemented for batch alarm
		internal void AddAlarmLogAnnotation(string DirectoryName,bool isBatchAnnotation)
		{
			// Hands the directory name, the batch flag and the shared trace, serialization and
			// settings objects to chartAnnotation, which can update them through the ref
			// parameters. Unlike the DataTable overload, it sets no check states.
			GraphPane packagePane = (GraphPane)lightGraph1.MasterPane.PaneList[0];

			if(chartSettingsUIInfo.annotationSettings == null)
			{
                chartSettingsUIInfo.annotationSettings = DeserializeAnnotationSettings();
			}
			Graphics graph = lightGraph1.CreateGraphics();

			chartAnnotation.AddAlarmLogAnnotation(packagePane,DirectoryName,ref chartTraceInfo,
				ref serializableObject,ref chartSettingsUIInfo,isBatchAnnotation,graph);

			lightGraph1.Invalidate();
		}

		//Use to create batch alarm log chart
		internal void AddAlarmLogAnnotation(DataTable alarmlogtable, bool isBatchAnnotation)
		{
			// Settings are loaded before the null check on the table, so they are loaded even when
			// no table is given.
			GraphPane packagePane = (GraphPane)lightGraph1.MasterPane.PaneList[0];

			if(chartSettingsUIInfo.annotationSettings == null)
			{
                chartSettingsUIInfo.annotationSettings = DeserializeAnnotationSettings();
			}
			if(alarmlogtable != null)
			{
				// A Graphics is created only when there is a table to annotate.
				Graphics graph = lightGraph1.CreateGraphics();
				chartAnnotation.AddAlarmLogAnnotation(packagePane, ref chartSettingsUIInfo.annotationSettings,
					alarmlogtable, isBatchAnnotation,graph);
			}
			// isBatchAnnotation picks which pair of menu item and toolbar button is checked. This
			// happens whether or not the table was null.
			if(isBatchAnnotation)
			{
				batchLogDataToolStripMenuItem.Checked = true;
				toolStripButtonShowBatchLog.Checked = true;
			}
			else
			{
				alarmEventDataToolStripMenuItem.Checked = true;
				toolStripButtonShowAlarmLog.Checked = true;
			}
			lightGraph1.Invalidate();
		}

		internal void ShowAlarmLog(bool show)
		{
			// Toggles alarm annotations. Like ShowAuditLogAnnotation, it does not load settings
			// first.
			chartAnnotation.ShowAnnotation(show, AnnotationType.AlarmLog, ref chartSettingsUIInfo.annotationSettings);
			lightGraph1.Invalidate(true);
		}
		//Implemented for batch alarm
		internal void ShowBatchLog(bool show)
		{
			// Loads the settings if no Add call has filled them yet, so ShowAnnotation always
			// receives a loaded object here.
			if(chartSettingsUIInfo.annotationSettings == null)
			{
				chartSettingsUIInfo.annotationSettings = DeserializeAnnotationSettings();
			}
			chartAnnotation.ShowAnnotation(show, AnnotationType.BatchLog, ref chartSettingsUIInfo.annotationSettings);
			lightGraph1.Invalidate(true);
		}

		private void ShowDualCursorStatistics()
		{
			// The general grid is refreshed in every case. Only exactly two shown cursors enable
			// the dual-cursor controls; any other count disables the date pickers and goto buttons
			// and hides the statistics grid.
			PopulateGridView();
			if (currentCursorsShown == 2)
			{
				// Both pickers use the system date format at tenth-of-a-second resolution, so
				// cursor times show that precision.
				string format = Utility.GetSystemDateFormat(SampleRateType.OneTenthOfSecond);
				
				dateTimePicker1.CustomFormat = format;
				dateTimePicker2.CustomFormat = format;

				dateTimePicker1.Enabled = true;
				dateTimePicker2.Enabled = true;
				buttonCursor1Goto.Enabled = true;
				buttonCursor2Goto.Enabled = true;
				dataGridViewDualCursorStatistics.Visible = true;
				PopulateChannelInfoGrid();

				// Positions are pushed to the indicator and to the second cursor only once a first
				// cursor exists. Both positions come from the X values stored in chartCursors.
				if(chartCursors.Cursor1 != null)
				{
					UpdateValueIndicatorX(chartCursors.Cursor1X);
					UpdateCursor2Position(chartCursors.Cursor2X);
				}
			}
			else
			{
				dateTimePicker1.Enabled = false;
				dateTimePicker2.Enabled = false;
				buttonCursor1Goto.Enabled = false;
				buttonCursor2Goto.Enabled = false;
				dataGridViewDualCursorStatistics.Visible = false;
			}
		}

        #region "Methods to get chart data"

        /// <summary>
        /// Loads tabular data for the chart's current date range into tabularChannelDataTable. It
        /// then refreshes sampleRateType and channelHeaderCollection from the same
        /// TabularChannelData object.
        /// </summary>
        private void GetChannelData()
        {
            //check whether the global culture info is null or not
            //set the current thread culture info according to the resource file choose by user
            //if null do nothing
            if (GlobalData.globalCultureInfo != null)
            {
                Thread.CurrentThread.CurrentUICulture = GlobalData.globalCultureInfo;
            }


            TabularChannelData channeldata = new TabularChannelData();

            // Start and end are kept as XL dates in chartDetailsInfo and converted to DateTime for
            // the query. Like pointDelta, they are passed by reference, so the callee can change
            // them.
            DateTime chartStartDateTime = XDate.XLDateToDateTime(chartDetailsInfo.chartStartDate);
            DateTime chartEndDateTime = XDate.XLDateToDateTime(chartDetailsInfo.chartEndDate);

            GraphPane packagePane = lightGraph1.GraphPane;
            // pointDelta starts at the X axis minimum of the main pane.
            double pointDelta = packagePane.XAxis.Scale.Min;

            tabularChannelDataTable = channeldata.GetCurrentChartData(ref hiDataChartFlags, ref chartTraceInfo, ref serializableObject, ref chartDetailsInfo, ref chartStartDateTime, ref chartEndDateTime, ref pointDelta);
            sampleRateType = channeldata.SampleRateType;
            channelHeaderCollection = channeldata.ChannelHeaderCollection;
        }


        /// <summary>
        /// Called when range selection changed
        /// </summary>
        /// <param name="rangeSelect">Range select type based on radio selection</param>
        private void GetSelectedRangeChannelData(Object rangeSelect)
        {
            //check whether the global culture info is null or not
            //set the current thread culture info according to the resource file choose by user
            //if null do nothing
            if (GlobalData.globalCultureInfo != null)
            {
                Thread.CurrentThread.CurrentUICulture = GlobalData.globalCultureInfo;
            }


            // The argument must be a RangeSelect; any other type makes this cast throw
            // InvalidCastException.
            RangeSelect datarangeselect = (RangeSelect)rangeSelect;
            TabularChannelData channeldata = new TabularChannelData();
            // For a batch chart, the requested range is limited to the batch's start and end,
            // which are parsed from text with the current culture.
            if (hiDataChartFlags.isFromBatch)
            {
                DateTime batchStartDate = DateTime.Parse(GlobalData.batchDetail.startDate);
                DateTime batchEndDate = DateTime.Parse(GlobalData.batchDetail.endDate);

                switch (datarangeselect.RadioSelection)
                {
                    case 0: //short period
                        {
                            tabularChannelDataSelectedRange = channeldata.GetData(ref hiDataChartFlags, batchStartDate, batchEndDate, ref chartTraceInfo, ref serializableObject);
                        }
                        break;
                    case 1: //custom period
                        {
                            // Custom periods are clipped to their overlap with the batch. For a
                            // batch from 08:00 to 12:00 and a request from 09:00 to 14:00, data is
                            // fetched for 09:00 to 12:00.
                            if (datarangeselect.StartDate > batchStartDate)
                                batchStartDate = datarangeselect.StartDate;
                            if (datarangeselect.EndDate < batchEndDate)
                                batchEndDate = datarangeselect.EndDate;

                            tabularChannelDataSelectedRange = channeldata.GetData(ref hiDataChartFlags, batchStartDate, batchEndDate, ref chartTraceInfo, ref serializableObject);
                        }

                        break;
                    // Nothing is fetched here, so tabularChannelDataSelectedRange keeps its
                    // previous contents.
                    case 2: //full period
                        break;
                }
            }
            else
            {
                // Outside a batch, the chosen start and end are used without any clipping.
                tabularChannelDataSelectedRange = channeldata.GetData(ref hiDataChartFlags, datarangeselect.StartDate, datarangeselect.EndDate, ref chartTraceInfo, ref serializableObject);
            }
            // These are read even when no GetData call ran, in which case they hold whatever a new
            // TabularChannelData object starts with.
            sampleRateType = channeldata.SampleRateType;
            channelHeaderCollection = channeldata.ChannelHeaderCollection;

        }
        #endregion

        /// <summary>
        /// Adds markers to the chart.
        /// </summary>
        public void AddMarkers()
        {
            // Adds each saved marker line to the first pane and records its position in
            // GraphObjList so HideMarkers can find it later. Markers occupy the range from
            // markerStartIndex up to, but not including, markerEndIndex. With an empty marker
            // list, both indices keep their earlier values.
            GraphPane pane = ( GraphPane )lightGraph1.MasterPane.PaneList[0];
            if ( chartSettingsUIInfo.markerList.Count > 0 )
            {
                markerStartIndex = pane.GraphObjList.Count;
                markerEndIndex = markerStartIndex;
            }
            for ( int i = 0; i < chartSettingsUIInfo.markerList.Count; i++ )
            {
                LineObj lineObj = ( LineObj )chartSettingsUIInfo.markerList[i];
                // Each marker is drawn clipped to the chart rectangle.
                lineObj.IsClippedToChartRect = true;

                int traceCount = 0; //0 is for primary y axis 
                bool isFound = false;

                // traceCount is shared across all trace files, and each file advances it past the
                // Y axes it owns, so axis index traceCount + 1 belongs to the trace being checked.
                // The loop stops at the first file whose axis title matches the marker.
                for ( int j = 0; j < chartTraceInfo.arChartList.Count; j++ )
                {
                    PointPairListWithHeader pointPairWithHeader = ( PointPairListWithHeader )chartTraceInfo.arChartList[j];
                    DataFileHeader fileHeader = pointPairWithHeader.dataFileHeader;

                    // With an open package, every file is matched as a binary file, whatever its
                    // file type.
                    if ( hiDataChartFlags.isOpenPackage )
                    {
                        //show asset
                        AddMarkersBinaryChannel( pane, fileHeader, lineObj, ref traceCount, ref isFound );
                    }
                    else //show normal file
                    {
                        // Any file type other than CSV channel and the two binary kinds is skipped
                        // without advancing traceCount.
                        if ( fileHeader.FileType == ArchivedFileTypes.CsvChannelDataFile )
                        {
                            AddMarkersCSVChannel( pane, pointPairWithHeader, fileHeader, ref lineObj, ref traceCount, ref isFound );
                        }
                        else if ( fileHeader.FileType == ArchivedFileTypes.BinaryBatchDataFile ||
                                  fileHeader.FileType == ArchivedFileTypes.BinaryChannelDataFile )
                        {
                            AddMarkersBinaryChannel( pane, fileHeader, lineObj, ref traceCount, ref isFound );                           
                        }
                    }

                    if ( isFound == true ) break;
                }

                // The marker is added whether or not a matching axis was found; with no match, its
                // Y stays unscaled.
                pane.GraphObjList.Add( lineObj );
                markerEndIndex++;
            }
            lightGraph1.Invalidate();
        }

        /// <summary>
        /// Treats a binary file as a single trace. It checks whether the Y axis at traceCount + 1
        /// is titled with the marker's tag followed by the first channel's unit in parentheses,
        /// such as "Temp (C)". traceCount advances by one on every call, matched or not.
        /// </summary>
        private void AddMarkersBinaryChannel( GraphPane pane, DataFileHeader fileHeader, LineObj lineObj, ref int traceCount, ref bool isFound )
        {
            string checkTitle = ( string )lineObj.Tag + " (" + fileHeader.ChannelHeaderData[0].Unit + ")";

            if ( pane.YAxisList[traceCount + 1].Title.Text == checkTitle )
            {
                // Outside multiple-chart mode, the marker keeps its Y value, since the
                // multiplication by 1 leaves it unchanged.
                if ( chartDetailsInfo.chartType != ChartType.MultipleCharts )
                    lineObj.Location.Y = lineObj.Location.Y *1;
                else
                {
                    // In multiple-chart mode, Y is moved into the primary axis scale as (Y - Min)
                    // * ratio; with Y = 50, Min = 10 and ratio 2, the marker lands at 80. A ratio
                    // of exactly 1 leaves Y as it is, without subtracting Min.
                    double ratio = Utility.FindRatioWithPrimaryYAxis( pane, traceCount + 1, chartDetailsInfo.selectedChartType );
                    if ( ratio != 1 )
                    {
                        lineObj.Location.Y = lineObj.Location.Y * ratio;
                        lineObj.Location.Y -= pane.YAxisList[traceCount + 1].Scale.Min * ratio;

                    }
                }

                isFound = true;
            }
            traceCount++;
        }

        /// <summary>
        /// Walks the channels of a CSV file and counts only those whose status is "TRUE" as owning
        /// a Y axis. Each enabled channel that does not match advances traceCount by one. A match
        /// scales the marker as in the binary case, sets isFound and stops without advancing.
        /// </summary>
        private void AddMarkersCSVChannel( GraphPane pane, PointPairListWithHeader pointPairWithHeader, DataFileHeader fileHeader, ref LineObj lineObj, ref int traceCount, ref bool isFound )
        {
            CsvAnalogFileParser analogFileParser = ( CsvAnalogFileParser )pointPairWithHeader.pointPairFileParser;
            for ( int channelCount = 0; channelCount < pointPairWithHeader.dataFileHeader.ChannelHeaderData.Length; channelCount++ )
            {
                string tag = pointPairWithHeader.dataFileHeader.ChannelHeaderData[channelCount].Tag;
                if ( analogFileParser.ChannelStatus[tag] == "TRUE" )
                {
                    // The expected title uses this channel's own unit, unlike the binary case,
                    // which always uses the first channel.
                    string checkTitle = ( string )lineObj.Tag + " (" + fileHeader.ChannelHeaderData[channelCount].Unit + ")";

                    if ( pane.YAxisList[traceCount + 1].Title.Text == checkTitle )
                    {
                        if ( chartDetailsInfo.chartType != ChartType.MultipleCharts )
                            lineObj.Location.Y = lineObj.Location.Y *1;
                        else
                        {
                            double ratio = Utility.FindRatioWithPrimaryYAxis( pane, traceCount + 1, chartDetailsInfo.selectedChartType );
                            if ( ratio != 1 )
                            {
                                lineObj.Location.Y = lineObj.Location.Y * ratio;
                                lineObj.Location.Y -= pane.YAxisList[traceCount + 1].Scale.Min * ratio;

                            }
                        }

                        isFound = true;
                        break;
                    }
                    else
                    {
                        traceCount++;
                        // Stops before reading past the last Y axis. With three axes (indices 0 to
                        // 2), once traceCount reaches 2 the next index would be 3, so the method
                        // returns and the marker stays unmatched for this file.
                        if ( traceCount + 1 > pane.YAxisList.Count - 1 )
                            return;
                    }
                }
            }
        }

        /// <summary>
        /// Hides the markers from LightGraph
        /// </summary>
        internal void HideMarkers()
        {
            // Hides the objects in the range AddMarkers recorded, walking from the last back to
            // the first, but does not remove them. The indices are list positions, so objects
            // inserted ahead of the markers since then shift what these positions point to.
            GraphPane pane = ( GraphPane )lightGraph1.MasterPane.PaneList[0];
            for ( int i = markerEndIndex - 1; i >= markerStartIndex; i-- )
            {
                pane.GraphObjList[i].IsVisible = false;
            }
            lightGraph1.Invalidate( true );
        }
    }
}
