/*
 * Builds a grid of TotalTiles ucPickFlag tiles, keyed by UI index, whose layout comes from
 * Parameters. The user's changes to any tile arrive at HandleFlagElementStateChangeUser. It
 * updates ActiveMask and InvertMask, plus ActiveBit in single mode, and raises SelectionChanged.
 * In multi mode each tile keeps its own bit in both masks. In single mode one change replaces the
 * whole selection, and the tile's state is reset afterwards. The constructor must set Parameters,
 * MultiMode and TriMode before myInit creates the tiles, because each tile takes TriMode and
 * Parameters when it is built.
 */
namespace Telvinia.UIForms.TE
{
    #region Using

    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Telvinia.TE.Forms;

    using Telvinia.Data.Base;

    using Telvinia.TE.Ops;

    #endregion Using

    public partial class ucFilterFlagsGrp :
        UserControl
    {
        private const int defaultTilesCount = 1;

        public ucFilterFlagsGrp(
            bool     AllowMultiSelect,
            bool     AllowIndividualInvert,
            bool     ShowIndices,
            int      totalTiles = defaultTilesCount,
            int      firstIndex = 0,
            int      tilesPerRow = defaultTilesCount)
        {
            // tilesPerRow must be 1 to 4; any other value throws before anything is built.
            if (tilesPerRow < 1 | tilesPerRow > 4)
            {
                throw new ArgumentOutOfRangeException();
            }

            this.ShowIndices = ShowIndices;

            this.TotalTiles = totalTiles;
            this.Parameters = new CustomFlagPaintDelegate.FlagPaintParas
            {
                TilesPerRow = tilesPerRow,

                TotalTiles = totalTiles,
                FirstTile  = firstIndex,

                TileSizeclass = SizeEnum.sMenu,

                LabelWidth = this.ShowIndices ? 160 : 0,

                Shift = false,
            };

            // The client size is taken from the layout parameters, so it depends on the tile
            // count, the tiles per row and the label width.
            this.ClientSize = new System.Drawing.Size(this.Parameters.TotalWidth, this.Parameters.TotalHeight);

            this.MultiMode = AllowMultiSelect;
            this.TriMode   = AllowIndividualInvert;

            this.InitializeComponent();
            myInit();
        }

        private void addUCPickFlag(int UIIndex)
        {
            int DataIndex = this.Parameters.getDataIndex(UIIndex);

            this.UIIndexToFlagControls.Add(UIIndex,
                new ucPickFlag(UIIndex, this.TriMode, Parameters, null));
            this.Controls.Add(this.UIIndexToFlagControls[UIIndex]);
            this.UIIndexToFlagControls[UIIndex].StateChangedUser +=
                HandleFlagElementStateChangeUser;
        }

        public void ToggleFlagUIIndex(int i)
        {
            this.UIIndexToFlagControls[i].FeedToggle();
        }

        /// <summary>
        /// The data index is turned into a UI key by subtracting FirstTile; with FirstTile 8, data
        /// index 10 toggles tile 2.
        /// </summary>
        public void ToggleFlagDataIndex(int i)
        {
            this.UIIndexToFlagControls[i - Parameters.FirstTile].FeedToggle();
        }

        internal void setValue(
            long active,
            long invert)
        {
            // Sends the same two masks to every tile; this control's ActiveMask and InvertMask are
            // left as they are.
            foreach(ucPickFlag u in this.UIIndexToFlagControls.Values)
            {
                u.setValue(active, invert);
            }
        }

        private void myInit()
        {
            // ActiveBit -1 means that no single-mode selection exists.
            this.ActiveBit  = -1;
            this.ActiveMask = 0;
            this.UIIndexToFlagControls = new Dictionary<int, ucPickFlag>();

            for (int i = 0; i < this.TotalTiles; i++)
            {
                this.addUCPickFlag(i);
            }
        }

        public CustomFlagPaintDelegate.FlagPaintParas Parameters
        {
            get;
            protected set;
        }

        public int TotalTiles
        {
            get;
            protected set;
        }

        public bool ShowIndices
        {
            get;
            protected set;
        }

        public bool MultiMode
        {
            get;
            protected set;
        }

        public bool TriMode
        {
            get;
            protected set;
        }

        public bool HasSelection
        {
            get
            {
                // Only ActiveMask counts, so a selection made only of inverted bits reports false.
                return this.ActiveMask != 0;
            }
        }

        public int TilesPerRowOBSOLETE
        {
            get;
            protected set;
        }

        public int ActiveBit
        {
            get;
            protected set;
        }

        public long ActiveMask
        {
            get;
            protected set;
        }

        public long InvertMask
        {
            get;
            protected set;
        }

        protected Dictionary<int, ucPickFlag> UIIndexToFlagControls;

        private void HandleFlagElementStateChangeUser(int i)
        {
            if (this.MultiMode)
            {
                HandleMultiFlagElementStateChange(i);
            }
            else
            {
                HandleSingleFlagElementStateChange(i);
            }
        }

        private void HandleSingleFlagElementStateChange(int i)
        {
            ucPickFlag fctl = this.UIIndexToFlagControls[i];

            bool? triState = fctl.State;

            if (triState.HasValue == false)
            {
                this.ActiveBit  = -1;
                this.ActiveMask =  0;
                this.InvertMask =  0;
            }
            else
            {
                // Single mode uses the data index of tile i as the bit; data index 3 gives ActiveMask 8, and the
                // InvertMask becomes 8 when the tile's state is false and 0 when it is true.
                this.ActiveBit  = this.Parameters.getDataIndex(i);
                this.ActiveMask =  1;

                this.ActiveMask <<= this.ActiveBit;

                this.InvertMask   =  (bool)triState ? 0 : this.ActiveMask;
            }

            // The tile is reset after its state is read, so the choice lives only in the masks.
            fctl.ResetState();

            this.onSelectionChanged();
        }

        private void HandleMultiFlagElementStateChange(int i)
        {
            ucPickFlag fctl = this.UIIndexToFlagControls[i];

            bool? triState = fctl.State;

            // Multi mode places the bit at the data index from Parameters, which may differ from
            // the UI index i.
            int DataIndex = this.Parameters.getDataIndex(i);

            long AddToMask = 1;
            // The mask is a long, so data indices 0 to 63 each map to their own bit; DataIndex 5
            // gives 32.
            AddToMask <<= DataIndex;

            // A null state clears the bit in both masks, false moves it to InvertMask only, and
            // true moves it to ActiveMask only, so a bit is never set in both masks.
            if (triState.HasValue == false)
            {
                this.ActiveMask &= ~AddToMask;
                this.InvertMask &= ~AddToMask;
            }
            else if ((bool)triState == false)
            {
                this.ActiveMask &= ~AddToMask;
                this.InvertMask |=  AddToMask;
            }
            else
            {
                this.ActiveMask |=  AddToMask;
                this.InvertMask &= ~AddToMask;
            }

            this.onSelectionChanged();
        }

        public event EventHandler SelectionChanged;

        protected void onSelectionChanged()
        {
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged(this, EventArgs.Empty);
            }
        }
    }
}
