using System;
using LightGraph;
using ZedGraph;
using System.Windows.Forms;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerProfessional.Classes;
namespace DataManagerProfessional
{
	/// <summary>
	/// A struct, so assigning or passing it copies every field, and setting a property on a copy,
	/// such as one read from a collection, leaves the original unchanged. The array, header and
	/// parser fields are references, so copies still share those objects.
	/// </summary>
	[Serializable]
	public struct PointPairListWithHeader
	{
        internal ZedGraph.PointPairList[] pointPairList;
        //value and the corresponding instrument and process group;
		internal DataFileHeader dataFileHeader;
        internal ArchiveFileParser pointPairFileParser;

		#region private members - summary parser updated to chart
		/// <summary>
		/// Plain storage for the summary-parser properties below; the setters accept any value
		/// without checks.
		/// </summary>
		private int recordCounts;
		private int readRecords;
		private int readRecordsStart;
		private bool isStartFromSameFile;
        private int fileLoadedStartIndex;
		#endregion private members - summary parser updated to chart

		#region Public Members - Summary Parser
        /// <summary>
        /// Gets or sets the file loaded start index.
        /// </summary>
        /// <value>The file loaded start index.</value>
        public int FileLoadedStartIndex
        {
            get
            {
                return fileLoadedStartIndex;
            }
            set
            {
                fileLoadedStartIndex = value;
            }
        }

        /// <summary>
		/// Gets or sets the record counts.
		/// </summary>
		/// <value>The record counts.</value>
		public int RecordCounts
		{
			get
			{
				return recordCounts;
			}
			set
			{
				recordCounts = value;
			}
		}

		/// <summary>
		/// Gets or sets the read records.
		/// </summary>
		/// <value>The read records.</value>
		public int ReadRecords
		{
			get
			{
				return readRecords;
			}
			set
			{
				readRecords = value;
			}
		}

		/// <summary>
		/// Gets or sets the read records start.
		/// </summary>
		/// <value>The read records start.</value>
		public int ReadRecordsStart
		{
			get
			{
				return readRecordsStart;
			}
			set
			{
				readRecordsStart = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is record start from same file.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is record start from same file; otherwise, <c>false</c>.
		/// </value>
		public bool IsRecordStartFromSameFile
		{
			get
			{
				return isStartFromSameFile;
			}
			set
			{
				isStartFromSameFile = value;
			}
		}

		#endregion Public Members - Summary Parser
	}
}
