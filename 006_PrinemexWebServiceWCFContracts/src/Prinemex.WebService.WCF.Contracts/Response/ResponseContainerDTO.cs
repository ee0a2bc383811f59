/*
 * Base response message with an error and a flag derived from it.
 */
using System.ServiceModel;
using Prinemex.WebService.Errors.DTO;

namespace Prinemex.WebService.WCF.Contracts.Response
{
    [MessageContract(WrapperNamespace = "www.windream.com")]
    public class ResponseContainerDTO
    {
        private bool hasErrors;

        [MessageBodyMember]
        public ErrorResponseDTO Error { get; set; }

        [MessageBodyMember]
        public bool HasErrors
        {
            get{return hasErrors;}
            // The assigned value is ignored, so Error has to be set first. Example: an Error with
            // code 0 and an empty message yields false even when true is assigned.
            set{hasErrors = Error != null && (Error.ErrorCode != 0 || !string.IsNullOrEmpty(Error.Message));}
        }
    }
}
