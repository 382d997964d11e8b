/*
 * Defines the in-memory pieces of an XML tree: attributes and their collection, a typed element
 * list, and the comment and text node bases. It also provides a token tying an element to its
 * surrounding whitespace. ApplyRecurring walks a tag and all its descendants through ChildTags.
 */
using Telvinia.Component;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Telvinia.Data.Base
{
    /// <summary>   Extension <see cref="XTag"/>. </summary>
    public static class ExtXTag
    {
        /// <summary>   A XTag extension method that apply recurring. </summary>
        public static void ApplyRecurring(this XTag x, System.Action<XTag> a)
        {
            // Pre-order: the action sees a tag before any of its children.
            a(x);
            foreach (var xx in x.ChildTags)
            {
                xx.ApplyRecurring(a);
            }
        }
    }
    /// <summary> For an XML structured with whitespace </summary>
    public class TokenXML : Telvinia.Component.TokenAbs
    {
        public TagWSXml ws1 { get; protected set; }
        public TagWSXml ws2 { get; protected set; }
        public XElm elm { get; protected set; }
        public TokenXML(System.Action a, XElm tag, TagWSXml ws1aft, TagWSXml wsend) : base(a)
        {
            this.ws1 = ws1aft;
            this.elm = tag;
            this.ws2 = wsend;
        }
    }

    public class XAtt
    {
        public string Name { get; private set; }
        public string Value { get; set; }
        public override string ToString()
        {
            return ExString.exFmt("{0} {1}", Name, Value);
        }
        public XAtt(string name, string value)
        {
            Name = name;
            Value = value;
        }
        /// <summary>
        /// Creates the attribute through the element's owner document and returns it without
        /// attaching it to the element.
        /// </summary>
        public XmlAttribute toXML(XmlElement el)
        {
            XmlAttribute att = (XmlAttribute)el.OwnerDocument.CreateNode(XmlNodeType.Attribute, Name, null);
            att.InnerText = Value;
            return att;
        }
    }
    /// <summary>
    /// Keeps attributes in insertion order and allows duplicate names.
    /// </summary>
    public class XCollAtt : List<XAtt>
    {
        public XCollAtt(params XAtt[] atts) : base(atts.ToList())
        {
        }
        public XAtt Add(XAtt att)
        {
            base.Add(att);
            return att;
        }
        public XAtt Add(string name, string value)
        {
            return Add(new XAtt(name, value));
        }
        /// <summary>   To dictionary. </summary>
        public Dictionary<string, string> toDic()
        {
            // Dictionary.Add throws when two attributes share a name.
            Dictionary<string, string> atts = new Dictionary<string, string>();
            foreach (var x in this)
            {
                atts.Add(x.Name, x.Value);
            }
            return atts;
        }
        public bool ContainsAtt(string s)
        {
            return this.Any(p => p.Name.Equals(s));
        }
        public XAtt this[string n]
        {
            get
            {
                // Returns the first attribute with that name, or null when there is none.
                return this.Where(p => p.Name.Equals(n)).FirstOrDefault();
            }
        }
    }

    /// <summary>
    /// The generic Add and Insert return the item with its own subtype, so a caller can add an
    /// element and keep using it typed.
    /// </summary>
    public class XCollbase<T> : List<T> where T : XElm
    {
        /// <summary>   Initializes a new instance of the <see cref="XCol`1"/> class. </summary>
        public XCollbase() : base() { }
        /// <summary>   Adds. </summary>
        public T2 Add<T2>(T2 t) where T2 : T
        {
            base.Add(t);
            return t;
        }
        /// <summary>   Inserts. </summary>
        public T2 Insert<T2>(int i, T2 t) where T2 : T
        {
            base.Insert(i, t);
            return t;
        }
        /// <summary>   Shifts. </summary>
        public T2 Shift<T2>(T2 t) where T2 : T
        {
            // Places the element at index 0, before all existing items.
            return this.Insert<T2>(0, t);
        }
    }
    public class XCom : XComTxt
    {
        public override string ToString()
        {
            return Txt;
        }
        public override XMLTypEnum Typ
        {
            get
            {
                return XMLTypEnum.Com;
            }
        }
        public XCom(string txt = null) : base(txt) { }
        public override string OpenStart { get { return @"<!--"; } }

        public override string getOpenEnd(bool doOpen)
        {
            return "-->";
        }
    }
    /// <summary>
    /// Base for nodes whose content is a single text string. ForceClosed is true, so these nodes
    /// are never given a separate closing tag.
    /// </summary>
    public abstract class XComTxt : XElm
    {
        public XComTxt(string txt = null)
        {
            Txt = txt;
        }
        public string Txt { get; internal set; }
        public override bool ForceClosed
        {
            get
            {
                return true;
            }
        }
        public string TxtAndWS
        {
            get { return ExString.exFmt("{0}{1}{2}", ws.Bef, Txt, ws.Aft); }
        }
        public override string ToString()
        {
            return TxtAndWS;
        }

        /// <summary>
        /// Empty only when the text is null or "" and no whitespace surrounds it.
        /// </summary>
        public override bool isEmpty => Txt.exIsNullOrEmpty() && ws.IsEmpty;
    }
}
