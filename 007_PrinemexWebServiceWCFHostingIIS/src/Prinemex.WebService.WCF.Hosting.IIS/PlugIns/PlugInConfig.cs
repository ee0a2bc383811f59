/*
 * Loads plug-in assemblies at startup and lets them extend the service in two steps. First, each
 * plug-in's service registrations are added to the Unity container. Then each plug-in's mapping
 * configurations are added to the shared mapper configuration. The plug-in path, the logger and
 * the mapping manager all come from the static ServiceInitialization, so those members must be set
 * before ConfigurePlugIns is called. Failures are written both to the service log and to the
 * Windows event log. Only a load failure that names Prinemex.Interop is rethrown; every other
 * failure is swallowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Unity;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Logging.Impl;
using Prinemex.WebService.PlugIns;

namespace Prinemex.WebService.WCF.Hosting.IIS.PlugIns
{
    public class PlugInConfig
    {
        public static void ConfigurePlugIns(IUnityContainer container)
        {
            // Plug-ins register into the container passed in here, which is the container the
            // caller resolves services from.
            LoadPlugIns(container);
        }

        /// <summary>
        /// Load and config every found WebService PlugIn-Assembly
        /// </summary>
        private static void LoadPlugIns(IUnityContainer container)
        {
            // Both steps run inside a single try, so an exception that escapes step 1 means step 2
            // never runs.
            try
            {
                // Log the configured PlugIn folder.
                var folderPath = ServiceInitialization.WCFServiceConfiguration.PlugInPath;
                // The path is only logged here; GetPlugInAssemblies takes no arguments and finds
                // the assemblies on its own.
                ServiceInitialization.Logger.Write(string.Format("Use PlugIn-Path: {0}", folderPath), LogLevel.Informational);

                //Load PlugIn assemblies
                var plugInAssemblies = PlugInAssembliesResolver.GetPlugInAssemblies();

                ServiceInitialization.Logger.Write("Setup PlugIn Service Registrations...", LogLevel.Informational);
                // Registrations must run before the mappings; the two steps repeat the same type
                // scan over the same assemblies.
                SetupServiceRegistrations(container, plugInAssemblies);

                ServiceInitialization.Logger.Write("Setup AutoMapper PlugIn Mapping Configurations...", LogLevel.Informational);
                SetupMappingConfigurations(ServiceInitialization.MappingManager, plugInAssemblies);
            }
            catch (System.Reflection.ReflectionTypeLoadException tlEx)
            {
                if (tlEx.LoaderExceptions != null)
                {
                    foreach (var loadEx in tlEx.LoaderExceptions)
                    {
                        // The check lowercases the message, and both substrings must appear. The
                        // first matching entry rethrows out of ConfigurePlugIns.
                        if (loadEx.Message.ToLower().Contains("could not load file or assembly") && loadEx.Message.ToLower().Contains("prinemex.interop"))
                        {
                            ServiceInitialization.Logger.Write("Missing Prinemex.Interop! Are you missing an installation of the prinemex-connectivity component?", LogLevel.Error);
                            WindowsEventLogger.WriteEventLog("Missing Prinemex.Interop! Are you missing an installation of the prinemex-connectivity component?", System.Diagnostics.EventLogEntryType.Error);
                            throw tlEx;
                        }
                    }
                }
                // Any other type-load failure is only logged, and ConfigurePlugIns returns
                // normally without the plug-ins.
                ServiceInitialization.Logger.Write("Can not load prinemex Web Service WCF-PlugIns: " + tlEx.Message, LogLevel.Warning);
                WindowsEventLogger.WriteEventLog("Can not load prinemex Web Service WCF-PlugIns: " + tlEx.Message, System.Diagnostics.EventLogEntryType.Error);
            }
            catch (Exception exc)
            {
                ServiceInitialization.Logger.Write("Can not load prinemex Web Service WCF-PlugIns: " + exc.Message, LogLevel.Warning);
                WindowsEventLogger.WriteEventLog("Can not load prinemex Web Service WCF-PlugIns: " + exc.Message, System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// 1st Step
        /// 
        /// Search in every given assembly for IServiceRegistrator 
        /// and execute the RegisterServices - method for every found type
        /// </summary>
        /// <param name="container"></param>
        /// <param name="plugInAssemblies"></param>
        private static void SetupServiceRegistrations(IUnityContainer container, ICollection<Assembly> plugInAssemblies)
        {
            foreach (Assembly asm in plugInAssemblies)
            {
                // GetInterfaces also lists inherited interfaces, so subclasses of a registrator
                // are picked up too. If GetTypes throws, it does so outside the per-type try and
                // aborts the whole step.
                foreach (Type type in asm.GetTypes().Where(type => !type.IsAbstract && type.GetInterfaces().Contains(typeof(IServiceRegistrator))))
                {
                    // Each type gets its own try, so one failing plug-in type does not stop the
                    // rest. CreateInstance needs a public parameterless constructor; without one,
                    // the exception is caught here.
                    try
                    {
                        //try to create an instance
                        IServiceRegistrator plugInTypeInstance = (IServiceRegistrator)Activator.CreateInstance(type);
                        if (plugInTypeInstance is IServiceRegistrator)
                        {
                            ServiceInitialization.Logger.Write(
                                string.Format("Call IServiceRegistration.RegisterTypes() for PlugIn-Type: '{0}'...", type.FullName),
                                LogLevel.Informational);
                            plugInTypeInstance.RegisterServices(container);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The message names the assembly, not the failing type, so several entries
                        // can name the same assembly.
                        ServiceInitialization.Logger.Write(
                             string.Format("Service registrations of PlugIn-Assembly '{0}' can not be processed: {1}",
                             asm.FullName, ex.Message
                            ), LogLevel.Warning);
                        WindowsEventLogger.WriteEventLog(string.Format("Service registrations of PlugIn-Assembly '{0}' can not be processed: {1}", asm.FullName, ex.Message), System.Diagnostics.EventLogEntryType.Error);
                    }
                }
            }
        }

        /// <summary>
        /// 2nd Step
        /// 
        /// Search in every given assembly for IMappingConfiguration 
        /// and execute the ConfigureMapping - method for every found type
        /// </summary>
        /// <param name="mappingManager"></param>
        /// <param name="plugInAssemblies"></param>
        private static void SetupMappingConfigurations(Mapping.IMappingManager mappingManager, ICollection<Assembly> plugInAssemblies)
        {
            foreach (Assembly asm in plugInAssemblies)
            {
                // Same filter as step 1, applied to IMappingConfiguration.
                foreach (Type type in asm.GetTypes().Where(type => !type.IsAbstract && type.GetInterfaces().Contains(typeof(IMappingConfiguration))))
                {
                    try
                    {
                        IMappingConfiguration plugInTypeInstance = (IMappingConfiguration)Activator.CreateInstance(type);
                        if (plugInTypeInstance is IMappingConfiguration)
                        {
                            ServiceInitialization.Logger.Write(
                                string.Format("Call IMappingConfiguration.ConfigureMappings() for PlugIn-Type: '{0}'...", type.FullName),
                                LogLevel.Informational);
                            // Every plug-in changes the same MapperConfig of the shared mapping
                            // manager, in the order the types are found.
                            plugInTypeInstance.ConfigureMappings(mappingManager.MapperConfig);
                        }
                    }
                    catch (Exception ex)
                    {
                        ServiceInitialization.Logger.Write(
                            string.Format("Mapping configurations of PlugIn-Assembly '{0}' can not be processed: {1}",
                            asm.FullName, ex.Message
                            ), LogLevel.Warning);
                        WindowsEventLogger.WriteEventLog(string.Format("Mapping configurations of PlugIn-Assembly '{0}' can not be processed: {1}", asm.FullName, ex.Message), System.Diagnostics.EventLogEntryType.Error);
                    }
                }
            }
        }
    }
}
