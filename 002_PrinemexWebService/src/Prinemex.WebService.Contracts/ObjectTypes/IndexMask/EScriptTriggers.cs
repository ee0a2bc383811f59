/*
 * Script trigger bits 1 to 8 with short aliases; with no zero member, default(EScriptTriggers) has
 * no name.
 */
namespace Prinemex.WebService.ObjectTypes.IndexMask
{
  public enum EScriptTriggers
  {
    OnClick = 1,
    OnFocus = 2,
    OnBlur = 4,
    OnChange = 8,

    Click = OnClick,
    Focus = OnFocus,
    Blur = OnBlur,
    Change = OnChange
  }
}
