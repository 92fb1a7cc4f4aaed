/*
 * Checks helpers from DataManagerPro_Utility: date parsing that does not depend on the current
 * culture, the enum-description and null-character extensions, and the recorder version check. The
 * version check runs against a one-request HTTP server on loopback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using DataManagerPro_Utility;
using DataManagerPro_Utility.Classes;
using Xunit;

public class UtilityTests
{
    /// <summary>
    /// One member has a Description attribute and one has none, so both paths of GetDescription are
    /// covered.
    /// </summary>
    enum Sample { [Description("Described value")] Described, Plain }

    [Fact]
    public void ParsesAMonthNameDateThroughTheMonthTableAndOtherPatternsDirectly()
    {
        // The invariant format is read-only, so it is cloned before a month-name pattern is set.
        var format = (DateTimeFormatInfo)CultureInfo.InvariantCulture.DateTimeFormat.Clone();
        format.ShortDatePattern = "dd/MMM/yy";
        // The table maps "Gen" to "Jan", so "05/Gen/21 10:11:12" parses as 5 January 2021.
        CultureSupport.GlobalMonthsList = new Dictionary<string, string> { { "Gen", "Jan" } };
        Assert.Equal(new DateTime(2021, 1, 5, 10, 11, 12), CultureSupport.ParseDateTimeIrrespectiveToCulture("05/Gen/21 10:11:12", format));

        // Under the invariant month-first pattern, "03/04/2021" is 4 March.
        Assert.Equal(new DateTime(2021, 3, 4), CultureSupport.ParseDateTimeIrrespectiveToCulture("03/04/2021", CultureInfo.InvariantCulture.DateTimeFormat));
    }

    [Fact]
    public void DescriptionAndNullCharacterHelpersWorkAsExtensions()
    {
        Assert.Equal("Described value", Sample.Described.GetDescription());
        Assert.Equal("Plain", Sample.Plain.GetDescription());
        // Everything from the first null onward is dropped, so "AB\0C\0" becomes "AB".
        Assert.Equal("AB", "AB\0C\0".RemoveNullCharacters());
        Assert.Equal("ABC", UtilityMethods.RemoveNullCharacters("ABC"));
    }

    /// <summary>Serves the recorder's status page once on loopback with the given status line and body.</summary>
    static string ServeStatusPage(string status, string body)
    {
        // Port 0 lets the system pick a free port.
        var server = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        server.Start();
        new Thread(() =>
        {
            using (var client = server.AcceptTcpClient())
            {
                var stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.ASCII);
                Assert.StartsWith("GET /dravevio_isapi.dll?cmd=instrument_status ", reader.ReadLine());
                // Skips the request headers up to the blank line.
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                // The body is ASCII, so its length in characters equals its Content-Length in
                // bytes.
                byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
                stream.Write(reply, 0, reply.Length);
            }
            server.Stop();
        }) { IsBackground = true }.Start();
        return "127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port;
    }

    [Fact]
    public void ReadsTheRecorderMinorVersionOrItsErrorStatus()
    {
        string good = ServeStatusPage("200 OK", "{\"softwareRevisionFull\":\"PRX/REC/2.3.7\"}");
        // The revision "2.3.7" yields its minor part, 3.
        Assert.Equal(3, FTPWebServer.CheckForPRIDERIXRecorderSoftWareVersion(good));

        string missing = ServeStatusPage("404 Not Found", "");
        // A non-success reply returns its status code.
        Assert.Equal(404, FTPWebServer.CheckForPRIDERIXRecorderSoftWareVersion(missing));

        var closed = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        int port = ((IPEndPoint)closed.LocalEndpoint).Port;
        // Once stopped, nothing listens on the port, and the failed connection gives 0.
        closed.Stop();
        Assert.Equal(0, FTPWebServer.CheckForPRIDERIXRecorderSoftWareVersion("127.0.0.1:" + port));
    }
}
