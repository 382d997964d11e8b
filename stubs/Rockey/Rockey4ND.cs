// Stand-in for the vendor library of the ROCKEY4ND USB dongle (Rockey4NDClass.Rockey4ND), which cannot be had here.
// It finds no dongle: every command answers ERR_NO_ROCKEY (3) instead of 0 (success).
namespace Rockey4NDClass
{
    public class Rockey4ND
    {
        const ushort ERR_NO_ROCKEY = 3;

        public ushort Rockey(ushort function, ref ushort handle, ref uint lp1, ref uint lp2,
                             ref ushort p1, ref ushort p2, ref ushort p3, ref ushort p4, byte[] buffer)
        {
            return ERR_NO_ROCKEY;
        }
    }
}
