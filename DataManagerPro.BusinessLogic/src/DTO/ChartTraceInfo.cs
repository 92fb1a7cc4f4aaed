using System.Collections;
using System.Data;

namespace DataManagerPro.BusinessLogic.DTO
{
  /// <summary>
  /// Trace start and end are stored as doubles, not DateTime.
  /// </summary>
  public class ChartTraceInfo
  {
    //Modify Min and Max of traces on X-Axis - highlight the part of the X-Axis
    public double traceStartDate;
    public double traceEndDate;

    /// <summary>
    /// These tables start empty and have no columns; the caller defines their schema.
    /// </summary>
    public DataTable duplicateDataTableTraceList = new DataTable();
    public DataTable changedDataTableTraceList = new DataTable();
    public ArrayList arChartList = new ArrayList();

    /// <summary>
    /// Where a trace's logs are (the trace list's Location column): OnDisk, beside its data file.
    /// </summary>
    public enum LogTypes
    {
      OnDisk = 1
    }
  }
}
