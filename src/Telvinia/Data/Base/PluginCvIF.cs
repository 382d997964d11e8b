/*
 * Defines plugin contracts. PluginIF exposes Name and Frdl strings. PluginCvIF adds CvCre, which
 * returns a CvCsToComIF, and a FmtEnum value Fmt.
 */
namespace Telvinia.Data.Base
{
    public interface PluginCvIF : PluginIF
    {
        CvCsToComIF CvCre();
        FmtEnum Fmt {get;}
    }
    public interface PluginIF
    {
        string Name { get; }
        string Frdl { get; }
    }
}
