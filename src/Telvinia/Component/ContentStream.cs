using System;
using System.IO;
using System.Linq;

namespace Telvinia.Component
{
    /// <summary>
    /// A context information entry: a file content (Stream) of a type (its file extension) with a
    /// title and a description. With a LoadHook the content is read on first use.
    /// </summary>
    public class ContentStream
    {
        public ContentStream(string typ, Stream stream, int id, string title = "", string dsc = "", Func<int, Stream> loadHook = null)
        {
            DataType = typ;
            stream_ = stream;
            Id = id;
            Title = title;
            Description = dsc;
            LoadHook = loadHook;
        }

        public int Id { get; private set; }
        public string DataType { get; private set; }
        public string Title { get; private set; }
        public string Description { get; private set; }
        public Func<int, Stream> LoadHook { get; private set; }

        private Stream stream_;
        public Stream Stream
        {
            get
            {
                if (LoadHook != null) { stream_ = LoadHook(Id); LoadHook = null; }
                return stream_;
            }
        }

        private static readonly string[] images = { "bmp", "gif", "jpg", "jpeg", "png", "tif", "tiff", "ico", "emf", "wmf" };
        private static readonly string[] unsafes = { "exe", "com", "bat", "cmd", "pif", "scr", "msi", "vbs", "vbe", "js", "jse", "wsf", "wsh", "ps1", "hta", "cpl", "reg", "lnk", "jar", "dll" };

        private static string norm(string typ) { return (typ ?? "").Trim().TrimStart('.').ToLowerInvariant(); }

        /// <summary>true for types that run code when opened</summary>
        public static bool IsTypUnsafeS(string typ) { return unsafes.Contains(norm(typ)); }

        public static bool IsTypImageS(string typ) { return images.Contains(norm(typ)); }
    }
}
