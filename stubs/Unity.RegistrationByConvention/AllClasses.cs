// Stands in for AllClasses of the Unity.RegistrationByConvention package (registration by convention),
// which Unity 5.11.10 does not contain and no registry here serves.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Unity.RegistrationByConvention
{
    /// <summary>Finds the classes that registration by convention considers.</summary>
    public static class AllClasses
    {
        /// <summary>The public, non-abstract classes of the given assemblies.</summary>
        public static IEnumerable<Type> FromAssemblies(params Assembly[] assemblies)
        {
            if (assemblies == null)
            {
                throw new ArgumentNullException(nameof(assemblies));
            }

            return assemblies
                .Where(a => a != null)
                .SelectMany(LoadableTypes)
                .Where(IsConcretePublicClass)
                .ToList();
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        private static bool IsConcretePublicClass(Type type)
        {
            return type.IsClass
                && !type.IsAbstract
                && type.IsVisible
                && !typeof(Delegate).IsAssignableFrom(type);
        }
    }
}
