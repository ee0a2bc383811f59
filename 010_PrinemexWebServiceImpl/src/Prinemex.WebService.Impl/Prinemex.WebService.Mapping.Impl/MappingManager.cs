/*
 * Holds one AutoMapper configuration expression that callers add maps to through MapperConfig, and
 * builds mappers from it. The constructor allows null collections and has AutoMapper create
 * services through the Unity container. The first read of Mapper turns the expression into a
 * MapperConfiguration and caches it. Later reads reuse that cached configuration, so maps added
 * after the first read are not seen.
 */
using System;

using AutoMapper;
using AutoMapper.Configuration;

using Unity;

using Prinemex.WebService.Logging.Impl;

namespace Prinemex.WebService.Mapping.Impl
{
    /// <summary>
    /// Stellt Methoden für das AutoMapper Plugin bereit.
    /// </summary>
    public class MappingManager : IMappingManager
    {
        private readonly MapperConfigurationExpression _mapperConfig = new MapperConfigurationExpression();
        private MapperConfiguration _configuration = null;
        private readonly IUnityContainer _container = null;

        /// <summary>
        /// Neue Instanz vom MappingManager erzeugen und das AutoMapper Plugin initialisieren.
        /// </summary>
        /// <param name="container">Unity container</param>
        public MappingManager(IUnityContainer container)
        {
            _container = container;

            var cfg = _mapperConfig;
            {
                cfg.AllowNullCollections = true;
                // If the container throws, the exception is logged and null is returned. Any null
                // result is also logged at debug level, so a type that cannot be resolved yields
                // null instead of an exception.
                cfg.ConstructServicesUsing(t =>
                    {
                        object returnValue = null;
                        try
                        {
                            returnValue = _container.Resolve(t);
                        }
                        catch (Exception ex)
                        {
                            GlobalLog.Logger.WriteError(ex);
                            returnValue = null;
                        }

                        if (returnValue == null)
                        {
                            GlobalLog.Logger.Write(string.Format("MappingManager: The type {0} can not be created.", t), Logging.LogLevel.Debug);
                        }

                        return returnValue;
                    });
            }
        }

        /// <summary>
        /// MapperConfiguration von der eigenen Map-Konfiguration.
        /// </summary>
        public MapperConfigurationExpression MapperConfig
        {
            get { return _mapperConfig; }
        }

        /// <summary>
        /// Mapper mit der Konfiguration erzeugen.
        /// </summary>
        public IMapper Mapper
        {
            get
            {
                // The configuration is built once, on first read. Each call still creates a new
                // mapper from the cached configuration.
                if (_configuration == null)
                {
                    _configuration = new MapperConfiguration(_mapperConfig);
                }

                return _configuration.CreateMapper();
            }
        }
    }
}
