// Stands in for WithName of the Unity.RegistrationByConvention package (registration by convention),
// which Unity 5.11.10 does not contain and no registry here serves.
using System;

namespace Unity.RegistrationByConvention
{
    /// <summary>Chooses the registration name of a class.</summary>
    public static class WithName
    {
        /// <summary>The default (unnamed) registration: null.</summary>
        public static string Default(Type type)
        {
            return null;
        }
    }
}
