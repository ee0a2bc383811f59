using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Prinemex.WebService.WCF.Hosting.IIS.PlugIns
{
  /// <summary>
  /// Provides methods to access the PlugIn path and to get the PlugIn assemblies
  /// </summary>
  public class PlugInAssembliesResolver
  {
    /// <summary>
    /// Static cache shared by every caller in the process; it is filled on the first call that
    /// finds at least one assembly.
    /// </summary>
    private static ICollection<Assembly> PlugInAssemblies;

    /// <summary>
    /// Retrieves a collection of currently registered plug-in-assemblies.
    /// </summary>
    /// <returns>A collection plug-in-assemblies</returns>
    /// <remarks>Assemblies are being loaded from the path configured in the web.config.</remarks>
    public static ICollection<Assembly> GetPlugInAssemblies()
    {
      // An empty list counts as not loaded, so a call that found nothing scans the folder again
      // next time.
      if (PlugInAssemblies != null && PlugInAssemblies.Count > 0)
      {
        return PlugInAssemblies;
      }
      PlugInAssemblies = new List<Assembly>();
      var configuredPath = GetPlugInPath();
      if (string.IsNullOrEmpty(configuredPath)) return PlugInAssemblies;
      var plugInPath = new DirectoryInfo(configuredPath);
      if (!plugInPath.Exists) return PlugInAssemblies;
      // AllDirectories makes subfolders of the plug-in path count too.
      FileInfo[] dllFiles = plugInPath.GetFiles("*.dll", SearchOption.AllDirectories);
      if (dllFiles == null || dllFiles.Length == 0) return PlugInAssemblies;
      foreach (var file in dllFiles)
      {
          Assembly assembly;
          try
          {
            // Native DLLs (BadImageFormatException) and files that cannot be loaded are skipped
            // without logging; any other exception reaches the caller.
            assembly = Assembly.LoadFrom(file.FullName);
          }
          catch (BadImageFormatException)
          {
            continue;
          }
          catch (FileLoadException)
          {
            continue;
          }
        if (assembly != null) PlugInAssemblies.Add(assembly);
      }
      return PlugInAssemblies;
    }

    /// <summary>
    /// Gets the PlugIn path.
    /// </summary>
    /// <returns>string, containing the current PlugIn path configuration</returns>
    public static string GetPlugInPath()
    {
        string path = ServiceInitialization.WCFServiceConfiguration.PlugInPath;
        if (string.IsNullOrEmpty(path)) return string.Empty;
        // Only "~"-relative paths are mapped under the application root; anything else is used as
        // written.
        if (path.StartsWith("~")) return Utils.MapPath(path);
        return path;
    }
  }
}
