/*
 * Reads a licence file through ConfigFile, sorting each section by name into the licence name,
 * server and program style. Lines of the language and format sections are split into pairs. A
 * missing or unreadable file leaves Exists false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telvinia.Component;

namespace Telvinia.TE.LicenseCheck
{
  public class LicenseFile
  {
    public List<(string, string)> Languages { get; } = new List<(string, string)>();
    public List<(string, string)> Formats { get; } = new List<(string, string)>();

    public LicenseFile(string fn)
    {
      Exists = File.Exists(fn);
      // A missing file leaves both lists empty and the other properties null.
      if (!Exists) return;
      try
      {
        var cfg = Component.ConfigFile.Read(fn);
        foreach (var s in cfg.Sections)
        {
          var st = s.Name.toLicFileSection();
          switch (st)
          {
            // Name, PrgStyle and Server keep only the first line, and a repeated section
            // overwrites the earlier value; Lang and Format lines accumulate.
            case EnumLicSection.Name: LicenseName = s.Lines.First(); break;
            case EnumLicSection.Lang:
              foreach (var l in s.Lines)
                Languages.Add(Component.ConfigFile.SplitConfigLine(l));
              break;
            case EnumLicSection.Format:
              foreach (var l in s.Lines)
                Formats.Add(Component.ConfigFile.SplitConfigLine(l));
              break;
            case EnumLicSection.PrgStyle:
              PrgStyle = Component.ConfigFile.SplitConfigLine(s.Lines.First());
              break;
            case EnumLicSection.Server:
              LicenseServer = s.Lines.First();
              break;
          }
        }
      }
      catch (Exception)
      {
        // An error, such as First() on an empty section, clears Exists but keeps whatever was read
        // before it.
        Exists = false;
      }
    }

    public bool Exists { get; }
    public string LicenseName { get; }
    public string LicenseServer { get; }
    public (string, string) PrgStyle { get; }
  }
}
