/*
 * Gives the same trigram score as StrMetricQGrams1, but keeps tokens as ordered lists with
 * duplicates and does not trim. So "ab" against "ab " scores (9-5)/9 here, where the trimming
 * version gives 1. getUnNormalisedSimilarity tokenizes both strings again and counts each distinct
 * token by scanning both lists.
 */
using System;
using System.Collections.Generic;
using Telvinia.Component;

namespace Telvinia.Str
{
    public class StrMetricQGrams2: StrMetricIF
    {
        public readonly static StrMetricIF I = new StrMetricQGrams2();

        /// <summary>
        /// Returns input length + 2 windows in order, with duplicates kept.
        /// </summary>
        public List<string> tokenizeToArrayList(string input)
        {
            List<string> list = new List<string>();

            // create q-gram tokenised string. single string no smaller than 3 chars
            string str = String.Format("##{0}##",input);

            // get 3 char tokens and store them in the list
            for (int i = 0, j = str.Length - 2; i < j; i++)
            {
                string token = str.Substring(i, 3);
                list.Add(token);
            }
            return list;
        }
        public float DistFlt(string s1,string s2)
        {
            List<string> list1 = tokenizeToArrayList(s1);
            List<string> list2 = tokenizeToArrayList(s2);
            var sum = list1.Count + list2.Count;

            if (sum == 0) return 0f;

            float cnt = getUnNormalisedSimilarity(s1, s2);
            return (sum - cnt) / sum;
        }

        private float getUnNormalisedSimilarity(string s1, string s2)
        {
            List<string> list1 = tokenizeToArrayList(s1);
            List<string> list2 = tokenizeToArrayList(s2);

            // The HashSet leaves one entry per distinct token, which is what lets each difference
            // be added once.
            List<string> uList = new List<string>(new HashSet<string>(list1.exAppendNew(list2)));
            int       difference = 0;
            foreach (var key in uList)
            {
                int str1Val = 0;
                foreach (string str1token in list1) if (str1token.Equals(key)) str1Val++;
                int str2Val = 0;
                foreach (string str2token in list2) if (str2token.Equals(key)) str2Val++;
                if (str1Val > str2Val)
                    difference += (str1Val - str2Val);
                else
                    difference += (str2Val - str1Val);
            }

            return difference;
        }

        public int    DistInt(string s1,string s2)
        { throw new NotImplementedException(); }
    }
}
