/*
 * Builds an in-memory XML tree. XTag is the element node: elms_ keeps every child, text and tag,
 * in order, and childs_ keeps tag children alone, so output order and name lookup use separate
 * collections. A name with a colon is split into nameprefix and Name and rejoined in FullName.
 * OpenStart, getOpenEnd and Clos give the markup around a tag, and isEmpty tells whether it has
 * inner content. Find walks down a path of names or XPSeg segments. XDT is a separate name tree.
 */
using Telvinia.Component;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Telvinia.Data.Base
{
  public class XDT : XElm
  {
    public XDT(string n)
    {
      Childs = new List<XDT>();
      Name = n;
    }//Constr name

    public void Add(XDT dt)
    {
      Childs.Add(dt);
    }//Add

    public string Name { get; internal set; }
    public string Txt { get; internal set; }

    private List<XDT> Childs { get; set; }

    override public XMLTypEnum Typ { get { return XMLTypEnum.DT; } }

    public override string OpenStart
    { get { throw new NotImplementedException(); } }

    public override bool ForceClosed
    { get { throw new NotImplementedException(); } }

    public override string getOpenEnd(bool doOpen)
    { throw new NotImplementedException(); }

    public override bool isEmpty
    { get { throw new NotImplementedException(); } }
  }//XDT

  public class XTag : XElm
  {
    /// <summary>
    /// Namespace URIs of the Office Open XML variant types and custom properties schemas.
    /// </summary>
    internal const string schemaVt=
@"http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes";
    internal const string schemaCustom=
@"http://schemas.openxmlformats.org/officeDocument/2006/custom-properties";

    /// <summary>
    /// Descends one level per path entry into the first child tag whose local Name equals path[i];
    /// from i = 0, ["a","b"] returns this, then its first a, then that a's first b. A missing name
    /// makes First() throw InvalidOperationException.
    /// </summary>
    public XTag Find(List<string> path,int i)
    {
      if (i < path.Count)
        return childs_[path[i]].First().Find(path, i + 1);
      return this;
    }

     /// <summary>
     /// Each segment narrows child tags to Name == seg.Typ, then takes the one whose Name attribute
     /// equals seg.Name if seg.Name is set, else the one at index seg.No in that narrowed list; i
     /// is raised before recursing.
     /// </summary>
     public XTag Find(XPSegss path,int i)
    {
      if (i< path.Count)
      {
      XPSeg seg=path[i];
      var  l = ChildTags.Where(p=>p.Name==seg.Typ).ToList();
        
        XTag xt = (seg.Name.exIsNotNullOrEmpty() ?
          l.Where(p => p.getAttNameVal == seg.Name).First() :
          l[seg.No]);
        return xt.Find(path,	i=i+1);
      }//if
      return this;
    }

    /// <summary>
    /// Joins TxtAndWS of the leading child elements and stops at the first tag, so for text, text,
    /// tag, text only the first two count.
    /// </summary>
    public string WSAndTxtAfterOpening
    {
      get
      {
        var o = new StringBuilder();
        var l = ChildElms;
        for (int i = 0; i < l.Count; i++)
        {
          
          if(l[i].isTag) break;
          o.Append ((l [i] as XComTxt).TxtAndWS);
        }//for
        return o.ToString();
      }
    }

    public string WSAndTxtTextOnly
    {
      get
      {
        throw new Exception();
      }
    }

    override public XMLTypEnum Typ { get { return XMLTypEnum.Tag; } }


    public override string ToString()
    {
      return "{0}: {1}".exFmt(FullName, Value);
    }

    public XTag(string name, string text, params XAtt[] atts)
      : this(name, text, new XCollAtt(atts))
    {
    }//Constr for oneline and textonly

    public XTag(string name, string text, XCollAtt atts)
      : this(name, atts)
    {
      Add(new XTxt(text) { ws = TagWSXml.EMPTY });
    }//Constr for oneline and textonly

    public XTag(string name, params XAtt[] atts)
      : this(name, new XCollAtt(atts))
    { }

    /// <summary>
    /// Splits at ':': "w:t" gives Name "t" and nameprefix "w"; without a colon nameprefix stays
    /// null, and a null name leaves both unset.
    /// </summary>
    public XTag(string name, XCollAtt atts)
    {
      childs_ = new XCollTag();
      elms_ = new XElmColl();
      if(name!=null)
      {
        Name = name.Split(':').Last();
        if(name.Contains(":")) nameprefix = name.Split(':')[0];
      }
      Atts = atts;
    }//Constr empty

    public TagWSXml WSClosing { get; set; }

    /// <summary>
    /// True only when no child element reports reqOutput and WSClosing is null or IsEmpty.
    /// </summary>
    public override bool isEmpty
    {
      get
      {
        return !ReqChildrenOutput && (WSClosing == null||WSClosing.IsEmpty);
      }
    }

    public bool ReqChildrenOutput
    {
      get { return elms_.Any(p => p.reqOutput); }
    }

    public bool isQm { get; internal set; }

    public override bool ForceClosed
    {
      get
      {
        return isQm;
      }
    }

    public string Clos { get { return String.Format("</{0}>", FullName); } }

    public override string OpenStart
    {
      get
      {
        if (isQm)
          return String.Format("<?{0}", FullName);
        else
          return String.Format("<{0}", FullName);
      }

    }

    /// <summary>
    /// For isQm always "?&gt;"; otherwise doOpen chooses "&gt;" for an opened tag or " /&gt;" for a
    /// self-closed one.
    /// </summary>
    public override string getOpenEnd(bool doOpen)
    {
      if (isQm)
        return "?>";
      else
      {
        if (doOpen)
          return ">";
        else return " />";
      }
    }

    public virtual string FullName
    {
      get
      {
        if (nameprefix != null)
          return "{0}:{1}".exFmt(nameprefix, Name);
        else return Name;
      }
    }


    public virtual string Name { get; internal set; }
    public virtual string nameprefix { get; set; }

    public XCollAtt Atts { get; set; }

    public int AttCount { get { return Atts.Count; } }

    public bool hasAtts { get { return Atts.Count > 0; } }

    public XAtt getAtt(int i)
    {
      return Atts[i];
    }

    public XAtt getAtt(String s)
    {
      return Atts.Where(p => p.Name.Equals(s)).FirstOrDefault();

    }

    public string getAttNameVal { get { return getAtt("Name").Value; } }

    public XAtt CurrAtt
    {
      get
      {
        if (!hasAtts) return null;
        return Atts.Last();
      }
    }


    public XAtt Add(XAtt t)
    {
      return Atts.Add(t);
    }


    XElmColl elms_ { get; set; }
    XCollTag childs_ { get; set; }
    /// <summary>
    /// Both build new lists, so adding to or removing from them leaves the tag's children
    /// unchanged.
    /// </summary>
    public List<XElm> ChildElms { get { return new List<XElm>(elms_); } }
    public List<XTag> ChildTags { get { return new List<XTag>(childs_); } }

    public int ChildTagCount { get { return childs_.Count; } }
    public int ChildElmCount { get { return elms_.Count; } }

    public bool hasChildTags { get { return ChildTagCount > 0; } }

    public XTag getChild(int i)
    {
      return childs_[i];
    }//getChild

    public XElm getElm(int i)
    {
      return elms_[i]; 
    }//getElm

    public List<XTag> this[string s]
    {
      get { return childs_[s]; }
    }//indexer

    public bool ContainsTag(string s)
    {
      return childs_.ContainsTag(s);
    }

    public XTag CurrChild
    {
      get
      {
        if (!hasChildTags) return null;
        return childs_.Last();
      }
    }

    /// <summary>
    /// Puts the tag in elms_ for output order and hands the result to childs_ for name lookup.
    /// Overloads bind on static type, so an XTag held as XElm goes to Add(XElm) and only reaches
    /// elms_.
    /// </summary>
    public XTag Add(XTag t)
    {
      return childs_.Add(elms_.Add(t));
    }
    
    public XElm Add(XElm t)
    {
      return elms_.Add(t);
    }

    /// <summary>
    /// Text tag with attributes; Add(string, int) reaches it through ToString, so 5 becomes "5".
    /// </summary>
    public XTag  Add(string tag, string content, params XAtt[] atts)
    {
      XTag t = new XTag(tag, content, atts);
      return Add(t);
    }

    public XTag Add(string tag, int content)
    {
      return Add(tag, content.ToString());
    }

    //@overwrite no atts
    public XTag Add(string tag, TagWSXml ws1=null , TagWSXml ws2=null)
    {
      // ws1 becomes the tag's ws and ws2 its WSClosing; a one-argument Add(tag) binds to this
      // overload.
      var v = new XTag(tag, new XAtt[] { });
      v.ws = ws1;v.WSClosing = ws2;
      return Add(v);
    }

    /// <summary>
    /// First XTxt in child order, or null, so ReplaceFirstText needs at least one text child.
    /// </summary>
    public XTxt TxtFirst { 
      get {
        return elms_.Where(p => p
          is XTxt).
          Cast<XTxt>().
          FirstOrDefault();
      }
    }

    public void ReplaceFirstText(string s)
    {
      TxtFirst.Txt = s;
    }


    virtual public String InnerText { get { return Value; } set { throw new Exception(); } }

    /////pseudos
    public List<XTag> SelectNodes(String name)
    {
      return childs_[name];
    }

    /// <summary>
    /// SelectNodes, Elements and the indexer share one lookup; the single forms use First() and
    /// throw when none match.
    /// </summary>
    public XTag SelectSingleNode(String name)
    {
      return childs_[name].First();
    }

    public List<XTag> Elements(String name)
    {
      return childs_[name];
    }

    public XTag Element(String name)
    {
      return childs_[name].First();
    }

    public List<XAtt> Attributes(String name)
    {
      return Atts.Where(p => p.Name.Equals(name)).ToList();
    }

    public XAtt Attribute(String name)
    {
      return Attributes(name).First();
    }

    /// <summary>
    /// With no child tags this is the leading text; once any child tag exists it is the literal
    /// "...", e.g. &lt;a&gt;x&lt;b/&gt;&lt;/a&gt; gives "...".
    /// </summary>
    virtual public String Value
    {
      get 
      {
        if (childs_.Count == 0)
          return WSAndTxtAfterOpening;
        
        return "...";
      }
    }

  }//cls

  public class XTagVar
  {
    public XTagVar()
    {
    }
  }

}//ns
