/*
 * One control on an index mask tab page: its id and bound index, element type, tab order,
 * position, size and styles, numeric and length limits, choice list, script trigger, and both a
 * Values collection and a single Value. TabPageId names the page it belongs to, and the required,
 * read-only, hidden and multi-select flags are kept per element, apart from the flags on the bound
 * index.
 */
using System.Collections.ObjectModel;
using Prinemex.WebService.ChoiceLists;

namespace Prinemex.WebService.ObjectTypes.IndexMask
{
	public interface IIndexMaskElement
	{
		string Id { get; set; }
		IIndex Index { get; set; }

		int TabPageId { get; set; }
		EElementTypes Type { get; set; }

		string Title { get; set; }
		IIndexMaskScriptTrigger ScriptTrigger { get; set; }

		int TabOrder { get; set; }
		string Name { get; set; }

		bool IsRequired { get; set; }
		bool IsReadOnly { get; set; }

		IElementPosition Position { get; set; }
		IElementSize Size { get; set; }
		IStyles Styles { get; set; }

		float? Min { get; set; }
		float? Max { get; set; }
		int? MaxLength { get; set; }

		Collection<object> Values { get; set; }

		IChoiceList ChoiceList { get; set; }

		bool MultiSelect { get; set; }
		string LabelFor { get; set; }
		string LabelRef { get; set; }

		bool IsHidden { get; set; }
		object Value { get; set; }
	}
}
