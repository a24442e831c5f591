/*
 * Holds one plugin installation and derives license details from PluginPriceModel, a
 * comma-separated string read as purchase option, license type and workflow license type. The
 * constructor sets a fresh id, the current time and empty strings, so the derived properties work
 * on a new object.
 */
using System;

namespace WorkflowEngineNS.LicenseRestService.Model
{
  public class Installation
  {
    public Installation()
    {
      IdInstallation = Guid.NewGuid();
      CustomerNumber = string.Empty;
      PluginNumber = 0;
      PluginPriceModel = string.Empty;
      ModuleSelection = string.Empty;
      DateCreated = System.DateTime.Now;
      DateInstallation = null;
      IsNew = true;
      IsLicensed = false;
    }

    public Guid IdInstallation { get; set; }

    public string CustomerNumber { get; set; }

    public int PluginNumber { get; set; }

    public string PluginPriceModel { get; set; }

    public string ModuleSelection { get; set; }

    public DateTime DateCreated { get; set; }

    public DateTime? DateInstallation { get; set; }

    public bool IsNew { get; set; }

    public bool IsLicensed { get; set; }

    /// <summary>
    /// "Purchase,Standard" gives "Standard"; a value with no comma, such as "", gives an empty
    /// string; the exact value "Test" is returned as is. A null PluginPriceModel throws in Split.
    /// </summary>
    public string LicenseType
    {
      get
      {
        if (PluginPriceModel == "Test")
          return PluginPriceModel;

        string[] s = PluginPriceModel.Split(new char[] { ',' });

        if (s.Length > 1)
          return s[1];

        return string.Empty;
      }
    }

    /// <summary>
    /// Falls back to "Runtime" unless a third field exists: "Rental,Standard,Designer" gives
    /// "Designer", "Purchase,Standard" gives "Runtime".
    /// </summary>
    public string WorkflowLicenseType
    {
      get
      {
        if (PluginPriceModel == "Test")
          return PluginPriceModel;

        string[] s = PluginPriceModel.Split(new char[] { ',' });

        if (s.Length > 2)
          return s[2];

        return "Runtime";
      }
    }

    /// <summary>
    /// Only a first field of exactly "Purchase" gives "P"; every other value, including an empty
    /// string, gives "R", and "Test" gives an empty string.
    /// </summary>
    public string Option
    {
      get
      {
        if (PluginPriceModel == "Test")
          return string.Empty;

        if (PluginPriceModel.Split(new char[] { ',' })[0] == "Purchase")
          return "P";

        return "R";
      }
    }

  }
}
