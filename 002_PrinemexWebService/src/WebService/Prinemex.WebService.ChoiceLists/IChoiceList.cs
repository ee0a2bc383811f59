/*
 * Describes a named choice list with an id. Its entries are held as untyped objects alongside a
 * WSValueType.
 */
namespace Prinemex.WebService.ChoiceLists
{
	using System;
	using System.Collections.ObjectModel;
	using System.Xml.Serialization;

	using Prinemex.WebService.Attributes;

	public interface IChoiceList
	{
		long Id { get; set; }
		string Name { get; set; }
		WSValueType Type { get; set; }
		Collection<object> Items { get; set; }
	}
}
