using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// Writes the streams of a converted document out: the i-th stream (in the order of its keys) to the i-th file.
    /// </summary>
    public static class ExtStreamIF
    {
        public static void SaveStreams(this StreamSourceIF src, List<string> fns)
        {
            for (int i = 0; i < fns.Count; i++)
            {
                Stream s = src.stream[src.Keys[i]];
                s.Seek(0, SeekOrigin.Begin);
                using (FileStream fs = new FileStream(fns[i], FileMode.Create, FileAccess.Write))
                    s.CopyTo(fs);
            }
        }

        public static void SaveStreams(this StreamSourceIF src, List<FileInfo> fis) => src.SaveStreams(fis.Select(p => p.FullName).ToList());

        public static List<string> StreamsToStrings(this StreamSourceIF src)
        {
            return src.Keys.Select(k =>
            {
                Stream s = src.stream[k];
                s.Seek(0, SeekOrigin.Begin);
                return new StreamReader(s).ReadToEnd();
            }).ToList();
        }
    }
}
