/*
 * Same dongle operations as the COM variant, but through a class whose Rockey method takes a plain
 * byte array and returns a ushort status. The code treats status 0 as success. Every call passes
 * handle_[0] as the handle. Read and write open the dongle by HardwareID and move the same 24-byte
 * layout into slots 0, 1, 8, 9 and 13. Number_of_Dongles retries the first find up to six times,
 * then walks FIND_NEXT while the status stays 0.
 */
using System;


using Telvinia.Component;

namespace Telvinia.TE.LicenseCheck
{
    public class DongleRockey4ND : DongleBaseClass
    {
        #region constants

        #region enums

        /// <summary>
        /// TYPE_NN_7 and TYPE_NN_8 take the values 7 and 8, so TYPE_ROCKEY4ND is 9.
        /// </summary>
        private enum RY4TYPE : Int32
        {
            TYPE_UNKNOWN = -1,
            TYPE_ROCKEY4 = 1,
            TYPE_ROCKEY4Plus = (TYPE_ROCKEY4 + 1),
            TYPE_ROCKEYUSB = (TYPE_ROCKEY4Plus + 1),
            TYPE_ROCKEYUSBPlus = (TYPE_ROCKEYUSB + 1),
            TYPE_ROCKEYNET = (TYPE_ROCKEYUSBPlus + 1),
            TYPE_ROCKEYUSBNET = (TYPE_ROCKEYNET + 1),
            TYPE_NN_7 = (TYPE_ROCKEYUSBNET + 1),
            TYPE_NN_8 = (TYPE_NN_7 + 1),
            TYPE_ROCKEY4ND = (TYPE_NN_8 + 1)
        }

        private enum Ry4CMD : Int16
        {
            RY_FIND = 1,
            RY_FIND_NEXT = (RY_FIND + 1),
            RY_OPEN = (RY_FIND_NEXT + 1),
            RY_CLOSE = (RY_OPEN + 1),
            RY_READ = (RY_CLOSE + 1),
            RY_WRITE = (RY_READ + 1),
            RY_RANDOM = (RY_WRITE + 1),
            RY_SEED = (RY_RANDOM + 1),
            RY_WRITE_USERID = (RY_SEED + 1),
            RY_READ_USERID = (RY_WRITE_USERID + 1),
            RY_SET_MODULE = (RY_READ_USERID + 1),
            RY_CHECK_MODULE = (RY_SET_MODULE + 1),
            RY_WRITE_ARITHMETIC = (RY_CHECK_MODULE + 1),
            RY_CALCULATE1 = (RY_WRITE_ARITHMETIC + 1),
            RY_CALCULATE2 = (RY_CALCULATE1 + 1),
            RY_CALCULATE3 = (RY_CALCULATE2 + 1),
            RY_DECREASE = (RY_CALCULATE3 + 1)
        }

        public enum Ry4Result : uint
        {
            ERR_SUCCESS = 0,
            ERR_NO_PARALLEL_PORT = 0x80000681,
            ERR_NO_DRIVER = 0x80000682,
            ERR_NO_ROCKEY = 0x80000683,
            ERR_INVALID_PASSWORD = 0x80000684,
            ERR_INVALID_PASSWORD_OR_ID = 0x80000685,
            ERR_SETID = 0x80000686,
            ERR_INVALID_ADDR_OR_SIZE = 0x80000687,
            ERR_UNKNOWN_COMMAND = 0x80000688,
            ERR_NOTBELEVEL3 = 0x80000689,
            ERR_READ = 0x8000068A,
            ERR_WRITE = 0x8000068B,
            ERR_RANDOM = 0x8000068C,
            ERR_SEED = 0x8000068D,
            ERR_CALCULATE = 0x8000068E,
            ERR_NO_OPEN = 0x8000068F,
            ERR_OPEN_OVERFLOW = 0x80000690,
            ERR_NOMORE = 0x80000691,
            ERR_NEED_FIND = 0x80000692,
            ERR_DECREASE = 0x80000693,
            ERR_AR_BADCOMMAND = 0x80000694,
            ERR_AR_UNKNOWN_OPCODE = 0x80000695,
            ERR_AR_WRONGBEGIN = 0x80000696,
            ERR_AR_WRONG_END = 0x80000697,
            ERR_AR_VALUEOVERFLOW = 0x80000698,
            ERR_UNKNOWN = 0x80000f0f,
            ERR_RECEIVE_NULL = 0x80000800,
            ERR_PRNPORT_BUSY = 0x80000801
        }

