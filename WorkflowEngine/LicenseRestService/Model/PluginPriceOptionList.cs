/*
 * Typed list of PluginPriceOption entries that adds no members of its own.
 */
using System.Collections.Generic;

namespace WorkflowEngineNS.LicenseRestService.Model
{
  public class PluginPriceOptionList : List<PluginPriceOption>
  {
  }
}
