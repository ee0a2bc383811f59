namespace Prinemex.WebService.WebAPI.I18N
{
    /// <summary>
    /// I18n constants.
    /// </summary>
    public class I18NConstants
    {
        /// <summary>
        /// http header with the language which the client wants to recieve.
        /// </summary>
        public const string WD_ACCEPT_LANGUAGE_HEADER = "WD-Accept-Language";
    }
}
