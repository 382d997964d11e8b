/*
 * Defines an exception whose message joins a looked-up default text with the caller's message, and
 * adds the inner exception's details while a debugger is attached.
 */
using Telvinia.Resources;
using System;
using System.Diagnostics;

namespace Telvinia.Data.Base;

public class DataSourceException(
    string message, Exception inner
    ) : Exception(ModifyMsg(message, inner), inner) {

    public DataSourceException(
        string message
        ) : this(message, null) { }

    public DataSourceException(
        ) : this(string.Empty) { }

    private static string ModifyMsg(string ms, Exception ie) {
        string ss = ExLngTxts.ExlngDefTxt("exception.DataSource");
        // TrimEnd removes only trailing whitespace, so an empty message still leaves a trailing
        // colon.
        ss += (":\n" + ms).TrimEnd();
        if (Debugger.IsAttached && ie != null) ss += "\n\n" + ie.ToString();
        return ss;
    }
}
