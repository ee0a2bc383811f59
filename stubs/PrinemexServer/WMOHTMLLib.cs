// Stand-in for the Prinemex server's COM interop library WMOHTMLLib (the HTML preview converter).
// A plain stand-in of a renderer: it writes the document's text into a plain HTML file.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace WMOHTMLLib
{
    public enum WMHTML_GTypes
    {
        GTYPE_GIF = 1,
        GTYPE_JPEG = 2,
        GTYPE_PNG = 4,
        GTYPE_ALL = 7
    }

    [Flags]
    public enum WMHTML_Flavors
    {
        WMHTML_HTML40 = 0x1,
        WMHTML_ResourceSetOff = 0x100,
        WMHTML_ReferToFiles = 0x200
    }

    public enum WMHTML_Charsets
    {
        WMCharSetUTF8 = 65001
    }

    public enum WMHTML_CharByteOrder
    {
        WMHTML_CharByte_UnKnown = 0
    }

    public enum WMHTML_SizingOpts
    {
        WMHTML_ScaleHTMLFile = 1
    }

    public enum WMHTML_FallBackFormat
    {
        WMHTML_GRF_FORMAT_PNG = 1
    }

    public interface IWMHTMLConverter
    {
        WMHTML_Flavors Flavor { get; set; }
        string Template { get; set; }
        WMHTML_GTypes GraphicsType { get; set; }
        bool StrictDTD { get; set; }
        int JPEGQual { get; set; }
        WMHTML_Charsets Charset { get; set; }
        WMHTML_CharByteOrder CharByteOrder { get; set; }
        WMHTML_SizingOpts SizingOpts { get; set; }
        WMHTML_FallBackFormat FallBackFormat { get; set; }
        bool NoSourceFormatting { get; set; }
        int GraphicOutputDpi { get; set; }
        string FallbackFont { get; set; }
        void ConvertFile(string inputFile, string outputFile);
    }

    /// <summary>Coclass interface of the HTML converter.</summary>
    public interface WMHTMLConverter : IWMHTMLConverter
    {
    }

    /// <summary>The HTML converter: writes the input file's text, HTML-encoded, into a plain HTML page.</summary>
    public class WMHTMLConverterClass : WMHTMLConverter
    {
        public WMHTML_Flavors Flavor { get; set; }

        public string Template { get; set; }

        public WMHTML_GTypes GraphicsType { get; set; }

        public bool StrictDTD { get; set; }

        public int JPEGQual { get; set; }

        public WMHTML_Charsets Charset { get; set; }

        public WMHTML_CharByteOrder CharByteOrder { get; set; }

        public WMHTML_SizingOpts SizingOpts { get; set; }

        public WMHTML_FallBackFormat FallBackFormat { get; set; }

        public bool NoSourceFormatting { get; set; }

        public int GraphicOutputDpi { get; set; }

        public string FallbackFont { get; set; }

        public void ConvertFile(string inputFile, string outputFile)
        {
            if (string.IsNullOrEmpty(inputFile) || !File.Exists(inputFile))
            {
                throw new FileNotFoundException("ConvertFile: the input file was not found.", inputFile);
            }

            if (string.IsNullOrEmpty(outputFile))
            {
                throw new ArgumentException("ConvertFile: no output file given.", "outputFile");
            }

            string text = ReadText(File.ReadAllBytes(inputFile));
            string title = WebUtility.HtmlEncode(Path.GetFileName(inputFile));
            var html = new StringBuilder();
            html.Append("<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\">\n<title>")
                .Append(title)
                .Append("</title>\n</head>\n<body>\n<pre>")
                .Append(WebUtility.HtmlEncode(text))
                .Append("</pre>\n</body>\n</html>\n");

            string directory = Path.GetDirectoryName(Path.GetFullPath(outputFile));
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }

            File.WriteAllText(outputFile, html.ToString(), new UTF8Encoding(false));
        }

        /// <summary>Decodes the bytes as text (BOM-aware, UTF-8 by default) and drops control characters.</summary>
        private static string ReadText(byte[] content)
        {
            string text;
            using (var reader = new StreamReader(new MemoryStream(content), Encoding.UTF8, true))
            {
                text = reader.ReadToEnd();
            }

            var clean = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                if (c == '\n' || c == '\r' || c == '\t' || !char.IsControl(c))
                {
                    clean.Append(c);
                }
            }

            return clean.ToString();
        }
    }
}
