/*
 * Narrows a sub-object listing under the given item by entity, filter text, flags and a collection
 * of string values.
 */
namespace Prinemex.WebService.Directories
{
	using System;
	using System.Collections.ObjectModel;

	using Prinemex.WebService.Common;
	using Prinemex.WebService.Objects;

	public interface ISubObjectsParameter : IItemParameter
	{
		Entity Entity { get; set; }
		string Filter { get; set; }
		SubObjectFlags Flags { get; set; }
		Collection<string> Values { get; set; }
	}
}
