/*
 * A message paired with a typed ErrorCodes value; unlike IError it has no ErrorType.
 */
using Prinemex.WebService.Objects;

namespace Prinemex.WebService.Errors
{
  public interface IWebServiceError
  {
    string Message { get; set; }
    ErrorCodes ErrorCode { get; set; }
  }
}
