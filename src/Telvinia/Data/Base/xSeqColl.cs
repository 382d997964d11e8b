/*
 * Splits XML read char by char into a list of XSeq runs, each holding a state and the chars
 * gathered for it. treatchar pops one char and, depending on the state of the last run, appends
 * it, starts a new run with or without it, or rewrites the last run with a new state. A char that
 * does not fit the state throws a plain Exception.
 */
using Telvinia.Component;
using System;
using System.Collections.Generic;
using System.Linq;



namespace Telvinia.Data.Base
{
  public class xSeqColl
  {
    public xSeqColl()
    {
      // Seeds an empty whitespace-after-tag run, so Last() always has a run and the first char is
      // read as if it followed a tag.
      Add (new XSeq { cont="", stat=XSeqTypEnum.wsAftTag2 });
    }//Constr

    readonly List<XSeq> ss = new List<XSeq>();

    public XSeq this[int i] { get { return ss[i]; } } 
    public int Count { get { return ss.Count ;} }

    public XSeqTypEnum currState { get { return Last().stat; } }
    public string currCont 
    { 
      get { return Last().cont; } 
      set { Last().cont = value; } 
    }

    public XSeq Last()
    {
      return ss.Last();
    }
    public void Add(XSeq s)
    {
      ss.Add(s);
    }
    /// <summary>
    /// The first char opens the run and the rest are appended to it; an empty sequence makes First
    /// throw InvalidOperationException.
    /// </summary>
    void newstate(IEnumerable<char> c, XSeqTypEnum s)
    {
      newstate(c.First(), s);
      oldstate(c.Skip(1));
    }//newstate

    /// <summary>
    /// Replaces the last run with one that has the char appended and the new state; for example,
    /// Tag_Open &lt; plus ! becomes ComOrDOCTYPE_Open &lt;!.
    /// </summary>
    void changestate(char c, XSeqTypEnum s)
    {
      var l1 = Last();
      ss.RemoveAt (ss.Count- 1);
      Add(new XSeq { cont = l1.cont + c, stat = s });
    }//changestate

    /// <summary>
    /// With useChar false the new run starts empty, so quotes, the equals sign and the space after
    /// a tag name are kept in no run.
    /// </summary>
    void newstate(char c, XSeqTypEnum s, bool useChar = true)
    {
      Add (new XSeq { cont = useChar ? c.ToString() : "", stat = s });
    }//newstate
    void oldstate(IEnumerable<char> c)
    {
      c.exForEach(p => currCont += p.ToString ());
    }//oldstate

    void oldstate(char c)
    {
      currCont += c.ToString();
    }//oldstate

    void error(char c)
    {
      throw new Exception();
    }


    void illegalChar(char c)
    { throw new Exception(); }

    public int charcount { get; private set; }

