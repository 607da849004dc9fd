/*
 * Lets the default assembly load context find fixed versions of Microsoft.Web.Administration and
 * Microsoft.Web in the Windows global assembly cache. Once EnableResolving has hooked the
 * Resolving event, each failed load of one of those exact names is answered from a fixed file
 * path. The two Administration versions load into separate private contexts, so both can be
 * present in the process at once; Microsoft.Web loads into the context that raised the event.
 */
using System.Reflection;
using System.Runtime.Loader;

namespace WelvoTec.Foundation.Common;

public static class ProfilerAssemblies
{
    /// <summary>
    /// Guards resolvingEnabled so concurrent callers attach the handler only once.
    /// </summary>
    private static readonly object staticLock = new();

    private static readonly AssemblyLoadContext iisLoadContext = new SimpleAssemblyLoadContext();
    private static readonly AssemblyLoadContext iisExpressLoadContext = new SimpleAssemblyLoadContext();

    public static string IISAdministrationAssemblyPath { get; } = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.Windows),
        @"assembly\GAC_MSIL\Microsoft.Web.Administration\7.0.0.0__31bf3856ad364e35\Microsoft.Web.Administration.dll");
    public static string IISExpressAdministrationAssemblyPath { get; } = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.Windows),
        @"assembly\GAC_MSIL\Microsoft.Web.Administration\7.9.0.0__31bf3856ad364e35\Microsoft.Web.Administration.dll");
    public static string MicrosoftWebAssemblyPath { get; } = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.Windows),
        @"assembly\GAC_MSIL\Microsoft.Web\7.1.0.0__31bf3856ad364e35\Microsoft.Web.dll");

    private static bool resolvingEnabled;

    public static void EnableResolving()
    {
        lock (staticLock)
        {
            // Makes repeated calls harmless; without this flag each call would attach another
            // handler.
            if (!resolvingEnabled)
            {
                AssemblyLoadContext.Default.Resolving += DefaultAssemblyLoadContext_Resolving;
                resolvingEnabled = true;
            }
        }
    }

    /// <summary>
    /// Matches on the full name, so any other version, culture or key token falls through to null
    /// and the runtime moves on to other handlers or fails the load.
    /// </summary>
    static Assembly DefaultAssemblyLoadContext_Resolving(AssemblyLoadContext context, AssemblyName assemblyName)
    {
        if (assemblyName.FullName == "Microsoft.Web.Administration, Version=7.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35")
        {
            return iisLoadContext.LoadFromAssemblyPath(IISAdministrationAssemblyPath);
        }
        if (assemblyName.FullName == "Microsoft.Web.Administration, Version=7.9.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35")
        {
            return iisExpressLoadContext.LoadFromAssemblyPath(IISExpressAdministrationAssemblyPath);
        }
        if (assemblyName.FullName == "Microsoft.Web, Version=7.1.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35")
        {
            return context.LoadFromAssemblyPath(MicrosoftWebAssemblyPath);
        }
        return null;
    }

    /// <summary>
    /// Its Load returns null, so dependencies of assemblies loaded here fall back to the default
    /// context's resolution.
    /// </summary>
    private class SimpleAssemblyLoadContext : AssemblyLoadContext
    {
        protected override Assembly Load(AssemblyName assemblyName)
        {
            return null;
        }

    }

}
