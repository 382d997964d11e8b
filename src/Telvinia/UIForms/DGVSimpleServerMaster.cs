/*
 * Editable grid of server and master entries, column 0 the server address and column 1 the master
 * name; new rows start with a fixed master name.
 */
namespace Telvinia.UIForms
{
  using Telvinia.Component;
  using Telvinia.Data.Base;
  using System;
  using System.Windows.Forms;

  public class DGVSimpleServerMaster: DGVSimple<ServerMaster>
  {
    public DGVSimpleServerMaster() :base(new System.Collections.Generic.List< ServerMaster >(),
      () => new ServerMaster() { Master = "TEMaster",},true) {
      evCVNeed+=(r,c) => { switch(c){ case 0: return r.Server; case 1: return r.Master; default: return null; } };
      // Any column other than 0 writes Master; a null or non-string value becomes an empty string.
      evCVPush+=(r,c,v) => { if(c==0) r.Server=v as string ?? "";else r.Master=v as string ?? ""; };
      CellParsing+=dgServers_CellParsing;
      CellValidating+=dgServers_CellValidating;
    }

    private void dgServers_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) {
      bool invalid=false;
      string sn=e.FormattedValue as string;
      if(e.ColumnIndex==0){
        try {
          // Empty or whitespace text is routed through the same exception as an unparseable
          // address.
          if(ExString.exIsNullOrWS(sn)) throw new HostArgumentException();
          ExtFullDBAddress.GetServerAndPort(sn);
        } catch(HostArgumentException) { invalid=true; } catch(Exception) { throw; }
        setValid(e.RowIndex,invalid);
        this[e.ColumnIndex,e.RowIndex].ErrorText=(invalid?"Server name must not be empty":"");
      }
    }

    private void dgServers_CellParsing(object sender, DataGridViewCellParsingEventArgs e) {
      if(e.ColumnIndex==0 && e.Value!=null) {
        if(!e.Value.ToString().Contains(":")) {
          // No colon means no port, so for example "db1" becomes "db1:5432".
          e.Value=e.Value.ToString()+":5432";
        } else {
          e.Value=e.Value.ToString();
        }
        e.ParsingApplied=true;
      }
    }
  }
}
