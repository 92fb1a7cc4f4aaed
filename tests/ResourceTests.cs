/*
 * Collects every key the non-test C# sources read and checks that the DataManagerResources
 * resource set gives a non-empty text for each. The keys are the quoted literals inside
 * GetNlsString calls, the Description attribute texts in PRIDERIXTypeCastingData.cs and one key
 * added by hand.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using Xunit;

public class ResourceTests
{
    /// <summary>
    /// Two folders above the folder of the test assembly.
    /// </summary>
    internal static string RepositoryRoot =>
        Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new System.Uri(typeof(ResourceTests).Assembly.CodeBase).LocalPath), "..", ".."));

    [Fact]
    public void EveryKeyTheCodeReadsHasAText()
    {
        var resourceManager = new ResourceManager("DataManagerResources.ResourceDMP", Assembly.Load("DataManagerResources"));
        var sources = Directory.GetFiles(RepositoryRoot, "*.cs", SearchOption.AllDirectories)
            .Where(f => !f.StartsWith(Path.Combine(RepositoryRoot, "tests"))).ToList();
        // Matches a GetNlsString call whose arguments nest parentheses up to two levels deep.
        // Group 1 holds the argument text, and every quoted literal in it counts as a key, so
        // GetNlsString(a ? "x" : "y") yields both x and y.
        var call = new Regex(@"GetNlsString\s*\(((?:[^()]|\((?:[^()]|\([^()]*\))*\))*)\)");
        var keys = sources.SelectMany(f => call.Matches(File.ReadAllText(f)).Cast<Match>())
            .SelectMany(m => Regex.Matches(m.Groups[1].Value, "\"([^\"]+)\"").Cast<Match>().Select(l => l.Groups[1].Value))
            .Concat(sources.Where(f => f.EndsWith("PRIDERIXTypeCastingData.cs"))
                .SelectMany(f => Regex.Matches(File.ReadAllText(f), @"\[Description\(""([^""]+)""\)\]").Cast<Match>().Select(m => m.Groups[1].Value)))
            .Concat(new[] { "entered_commit" })
            .Distinct().ToList();

        // With a wrong root no sources would be found, and the empty key list would pass the next
        // assertion without checking anything.
        Assert.True(keys.Count > 600);
        Assert.Empty(keys.Where(k => string.IsNullOrEmpty(resourceManager.GetString(k))));
        Assert.Equal("Cannot run multiple instances of DataManagerPro.", resourceManager.GetString("cannot_run_multiple_instance_of_datamanagerpro"));
    }
}
