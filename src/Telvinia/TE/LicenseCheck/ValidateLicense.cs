/*
 * Finds a licence source, loads its data into LicData.I, and reports which file types and filters
 * the licence allows. Init tries a licence file (optionally with a remote dongle server), then a
 * local Rockey4ND dongle, then a local Rockey4 dongle. Each step runs only while
 * LicData.I.licModel is still none. All dongle paths end in InitDongle2, which checks each
 * dongle's stored program name and version and adds the data of matching dongles. A licence update
 * file can be written to the local Rockey4 dongle through ReadLicenseUpdateForDongle.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telvinia.Component;
using Telvinia.Resources;
using Telvinia.TE.ServerInterface;

namespace Telvinia.TE.LicenseCheck
{
  public static partial class ValidateLicense
  {
    /// <summary>
    /// Created by InitRockey4DongleUSB; used by CloseLicense, WriteLicenseToDongle and
    /// ReadLicenseUpdateForDongle.
    /// </summary>
    private static DongleRockey4 Dongle;
    private static DongleRockey4ND DongleND;

    /// <summary>
    /// Returns an empty string when a source was found, when none was found, and when the
    /// licence-file stage failed; only an exception while opening a local dongle returns the
    /// localized dongle error text.
    /// </summary>
    public static string Init(string Filename, int OurNo, string ProgrammName, string ProgrammVersion)
    {
      ushort FirmCode, ProductCode = 0;
      try
      {
        FirmCode = (ushort)(OurNo * 4);
        var lic = new LicenseFile(Filename);
        FirmCode -= 75;
        if (LicData.I.licModel == EnumLicModel.none)
        {
          try
          {
            ProductCode = (ushort)(OurNo - 4222);
            if (lic.Exists && LicData.I.ReadLicenseData(lic))
            {
              LicData.I.licModel = EnumLicModel.LicenseFile;
              if (!String.IsNullOrEmpty(lic.LicenseServer))
              {
                try
                {
                  // A reachable server whose dongle matches the fixed program name tee3 and
                  // version 1.1 adds its data to LicData.I through InitDongle2.
                  if (InitRockey4DongleUSBServer(lic.LicenseServer, FirmCode, ProductCode, 0, 0, "tee3", "1.1"))
                  {
                    if (LicData.I.ProgramStyle == EnumPrgStyle.TeEnterprise)
                      LicData.I.licModel = EnumLicModel.Rockey4DongleUSBServer;
                    else
                    {
                      // the lic server could not be used for this feature .. reset data and set back to lic file
                      LicData.I.clrData();
                      // InitDongle2 has already added the server dongle's data, so the data is
                      // cleared and the file read again to keep only the file's entries.
                      LicData.I.ReadLicenseData(lic);
                      LicData.I.licModel = EnumLicModel.LicenseFile;
                    }
                  }
                }
                catch (Exception ex) { ErrorManager.Write(ex); }
              }
            }
          }
          catch (Exception ex) { ErrorManager.Write(ex); }
        }

        // A dongle that is absent or does not match leaves the model at none, so the next source
        // is tried.
        if (LicData.I.licModel == EnumLicModel.none)
        {
          try
          {
            if (InitRockey4NDUSB(FirmCode, ProductCode, 0, 0, ProgrammName, ProgrammVersion))
              LicData.I.licModel = EnumLicModel.NetRockey4NdUSB;
          }
          catch (Exception ex)
          {
            ErrorManager.Write(ex);
            return ExLngTxts.ExlngDefTxt("error.DongleError");
          }
        }

        if (LicData.I.licModel == EnumLicModel.none)
        {
          try
          {
            if (InitRockey4DongleUSB(FirmCode, ProductCode, 0, 0, ProgrammName, ProgrammVersion))
              LicData.I.licModel = EnumLicModel.Rockey4DongleUSB;
          }
          catch (Exception ex) { ErrorManager.Write(ex); return ExLngTxts.ExlngDefTxt("error.DongleError"); }
        }
      }
      catch (Exception ex) { ErrorManager.Write(ex); }
      return "";
    }

    public static void CloseLicense()
    {
      // Does nothing when no Rockey4 dongle object was created.
      Dongle?.CloseDongle();
    }

    /// <summary>
    /// The callback sets this flag and then signals connectDone_, which CheckConnection waits on.
    /// </summary>
    private static bool connected_ = false;
    private static readonly System.Threading.AutoResetEvent connectDone_ = new System.Threading.AutoResetEvent(false);

    /// <summary>
    /// Any failure in EndConnect counts as not connected; the event is signalled in both paths so
    /// the waiting caller is released early.
    /// </summary>
    private static void ConnectCallback(IAsyncResult res)
    {
      try
      {
        var client = res.AsyncState as System.Net.Sockets.TcpClient;
        client.EndConnect(res);
      }
      catch (Exception)
      {
        connected_ = false;
        connectDone_.Set();
        return;
      }
      connected_ = true;
      connectDone_.Set();
    }

    /// <summary>
    /// Probes the URL's host and port with a TCP connect, waiting at most 3 seconds, so an
    /// unreachable server fails before remoting is set up; an unparsable URL returns false.
    /// </summary>
    private static bool CheckConnection(string server)
    {
      connected_ = false;
      try
      {
        var tcpClient = new System.Net.Sockets.TcpClient();
        var url = new Uri(server);
        tcpClient.BeginConnect(url.DnsSafeHost, url.Port, ConnectCallback, tcpClient);
        connectDone_.WaitOne(3000, false);
        tcpClient.Close();
        return connected_;
      }
      catch (Exception)
      { return false; }
    }

    /// <summary>
    /// Reaches the server dongle through a .NET Remoting HTTP channel, which is unregistered again
    /// after the dongle check or after a setup failure.
    /// </summary>
    private static bool InitRockey4DongleUSBServer(string server, ushort p1, ushort p2, ushort p3, ushort p4, string prgName, string prgVersion)
    {
      if (!CheckConnection(server)) return false;
      System.Runtime.Remoting.Channels.Http.HttpChannel http = null;
      TEServerInterface srv;
      try
      {
        http = new System.Runtime.Remoting.Channels.Http.HttpChannel();
        System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel(http, false);
        srv = (TEServerInterface)Activator.GetObject(typeof(TEServerInterface), server, "");
        srv.SetOurNo(p1, p2, p3, p4);
      }
      catch (Exception)
      {
        if (http != null)
          System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel(http);
        return false;
      }

      var result = InitDongle2(srv, prgName, prgVersion, "Server USB Dongle-R4;Serial No: ");
      System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel(http);
      return result;
    }

    private static bool InitRockey4NDUSB(ushort p1, ushort p2, ushort p3, ushort p4, string prgName, string prgVersion)
    {
      return InitDongle1(DongleND = new DongleRockey4ND(), p1, p2, p3, p4, prgName, prgVersion, "USB Dongle-Rockey4ND;Serial No: ");
    }

    private static bool InitRockey4DongleUSB(ushort p1, ushort p2, ushort p3, ushort p4, string prgName, string prgVersion)
    {
      return InitDongle1(Dongle = new DongleRockey4(), p1, p2, p3, p4, prgName, prgVersion, "USB Dongle-R4;Serial No: ");
    }

    private static bool InitDongle1(TEServerInterface db, ushort p1, ushort p2, ushort p3, ushort p4, string prgName, string prgVersion, string dName)
    {
      db.SetOurNo(p1, p2, p3, p4);
      return InitDongle2(db, prgName, prgVersion, dName);
    }

    /// <summary>
    /// Dongles are numbered from 1 to the count. Each one with a positive serial is selected and
    /// its data read; element 0 must hold the program name and element 1 the version. Every
    /// matching dongle adds its data, and the result is true if any matched. _dngSerNr keeps the
    /// serial read last.
    /// </summary>
    private static bool InitDongle2(TEServerInterface db, string prgName, string prgVersion, string dName)
    {
      var result = false;
      int dongleCount = db.Number_of_Dongles();
      if (dongleCount > 0)
      {
        for (int i = 1; i <= dongleCount; i++)
        {
          LicData.I._dngSerNr = db.Dongle_Read_SerNr(i);

          if (LicData.I._dngSerNr > 0)
          {
            db.UseDongle(LicData.I._dngSerNr);

            uint[] v = db.Dongle_Read_Data();
            if (CheckProgramName(prgName, v[0]) && CheckProgramVersion(prgVersion, v[1]))
            {
              result = true;
              LicData.I.AddData(dName, v);
            }
          }
        }
        return result;
      }
      return false;
    }

    /// <summary>
    /// Unpacks up to four bytes, high byte first, as characters and stops at the first zero byte.
    /// Example: 0x41424300 gives ABC. A zero high byte leaves the string null, so the check is
    /// false.
    /// </summary>
    private static bool CheckProgramName(string ProgramName, uint Var0001)
    {
      var myString = null as string;
      for (var i = 0; i < 4; i++)
      {
        var zeichen = (byte)((Var0001 >> 8 * (3 - i)) & 0xFF);
        if (zeichen == 0) break;
        myString = myString + Convert.ToChar(zeichen);
      }
      return ProgramName.Equals(myString);
    }

    /// <summary>
    /// The high 16 bits are the licensed major version and the low 16 bits the minor; each part of
    /// the requested major.minor must not exceed its counterpart. Example: 0x00030005 with 2.4
    /// gives 3 &gt;= 2 and 5 &gt;= 4, true; with 2.6 it is false.
    /// </summary>
    private static bool CheckProgramVersion(string ProgrammVersion, uint Var0002)
    {
      var progMin = Convert.ToInt32(Convert.ToInt32(Var0002) & 0xFFFF);
      var progMax = Convert.ToInt32(Convert.ToInt32(Var0002) / 65536);
      var str = ProgrammVersion.Split('.');
      var vMax = Convert.ToInt32(str[0]);
      var vMin = Convert.ToInt32(str[1]);
      return (progMax >= vMax) && (progMin >= vMin);
    }

    /// <summary>
    /// Parses 15 consecutive 8-digit hex blocks into the dongle data words; any parse or write
    /// failure is logged and returns false.
    /// </summary>
    private static bool WriteLicenseToDongle(string License)
    {
      try
      {
        var v = new uint[15];
        for (int i = 1; i <= 15; i++)
          v[i - 1] = Convert.ToUInt32("0x" + SplitLicense(License, i), 16);
        return Dongle.Write_Dongle_Data(v, 15) > 0;
      }
      catch (Exception ex) { ErrorManager.Write(ex); return false; }
    }

    /// <summary>
    /// Part n starts at character n*8, so parts 1 to 15 cover characters 8 to 127 and the first 8
    /// characters are not read.
    /// </summary>
    private static string SplitLicense(string WholeLicenseString, int Part)
    {
      return WholeLicenseString.Substring(Part * 8, 8);
    }

    /// <summary>
    /// A serial of 0 or less returns false without reading the file.
    /// </summary>
    public static bool ReadLicenseUpdateForDongle(string Filename)
    {
      var v = Dongle.Dongle_Read_SerNr();
      return v > 0 && ReadLicenseUpdateForDongle(Filename, v);
    }

    /// <summary>
    /// Expects blocks of a [serial] line followed by a licence=check line. The first block whose
    /// serial equals the dongle's and whose check equals the licence encoded with LicData.I.Key is
    /// written to the dongle. Otherwise the result is false, also when the file is missing.
    /// </summary>
    private static bool ReadLicenseUpdateForDongle(string Filename, long Serialnumber)
    {
      var license = new string[2];
      if (File.Exists(Filename))
      {
        using (TextReader reader = new StreamReader(Filename))
        {
          var text = reader.ReadLine();
          while (text != null)
          {
            if (text.StartsWith("["))
            {
              var id = text.Substring(1);
              if (id.IndexOf("]") > 0)
              {
                var sn = Convert.ToInt64(id.Substring(0, id.IndexOf("]")));
                var b = reader.ReadLine().Split('=');
                if (b.Length > 0)
                  license[0] = b[0].Trim();
                if (b.Length > 1)
                  license[1] = b[1].Trim();
                if (sn == Serialnumber && LicEncode.EncStringToKey(license[0], LicData.I.Key) == license[1])
                  return WriteLicenseToDongle(license[0]);
              }
            }
            text = reader.ReadLine();
          }
        }
      }
      return false;
    }

    /// <summary>
    /// The params overloads repeat the single check for each listed type or extension, so an
    /// extension is added when any listed application type is licensed.
    /// </summary>
    public static void TryAdd(this List<FileExtEnum> filter, FileExtEnum ext, params ApplicationType[] at) => at.exForEach(p => TryAdd(filter, p, ext));
    public static void TryAdd(this List<FileExtEnum> filter, ApplicationType at, params FileExtEnum[] exts) => exts.exForEach(p => TryAdd(filter, at, p));
    /// <summary>
    /// Adds the extension at most once, and only when the application type is licensed with no
    /// culture given.
    /// </summary>
    public static void TryAdd(this List<FileExtEnum> filter, ApplicationType at, FileExtEnum ext)
    {
      if (filter.Contains(ext))
        return;
      if (LicData.I.IsValid(at, null))
        filter.Add(ext);
    }

    public static List<FileExtEnum> GetAllFileExtensions()
    {
      return new List<FileExtEnum>(new FileExtEnum[]{
        FileExtEnum.TeXml, FileExtEnum.xlsx,
        FileExtEnum.Portable, FileExtEnum.XmlDefinition
      });
    }

    /// <summary>
    /// The project file types whose application type the licence covers (the types DSFac opens by extension).
    /// </summary>
    public static List<FileExtEnum> GetLicensedFileExtensions()
    {
      // The result keeps the order csv, txt, xml, xls, xlsx, leaving out each extension none of
      // whose application types is licensed.
      var filter = new List<FileExtEnum>();
      filter.TryAdd(FileExtEnum.csv, ApplicationType.WinCC7, ApplicationType.InTouch, ApplicationType.EPlanNeu);
      filter.TryAdd(FileExtEnum.txt, ApplicationType.WinCC7, ApplicationType.InTouch, ApplicationType.WinCCTL, ApplicationType.WinCCVF, ApplicationType.WinCCFlex2005);
      filter.TryAdd(FileExtEnum.xml, ApplicationType.IntouchXML, ApplicationType.LText_Xml);
      filter.TryAdd(FileExtEnum.xls, ApplicationType.WinCCFlex2005, ApplicationType.SimpleXLS);
      filter.TryAdd(FileExtEnum.xlsx, ApplicationType.FacTalk, ApplicationType.TIA, ApplicationType.SimpleXLS);
      return filter;
    }

    public static List<string> GetLicensedFilters() => GetLicensedFileExtensions().Select(p => p.CreateFileFilter()).ToList();
  }
}
