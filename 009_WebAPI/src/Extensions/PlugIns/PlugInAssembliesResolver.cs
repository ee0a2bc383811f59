/*
 * Extends Web API's default assembly list with the DLLs found under a configured plug-in
 * directory, so types in those DLLs are visible to Web API alongside the application's own
 * assemblies. GetAssemblies merges the base list with GetPlugInAssemblies. GetPlugInAssemblies
 * resolves the directory through GetPlugInPath, loads each file with Assembly.LoadFrom and caches
 * a non-empty result in the PlugInAssemblies field. GetPlugInPath reads
 * Global.WebAPIConfiguration, so the resolver must not be used before Application_Start has
 * assigned that configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Http.Dispatcher;
using Prinemex.WebService.Configuration;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Logging.Impl;
using System.IO;

namespace Prinemex.WebService.WebAPI.PlugIns
{
   /// <summary>
   /// The class describes a plug in resolver for the prinemex DWS plug in assemblies.
   /// </summary>
   public class PlugInAssembliesResolver : DefaultAssembliesResolver
   {
      #region Fields

      /// <summary>
      /// The PlugIn assemblies.
      /// </summary>
      private ICollection<Assembly> PlugInAssemblies;

      #endregion

      #region DefaultAssembliesResolver implementation

      /// <summary>
      /// Gets the collection of assemblies to load.
      /// </summary>
      /// <returns>The collection of assemblies to load.</returns>
      public override ICollection<Assembly> GetAssemblies()
      {
         // The base assemblies come first and the plug-in assemblies are appended after them.
         List<Assembly> rval = new List<Assembly>();
         rval.AddRange(base.GetAssemblies().ToList());

         var plugInAssemblies = this.GetPlugInAssemblies();

         rval.AddRange(plugInAssemblies);

         // Distinct drops an assembly that appears in both lists, so it is reported only once.
         return rval.Distinct().ToList();
      }

      #endregion //DefaultAssembliesResolver implementation

      #region Overrdied Methods

      /// <summary>
      /// Gets the plug in assemblies.
      /// </summary>
      /// <returns>The collection of PlugIn assemblies.</returns>
      public ICollection<Assembly> GetPlugInAssemblies()
      {
         // The cache is only reused when it holds at least one assembly. An empty result is never
         // cached, so a missing or empty plug-in directory is checked again on every call.
         if (this.PlugInAssemblies != null && 
             this.PlugInAssemblies.Count > 0)
         {
            return this.PlugInAssemblies;
         }

         this.PlugInAssemblies = new List<Assembly>();
         string plugInPath = this.GetPlugInPath();
         if (string.IsNullOrEmpty(plugInPath))
         {
            return this.PlugInAssemblies;
         }

         DirectoryInfo directoryInfo = new DirectoryInfo(plugInPath);
         if (!directoryInfo.Exists)
         {
            return this.PlugInAssemblies;
         }

         // AllDirectories makes the search recursive, so DLLs in nested subfolders of the plug-in
         // path are loaded too.
         var fileInfos = directoryInfo.GetFiles("*.dll", SearchOption.AllDirectories);
         if (fileInfos == null ||
             fileInfos.Length == 0)
         {
            return this.PlugInAssemblies;
         }

         foreach (var fileInfo in fileInfos)
         {
            Assembly assembly;
            try
            {
               // A file that fails to load is logged and skipped, so one bad DLL does not stop the
               // others from loading.
               assembly = Assembly.LoadFrom(fileInfo.FullName);
            }
            catch (Exception ex)
            {
               Global.Logger.WriteError(ex);
               continue;
            }

            if (assembly != null)
            {
               this.PlugInAssemblies.Add(assembly);
            }
         }

         return this.PlugInAssemblies;
      }

      /// <summary>
      /// Gets the plug in path.
      /// </summary>
      /// <returns>The plug in path.</returns>
      public string GetPlugInPath()
      {
         // A path starting with "~" is passed to Common.Utils.MapPath. Any other value is returned
         // unchanged, and a missing value becomes an empty string, which makes GetPlugInAssemblies
         // return an empty list.
         var plugInPath = Global.WebAPIConfiguration.PlugInPath;

         if (string.IsNullOrEmpty(plugInPath))
         {
            return string.Empty;
         }

         if (plugInPath.StartsWith("~"))
         {
            return Common.Utils.MapPath(plugInPath);
         }

         return plugInPath;
      }

      #endregion // Overrdied methods
   }
}
