/*
 * Data holder for a license holder's identity, address and contact data, with flags describing its
 * reseller roles. CustomerName falls back to Identification while no display name is stored.
 */
using System;

namespace WorkflowEngineNS.LicenseRestService.Model
{
  public class LicenseHolder
  {
    /// <summary>
    /// Private backing value for CustomerName; null or empty means Identification is shown instead.
    /// </summary>
    private string _holderNameDisplay { get; set; }

    public Guid IdCustomer { get; set; }

    public string Identification { get; set; }

    /// <summary>
    /// After setting CustomerName to "" the getter returns Identification, and setting it to
    /// "Example Ltd" returns that value; the value set is not always the value read back.
    /// </summary>
    public string CustomerName
    {
      get
      {
        if (_holderNameDisplay != null && _holderNameDisplay != string.Empty)
          return _holderNameDisplay;

        return Identification;
      }
      set
      {
        _holderNameDisplay = value;
      }
    }


    public string ContactName { get; set; }

    public string Street { get; set; }

    public string ZIP { get; set; }

    public string City { get; set; }

    public string Phone1 { get; set; }

    public string Phone2 { get; set; }

    public string EMail { get; set; }

    public string Description { get; set; }

    public string CustomerNumber { get; set; }

    public string CustomerNumber2 { get; set; }

    public string Country { get; set; }

    public string PrintKey { get; set; }

    public bool Deleted { get; set; }

    public bool IsResellerWorkflow { get; set; }

    public bool IsResellerSynk { get; set; }

    public bool IsResellerMicrotech { get; set; }

    public Guid IdReseller { get; set; }

    public DateTime DateCreated { get; set; }

    public DateTime DateEdited { get; set; }

    /// <summary>
    /// The setter is private, so outside code can only read this value.
    /// </summary>
    public string Reseller { get; private set; }
  }
}
