/*
 * Abstract base for a font kind keyed by ID, whose subclasses name the FontType, accept text and
 * measure its Size.
 */
using System.Drawing;

namespace Telvinia.Data.Base {
    public abstract class FontCalc {
        public
        string
        ID { get; private set; }

        public FontCalc(string id) {
            ID = id;
        }

        public abstract
        string
        FontType { get; }

        public abstract
        bool
        IsValid(string text);

        public abstract
        Size
        CalcSize(string text);
    }
}
