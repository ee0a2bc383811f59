/*
 * Extends IItemParameter with settable attribute flags and a settable collection of string values.
 */
namespace Prinemex.WebService.Objects
{
	using System.Collections.ObjectModel;

	using Prinemex.WebService.Attributes;
	using Prinemex.WebService.Common;

	public interface IDetailParameter : IItemParameter
	{
		WSAttributeFlags AttributeFlags { get; set; }

		Collection<string> Values { get; set; }
	}
}
