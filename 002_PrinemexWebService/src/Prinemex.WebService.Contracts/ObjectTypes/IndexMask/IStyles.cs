/*
 * Background image, background colour and text colour, each held as a string.
 */
namespace Prinemex.WebService.ObjectTypes.IndexMask
{
  public interface IStyles
  {
    string BackgroundImage { get; set; }
    string BackgroundColor { get; set; }
    string TextColor { get; set; }
  }
}
