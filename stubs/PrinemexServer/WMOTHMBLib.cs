// Stand-in for the Prinemex server's COM interop library WMOTHMBLib (the thumbnail renderer).
// A plain stand-in: every thumbnail is a blank placeholder image (a white PNG) that the server keeps as a
// document outside the folder tree, at the path BuildThumbPath answers.
using PRINEMEXLib;
using PRINEMEXLib.Server;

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

        /// <summary>The path of the document's thumbnail (a blank image, made on first request).</summary>
        public string BuildThumbPath(IWMObject7 item, int kind)
        {
            if (item == null)
            {
                return string.Empty;
            }

            long id = item.aIDEx64;
            lock (Store.Sync)
            {
                return Store.Instance.Thumbnail(id, kind).Path;
            }
        }
    }
}
