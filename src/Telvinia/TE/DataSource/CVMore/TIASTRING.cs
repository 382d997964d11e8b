/*
 * Holds string constants for TIA project data: folder and file labels, XML type and element names,
 * and short tokens.
 */
using System;
using Telvinia.Component;

namespace Telvinia.TE.DataSource.CVMore {
    /// <summary>
    /// As const fields, these values are copied into each assembly that uses them, so a changed
    /// value takes effect there only after that assembly is rebuilt.
    /// </summary>
    public static class TIASTRING {
        public const String zzz = null;
        public const String TIAProjctInfo = "TIAProjctInfo"; //Projektkommentare TIA-Daten
        public const String ProjectLibrory = "ProjectLibrory";//Bibliothekskommentare im Projekt
        public const String HMI_Info = "HMI_Info"; //HMIinfo Screenshots, Projektbilder
        public const String Screens = "Screens";//Screens images
        /// <summary>
        /// Singular forms sit beside the plural folder names Screens and Textlists.
        /// </summary>
        public const String Screen = "Screen";
        public const String Textlists = "Textlists";//Textlisten
        public const String Textlist = "Textlist";
        /// <summary>
        /// The dotted values name screen, popup screen and screen template types respectively.
        /// </summary>
        public const String HmiScreenScreen = "Hmi.Screen.Screen";
        public const String HmiScreenScreenPopup = "Hmi.Screen.ScreenPopup";
        public const String HmiScreenScreenTemplate = "Hmi.Screen.ScreenTemplate";
        public const String HmiTextGraphicListTextList = "Hmi.TextGraphicList.TextList"; //Textliste TIA-Segmente


        public const String AttributeList = "AttributeList";
        public const String Name = "Name";
        public const String Document = "Document";
        public const String SL = "SL";
        public const String Streichliste = "Streichliste";

        public const String IMP = "Imp";
        public const String Exp = "Exp";
        public const String VTR = "VTR";
        public const String Projektinfo = "Projektinfo";
        public const String HMI = "HMI";
        public const String BBS = "BBS";
        public const String PRJ = "PRJ";
        public const String TELVINIA = "TELVINIA";
        public const String KDE = "KDE";
        public const String Panels = "Panels";
    }
}
