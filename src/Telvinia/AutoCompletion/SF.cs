/*
 * Bit flags that can be combined, where strongSupp, medSupp and weakSupp group several single
 * flags under one name.
 */
using System;

namespace Telvinia.AutoCompletion
{
    [Flags()]
    public enum SF
    {
        Focus = 0x0004,
        Activate = 0x0008,
        Iconif = 0x0010,
        EmptyString = 0x0020,
        EmptyListBox = 0x0040,
        /// <summary>
        /// 0x0070 is Iconif, EmptyString and EmptyListBox together.
        /// </summary>
        strongSupp = 0x0070,
        EscKey = 0x0002,
        CaretClippedByForm = 0x40000000,
        /// <summary>
        /// This is the int sign bit, written in decimal because 0x80000000 does not fit an int
        /// constant.
        /// </summary>
        CaretClippedByDesktop = -2147483648,
        /// <summary>
        /// 0x000E is EscKey, Focus and Activate, with both caret-clipping flags added on top.
        /// </summary>
        medSupp = 0x000E | CaretClippedByForm | CaretClippedByDesktop,
        CNP = 0x0800,
        PopupInsert = 0x1000,
        WSEntered = 0x2000,
        CellChanged = 0x4000,
        weakSupp = 0x7800, //0x0800 | 0x1000 | 0x2000 | 0x4000,
        CaretPosChanged = 0x400000,
        CharEnter = 0x100000,
        altRHit = 0x40000,
        TextChanged = 0x200000,
        /// <summary>
        /// -1 has every bit set, so All includes each flag.
        /// </summary>
        All = -1
    }
}
