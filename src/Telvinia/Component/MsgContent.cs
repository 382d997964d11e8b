/*
 * Holds one message to log and show. Every constructor chains to the last one, which derives the
 * buttons and icon from typ. A missing title defaults to the enum name of typ. An exception's
 * stack trace becomes the word list, one trimmed line per entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Telvinia.Component
{
    public class MsgContent
    {
        public override string ToString() {
            return msg;
        }

        public MsgContent(MsgTyp typ,string s) : this(typ, new UITitle(typ.ToString()), s) { }

        /// <summary>
        /// The exception's Message becomes the body text.
        /// </summary>
        public MsgContent(MsgTyp typ, Exception x) : this(typ, new UITitle(typ.ToString()), x.Message, x) { }

        public MsgContent(MsgTyp typ, UITitle title, string msg) : this(typ, title, msg,new List<string>()) {}

        public MsgContent(MsgTyp typ,string msg, IEnumerable<string> words) : this(typ, new UITitle(typ.ToString()),msg, words) { }

        public MsgContent(MsgTyp typ, string msg, Exception x) : this(typ, new UITitle(typ.ToString()), msg, x) { }

        /// <summary>
        /// An exception that was never thrown has a null StackTrace and gets an empty list. Trim
        /// also drops the '\r' left by splitting CRLF text on '\n'.
        /// </summary>
        public MsgContent(MsgTyp typ, UITitle title, string msg, Exception x)
            : this(typ, title, msg, x.StackTrace == null ? new List<string>() : x.StackTrace.Split('\n').Select(p => p.Trim()).ToList()) { }

        public MsgContent(MsgTyp typ, UITitle title, string msg, IEnumerable<string> words)
        {
            this.typ = typ;
            this.title = title;
            this.msg = msg;
            this.bnts = typ.getBtn2();
            this.icon = typ.getIcon();
            this.words = words;
        }

        public MsgTyp typ { get; protected set; }

        public UITitle title { get; protected set; }

        public string msg { get; protected set; }

        public EnumCtlBtn bnts { get; protected set; }

        public MessageBoxIcon icon { get; protected set; }

        public IEnumerable<string> words { get; protected set; }
    }
}
