using System;

namespace Telvinia.Component {
    #region JobUpdTrmMrk
    /// <summary>
    /// Standard job for update current terminus market in base level.
    /// </summary>
    public class JobUpdTrmMrk : JobBase {
        #region Instances
        /// <param name="wrk">Detail work to do during job.</param>
        public JobUpdTrmMrk(Action wrk) : base(wrk, null) { }
        #endregion
    }
    #endregion
}
