/*
 * Writes each of seven session option types into the session options header of one database and
 * reads it back through a separate connection. Every type first gets the same set of common
 * settings, with non-default values, and some fields of its own. The read-back object must have
 * the same exact type and title, and serializing it again must give what the original serializes
 * to. The namespace filter and the null DetachTimeout are also checked field by field. Every
 * iteration writes over the header left by the previous one, and the file is deleted in finally.
 */
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Session;
using WelvoTec.Foundation.Session.Filtering;

namespace WelvoTec.Tests.Session;

public class SessionOptionsTests
{
    /// <summary>
    /// Each type's own fields get non-default values, including the null ServiceTimeout, so the
    /// serialized comparison covers them as well.
    /// </summary>
    private static IEnumerable<ProfilerSessionOptions> AllSessionTypes()
    {
        var attach = new AttachToProcessSessionOptions { AttachTimeout = TimeSpan.FromSeconds(7) };
        attach.ProcessIds.Add(42);
        var executable = new ExecutableSessionOptions { ExecutablePath = "app.exe", Arguments = "-x", WorkingDirectory = "work" };
        executable.EnvironmentVariables["A"] = "1";
        var iis = new IISSessionOptions { BrowserUrl = "http://localhost/", ServiceTimeout = TimeSpan.FromMinutes(2) };
        iis.ProfiledItems.Add(new IISApplicationSelector("Default Web Site", ["/", "/app"]));
        var iis10 = new IIS10SessionOptions { CanonicalBrowserName = "firefox" };
        iis10.ProfiledItems.Add(new IISApplicationSelector("Site", ["/"]));
        return
        [
            attach,
            executable,
            new AspNetCoreSessionOptions { ExecutablePath = "web.dll", Environment = "Development", ApplicationUrls = "http://localhost:5000", BrowserUrl = "http://localhost:5000/" },
            new IISExpressSessionOptions { InstallDirectory = "iisexpress", SiteName = "Site", IISExpressSessionFlags = IISExpressSessionFlags.StopRunningWorkersBeforeStart, Environment = "Staging" },
            new ServiceSessionOptions { ServiceName = "svc", Arguments = "a b", ServiceTimeout = null },
            iis,
            iis10,
        ];
    }

    [Fact]
    public void EverySessionType_RoundTripsThroughTheDatabaseHeaders()
    {
        string path = Path.Combine(Path.GetTempPath(), $"welvotec-{Guid.NewGuid():N}.wtp");
        try
        {
            var database = ProfilerDatabase.Create(path);
            // The same file serves every type. Each write replaces the header, and the read just
            // after it checks that value.
            foreach (var options in AllSessionTypes())
            {
                // Settings shared by all the types, set to values that differ from their defaults.
                options.ProfilingMode = ProfilingMode.Sampling;
                options.ProfiledMethods = MethodFilter.Custom;
                options.ProfilingLevel = ProfilingLevel.Method;
                options.ProfilingFlags = ProfilingFlags.DisableInlining | ProfilingFlags.ProfileChildProcesses;
                options.SnapshotInterval = PreciseTimeSpan.FromSeconds(0.5);
                options.DetachTimeout = null;
                options.ProfilingFilters.Add(new NamespaceFilter("MyApp.Core", recursive: false, ProfilingLevel.Line));
                options.SymbolSearchDirectories.Add("symbols");

                // The header is set and committed on one connection. The next block reads it on a
                // new one, so the values come back from the file.
                using (var connection = database.OpenConnection())
                using (var transaction = connection.BeginTransaction(LockMode.Write))
                {
                    connection.Headers.SessionOptions = options;
                    transaction.Commit();
                }

                using (var connection = database.OpenConnection())
                {
                    var read = connection.Headers.SessionOptions;
                    // IsType compares the exact runtime type, so a type read back as another
                    // option type fails even if it derives from it.
                    Assert.IsType(options.GetType(), read);
                    Assert.Equal(options.Title, read.Title);
                    // Every field the message carries comes back: serialized again, it is the same.
                    Assert.Equal(options.Serialize(), read.Serialize());
                    var filter = Assert.IsType<NamespaceFilter>(Assert.Single(read.ProfilingFilters));
                    Assert.Equal(("MyApp.Core", false, ProfilingLevel.Line), (filter.Namespace, filter.Recursive, filter.Level));
                    // DetachTimeout was set to null above. A reader that gave back a default value
                    // instead would fail here.
                    Assert.Null(read.DetachTimeout);
                }
            }
        }
        finally
        {
            // Runs even when an assertion fails, so no temporary file is left behind.
            ProfilerDatabase.Delete(path);
        }
    }
}
