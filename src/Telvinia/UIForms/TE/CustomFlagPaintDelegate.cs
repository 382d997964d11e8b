/*
 * Loads the custom-flag tiles once into a static array indexed by flag, state (Selected or
 * Unselected) and size (12, 16 or 24 pixels), looking each tile up in resources by flag number and
 * suffixes. An instance paints the tile of one UI slot. HandlePaint turns the nullable State into
 * a StateEnum and the slot into a data index through its FlagPaintParas, then draws at the
 * position those parameters compute plus DynamicOffset. FlagPaintParas describes the tile grid:
 * tiles per row, label width, first shown flag and size class. A null State draws nothing except
 * at menu size, where one shared icon is drawn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using Telvinia.Resources;
using static Telvinia.UIForms.TE.CustomFlagPaintDelegate.FlagPaintParas;

namespace Telvinia.UIForms.TE
{
    public class CustomFlagPaintDelegate
    {
        /// <summary>
        /// Sets the first array dimension, which also gives the flag count that
        /// CustomflagsDataGridViewColumn reads through images.GetLength(0).
        /// </summary>
        static readonly int FlagCount = 6;
        static readonly string FlagBitmapFileName = "CustomFlagIcon";

        /// <summary>
        /// Built once when the type is initialised. ResourceManager.GetObject returns null for an
        /// unknown name, so any tile may be null.
        /// </summary>
        public static readonly Image[,,] images = createImgArrayV3();

        public CustomFlagPaintDelegate(int uiIndex, FlagPaintParas paras, String Text = null)
        {
            this.Text = Text;
            Parameters = paras;
            UIIndex = uiIndex;
        }
        /// <summary>
        /// Added to every drawn position, on top of the clip corner and any grid shift.
        /// </summary>
        public Point DynamicOffset { get; set; }

        /// <summary>
        /// The (int) casts index dimensions of length 2 and 3, so Selected and Unselected must stay
        /// within 0..1 and the sizes within 0..2.
        /// </summary>
        public static Image getImage12(int index, StateEnum state)
        {
            if (state == StateEnum.Unseltec)
                return null;

            return images[index, (int)state, (int)SizeEnum.sMini];
        }
        public static Image getImage16(int index, StateEnum state)
        {
            if (state == StateEnum.Unseltec)
                return null;

            return images[index, (int)state, (int)SizeEnum.sSmall];
        }
        public static Image getImage24(int index, StateEnum state)
        {
            // For the null state the index is ignored, and the same full icon is returned for
            // every flag.
            if (state == StateEnum.Unseltec)
                return Resources.Resources.CustomFlagIcon_full_24x24;

            return images[index, (int)state, (int)SizeEnum.sMenu];
        }

        /// <summary>
        /// Pieces joined into resource names; each piece already begins with an underscore.
        /// </summary>
        internal static class suffix
        {
            internal static String size24 = "_24x24";
            internal static String size16 = "_16x16";
            internal static String size12 = "_12x12";
            internal static String size8 = "_8x8";
            internal static String Small = "_Small";
            internal static String Large = "_Large";
            //suffix types
            internal static String INvrt = "_Invrt";
            internal static String Faint = "_faint";
            internal static String Strong = "_strng";
            internal static String Full = "_full";
            internal static String Strk = "_strk";
            internal static String None = "_none";
            internal static String Check = "_chck";
            internal static String Delete = "_dele";
        }

        /*new version replacing 8 by 12 for twip 15*/
        private static Image[,,] createImgArrayV3()
        {
            String fileName;
            Image[,,] arr = new Image[FlagCount, 2, 3];

            var rm = Resources.Resources.ResourceManager;

            for (int i = 0; i < FlagCount; i++)
            {
                // Flag number padded to three digits: flag 5 gives CustomFlagIcon_005.
                String fbfileName = FlagBitmapFileName + "_" + (i).ToString("D3");

                // With the separator added here, the 12-pixel Selected name for flag 5 is
                // CustomFlagIcon_005__full_12x12; Unselected uses the _strk tile.
                fileName = fbfileName + "_" + suffix.Full + suffix.size12;
                arr[i, (int)StateEnum.Selected, (int)SizeEnum.sMini] = (Image)rm.GetObject(fileName);
                fileName = fbfileName + "_" + suffix.Strk + suffix.size12;
                arr[i, (int)StateEnum.Unselected, (int)SizeEnum.sMini] = (Image)rm.GetObject(fileName);

                fileName = fbfileName + "_" + suffix.Full + suffix.size16;
                arr[i, (int)StateEnum.Selected, (int)SizeEnum.sSmall] = (Image)rm.GetObject(fileName);
                fileName = fbfileName + "_" + suffix.Strk + suffix.size16;
                arr[i, (int)StateEnum.Unselected, (int)SizeEnum.sSmall] = (Image)rm.GetObject(fileName);

                fileName = fbfileName + "_" + suffix.Full + suffix.size24;
                arr[i, (int)StateEnum.Selected, (int)SizeEnum.sMenu] = (Image)rm.GetObject(fileName);
                fileName = fbfileName + "_" + suffix.Strk + suffix.size24;
                arr[i, (int)StateEnum.Unselected, (int)SizeEnum.sMenu] = (Image)rm.GetObject(fileName);
            }
            return arr;
        }

        /*the old version using the Three states:
         * suffix.None for checkbox
         * suffix.Check for strong
         * suffix.Delete for faint*/
        private static Image[,,] createImgArray()
        {
            String fileName;
            // Three states by three sizes. At 12 pixels the strong tile is taken without the check
            // suffix, unlike at 16 and 24.
            Image[,,] arr = new Image[FlagCount, 3, 3];

            var rm = Resources.Resources.ResourceManager;

            for (int i = 0; i < FlagCount; i++)
            {
                String fbfileName = FlagBitmapFileName + "_" + (i).ToString("D3");

                fileName = fbfileName + suffix.None + suffix.Faint + suffix.size12;
                arr[i, 2, 0] = (Image)rm.GetObject(fileName);
                fileName = fbfileName + suffix.None + suffix.Strong + suffix.size12;
                arr[i, 1, 0] = (Image)rm.GetObject(fileName);
                fileName = fbfileName + suffix.Delete + suffix.Faint + suffix.size12;
                arr[i, 0, 0] = (Image)rm.GetObject(fileName);

                fileName = fbfileName + suffix.None + suffix.Faint + suffix.size16;
                arr[i, 2, 1] = (Image)rm.GetObject(fileName);
                fileName = fbfileName + suffix.Check + suffix.Strong + suffix.size16;
                arr[i, 1, 1] = (Image)rm.GetObject(fileName);
                fileName = fbfileName + suffix.Delete + suffix.Faint + suffix.size16;
                arr[i, 0, 1] = (Image)rm.GetObject(fileName);

                fileName = fbfileName + suffix.None + suffix.Faint + suffix.size24;
                arr[i, 2, 2] = (Image)rm.GetObject(fileName);
                fileName = fbfileName + suffix.Check + suffix.Strong + suffix.size24;
                arr[i, 1, 2] = (Image)rm.GetObject(fileName);
                fileName = fbfileName + suffix.Delete + suffix.Faint + suffix.size24;
                arr[i, 0, 2] = (Image)rm.GetObject(fileName);
            }
            return arr;
        }

        public int UIIndex
        {
            get;
            protected set;
        }

        public bool? State { get; set; }

        public FlagPaintParas Parameters { get; set; }

        public String Text { get; protected set; }

        public void HandlePaint(object sender, PaintEventArgs e)
        {
            // null maps to Unseltec, true to Selected, false to Unselected.
            StateEnum st = State == null ? StateEnum.Unseltec :
                (State.Value ? StateEnum.Selected : StateEnum.Unselected);

            if (st == StateEnum.Unseltec)
            {
                // Only the menu size draws anything for the null state; -1 is passed as the index
                // because getImage24 ignores it then.
                if (Parameters.TileSizeclass == SizeEnum.sMenu)
                {
                    e.Graphics.DrawImage(getImage24(-1, st), Parameters.getPositionWithOffset(UIIndex,
                        e.ClipRectangle, DynamicOffset));
                }
                return;
            }

            // The slot plus FirstTile gives the flag: with FirstTile 2, slot 1 draws flag 3. An
            // index outside 0..FlagCount-1 makes the array access throw IndexOutOfRangeException.
            var img = images[Parameters.getDataIndex(UIIndex), (int)st, (int)Parameters.TileSizeclass

                ];


            e.Graphics.DrawImage(img, Parameters.getPositionWithOffset(UIIndex, e.ClipRectangle, DynamicOffset));
        }

        public class FlagPaintParas
        {
            public bool Shift
            {
                get;
                set;
            }
            /// <summary>
            /// Its corner is 0,0, so getPosition without a clip rectangle returns just the grid
            /// shift, or 0,0 when Shift is off.
            /// </summary>
            protected static System.Drawing.Rectangle Maxrect = new System.Drawing.Rectangle(0, 0, Int32.MaxValue, Int32.MaxValue);
            public int LabelWidth
            {
                get;
                set;
            }

            public int TilesPerRow
            {
                get;
                set;
            }
            public int TotalTiles { get; set; }

            public int FirstTile { get; set; }

            public SizeEnum TileSizeclass { get; set; }

            /// <summary>
            /// Any other size class throws.
            /// </summary>
            public int TrueTileSize
            {
                get
                {
                    switch (TileSizeclass)
                    {
                        case SizeEnum.sMini: return 12;
                        case SizeEnum.sSmall: return 16;
                        case SizeEnum.sMenu: return 24;
                        default: throw new Exception();
                    }
                }
            }

            /// <summary>
            /// With 16-pixel tiles, a 40-pixel label and 3 tiles per row, each cell is 56 wide and
            /// a row is 168.
            /// </summary>
            public int TotalWidth { get { return TrueSingleWidth * TilesPerRow; } }

            public int TrueSingleWidth { get { return TrueTileSize + LabelWidth; } }

            /// <summary>
            /// Rounds up: 7 tiles at 3 per row give 2 + 1 = 3 rows. TilesPerRow 0 throws
            /// DivideByZeroException.
            /// </summary>
            public int RowCount { get { return (TotalTiles / TilesPerRow + ((TotalTiles % TilesPerRow) > 0 ? 1 : 0)); } }

            /// <summary>
            /// Labels add only width, so the row height is the tile size.
            /// </summary>
            public int TotalHeight { get { return RowCount * TrueTileSize; } }

            /// <summary>
            /// computes index in the UI panel
            /// </summary>
            /// <param name="dataIndex">index in data collection</param>
            /// <returns>UI coordinate</returns>
            public int getUIIndex(int dataIndex)
            {
                // Inverse of getDataIndex. Flags before FirstTile have no slot, so they throw.
                int ret = dataIndex - FirstTile;
                if (ret < 0) throw new Exception();
                return ret;
            }

            public int getDataIndex(int uiIndex) => uiIndex + FirstTile;

            public int getXShift(int uiIndex)
            {
                // Column of the slot times the cell width: slot 4 at 3 per row with 56-wide cells
                // is column 1, at x 56.
                return ((uiIndex % TilesPerRow) * TrueSingleWidth);
            }

            public int getYShift(int uiIndex)
            {
                // Row of the slot times the tile height: slot 4 at 3 per row with 16-pixel tiles
                // is row 1, at y 16.
                return ((uiIndex / TilesPerRow) * TrueTileSize);
            }

            public Point getPosition(int uiIndex) => getPosition(uiIndex, Maxrect);

            /// <summary>This functon takes the UI index as input, not the data index</summary>
            public Point getPosition(int uiIndex, System.Drawing.Rectangle ClipRectangle)
            {
                var X = getXShift(uiIndex);
                var Y = getYShift(uiIndex);

                // Without Shift the grid offsets are left out, and every slot lands on the clip
                // corner.
                return new Point(ClipRectangle.X + (Shift ? X : 0), ClipRectangle.Y + (Shift ? Y : 0));
            }

            internal Point getPositionWithOffset(int uiIndex, System.Drawing.Rectangle ClipRectangle, Point offset)
            {
                var X = getXShift(uiIndex);
                var Y = getYShift(uiIndex);

                // Same as getPosition, with the offset added to both axes.
                return new Point(offset.X + ClipRectangle.X + (Shift ? X : 0), offset.Y + ClipRectangle.Y + (Shift ? Y : 0));
            }
        }
    }
}
