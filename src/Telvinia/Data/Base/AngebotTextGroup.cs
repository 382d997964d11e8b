/*
 * Holds a fixed array of string lists, one list per file category, and gives their count and
 * access by position. Constructors take ready lists, plain strings turned into lists through
 * exToList, or nothing, which yields an empty array.
 */
using Telvinia.Component;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base
{
    public class AngebotTextGroup : AngebotTextGroupIF
    {
        public int                   FileCategoryCount     => FileCategories.Count();
        public List<string>     this[int i]           => FileCategories[i];
        public List<string>[]   FileCategories        { get; }

        /// <summary>
        /// Each string becomes one category list, so n strings give n categories.
        /// </summary>
        public AngebotTextGroup( params string[                                ] ss ) : this( ss.Select( (p) => p.exToList()                 ).ToArray() ) {  }
        public AngebotTextGroup( params List<string>[                          ] ss ) { FileCategories = ss; }
        public AngebotTextGroup(                                                    ) : this( new    string [ 0   ]                     ) { }
    }
}
