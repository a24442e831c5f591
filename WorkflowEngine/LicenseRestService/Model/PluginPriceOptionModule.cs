/*
 * Data holder for one module inside a price option, with its price type, monthly and purchase
 * price, currency and remark.
 */
namespace WorkflowEngineNS.LicenseRestService.Model
{
  public class PluginPriceOptionModule
  {
    public string Name { get; set; }

    public string PriceType { get; set; }

    public decimal PricePerMonth { get; set; }

    public decimal PricePurchase { get; set; }

    public string Currency { get; set; }

    public string Remark { get; set; }
  }
}
