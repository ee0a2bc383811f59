using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using FluentValidation;
using FluentValidation.Results;
using Unity;
using System.Text;

namespace Prinemex.WebService.WCF.Hosting.IIS.Validation
{
    /// <summary>
    /// Inspects the incoming parameters and validates them with fluent validation. The appropriate validator can be found via DI.
    /// </summary>
    public class FluentValidationParameterInspector:IParameterInspector
    {
        /// <summary>
        /// Validates the object with fluent validation.
        /// </summary>
        /// <param name="operationName"></param>
        /// <param name="inputs"></param>
        /// <returns></returns>
        /// <exception cref="FaultException">thrown when the validation fails. The message will include validation issues</exception>
        public object BeforeCall(string operationName, object[] inputs)
        {
            if (inputs == null) return null;
            foreach (var input in inputs)
            {
                if (input == null) continue;
                
                // The validator type is closed over the exact runtime type of the input, so
                // validators registered for a base type or interface are not found.
                var validatorType = typeof (IValidator<>).MakeGenericType(input.GetType());
                try
                {
                    // Resolving an unregistered validator throws ResolutionFailedException, which
                    // is caught below and skips that input.
                    var validator = ServiceInitialization.Container.Resolve(validatorType);
                    if (validator == null) continue;

                    var validateMethodInfo = validatorType.GetMethod("Validate");
                    if (validateMethodInfo == null) continue;

                    var validationResult = validateMethodInfo.Invoke(validator, new []{input}) as ValidationResult;
                    if (validationResult == null ) continue;
                    if (validationResult.IsValid) continue;

                    // The first invalid input ends the call, so later inputs are not validated;
                    // this FaultException is not caught by the catch below.
                    throw new FaultException(CreateErrorMessageFromValidationResult(validationResult));

                }
                catch (ResolutionFailedException)
                {
                    //no validator for this type, just continue;
                }


            }
            
            // Null becomes the correlation state passed to AfterCall.
            return null;
        }

        /// <summary>
        /// Example for two errors: "The request is invalid. --&gt; Name: required", then a line
        /// "--&gt; Age: too low", each followed by a line break.
        /// </summary>
        private string CreateErrorMessageFromValidationResult(ValidationResult validationResult)
        {
            var message = new StringBuilder("The request is invalid. ");

            foreach (var error in validationResult.Errors)
            {
                message.AppendLine(string.Format("--> {0}: {1}", error.PropertyName, error.ErrorMessage));
            }

            return message.ToString();
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        /// <param name="operationName"></param>
        /// <param name="outputs"></param>
        /// <param name="returnValue"></param>
        /// <param name="correlationState"></param>
        public void AfterCall(string operationName, object[] outputs, object returnValue, object correlationState){}
    }
}
