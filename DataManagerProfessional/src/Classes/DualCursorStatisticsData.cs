using System.Windows.Forms;

namespace DataManagerProfessional.Classes
{
    /// <summary>
    /// The dual-cursor statistics that PrintManager.PrintDualCursorStatistics prints beside the
    /// chart: both cursor positions, their time difference and the statistics grid. A struct, so
    /// that HiDataChart fills the fields of a new PrintManager's CursorStatisticsData in place.
    /// </summary>
    internal struct DualCursorStatisticsData
    {
        public string cursor1Position;
        public string cursor2Position;
        public string timeDifference;
        public DataGridView dataGridViewCursorStatistics;
    }
}
