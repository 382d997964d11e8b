/*
 * Describes a folder that can hold up to four files, named after fixed categories and sharing one
 * extension. The paths are built once in the constructor, while the file existence checks run
 * again on every read.
 */
using Telvinia.Component;
using Telvinia.Resources;
using System;

namespace Telvinia.Data.Base
{
    public class WCFPanel : AngebotTextGroup
    {
        public const String m = "Messages";
        public const String i = "InfoHelp";
        public const String o = "Others";
        public const String s = "Screens";
        public const String zzz = null;

        public string    Fld { get; }
        public Telvinia.Component.FileExtEnum Ext { get; }
        /// <summary>
        /// Each read queries the file system, so the result follows files that are created or
        /// deleted later.
        /// </summary>
        public bool hasInf => System.IO.File.Exists(FNInf);
        public bool hasMsg => System.IO.File.Exists(FNMsg);
        public bool hasOtr => System.IO.File.Exists(FNOtr);
        public bool hasImg => System.IO.File.Exists(FNImg);
        public string FNInf { get; }
        public string FNMsg { get; }
        public string FNOtr { get; }
        public string FNImg { get; }
        public WCFPanel(String f, FileExtEnum e) : base()
        {
            this.Fld = f;
            this.Ext = e;
            // Each path is the folder, the category name, a dot and the enum value's name, for
            // example Messages followed by that extension.
            FNInf = System.IO.Path.Combine(Fld, i + "." + Ext);
            FNMsg = System.IO.Path.Combine(Fld, m + "." + Ext);
            FNOtr = System.IO.Path.Combine(Fld, o + "." + Ext);
            FNImg = System.IO.Path.Combine(Fld, s + "." + Ext);
        }
        /// <summary>
        /// The order is screens, messages, others and info. A missing file leaves null in its slot,
        /// so positions stay fixed.
        /// </summary>
        public string[] Data => new string[] { hasImg ? FNImg : null, hasMsg ? FNMsg : null, hasOtr ? FNOtr : null, hasInf ? FNInf : null };
    }
}
