/*
 * Finds an implementation of a requested extension interface among the assemblies in the
 * extensions folder named by ServiceContext. GetServiceExtension asks GetAllExtensionAssemblies
 * for them. That method loads every *.dll below the folder once and keeps the result in a list
 * that later calls reuse. GetServiceExtension then scans the assemblies in order and instantiates
 * the first non-abstract type that implements T. A missing folder, no match and a failed
 * instantiation all give null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.Extensions;
using Prinemex.WebService.Logging;

namespace Prinemex.WebService.Impl.Extensions
{
    public class FileSystemServiceExtensionLoader : IServiceExtensionLoader
    {
        private readonly ILogging logger;
        /// <summary>
        /// Filled once under lockingObject and never cleared, so this instance does not pick up
        /// files added later; UnityConfig registers the loader as a container singleton, so the
        /// list lives as long as the container.
        /// </summary>
        private readonly List<Assembly> extensionAssemblies;
        private readonly object lockingObject = new object();

        public FileSystemServiceExtensionLoader(ILogging logger)
        {
            if (logger == null)
            {
                throw new ArgumentNullException("logger");
            }

            this.logger = logger;
            this.extensionAssemblies = new List<Assembly>();
        }

        public async Task<T> GetServiceExtension<T>()
            where T : class,
            IServiceExtension
        {
            this.logger.Write($"Try to get the service extension for the type '{typeof(T).FullName}'.");

            var extensionsRootDirectoryInfo = new DirectoryInfo(this.GetExtensionsRootPath());

            // The folder is checked on every call, before the cached list is used, so removing it
            // makes later calls return null.
            if (!extensionsRootDirectoryInfo.Exists)
            {
                return null;
            }

            //// Look for the first type that derived from the T type and return a new instance of this type.
            var extensionAssemblyEnumerable = await this.GetAllExtensionAssemblies(extensionsRootDirectoryInfo);

            if (extensionAssemblyEnumerable == null)
            {
                return null;
            }

            foreach (Assembly extensionAssembly in extensionAssemblyEnumerable)
            {
                // GetInterfaces lists every interface a type implements, including ones inherited
                // from base types, so T is found only when it is an interface type.
                var implementerTypeEnumerable =
                    from type in extensionAssembly.GetTypes()
                    where !type.IsAbstract && type.GetInterfaces().Contains(typeof(T))
                    select type;

                if (implementerTypeEnumerable != null)
                {
                    Type implementerType = implementerTypeEnumerable.FirstOrDefault();

                    if (implementerType != null)
                    {
                        T instance = null;

                        try 
                        {
                            // The type needs a public parameterless constructor. The first
                            // matching type ends the whole search, so if creating it throws, the
                            // error is logged and null is returned without trying later types or
                            // assemblies.
                            return Activator.CreateInstance(implementerType) as T;
                        }
                        catch (Exception ex)
                        {
                            this.logger.WriteError(ex);
                        }

                        return instance;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Always hands back an already completed task, so the await in GetServiceExtension
        /// finishes synchronously.
        /// </summary>
        protected Task<IEnumerable<Assembly>> GetAllExtensionAssemblies(DirectoryInfo extensionsRootDirectoryInfo)
        {
            if (extensionsRootDirectoryInfo == null)
            {
                throw new ArgumentNullException("extensionsRootDirectoryInfo");
            }

            // Unlocked fast path; the count is checked again inside the lock, so a caller that
            // waited on the lock reuses what the first caller loaded.
            if (this.extensionAssemblies.Count > 0)
            {
                return Task.FromResult<IEnumerable<Assembly>>(this.extensionAssemblies);
            }

            lock (this.lockingObject)
            {
                if (this.extensionAssemblies.Count > 0)
                {
                    return Task.FromResult<IEnumerable<Assembly>>(this.extensionAssemblies);
                }

                var loadedAssemblies = new List<Assembly>();
                // AllDirectories includes subfolders, so both root\A\x.dll and root\B\C\y.dll are
                // loaded.
                var fileInfoArray = extensionsRootDirectoryInfo.GetFiles("*.dll", SearchOption.AllDirectories);

                if (fileInfoArray != null
                    && fileInfoArray.Length > 0)
                {
                    foreach (var fileInfo in fileInfoArray)
                    {
                        // A file that fails to load is logged and skipped, and the remaining files
                        // still load.
                        try 
                        {
                            Assembly extensionAssembly = Assembly.LoadFrom(fileInfo.FullName);

                            if (extensionAssembly != null)
                            {
                                loadedAssemblies.Add(extensionAssembly);
                            }
                        }
                        catch (Exception ex)
                        {
                            this.logger.WriteError(ex);
                        }
                    }
                }

                // If no assembly could be loaded, the list stays empty and the next call scans the
                // folder again.
                this.extensionAssemblies.AddRange(loadedAssemblies);
				return Task.FromResult<IEnumerable<Assembly>>(this.extensionAssemblies);
            }
        }

        protected string GetExtensionsRootPath()
        {
            return ServiceContext.ExtensionsRootPath;
        }
    }
}
