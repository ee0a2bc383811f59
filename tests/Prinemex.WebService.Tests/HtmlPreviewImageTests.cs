using Prinemex.WebService.Base64;
using Xunit;

namespace Prinemex.WebService.Tests
{
    /// <summary>
    /// Base64Helper maps a .jpg or .png extension, in any letter case, to its image data URI prefix
    /// and gives an empty string for .gif.
    /// </summary>
    public class HtmlPreviewImageTests
    {
        [Fact]
        public void ImageExtensionsGetTheirDataUriPrefixCaseInsensitively()
        {
            Assert.Equal("data:image/jpeg;base64,", Base64Helper.GetBase64ImageMIMETypeDefinition(".JPG"));
            Assert.Equal("data:image/png;base64,", Base64Helper.GetBase64ImageMIMETypeDefinition(".png"));
            Assert.Equal(string.Empty, Base64Helper.GetBase64ImageMIMETypeDefinition(".gif"));
        }
    }
}
