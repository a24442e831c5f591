/*
 * Data holder for a plugin category with a sort position, an optional image document id and the
 * image itself.
 */
using System;
using System.Drawing;

namespace WorkflowEngineNS.LicenseRestService.Model
{
  public class Category
  {
    public Guid IdCategory { get; set; }
    public string CategoryName { get; set; }
    public int SortOrder { get; set; }
    public Guid? IdImageDocument { get; set; }
    public Image Image { get; set; }
  }
}
