/*
 * Offers each value of enum T as a radio option named by its ToString text, and maps the selected
 * name back to its value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Telvinia.Component;

namespace Telvinia.UIForms {
	public class ucRadioInputEnum<T> : ucRadioGrp where T : struct {
    public Dictionary<string, T> keyToVal;
    public ucRadioInputEnum() { Fill(); }
		public void Fill() { keyToVal = Enum.GetValues(typeof(T)).Cast<T>().ExExpandValsNrm(p => p.ToString()); Opts = keyToVal.Keys.ToList(); }
		/// <summary>
		/// Returns default(T) when no option is selected.
		/// </summary>
		public T Val { get { return Opt != null ? keyToVal[Opt] : default(T); } } } }
