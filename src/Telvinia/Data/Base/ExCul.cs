/*
 * Computes a percentage from the run lengths of a culture pair's source and target language tags.
 */
using Telvinia.Component;
using Telvinia.Resources;

namespace Telvinia.Data.Base {
	public static class ExCul {
		public static double getRunLengthPercent(this CulPair cp) {
			return ExMath.GetPerc(RunLength.getRunLength(cp.Src.IetfLanguageTag), RunLength.getRunLength(cp.Tgt.IetfLanguageTag));
		}
	}
}