        #endregion


        #endregion

        #region fields

        /// <summary>
        /// Only element 0 is passed to the device calls.
        /// </summary>
        private readonly ushort[] handle_ = new ushort[32];

        private readonly Rockey4NDClass.Rockey4ND CRockey4 = new Rockey4NDClass.Rockey4ND();
        #endregion

        #region methods

        /// <summary>
        /// Opens the dongle, reads 24 bytes at offset 0 into a 1000-byte array and unpacks slots 0,
        /// 1, 8, 9 and 13 by the same layout Write_Dongle_Data packs. A nonzero status is logged as
        /// critical and gives null, as do a failed open and any exception.
        /// </summary>
        public override uint[] Dongle_Read_Data()
        {
            if (OpenDongle(HardwareID) != RY4TYPE.TYPE_UNKNOWN)
            {
                try
                {
                    // RY_READ command
                    FuncID = Convert.ToUInt16(Ry4CMD.RY_READ);
                    p1 = 0;
                    p2 = 24;

                    // the buffer must be at least 512 long
                    var oDat = new byte[1000];

                    // do command
                    ushort retval = CRockey4.Rockey(FuncID, ref handle_[0], ref Lp1, ref Lp2, ref p1, ref p2, ref p3, ref p4, oDat);
                    // Only status 0 unpacks data; bytes past offset 23 are ignored.
                    if (retval == 0)
                    {
                        int i;
                        uint[] var = new uint[15];

                        for (i = 0; i < 15; i++)
                        {
                            var[i] = Convert.ToUInt32(0);
                        }

                        var[0] = UdzToVar(oDat,   0, 4);
                        var[1] = UdzToVar(oDat,   4, 4);
                        var[8] = UdzToVar(oDat,   8, 1);
                        var[9] = UdzToVar(oDat,  12, 4);
                        var[13] = UdzToVar(oDat, 20, 4);

                        return var;
                    }
                    else
                    {
                        ErrorManager.Write("DongleRockey4ND.Error Dongle_Read_Data", ErrorType.Critical);
                    }
                }
                catch (Exception ex)
                {
                    ErrorManager.Write(ex);
                }
            }
            return null;
        }
        /// <summary>
        /// Packs slots 0, 1, 8 (low byte only), 9 and 13 into 24 bytes and writes them at offset 0.
        /// Returns the device status widened to int (0 on success), or -1 if the open fails or an
        /// exception occurs. The finally block closes the dongle once the open has been accepted.
        /// </summary>
        public override int Write_Dongle_Data(uint[] Var, int Count)
        {
            try
            {
                if (OpenDongle(HardwareID) != RY4TYPE.TYPE_UNKNOWN)
                {
                    try
                    {
                        byte[] UdzBytes = new byte[24];
                        for (byte i = 0; i <= 23; i++)
                        {
                            UdzBytes[i] = 0;
                        }

                        VarToUdz(Var[0],   ref UdzBytes,  0,  4);
                        VarToUdz(Var[1],   ref UdzBytes,  4,  4);
                        VarToUdz(Var[8],   ref UdzBytes,  8,  1);
                        VarToUdz(Var[9],   ref UdzBytes, 12,  4);
                        VarToUdz(Var[13],  ref UdzBytes, 20,  4);

                        // RY_WRITE command
                        FuncID = Convert.ToUInt16(Ry4CMD.RY_WRITE);
                        p1 = Convert.ToUInt16(0);
                        p2 = Convert.ToUInt16(24);

                        byte[] Buf = UdzBytes;
                        return CRockey4.Rockey(FuncID, ref handle_[0], ref Lp1, ref Lp2, ref p1, ref p2, ref p3, ref p4, Buf);
                    }
                    catch (Exception ex)
                    {
                        ErrorManager.Write(ex);
                        return -1;
                    }
                    finally
                    {
                        CloseDongle();
                    }
                }
                return -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }
        /// <summary>
        /// Sends open with the hardware ID in Lp1 and the stored passwords; on status 0, Lp2 is
        /// read back as the device type. An exception gives TYPE_UNKNOWN.
        /// </summary>
        private RY4TYPE OpenDongle(uint HardwareID)
        {
            try
            {
                // RY_OPEN command
                FuncID = Convert.ToUInt16(Ry4CMD.RY_OPEN);
                Lp1 = HardwareID;
                Lp2 = Convert.ToUInt32(0);
                p1 = _p1;
                p2 = _p2;
                p3 = _p3;
                p4 = _p4;

                var oDat = new byte[1000];

                ushort retval = CRockey4.Rockey(FuncID, ref handle_[0], ref Lp1, ref Lp2, ref p1, ref p2, ref p3, ref p4, oDat);
                return retval == 0 ? (RY4TYPE)Lp2 : 0;
            }
            catch (Exception)
            {
                return RY4TYPE.TYPE_UNKNOWN;
            }
        }

        /// <summary>
        /// Sends close on handle_[0] with the stored passwords. The status is ignored and
        /// exceptions are logged, so it can run in a finally block without replacing the caller's
        /// result.
        /// </summary>
        public override void CloseDongle()
        {
            try
            {
                // RY_CLOSE command
                FuncID = Convert.ToUInt16(Ry4CMD.RY_CLOSE);
                p1 = _p1;
                p2 = _p2;
                p3 = _p3;
                p4 = _p4;

                var oDat = new byte[1000];

                // do command
                CRockey4.Rockey(FuncID, ref handle_[0], ref Lp1, ref Lp2, ref p1, ref p2, ref p3, ref p4, oDat);
            }
            catch (Exception ex)
            {
                ErrorManager.Write(ex);
            }
        }


        /// <summary>
        /// Passes buffer straight through; the returned status is dropped.
        /// </summary>
        protected override void doCmd(ushort FuncID, ref ushort usHandle, ref uint Lp1, ref uint Lp2, ref ushort p1, ref ushort p2, ref ushort p3, ref ushort p4, ref byte[] buffer)
        {
            CRockey4.Rockey(FuncID, ref usHandle, ref Lp1, ref Lp2, ref p1, ref p2, ref p3, ref p4, buffer);
        }

        /// <summary>
        /// Stores each ID from Lp1 in uiarrRy4ID and returns how many were found. FIND is tried up
        /// to six times (i from 0 to 5) until status 0; if every try fails the result is -1.
        /// Otherwise FIND_NEXT runs until a nonzero status and adds one ID per success. With two
        /// dongles, FIND gives ID1 (count 1), FIND_NEXT gives ID2 (count 2), the next FIND_NEXT
        /// fails and the result is 2.
        /// </summary>
        public override int Number_of_Dongles()
        {
            iMaxRockey = 0;
            // RY_FIND command
            FuncID = Convert.ToUInt16(Ry4CMD.RY_FIND);
            p1 = _p1;
            p2 = _p2;
            p3 = _p3;
            p4 = _p4;

            var oDat = new byte[1000];

            // do command
            ushort errCode = 0xFFFF;
            for (var i = 0; i <= 5; i++)
            {
                errCode = CRockey4.Rockey(FuncID, ref handle_[0], ref Lp1, ref Lp2, ref p1, ref p2, ref p3, ref p4, oDat);
                if (errCode == 0)
                {
                    break;
                }
            }

            // hande success
            if (errCode == 0)
            {
                uiarrRy4ID[iMaxRockey] = Lp1;
                iMaxRockey++;
            }
            else
            {
                iMaxRockey = -1;
            }

            // while err is not ERR_NOMORE, loop
            while (errCode == 0)
            {
                // RY_FIND_NEXT command
                FuncID = Convert.ToUInt16(Ry4CMD.RY_FIND_NEXT);
                oDat[0] = 0;

                // do command
                errCode = CRockey4.Rockey(FuncID, ref handle_[0], ref Lp1, ref Lp2, ref p1, ref p2, ref p3, ref p4, oDat);

                // handle success
                if (errCode == 0)
                {
                    uiarrRy4ID[iMaxRockey] = Lp1;
                    iMaxRockey++;
                }
            }
            Console.WriteLine("Found {0} ROCKEY4(s)", iMaxRockey.ToString());
            return iMaxRockey;
        }
        #endregion
    }
}
