using System;
using System.Windows.Forms;

namespace ServiceManagerEx
{
	internal static class Program
	{
		/// <summary>
		/// Runs the one verb given on the command line (start, stop, manual, automatic or a pair).
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.Run(new ServiceManager(args.Length > 0 ? args[0] : ""));
		}
	}
}
