/*
 * Data holder for one product price, giving buy and renewal prices in two currency fields each for
 * a license type and price model.
 */
using System;

namespace WorkflowEngineNS.LicenseRestService.Model
{
  public class ProductPrice
  {
    public Guid IdProductPrice { get; set; }

    public Guid IdProduct { get; set; }

    public string LicenseType { get; set; }

    public decimal PriceBuy { get; set; }

    public decimal PriceRenewal { get; set; }

    public decimal PriceBuyCHF { get; set; }

    public decimal PriceRenewalCHF { get; set; }

    public string LicenseInfo { get; set; }

    public string PriceModel { get; set; }
  }
}
