/*
 * Base class for converters that turn a stored file into a CommonDoc in three stages. cvRaw reads
 * a stream into a raw document R, cvApp turns R into an application document A, and cvCom turns A
 * into a CommonDoc. The Vers methods run the same stages backwards, from CommonDoc to A, then to
 * R, then to a stream. Subclasses only supply the three stage converters. The optional hooks run
 * on the result after its stage. isCompatible uses a full trial conversion to decide whether a
 * file fits this converter.
 */
using Telvinia.Component;
using System;
using System.IO;

namespace Telvinia.Data.Base
{
	public abstract class CvCsToComAbs<R,A> : CvCsToComIF2<R,A> where R:DocIF where A : DocIF
    {
		protected abstract CvIFDoc<StreamSourceIF, R> cvRaw { get; }
        protected abstract CvIFDoc<R, A> cvApp { get;  }
        protected abstract CvIFDoc<A,CommonDoc> cvCom { get; }

        public virtual bool UseChars
        {
            get
            {
                Type                t = typeof(R);
                bool    dirCvsToDoc = t == typeof(JDocAgg) || t == typeof(CSVDocAgg) || t == typeof(XROOTAgg);
                bool    dirDocToCvs = t == typeof(XlxDocAgg);
                // A type cannot be in both groups, so the XOR is true exactly when R is in one of
                // them. The result is true for JDocAgg, CSVDocAgg and XROOTAgg, false for
                // XlxDocAgg, and any other R throws. Subclasses may override this.
                return (dirCvsToDoc ^ dirDocToCvs) ? dirCvsToDoc : throw null;
            }
        }

        public Telvinia.Component.FileAggregatorIF agg { get; private set; }
        public       Telvinia.Component.FileExtEnum Ext { get; private set ; }
        public      FmtEnum                  Fmt { get; private set ; }

        public CvCsToComAbs(Telvinia.Component.FileAggregatorIF agg, Telvinia.Component.FileExtEnum ext, FmtEnum fmt) 
        {
            this.agg   = agg; 
            Ext = ext;
            Fmt = fmt;
        }

        public string Name => Fmt.ToString();

        public A ViceApp(StreamSourceIF src, Telvinia.Component.PrgSinkIF ps, DocHook<StreamSourceIF,A>hook = default)
        {
            R raw   = cvRaw.Vice(src, ps);
            A d     = cvApp.Vice(raw, ps);
            // The hook sees the application document only after both stages have finished.
            if (hook != null)
                hook.workT(d, ps);
            return d;
        }

        public CommonDoc Vice(StreamSourceIF src, Telvinia.Component.PrgSinkIF ps, DocHook<StreamSourceIF, CommonDoc> hook = default)
        {
            // The hook-free overload is used here, so only the CommonDoc-level hook runs.
            A app = ViceApp(src, ps);

            CommonDoc d = ViceAppToCom(app, ps);

            if (hook != null)
                hook.workT(d, ps);
            return d;
        }

        public StreamSourceIF VersApp(A d, PrgSinkIF ps)
        {
            // The reverse order of ViceApp: application to raw, then raw to stream.
            R raw = cvApp.Vers(d, ps);

            StreamSourceIF src = cvRaw.Vers(raw, ps);

            return src;
        }

        public CommonDoc ViceAppToCom(A app, Telvinia.Component.PrgSinkIF ps, DocHook<A, CommonDoc> hook = default)
        {
            CommonDoc d = cvCom.Vice(app, ps);

            if (hook != null)
                hook.workT(d, ps);
            return d;
        }

        public A ViceApp(string fn, Telvinia.Component.PrgSinkIF ps)
        {
            // The file stream is disposed as soon as the application document is returned.
            using (StreamSourceFile ss = new StreamSourceFile(fn, Telvinia.Component.FileAggregatorSingleFile.I))
            {
                return ViceApp(ss, ps);
            }
        }

        public A ViceApp(StreamSourceIF src, PrgSinkIF ps)
        {
            R raw = cvRaw.Vice(src, ps);
            return cvApp.Vice(raw, ps);
        }
        public StreamSourceIF Vers(CommonDoc d, PrgSinkIF ps)
        {
            A app = cvCom.Vers(d, ps);
            return VersApp(app, ps);
        }

        public CachedFile isCompatible(FileInfo fi, PrgSinkIF ps)
        {
            using(StreamSourceFile ssf = new StreamSourceFile(fi.FullName, agg))
            {
                // A character source is opened for the trial and disposed afterwards.
                using(ssf.CreCharSource())
                {
                    try
                    {
                        // Any exception during conversion marks the file as incompatible with a
                        // null document. On success the parsed document is kept in the result.
                        CommonDoc d = Vice(ssf, ps);
                        return new CachedFile(this, true, fi, d);
                    }
                    catch(Exception)
                    {
                        return new CachedFile(this, false, fi, null);
                    }
                }
            }
        }
    }


}
