/*
 * Writes or reads the streams of a StreamSourceIF in the order of its Keys, rewinding each stream
 * to its start first.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Telvinia.Data.Base
{
    public static class ExtStreamIF
    {
        /// <summary>
        /// speichert die Streams der Reihe nach in die Dateien fns
        /// </summary>
        public static void SaveStreams(this StreamSourceIF ss, List<string> fns)
        {
            // Zip stops at the shorter list, so extra keys or file names are ignored; File.Create
            // overwrites an existing file.
            foreach (var p in ss.Keys.Zip(fns, (k, fn) => (k, fn)))
                using (var f = File.Create(p.fn))
                {
                    ss.stream[p.k].Seek(0, SeekOrigin.Begin);
                    ss.stream[p.k].CopyTo(f);
                }
        }

        public static void SaveStreams(this StreamSourceIF ss, List<FileInfo> fis) => ss.SaveStreams(fis.Select(p => p.FullName).ToList());

        public static List<string> StreamsToStrings(this StreamSourceIF ss) => ss.Keys.Select(k =>
        {
            ss.stream[k].Seek(0, SeekOrigin.Begin);
            return new StreamReader(ss.stream[k]).ReadToEnd();
        }).ToList();
    }
}
