using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.TE.Forms;
using Telvinia.TE.LicenseCheck;

namespace Telvinia.TE.Client
{
    /// <summary>
    /// Helpers of the main form and its windows: focus and clipboard of plain controls, cell fonts, toolstrip positions,
    /// the licence text of the message boxes.
    /// </summary>
    public static class TEHelpers
    {
        public static Font DefaultCellFont => Control.DefaultFont;

        /// <summary>The innermost active control below c.</summary>
        public static Control GetActiveControl(Control c)
        {
            Control active = c;
            while (active is ContainerControl cc && cc.ActiveControl != null)
                active = cc.ActiveControl;
            return active;
        }

        /// <summary>The form owning c (the main form also for floating windows).</summary>
        public static Form GetMainForm(Control c)
        {
            Form f = c.FindForm();
            while (f?.Owner != null)
                f = f.Owner;
            return f;
        }

        public static void CutFromControl(Control c)
        {
            if (c is TETextBox te) te.Cut();
            else if (c is TextBoxBase tb) tb.Cut();
        }

        public static void CopyFromControl(Control c)
        {
            if (c is TETextBox te) te.Copy();
            else if (c is TextBoxBase tb) tb.Copy();
        }

        public static void PasteToControl(Control c)
        {
            if (c is TETextBox te) te.Paste(false);
            else if (c is TextBoxBase tb) tb.Paste();
        }

        public static void ClearControl(Control c)
        {
            if (c is TETextBox te) te.Clear();
            else if (c is TextBoxBase tb) tb.Clear();
        }

        /// <summary>The culture of a translation column ("txt|de-DE").</summary>
        public static Cul GetCultureFromTranslationColumn(DataGridViewColumn col)
        {
            return ExCol.getColCul(col.Name);
        }

        /// <summary>Stores the location of each toolstrip in the setting "&lt;name&gt;Location" (tsFileEditLocation …).</summary>
        public static void SaveToolstripPositions(SessionIF s, List<ToolStrip> toolstrips)
        {
            if (toolstrips == null) return;
            foreach (ToolStrip ts in toolstrips)
            {
                var p = typeof(TEUserSettingsIF).GetProperty(ts.Name + "Location");
                if (p != null)
                    p.SetValue(s.UserSettings, new PointConverter().ConvertToInvariantString(ts.Location));
            }
        }

        /// <summary>The licence text of the message boxes: licensed or demo, with the licence name.</summary>
        public static void UpdateLicenseMessage(bool licensed)
        {
            ExTEMessageBoxIF.Licensed = licensed;
            ExTEMessageBoxIF.LicenseInfo = LicData.I.LicenseName;
        }

        public static void UpdateLicenseMessage()
        {
            UpdateLicenseMessage(LicData.I.licModel != EnumLicModel.none);
        }
    }
}
