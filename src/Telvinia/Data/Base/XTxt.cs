/*
 * Text node: OpenStart and getOpenEnd are empty, so only its text is written, and it requires
 * output unless isEmpty.
 */
namespace Telvinia.Data.Base
{
  public class XTxt : XComTxt
  {
    public XTxt(string txt=null) : base(txt) { }

    override public XMLTypEnum Typ
    {
      get
      {
        return XMLTypEnum.Txt;
      }
    }

    public override string OpenStart
    { get { return ""; } }

    public override string getOpenEnd(bool doOpen)
    {
      return "";
    }//getOpenEnd

    public override bool reqOutput
    {
      get
      {
        return !isEmpty;
      }
    }
  }//cls
}//ns
