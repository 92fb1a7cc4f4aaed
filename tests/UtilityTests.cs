using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Net;
using System.Text;
using System.Threading;
using DataManagerPro_Utility;
using DataManagerPro_Utility.Classes;
using Xunit;

public class UtilityTests
{
    enum Sample { [Description("Described value")] Described, Plain }

    [Fact]
    public void ParsesAMonthNameDateThroughTheMonthTableAndOtherPatternsDirectly()
    {
        var format = (DateTimeFormatInfo)CultureInfo.InvariantCulture.DateTimeFormat.Clone();
        format.ShortDatePattern = "dd/MMM/yy";
        // A static table, so it stays set for later callers. "Gen" is swapped for "Jan" before
        // parsing, giving 5 January 2021.
        CultureSupport.GlobalMonthsList = new Dictionary<string, string> { { "Gen", "Jan" } };
        Assert.Equal(new DateTime(2021, 1, 5, 10, 11, 12), CultureSupport.ParseDateTimeIrrespectiveToCulture("05/Gen/21 10:11:12", format));

        // Without a month name the pattern is used directly. The invariant culture reads month
        // first, so "03/04/2021" is 4 March.
        Assert.Equal(new DateTime(2021, 3, 4), CultureSupport.ParseDateTimeIrrespectiveToCulture("03/04/2021", CultureInfo.InvariantCulture.DateTimeFormat));
    }

    [Fact]
    public void DescriptionAndNullCharacterHelpersWorkAsExtensions()
    {
        Assert.Equal("Described value", Sample.Described.GetDescription());
        Assert.Equal("Plain", Sample.Plain.GetDescription());
        // Cut at the first null character, so the "C" after it is dropped too.
        Assert.Equal("AB", "AB\0C\0".RemoveNullCharacters());
        Assert.Equal("ABC", UtilityMethods.RemoveNullCharacters("ABC"));
    }

    /// <summary>Serves the recorder's status page on loopback with the given status and body.</summary>
    static string ServeStatusPage(HttpStatusCode status, string body)
    {
        // Port 0 lets the system pick a free port. It is released at once and then handed to
        // HttpListener.
        var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            // Serves exactly one request and then stops, so each call needs its own
            // ServeStatusPage.
            var context = listener.GetContext();
            Assert.Equal("instrument_status", context.Request.QueryString["cmd"]);
            context.Response.StatusCode = (int)status;
            byte[] data = Encoding.UTF8.GetBytes(body);
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.Close();
            listener.Stop();
        }) { IsBackground = true }.Start();
        return "127.0.0.1:" + port;
    }

    [Fact]
    public void ReadsTheRecorderMinorVersionOrItsErrorStatus()
    {
        string good = ServeStatusPage(HttpStatusCode.OK, "{\"softwareRevisionFull\":\"PRX/REC/2.3.7\"}");
        // "2.3.7" yields 3, the middle number.
        Assert.Equal(3, FTPWebServer.CheckForPRIDERIXRecorderSoftWareVersion(good));

        string missing = ServeStatusPage(HttpStatusCode.NotFound, "");
        // A non-success response returns its status code.
        Assert.Equal(404, FTPWebServer.CheckForPRIDERIXRecorderSoftWareVersion(missing));

        var closed = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        int port = ((IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        // Nothing listens on the released port, so the connection fails and 0 is returned.
        Assert.Equal(0, FTPWebServer.CheckForPRIDERIXRecorderSoftWareVersion("127.0.0.1:" + port));
    }
}
