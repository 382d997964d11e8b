namespace Telvinia.Data.Base {
	using Telvinia.Component;
	using static System.IO.Path;

	/// <summary>
	/// Extraktor, der auch direkt Fragmente erlaubt
	/// </summary>
	public abstract class EICsToComAbs<T> : EICsToComIF<T>, EIIFDoc<CommonDoc> {
		/// <summary>
		/// Die verwendete CV zwischen App und Com
		/// </summary>
		abstract protected CvIFDoc<T, CommonDoc> CVCom {
			get;
		}

		/// <inheritdoc/>
		public CommonDoc Extract(string fn, PrgSinkIF ps) {
			return CVCom.Vice(ExtractApp(fn, ps), ps);
		}

		/// <inheritdoc/>
		public void Inject(string fn, CommonDoc d, PrgSinkIF ps) {
			InjectApp(fn, CVCom.Vers(d, ps), ps);
		}

		/// <inheritdoc/>
		public CommonDoc AppToCom(T t, PrgSinkIF ps) {
			return CVCom.Vice(t, ps);
		}

		/// <inheritdoc/>
		public T ComToApp(CommonDoc d, PrgSinkIF ps) {
			return CVCom.Vers(d, ps);
		}

		/// <inheritdoc/>
		abstract public T ExtractApp(string fn, PrgSinkIF ps);

		/// <inheritdoc/>
		abstract public void InjectApp(string fn, T t, PrgSinkIF ps);
	}
}
