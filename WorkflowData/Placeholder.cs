/*
 * Holds one placeholder: its name, kind, fixed data type, value, description, conflict flag and
 * the source files it appears in. The display properties are derived from these and marked
 * XmlIgnore, so only the stored properties are written to XML. The display properties give the
 * bracketed name, a warning or empty image, the enum names as text, and a multi-line source list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using WorkflowData.Properties;

namespace WorkflowData
{
  [Serializable]
  public class Placeholder : BaseData
  {
    public string Name { get;set;}
    public PlaceholderTypeEnum PlaceholderType { get;set;}
    public PlaceholderDataTypeEnum FixedDataType { get;set;}
    public string Value { get;set;}
    public string Description { get;set;}
    public List<PlaceholderSource> SourceFiles { get; set; }

    /// <summary>
    /// Get placeholder name with parenthesis for given placeholder name
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public string NameScript
    {
      get
      {
        // Name "Customer" yields "[Customer]", and an empty Name yields "[]".
        return "[" + Name + "]" ;
      }
    }

    /// <summary>
    /// True, if placeholder is conflict, e.g. different placeholder types are on different files.
    /// </summary>
    public bool Conflict { get; set; } = false;

    /// <summary>
    /// Conflict image
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public Image ConflictImage
    {
      get
      {
        // Returns an image in both cases, the warning icon or the empty one, so an image column
        // always has a value.
        if (Conflict)
        {
          return Resources.Warning2;
        }
        else
        {
          return Resources.Empty;
        }
      }
    }


    [System.Xml.Serialization.XmlIgnore]
    public string PlaceholderTypeDisplay
    {
      get
      {
        return PlaceholderType.ToString();
      }
    }


    [System.Xml.Serialization.XmlIgnore]
    public string FixedDataTypeDisplay
    {
      get
      {
        return FixedDataType.ToString();
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public string SourceFilesDisplay
    {
      get
      {
        string txt = string.Empty;
        // Relies on SourceFiles being non-null, which the constructor ensures.
        foreach (var src in SourceFiles)
        {
          if (txt != string.Empty)
          {
            // Lines are separated by CRLF with none trailing. Sources a.docx (no description) and
            // b.docx ("Header") give "a.docx\r\nb.docx: Header".
            txt = txt + "\r\n";
          }

          // Only an exactly empty description omits the suffix, so a null description still adds
          // ": ".
          if (src.Description == string.Empty)
          {
            txt = txt + src.Filename;
          }
          else
          {
            txt = txt + $"{src.Filename}: {src.Description}";
          }
        }

        return txt;
      }
    }


    /// <summary>
    /// Initialize
    /// </summary>
    public Placeholder()
    {
      Name = String.Empty;
      PlaceholderType = PlaceholderTypeEnum.Field;
      FixedDataType = PlaceholderDataTypeEnum.Unknown;
      // Value starts as null rather than empty, unlike the other text properties, which keeps "no
      // value" apart from an empty value.
      Value = null;
      Description = string.Empty;
      SourceFiles = new List<PlaceholderSource>();
      Conflict = false;
    }
  }
}
