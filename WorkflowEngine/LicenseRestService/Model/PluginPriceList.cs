/*
 * List of plugin prices with lookup by license type and price model.
 */
using System.Collections.Generic;
using System.Linq;

namespace WorkflowEngineNS.LicenseRestService.Model
{
  public class PluginPriceList : List<PluginPrice>
  {
    /// <summary>
    /// True exactly when GetPrice finds an entry; both strings must match with ordinal,
    /// case-sensitive comparison.
    /// </summary>
    public bool HasPrice(string License, string PriceModel)
    {
      return this.FirstOrDefault(x => (x.LicenseType == License) && (x.PriceModel == PriceModel)) != null;
    }

    /// <summary>
    /// Returns the first matching entry, so with duplicates later ones are never returned; null
    /// when none matches.
    /// </summary>
    public PluginPrice GetPrice(string License, string PriceModel)
    {
      return this.FirstOrDefault(x => (x.LicenseType == License) && (x.PriceModel == PriceModel));
    }


  }
}
