/*
 * Declares a string distance measure with integer and float results.
 */
namespace Telvinia.Str
{
    public interface StrMetricIF
    {
        int DistInt(string s1, string s2);
        float DistFlt(string s1a, string s2a);
    }
}
