/*
 * XML declaration tag: Name "xml", version and encoding attributes, isQm set, so it opens "<?xml"
 * and ends "?>".
 */
namespace Telvinia.Data.Base
{
//Qm factory
public class XTagXML : XTag
{
  public XTagXML(string vers="1.0", string enc="utf-8",TagWSXml ws=null):
    base("xml",new XAtt[]{new XAtt("version", vers), new XAtt("encoding", enc)})
  {isQm=true;
    this.ws=ws;
  }//constr
  }//cls
}//ns
