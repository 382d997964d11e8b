using System.Collections.Generic;

namespace Telvinia.TE.DataSource
{
    /// <summary>
    /// Reads the context of an InTouch XML phrase, split at ';':
    /// "&lt;window&gt;.&lt;object&gt;;&lt;text type&gt;;&lt;x&gt;;&lt;y&gt;" (e.g. "win00012.Text5;Text;120;48").
    /// Missing parts give null.
    /// </summary>
    public static class IntouchInterpretation
    {
        const int WINOBJ = 0, TYP = 1, X = 2, Y = 3;

        static string part(List<string> ctx, int i) => ctx.Count > i && ctx[i].Trim().Length > 0 ? ctx[i].Trim() : null;

        static string num(List<string> ctx, int i) => int.TryParse(part(ctx, i), out int n) ? n.ToString() : null;

        /// <summary>true if the context names window, object, text type and position</summary>
        public static bool textcheck(List<string> ctx) => exDSIntGetWinName(ctx) != null && exDSIntGetObj(ctx) != null
            && exDSIntGetTxtTyp(ctx) != null && exDSIntGetX(ctx) != null && exDSIntGetY(ctx) != null;

        public static string exDSIntGetWinName(List<string> ctx)
        {
            string wo = part(ctx, WINOBJ);
            return wo == null ? null : wo.Split('.')[0];
        }

        public static string exDSIntGetObj(List<string> ctx)
        {
            string wo = part(ctx, WINOBJ);
            int dot = wo == null ? -1 : wo.IndexOf('.');
            return dot < 0 ? null : wo.Substring(dot + 1);
        }

        public static string exDSIntGetTxtTyp(List<string> ctx) => part(ctx, TYP);

        public static string exDSIntGetX(List<string> ctx) => num(ctx, X);

        public static string exDSIntGetY(List<string> ctx) => num(ctx, Y);
    }
}
