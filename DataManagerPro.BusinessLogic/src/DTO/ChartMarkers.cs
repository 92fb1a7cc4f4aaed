/*
 * Holds the settings of six chart markers, each as four parallel fields (enabled flag, value,
 * scale, color) with one get/set property per field, so marker n is read through the four
 * properties carrying its digit. The class is [Serializable] and gives every property an
 * XmlElement name. Instances can therefore go through the runtime formatters, which store the
 * private fields by name, and through XmlSerializer, which matches the element strings. Renaming a
 * field or an element string changes what older serialized data binds to.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;

namespace DataManagerPro.BusinessLogic.DTO
{
  [Serializable] 
  public class ChartMarkers
  {
    /// <summary>
    /// All six enabled flags start false, so a new instance, or one read from XML lacking these
    /// elements, has no marker enabled.
    /// </summary>
    private bool isMarker1Enabled;
    private bool isMarker2Enabled;
    private bool isMarker3Enabled;
    private bool isMarker4Enabled;
    private bool isMarker5Enabled;
    private bool isMarker6Enabled;

    /// <summary>
    /// Marker values default to 0.0 and are plain doubles with no range check in the setters.
    /// </summary>
    private double value1; 
    private double value2; 
    private double value3; 
    private double value4; 
    private double value5; 
    private double value6; 

    /// <summary>
    /// Scales start at -1, not 0. XmlSerializer runs the field initializers before filling the
    /// elements that are present, so any scale element missing from the XML stays -1.
    /// </summary>
    private int scale1 = -1; 
    private int scale2 = -1; 
    private int scale3 = -1; 
    private int scale4 = -1; 
    private int scale5 = -1; 
    private int scale6 = -1; 

    /// <summary>
    /// Colors are kept as ARGB integers from Color.ToArgb; turn one back into a Color with
    /// Color.FromArgb. Each slot defaults to opaque black.
    /// </summary>
    private int color1 = Color.Black.ToArgb(); 
    private int color2 = Color.Black.ToArgb(); 
    private int color3 = Color.Black.ToArgb(); 
    private int color4 = Color.Black.ToArgb(); 
    private int color5 = Color.Black.ToArgb(); 
    private int color6 = Color.Black.ToArgb(); 

    /// <summary>
    /// XmlSerializer matches the element string, not the property name, so keep the string when
    /// renaming a property or saved XML will no longer fill it.
    /// </summary>
    [XmlElement("IsMarker1Enabled")] 
    public bool IsMarker1Enabled
    { 
      get { return (isMarker1Enabled); } 
      set { isMarker1Enabled = value; }
    }

    [XmlElement("IsMarker2Enabled")] 
    public bool IsMarker2Enabled
    { 
      get { return (isMarker2Enabled); }
      set{ isMarker2Enabled = value; }
    }

    [XmlElement("IsMarker3Enabled")] 
    public bool IsMarker3Enabled
    { 
      get { return (isMarker3Enabled); }
      set{ isMarker3Enabled = value; }
    }

    [XmlElement("IsMarker4Enabled")] 
    public bool IsMarker4Enabled
    { 
      get { return (isMarker4Enabled); }
      set{ isMarker4Enabled = value; }
    }

    [XmlElement("IsMarker5Enabled")] 
    public bool IsMarker5Enabled
    { 
      get { return (isMarker5Enabled); }
      set{ isMarker5Enabled = value; }
    }

    [XmlElement("IsMarker6Enabled")] 
    public bool IsMarker6Enabled
    { 
      get { return (isMarker6Enabled); }
      set{ isMarker6Enabled = value; }
    }

    [XmlElement("Marker1Value")] 
    public double Marker1Value
    { 
      get { return (value1); }
      set{ value1 = value; }
    }

    [XmlElement("Marker2Value")] 
    public double Marker2Value
    { 
      get { return (value2); }
      set{ value2 = value; }
    }

    [XmlElement("Marker3Value")] 
    public double Marker3Value
    { 
      get { return (value3); }
      set{ value3 = value; }
    }

    [XmlElement("Marker4Value")] 
    public double Marker4Value
    { 
      get { return (value4); }
      set{ value4 = value; }
    }

    [XmlElement("Marker5Value")] 
    public double Marker5Value
    { 
      get { return (value5); }
      set{ value5 = value; }
    }

    [XmlElement("Marker6Value")] 
    public double Marker6Value
    { 
      get { return (value6); }
      set{ value6 = value; }
    }

    [XmlElement("Marker1Color")] 
    public int Marker1Color
    { 
      get { return (color1); }
      set{ color1 = value; }
    }

    [XmlElement("Marker2Color")] 
    public int Marker2Color
    { 
      get { return (color2); }
      set{ color2 = value; }
    }

    [XmlElement("Marker3Color")] 
    public int Marker3Color
    { 
      get { return (color3); }
      set{ color3 = value; }
    }

    [XmlElement("Marker4Color")] 
    public int Marker4Color
    { 
      get { return (color4); }
      set{ color4 = value; }
    }

    [XmlElement("Marker5Color")] 
    public int Marker5Color
    { 
      get { return (color5); }
      set{ color5 = value; }
    }

    [XmlElement("Marker6Color")] 
    public int Marker6Color
    { 
      get { return (color6); }
      set{ color6 = value; }
    }

    /// <summary>
    /// Scale is an int here, while MarkersSetting.MarkerScale is a string, so moving a scale
    /// between the two needs a conversion.
    /// </summary>
    [XmlElement("Marker1Scale")] 
    public int Marker1Scale
    { 
      get { return (scale1); }
      set{ scale1 = value; }
    }

    [XmlElement("Marker2Scale")] 
    public int Marker2Scale
    { 
      get { return (scale2); }
      set{ scale2 = value; }
    }

    [XmlElement("Marker3Scale")] 
    public int Marker3Scale
    { 
      get { return (scale3); }
      set{ scale3 = value; }
    }

    [XmlElement("Marker4Scale")] 
    public int Marker4Scale
    { 
      get { return (scale4); }
      set{ scale4 = value; }
    }

    [XmlElement("Marker5Scale")] 
    public int Marker5Scale
    { 
      get { return (scale5); }
      set{ scale5 = value; }
    }

    [XmlElement("Marker6Scale")] 
    public int Marker6Scale
    { 
      get { return (scale6); }
      set{ scale6 = value; }
    }
  }
}
