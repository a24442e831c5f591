/*
 * Data holder for a file attached to a plugin: its content as bytes, a link, its size and whether
 * it serves as an icon.
 */
using System;

namespace WorkflowEngineNS.LicenseRestService.Model
{
 public class Document
 {
  public Guid IdDocument { get; set; }
  public Guid IdPlugin { get; set; }
  public string Filename { get; set; }
  public string Description { get; set; }
  public byte[] FileData { get; set; }
  public string Link { get; set; }
  public int FileSize { get; set; }
  public bool IsIcon { get; set; }
  public int IconSize { get; set; }
  public bool IsNew { get; set;  }
 }
}
