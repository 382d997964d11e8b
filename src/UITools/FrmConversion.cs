/*
 * Declares a class with a get-only name-and-delegate tuple property and two action-taking methods.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System;
using System.Windows.Forms;


namespace UITools
{
    public class FrmConversion
    {
        #region Actions
        /// <summary>
        /// Has no initializer or setter, so both tuple fields stay null.
        /// </summary>
        protected (string, Action) Actions {  get; }

        private void AddActions(string n, params (string, Action)[] acts)
        {
    
        }
        protected void AddAction() { } 
        #endregion

    }
}
