/*
 * Compares strings by their trigrams. Each trimmed string is padded as "##s##" and cut into
 * overlapping 3-char windows, and each window is counted. The absolute count differences are
 * summed over all distinct windows as diff, and DistFlt returns (total windows - diff) / total.
 * Identical strings score 1, strings with no shared trigram score 0, and "ab" against "abc" gives
 * (9-5)/9 ≈ 0.44.
 */
using System;
using System.Collections.Generic;

namespace Telvinia.Str
{
    public class StrMetricQGrams1: StrMetricIF
    {
        /// <summary>
        /// One shared instance; each call builds its own dictionaries.
        /// </summary>
        public readonly static StrMetricIF I = new StrMetricQGrams1();
        
        /// <summary>
        /// count includes duplicates and equals input length + 2; for example, "ab" gives "##a",
        /// "#ab", "ab#" and "b##".
        /// </summary>
        private Dictionary<string, int> tokenizeToArrayList(string input,out int count)
        {
            count = 0;
            // create the hashtable of hashed terms
            Dictionary<string, int> hash = new Dictionary<string, int>();

            // create q-gram tokenised string. single string no smaller than 3 chars
            string str = String.Format("##{0}##", input);

            // get 3 char tokens and store them in the Hashtable
            for (int i = 0, j = str.Length - 2; i < j; i++)
            {
                string token = str.Substring(i, 3);
                if(hash.ContainsKey(token))
                    hash[token]++;
                else
                    hash.Add(token, 1);

                // keep track of the number of q-grams
                count++;
            }
            return hash;
        }
        public float DistFlt(string s1a,string s2a)
        {
            // Trimming first means leading or trailing whitespace does not change the score.
            string s1 = s1a.Trim();
            string s2 = s2a.Trim();
            int cnt1;
            int cnt2;
            Dictionary<string, int> hash_s1 = tokenizeToArrayList(s1,out cnt1);
            Dictionary<string, int> hash_s2 = tokenizeToArrayList(s2,out cnt2);
            int sum = cnt1 + cnt2;

            if (sum == 0) return 0f;

            float cnt = getUnNormalisedSimilarity(hash_s1, hash_s2);
            return (sum - cnt) / sum;
        }
        private float getUnNormalisedSimilarity(Dictionary<string, int> str1Tokens, Dictionary<string, int> str2Tokens)
        {
            int difference =0;

            // The first loop covers every key of s1, including those missing from s2, which count
            // as 0.
            foreach (KeyValuePair<string, int> existingPair in str1Tokens)
            {
                int str1Val = existingPair.Value;
                int str2Val = str2Tokens.ContainsKey(existingPair.Key) ? str2Tokens[existingPair.Key] : 0;
                if (str1Val > str2Val) difference += (str1Val - str2Val); else difference += (str2Val - str1Val);
            }
            foreach (KeyValuePair<string, int> existingPair in str2Tokens)
            {
                // Skips keys the first loop already counted, so each distinct trigram adds its
                // difference once.
                if (str1Tokens.ContainsKey(existingPair.Key)) continue;
                int str1Val = str1Tokens.ContainsKey(existingPair.Key) ? str1Tokens[existingPair.Key] : 0;
                int str2Val = existingPair.Value;
                if (str1Val > str2Val) difference += (str1Val - str2Val); else difference += (str2Val - str1Val);
            }

            return difference;
        }
        public int DistInt(string s1,string s2)
        { throw new NotImplementedException(); }
    }
}
