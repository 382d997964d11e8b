/*
 * A dialog for picking punctuation characters or one free text for a similarity filter, plus a
 * language-neutral flag, with saved per-user defaults. Callers may preset Characters or Strings
 * before showing it, and afterwards read Characters, Strings, WantsString and UseASCII.
 * setDefaultCheckBox and setDefaultStringValue load defaults from the session's user settings. The
 * save button writes them back as a '1'/'0' string with one character per checkbox, a mode word
 * and a 'w'/'f' flag. The order of the array all links each checkbox to its position in that
 * string, so saving and restoring both depend on it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.UIForms.TE
{
    /// <summary>
    /// Represents a new lightweight filter window that allows the user to select 
    /// a range of <see cref="char"/>s and <see cref="string"/>s. This filter
    /// window fulfills purely generic filter functions and can be applied by
    /// other user forms. The forms outcome is automatically localized by
    /// <see cref="ExLngTxts.LocalizeControl(Control)"/>.
    /// </summary>
    /// <since>4.6.2</since>
    public class frmSimilarityFilter : Form
    {
        /// <summary>
        /// The order of this array sets each checkbox's index in SimilarityFilterSettings. It has
        /// fourteen entries, with chkBrackets last at index 13. Select-all and string mode act on
        /// every entry.
        /// </summary>
        private readonly CheckBox[] all;
        /// <summary>
        /// Session whose UserSettings holds the saved defaults. The two setDefault methods read
        /// them and btnSaveAsStandard_Click writes them.
        /// </summary>
        private readonly SessionIF s;
        private IContainer components;
        private Button btnOK;
        private Button btnCancel;
        private GroupBox grpCharacters;
        private TextBox txtString;
        private CheckBox chkDoubleQuote;
        private CheckBox chkDegree;
        private CheckBox chkQuestionMark;
        private CheckBox chkMinus;
        private CheckBox chkPlus;
        private CheckBox chkComma;
        private CheckBox chkSemicolon;
        private CheckBox chkColon;
        private CheckBox chkPeriod;
        private Label label2;
        private CheckBox chkString;
        private GroupBox grpComparision;
        private CheckBox chkUseASCII;
        private CheckBox chkExclamationMark;
        private CheckBox chkGreaterThan;
        private CheckBox chkLessThan;
        private CheckBox chkSelectAll;
        private CheckBox chkUnderline;
        private Button btnSaveAsStandard;
        private CheckBox chkBrackets;

        /// <summary>
        /// There are two valid ways to configure the dialog forms input
        /// value setter. The first one calls the dialog forms 
        /// <see cref="Characters"/> property and passes the most significant
        /// characters as an enumerable object as parameter. The second one is
        /// achieved by invocation of <see cref="Strings"/> property
        /// and the most significant values as enumeration for this form.
        /// </summary>
        /// <param name="s"></param>
        public frmSimilarityFilter(SessionIF s)
        {
            InitializeComponent();
            // The text box starts disabled because chkString starts unchecked. From then on,
            // chkString_CheckedChanged keeps the two in step.
            txtString.Enabled = false;
            chkUseASCII.Checked = true;
            this.s = s;
            // Built after InitializeComponent, because the checkbox fields are null until it runs.
            all = new[] {chkPeriod, chkComma, chkColon, chkSemicolon, chkDoubleQuote, chkLessThan,chkUnderline, chkPlus, chkMinus, chkQuestionMark, chkExclamationMark, chkDegree, chkGreaterThan,chkBrackets};
            this.LocalizeControl();
        }

        public void setDefaultCheckBox()
        {
            if (chkSelectAll.Checked) { all.exForEach(p => { p.Checked = true; }); }
            for (int i = 0; i < all.Length; i++)
            {
                // Each character of the saved string drives the box at the same index: '1' checks
                // it and anything else clears it. For example, "10000000000001" checks only period
                // and brackets. The string needs at least fourteen characters, or the indexer
                // throws.
                all[i].Checked = s.UserSettings.SimilarityFilterSettings[i].Equals('1');
            }
            // Index 13 is chkBrackets' slot in all, so this reads the same character the loop
            // already applied.
            chkBrackets.Checked = (s.UserSettings.SimilarityFilterSettings[13].Equals('1'));
            // Accepts 'w', which is what btnSaveAsStandard_Click writes for checked, and also '1'.
            // Any other first character, including the saved 'f', clears the box.
            chkUseASCII.Checked = s.UserSettings.SimilarityFilterCheckBoxLanguageDefaultValue[0].Equals('1') || s.UserSettings.SimilarityFilterCheckBoxLanguageDefaultValue[0].Equals('w');
        }

        /// <summary>
        /// The saved text is restored on every call unless it is a single space. chkString is
        /// checked only when the saved mode is "StringValue" and AnzahlAufrufe is zero.
        /// </summary>
        public void setDefaultStringValue(int AnzahlAufrufe)
        {

            if (!s.UserSettings.SimilarityFilterDefaultStringValue.Equals(" ")) //Enables the possibility that just no Textvalue is available. 
            {
                txtString.Text = s.UserSettings.SimilarityFilterDefaultStringValue;
                if (s.UserSettings.SimilarityFilterStringValueOrCheckBoxDefault.Equals("StringValue")&& AnzahlAufrufe == 0 ) //This line rechecks that just at the first opening the string value would be the default value. 
                {
                    chkString.Checked = true;
                }
            }
        }
        /// <summary>
        /// Gets or sets the selected <see cref="char"/> range for the filter
        /// window. The <see cref="char"/> array is seen as filter criterion
        /// for other filter indexers. If the <see cref="Characters"/> property
        /// getter has been invoked, it will return all one character literals
        /// that have been checkmarked within this form. On the other hand,
        /// if the correspondent setter is being called, the passed range of
        /// selected <see cref="char"/>s are checkmarked within this form.
        /// </summary>
        public List<char> Characters
        {
            get
            {
                // The result order follows this if chain, not the layout. For example, with comma
                // and period checked the result is ',' then '.'.
                var result = new List<char>() ;
                if (chkComma.Checked) { result.Add(','); }
                if (chkColon.Checked) { result.Add(':');}
                if (chkDegree.Checked) { result.Add('°');}
                if (chkDoubleQuote.Checked) { result.Add('"');}
                if (chkMinus.Checked) { result.Add('-');}
                if (chkPeriod.Checked) { result.Add('.');}
                if (chkPlus.Checked) { result.Add('+');}
                if (chkQuestionMark.Checked) { result.Add('?');}
                if (chkExclamationMark.Checked) { result.Add('!');}
                if (chkSemicolon.Checked) { result.Add(';');}
                if (chkLessThan.Checked) { result.Add('<');}
                if (chkGreaterThan.Checked) { result.Add('>');}
                if (chkUnderline.Checked) { result.Add('_');}
                // AddRange over a string adds each bracket character on its own, so one checkbox
                // contributes many entries.
                if (chkBrackets.Checked) { result.AddRange("(){}[]⟨⟩⟦⟧〔〕⸤⸥｢｣");}
                return result;
            }
            set
            {
                // Only checks boxes and never clears them. Unknown characters are ignored.
                // chkBrackets reacts only to '(', which still lets the getter's output round-trip,
                // because that output contains '('.
                foreach (var character in value) {
                    switch (character)
                    {
                        case ',':
                            chkComma.Checked = true;
                            break;
                        case ':':
                            chkColon.Checked = true;
                            break;
                        case '°':
                            chkDegree.Checked = true;
                            break;
                        case '"':
                            chkDoubleQuote.Checked = true;
                            break;
                        case '-':
                            chkMinus.Checked = true;
                            break;
                        case '.':
                            chkPeriod.Checked = true;
                            break;
                        case '+':
                            chkPlus.Checked = true;
                            break;
                        case '?':
                            chkQuestionMark.Checked = true;
                            break;
                        case '!':
                            chkExclamationMark.Checked = true;
                            break;
                        case ';':
                            chkSemicolon.Checked = true;
                            break;
                        case '<':
                            chkLessThan.Checked = true;
                            break;
                        case '>':
                            chkGreaterThan.Checked = true;
                            break;
                        case '_':
                            chkUnderline.Checked = true;
                            break;
                        case '(':
                            chkBrackets.Checked = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Represents the selected <see cref="string"/>s of the
        /// <see cref="frmSimilarityFilter"/>. The <see cref="string"/> list
        /// can act as filter criterion for filter indexers. If the
        /// <see cref="Strings"/> property getter has been invoked, the form
        /// will return all one-string literals that have been checkmarked
        /// by the user. On the other hand, if the correspondent setter is 
        /// called, the passed range of selected <see cref="string"/>s are 
        /// checkmarked by this form.
        /// </summary>
        public List<string> Strings
        {
            get
            {
                var result = new List<string>();
                // Returns at most one entry, the whole text, and an empty list when the box is
                // empty. It ignores chkString, so callers use WantsString to know whether text
                // mode is on.
                if (txtString.Text.Length != 0) { result.Add(txtString.Text);}
                return result;
            }
            set
            {
                // Items are appended to any existing text with no separator, so ["ab","cd"] gives
                // "abcd". A non-empty list checks chkString, whose CheckedChanged handler then
                // enables the text box.
                foreach (var item in value) { txtString.AppendText(item);}
                if (value.Count != 0) { chkString.Checked = true;}
            }
        }
        /// <summary>
        /// Represents the checked state of the <see cref="frmSimilarityFilter"/>.
        /// The property tells an invoke whether the user desires to filter the
        /// texts by one particular <see cref="string"/> value or not.
        /// </summary>
        public bool WantsString   { get { return chkString.Checked;}}

        /// <summary>
        /// Represents whether the user desires to use ASCII values instead of
        /// white space comparison.
        /// </summary>
        public bool UseASCII
        {
            // Reads and writes the "Language neutral" checkbox directly.
            get { return chkUseASCII.Checked;}
            set { chkUseASCII.Checked = value;}
        }

        private void chkString_CheckedChanged(object sender, EventArgs e)
        {
            // Text mode and checkbox mode exclude each other in the UI. Disabled boxes keep their
            // checked state, so the Characters getter still reports them.
            all.exForEach(p => { p.Enabled = !chkString.Checked; });
            chkSelectAll.Enabled = !chkString.Checked;
            txtString.Enabled = chkString.Checked;
        }

        /// <summary>
        /// Copies select-all's new state onto every box in all. Checking boxes one by one does not
        /// update select-all.
        /// </summary>
        private void chkSelectAll_Click(object sender, EventArgs e) { all.exForEach(p => { p.Checked = chkSelectAll.Checked; }); }

        private void btnSaveAsStandard_Click(object sender, EventArgs e)
        {
               // txtString.Enabled matches chkString.Checked through chkString_CheckedChanged, so
               // it selects the mode. Text mode saves only the text and "StringValue", and leaves
               // the saved checkbox string unchanged.
               if (txtString.Enabled)
                {
                    s.UserSettings.SimilarityFilterDefaultStringValue = txtString.Text;
                    s.UserSettings.SimilarityFilterStringValueOrCheckBoxDefault = "StringValue";
                }
               else
                {
                    // One character per box in the order of all. For example, with only period and
                    // comma checked the result is "11000000000000".
                    s.UserSettings.SimilarityFilterSettings = all.Aggregate("", (p, cb) => p += (cb.Checked ? '1' : '0').ToString());
                    s.UserSettings.SimilarityFilterStringValueOrCheckBoxDefault = "Checkbox";
                }
            // The language flag is saved in both modes, as 'w' or 'f'.
            s.UserSettings.SimilarityFilterCheckBoxLanguageDefaultValue = (chkUseASCII.Checked) ? "w" : "f"; 

        }

        /// <summary>
        /// Disposes the designer container when one exists, then performs the base form disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires three handlers: chkSelectAll Click, chkString CheckedChanged
        /// and btnSaveAsStandard Click. OK and Cancel close the dialog through DialogResult and
        /// through the AcceptButton and CancelButton settings. The constructor localizes the texts
        /// afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.grpCharacters = new GroupBox();
            this.chkBrackets = new CheckBox();
            this.chkUnderline = new CheckBox();
            this.chkGreaterThan = new CheckBox();
            this.chkLessThan = new CheckBox();
            this.chkSelectAll = new CheckBox();
            this.chkExclamationMark = new CheckBox();
            this.chkString = new CheckBox();
            this.label2 = new Label();
            this.txtString = new TextBox();
            this.chkDoubleQuote = new CheckBox();
            this.chkDegree = new CheckBox();
            this.chkQuestionMark = new CheckBox();
            this.chkMinus = new CheckBox();
            this.chkPlus = new CheckBox();
            this.chkComma = new CheckBox();
            this.chkSemicolon = new CheckBox();
            this.chkColon = new CheckBox();
            this.chkPeriod = new CheckBox();
            this.grpComparision = new GroupBox();
            this.chkUseASCII = new CheckBox();
            this.btnSaveAsStandard = new Button();
            this.grpCharacters.SuspendLayout();
            this.grpComparision.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(144, 318);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(90, 23);
            this.btnOK.TabIndex = 17;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(240, 318);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(90, 23);
            this.btnCancel.TabIndex = 18;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // grpCharacters
            // 
            this.grpCharacters.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grpCharacters.Controls.Add(this.chkBrackets);
            this.grpCharacters.Controls.Add(this.chkUnderline);
            this.grpCharacters.Controls.Add(this.chkGreaterThan);
            this.grpCharacters.Controls.Add(this.chkLessThan);
            this.grpCharacters.Controls.Add(this.chkSelectAll);
            this.grpCharacters.Controls.Add(this.chkExclamationMark);
            this.grpCharacters.Controls.Add(this.chkString);
            this.grpCharacters.Controls.Add(this.label2);
            this.grpCharacters.Controls.Add(this.txtString);
            this.grpCharacters.Controls.Add(this.chkDoubleQuote);
            this.grpCharacters.Controls.Add(this.chkDegree);
            this.grpCharacters.Controls.Add(this.chkQuestionMark);
            this.grpCharacters.Controls.Add(this.chkMinus);
            this.grpCharacters.Controls.Add(this.chkPlus);
            this.grpCharacters.Controls.Add(this.chkComma);
            this.grpCharacters.Controls.Add(this.chkSemicolon);
            this.grpCharacters.Controls.Add(this.chkColon);
            this.grpCharacters.Controls.Add(this.chkPeriod);
            this.grpCharacters.Location = new Point(12, 12);
            this.grpCharacters.Name = "grpCharacters";
            this.grpCharacters.Size = new Size(318, 300);
            this.grpCharacters.TabIndex = 0;
            this.grpCharacters.TabStop = false;
            this.grpCharacters.Text = "Characters";
            // 
            // chkBrackets
            // 
            this.chkBrackets.AutoSize = true;
            this.chkBrackets.Location = new Point(6, 177);
            this.chkBrackets.Name = "chkBrackets";
            this.chkBrackets.Size = new Size(68, 17);
            this.chkBrackets.TabIndex = 16;
            this.chkBrackets.Text = "Brackets";
            this.chkBrackets.UseVisualStyleBackColor = true;
            // 
            // chkUnderline
            // 
            this.chkUnderline.AutoSize = true;
            this.chkUnderline.Location = new Point(170, 16);
            this.chkUnderline.Name = "chkUnderline";
            this.chkUnderline.Size = new Size(96, 17);
            this.chkUnderline.TabIndex = 7;
            this.chkUnderline.Text = "Underline (' _ ')";
            this.chkUnderline.UseVisualStyleBackColor = true;
            // 
            // chkGreaterThan
            // 
            this.chkGreaterThan.AutoSize = true;
            this.chkGreaterThan.Location = new Point(170, 154);
            this.chkGreaterThan.Name = "chkGreaterThan";
            this.chkGreaterThan.Size = new Size(110, 17);
            this.chkGreaterThan.TabIndex = 13;
            this.chkGreaterThan.Text = "Greater than (' > ')";
            this.chkGreaterThan.UseVisualStyleBackColor = true;
            // 
            // chkLessThan
            // 
            this.chkLessThan.AutoSize = true;
            this.chkLessThan.Location = new Point(6, 154);
            this.chkLessThan.Name = "chkLessThan";
            this.chkLessThan.Size = new Size(97, 17);
            this.chkLessThan.TabIndex = 6;
            this.chkLessThan.Text = "Less than (' < ')";
            this.chkLessThan.UseVisualStyleBackColor = true;
            // 
            // chkSelectAll
            // 
            this.chkSelectAll.AutoSize = true;
            this.chkSelectAll.Location = new Point(6, 16);
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.Size = new Size(73, 17);
            this.chkSelectAll.TabIndex = 0;
            this.chkSelectAll.Text = "Select All ";
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.Click += new EventHandler(this.chkSelectAll_Click);
            // 
            // chkExclamationMark
            // 
            this.chkExclamationMark.AutoSize = true;
            this.chkExclamationMark.Location = new Point(170, 108);
            this.chkExclamationMark.Name = "chkExclamationMark";
            this.chkExclamationMark.Size = new Size(132, 17);
            this.chkExclamationMark.TabIndex = 11;
            this.chkExclamationMark.Text = "&Exclamation Mark (' ! ')";
            this.chkExclamationMark.UseVisualStyleBackColor = true;
            // 
            // chkString
            // 
            this.chkString.AutoSize = true;
            this.chkString.Location = new Point(6, 204);
            this.chkString.Name = "chkString";
            this.chkString.Size = new Size(58, 17);
            this.chkString.TabIndex = 14;
            this.chkString.Text = "Strings";
            this.chkString.UseVisualStyleBackColor = true;
            this.chkString.CheckedChanged += new EventHandler(this.chkString_CheckedChanged);
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label2.BorderStyle = BorderStyle.Fixed3D;
            this.label2.Location = new Point(9, 198);
            this.label2.Name = "label2";
            this.label2.Size = new Size(303, 2);
            this.label2.TabIndex = 9;
            // 
            // txtString
            // 
            this.txtString.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtString.Location = new Point(6, 227);
            this.txtString.Name = "txtString";
            this.txtString.Size = new Size(303, 20);
            this.txtString.TabIndex = 15;
            // 
            // chkDoubleQuote
            // 
            this.chkDoubleQuote.AutoSize = true;
            this.chkDoubleQuote.Location = new Point(6, 131);
            this.chkDoubleQuote.Name = "chkDoubleQuote";
            this.chkDoubleQuote.Size = new Size(116, 17);
            this.chkDoubleQuote.TabIndex = 5;
            this.chkDoubleQuote.Text = "&Double Quote (' \" ')";
            this.chkDoubleQuote.UseVisualStyleBackColor = true;
            // 
            // chkDegree
            // 
            this.chkDegree.AutoSize = true;
            this.chkDegree.Location = new Point(170, 131);
            this.chkDegree.Name = "chkDegree";
            this.chkDegree.Size = new Size(84, 17);
            this.chkDegree.TabIndex = 12;
            this.chkDegree.Text = "De&gree (' ° ')";
            this.chkDegree.UseVisualStyleBackColor = true;
            // 
            // chkQuestionMark
            // 
            this.chkQuestionMark.AutoSize = true;
            this.chkQuestionMark.Location = new Point(170, 85);
            this.chkQuestionMark.Name = "chkQuestionMark";
            this.chkQuestionMark.Size = new Size(120, 17);
            this.chkQuestionMark.TabIndex = 10;
            this.chkQuestionMark.Text = "&Question Mark (' ? ')";
            this.chkQuestionMark.UseVisualStyleBackColor = true;
            // 
            // chkMinus
            // 
            this.chkMinus.AutoSize = true;
            this.chkMinus.Location = new Point(170, 62);
            this.chkMinus.Name = "chkMinus";
            this.chkMinus.Size = new Size(76, 17);
            this.chkMinus.TabIndex = 9;
            this.chkMinus.Text = "&Minus (' - ')";
            this.chkMinus.UseVisualStyleBackColor = true;
            // 
            // chkPlus
            // 
            this.chkPlus.AutoSize = true;
            this.chkPlus.Location = new Point(170, 39);
            this.chkPlus.Name = "chkPlus";
            this.chkPlus.Size = new Size(71, 17);
            this.chkPlus.TabIndex = 8;
            this.chkPlus.Text = "P&lus (' + ')";
            this.chkPlus.UseVisualStyleBackColor = true;
            // 
            // chkComma
            // 
            this.chkComma.AutoSize = true;
            this.chkComma.Location = new Point(6, 62);
            this.chkComma.Name = "chkComma";
            this.chkComma.Size = new Size(83, 17);
            this.chkComma.TabIndex = 2;
            this.chkComma.Text = "Comm&a (' , ')";
            this.chkComma.UseVisualStyleBackColor = true;
            // 
            // chkSemicolon
            // 
            this.chkSemicolon.AutoSize = true;
            this.chkSemicolon.Location = new Point(6, 108);
            this.chkSemicolon.Name = "chkSemicolon";
            this.chkSemicolon.Size = new Size(97, 17);
            this.chkSemicolon.TabIndex = 4;
            this.chkSemicolon.Text = "S&emicolon (' ; ')";
            this.chkSemicolon.UseVisualStyleBackColor = true;
            // 
            // chkColon
            // 
            this.chkColon.AutoSize = true;
            this.chkColon.Location = new Point(6, 85);
            this.chkColon.Name = "chkColon";
            this.chkColon.Size = new Size(75, 17);
            this.chkColon.TabIndex = 3;
            this.chkColon.Text = "Colo&n (' : ')";
            this.chkColon.UseVisualStyleBackColor = true;
            // 
            // chkPeriod
            // 
            this.chkPeriod.AutoSize = true;
            this.chkPeriod.Location = new Point(6, 39);
            this.chkPeriod.Name = "chkPeriod";
            this.chkPeriod.Size = new Size(78, 17);
            this.chkPeriod.TabIndex = 1;
            this.chkPeriod.Text = "&Period (' . ')";
            this.chkPeriod.UseVisualStyleBackColor = true;
            // 
            // grpComparision
            // 
            this.grpComparision.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.grpComparision.Controls.Add(this.chkUseASCII);
            this.grpComparision.Location = new Point(12, 262);
            this.grpComparision.Name = "grpComparision";
            this.grpComparision.Size = new Size(318, 44);
            this.grpComparision.TabIndex = 1;
            this.grpComparision.TabStop = false;
            this.grpComparision.Text = "Comparision";
            // 
            // chkUseASCII
            // 
            this.chkUseASCII.AutoSize = true;
            this.chkUseASCII.Location = new Point(6, 19);
            this.chkUseASCII.Name = "chkUseASCII";
            this.chkUseASCII.Size = new Size(109, 17);
            this.chkUseASCII.TabIndex = 16;
            this.chkUseASCII.Text = "Lang&uage neutral";
            this.chkUseASCII.UseVisualStyleBackColor = true;
            // 
            // btnSaveAsStandard
            // 
            this.btnSaveAsStandard.Location = new Point(12, 318);
            this.btnSaveAsStandard.Name = "btnSaveAsStandard";
            this.btnSaveAsStandard.Size = new Size(126, 23);
            this.btnSaveAsStandard.TabIndex = 19;
            this.btnSaveAsStandard.Text = "Speichern als Standard";
            this.btnSaveAsStandard.UseVisualStyleBackColor = true;
            this.btnSaveAsStandard.Click += new EventHandler(this.btnSaveAsStandard_Click);
            // 
            // frmSimilarityFilter
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(342, 353);
            this.Controls.Add(this.btnSaveAsStandard);
            this.Controls.Add(this.grpComparision);
            this.Controls.Add(this.grpCharacters);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSimilarityFilter";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Similarity Filter";
            this.grpCharacters.ResumeLayout(false);
            this.grpCharacters.PerformLayout();
            this.grpComparision.ResumeLayout(false);
            this.grpComparision.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
