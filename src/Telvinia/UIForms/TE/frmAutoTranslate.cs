using System;
using System.Collections.Generic;
using Telvinia.AutoTranslation;
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.UIForms.TE
{
    /// <summary>
    /// Options of the automatic translation: the translation service and whether existing translations are
    /// replaced; shows how many source characters that sends.
    /// </summary>
    public class frmAutoTranslate : WinDialogTE
    {
        private readonly Func<bool, long> countChars;
        private readonly ucBRABEVIOInput<TranslationServices> cbService = new ucBRABEVIOInput<TranslationServices>(nameof(cbService), EqualityComparer<TranslationServices>.Default) { Name = nameof(cbService) };
        private readonly ucCheckInput ckReplace = new ucCheckInput(nameof(ckReplace), false) { Name = nameof(ckReplace) };
        private readonly ucLbl lblChars = new ucLbl("", false) { Name = nameof(lblChars) };

        /// <param name="service">index of the service chosen first</param>
        /// <param name="countChars">characters to translate, with or without replacing existing translations</param>
        public frmAutoTranslate(SessionIF s, int service, Func<bool, long> countChars)
        {
            this.countChars = countChars;
            at = new AutoTranslationImp(s.DS.EffCuls);
            cbService.ItemsRaw = new List<TranslationServices> { TranslationServices.DeepL, TranslationServices.Google, TranslationServices.Microsoft };
            cbService.SelectedIndex = service;
            ckReplace.evChg += updChars;
            Controls.Add(new ucWrapPanel(false, cbService, ckReplace, lblChars, new ucBtnsOKCancel()));
            Name = nameof(frmAutoTranslate);
            this.LocalizeControl();
            updChars();
        }

        private void updChars()
        {
            if (countChars != null)
                lblChars.Text = countChars(ReplaceExistingTexts).ToString();
        }

        /// <summary>the cultures to translate between</summary>
        public AutoTranslationImp at { get; }

        public bool ReplaceExistingTexts => ckReplace.Checked;

        public TranslationServices SelectedService => cbService.SelectedItem;
    }
}
