/*
 * Wraps a Windows Message as event data. m has a setter, so a handler can replace the message.
 */
using System;
using System.Windows.Forms;

namespace Telvinia.Component
{
public class WndProcEventArgs : EventArgs
{
	public Message m {get; set;}

	public WndProcEventArgs(Message m)
        {
            this.m = m;
        }
}
}
