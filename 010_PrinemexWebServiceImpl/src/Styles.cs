/*
 * Plain text values for an element's background image, background color and text color.
 */
namespace Prinemex.WebService.ObjectTypes.IndexMask.Impl
{
    public class Styles : IStyles
    {
        public string BackgroundImage { get; set; }

        public string BackgroundColor { get; set; }

        public string TextColor { get; set; }
    }
}
