// Stand-in for the vendor COM library of the ROCKEY4 USB dongle (ROCKEY4.CRockey4Class), which cannot be had here.
// It finds no dongle: every command fails the way the COM server reports a missing dongle (ERR_NO_ROCKEY).
using System.Runtime.InteropServices;

namespace ROCKEY4
{
    public interface CRockey4
    {
        void DoCmd(ushort function, ref ushort handle, ref uint lp1, ref uint lp2,
                   ref ushort p1, ref ushort p2, ref ushort p3, ref ushort p4, ref object buffer);
    }

    public class CRockey4Class : CRockey4
    {
        const uint ERR_NO_ROCKEY = 0x80000683;

        public void DoCmd(ushort function, ref ushort handle, ref uint lp1, ref uint lp2,
                          ref ushort p1, ref ushort p2, ref ushort p3, ref ushort p4, ref object buffer)
        {
            throw new COMException("No ROCKEY4 dongle found", unchecked((int)ERR_NO_ROCKEY));
        }
    }
}
