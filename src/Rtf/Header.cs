using System.ComponentModel;
using System.IO;


namespace Rtf
{
    class Header : BaseElement
    {
        protected internal override bool mustHaveChildren
        {
            get { return false; ; }
        }

        protected internal override void terminate(StreamWriter w)
        {
        }

        internal Header(ManageSet mgs)
        {
            children = new BaseElement[] { new FontTable(mgs), new ColorTable(mgs) };
        }
        
        [DefaultValue(1)]
        [DefaultTag("rtf")]
        protected internal int? version { get; protected set; }

        public enum charsets
        {
            ansi = 0
        }
        [DefaultValue(charsets.ansi)]
        [EnumTag]
        protected internal charsets? charset { get; protected set; }

        [DefaultValue(0)]
        [DefaultTag("deff")]
        protected internal int? defFont { get; protected set; }// fonttable may be ommited if its only one font

        /// <summary>
        /// ansicpg Tag references to character set, means RTF default charset (for old reader)
        /// it is references when primary charset=0 ==ansi
        /// </summary>
            protected int? _ansicpg = 1252;
        [DefaultValue(1252)]
        [DefaultTag("ansicpg")]
        protected internal int? ansicpg
        {
            get
            {
                if (charset != null && (charset & charsets.ansi) == charsets.ansi)
                {
                    return _ansicpg;
                }
                return null;
            }
            protected set
            {
                _ansicpg = value;
            }
        }
        /// <summary>
        /// Doc default latin/english
        /// </summary>
        [DefaultValue(1031)]
        [DefaultTag("deflang")]
        protected internal int? defLang { get; protected set; }
        /// <summary>
        /// default Language Doc FE (far east)
        /// </summary>
        [DefaultValue(1031)]  // German - 1031
        [DefaultTag("deflangfe")]
        protected internal int? defLangfe { get; protected set; }

        [DefaultValue(1031)]
        [DefaultTag("deflangnp")]
        protected internal int? defLangnp { get; protected set; }

        /// <summary>
        /// default Language Doc FE  (far east)
        /// </summary>
        [DefaultValue(1031)]  // German - 1031
        [DefaultTag("deflangfenp")]
        protected internal int? defLangfenp { get; protected set; }

    }
}
