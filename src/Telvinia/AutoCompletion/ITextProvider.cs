/*
 * Supplies completion candidates as source, comparable and displayed text sequences. It also gives
 * the matching source objects, an icon index per item, a Cul value, and an event for when the
 * source changes.
 */
using System;
using System.Collections.Generic;
using Telvinia.Data.Base;

namespace Telvinia.AutoCompletion
{
    public interface ITextProvider
    {
        event EventHandler TextSourceChanged;
        System.Collections.Generic.IEnumerable<String> getSourceTexts();
        System.Collections.Generic.IEnumerable<String> getComparableTexts();
        System.Collections.Generic.IEnumerable<String> getDisplayedTexts();
        Telvinia.Data.Base.Cul getCultureInfo();
        int getIconIndex(Object Item);
        System.Collections.Generic.IEnumerable<Object> getSourceObjects();
    }
}
