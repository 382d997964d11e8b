/*
 * Packages one unit of work with a finishing action and progress events. The constructor sets run
 * to ExeFunc for a Func<bool> or to ExeAction for an Action. Both wrappers catch any exception,
 * pass it to eh.mark and set Error, which leaves Success false. Each on... method raises its event
 * only when there are subscribers.
 */
using System;

namespace Telvinia.Component {
	public class asyncTask {
		public provs pr { get; protected set; }
		readonly private Func<bool> DelBool;
		readonly private Action DelVoid;
		/// <summary>
		/// eh and tg are read through pr on every access.
		/// </summary>
		public ErrHnd eh { get { return pr.eh; } }
		public AsyncIF tg { get { return pr.tg; } }
		private asyncTask(provs pr) {
			this.pr = pr;
		}
		public asyncTask(provs pr,Func<bool> f, Action final):this(pr){
			this.fin = final;
			this.DelBool = f;
			run = ExeFunc;
		}
		public asyncTask(provs pr, Action a, Action final) : this(pr) {
			this.fin = final;
			this.DelVoid = a;
			run = ExeAction;
		}
		public Action run { get; protected set; }
		public Action fin { get; protected set; }
		public event Action Cancelled;
		public void          onCancel() {
			Cancelled?.Invoke();
		}
		public event Action<int> updStateMax;
		public void          onUpdateMax(int max) {
			updStateMax?.Invoke(max);
		}
		public event Action<int> updStateCur;
		public void          onUpdateCur(int cur) {
			updStateCur?.Invoke(cur);
		}
		public event Action<int,int> updStateCurMax;
		public void          onUpdateCurMax(int cur,int max) {
			updStateCurMax?.Invoke(cur,max);
		}
		public event Action<string> updStateStr;
		public void          onUpdateStr(string s) {
			updStateStr?.Invoke(s);
		}
		public event Action<string> updStateHead;
		public void          onUpdateHead(string s) {
			updStateHead?.Invoke(s);
		}
		public bool Error { get; protected set; }
		public bool Success { get; protected set; }
		private void ExeFunc() {
			try {
				// Success takes the function's return value. A false result without an exception
				// therefore leaves both Success and Error false.
				Success = DelBool();
			} catch (Exception t) {
				eh.mark(t);
				Error=true;
			}
		}
		private void ExeAction() {
			try {
				DelVoid();
				Success = true;
			}catch(Exception t) {
				eh.mark(t);
				Error=true;
			}
		}
	}
}
