/*
 * Declares the global ApplicationType, whose members have fixed numbers from 0 (Unknown) to 27,
 * and, in Telvinia.Component, three enums for local tests: TestStepsEnum flags, TestCompEnum and
 * TestCopyEnum.
 */
using System;

public enum ApplicationType
{
  Unknown = 0,
  LText_Xml = 1,
  ProTool = 2,
  InTouch = 3,
  IntouchXML = 4,
  WinCCTL = 5,
  WinCCVF = 6,
  WinCCFlex2004 = 7,
  WinCCFlex2005 = 8,
  TIA = 9,
  PostGreSQL = 10,
  WinCC7 = 11,
  DORRAVEL_Xml = 12,
  SimpleXLS = 13,
  SimpleCSV = 14,
  BSHXLS = 15,
  EPlan5 = 16,
  EPlanNeu = 17,
  IxdalinXML = 18,
  FacTalk = 19,
  NULL = 20,
  BSH_Xml = 21,
  DIOConfiguration = 22,
  FormsDesignerXml = 23,
  VaSiSDRControlFile = 24,
  Descriptor = 25,
  ExtDS = 26,
  OSProject = 27
}

#region constants for local test
namespace Telvinia.Component{
[Flags]
public enum TestStepsEnum
{
  None = 0
  , Vice = 1
  , Vers = 2
  , VV = 3
}

  public enum TestCompEnum
{ None
    , MeldFlatFolder
    , MeldFile

}//enum

  public enum TestCopyEnum
{
  None
  , copyAP
  , copyTE
  , cpAll
  , DelEx
}
}

#endregion
