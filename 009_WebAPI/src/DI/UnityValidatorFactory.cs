using FluentValidation;
using Unity;
using System;

namespace Prinemex.WebService.WebAPI.DI
{
    /// <summary>
    /// Implementation of a <see cref="ValidatorFactoryBase" /> for <see href="http://unity.codeplex.com/">Unity</see>.
    /// </summary>
    /// <seealso cref="FluentValidation.ValidatorFactoryBase" />
    public class UnityValidatorFactory : ValidatorFactoryBase
    {
        private readonly IUnityContainer _container;

        /// <summary>
        /// Initializes a new instance of the <see cref="UnityValidatorFactory"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        public UnityValidatorFactory(IUnityContainer container)
        {
            // The container must not be null; it is not checked here.
            _container = container;
        }

        /// <summary>
        /// Creates an instance of a validator with the given type.
        /// </summary>
        /// <param name="validatorType">Type of the validator.</param>
        /// <returns>An instance of the validator.</returns>
        public override IValidator CreateInstance(Type validatorType)
        {
            try
            {
                // Yields null both when resolution fails and when the type is not an IValidator; a
                // null result means no validator is used.
                return _container.Resolve(validatorType) as IValidator;
            }
            catch (ResolutionFailedException)
            {
                return null;
            }
        }
    }
}
