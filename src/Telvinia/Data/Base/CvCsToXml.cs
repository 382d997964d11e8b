/*
 * Parses character streams into XML trees and formats them back. Vice first reads every key of the
 * source through one CharSourceIF, turning each into an XmlSequencer sequence. The shared
 * XmlStacker then builds one XROOT per key. Vers writes each tree with a writer from xmlwfac into
 * one char sink using conf.Enc. The chosen public constructor fixes the writer kind:
 * whitespace-restoring, or structured with per-element newline rules from nameToNL.
 */
using Telvinia.Component;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base
{
    /// <summary>   Converts character streams to XML documents and back. </summary>
    public class CvCsToXml : CvDocAbs<StreamSourceIF, XROOTAgg>
    {
        readonly XMLConf conf;
        readonly XmlStacker xs;
        /// <summary>
        /// Factory creating a writer for a sink and sub-stream key; it is set once by the
        /// constructor chain.
        /// </summary>
        private Func<CharSinkIF, string, XmlWriterAbs> xmlwfac { get; set; }
        public CvCsToXml(XmlWsEnum preserveWS, XMLConf conf, List<string> pureStringTags = null)
            : this((CharSinkIF cs, string sub) => new XmlWriterWSRestore(cs, sub, conf), conf, pureStringTags)
        {
        }
        public CvCsToXml(XmlWsEnum preserveWS, SortedDictionary<string, XMLNewLineEnum> nameToNL, XMLConf conf, List<string> pureStringTags = null)
            : this((CharSinkIF cs, string sub) => new XmlWriterWSStruc(cs, sub, conf, nameToNL, XMLNewLineEnum.undefined, true), conf, pureStringTags)
        {
        }
        /// <summary>
        /// Chains to the conf-only constructor first, so the base and conf are set before the
        /// factory and stacker.
        /// </summary>
        private CvCsToXml(Func<CharSinkIF, string, XmlWriterAbs> xmlwfac, XMLConf conf, List<string> pureStrings) : this(conf)
        {
            this.xmlwfac = xmlwfac;
            xs = new XmlStacker(pureStrings);
        }
        private CvCsToXml(XMLConf conf) : base(CvConf.getFromCS(Telvinia.Component.FileExtEnum.xml))
        {
            this.conf = conf;
        }
        public override XROOTAgg Vice(StreamSourceIF s, PrgSinkIF ps, DocHook<StreamSourceIF, XROOTAgg> hook = null)
        {
            ps.Reset("Parsing XML");
            Dictionary<string, xSeqColl> seqs = new Dictionary<string, xSeqColl>();
            ps.Reset("Preparing XML Document...");
            using (CharSourceIF cs = s.CreCharSource())
            {
                foreach (string key in s.Keys)
                {
                    seqs.Add(key, new XmlSequencer().Read(cs, key));
                }
            }
            xSeqCollAgg xsca = new xSeqCollAgg(seqs);
            ps.Reset("Reading XML Document...");
            // one stacker per converter, and the converters are shared (static): one reader at a time
            lock (xs)
                return new XROOTAgg(xsca.Keys.Select(p => new KeyValuePair<string, XROOT>(p, xs.read(p, xsca[p]))).ExtoDicNrm());
        }
        public override StreamSourceIF Vers(XROOTAgg d, PrgSinkIF ps)
        {
            ps.Reset("Formatting XML");
            StreamSinkMem sink = StreamSinkMem.FromAppKeys(d.Keys);
            // All keys share this one char sink and are told apart by the key passed to each
            // writer.
            CharSinkIF cs = sink.CreCharSink(conf.Enc);
            foreach (string key in d.Keys)
            {
                xmlwfac(cs, key);
                xmlwfac(cs, key).WriteDoc(d[key]);
            }
            return sink.CreateSrc();
        }
    }
}
