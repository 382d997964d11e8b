/*
 * Holds a source and a target Font, as built by IniSectionCol.BuildIniFontPair.
 */
using Telvinia.Component;
using System.Drawing;
namespace Telvinia.Data.Base
{
  public class FontPair : SrcTgtPair<Font>
  {
        public FontPair(Font s, Font t): base(s,t)
    {      
    }
  }
}
