/*
 * Runs one command-line word through a small always-on-top status form. The word can start or stop
 * a Windows service, change a service's start mode through WMI, or do both, and then the process
 * ends. The argument constructor does all the work: it picks a case, sets the label text, calls
 * the static helpers in order, waits a second and exits. The controller helpers show the message
 * of each controller error they catch, and the start-mode helper swallows its failures.
 */
using System;
using System.ComponentModel;
using System.Management;
using System.ServiceProcess;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Threading;

namespace ServiceManagerEx
{
	public class ServiceManager : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shows the step currently being carried out.
		/// </summary>
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ServiceManager()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// The argument is matched exactly and case-sensitively. In the combined forms such as
		/// "stop,manual", the start or stop runs before the start-mode change.
		/// </summary>
		public ServiceManager(string argument)
		{
			InitializeComponent();
			switch(argument)
			{
				case @"start":
				{
					this.label1.Text = "Starting GarreriaPro...";
					StartGarreriaService();
					break;
				}
				case @"stop":
				{
					this.label1.Text = "Stopping GarreriaPro...";
					StopService();
					break;
				}

				case @"manual":
				{
					this.label1.Text = "Setting the service to manual mode...";
					ChangeServiceStartMode("GarreriaPro",ServiceStartMode.Manual);
					break;
				}
				case @"automatic":
				{
					this.label1.Text= "Setting the service to automatic mode...";
					ChangeServiceStartMode("GarreriaPro",ServiceStartMode.Automatic);
					break;
				}
				case @"start,manual":
				{
					this.label1.Text= "Starting GarreriaPro...";
					StartGarreriaService();
					// DoEvents processes pending window messages between the two steps, so the
					// label update can be handled before the next call.
					Application.DoEvents();
					this.label1.Text = "Setting the service to manual mode...";
					ChangeServiceStartMode("GarreriaPro",ServiceStartMode.Manual);
					Application.DoEvents();
					break;
				}
				case @"start,automatic":
				{
					this.label1.Text= "Starting GarreriaPro...";
					StartGarreriaService();
					Application.DoEvents();
					this.label1.Text = "Setting the service to automatic mode...";
					ChangeServiceStartMode("GarreriaPro",ServiceStartMode.Automatic);
					Application.DoEvents();
					break;
				}
				case @"stop,manual":
				{
					this.label1.Text= "Stopping GarreriaPro...";
					StopService();
					Application.DoEvents();
					this.label1.Text = "Setting the service to manual mode...";
					ChangeServiceStartMode("GarreriaPro",ServiceStartMode.Manual);
					Application.DoEvents();
					break;
				}
				case @"stop,automatic":
				{
					this.label1.Text= "Stopping GarreriaPro...";
					StopService();
					Application.DoEvents();
					this.label1.Text = "Setting the service to automatic mode...";
					ChangeServiceStartMode("GarreriaPro",ServiceStartMode.Automatic);
					Application.DoEvents();
					break;
				}

				// An unrecognised argument clears the label, performs no action and still falls
				// through to the exit below.
				default: //unknown arg
				{
					this.label1.Text = "";
					break;
				}
			}
			// After a one-second pause, Environment.Exit ends the process with code -1 on every
			// path, so this constructor never returns to its caller.
			System.Threading.Thread.Sleep(1000);
			System.Environment.Exit(-1);
		}

		private static void StopService()
		{
			try
			{
				// Stop is requested only when the status reads Running, so stopped or pending
				// services are left alone. The call does not wait for the Stopped state.
				ServiceController sc = new ServiceController(@"ftspro");
				if(sc.Status == ServiceControllerStatus.Running)
				{
					sc.Stop();
				}
			}
			catch (Win32Exception win32exp)
			{
				MessageBox.Show(win32exp.Message);
			}
			catch (FileNotFoundException filenotfound)
			{
				MessageBox.Show(filenotfound.Message);
			}
			catch (InvalidOperationException invalidoperational)
			{
				MessageBox.Show(invalidoperational.Message);
			}
			// Runs whether or not the stop succeeded.
			Application.Exit();
		}

		private static void StartGarreriaService()
		{
			try
			{
				ServiceController sc = new ServiceController(@"ftspro");
				// Start is requested only from Stopped or Paused; Running or pending states are
				// skipped. The final bare catch silently drops any other exception.
				if(sc.Status == ServiceControllerStatus.Stopped || sc.Status == ServiceControllerStatus.Paused)
				{
					sc.Start();
				}
			}
			catch (Win32Exception win32exp)
			{
				MessageBox.Show(win32exp.Message);
			}
			catch (FileNotFoundException filenotfound)
			{
				MessageBox.Show(filenotfound.Message);
			}
			catch (InvalidOperationException invalidoperational)
			{
				MessageBox.Show(invalidoperational.Message);
			}
			catch
			{
			}
			Application.Exit();
		}

		public static void ChangeServiceStartMode(string serviceName,ServiceStartMode serviceStartMode)
		{
			// Holds the single argument that WMI ChangeStartMode takes. Modes other than the three
			// handled below leave it null.
			object[] objArgs = new object[1];
			
			switch(serviceStartMode)
			{
				case ServiceStartMode.Manual:
					objArgs[0] ="Manual";
					break;
				case ServiceStartMode.Automatic:
					objArgs[0] ="Automatic";
					break;
				case ServiceStartMode.Disabled:
					objArgs[0] ="Disabled";
					break;
				default:
					break;
			}
			try
			{
				// Escapes the name for a WQL string literal. Backslashes are doubled first, then
				// quotes are escaped, so a'b becomes a\'b. Reversing the order would double the
				// backslash just added. A null name becomes empty.
				string escapedName = (serviceName ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
				string sqlQuery = @"select * from Win32_Service where name = '"+escapedName+"'";
				ManagementObjectSearcher objSearcher = new ManagementObjectSearcher(sqlQuery);
				// Every matching Win32_Service object gets the call, and no match means nothing
				// happens. InvokeMethod's return value is ignored, and the empty catch hides any
				// failure.
				foreach ( ManagementObject obj in objSearcher.Get() )
				{
					//Sets the start mode as provided.
					obj.InvokeMethod("ChangeStartMode",objArgs); 
				}
			}
			catch
			{
			}
			Application.Exit();
		}
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose, not from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 17);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(219, 33);
			this.label1.TabIndex = 0;
			this.label1.Text = "Starting GarreriaPro...";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ServiceManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(243, 68);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Location = new System.Drawing.Point(200, 200);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ServiceManager";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
