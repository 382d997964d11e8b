/*
 * Holds a work delegate and a finishing delegate for a caller to invoke through Work and Fin.
 * JobWriteTrn adds a grid position and a value.
 */
using System;

namespace Telvinia.Component
{
	public class JobBase
	{
		public JobBase(Action work, Action fin) {
			this.WorkDelegate = work;
			this.FinDelegate = fin;
		}
		private Action WorkDelegate { get; set; }
		private Action FinDelegate { get; set; }
		public void Work() {
			// A null delegate is skipped without error.
			WorkDelegate?.Invoke();
		}
		public void Fin() {
			FinDelegate?.Invoke();
		}
	}
	public class JobWriteTrn : JobBase
	{
		public JobWriteTrn(Action work, Action fin,System.Drawing.Point key, object value):base(work,fin) {
			Key = key;
			Value = value;
		}
		public System.Drawing.Point Key { get; protected set; }
		public object Value { get; protected set; }
		/// <summary>
		/// Example: Value "abc" and Key (3,12) give "abc" padded to 20 characters, followed by ",
		/// @( 3, 12)".
		/// </summary>
		public override string ToString() {
			var ret = string.Format(", @({0,2},{1,3})", Key.X, Key.Y);
			return string.Format("{0,-20}{1}", Value, ret);
		}
	}
}
