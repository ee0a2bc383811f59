/*
 * Mask event codes are powers of two, but the enum has no Flags attribute, so a combined value
 * such as 3 prints as a number.
 */
namespace Prinemex.WebService.ObjectTypes.IndexMask
{
  public enum EIndexMaskEvents
  {
    UNDEFINED = 0,
    CLICKED = 1,
    SETFOCUS = 2,
    KILLFOCUS = 4,
    CHANGED = 8,
    SETACTIVE = 16,
    KILLACTIVE = 32,
    TYPESELECTED = 64,
    QUERYCANCEL = 128,
    GETSEARCH = 256
  }
}
