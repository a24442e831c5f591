/*
 * Data holder linking a plugin id and number to its name and encoding key.
 */
using System;

namespace WorkflowEngineNS.LicenseRestService.Model
{
  public class PluginDev
  {
    public Guid IdPlugin { get; set; }

    public int Number { get; set; }

    public string PluginName { get; set; }

    public string EncodingKey { get; set; }
  }
}
