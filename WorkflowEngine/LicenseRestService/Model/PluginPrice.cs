/*
 * Data holder for one plugin price entry, giving monthly and purchase prices in EUR and CHF for a
 * license type, price model and billing period.
 */
using System;

namespace WorkflowEngineNS.LicenseRestService.Model
{
  public class PluginPrice
  {
    public Guid IdPluginPrice { get; set; }

    public Guid IdPlugin { get; set; }

    public string LicenseType { get; set; }

    public string PriceModel { get; set; }

    public decimal PricePerMonthEUR { get; set; }

    public decimal PricePerMonthCHF { get; set; }

    public int BillingPeriodMonths { get; set; }

    public decimal PricePurchaseEUR { get; set;  }

    public decimal PricePurchaseCHF { get; set; }
  }
}
