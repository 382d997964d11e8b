/*
 * Named contract with an ArgValidate, Args-to-Action mapping, and plugin registration.
 */
using System;
using Telvinia.Component;
namespace Telvinia.Data.Base
{
  public interface CmdExecutorIF 
  {
    string Name { get; }
    ArgValidate av { get; }
    Action ArgsToAct(Args args);
    void AddPluginIF(PluginIF p);
  }
}
