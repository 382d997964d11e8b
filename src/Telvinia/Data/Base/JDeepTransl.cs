/*
 * Reads the "translations" array of a parsed JSON object into entries, each holding a translated
 * text and its detected source language.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base
{
  public class DeepTransEnt
  {
    public string text { get ; protected set ; }

    public string detected { get ; protected set ; }

    public DeepTransEnt ( string text, string detected )
    {
      this.text = text ;
      this.detected = detected ;
    }
  }

  public class JDeepTransl : JObj
  {
    public JArr ja => ( props[ "translations" ] as JArr ) ;

    public int TrnCount => ja.list.Count ;

    public JObj getRet ( int i ) => ja.list[ i ] as JObj ;

    /// <summary>
    /// A value that is not a JStr becomes null through as, and reading .s on it then throws
    /// NullReferenceException.
    /// </summary>
    public DeepTransEnt getTrn ( int i ) => new DeepTransEnt( ( getRet( i ).props[ "text" ] as JStr ).s,
      ( getRet( i ).props[ "detected_source_language" ] as JStr ).s ) ;

    /// <summary>
    /// Builds a new list on every access, so each read walks the array again.
    /// </summary>
    public List<DeepTransEnt> rets => Enumerable.Range( 0, TrnCount ).Select( i => getTrn( i ) ).ToList() ;

    public JDeepTransl ( JObj o ) : base( o ) { }
  }
}
