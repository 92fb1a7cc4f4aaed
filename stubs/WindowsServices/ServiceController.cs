// Stand-in for the Windows service control manager behind System.ServiceProcess.ServiceController,
// for the one service here: GarreriaPro, named "ftspro" by the controller and "GarreriaPro" by WMI.
// It runs the service as the README does by hand: Start launches
// `mono mono-service.exe -d:<folder> -l:/tmp/GarreriaPro.lock GarreriaPro.exe` from the calling
// program's folder (bin/, beside GarreriaPro.exe), inheriting DISPLAY and MONO_IOMAP. The service is
// Running while the process named in that lock file lives (so one started by hand counts too) and
// Stopped otherwise; Stop sends it SIGTERM, on which mono-service runs OnStop and removes the lock.
// mono-service pauses and continues on SIGUSR1/SIGUSR2 only for a service with CanPauseAndContinue;
// GarreriaPro leaves it false, so Pause and Continue refuse, as the framework's do for such a service.
// The programs compile these files in rather than load an assembly: 001 and 012 start
// ServiceManagerEx by a path with backslashes, and Mono then probes the folder above bin/.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.ServiceProcess;

namespace WindowsServices
{
    internal class ServiceController : IDisposable
    {
        internal const string LockFile = "/tmp/GarreriaPro.lock";
        readonly string name;

        public ServiceController(string name)
        {
            this.name = name;
        }

        internal static bool IsGarreria(string name) =>
            string.Equals(name, "ftspro", StringComparison.OrdinalIgnoreCase) || string.Equals(name, "GarreriaPro", StringComparison.OrdinalIgnoreCase);

        /// <summary>The live service process's id from the lock file, or 0.</summary>
        int Pid()
        {
            if (!IsGarreria(name))
                throw new InvalidOperationException("Service " + name + " was not found on computer '.'.");
            try
            {
                return int.TryParse(File.ReadAllText(LockFile).Trim(), out int pid) && Directory.Exists("/proc/" + pid) ? pid : 0;
            }
            catch (IOException)
            {
                return 0;
            }
        }

        /// <summary>Read afresh each time, so Refresh has nothing to do.</summary>
        public ServiceControllerStatus Status => Pid() > 0 ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;

        public bool CanStop => Pid() > 0;

        public bool CanPauseAndContinue => false;

        public void Refresh()
        {
        }

        public void Start()
        {
            // A lock file left by a killed service would stop mono-service from starting.
            if (Pid() == 0)
                File.Delete(LockFile);
            // The program's own path, with the backslashes 001 and 012 may have started it by.
            string folder = Path.GetDirectoryName(typeof(ServiceController).Assembly.Location.Replace('\\', '/'));
            Process.Start(new ProcessStartInfo("mono", $"\"{Path.Combine(folder, "mono-service.exe")}\" \"-d:{folder}\" -l:{LockFile} GarreriaPro.exe") { UseShellExecute = false });
        }

        public void Stop()
        {
            int pid = Pid();
            if (pid == 0)
                throw new InvalidOperationException("Cannot stop " + name + " service on computer '.'.");
            kill(pid, 15);
        }

        public void Pause() => throw new InvalidOperationException("Cannot pause " + name + " service on computer '.'.");

        public void Continue() => throw new InvalidOperationException("Cannot resume " + name + " service on computer '.'.");

        public void Dispose()
        {
        }

        [DllImport("libc")]
        static extern int kill(int pid, int signal);
    }
}
