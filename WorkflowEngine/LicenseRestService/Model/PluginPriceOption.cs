/*
 * Data holder for one priced option, with total purchase and monthly prices, currency, a remark
 * and the modules it is made of.
 */
using System.Collections.Generic;

namespace WorkflowEngineNS.LicenseRestService.Model
{
  public class PluginPriceOption
  {
    public string Name { get; set; }

    public string OptionType { get; set; }

    public string Remark { get; set; }

    public decimal TotalPricePurchase { get; set; }

    public decimal TotalPricePerMonth { get; set; }

    public string Currency { get; set; }

    public List<PluginPriceOptionModule> Modules { get; set; }
  }
}
