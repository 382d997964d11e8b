/*
 * Models a translation request: source text, content type (Text unless given) and culture pair.
 * The remote variant also carries a TranslationResult, which starts as the shared NIL instance. A
 * result pairs translated text with a code: the string constructor sets OK, and the implicit
 * conversion from a code leaves the text null.
 */
using Telvinia;

namespace Telvinia.Data.Base {
	public class TrnReqRemote : TrnReq {
		public TrnReqRemote(TrnReqRemote tr) : base(tr.stxt, tr.cp) {
			// The copy takes a new TranslationResult with the same text and code, so the two
			// requests do not share one result object.
			this.Result = new TranslationResult(tr.Result);
		}

		public TrnReqRemote(string txt, CulPair cp) : base(txt, cp) {
			Result = TranslationResult.NIL;
		}

		public TranslationResult Result {
			get; set;
		}
	}
	public class TranslationResult {
		/// <summary>
		/// One static instance serves as the starting result of every new remote request; its
		/// translatedText setter is public.
		/// </summary>
		public static TranslationResult NIL = new TranslationResult { Code = TranlateResultEnum.__NIL__, translatedText = string.Empty };

		public TranslationResult(TranlateResultEnum code) {
			Code = code;
		}
		/// <summary>
		/// Building a result from text alone always marks it OK.
		/// </summary>
		public TranslationResult(string s) {
			translatedText = s;
			Code = TranlateResultEnum.__OK__;
		}

		public TranslationResult() {
		}

		/// <summary>
		/// Copies the text and code into a new object; a null argument throws on member access.
		/// </summary>
		public TranslationResult(TranslationResult tr) {
			this.translatedText = tr.translatedText;
			this.Code = tr.Code;
		}

		public string translatedText {
			get; set;
		}

		public TranlateResultEnum Code {
			get; private set;
		}

		public static implicit operator TranslationResult(TranlateResultEnum code) {
			return new TranslationResult {
				translatedText = null,
				Code = code
			};
		}
	}
	public class TrnReq {
		public TrnReq(string stxt, TEContentType ct, CulPair cp) {
			this.ct = ct;
			this.stxt = stxt;
			this.cp = cp;
		}
		public TrnReq(string stxt, CulPair cp) : this(stxt, TEContentType.Text, cp) {
		}
		public string stxt {
			get;
			protected set;
		}

		public TEContentType ct {
			get; protected set;
		}

		public CulPair cp {
			get; set;
		}

	}

}
