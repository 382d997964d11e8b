/*
 * Wraps a parsed JSON object and reads the string under its "message" key.
 */
namespace Telvinia.Data.Base
{
  public class JDeepMsg : JObj
  {
    public JDeepMsg ( JObj o ) : base( o ) { }

    public string Msg => ( props[ "message" ] as JStr ).s ;
  }
}
