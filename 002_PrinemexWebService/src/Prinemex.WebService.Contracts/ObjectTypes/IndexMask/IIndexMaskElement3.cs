/*
 * Adds the element's autofill behaviour.
 */
namespace Prinemex.WebService.ObjectTypes.IndexMask
{
  public interface IIndexMaskElement3 : IIndexMaskElement2
  {
    EAutofillBehaviors AutofillBehavior { get; set; }
  }
}
