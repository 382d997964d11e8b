/*
 * Records which culture ids a data set holds and maps each id to its column position and back.
 */
using Telvinia.Data.Base;

using System;
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    public class DSMetaInfo
    {
        public Boolean valid { get; protected set; }

        public DSMetaInfo(Boolean valid, List<Int32> Culs, List<String> Cols) {
            CulToIndex = new Dictionary<Int32, Int32>();
            IndToCul = new Dictionary<Int32, Int32>();
            this.valid = valid;
            this.Culs = Culs;
            // Culture columns start at index 2 and step by 2, so Culs [7, 9] give CulToIndex {7:2,
            // 9:4}; a repeated id makes Add throw.
            var i = 2;
            Culs.ForEach(p => { IndToCul.Add(i, p); CulToIndex.Add(p, i); i += 2; });
            this.Cols = Cols;
        }

        public List<Int32> Culs { get; protected set; }
        public Dictionary<Int32,Int32> CulToIndex {get;protected set;}
        public Dictionary<Int32,Int32> IndToCul {get;protected set;}

        public List<String> Cols { get; protected set; }
    }
}
