/*
 * Converts between a stream source with several keys and a JDocAgg of JSON documents. Vice parses
 * the stream under each key into a JDoc with the same key. Vers writes each document of the
 * aggregate to an in-memory UTF-8 sink under its key and returns a source over the written data.
 */
namespace Telvinia.Data.Base
{

    public class CvCsToJson : CvDocAbs<StreamSourceIF, JDocAgg>
    {
        public static readonly CvCsToJson I = new CvCsToJson();
        
        public CvCsToJson()
            : base(CvConf.getFromCS(Telvinia.Component.FileExtEnum.json))
        {
        }

        public override JDocAgg Vice(StreamSourceIF d, Telvinia.Component.PrgSinkIF ps, DocHook<StreamSourceIF, JDocAgg> hook = null)
        {
            System.Collections.Generic.Dictionary<string, JDoc> docs = new System.Collections.Generic.Dictionary<string, JDoc>();
            var cs = d.CreCharSource();
            foreach(var k in d.stream.Keys)
            {
                var jReader = new JReader(cs, k, false);
                // Each stream's root must be a JSON object; any other root type throws
                // InvalidCastException.
                JDoc doc = new JDoc(k, (JObj) jReader.o);
                docs.Add(k, doc);
            }
            return new JDocAgg(docs);
        }

        public override StreamSourceIF Vers(JDocAgg d, Telvinia.Component.PrgSinkIF ps)
        {
            var src = StreamSinkMem.FromAppKeys(d.Keys);
            var cs = src.CreCharSinkUTF8();
            foreach(var k in d.Keys)
            {
                JWriter jw = new JWriter(cs, k, d[k], new WriterConfJSON());
            }
            return src.CreateSrc();
        }
    }
}
