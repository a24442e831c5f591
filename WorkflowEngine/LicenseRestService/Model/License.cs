/*
 * Data holder for one license key and its state: product, optional plugin, type, version, optional
 * expiry, encoding, key text, payment and deletion flags, options, level and supplier count.
 */
using System;
using System.Text;

namespace WorkflowEngineNS.LicenseRestService.Model
{
  public class License
  {
    public Guid IdLicenseKey { get; set; }
    public Guid IdProduct { get; set; }
    public Guid? IdPlugin { get; set; }
    public string Identification { get; set; }
    public string LicenseType { get; set; }
    public string Version { get; set; }
    public DateTime? ValidTo { get; set; }
    public string Encoding { get; set; }
    public DateTime DateCreated { get; set; }
    public string LicenseKeyString { get; set; }
    public bool NewKey { get; set; }
    public bool Payd { get; set; }
    public bool PaydZenrilor { get; set; }
    public bool Deleted { get; set; }
    public string Options { get; set; }
    public int LicenseLevel { get; set; }
    public int SupplierCount { get; set;}
    public Guid IdCurrentKey { get; set; }
  }
}