    public void treatchar(CharSourceIF s, string sub)
    {
      char c = s.PopChar(sub);
      charcount++;

      // Trace of <a b="c">: < opens Tag_Open, a opens Tag_Name, the space opens an empty
      // wsInTagAft, b opens Propname, = opens an empty PropEqul, the quote opens an empty PropCont
      // and c is appended, the closing quote opens an empty wsInTagAft, and > opens Tag_Clos.
      // PropCont therefore holds the value without quotes, with whatever readAmp gives for each
      // entity.
      switch (currState)
      {
        case XSeqTypEnum.PropCont: switch (c)
          {
            case '"': newstate(c, XSeqTypEnum.wsInTagAft, false); break;
            case '&': oldstate(CvAmpPeek.I.readAmp(s, sub)); break;
            default: oldstate(c); break;
          } break;

        case XSeqTypEnum.PropEqul: switch (c)
          {
            case ' ': newstate(c, XSeqTypEnum.wsAftEqu, false); break;
            case '"': newstate(c, XSeqTypEnum.PropCont, false); break;
            default: illegalChar(c); break;
          } break;

        case XSeqTypEnum.wsAftEqu: switch (c)
          {
            case ' ': oldstate(c); break;
            case '"': newstate(c, XSeqTypEnum.PropCont, false); break;
            default: illegalChar(c); break;
          } break;

        case XSeqTypEnum.Propname: switch (c)
          {
            // Unlike after a tag name, the space after a bare attribute name is kept in the new
            // wsInTagAft run.
            case ' ': newstate(c, XSeqTypEnum.wsInTagAft); break;
            case '=': newstate(c, XSeqTypEnum.PropEqul, false); break;
            default: oldstate(c); break;
          } break;

        // A < inside a declaration starts a nested tag run, and > ends the declaration through
        // Com_Clos, so what follows is handled as if after a closed comment.
        case XSeqTypEnum.DT_Cont: switch(c)
          {
            case '<': newstate(c, XSeqTypEnum.Tag_Open); break;
            case '>': newstate(c, XSeqTypEnum.Com_Clos); break;
            default : oldstate(c); break;
          }break;

        case XSeqTypEnum.Com_Cont: switch(c)
          {
            case'-' : newstate(c,XSeqTypEnum.Com_Clos); break;
            default: oldstate(c); break;
          }break;

        case XSeqTypEnum.Com_Clos:
          // A single dash inside a comment is folded back. For a-b, the Com_Clos run holding - is
          // dropped and -b is appended to the Com_Cont run a, leaving one run a-b.
          if (currCont == "-" && c != '-') { ss.RemoveAt(ss.Count - 1); currCont += "-" + c; break; }
          switch (c)
          {
            case '-':
              if (currCont.Equals("-")) oldstate(c);
              else illegalChar(c);
              break;
            case '>':
              if (currCont.Equals("--")) oldstate(c);
              else illegalChar(c);
              break;
            case '\t':
            case '\n':
            case '\r':
            case ' ': newstate(c, XSeqTypEnum.wsAftTag2); break;
            case '&': newstate(CvAmpPeek.I.readAmp(s, sub), XSeqTypEnum.txt); break;
            default: newstate(c, XSeqTypEnum.txt); break;
          }break;

        case XSeqTypEnum.DOCTYPE_Open:
          if (c.Equals(' ')) newstate(c, XSeqTypEnum.DT_Cont);
          else oldstate(c);
          break;

        case XSeqTypEnum.Com_Open:
          switch (c)
          {
            case '-':
              // After the changestate from ComOrDOCTYPE_Open the run is <!-, so this dash gives
              // <!--, and the next char of any other kind starts the comment text.
              if (currCont.Equals("<!") || currCont.Equals("<!-"))
                oldstate(c);
              else illegalChar(c);
              break;

            default:
              if (currCont == "<!--")
                newstate(c, XSeqTypEnum.Com_Cont);
              else throw new Exception();
              break;
          }break;

        case XSeqTypEnum.ComOrDOCTYPE_Open:
          switch (c)
          {
            case '-': if (currCont.Equals("<!"))
              { changestate(c, XSeqTypEnum.Com_Open); break; }
              else illegalChar(c);
              break;
            case 'D':
            case 'A':
            case 'E':
              // A D, A or E after <! starts a declaration run, which gathers chars until a space.
              if (currCont.Equals("<!"))
              {
                changestate(c, XSeqTypEnum.DOCTYPE_Open); break;
              }
              else break;

            default : illegalChar(c); break;
          }break;

        case XSeqTypEnum.Tag_Open: switch (c)
          {
            case '/':
            case '?':
              if (currCont.Equals("<")) oldstate(c);
              else illegalChar(c);
              break;
            case '!':
              if (currCont.Equals("<")) { changestate(c, XSeqTypEnum.ComOrDOCTYPE_Open); break; }
              illegalChar(c); break;
            // A space right after < starts wsInTagBef, and the next char then throws at the
            // wsInTagBef case.
            case ' ': newstate(c, XSeqTypEnum.wsInTagBef, false); break;
            default: newstate(c, XSeqTypEnum.Tag_Name); break;
          } break;

        case XSeqTypEnum.Tag_Name: switch (c)
          {
            case '/': newstate(c, XSeqTypEnum.Tag_Clos); break;
            case '?': newstate(c, XSeqTypEnum.Tag_Clos); break;//in Qm Only
            case '>': newstate(c, XSeqTypEnum.Tag_Clos); break;
            case '\t':
            case '\n':
            case '\r':
            case ' ': newstate(c, XSeqTypEnum.wsInTagAft, false); break;
            default: oldstate(c); break;
          } break;

        case XSeqTypEnum.wsInTagAft:
          switch (c)
          {
            case '/':
            case '>': newstate(c, XSeqTypEnum.Tag_Clos); break;
            case '?': newstate(c, XSeqTypEnum.Tag_Clos); break;//in Qm Only
            case '\t':
            case '\n':
            case '\r':
            case ' ': oldstate(c); break;
            default: newstate(c, XSeqTypEnum.Propname); break;
          } break;

        case XSeqTypEnum.wsInTagBef: throw new Exception();

        case XSeqTypEnum.Tag_Clos:
          switch (c)
          {
            case '>':
              // A > closes a tag only after / or ?, giving /> or ?>; a > right after another >
              // throws.
              if (currCont == "?") oldstate(c);
              else if (currCont == "/") oldstate(c);
              else throw new Exception();
              break;
            case '<': newstate(c, XSeqTypEnum.Tag_Open); break;
            case '\t':
            case '\n':
            case '\r':
            case ' ': newstate(c, XSeqTypEnum.wsAftTag2); break;
            case '&': newstate(CvAmpPeek.I.readAmp(s, sub), XSeqTypEnum.txt); break;
            default: newstate(c, XSeqTypEnum.txt); break;
          }break;

        case XSeqTypEnum.wsAftTag2:
          switch (c)
          {
            // Whitespace between tags stays in its own wsAftTag2 run. The first char of any other
            // kind starts a txt run, and later whitespace is kept inside that text.
            case '&': newstate(CvAmpPeek.I.readAmp(s, sub), XSeqTypEnum.txt); break;
            case '<': newstate(c, XSeqTypEnum.Tag_Open); break;
            case '\t':
            case '\n':
            case '\r':
            case ' ': oldstate(c); break;
            default: newstate(c, XSeqTypEnum.txt); break;
          }break;
        case XSeqTypEnum.txt: switch (c)
          {
            case '&': oldstate(CvAmpPeek.I.readAmp(s, sub)); break;
            case '<': newstate(c, XSeqTypEnum.Tag_Open); break;
            default : oldstate(c); break;
          }break;

        default : throw new Exception();

      }//switch
    }//treatchar
  }//cls
}//ns
