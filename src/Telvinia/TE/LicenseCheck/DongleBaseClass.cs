/*
 * Shared state and byte-packing helpers for the dongle drivers. Subclasses run open, read, write,
 * close and find commands through one set of command fields (FuncID, Lp1, Lp2, p1–p4), and each
 * call overwrites them, so calls on one instance must not interleave. SetOurNo stores the four
 * passwords that subclasses copy into p1–p4 before open, find and close. UseDongle picks the
 * hardware ID that the read and write methods open. Number_of_Dongles fills the ID table that
 * Dongle_Read_SerNr reads back.
 */
using System;

namespace Telvinia.TE.LicenseCheck
{
    public abstract class DongleBaseClass : ServerInterface.TEServerInterface
    {
        #region constants

        protected uint HardwareID;
        public const int BYTECOUNT = 15;

        #endregion

        #region fields

        /// <summary>
        /// Filled in find order by Number_of_Dongles; index 0 holds the first dongle found.
        /// </summary>
        protected uint[] uiarrRy4ID { get; private set; } = new uint[32];

        protected ushort FuncID;
        protected uint Lp1;
        protected uint Lp2;
        protected ushort p1;
        protected ushort p2;
        protected ushort p3;
        protected ushort p4;
        protected int iMaxRockey;
        protected ushort _p1;
        protected ushort _p2;
        protected ushort _p3;
        protected ushort _p4;

        #endregion
        #region methods

        public abstract int Write_Dongle_Data(uint[] Data, int Count);
        public abstract uint[] Dongle_Read_Data();

        public abstract int Number_of_Dongles();

        protected abstract void doCmd(ushort usFuncID,
                                      ref ushort usHandle,
                                      ref uint Lp1,
                                      ref uint Lp2,
                                      ref ushort p1,
                                      ref ushort p2,
                                      ref ushort p3,
                                      ref ushort p4,
                                      ref byte[] buffer);

        #region generic

        /// <summary>
        /// DNG_Nummer counts from 1, so 1 returns slot 0; numbers above the array's upper bound
        /// (31) return 0.
        /// </summary>
        public uint Dongle_Read_SerNr(int DNG_Nummer)
        {
            return Convert.ToUInt32(DNG_Nummer <= uiarrRy4ID.GetUpperBound(0) ? Convert.ToInt64(uiarrRy4ID[DNG_Nummer - 1]) : 0);
        }
        public uint Dongle_Read_SerNr()
        {
            return Convert.ToUInt32(HardwareID);
        }

        public virtual void CloseDongle()
        { }

        public void UseDongle(uint hwid)
        {
            this.HardwareID = hwid;
        }

        /// <summary>
        /// Writes Var big-endian into Length bytes from Start: for 0x01020304 with Length 4 the
        /// bytes become 01 02 03 04. With Length 1 only the lowest byte is kept, since each step
        /// masks with 0xFF.
        /// </summary>
        protected void VarToUdz(uint Var, ref byte[] udzBytes, int Start, int Length)
        {
            for (int i = 0; i < Length; i++)
            {
                udzBytes[i + Start] = (byte)((Convert.ToInt64(Var) / ((Int64)Math.Pow(256, (Length - i - 1))) & 0x000000FF));
            }
        }

        /// <summary>
        /// Inverse of VarToUdz: reads Length bytes as a big-endian number, so 01 02 03 04 gives
        /// 0x01020304. Convert.ToUInt32 throws OverflowException if the summed value leaves the
        /// uint range.
        /// </summary>
        protected uint UdzToVar(byte[] UdzBytes, int Start, int Length)
        {
            int i;
            Int64 Var = 0;
            for (i = 0; i <= Length - 1; i++)
            {
                Var = Var + (UdzBytes[i + Start]) * (Int64)Math.Pow(256, (Length - i - 1));
            }

            return Convert.ToUInt32(Var);
        }

        /// <summary>
        /// The subclasses copy these passwords into p1–p4 before each open, close and find command,
        /// so set them before those calls.
        /// </summary>
        public void SetOurNo(ushort pass1, ushort pass2, ushort pass3, ushort pass4)
        {
            _p1 = Convert.ToUInt16(pass1);
            _p2 = Convert.ToUInt16(pass2);
            _p3 = Convert.ToUInt16(pass3);
            _p4 = Convert.ToUInt16(pass4);
        }

        #endregion

        #endregion

    }
}
