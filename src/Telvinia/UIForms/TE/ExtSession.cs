/*
 * Opens the database login dialog for a session or its user settings, and returns what
 * FrmLoginModel.Show returns. The public overloads only fix two flags: the SU variants pass
 * rememberlastuser false and needSU true, and the others pass true and false with optional
 * credentials. Session calls go through s.UserSettings. Every path runs CheckFQDN first and
 * returns null without showing the dialog when that check fails.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using System;
using System.Linq;
using System.Windows.Forms;
using static Telvinia.Data.Base.Cul;

namespace Telvinia.UIForms.TE
{
	public static class ExtSession
	{
		public static TEMasterDBIF DatabaseLoginSU(this SessionIF s, ServerPort sp) =>
			DatabaseLogin(s, sp, false, true);

		public static TEMasterDBIF DatabaseLoginSU(this TEUserSettingsIF settings, ServerPort sp) =>
			DatabaseLogin(settings, sp, false, true);

		public static TEMasterDBIF DatabaseLogin(this SessionIF s, ServerPort sp = null, Creds cr = null) =>
			s.DatabaseLogin(sp, true, false, cr);

		public static TEMasterDBIF DatabaseLogin(this TEUserSettingsIF settings, ServerPort sp = null, Creds cr = null) =>
			settings.DatabaseLogin(sp, true, false, cr);

		private static TEMasterDBIF DatabaseLogin(this SessionIF s, ServerPort sp, bool rememberlastuser, bool needSU, Creds cr = null) =>
			s.UserSettings.DatabaseLogin(sp, rememberlastuser, needSU, cr);

		private static TEMasterDBIF DatabaseLogin(this TEUserSettingsIF settings, ServerPort sp, bool rememberlastuser, bool needSU, Creds cr = null)
		{
			if (!settings.CheckFQDN())
				return null;

			return new FrmLoginModel(settings, sp, rememberlastuser, cr, needSU).Show();
		}

		/// <summary> Check if FQDN is Necessary when connecting from outside network</summary>

		public static bool CheckFQDN(this TEUserSettingsIF settings)
		{
			try
			{
				return settings.CheckFQDN2();
			}
			catch (Exception ex)
			{
				// An exception from CheckFQDN2 is reported here and counts as a failed check.
				Component.ExTEMessageBoxIF.ActiveUIFB.ShowError("error.InvalidDBServername", ex.InnerException);
				return false;
			}
		}
	}
}
