/*
 * Autofill behaviours for mask elements; values are sequential, not flags, and None equals
 * Undefined (0).
 */
namespace Prinemex.WebService.ObjectTypes.IndexMask
{
  public enum EAutofillBehaviors
  {
    Undefined = 0,
    IndexValue = 1,
    ChoiceList = 2,
    UserInput = 3,

    None = Undefined
  }
}
