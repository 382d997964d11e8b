using System;
using System.Collections.Generic;
using System.Globalization;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource {
    /// <summary>
    /// class holding just a static cache of all cultures
    /// </summary>
    public class CulList {
        public List<Cul> AllCuls { get; }

        CulList() {
            this.AllCuls=new List<Cul>(Cul.GetCultures(CultureTypes.FrameworkCultures));
            AllCuls.Sort(BelnerenCul.DISP);
        }

        public static readonly CulList I = new CulList();
    }
}
