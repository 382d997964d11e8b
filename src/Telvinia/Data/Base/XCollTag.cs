/*
 * Collection of XTag with lookups by local Name and helpers that build a tag from a name and
 * optional text, then add it.
 */
using Telvinia.Component;
using System.Collections.Generic;
using System.Linq;


namespace Telvinia.Data.Base
{
  public class XCollTag:XCollbase<XTag>
{  
    public bool ContainsTag(string s)
  {
      return this.Any(p => p.Name.Equals(s));
  }

    public XTag Add(string tag, string content)  
  { 
      return this.Add(new XTag(tag, content)); 
    }

    public XTag Add(string tag, int content)  
    {
      return Add(tag, content.ToString());
    }

    public XTag Add(string tag)
  {
      return this.Add(new XTag(tag));
    }

    /// <summary>
    /// Returns a new list of every tag whose Name equals n, empty if none; "t" finds a tag built as
    /// "w:t".
    /// </summary>
    public List<XTag> this[string n]
    {
      get { return this.Where(p => p.Name.Equals(n)).ToList(); }
    }
 
    public XTag ShiftTag(string tag)
    {
      return this.Shift(new XTag(tag));
    }
  }//cls

}//ns
