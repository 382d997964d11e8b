/*
 * Keeps a stack of panels and a parallel stack of their owning forms. Push2 pushes onto both and
 * pop removes from both, so the two tops stay paired.
 */
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Telvinia.Component
{
public class FormStack
{
	private readonly Stack<telviniaFrm> wins = new Stack<telviniaFrm>();
	private readonly Stack<Control> pnl = new Stack<Control>();

    /// <summary>
    /// Last() walks a Stack from top to bottom, so it yields the first item pushed.
    /// </summary>
    public telviniaFrm BottomFrm => wins.Last();
    public Control BottomPnl => pnl.Last();
    public telviniaFrm peekFrm => wins.Peek();

    /// <summary>
    /// Returns null when empty, whereas peekFrm throws.
    /// </summary>
    public Control
        peekPnl => pnl.Count > 0
            ? pnl.Peek()
            : null;

	public void pop()
    {
		pnl.Pop();
		wins.Pop();
	}

    public void Push2(Control pnl)
    {
        this.pnl.Push(pnl);
        // Null is pushed if the panel has no form or its form is not a telviniaFrm.
        this.wins.Push(pnl.FindForm() as telviniaFrm);
    }

}
}
