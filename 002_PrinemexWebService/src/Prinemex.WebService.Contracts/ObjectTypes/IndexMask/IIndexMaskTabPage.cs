/*
 * One tab page of an index mask with id, name, title, styles, a script trigger and the elements it
 * holds.
 */
using System.Collections.ObjectModel;

namespace Prinemex.WebService.ObjectTypes.IndexMask
{
	public interface IIndexMaskTabPage
	{
		int Id { get; set; }
		string Name { get; set; }
		string Title { get; set; }

		IIndexMaskScriptTrigger ScriptTrigger { get; set; }

		Collection<IIndexMaskElement> Elements { get; set; }
		IStyles Styles { get; set; }
	}
}
