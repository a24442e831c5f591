/*
 * Typed list of PluginDev entries that adds no members of its own.
 */
using System.Collections.Generic;

namespace WorkflowEngineNS.LicenseRestService.Model
{
  public class PluginDevList : List<PluginDev>
  {
  }
}
