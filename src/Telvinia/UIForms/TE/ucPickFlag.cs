/*
 * Shows one numbered flag as a clickable tile whose three-way value (null, true, false) is kept in
 * a CustomFlagPaintDelegate, which also paints the tile. Clicks on the control or its caption
 * label call FeedToggle. FeedToggle advances the state, raises StateChangedUser with the UI index,
 * then rewrites the caption and invalidates so the delegate repaints. setValue loads the state
 * from two bit masks at the bit given by DataIndex, and ResetState clears it without raising the
 * event.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Telvinia.UIForms.TE
{
    public class ucPickFlag : UserControl
    {
        private readonly CustomFlagPaintDelegate paintDelegate;
        
        /// <summary>
        /// Tests bit DataIndex of each mask, the invert mask first, so a bit set in both gives
        /// true. Example: DataIndex 3 gives mask 8, so invert 8 gives true, and invert 0 with
        /// active 12 gives false. Only a non-null result raises StateChangedUser and refreshes the
        /// caption and tile.
        /// </summary>
        public void setValue(long invert, long active)
        {
            long mask = 1;
            State = null;
            mask <<= DataIndex;
            if ((invert & mask) > 0)
                State = true;
            else if ((active & mask) > 0)
                State = false;
            if (State != null)
            {
                onStateChangedUser();
                HandleStateChanged();
            }
        }

        public int UIIndex { get { return paintDelegate.UIIndex; } }

        /// <summary>
        /// Maps the tile's position in the dialog to the flag number used for masks and captions;
        /// updateText treats values of zero or less separately.
        /// </summary>
        public int DataIndex { get { return Parameters.getDataIndex(paintDelegate.UIIndex); } }

        public bool TriMode { get; protected set; }

        /// <summary>
        /// Kept in the paint delegate so that painting and this control always read the same value.
        /// </summary>
        public bool? State { get { return paintDelegate.State; } protected set { paintDelegate.State = value; } }

        public CustomFlagPaintDelegate.FlagPaintParas Parameters { get; protected set; }

        public ucPickFlag(int uiIndex, bool triMode, CustomFlagPaintDelegate.FlagPaintParas paras, string Text = null)
        {
            Parameters = paras;
            TriMode = triMode;

            this.Location = new Point(Parameters.getXShift(uiIndex), Parameters.getYShift(uiIndex)); //Why doesn't that happen automatically?!?

            paintDelegate = new CustomFlagPaintDelegate(uiIndex, Parameters, Text);
            this.Paint += new PaintEventHandler(paintDelegate.HandlePaint);
            this.MouseClick += new MouseEventHandler(HandleMouseClick);
            
            this.SuspendLayout();
            // The tile is a square of TrueTileSize at the left, and the optional label takes
            // LabelWidth to its right.
            this.ClientSize = new Size(Parameters.TrueSingleWidth, Parameters.TrueTileSize);
			if(Parameters.LabelWidth > 0)
			{
				this.Controls.Add(new Label(){ Text = Text, Location = new Point(Parameters.TrueTileSize, 0), Size = new Size(Parameters.LabelWidth,Parameters.TrueTileSize), TextAlign=ContentAlignment.MiddleLeft} );
			}
            // The label covers part of the control and gets its own mouse events, so it needs the
            // same handler for clicks on the caption to toggle.
            if (this.Controls.Count > 0)
                this.Controls[0].MouseClick += new MouseEventHandler(HandleMouseClick);
            updateText();
            this.ResumeLayout(true);
        }

        private void updateText()
        {
            if (Controls.Count == 0) return;
            string formatString = null;
            if (DataIndex > 0)
            {
                if (State == null)
                    formatString = Telvinia.Resources.ExLngTxts.ExlngDefTxt("frmFilterFlags.unselected");
                else formatString = State.Value ? Telvinia.Resources.ExLngTxts.ExlngDefTxt("frmFilterFlags.selected") : Telvinia.Resources.ExLngTxts.ExlngDefTxt("frmFilterFlags.inverted");
                // A positive DataIndex is inserted into the translated format; for example, flag 3
                // goes into the selected text. Otherwise the fixed import texts are used
                // unformatted.
                Controls[0].Text = string.Format(formatString, DataIndex);
            }
            else
            {
                if (State == null)
                    formatString = Telvinia.Resources.ExLngTxts.ExlngDefTxt("frmFilterFlags.importunselected");
                else formatString = State.Value ? Telvinia.Resources.ExLngTxts.ExlngDefTxt("frmFilterFlags.importselected") : Telvinia.Resources.ExLngTxts.ExlngDefTxt("frmFilterFlags.importinverted");
                Controls[0].Text = formatString;
            }
        }

        private void HandleStateChanged()
        {
            updateText();
            // Invalidate raises Paint, where the delegate draws the new state.
            this.Invalidate();
        }

        private void HandleMouseClick(object sender, MouseEventArgs e)
        {
            FeedToggle();
        }

        public void FeedToggle()
        {
            // Tri mode cycles null, true, false, then null again. Bi mode cycles null, true, null,
            // and a false loaded by setValue falls back to null.
            if (TriMode)
                cycleStateTri();
            else
                cycleStateBi();
            // The event fires before the caption and repaint update, so handlers see the new State
            // while the old caption is still shown.
            onStateChangedUser();
            HandleStateChanged();

        }

        private void cycleStateTri()
        {
            if (State == null)
            {
                State = true;
                return;
            }
            if (State == true)
            {
                State = false;
                return;
            }
            if (State == false)
                State = null;
        }

        private void cycleStateBi()
        {
            if (State == null)
            {
                State = true;
                return;
            }
            if (State == true)
            {
                State = null;
                return;
            }
            if (State == false)
                State = null;
        }

        public void ResetState()
        {
            // Clearing never raises StateChangedUser. A refresh happens only when the previous
            // state was not null.
            var oldState = State;
            State = null;
            if (State == null && oldState == null) return;
            if (State == null || oldState == null)
            {
                HandleStateChanged();
                return;
            }
            if (State.Value ^ State.Value)
                HandleStateChanged();
        }

        /// <summary>
        /// Carries UIIndex rather than DataIndex, so subscribers can tell which tile changed.
        /// </summary>
        public event Action<int> StateChangedUser;

        protected void onStateChangedUser()
        {
            StateChangedUser?.Invoke(UIIndex);
        }

        #region disposable BS boilerpoop

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ucPickFlag
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ucPickFlag";
            this.Size = new System.Drawing.Size(36, 36);
            this.ResumeLayout(false);

        }

        #endregion
    }

}
