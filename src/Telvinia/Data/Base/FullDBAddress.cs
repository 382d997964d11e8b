/*
 * Database addresses written as "dbname@host:port", with 5432 as the port when none is given.
 * FullDBAddress orders and compares by its ToString text. The extension methods split such strings
 * and check host names as fully qualified domain names. GetServerAndPort also resolves the name
 * through DNS.
 */
using Telvinia.Component;
using System;
using System.Net;
using System.Text.RegularExpressions;

namespace Telvinia.Data.Base
{
  public class FullDBAddress : IComparable<FullDBAddress>
  {
    public string dbname { get ; }

    public string server { get ; }

    public int port { get ; }

    public ServerPort ServerPort => new ServerPort( server, port ) ;

    public FullDBAddress ( string n, ServerPort sp ) : this( n, sp.Server, sp.Port ) { }

    public FullDBAddress ( string n, string s, int p )
    {
      dbname = n ;
      server = s ;
      port = p ;
    }

    public override string ToString () { return $"{dbname}@{server}:{port}" ; }
    public FullDBAddress NewDB ( string dbname ) { return new FullDBAddress( dbname, this.server, this.port ) ; }
    /// <summary>
    /// Comparison uses the whole "db@server:port" text, so port 5432 sorts before port 80 because
    /// '5' comes before '8'. A null other throws.
    /// </summary>
    public          int CompareTo ( FullDBAddress other )                      => ToString().CompareTo( other.ToString() ) ;
    /// <summary>
    /// Null and objects of any other type are never equal.
    /// </summary>
    public override bool Equals ( object         obj )                        => obj is FullDBAddress other && CompareTo( other ) == 0 ;
  }

  public static class ExtFullDBAddress
  {
    public static FullDBAddress GetDBFullAddress ( this string dbhostport )
    {
      var (name, server, port) = GetDBHostPort( dbhostport ) ;
      return new FullDBAddress( name, server, port ) ;
    }

    public static ServerPort GetDBServerPort ( this string dbhostport )
    {
      var res  = dbhostport.exSplit( ':' ) ;
      // Only the first two pieces are used: "host:6000" gives port 6000, "host" gives 5432, and a
      // non-numeric port makes int.Parse throw.
      var port = res.Count > 1  ? int.Parse( res[ 1 ] ) : 5432 ;
      return new ServerPort( res[ 0 ], port ) ;
    }

    private static (string name, string host, int port) GetDBHostPort ( this string dbhostport )
    {
      // The first group is greedy, so "a@b@c:5" splits as "a@b", "c", 5. "db@host:abc" misses this
      // pattern and falls to the next one, giving host "host:abc" with port 5432.
      var m1 = Regex.Matches( dbhostport, @"^(.+)@(.+):(\d+)$" ) ;
      if ( m1.Count == 0 )
      {
        m1 = Regex.Matches( dbhostport, @"^(.+)@(.+)$" ) ;
        if ( m1.Count == 0 )
          throw new ArgumentException( "Wrong format. 'dbname@host:port' or 'dbname@host' expected." ) ;
        else
          return (m1[ 0 ].Groups[ 1 ].Value, m1[ 0 ].Groups[ 2 ].Value, 5432) ;
      }
      else
        return (m1[ 0 ].Groups[ 1 ].Value, m1[ 0 ].Groups[ 2 ].Value, Convert.ToInt32( m1[ 0 ].Groups[ 3 ].Value )) ;
    }

    /// <summary>
    /// The whole string must be 1 to 254 characters. Each label is 1 to 63 letters, digits,
    /// underscores or hyphens; it may not start with a hyphen, may not be all digits followed by a
    /// dot, and may not end with a hyphen. The name must end in at least two letters.
    /// </summary>
    private static readonly Regex rxhost =
      new Regex( @"(?=^.{1,254}$)(^(?:(?!\d+\.|-)[a-zA-Z0-9_\-]{1,63}(?!-)\.?)+(?:[a-zA-Z]{2,})$)" ) ;

    /// <summary>
    /// Returns the first DNS address as text instead of the name, so "name.tld:6000" comes back as
    /// an IP string with 6000. More than one colon, a bad port, an IP literal, a name without a dot
    /// or a failed lookup all throw HostArgumentException.
    /// </summary>
    public static (string host, int port) GetServerAndPort ( this string server )
    {
      var port = 5432 ;
      string host = null ;
      var    elms = server.Split( new char[]{ ':' } ) ;
      if ( elms.Length > 2 )
        throw new HostArgumentException( "Invalid hostname" ) ;
      else if ( elms.Length < 2 )
        host = server ;
      else if ( elms.Length == 2 )
      {
        if ( ! int.TryParse( elms[ 1 ], out port ) )
          throw new HostArgumentException( "Invalid port number" ) ;

        host = elms[ 0 ] ;
      }

      // ipアドレスとしてパースできたらFQDNではない
      if ( IPAddress.TryParse( host, out var ip ) )
        throw new HostArgumentException( "Invalid Fully qualified domain name, it looks like an ip address" ) ;

      // FQDNの書式にマッチする かつ .が含まれること
      if ( ! rxhost.Match( host ).Success || ! host.Contains( "." ) )
        throw new HostArgumentException( "Invalid Fully qualified domain name" ) ;

      try
      {
        // Any lookup failure, including indexing an empty result, is wrapped so callers see one
        // exception type.
        host = Dns.GetHostAddresses( host )[ 0 ].ToString() ;
      }
      catch ( Exception ex )
      {
        throw new HostArgumentException( "Invalid hostname", ex ) ;
      }

      return (host, port) ;
    }

    /// <summary>
    /// 指定されたサーバーがすべてFQDN形式であるかチェック
    /// </summary>
    public static bool CheckFQDN2 ( this TEUserSettingsIF settings )
    {
      // Runs the same split and name checks as GetServerAndPort on each server key, but without
      // DNS, and throws plain Exception or InvalidOperationException instead. It returns true only
      // when every key passes, and also when there are no keys.
      foreach ( var server in settings.Servers.Keys )
      {
        var port = 5432 ;
        string host = null ;
        var    elms = server.Split( new char[]{ ':' } ) ;
        if ( elms.Length > 2 )
          throw new Exception( "Invalid hostname" ) ;
        else if ( elms.Length < 2 )
          host = server ;
        else if ( elms.Length == 2 )
        {
          if ( ! int.TryParse( elms[ 1 ], out port ) )
            throw new InvalidOperationException( "Invalid port number" ) ;

          host = elms[ 0 ] ;
        }

        // ipアドレスとしてパースできたらFQDNではない
        if ( IPAddress.TryParse( host, out var ip ) )
          throw new Exception( "Invalid Fully qualified domain name, it looks like an ip address" ) ;

        // FQDNの書式にマッチする かつ .が含まれること
        if ( ! rxhost.Match( host ).Success || ! host.Contains( "." ) )
          throw new Exception( "Invalid Fully qualified domain name" ) ;
      }

      return true ;
    }
  }
}
