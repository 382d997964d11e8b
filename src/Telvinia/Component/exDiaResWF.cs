/*
 * Maps a WinForms DialogResult to DiaRes: Cancel and Abort become Cancel2, No becomes Negativ2,
 * and OK and Yes become Positiv.
 */
using System;
using System.Windows.Forms;

namespace Telvinia.Component
{
	public static class exDiaResWF
		{
			public static DiaRes toDiaRes(this DialogResult dr)
			{switch(dr){
				case DialogResult.Cancel:
				case DialogResult.Abort: 	return DiaRes.Cancel2;
				case DialogResult.No: 	return DiaRes.Negativ2;
				case DialogResult.OK:
				case DialogResult.Yes: 	return DiaRes.Positiv;
				// Any other value, such as None, Retry or Ignore, throws ArgumentException.
				default: throw new ArgumentException();
				}
			}
		}
}
