/*
 * Bundles chart display flags, data tables, marker and daylight-saving lists, and settings objects
 * into one [Serializable] object with all fields public. The runtime formatters write every field,
 * so each field's type, and every object held in the ArrayLists, must itself be serializable.
 */
using System;
using System.Collections ;
using System.Data ;

namespace DataManagerPro.BusinessLogic.DTO
{
  [Serializable] 
	public class SerializableObjects
	{
    public bool isShowSingleCursor;
    public bool isShowDualCursor;
    public bool isShowDualCursorStatistic;
    public bool isShowMarkers;
    public bool isShowAppSignature;
    public bool isShowAuditLog;
    public bool isShowAlarmLog;
    public bool isShowTotalizerLog;
    public bool isShowBatchLog;
    public bool isShowTabularAuditLog;
    public bool isShowTabularAlarmLog;
    public bool isShowTabularTotalizerLog;
    public bool isShowF0TotalizerLog;
    public bool isShowTabularChannelData;
    public bool isShowValueIndicator;
    public bool isShowBatchInfoPanel;
    public bool isShowYAxisTitles;

    /// <summary>
    /// dataTable, fileHeaderCollection, channelHeaderCollection and batchDetail have no initializer
    /// and stay null until assigned, unlike the other collections and settings objects.
    /// </summary>
    public DataTable dataTable ;

    public DataTable dataTableTraceList = new DataTable();

    public ArrayList chartList = new ArrayList();
    public ArrayList fileHeaderCollection;
    public ArrayList markerList = new ArrayList();
    public ArrayList duplicateMarkerList = new ArrayList();
    public ArrayList DLSavingStartTimeArray = new ArrayList();
    public ArrayList DLSavingEndTimeArray = new ArrayList();
    public ArrayList channelHeaderCollection ;
    public ArrayList selectedYAxes = new ArrayList();

    public ChartMarkers chartMarkers = new ChartMarkers();
    public ChartSettings chartSettings = new ChartSettings();
    public ChartAnnotationsInfo chartAnnotation = new ChartAnnotationsInfo();
    public BatchDetail batchDetail ;
  }
}
