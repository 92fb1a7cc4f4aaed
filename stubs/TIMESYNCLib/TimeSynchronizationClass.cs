// Stand-in for TIMESYNCLib, the COM library that sets a recorder's clock over the recorder's own
// protocol (the recorder is a device). DoSync sets no clock: it records the call as the line
// "DoSync <ip> <port> <user> <password>", appended to the file named by the environment variable
// TIMESYNCLIB_CALLS (or written to the console when it is unset), and answers 1, success. Calls
// from several threads at once are recorded one after the other.
using System;
using System.IO;

namespace TIMESYNCLib
{
    public class TimeSynchronizationClass
    {
        static readonly object Calls = new object();

        public void DoSync(string ip, short port, string user, string password, out int status)
        {
            string call = "DoSync " + ip + " " + port + " " + user + " " + password;
            string file = Environment.GetEnvironmentVariable("TIMESYNCLIB_CALLS");
            if (string.IsNullOrEmpty(file))
                Console.WriteLine(call);
            else
                lock (Calls)
                    File.AppendAllText(file, call + Environment.NewLine);
            status = 1;
        }
    }
}
