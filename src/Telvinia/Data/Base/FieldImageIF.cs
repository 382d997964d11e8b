/*
 * Defines a field's rendered image. It exposes raw and visible text, the visible length and a
 * Font. It also has a recognition flag, a description made of string pairs, and a Clone that
 * returns another FieldImageIF.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Telvinia.Data.Base
{
    public interface FieldImageIF
    {
        List<(string,string)> Description { get; }
        Font Font { get; }
        int VisLength { get; }
        string VisText { get; }
        FieldImageIF Clone();
        string Raw { get; }
        bool IsRecognized { get; }

    }
}
