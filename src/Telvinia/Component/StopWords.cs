/*
 * Holds German and English lower-case stop words as shared lists.
 */
using System.Collections.Generic;

namespace Telvinia.Component
{
    /// <summary>lower-case words too common to be terms</summary>
    public static class StopWords
    {
        /// <summary>
        /// List.Contains compares case-sensitively by exact characters, so callers must lower-case
        /// a word first, and "für" or "über" match only with the umlaut.
        /// </summary>
        public static readonly List<string> DE = new List<string> {
            "der", "die", "das", "den", "dem", "des", "ein", "eine", "einer", "eines", "einem", "einen",
            "und", "oder", "aber", "nicht", "kein", "keine", "mit", "von", "vom", "zu", "zum", "zur",
            "im", "in", "an", "am", "auf", "aus", "bei", "für", "nach", "über", "unter", "vor", "durch",
            "ist", "sind", "war", "wird", "werden", "wurde", "hat", "haben", "sein", "es", "er", "sie",
            "wir", "ihr", "ich", "du", "man", "sich", "als", "wie", "wenn", "dass", "so", "auch", "noch",
            "nur", "bis", "um", "ob", "da", "hier", "dort", "alle", "bitte",
        };

        /// <summary>
        /// Lookups scan the list item by item; readonly fixes only the field, so the list contents
        /// can still be changed.
        /// </summary>
        public static readonly List<string> EN = new List<string> {
            "the", "a", "an", "and", "or", "but", "not", "no", "of", "to", "in", "on", "at", "by",
            "for", "from", "with", "into", "over", "under", "as", "is", "are", "was", "were", "be",
            "been", "has", "have", "had", "do", "does", "it", "its", "this", "that", "these", "those",
            "he", "she", "we", "they", "you", "i", "if", "then", "so", "than", "too", "can", "will",
            "all", "any", "there", "here", "please",
        };
    }
}
