/*
 * A GroupBox that lays out buttons in a grid three wide, each running a supplied action when
 * clicked. set titles the box, sizes it from the action count, then passes each action to setBtn,
 * which places the button at the next free cell.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telvinia.UIForms.TE
{
    public class CvActionGrp: GroupBox
    {
        #region CLASS FIELDS AND PROPERTIES
        const int WCNT = 3;
        const int W = 40;
        const int H = 20;
        int  w,h;
        int cnt =>bs.Count;
        int newX => cnt % WCNT;
        int newY => cnt / WCNT;
        /// <summary>
        /// The cell comes from the current button count: with 3 buttons, newX is 0 and newY is 1,
        /// so the fourth button goes at (0, 20).
        /// </summary>
        Point newLoc => new Point(newX*W,newY*H);
        List<Button> bs { get; } = new List<Button>();
        #endregion/////////////////////////////
        #region CLASS CONSTRUCTORS
        public CvActionGrp()
        {
        }
        #endregion/////////////////////////
        #region PUBLIC METHODS
        internal void set(string n,params (string n,Action a)[] acts)
        {
            this.Text = n;
            w = Math.Min(acts.Length,WCNT)*W;
            // Rounds the row count up, so 4 actions give 2 rows and h = 40; zero actions still
            // give one row.
            h = Math.Max(1, (acts.Length + WCNT - 1) / WCNT)*H;
            this.Size = new Size(w,h);
            foreach (var act in acts)
                setBtn(act.n, act.a);
        }
        internal void setBtn(string s, Action a)
        {
            EventHandler f = (object o, EventArgs e) =>
            {
                a();
            };
            var c = new Button()
            {
                Location = newLoc,
                Size = new Size(W, H),
                Text = s,
            };
            c.Click += f;
            // Adding comes after newLoc is read, so the next button gets the following cell.
            bs.Add(c);
            this.Controls.Add(c);
        }
        #endregion/////////////////////////////
    }
}
