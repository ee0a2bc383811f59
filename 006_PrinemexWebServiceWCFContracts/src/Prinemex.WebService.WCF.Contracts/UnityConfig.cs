/*
 * Registers each FluentValidation validator found in this assembly with Unity, mapping its
 * validator interface to the validator class. A later registration for the same interface replaces
 * an earlier one.
 */
using System.Reflection;
using FluentValidation;
using Unity;

namespace Prinemex.WebService.WCF.Contracts
{
    public static class UnityConfig
    {
        public static void RegisterServices(IUnityContainer container)
        {
            var assemblyScanner = FluentValidation.AssemblyScanner.FindValidatorsInAssembly(Assembly.GetAssembly(typeof (UnityConfig)));
            foreach (var assemblyScanResult in assemblyScanner)
            {
                container.RegisterType(assemblyScanResult.InterfaceType, assemblyScanResult.ValidatorType);
            }
        }
    }
}
