/*
 * Describes a plugin with its developer, category, prices, price options and documents. The set of
 * releases is kept in one string, Releases, as tokens each ended by a semicolon, and the four
 * Release* properties read and edit that string. ToString returns PluginName.
 */
using System;
using System.Linq;

namespace WorkflowEngineNS.LicenseRestService.Model
{
  public class Plugin
  {
    public Guid IdPlugin { get; set; }

    public Guid IdDeveloper { get; set; }

    public int Number { get; set; }

    public string PluginName { get; set; }

    public string Releases { get; set; }

    public string Description { get; set; }

    public string ActualVersion { get; set; }

    public string SupportEMail { get; set; }

    public string SupportUrl { get; set; }

    public string SupportPhone { get; set; }

    public bool Rental { get; set; }

    public bool Purchase { get; set; }

    public bool Active { get; set; }

    public bool Deleted { get; set; }

    public LicenseHolder Developer { get; set; }

    public Guid IdCategory { get; set; }

    public bool UseEngine { get; set; }

    public bool UseWorkForm { get; set; }

    public bool UseWebApi { get; set; }

    public bool UseMobile { get; set; }

    /// <summary>
    /// Each Release* property works the same way: the getter is a substring test, and setting true
    /// appends the token only if missing, so "Test;" becomes "Test;Standard;" once however often it
    /// is set. Setting false removes every occurrence. Releases must not be null, because both
    /// getter and setter call methods on it.
    /// </summary>
    public bool ReleaseStandard
    {
      get
      {
        return Releases.Contains("Standard;");
      }
      set
      {
        if (value)
        {
          if (!ReleaseStandard)
            Releases += "Standard;";
        }
        else
        {
          Releases = Releases.Replace("Standard;", string.Empty);
        }
      }
    }

    public bool ReleaseEnterprise
    {
      get
      {
        return Releases.Contains("Enterprise;");
      }
      set
      {
        if (value)
        {
          if (!ReleaseEnterprise)
            Releases += "Enterprise;";
        }
        else
        {
          Releases = Releases.Replace("Enterprise;", string.Empty);
        }
      }
    }

    public bool ReleaseTest
    {
      get
      {
        return Releases.Contains("Test;");
      }
      set
      {
        if (value)
        {
          if (!ReleaseTest)
            Releases += "Test;";
        }
        else
        {
          Releases = Releases.Replace("Test;", string.Empty);
        }
      }
    }

    public bool ReleaseFree
    {
      get
      {
        return Releases.Contains("Free;");
      }
      set
      {
        if (value)
        {
          if (!ReleaseFree)
            Releases += "Free;";
        }
        else
        {
          Releases = Releases.Replace("Free;", string.Empty);
        }
      }
    }

    public Category Category { get; set; }

    public PluginPriceList Prices { get; set; }

    public bool IsSelected { get; set; }

    public string BestPriceEUR { get; set; }

    public string BestPriceCHF { get; set; }

    public PluginPriceOptionList PriceOptions { get; set; }

    public Document[] Documents { get; set; }

    /// <summary>
    /// Returns only the name, so the object shows as its name wherever ToString is used.
    /// </summary>
    public override string ToString()
    {
      return PluginName;
    }
  }
}
