/*
 * Carries one name with an untyped value, which consumers must cast.
 */
namespace Prinemex.WebService.Common
{
	public interface INameValueParameter : IParameterBase
	{
		string Name { get; set; }
		object Value { get; set; }
	}
}
