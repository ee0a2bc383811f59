/*
 * Object identity plus a settable display name.
 */
using Prinemex.WebService.Objects;

namespace Prinemex.WebService.I18N
{
	public interface IWSObjectIdentityI18N : IWSObjectIdentity
	{
		string DisplayName { get; set; }
	}
}
