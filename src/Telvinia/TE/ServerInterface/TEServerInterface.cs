namespace Telvinia.TE.ServerInterface
{
    /// <summary>
    /// Dongle access as the licence server (.NET Remoting) and the local dongle classes offer it.
    /// </summary>
    public interface TEServerInterface
    {
        void SetOurNo(ushort pass1, ushort pass2, ushort pass3, ushort pass4);
        int Number_of_Dongles();
        uint Dongle_Read_SerNr(int DNG_Nummer);
        void UseDongle(uint hwid);
        uint[] Dongle_Read_Data();
    }
}
