/*
 * Runs a delegate and turns any exception it throws into an ERR-level ActionErrors that carries
 * the exception, so callers get errors back as values. The typed catch clauses and the final
 * Exception clause all build the same result.
 */
namespace Telvinia.Data.Base {
	using System;
	using Telvinia.Component;

	public static class Checks {
		public static ActionErrors runCaught(Action a) {
			try {
				a.Invoke();
			} catch (DataSourceException e) {
				return new ActionErrors(ErrLvl.ERR, e);
			} catch (ExcDB e) {
				return new ActionErrors(ErrLvl.ERR, e);
			} catch (ExcIO e) {
				return new ActionErrors(ErrLvl.ERR, e);
			} catch (ExcJSONParse e) {
				return new ActionErrors(ErrLvl.ERR, e);
			} catch (ExcJSONDoc e) {
				return new ActionErrors(ErrLvl.ERR, e);
			} catch (Exception e) {
				return new ActionErrors(ErrLvl.ERR, e);
			}
			// This is reached only when the action returns normally.
			return ActionErrors.EMPTY;
		}

		//https://codereview.stackexchange.com/questions/93032/catching-all-errors-and-returning-them
		public static ActionErrors runCaught(Func<PrgSinkIF, ActionErrors> f, PrgSinkIF ps) {
			try {
				// On success, the function's own ActionErrors is returned unchanged.
				return f.Invoke(ps);
			} catch (DataSourceException e) {
				return new ActionErrors(ErrLvl.ERR, e);
			} catch (ExcDB e) {
				return new ActionErrors(ErrLvl.ERR, e);
			} catch (ExcIO e) {
				return new ActionErrors(ErrLvl.ERR, e);
			} catch (ExcJSONParse e) {
				return new ActionErrors(ErrLvl.ERR, e);
			} catch (ExcJSONDoc e) {
				return new ActionErrors(ErrLvl.ERR, e);
			} catch (Exception e) {
				return new ActionErrors(ErrLvl.ERR, e);
			}
		}

		//https://codereview.stackexchange.com/questions/93032/catching-all-errors-and-returning-them
		public static ActionErrors runCaught(Action<PrgSinkIF> a, PrgSinkIF ps) {
			try {
				// The sink is passed through to the action, and success gives ActionErrors.EMPTY.
				a.Invoke(ps);
			} catch (DataSourceException e) {
				return new ActionErrors(ErrLvl.ERR, e);
			} catch (ExcDB e) {
				return new ActionErrors(ErrLvl.ERR, e);
			} catch (ExcIO e) {
				return new ActionErrors(ErrLvl.ERR, e);
			} catch (ExcJSONParse e) {
				return new ActionErrors(ErrLvl.ERR, e);
			} catch (ExcJSONDoc e) {
				return new ActionErrors(ErrLvl.ERR, e);
			} catch (Exception e) {
				return new ActionErrors(ErrLvl.ERR, e);
			}
			return ActionErrors.EMPTY;
		}
	}
}
