/*
 * Turns a culture name into an integer LCID.
 */
namespace Prinemex.WebService.I18N
{
	public interface IInternationalizationProvider
	{
		int ConvertCultureNameToLCID(string cultureName);
	}
}
