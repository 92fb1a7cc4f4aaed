/*
 * A modal dialog that lets the user pick up to 24 y-axis channels, numbered 1 to 24, through one
 * check box per number. Before it is shown, the caller must supply the axis list, the chart list
 * and a selection list, either through the properties or partly through the second constructor. On
 * Load the form localizes its labels, titles each box from the axis list, and disables boxes that
 * have no axis or whose matching selected channel in the chart list is digital. It then checks the
 * boxes named in the selection list. On OK the checked numbers are written back into that same
 * list object and into a new SelectedChannelList; Cancel runs no code here, so both lists keep
 * what they held.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DataManagerPro.BusinessLogic;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerProfessional.UI;
using DataManagerPro.DataAccess.Utility;

namespace DataManagerProfessional.UI
{
	/// <summary>
	/// Summary description for ScaleSelect.
	/// </summary>
	public class ScaleSelect : System.Windows.Forms.Form
	{
		/// <summary>
		/// Null until OK is pressed.
		/// </summary>
		private System.Collections.ArrayList _selectedChannelList;
		/// <summary>
		/// Entry 0 is skipped; entries 1 to 24 give the titles of boxes 1 to 24, and Count decides
		/// how many boxes stay enabled.
		/// </summary>
		private ZedGraph.YAxisList _axisList;
        /// <summary>
        /// Each entry is cast to PointPairListWithHeader by IsDigitalChannel, so any other type
        /// throws InvalidCastException while the form loads.
        /// </summary>
        private System.Collections.ArrayList _arChartList;
        /// <summary>
        /// Both input and output: read on Load to preselect boxes, then cleared and refilled on OK.
        /// </summary>
        private System.Collections.ArrayList _selectedYAxes;//To store selected channels  
		/// <summary>
		/// Dispose disposes this only when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Parent of all 24 channel boxes; the four buttons sit outside it, on the form.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox checkBoxChannel6;
		private System.Windows.Forms.CheckBox checkBoxChannel5;
		private System.Windows.Forms.CheckBox checkBoxChannel4;
		private System.Windows.Forms.CheckBox checkBoxChannel3;
		private System.Windows.Forms.CheckBox checkBoxChannel2;
		private System.Windows.Forms.CheckBox checkBoxChannel1;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.CheckBox checkBoxChannel24;
		private System.Windows.Forms.CheckBox checkBoxChannel23;
		private System.Windows.Forms.CheckBox checkBoxChannel22;
		private System.Windows.Forms.CheckBox checkBoxChannel21;
		private System.Windows.Forms.CheckBox checkBoxChannel20;
		private System.Windows.Forms.CheckBox checkBoxChannel19;
		private System.Windows.Forms.CheckBox checkBoxChannel18;
		private System.Windows.Forms.CheckBox checkBoxChannel17;
		private System.Windows.Forms.CheckBox checkBoxChannel16;
		private System.Windows.Forms.CheckBox checkBoxChannel15;
		private System.Windows.Forms.CheckBox checkBoxChannel14;
		private System.Windows.Forms.CheckBox checkBoxChannel13;
		private System.Windows.Forms.CheckBox checkBoxChannel12;
		private System.Windows.Forms.CheckBox checkBoxChannel11;
		private System.Windows.Forms.CheckBox checkBoxChannel10;
		private System.Windows.Forms.CheckBox checkBoxChannel9;
		private System.Windows.Forms.CheckBox checkBoxChannel8;
		private System.Windows.Forms.CheckBox checkBoxChannel7;
		private System.Windows.Forms.Button buttonSelectAll;
		private System.Windows.Forms.Button buttonDeselectAll;

		/// <summary>
		/// Read by DisplayChannelNames on Load through the field; a null value there throws
		/// NullReferenceException at the first Count read.
		/// </summary>
		public ZedGraph.YAxisList AxisList
		{
			get{return _axisList;}
			set{_axisList = value;}
		}
 
		/// <summary>
		/// Replaced by a fresh list on each OK, so a reference read before a later OK does not see
		/// the newer selection.
		/// </summary>
		public System.Collections.ArrayList SelectedChannelList
		{
			get{return _selectedChannelList;}
			set{_selectedChannelList = value;}
		}

		/// <summary>
		/// Holds the caller's list object itself, so the in-place rewrite on OK is visible to
		/// whoever else holds that list.
		/// </summary>
		public ArrayList SelectedYAxes
		{
			get{return _selectedYAxes;}
			set{_selectedYAxes = value;}
		}

        /// <summary>
        /// Read by IsDigitalChannel for every box that gets a title, so it must be set before Load
        /// even when the axis list is short.
        /// </summary>
        public ArrayList ArChartList
        {
            get { return _arChartList; }
            set { _arChartList = value; }
        }

		/// <summary>
		/// Leaves AxisList, SelectedYAxes and ArChartList null. All three must be set before the
		/// form is shown, since Load reads each of them.
		/// </summary>
		public ScaleSelect()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Sets two of the three inputs; ArChartList is left null and must still be assigned before
		/// the form is shown. The ref modifier would let the caller's variable be reassigned, but
		/// the body only reads it.
		/// </summary>
		public ScaleSelect(ZedGraph.YAxisList yAxisList,ref ArrayList SelectedYAxes)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			AxisList = yAxisList;
            // The this. prefix is needed because the parameter has the same name. The list object
            // is kept, not copied, so GetSelectedChannelList rewrites the caller's list in place.
            this.SelectedYAxes = SelectedYAxes;
		}

		/// <summary>
		/// This method is used to set the label in the required language
		/// </summary>
		private void SetLabel()
		{
			// Overwrites the designer texts with the strings LanguageStringManager returns for
			// these keys.
			this.Text=LanguageStringManager.GetNlsString("scale_select");
			this.buttonOk.Text=LanguageStringManager.GetNlsString("ok");
			this.buttonCancel.Text=LanguageStringManager.GetNlsString("cancel");
			this.buttonSelectAll.Text=LanguageStringManager.GetNlsString("select_all");
			this.buttonDeselectAll.Text=LanguageStringManager.GetNlsString("deselect_all");
		}

		/// <summary>
		/// Wired to Load in InitializeComponent, so it runs once, when the form is first shown, not
		/// at construction. Titles and enabled states are set before the preselection loop, and
		/// that loop does not look at them.
		/// </summary>
		private void ScaleSelect_Load(object sender, System.EventArgs e)
		{
			SetLabel();

			// Titles and enabled states reflect AxisList and ArChartList as they are at load time;
			// later changes to either are not shown.
			DisplayChannelNames();
			// SelectedYAxes must be set before Load. Each entry goes through ToString and
			// int.Parse, so boxed ints and numeric strings both work. A non-numeric entry throws
			// FormatException, and numbers outside 1 to 24 or repeats change nothing.
			foreach(object obj in SelectedYAxes)
			{
				int value=int.Parse(obj.ToString());
				// Checked is set even on boxes that DisplayChannelNames has just disabled. Such a
				// channel stays checked and is returned again on OK unless Deselect All clears it.
				switch(value)
				{
					case(1):
						checkBoxChannel1.Checked=true;
						break;
					case(2):
						checkBoxChannel2.Checked=true;
						break;
					case(3):
						checkBoxChannel3.Checked=true;
						break;
					case(4):
						checkBoxChannel4.Checked=true;
						break;
					case(5):
						checkBoxChannel5.Checked=true;
						break;
					case(6):
						checkBoxChannel6.Checked=true;
						break;
					case(7):
						checkBoxChannel7.Checked=true;
						break;
					case(8):
						checkBoxChannel8.Checked=true;
						break;
					case(9):
						checkBoxChannel9.Checked=true;
						break;
					case(10):
						checkBoxChannel10.Checked=true;
						break;
					case(11):
						checkBoxChannel11.Checked=true;
						break;
					case(12):
						checkBoxChannel12.Checked=true;
						break;
					case(13):
						checkBoxChannel13.Checked=true;
						break;
					case(14):
						checkBoxChannel14.Checked=true;
						break;
					case(15):
						checkBoxChannel15.Checked=true;
						break;
					case(16):
						checkBoxChannel16.Checked=true;
						break;
					case(17):
						checkBoxChannel17.Checked=true;
						break;
					case(18):
						checkBoxChannel18.Checked=true;
						break;
					case(19):
						checkBoxChannel19.Checked=true;
						break;
					case(20):
						checkBoxChannel20.Checked=true;
						break;
					case(21):
						checkBoxChannel21.Checked=true;
						break;
					case(22):
						checkBoxChannel22.Checked=true;
						break;
					case(23):
						checkBoxChannel23.Checked=true;
						break;
					case(24):
						checkBoxChannel24.Checked=true;
						break;
				}
			}
		}

		/// <summary>
		/// Uses the two loops to cover every box from 1 to 24 exactly once when Count is between 1
		/// and 25. Enabled is only ever set to false here, so each box's starting state is the
		/// designer's default, which is enabled.
		/// </summary>
		private void DisplayChannelNames()
		{
            // Entry 0 of the axis list is never shown. Box i takes the title of entry i, so with
            // Count 5, boxes 1 to 4 get titles and boxes 5 to 24 are disabled by the next loop.
            for (int i = 1; i < _axisList.Count; i++)
			{
				// The boxes are separate fields rather than an array, so the switch is what maps
				// the number i to its box; adding a box means adding a case here, in Load, in both
				// button handlers and in GetSelectedChannelList.
				switch(i)
				{
					case(1):
						// Title.Text replaces the designer text "Channel N"; boxes this loop does
						// not reach keep that text.
						checkBoxChannel1.Text=_axisList[i].Title.Text;
                        // The same i indexes the axis list for the title and the selected-channel
                        // count for the digital test, so a box's title and its enabled state come
                        // from two sources that match only when axis i belongs to the i-th
                        // selected channel.
                        if (IsDigitalChannel(i))
							checkBoxChannel1.Enabled=false;
						break;
					case(2):
						checkBoxChannel2.Text=_axisList[i].Title.Text;
                        if (IsDigitalChannel(i))
							checkBoxChannel2.Enabled=false;
						break;
					case(3):
						checkBoxChannel3.Text=_axisList[i].Title.Text;
                        if (IsDigitalChannel(i))
							checkBoxChannel3.Enabled=false;
						break;
					case(4):
						checkBoxChannel4.Text=_axisList[i].Title.Text;
                        if (IsDigitalChannel(i))
							checkBoxChannel4.Enabled=false;
						break;
					case(5):
						checkBoxChannel5.Text=_axisList[i].Title.Text;
                        if (IsDigitalChannel(i))
							checkBoxChannel5.Enabled=false;
						break;
					case(6):
						checkBoxChannel6.Text=_axisList[i].Title.Text;
                        if (IsDigitalChannel(i))
							checkBoxChannel6.Enabled=false;
						break;
					case(7):
						checkBoxChannel7.Text=_axisList[i].Title.Text;
                        if (IsDigitalChannel(i))
							checkBoxChannel7.Enabled=false;
						break;
					case(8):
						checkBoxChannel8.Text=_axisList[i].Title.Text;
                        if (IsDigitalChannel(i))
							checkBoxChannel8.Enabled=false;
						break;
					case(9):
						checkBoxChannel9.Text=_axisList[i].Title.Text;
                        if (IsDigitalChannel(i))
							checkBoxChannel9.Enabled=false;
						break;
					case(10):
						checkBoxChannel10.Text=_axisList[i].Title.Text;
                        if (IsDigitalChannel(i))
							checkBoxChannel10.Enabled=false;
						break;
					case(11):
						checkBoxChannel11.Text=_axisList[i].Title.Text;
                        if (IsDigitalChannel(i))
							checkBoxChannel11.Enabled=false;
						break;
					case(12):
						checkBoxChannel12.Text=_axisList[i].Title.Text;
                        if (IsDigitalChannel(i))
							checkBoxChannel12.Enabled=false;
						break;
					case(13):
						checkBoxChannel13.Text=_axisList[i].Title.Text;
                        if (IsDigitalChannel(i))
							checkBoxChannel13.Enabled=false;
						break;
					case(14):
						checkBoxChannel14.Text=_axisList[i].Title.Text;
                        if (IsDigitalChannel(i))
							checkBoxChannel14.Enabled=false;
						break;
					case(15):
						checkBoxChannel15.Text=_axisList[i].Title.Text;
                        if (IsDigitalChannel(i))
							checkBoxChannel15.Enabled=false;
						break;
					case(16):
						checkBoxChannel16.Text=_axisList[i].Title.Text;
                        if (IsDigitalChannel(i))
							checkBoxChannel16.Enabled=false;
						break;
					case(17):
						checkBoxChannel17.Text=_axisList[i].Title.Text;
                        if (IsDigitalChannel(i))
							checkBoxChannel17.Enabled=false;
						break;
					case(18):
						checkBoxChannel18.Text=_axisList[i].Title.Text;
                        if (IsDigitalChannel(i))
							checkBoxChannel18.Enabled=false;
						break;
					case(19):
						checkBoxChannel19.Text=_axisList[i].Title.Text;
                        if (IsDigitalChannel(i))
							checkBoxChannel19.Enabled=false;
						break;
					case(20):
						checkBoxChannel20.Text=_axisList[i].Title.Text;
                        if (IsDigitalChannel(i))
							checkBoxChannel20.Enabled=false;
						break;
					case(21):
						checkBoxChannel21.Text=_axisList[i].Title.Text;
                        if (IsDigitalChannel(i))
							checkBoxChannel21.Enabled=false;
						break;
					case(22):
						checkBoxChannel22.Text=_axisList[i].Title.Text;
                        if (IsDigitalChannel(i))
							checkBoxChannel22.Enabled=false;
						break;
					case(23):
						checkBoxChannel23.Text=_axisList[i].Title.Text;
                        if (IsDigitalChannel(i))
							checkBoxChannel23.Enabled=false;
						break;
					case(24):
						checkBoxChannel24.Text=_axisList[i].Title.Text;
                        if (IsDigitalChannel(i))
							checkBoxChannel24.Enabled=false;
						break;					
				}	
			}

            // Disables every slot that has no axis entry, from Count up to 24. With Count 0 or 1
            // this covers all 24 boxes, since 0 matches no case. With Count over 25 the loop does
            // not run, and entries past 24 have no box.
            for (int i = _axisList.Count; i <= 24; i++)
			{
				// Cases here only disable; titles of these boxes are not touched and keep their
				// designer text.
				switch(i)
				{
					case(1):
						checkBoxChannel1.Enabled=false;
						break;
					case(2):
						checkBoxChannel2.Enabled=false;
						break;
					case(3):
						checkBoxChannel3.Enabled=false;
						break;
					case(4):
						checkBoxChannel4.Enabled=false;
						break;
					case(5):
						checkBoxChannel5.Enabled=false;
						break;
					case(6):
						checkBoxChannel6.Enabled=false;
						break;
					case(7):
						checkBoxChannel7.Enabled=false;
						break;
					case(8):
						checkBoxChannel8.Enabled=false;
						break;
					case(9):
						checkBoxChannel9.Enabled=false;
						break;
					case(10):
						checkBoxChannel10.Enabled=false;
						break;
					case(11):
						checkBoxChannel11.Enabled=false;
						break;
					case(12):
						checkBoxChannel12.Enabled=false;
						break;
					case(13):
						checkBoxChannel13.Enabled=false;
						break;
					case(14):
						checkBoxChannel14.Enabled=false;
						break;
					case(15):
						checkBoxChannel15.Enabled=false;
						break;
					case(16):
						checkBoxChannel16.Enabled=false;
						break;
					case(17):
						checkBoxChannel17.Enabled=false;
						break;
					case(18):
						checkBoxChannel18.Enabled=false;
						break;
					case(19):
						checkBoxChannel19.Enabled=false;
						break;
					case(20):
						checkBoxChannel20.Enabled=false;
						break;
					case(21):
						checkBoxChannel21.Enabled=false;
						break;
					case(22):
						checkBoxChannel22.Enabled=false;
						break;
					case(23):
						checkBoxChannel23.Enabled=false;
						break;
					case(24):
						checkBoxChannel24.Enabled=false;
						break;					
				}	
			}
		}

		/// <summary>
		/// Box i maps to the i-th channel with ChannelSelected set, counted across all charts in
		/// ArChartList order, so numbering runs on from one chart to the next. Example: chart A
		/// selects its channels 0 and 2 and chart B its channel 1; then i = 3 is chart B, channel
		/// 1. Returns false when fewer than i channels are selected. ArChartList must be assigned
		/// before the form loads, since neither constructor sets it.
		/// </summary>
		private bool IsDigitalChannel(int i)
		{
            // Running count of selected channels, carried from one chart into the next rather than
            // reset per chart.
            int count = 0;
            // An empty chart list makes every call return false, so no box is disabled as digital.
            // A null list throws NullReferenceException on Count.
            for (int k = 0; k < ArChartList.Count; k++)
            {
                // The direct cast throws InvalidCastException if an entry is not a
                // PointPairListWithHeader.
                PointPairListWithHeader ppList = (PointPairListWithHeader)ArChartList[k];
                DataFileHeader dataFileHeader = ppList.dataFileHeader;
                // Scans the header array in index order; that order fixes which channel gets which
                // number. Unselected channels are skipped and use no number.
                for (int j = 0; j < ppList.dataFileHeader.ChannelHeaderData.Length; j++)
                {
                    // Only channels with ChannelSelected set advance count, so for flags true,
                    // false, true the second selected channel is at j = 2 and is reached when i =
                    // 2.
                    if (ppList.dataFileHeader.ChannelHeaderData[j].ChannelSelected == true)
                    {
                        count++;
                        if (count == i)
                        {
                            // dataFileHeader is ppList.dataFileHeader, so this reads the same
                            // entry j that was just counted.
                            if (dataFileHeader.ChannelHeaderData[j].ChannelType == ChannelType.Digital)
                                return true;
                            else
                                return false;
                        }
                    }
                }
            }
            // Reached when the charts hold fewer than i selected channels in total; such a box
            // keeps its title and stays enabled.
            return false;
		}

		/// <summary>
		/// Called only from buttonOk_Click. It reads Checked and ignores Enabled, so a disabled box
		/// that is still checked is returned too.
		/// </summary>
		private void GetSelectedChannelList()
		{
			// A new list on each OK, holding the same numbers as SelectedYAxes.
			_selectedChannelList=new ArrayList();
			// The shared list is cleared and refilled rather than replaced, which is what lets the
			// caller see the new selection. Numbers come out in ascending order, 1 to 24. Cancel
			// never reaches here, so the caller's list keeps its old contents.
			SelectedYAxes.Clear();
			// Each check appends the same number to both lists. Example: with boxes 3 and 7
			// checked, both lists end up holding 3 then 7.
			if(checkBoxChannel1.Checked)
			{
				SelectedYAxes.Add(1);
				_selectedChannelList.Add(1);
			}
			if(checkBoxChannel2.Checked)
			{
				SelectedYAxes.Add(2);
				_selectedChannelList.Add(2);
			}
			if(checkBoxChannel3.Checked)
			{
				SelectedYAxes.Add(3);
				_selectedChannelList.Add(3);
			}
			if(checkBoxChannel4.Checked)
			{
				SelectedYAxes.Add(4);
				_selectedChannelList.Add(4);
			}
			if(checkBoxChannel5.Checked)
			{
				SelectedYAxes.Add(5);
				_selectedChannelList.Add(5);
			}
			if(checkBoxChannel6.Checked)
			{
				SelectedYAxes.Add(6);
				_selectedChannelList.Add(6);
			}
			if(checkBoxChannel7.Checked)
			{
				SelectedYAxes.Add(7);
				_selectedChannelList.Add(7);
			}
			if(checkBoxChannel8.Checked)
			{
				SelectedYAxes.Add(8);
				_selectedChannelList.Add(8);
			}
			if(checkBoxChannel9.Checked)
			{
				SelectedYAxes.Add(9);
				_selectedChannelList.Add(9);
			}
			if(checkBoxChannel10.Checked)
			{
				SelectedYAxes.Add(10);
				_selectedChannelList.Add(10);
			}
			if(checkBoxChannel11.Checked)
			{
				SelectedYAxes.Add(11);
				_selectedChannelList.Add(11);
			}
			if(checkBoxChannel12.Checked)
			{
				SelectedYAxes.Add(12);
				_selectedChannelList.Add(12);
			}
			if(checkBoxChannel13.Checked)
			{
				SelectedYAxes.Add(13);
				_selectedChannelList.Add(13);
			}
			if(checkBoxChannel14.Checked)
			{
				SelectedYAxes.Add(14);
				_selectedChannelList.Add(14);
			}
			if(checkBoxChannel15.Checked)
			{
				SelectedYAxes.Add(15);
				_selectedChannelList.Add(15);
			}
			if(checkBoxChannel16.Checked)
			{
				SelectedYAxes.Add(16);
				_selectedChannelList.Add(16);
			}
			if(checkBoxChannel17.Checked)
			{
				SelectedYAxes.Add(17);
				_selectedChannelList.Add(17);
			}
			if(checkBoxChannel18.Checked)
			{
				SelectedYAxes.Add(18);
				_selectedChannelList.Add(18);
			}
			if(checkBoxChannel19.Checked)
			{
				SelectedYAxes.Add(19);
				_selectedChannelList.Add(19);
			}
			if(checkBoxChannel20.Checked)
			{
				SelectedYAxes.Add(20);
				_selectedChannelList.Add(20);
			}
			if(checkBoxChannel21.Checked)
			{
				SelectedYAxes.Add(21);
				_selectedChannelList.Add(21);
			}
			if(checkBoxChannel22.Checked)
			{
				SelectedYAxes.Add(22);
				_selectedChannelList.Add(22);
			}
			if(checkBoxChannel23.Checked)
			{
				SelectedYAxes.Add(23);
				_selectedChannelList.Add(23);
			}
			if(checkBoxChannel24.Checked)
			{
				// This is the last box; channel numbers above 24 can never be returned.
				SelectedYAxes.Add(24);
				_selectedChannelList.Add(24);
			}
		}

		/// <summary>
		/// buttonOk carries DialogResult.OK and is the AcceptButton, so Enter also runs this
		/// handler. The form closes after it returns, with both lists already filled.
		/// </summary>
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			GetSelectedChannelList();
		}

		/// <summary>
		/// Only enabled boxes are checked, so digital channels and slots with no axis stay off.
		/// </summary>
		private void buttonSelectAll_Click(object sender, System.EventArgs e)
		{
			// Looks at Enabled at click time, which after Load reflects the axis count and the
			// digital test.
			if(checkBoxChannel1.Enabled)
				checkBoxChannel1.Checked=true;
			if(checkBoxChannel2.Enabled)
				checkBoxChannel2.Checked=true;
			if(checkBoxChannel3.Enabled)
				checkBoxChannel3.Checked=true;
			if(checkBoxChannel4.Enabled)
				checkBoxChannel4.Checked=true;
			if(checkBoxChannel5.Enabled)
				checkBoxChannel5.Checked=true;
			if(checkBoxChannel6.Enabled)
				checkBoxChannel6.Checked=true;
			if(checkBoxChannel7.Enabled)
				checkBoxChannel7.Checked=true;
			if(checkBoxChannel8.Enabled)
				checkBoxChannel8.Checked=true;
			if(checkBoxChannel9.Enabled)
				checkBoxChannel9.Checked=true;
			if(checkBoxChannel10.Enabled)
				checkBoxChannel10.Checked=true;
			if(checkBoxChannel11.Enabled)
				checkBoxChannel11.Checked=true;
			if(checkBoxChannel12.Enabled)
				checkBoxChannel12.Checked=true;
			if(checkBoxChannel13.Enabled)
				checkBoxChannel13.Checked=true;
			if(checkBoxChannel14.Enabled)
				checkBoxChannel14.Checked=true;
			if(checkBoxChannel15.Enabled)
				checkBoxChannel15.Checked=true;
			if(checkBoxChannel16.Enabled)
				checkBoxChannel16.Checked=true;
			if(checkBoxChannel17.Enabled)
				checkBoxChannel17.Checked=true;
			if(checkBoxChannel18.Enabled)
				checkBoxChannel18.Checked=true;
			if(checkBoxChannel19.Enabled)
				checkBoxChannel19.Checked=true;
			if(checkBoxChannel20.Enabled)
				checkBoxChannel20.Checked=true;
			if(checkBoxChannel21.Enabled)
				checkBoxChannel21.Checked=true;
			if(checkBoxChannel22.Enabled)
				checkBoxChannel22.Checked=true;
			if(checkBoxChannel23.Enabled)
				checkBoxChannel23.Checked=true;
			if(checkBoxChannel24.Enabled)
				checkBoxChannel24.Checked=true;
		}

		/// <summary>
		/// Clears every box, disabled ones included. This is the only way to uncheck a disabled box
		/// that was preselected on load.
		/// </summary>
		private void buttonDeselectAll_Click(object sender, System.EventArgs e)
		{
			// Sets Checked directly, which works on disabled boxes as well; the list itself is
			// only touched when OK runs.
			checkBoxChannel1.Checked=false;
			checkBoxChannel2.Checked=false;
			checkBoxChannel3.Checked=false;
			checkBoxChannel4.Checked=false;
			checkBoxChannel5.Checked=false;
			checkBoxChannel6.Checked=false;
			checkBoxChannel7.Checked=false;
			checkBoxChannel8.Checked=false;
			checkBoxChannel9.Checked=false;
			checkBoxChannel10.Checked=false;
			checkBoxChannel11.Checked=false;
			checkBoxChannel12.Checked=false;
			checkBoxChannel13.Checked=false;
			checkBoxChannel14.Checked=false;
			checkBoxChannel15.Checked=false;
			checkBoxChannel16.Checked=false;
			checkBoxChannel17.Checked=false;
			checkBoxChannel18.Checked=false;
			checkBoxChannel19.Checked=false;
			checkBoxChannel20.Checked=false;
			checkBoxChannel21.Checked=false;
			checkBoxChannel22.Checked=false;
			checkBoxChannel23.Checked=false;
			checkBoxChannel24.Checked=false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// True when called through Dispose rather than from a finalizer; only in that case are
			// the managed components released.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Called in both cases so the Form base class can release its window and controls.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkBoxChannel24 = new System.Windows.Forms.CheckBox();
			this.checkBoxChannel23 = new System.Windows.Forms.CheckBox();
			this.checkBoxChannel22 = new System.Windows.Forms.CheckBox();
			this.checkBoxChannel21 = new System.Windows.Forms.CheckBox();
			this.checkBoxChannel20 = new System.Windows.Forms.CheckBox();
			this.checkBoxChannel19 = new System.Windows.Forms.CheckBox();
			this.checkBoxChannel18 = new System.Windows.Forms.CheckBox();
			this.checkBoxChannel17 = new System.Windows.Forms.CheckBox();
			this.checkBoxChannel16 = new System.Windows.Forms.CheckBox();
			this.checkBoxChannel15 = new System.Windows.Forms.CheckBox();
			this.checkBoxChannel14 = new System.Windows.Forms.CheckBox();
			this.checkBoxChannel13 = new System.Windows.Forms.CheckBox();
			this.checkBoxChannel12 = new System.Windows.Forms.CheckBox();
			this.checkBoxChannel11 = new System.Windows.Forms.CheckBox();
			this.checkBoxChannel10 = new System.Windows.Forms.CheckBox();
			this.checkBoxChannel9 = new System.Windows.Forms.CheckBox();
			this.checkBoxChannel8 = new System.Windows.Forms.CheckBox();
			this.checkBoxChannel7 = new System.Windows.Forms.CheckBox();
			this.checkBoxChannel6 = new System.Windows.Forms.CheckBox();
			this.checkBoxChannel5 = new System.Windows.Forms.CheckBox();
			this.checkBoxChannel4 = new System.Windows.Forms.CheckBox();
			this.checkBoxChannel3 = new System.Windows.Forms.CheckBox();
			this.checkBoxChannel2 = new System.Windows.Forms.CheckBox();
			this.checkBoxChannel1 = new System.Windows.Forms.CheckBox();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonSelectAll = new System.Windows.Forms.Button();
			this.buttonDeselectAll = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.checkBoxChannel24);
			this.groupBox1.Controls.Add(this.checkBoxChannel23);
			this.groupBox1.Controls.Add(this.checkBoxChannel22);
			this.groupBox1.Controls.Add(this.checkBoxChannel21);
			this.groupBox1.Controls.Add(this.checkBoxChannel20);
			this.groupBox1.Controls.Add(this.checkBoxChannel19);
			this.groupBox1.Controls.Add(this.checkBoxChannel18);
			this.groupBox1.Controls.Add(this.checkBoxChannel17);
			this.groupBox1.Controls.Add(this.checkBoxChannel16);
			this.groupBox1.Controls.Add(this.checkBoxChannel15);
			this.groupBox1.Controls.Add(this.checkBoxChannel14);
			this.groupBox1.Controls.Add(this.checkBoxChannel13);
			this.groupBox1.Controls.Add(this.checkBoxChannel12);
			this.groupBox1.Controls.Add(this.checkBoxChannel11);
			this.groupBox1.Controls.Add(this.checkBoxChannel10);
			this.groupBox1.Controls.Add(this.checkBoxChannel9);
			this.groupBox1.Controls.Add(this.checkBoxChannel8);
			this.groupBox1.Controls.Add(this.checkBoxChannel7);
			this.groupBox1.Controls.Add(this.checkBoxChannel6);
			this.groupBox1.Controls.Add(this.checkBoxChannel5);
			this.groupBox1.Controls.Add(this.checkBoxChannel4);
			this.groupBox1.Controls.Add(this.checkBoxChannel3);
			this.groupBox1.Controls.Add(this.checkBoxChannel2);
			this.groupBox1.Controls.Add(this.checkBoxChannel1);
			this.groupBox1.Location = new System.Drawing.Point(5, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(651, 168);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// checkBoxChannel24
			// 
			this.checkBoxChannel24.AutoSize = true;
			this.checkBoxChannel24.Location = new System.Drawing.Point(477, 137);
			this.checkBoxChannel24.Name = "checkBoxChannel24";
			this.checkBoxChannel24.Size = new System.Drawing.Size(80, 17);
			this.checkBoxChannel24.TabIndex = 23;
			this.checkBoxChannel24.Text = "Channel 24";
			this.checkBoxChannel24.UseVisualStyleBackColor = true;
			// 
			// checkBoxChannel23
			// 
			this.checkBoxChannel23.AutoSize = true;
			this.checkBoxChannel23.Location = new System.Drawing.Point(477, 114);
			this.checkBoxChannel23.Name = "checkBoxChannel23";
			this.checkBoxChannel23.Size = new System.Drawing.Size(80, 17);
			this.checkBoxChannel23.TabIndex = 22;
			this.checkBoxChannel23.Text = "Channel 23";
			this.checkBoxChannel23.UseVisualStyleBackColor = true;
			// 
			// checkBoxChannel22
			// 
			this.checkBoxChannel22.AutoSize = true;
			this.checkBoxChannel22.Location = new System.Drawing.Point(477, 91);
			this.checkBoxChannel22.Name = "checkBoxChannel22";
			this.checkBoxChannel22.Size = new System.Drawing.Size(80, 17);
			this.checkBoxChannel22.TabIndex = 21;
			this.checkBoxChannel22.Text = "Channel 22";
			this.checkBoxChannel22.UseVisualStyleBackColor = true;
			// 
			// checkBoxChannel21
			// 
			this.checkBoxChannel21.AutoSize = true;
			this.checkBoxChannel21.Location = new System.Drawing.Point(477, 68);
			this.checkBoxChannel21.Name = "checkBoxChannel21";
			this.checkBoxChannel21.Size = new System.Drawing.Size(80, 17);
			this.checkBoxChannel21.TabIndex = 20;
			this.checkBoxChannel21.Text = "Channel 21";
			this.checkBoxChannel21.UseVisualStyleBackColor = true;
			// 
			// checkBoxChannel20
			// 
			this.checkBoxChannel20.AutoSize = true;
			this.checkBoxChannel20.Location = new System.Drawing.Point(477, 45);
			this.checkBoxChannel20.Name = "checkBoxChannel20";
			this.checkBoxChannel20.Size = new System.Drawing.Size(80, 17);
			this.checkBoxChannel20.TabIndex = 19;
			this.checkBoxChannel20.Text = "Channel 20";
			this.checkBoxChannel20.UseVisualStyleBackColor = true;
			// 
			// checkBoxChannel19
			// 
			this.checkBoxChannel19.AutoSize = true;
			this.checkBoxChannel19.Location = new System.Drawing.Point(477, 22);
			this.checkBoxChannel19.Name = "checkBoxChannel19";
			this.checkBoxChannel19.Size = new System.Drawing.Size(80, 17);
			this.checkBoxChannel19.TabIndex = 18;
			this.checkBoxChannel19.Text = "Channel 19";
			this.checkBoxChannel19.UseVisualStyleBackColor = true;
			// 
			// checkBoxChannel18
			// 
			this.checkBoxChannel18.AutoSize = true;
			this.checkBoxChannel18.Location = new System.Drawing.Point(321, 137);
			this.checkBoxChannel18.Name = "checkBoxChannel18";
			this.checkBoxChannel18.Size = new System.Drawing.Size(80, 17);
			this.checkBoxChannel18.TabIndex = 17;
			this.checkBoxChannel18.Text = "Channel 18";
			this.checkBoxChannel18.UseVisualStyleBackColor = true;
			// 
			// checkBoxChannel17
			// 
			this.checkBoxChannel17.AutoSize = true;
			this.checkBoxChannel17.Location = new System.Drawing.Point(321, 114);
			this.checkBoxChannel17.Name = "checkBoxChannel17";
			this.checkBoxChannel17.Size = new System.Drawing.Size(80, 17);
			this.checkBoxChannel17.TabIndex = 16;
			this.checkBoxChannel17.Text = "Channel 17";
			this.checkBoxChannel17.UseVisualStyleBackColor = true;
			// 
			// checkBoxChannel16
			// 
			this.checkBoxChannel16.AutoSize = true;
			this.checkBoxChannel16.Location = new System.Drawing.Point(321, 91);
			this.checkBoxChannel16.Name = "checkBoxChannel16";
			this.checkBoxChannel16.Size = new System.Drawing.Size(80, 17);
			this.checkBoxChannel16.TabIndex = 15;
			this.checkBoxChannel16.Text = "Channel 16";
			this.checkBoxChannel16.UseVisualStyleBackColor = true;
			// 
			// checkBoxChannel15
			// 
			this.checkBoxChannel15.AutoSize = true;
			this.checkBoxChannel15.Location = new System.Drawing.Point(321, 68);
			this.checkBoxChannel15.Name = "checkBoxChannel15";
			this.checkBoxChannel15.Size = new System.Drawing.Size(80, 17);
			this.checkBoxChannel15.TabIndex = 14;
			this.checkBoxChannel15.Text = "Channel 15";
			this.checkBoxChannel15.UseVisualStyleBackColor = true;
			// 
			// checkBoxChannel14
			// 
			this.checkBoxChannel14.AutoSize = true;
			this.checkBoxChannel14.Location = new System.Drawing.Point(321, 45);
			this.checkBoxChannel14.Name = "checkBoxChannel14";
			this.checkBoxChannel14.Size = new System.Drawing.Size(80, 17);
			this.checkBoxChannel14.TabIndex = 13;
			this.checkBoxChannel14.Text = "Channel 14";
			this.checkBoxChannel14.UseVisualStyleBackColor = true;
			// 
			// checkBoxChannel13
			// 
			this.checkBoxChannel13.AutoSize = true;
			this.checkBoxChannel13.Location = new System.Drawing.Point(321, 22);
			this.checkBoxChannel13.Name = "checkBoxChannel13";
			this.checkBoxChannel13.Size = new System.Drawing.Size(80, 17);
			this.checkBoxChannel13.TabIndex = 12;
			this.checkBoxChannel13.Text = "Channel 13";
			this.checkBoxChannel13.UseVisualStyleBackColor = true;
			// 
			// checkBoxChannel12
			// 
			this.checkBoxChannel12.AutoSize = true;
			this.checkBoxChannel12.Location = new System.Drawing.Point(177, 137);
			this.checkBoxChannel12.Name = "checkBoxChannel12";
			this.checkBoxChannel12.Size = new System.Drawing.Size(80, 17);
			this.checkBoxChannel12.TabIndex = 11;
			this.checkBoxChannel12.Text = "Channel 12";
			this.checkBoxChannel12.UseVisualStyleBackColor = true;
			// 
			// checkBoxChannel11
			// 
			this.checkBoxChannel11.AutoSize = true;
			this.checkBoxChannel11.Location = new System.Drawing.Point(177, 114);
			this.checkBoxChannel11.Name = "checkBoxChannel11";
			this.checkBoxChannel11.Size = new System.Drawing.Size(80, 17);
			this.checkBoxChannel11.TabIndex = 10;
			this.checkBoxChannel11.Text = "Channel 11";
			this.checkBoxChannel11.UseVisualStyleBackColor = true;
			// 
			// checkBoxChannel10
			// 
			this.checkBoxChannel10.AutoSize = true;
			this.checkBoxChannel10.Location = new System.Drawing.Point(177, 91);
			this.checkBoxChannel10.Name = "checkBoxChannel10";
			this.checkBoxChannel10.Size = new System.Drawing.Size(80, 17);
			this.checkBoxChannel10.TabIndex = 9;
			this.checkBoxChannel10.Text = "Channel 10";
			this.checkBoxChannel10.UseVisualStyleBackColor = true;
			// 
			// checkBoxChannel9
			// 
			this.checkBoxChannel9.AutoSize = true;
			this.checkBoxChannel9.Location = new System.Drawing.Point(177, 68);
			this.checkBoxChannel9.Name = "checkBoxChannel9";
			this.checkBoxChannel9.Size = new System.Drawing.Size(74, 17);
			this.checkBoxChannel9.TabIndex = 8;
			this.checkBoxChannel9.Text = "Channel 9";
			this.checkBoxChannel9.UseVisualStyleBackColor = true;
			// 
			// checkBoxChannel8
			// 
			this.checkBoxChannel8.AutoSize = true;
			this.checkBoxChannel8.Location = new System.Drawing.Point(177, 45);
			this.checkBoxChannel8.Name = "checkBoxChannel8";
			this.checkBoxChannel8.Size = new System.Drawing.Size(74, 17);
			this.checkBoxChannel8.TabIndex = 7;
			this.checkBoxChannel8.Text = "Channel 8";
			this.checkBoxChannel8.UseVisualStyleBackColor = true;
			// 
			// checkBoxChannel7
			// 
			this.checkBoxChannel7.AutoSize = true;
			this.checkBoxChannel7.Location = new System.Drawing.Point(177, 22);
			this.checkBoxChannel7.Name = "checkBoxChannel7";
			this.checkBoxChannel7.Size = new System.Drawing.Size(74, 17);
			this.checkBoxChannel7.TabIndex = 6;
			this.checkBoxChannel7.Text = "Channel 7";
			this.checkBoxChannel7.UseVisualStyleBackColor = true;
			// 
			// checkBoxChannel6
			// 
			this.checkBoxChannel6.AutoSize = true;
			this.checkBoxChannel6.Location = new System.Drawing.Point(27, 137);
			this.checkBoxChannel6.Name = "checkBoxChannel6";
			this.checkBoxChannel6.Size = new System.Drawing.Size(74, 17);
			this.checkBoxChannel6.TabIndex = 5;
			this.checkBoxChannel6.Text = "Channel 6";
			this.checkBoxChannel6.UseVisualStyleBackColor = true;
			// 
			// checkBoxChannel5
			// 
			this.checkBoxChannel5.AutoSize = true;
			this.checkBoxChannel5.Location = new System.Drawing.Point(27, 114);
			this.checkBoxChannel5.Name = "checkBoxChannel5";
			this.checkBoxChannel5.Size = new System.Drawing.Size(74, 17);
			this.checkBoxChannel5.TabIndex = 4;
			this.checkBoxChannel5.Text = "Channel 5";
			this.checkBoxChannel5.UseVisualStyleBackColor = true;
			// 
			// checkBoxChannel4
			// 
			this.checkBoxChannel4.AutoSize = true;
			this.checkBoxChannel4.Location = new System.Drawing.Point(27, 91);
			this.checkBoxChannel4.Name = "checkBoxChannel4";
			this.checkBoxChannel4.Size = new System.Drawing.Size(74, 17);
			this.checkBoxChannel4.TabIndex = 3;
			this.checkBoxChannel4.Text = "Channel 4";
			this.checkBoxChannel4.UseVisualStyleBackColor = true;
			// 
			// checkBoxChannel3
			// 
			this.checkBoxChannel3.AutoSize = true;
			this.checkBoxChannel3.Location = new System.Drawing.Point(27, 68);
			this.checkBoxChannel3.Name = "checkBoxChannel3";
			this.checkBoxChannel3.Size = new System.Drawing.Size(74, 17);
			this.checkBoxChannel3.TabIndex = 2;
			this.checkBoxChannel3.Text = "Channel 3";
			this.checkBoxChannel3.UseVisualStyleBackColor = true;
			// 
			// checkBoxChannel2
			// 
			this.checkBoxChannel2.AutoSize = true;
			this.checkBoxChannel2.Location = new System.Drawing.Point(27, 45);
			this.checkBoxChannel2.Name = "checkBoxChannel2";
			this.checkBoxChannel2.Size = new System.Drawing.Size(74, 17);
			this.checkBoxChannel2.TabIndex = 1;
			this.checkBoxChannel2.Text = "Channel 2";
			this.checkBoxChannel2.UseVisualStyleBackColor = true;
			// 
			// checkBoxChannel1
			// 
			this.checkBoxChannel1.AutoSize = true;
			this.checkBoxChannel1.Location = new System.Drawing.Point(27, 22);
			this.checkBoxChannel1.Name = "checkBoxChannel1";
			this.checkBoxChannel1.Size = new System.Drawing.Size(74, 17);
			this.checkBoxChannel1.TabIndex = 0;
			this.checkBoxChannel1.Text = "Channel 1";
			this.checkBoxChannel1.UseVisualStyleBackColor = true;
			// 
			// buttonOk
			// 
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Location = new System.Drawing.Point(447, 191);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(100, 25);
			this.buttonOk.TabIndex = 1;
			this.buttonOk.Text = "OK";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(556, 191);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(100, 25);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonSelectAll
			// 
			this.buttonSelectAll.Location = new System.Drawing.Point(12, 191);
			this.buttonSelectAll.Name = "buttonSelectAll";
			this.buttonSelectAll.Size = new System.Drawing.Size(100, 25);
			this.buttonSelectAll.TabIndex = 3;
			this.buttonSelectAll.Text = "Select All";
			this.buttonSelectAll.UseVisualStyleBackColor = true;
			this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
			// 
			// buttonDeselectAll
			// 
			this.buttonDeselectAll.Location = new System.Drawing.Point(118, 191);
			this.buttonDeselectAll.Name = "buttonDeselectAll";
			this.buttonDeselectAll.Size = new System.Drawing.Size(100, 25);
			this.buttonDeselectAll.TabIndex = 4;
			this.buttonDeselectAll.Text = "Deselect All";
			this.buttonDeselectAll.UseVisualStyleBackColor = true;
			this.buttonDeselectAll.Click += new System.EventHandler(this.buttonDeselectAll_Click);
			// 
			// ScaleSelect
			// 
			this.AcceptButton = this.buttonOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(664, 223);
			this.Controls.Add(this.buttonDeselectAll);
			this.Controls.Add(this.buttonSelectAll);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ScaleSelect";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Scale Select";
			this.Load += new System.EventHandler(this.ScaleSelect_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
