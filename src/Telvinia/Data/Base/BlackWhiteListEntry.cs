/*
 * Holds small data types for image filtering, text length limits and term requests. The central
 * one, MatchOpts, decides from a BlackWhiteList whether an image is used. A file missing from the
 * list throws, and an image missing from a listed file follows ActionNonMatched. For a listed
 * image, its Checked text is compared with KeepString and the result is combined with
 * ActionChecked. MatchOpts round-trips through JObj under the key constants it declares, and
 * LengthInfo marks each limit that was not given with int.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// One list row: its file, image number and name, plus the Checked text that MatchOpts compares
    /// with KeepString.
    /// </summary>
    public class BlackWhiteListEntry
    {
        public string Checked { get; private set; }
        public string File { get; private set; }
        public String ImgName { get; private set; }
        public string INumber { get; private set; }

        /// <summary>
        /// prj fills File and imgNo fills INumber; none of the values is checked.
        /// </summary>
        public BlackWhiteListEntry(string prj, string imgNo, string imgName, string chk)
        {
            File = prj;
            ImgName = imgName;
            INumber = imgNo;
            Checked = chk;
        }

        public override string ToString()
        {
            // With Checked "X", number "12" and file "plant", this gives "X: 12 - plant".
            return ExString.exFmt("{0}: {1} - {2}",Checked,INumber,File);
        }


    }

    public class LengthInfo
    {
        public string ID { get; private set; }
        public FontCalc Font { get; private set; }
        public int MaxWidth { get; private set; }
        public int MaxHeight { get; private set; }
        public int MaxLines { get; private set; }
        /// <summary>
        /// 0: not used
        /// </summary>
        public int MaxChars { get; private set; }
        public bool hasLines => MaxLines > 0;
        public bool hasChars => MaxChars > 0;

        /// <summary>
        /// A limit that is not passed stays int.MinValue, and hasLines and hasChars treat it as
        /// absent because they need a value above 0.
        /// </summary>
        public LengthInfo(string id, int chars = int.MinValue, int lines = int.MinValue, int w = int.MinValue, int h = int.MinValue, FontCalc fc = null)
        {
            ID = id;
            MaxChars = chars;
            MaxLines = lines;
            MaxWidth = w;
            MaxHeight = h;
            Font = fc;
        }

        public static string getLenRefChars(int len)
        {
            // FromMaxChars uses this as the ID, so 40 gives "maxchars40".
            return ExString.exFmt("maxchars{0}", len);
        }

        public static LengthInfo FromMaxChars(int chars)
        {
            return new LengthInfo(getLenRefChars(chars), chars);
        }
        public static LengthInfo FromWidthFont(string key, string w, FontCalc fc)
        {
            // int.Parse throws for a width that is not a whole number; Font is set by the
            // initializer after the constructor has stored null.
            return new LengthInfo(key, w: int.Parse(w)) { Font = fc };
        }
        public static LengthInfo FromWidth(string key, string w)
        {
            return new LengthInfo(key, w: int.Parse(w));
        }
    }


    public class MatchOpts
    {
        /// <summary>
        /// These keys are written by ToJson and read by FromJson.
        /// </summary>
        public const string StringCheck2 = "StringCheck";
        public const string ActionNonMatched2 = "ActionNonMatched";
        public const string ActionChecked2 = "ActionChecked";
        public const string ActionInvalidStringCheck2 = "ActionInvalidStringCheck";
        public const string CaseSensitive2 = "CaseSensitive";
        public const string Trim2 = "Trim";

        public const string zzz = null;

        public bool Trim { get; private set; }
        public bool CaseSens { get; private set; }
        public EnumFilterResultSL ActionInvalidStringCheck { get; private set; }
        public EnumFilterResultSL ActionNonMatched { get; private set; }
        public EnumFilterResultSL ActionChecked { get; private set; }
        /// <summary>
        /// This is KeepString after getBelnerenString, so TestString only has to normalise its
        /// argument.
        /// </summary>
        public string KeepStringBelneren { get; private set; }
        public string KeepString { get; private set; }

        public List<int> CountImgsFlatAll(BlackWhiteList sl)
        {
            // Gives one count per file, in the order sl.Files yields them.
            return sl.Files.Select(p => CountImgsFlat(p, sl)).ToList();
        }
        public int CountImgsFlat(string fn, BlackWhiteList sl)
        {
            // Counts every key listed for the file, used or not.
            return sl[fn].Keys.Count();
        }

        public List<int> CntImgsUsedAll(BlackWhiteList sl)
        {
            return sl.Files.Select(p => CntImgsUsed(p, sl)).ToList();
        }


        public int CntImgsUsed(string file, BlackWhiteList sl)
        {
            // Counts the file's entries for which use returns true.
            return sl.CntEntAll(file, p => use(sl, file, p));
        }

        bool use(BlackWhiteList sl, string file, string key)
        {
            // The two tests are combined with XOR. When ActionChecked is Drop, an entry whose
            // Checked matches KeepString is dropped and any other entry is kept; for any other
            // action, only matching entries are kept. With Checked "x", KeepString "X" and Drop,
            // true ^ true gives false. The match always ignores case and does not trim, whatever
            // CaseSens and Trim say.
            return ActionChecked == EnumFilterResultSL.Drop ^ sl[file, key].Checked.ToLower().Equals(KeepString.ToLower());
        }

        /// <summary>
        /// When the image is missing from a listed file, Throw raises, Keep returns true and any
        /// other action returns false.
        /// </summary>
        public bool useImage2(string file, string winno, BlackWhiteList sl)
        {
            if (sl.Contains(file))
            {
                if (sl.Contains(file, winno))
                    return use(sl, file, winno.ToString());
                else
                {
                    if (ActionNonMatched == EnumFilterResultSL.Throw)
                        throw new Exception("Could not match Image ID");
                    else
                        return ActionNonMatched == EnumFilterResultSL.Keep ? true : false;
                }
            }
            else
            {
                throw new Exception(ExString.exFmt("Could not match file {0}", file));
            }
        }

        public bool useImage(string file, CommonRow row, BlackWhiteList sl)
        {
            // Takes the text before the first ';' of the ctx property, then the part before its
            // first '.'.
            var ids = row.prps[RowPrpEnum.ctx].exSplit(";")[0].exSplit(".");
            // Skips three characters and parses the rest, so leading zeros vanish: "img007" gives
            // "7". A part shorter than three characters, or non-digits after them, throws.
            string id = int.Parse(ids[0].Substring(3)).ToString();
            return useImage2(file, id, sl);
        }


        public static JObj ToJson(MatchOpts d)
        {
            // KeepStringBelneren is not stored, because the constructor rebuilds it.
            var j = new JObj();
            j.Add(MatchOpts.StringCheck2, d.KeepString);
            j.Add(MatchOpts.ActionNonMatched2, d.ActionNonMatched);
            j.Add(MatchOpts.ActionChecked2, d.ActionChecked);
            j.Add(MatchOpts.ActionInvalidStringCheck2, d.ActionInvalidStringCheck);
            j.Add(MatchOpts.CaseSensitive2, d.CaseSens);
            j.Add(MatchOpts.Trim2, d.Trim);
            return j;
        }

        public static MatchOpts FromJson(J j)
        {
            // A J that is not a JObj makes jo null; the three actions are converted by
            // toEnumFilterResult, and the result goes through the same constructor checks.
            var jo = j as JObj;
            return new MatchOpts(ExtJ.getJStr(jo, StringCheck2), ExtFilterResult.toEnumFilterResult(ExtJ.getJStr(jo, ActionNonMatched2)),
                ExtFilterResult.toEnumFilterResult(ExtJ.getJStr(jo, ActionChecked2)), ExtFilterResult.toEnumFilterResult(ExtJ.getJStr(jo, ActionInvalidStringCheck2)),
                ExtJ.getBool(jo, CaseSensitive2), ExtJ.getBool(jo, Trim2));
        }


        public MatchOpts(string keepstring, EnumFilterResultSL useNonMatched, EnumFilterResultSL checkedIsUse, EnumFilterResultSL invalidStringcheck, bool casesens, bool trim)
        {
            // A keepstring that exIsNullOrWS reports is rejected with a plain ArgumentException.
            if (keepstring.exIsNullOrWS()) throw new ArgumentException();

            KeepString = keepstring;
            ActionNonMatched = useNonMatched;
            ActionChecked = checkedIsUse;
            ActionInvalidStringCheck = invalidStringcheck;
            CaseSens = casesens;
            Trim = trim;
            // This must come after the Trim and CaseSens assignments, because getBelnerenString
            // reads them.
            KeepStringBelneren = getBelnerenString(KeepString);
        }

        public string getBelnerenString(string s)
        {
            // Trims first when Trim is set, then lower-cases invariantly unless CaseSens is set;
            // with DEFAULT's settings, "  Xy " gives "xy".
            var s2 = s;
            s2 = Trim ? s2.Trim() : s2;
            s2 = !CaseSens ? s2.ToLowerInvariant() : s2;
            return s2;
        }
        public bool TestString(string s)
        {
            var s2 = getBelnerenString(s);
            return KeepStringBelneren.Equals(s2);
        }


        /// <summary>
        /// Keeps "X", throws for unmatched images and invalid string checks, drops entries whose
        /// Checked matches, ignores case and trims.
        /// </summary>
        public static MatchOpts DEFAULT = new MatchOpts("X", EnumFilterResultSL.Throw, EnumFilterResultSL.Drop, EnumFilterResultSL.Throw, false, true);
    }

    #region termbase
    public class termRequestSgl : DocIF
    {
        public SrcData Src { get; set; }
        /// <summary>
        /// The three-argument constructor runs first, then Src is set to a tbx SrcData built from
        /// the name of tc.
        /// </summary>
        public termRequestSgl(TCIF tc, CulPair cp) : this(tc, cp.Src, cp.Tgt)
        {
            Src = new SrcData(tc.Name.exToList(), FmtEnum.tbx);
        }
        public termRequestSgl(TCIF tc, Cul s, Cul t)
        {
            src = s;
            tgt = t;
            this.tc = tc;
        }
        public Cul src { get; }
        public Cul tgt { get; }
        public TCIF tc { get; }
    }

    public class termRequestMul
    {
        /// <summary>
        /// The single target of cp is wrapped in a one-item list.
        /// </summary>
        public termRequestMul(TCIF tc, CulPair cp) : this(tc, cp.Src, cp.Tgt.exToList())
        {
        }
        public termRequestMul(TCIF tc, Cul s, List<Cul> ts)
        {
            src = s;
            tgts = ts;
            this.tc = tc;
        }
        public Cul src { get; private set; }
        public List<Cul> tgts { get; private set; }
        public TCIF tc { get; private set; }
    }

    /// <summary>
    /// Pairs a terminology source with a source-target culture pair.
    /// </summary>
    public class termRequest
    {
        public termRequest(TerminologyIF termi, CulPair cp)
        {
            this.cp = cp;
            this.termi = termi;
        }
        public CulPair cp { get; private set; }
        public TerminologyIF termi { get; private set; }
    }
    #endregion
}
