/*
 * A script id plus one bool per trigger event: blur, focus, change and click.
 */
namespace Prinemex.WebService.ObjectTypes.IndexMask
{
	public interface IIndexMaskScriptTrigger
	{
		string ScriptID { get; set; }
		bool OnBlur { get; set; }
		bool OnFocus { get; set; }
		bool OnChange { get; set; }
		bool OnClick { get; set; }
	}
}
