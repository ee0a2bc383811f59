namespace Prinemex.WebService.I18N
{
    /// <summary>
    /// Provides the texts of the web service in the languages of its clients.
    /// </summary>
    public interface ILanguageResourcesProvider
    {
        /// <summary>
        /// Gets the text of a resource in a language.
        /// </summary>
        /// <param name="lcid">The language (LCID); a language without texts falls back to English.</param>
        /// <param name="resourceKey">The key of the resource.</param>
        /// <returns>The text, or null if there is no resource with the key.</returns>
        string GetTranslatedString(int lcid, string resourceKey);
    }
}
