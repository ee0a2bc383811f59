/*
 * Maps an image file extension to the data-URI prefix that goes in front of base64 image data.
 */
using System;

namespace Prinemex.WebService.Base64
{
    public class Base64Helper
    {
        public static String GetBase64ImageMIMETypeDefinition(String imageFileExtenson)
        {
            String base64ImageMIMETypeDefinition = String.Empty;

            // Lowering the case lets ".PNG" match ".png"; a null extension throws at this point.
            switch (imageFileExtenson.ToLower())
            {
                case ".bmp":
                    // ".jpg" and ".jpeg" both map to the image/jpeg prefix, so the two cases below
                    // differ only in the extension they match.
                    base64ImageMIMETypeDefinition = "data:image/bmp;base64,";
                    break;
                case ".png":
                    base64ImageMIMETypeDefinition = "data:image/png;base64,";
                    break;
                case ".jpg":
                    base64ImageMIMETypeDefinition = "data:image/jpeg;base64,";
                    break;
                case ".jpeg":
                    base64ImageMIMETypeDefinition = "data:image/jpeg;base64,";
                    break;

                // Any other extension, including one without its leading dot such as "png", leaves
                // the result as String.Empty, so callers get an empty prefix.
                default:
                    // to add additional image file types, integrate them at this section
                    break;
            }

            return (base64ImageMIMETypeDefinition);
        }
    }
}
