/*
 * Element kinds of an index mask, with plain sequential codes 0 to 18 and FC_VIRTUAL set apart at
 * 1000; the friendly names at the end are extra names for existing codes, so ToString on such a
 * value may return either name.
 */
namespace Prinemex.WebService.ObjectTypes.IndexMask
{
  public enum EElementTypes
  {
    FC_NONE = 0,
    FC_STATICBITMAP = 1,
    FC_STATICTEXT = 2,
    FC_STATICFRAME = 3,
    FC_ENTRYFIELD = 4,
    FC_TEXTEDIT = 5,
    FC_BUTTON = 6,
    FC_CHECKBOX = 7,
    FC_LISTBOX = 8,
    FC_COMBOBOX = 9,
    FC_DROPDOWNLIST = 10,
    FC_DP = 11,
    FC_CLIPBOARD = 12,
    FC_OPTION = 13,
    FC_CHECKBOXLIST = 14,
    FC_LISTCTRL = 15,
    FC_FLEXGRID = 16,
    FC_TP = 17,
    FC_DTP = 18,
    FC_VIRTUAL = 1000,

    /// <summary>
    /// Each alias shares its value with an FC_ code, e.g. PopUpLabel and FC_CHECKBOXLIST are both
    /// 14, so one switch cannot list both as case labels.
    /// </summary>
    Bitmap = FC_STATICBITMAP,
    Label = FC_STATICTEXT,
    Radio = FC_OPTION,
    PopUpLabel = FC_CHECKBOXLIST,
    PopUpCalendar = FC_DTP
  }
}
