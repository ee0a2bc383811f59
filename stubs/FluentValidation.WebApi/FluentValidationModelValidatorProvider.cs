// Stands in for the FluentValidation.WebApi package's FluentValidationModelValidatorProvider, which no registry here
// serves (FluentValidation 9 has no Web API 2 integration). It really validates: for a bound model whose type has a
// validator from ValidatorFactory, it runs that validator and reports each failure into the ModelState.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Web.Http.Metadata;
using System.Web.Http.Validation;

namespace FluentValidation.WebApi
{
    /// <summary>A Web API model validator provider backed by FluentValidation validators.</summary>
    public class FluentValidationModelValidatorProvider : ModelValidatorProvider
    {
        /// <summary>Creates the provider; the validators come from <paramref name="validatorFactory"/>.</summary>
        public FluentValidationModelValidatorProvider(IValidatorFactory validatorFactory = null)
        {
            ValidatorFactory = validatorFactory;
        }

        /// <summary>Where the validator of a model type comes from (none are run while it is null).</summary>
        public IValidatorFactory ValidatorFactory { get; set; }

        /// <summary>
        /// Creates a provider, lets <paramref name="configurationExpression"/> set it up and adds it to the model
        /// validator providers of <paramref name="configuration"/>.
        /// </summary>
        public static void Configure(
            HttpConfiguration configuration,
            Action<FluentValidationModelValidatorProvider> configurationExpression = null)
        {
            if (configuration == null)
            {
                throw new ArgumentNullException(nameof(configuration));
            }

            var provider = new FluentValidationModelValidatorProvider();
            configurationExpression?.Invoke(provider);
            configuration.Services.Add(typeof(ModelValidatorProvider), provider);
        }

        /// <summary>The FluentValidation validator of the model type, if the factory has one.</summary>
        public override IEnumerable<ModelValidator> GetValidators(
            ModelMetadata metadata,
            IEnumerable<ModelValidatorProvider> validatorProviders)
        {
            if (metadata == null || ValidatorFactory == null || !metadata.IsComplexType)
            {
                return Enumerable.Empty<ModelValidator>();
            }

            var validator = ValidatorFactory.GetValidator(metadata.ModelType);
            if (validator == null)
            {
                return Enumerable.Empty<ModelValidator>();
            }

            return new ModelValidator[] { new FluentValidationModelValidator(validatorProviders, validator) };
        }
    }

    /// <summary>Runs one FluentValidation validator on a model and turns its failures into model validation results.</summary>
    public class FluentValidationModelValidator : ModelValidator
    {
        private readonly IValidator _validator;

        /// <summary>Creates the Web API validator around <paramref name="validator"/>.</summary>
        public FluentValidationModelValidator(IEnumerable<ModelValidatorProvider> validatorProviders, IValidator validator)
            : base(validatorProviders)
        {
            _validator = validator;
        }

        /// <summary>Each failure as (MemberName = PropertyName, Message = ErrorMessage); none for a null model.</summary>
        public override IEnumerable<ModelValidationResult> Validate(ModelMetadata metadata, object container)
        {
            object model = metadata.Model;
            if (model == null)
            {
                return Enumerable.Empty<ModelValidationResult>();
            }

            var result = _validator.Validate(new ValidationContext<object>(model));
            if (result.IsValid)
            {
                return Enumerable.Empty<ModelValidationResult>();
            }

            return result.Errors
                .Select(failure => new ModelValidationResult
                {
                    MemberName = failure.PropertyName,
                    Message = failure.ErrorMessage,
                })
                .ToList();
        }
    }
}
