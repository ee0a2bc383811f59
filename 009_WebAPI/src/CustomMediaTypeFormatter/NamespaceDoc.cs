namespace Prinemex.WebService.WebAPI.CustomMediaTypeFormatter
{
    /// <summary>
    /// Contains the custom media type formatter types.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
