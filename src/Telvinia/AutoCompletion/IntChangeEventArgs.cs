/*
 * An event argument with no data of its own.
 */
using System;

namespace Telvinia.AutoCompletion
{
    public class IntChangeEventArgs : EventArgs
    {
    }
}
