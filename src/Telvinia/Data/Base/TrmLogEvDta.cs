/*
 * Read-only log record of a term change, created only through the two static factories because
 * both constructors are private.
 */
using System;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
public	class TrmLogEvDta
	{
		/// <summary>
		/// src holds the relation ID, tgt holds the term UID, and newState holds the term data as
		/// rendered by PfTrmDataEx.I.Vice.
		/// </summary>
		public static TrmLogEvDta AddTrm(TrmIF t) => new TrmLogEvDta(TrmLogEnum.AddTrm, t.RelID, t.UID, PfTrmDataEx.I.Vice(t.data));
        /// <summary>
        /// src holds the term UID and newState holds the description; tgt stays Guid.Empty.
        /// </summary>
        public static TrmLogEvDta AddDsc(TrmIF t, string dsc) => new TrmLogEvDta(TrmLogEnum.AddDsc, t.UID, dsc);

        private TrmLogEvDta(TrmLogEnum typ, Guid src, string newState)
		{
			this.typ = typ;
			this.src = src;
			this.newState = newState;
		}
		private TrmLogEvDta(TrmLogEnum typ, Guid src, Guid tgt, string newState): this(typ,src,newState)
		{
			this.tgt = tgt;
		}
		public TrmLogEnum typ { get; private set; }
		public Guid src { get; private set; }
		public Guid tgt { get; private set; }
		public string newState { get; private set; }


	}
}
