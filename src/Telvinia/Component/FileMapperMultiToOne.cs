/*
 * Maps a list of names to a one-element list by passing only its first entry to the string
 * overload of map.
 */
using System.Collections.Generic;
using System.Linq;


namespace Telvinia.Component
{
public class FileMapperMultiToOne : FileMapperSingle
{
    public override string ToString() { return ExString.exFmt("{0} --> {1}", fr, to); }
    
    public FileMapperMultiToOne(string fr, string to) : base(fr, to) {}

    public override List<string> map(List<string> s)
    {
        // Later entries are ignored, and an empty list makes First throw
        // InvalidOperationException.
        return new List<string> { map(s.First()) };
    }
}


} // namespace Telvinia.Component
