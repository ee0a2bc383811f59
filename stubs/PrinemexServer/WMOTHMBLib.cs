// Stand-in for the Prinemex server's COM interop library WMOTHMBLib (the thumbnail renderer).
// A plain stand-in: it renders nothing; the thumbnail path it builds names no stored object, so the
// caller answers with its blank image.
using PRINEMEXLib;

namespace WMOTHMBLib
{
    public enum WMConstThumbs
    {
        wmNativeThumb = 1
    }

    public interface IWMThumb
    {
        IWMSession6 Session { get; set; }
        string BuildThumbPath(IWMObject7 item, int kind);
    }

    /// <summary>Coclass interface of the thumbnail component.</summary>
    public interface WMThumb : IWMThumb
    {
    }

    /// <summary>The thumbnail component.</summary>
    public class WMThumbClass : WMThumb
    {
        public IWMSession6 Session { get; set; }

        /// <summary>The path where the server would keep the thumbnail of the object (none is rendered).</summary>
        public string BuildThumbPath(IWMObject7 item, int kind)
        {
            if (item == null)
            {
                return string.Empty;
            }

            return "\\~thumbs\\" + item.aIDEx64 + "_" + kind + ".png";
        }
    }
}
