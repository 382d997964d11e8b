/*
 * Page measurement constants and unit conversions in twips, RTF's unit of 1/20 point, 1440 per
 * inch.
 */
using System;

namespace Rtf
{
    class PaperConsts
    {
        public const int TWIP = 1;
        public const int POINT = 20; // 20 TWIP
        public const int INCH = 1440; //20*72; // 20-TWIP = 72-Point=1-Inch
        /// <summary>
        /// 1440 / 2.54 = 566.93, rounded to 567 twips.
        /// </summary>
        public static readonly int CM = Convert.ToInt32(INCH_TO_CM(INCH));
        public const int A4_WDITH = 11905;
        public const int MONITOR_DPI = 96;
        /// <summary>
        /// 12240 × 15840 twips is 8.5 × 11 inches; margins of 1800 and 1440 twips are 1.25 and 1
        /// inch.
        /// </summary>
        public const int DEF_PAGE_WIDTH = 12240;
        public const int DEF_PAGE_HEIGHT = 15840;
        public const int DEF_PAGE_MARGIN_LR = 1800;
        public const int DEF_PAGE_MARGIN_TB = 1440;

        public static double CM_TO_INCH(double cm) { return cm / 2.54; }
        public static double INCH_TO_CM(double inch) { return inch / 2.54; }
        public static int POINTS_TO_TWIPS(int i) { return i * POINT; }
        public static int INCH_TO_TWIPS(double i) { return Convert.ToInt32(i * (double) INCH); }
        public static double TWIPS_TO_CM(int i) { return (i / (PaperConsts.CM*1.0)); }
        public static int CM_TO_TWIPS(double i) { return 0; }
        public static double MONITOR_Pixel_TO_INCH(int i) { return (i * 1.0 / (1.0 * PaperConsts.MONITOR_DPI)); }
        /// <summary>
        /// Pixels at 96 DPI: 96 px is 1 inch, or 1440 twips, and 10 px gives 150.
        /// </summary>
        public static int PIXEL_TO_TWIPS(int pixels) { return Convert.ToInt32(  INCH_TO_TWIPS(MONITOR_Pixel_TO_INCH(pixels)));}
        /// <summary>
        /// Rounds the pixel count first, so 10.6 px counts as 11 and gives 165 twips.
        /// </summary>
        public static int PIXEL_TO_TWIPS(double pixels) { return PIXEL_TO_TWIPS(Convert.ToInt32( pixels)); }
    }
}
