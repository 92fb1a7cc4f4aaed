using System.Collections;
using System.Data;
using System.Windows.Forms;
using DataManagerPro.BusinessLogic.DTO;
using LightGraph;
using ZedGraph;

namespace DataManagerProfessional
{
    /// <summary>
    /// ChartPolyObjectInfo CLass
    /// </summary>
    internal class ChartPolyObjectInfo
    {
        #region Private Variables
        /// <summary>
        /// Fields start as null, and false for the flag, until assigned. The properties store and
        /// return the same references without copying, so every holder shares the graph list, chart
        /// list and trace table and can change them.
        /// </summary>
        private ZedGraph.GraphObjList _polyGraphObjList;
        /// <summary>
        /// ArrayList is untyped, so element types are not checked when items are added.
        /// </summary>
        private ArrayList _arChartList;
        private bool _isOpenPackage;
        private DataTable _dataTableTraceList;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the poly graph obj list.
        /// </summary>
        /// <value>The poly graph obj list.</value>
        public ZedGraph.GraphObjList PolyGraphObjList
        {
            get
            {
                return _polyGraphObjList;
            }
            set
            {
                _polyGraphObjList = value;
            }
        }

        /// <summary>
        /// Gets or sets the ar chart list.
        /// </summary>
        /// <value>The ar chart list.</value>
        public ArrayList ArChartList
        {
            get
            {
                return _arChartList;
            }
            set
            {
                _arChartList = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is open package.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is open package; otherwise, <c>false</c>.
        /// </value>
        public bool IsOpenPackage
        {
            get
            {
                return _isOpenPackage;
            }
            set
            {
                _isOpenPackage = value;
            }
        }

        /// <summary>
        /// Gets or sets the data table trace list.
        /// </summary>
        /// <value>The data table trace list.</value>
        public DataTable DataTableTraceList
        {
            get
            {
                return _dataTableTraceList;
            }
            set
            {
                _dataTableTraceList = value;
            }
        }
        #endregion
    }
}
