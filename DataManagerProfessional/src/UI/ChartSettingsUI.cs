/*
 * A dialog that edits a chart's settings and its markers. The public ref constructor fills any
 * settings the chart lacks from the XML files beside the program, and the private one builds the
 * two tabs. On Load, the property grid gets an XmlSerializer round-trip copy of the settings, and
 * six marker rows are filled from markerList and duplicateMarkerList. The caller must set
 * traceList before the form loads, or no trace can be picked. OK writes the copy back to the
 * object and to ChartSettings.xml, then rebuilds both marker lists index by index.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess.Utility;
using ZedGraph;
using Label = System.Windows.Forms.Label;

namespace DataManagerProfessional.UI
{
    /// <summary>
    /// The chart settings dialog. The settings of a new chart (colours, grid divisions, trace
    /// colours and widths) and of its annotations are read from ChartSettings.xml and
    /// AnnotationsSettings.xml beside the program; tab 0 edits the chart settings and keeps them
    /// there, tab 1 sets up to six markers: horizontal lines at a value of a trace.
    /// </summary>
    public class ChartSettingsUI : Form
    {
        /// <summary>
        /// Load always adds exactly this many rows, so markers beyond the sixth are not shown.
        /// </summary>
        private const int MarkerCount = 6;
        /// <summary>
        /// Shared with the caller. The ref constructor sets its null fields before the form loads,
        /// while the parameterless constructor loads nothing.
        /// </summary>
        public ChartSettingsUIInfo chartSettingsUIInfo;
        /// <summary>
        /// Set only by the ref constructor, and never null after it.
        /// </summary>
        public ChartMarkers chartMarkers;
        /// <summary>
        /// Needs ChannelTag and ColorValue columns: the first fills the trace combo and the second
        /// gives the marker colour on OK.
        /// </summary>
        public DataTable traceList = new DataTable();
        public TabControl tabControl1 = new TabControl { Dock = DockStyle.Fill };
        private readonly PropertyGrid propertyGridChart = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
        private readonly DataGridView dataGridViewMarkers = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false };

        public ChartSettingsUI()
            : this(new ChartSettingsUIInfo())
        {
        }

        /// <summary>
        /// A chart without settings gets those of the settings files.
        /// </summary>
        public ChartSettingsUI(ref ChartSettingsUIInfo chartSettingsUIInfo)
            : this(chartSettingsUIInfo)
        {
            // Only null fields are filled, so settings a chart already has are kept.
            if (chartSettingsUIInfo.chartSettings == null)
                LoadConfigurationFromConfigFile(ref chartSettingsUIInfo.chartSettings);
            if (chartSettingsUIInfo.annotationSettings == null)
                LoadConfigurationFromConfigFile(ref chartSettingsUIInfo.annotationSettings);
            if (chartSettingsUIInfo.chartMarkers == null)
                chartSettingsUIInfo.chartMarkers = new ChartMarkers();
            // Read after the null check above.
            chartMarkers = chartSettingsUIInfo.chartMarkers;
        }

        private ChartSettingsUI(ChartSettingsUIInfo chartSettingsUIInfo)
        {
            this.chartSettingsUIInfo = chartSettingsUIInfo;
            TabPage tabPageChart = new TabPage(LanguageStringManager.GetNlsString("chart"));
            tabPageChart.Controls.Add(propertyGridChart);
            TabPage tabPageMarkers = new TabPage(LanguageStringManager.GetNlsString("markers"));
            tabPageMarkers.Controls.Add(dataGridViewMarkers);
            tabControl1.TabPages.AddRange(new[] { tabPageChart, tabPageMarkers });
            // Columns 0, 1 and 2 are the enabled flag, the trace and the value. Load and OK
            // address the cells by these indices.
            dataGridViewMarkers.Columns.AddRange(new DataGridViewColumn[] {
                new DataGridViewCheckBoxColumn { HeaderText = LanguageStringManager.GetNlsString("show_markers"), Width = 90 },
                new DataGridViewComboBoxColumn { HeaderText = LanguageStringManager.GetNlsString("channel_tag"), Width = 160 },
                new DataGridViewTextBoxColumn { HeaderText = LanguageStringManager.GetNlsString("value"), Width = 100 } });

            Button buttonOK = new Button { Text = LanguageStringManager.GetNlsString("ok"), DialogResult = DialogResult.OK, Width = 80 };
            buttonOK.Click += buttonOK_Click;
            Button buttonCancel = new Button { Text = LanguageStringManager.GetNlsString("cancel"), DialogResult = DialogResult.Cancel, Width = 80 };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            // With RightToLeft flow, Cancel, added first, sits at the right edge and OK to its
            // left.
            buttons.Controls.AddRange(new Control[] { buttonCancel, buttonOK });
            Controls.AddRange(new Control[] { tabControl1, buttons });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new Size(420, 380);
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = LanguageStringManager.GetNlsString("chart_settings_dot_dot_dot");
            // Filling waits until Load, so traceList and the marker lists assigned after
            // construction are the ones shown.
            Load += ChartSettingsUI_Load;
        }

        public void LoadConfigurationFromConfigFile(ref ChartSettings chartSettings)
        {
            // Replaces what the ref variable held. File.OpenRead throws if the file is missing.
            chartSettings = (ChartSettings)Read(typeof(ChartSettings), ChartSettingsFile);
        }

        public void LoadConfigurationFromConfigFile(ref ChartAnnotationsSettings annotationSettings)
        {
            annotationSettings = (ChartAnnotationsSettings)Read(typeof(ChartAnnotationsSettings), AnnotationsSettingsFile);
        }

        private static string ChartSettingsFile => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ChartSettings.xml");

        private static string AnnotationsSettingsFile => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AnnotationsSettings.xml");

        private static object Read(Type type, string fileName)
        {
            using (FileStream stream = File.OpenRead(fileName))
                return new XmlSerializer(type).Deserialize(stream);
        }

        /// <summary>
        /// Tab 0 edits a copy of the chart's settings; tab 1 shows the markers the chart has, each
        /// on one of the traces of traceList.
        /// </summary>
        private void ChartSettingsUI_Load(object sender, EventArgs e)
        {
            // The round trip gives the grid an independent copy, so Cancel leaves chartSettings
            // untouched.
            MemoryStream copy = new MemoryStream();
            XmlSerializer serializer = new XmlSerializer(typeof(ChartSettings));
            serializer.Serialize(copy, chartSettingsUIInfo.chartSettings);
            copy.Position = 0;
            propertyGridChart.SelectedObject = serializer.Deserialize(copy);

            DataGridViewComboBoxColumn traces = (DataGridViewComboBoxColumn)dataGridViewMarkers.Columns[1];
            traces.Items.Clear();
            if (traceList.Columns.Contains("ChannelTag"))
                foreach (DataRow row in traceList.Rows)
                    traces.Items.Add(row["ChannelTag"].ToString());
            dataGridViewMarkers.Rows.Clear();
            for (int i = 0; i < MarkerCount; i++)
            {
                dataGridViewMarkers.Rows.Add(false, null, null);
                // Example: markerList holds markers tagged T1 and X9, and traceList has only T1.
                // Row 0 shows T1 with duplicateMarkerList[0], and rows 1 to 5 stay blank. Every
                // entry is cast to LineObj.
                if (i < chartSettingsUIInfo.markerList.Count && traces.Items.Contains(((LineObj)chartSettingsUIInfo.markerList[i]).Tag))
                    dataGridViewMarkers.Rows[i].SetValues(true, ((LineObj)chartSettingsUIInfo.markerList[i]).Tag, chartSettingsUIInfo.duplicateMarkerList[i]);
            }
        }

        /// <summary>
        /// Keeps the chart settings (also in the settings file) and makes a marker line of each
        /// enabled marker with a trace and a number, in the colour of its trace.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            chartSettingsUIInfo.chartSettings = (ChartSettings)propertyGridChart.SelectedObject;
            // File.Create overwrites the file, so these settings become the ones a chart without
            // settings later loads.
            using (FileStream stream = File.Create(ChartSettingsFile))
                new XmlSerializer(typeof(ChartSettings)).Serialize(stream, chartSettingsUIInfo.chartSettings);

            ArrayList markerList = new ArrayList();
            ArrayList duplicateMarkerList = new ArrayList();
            // Commits the cell still being edited, so a last tick or typed value counts.
            dataGridViewMarkers.EndEdit();
            foreach (DataGridViewRow row in dataGridViewMarkers.Rows)
            {
                double value;
                // Rows that are unticked, have no trace, or whose value does not parse in the
                // current culture are dropped. With NumberStyles.Float, "1,5" fails in en-US but
                // is 1.5 in de-DE.
                if (!Equals(row.Cells[0].Value, true) || row.Cells[1].Value == null
                    || !double.TryParse(Convert.ToString(row.Cells[2].Value), NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                    continue;
                // Doubling quotes keeps a tag with an apostrophe valid in the filter expression.
                // The first matching row is used.
                DataRow trace = traceList.Select("ChannelTag = '" + row.Cells[1].Value.ToString().Replace("'", "''") + "'")[0];
                // Runs from x 0 to 1 at y = value. With XChartFractionYScale this spans the full
                // chart width at that value of the Y scale.
                LineObj marker = new LineObj(Color.FromArgb(Convert.ToInt32(trace["ColorValue"])), 0, value, 1, value) { Tag = row.Cells[1].Value };
                marker.Location.CoordinateFrame = CoordType.XChartFractionYScale;
                markerList.Add(marker);
                // Stays index-aligned with markerList, which Load relies on when it reads the
                // value back.
                duplicateMarkerList.Add(value);
            }
            // Replaces the earlier lists, so a row unticked here loses its marker.
            chartSettingsUIInfo.markerList = markerList;
            chartSettingsUIInfo.duplicateMarkerList = duplicateMarkerList;
        }
    }
}
