/*
 * A single cell that holds its text and a property dictionary; ToString returns the text, and
 * setTxt replaces it after construction.
 */
namespace Telvinia.Data.Base
{
    public class CommonCll
    {
        public override string ToString()
        {
            return this.txt;
        }

        public CllDic prps { get; protected set; }
        public string txt { get; protected internal set; }

        public void setTxt(string s)
        {
            this.txt = s;
        }

        public CommonCll(CllDic prps, string s)
        {
            this.prps = prps;
            this.txt = s;
        }
    }
}
