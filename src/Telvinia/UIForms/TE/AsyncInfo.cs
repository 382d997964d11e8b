/*
 * AsyncInfoColl keeps key-and-text items in a dictionary for lookup and in a list that holds
 * insertion order; both are changed together on every add and remove. Add uses Dictionary.Add,
 * which throws on a duplicate key, so keys must be unique. ucAsyncInfosControl2 copies the items
 * it is given and adds one child ucAsyncInfoControl per item, in order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Telvinia.UIForms.TE
{
    using PJLControls;
    using Telvinia.Component;
    using Telvinia.UIForms;
    using Telvinia.TE.Forms;
    using Telvinia.TE.Ops;

    public class AsyncInfoColl
    {
        public void Rem(AsyncInfo ai)
        {
            Rem(ai.Key);
        }
        public void Rem(string k)
        {
            // Removing an unknown key changes neither collection.
            data.Remove(k);
            order.Remove(k);
        }
        public void Add(AsyncInfo ai)
        {
            data.Add(ai.Key, ai);
            order.Add(ai.Key);
        }
        public int Count
        {
             get { return data.Count; }
        }
        public List<string> Keys
        {
            // Returns a fresh copy, so callers may change it without touching the stored order.
            get { return order.ToList(); }
        }
        public List<string> getSuccKeys(string k)
        {
            // Keys after k, in insertion order. For an unknown key indexof gives -1, so the start
            // passed on is 0.
            return Keys.exRngFromStart(indexof(k) + 1);
        }
        public int indexof(string k)
        {
           // Searches a copy of the order list, so each call costs a full copy.
           return Keys.IndexOf(k);
        }
        Dictionary<string, AsyncInfo> data = new Dictionary<string, AsyncInfo>();
        List<string> order = new List<string>();
    }
    public class AsyncInfo
    {
        public AsyncInfo(string key, string text)
        {
            Key = key;
            Text = text;
        }
        public string Text
        {
            get;
            private set;
        }
        public string Key
        {
            get;
            private set;
        }
    }
    public class ucAsyncInfosControl2 : UserControl
    {
        List<AsyncInfo> ais
        {
            get;
            set;
        }
        List<ucAsyncInfoControl> aics
        {
            get;
            set;
        }
        public ucAsyncInfosControl2(params AsyncInfo[] ais) : this(ais as IEnumerable<AsyncInfo>){ }
        public ucAsyncInfosControl2(IEnumerable<AsyncInfo> ais)
        {
            this.ais = ais.ToList();
            aics = new List<ucAsyncInfoControl>();
            foreach (var ai in this.ais)
            {
                ucAsyncInfoControl ctrl = new ucAsyncInfoControl();
                aics.Add(ctrl);
                Controls.Add(ctrl);
            }
        }
    }
}
