/*
 * Holds chart appearance settings behind plain get/set properties: cursor flags and colors, grid
 * and background colors, division counts, a template number, and per-trace color and width. The
 * class is marked for both runtime and XML serialization. Colors are stored as integers, in the
 * same way as in ChartMarkers.
 */
using System;
using System.Xml.Serialization;

namespace DataManagerPro.BusinessLogic.DTO
{
  [Serializable] 
  public class ChartSettings
	{
    private int intChartID;

    private bool blnCursor1;
    private bool blnCursor2;

    /// <summary>
    /// The color fields have no initializer, so they start at 0, which Color.FromArgb turns into
    /// fully transparent black rather than opaque black.
    /// </summary>
    private int clrCursor1Color;
    private int clrCursor2Color;

    private int clrMajorGridColor;
    private int clrMinorGridColor;
    private int clrChartBackColor;

    private int intChartMajorDivision;
		private int intChartMinorDivision;

    private int majorDivisionsYAxis;
    private int minorDivisionsYAxis;

    private int selectedTemplate;

    private TraceColors [] traceColorCollection;

    [XmlElement("ChartID")] 
    public int ChartID
    { 
      get { return (intChartID); }
      set{ intChartID = value; }
    }

    [XmlElement("Cursor1Enabled")] 
    public bool Cursor1Enabled
    { 
      get { return (blnCursor1); }
      set{ blnCursor1 = value; }
    }

    [XmlElement("Cursor2Enabled")] 
    public bool Cursor2Enabled
    { 
      get { return (blnCursor2); }
      set{ blnCursor2 = value; }
    }

    [XmlElement("Cursor1Color")] 
    public int Cursor1Color
    { 
      get { return (clrCursor1Color); }
      set{ clrCursor1Color = value; }
    }

    [XmlElement("Cursor2Color")] 
    public int Cursor2Color
    { 
      get { return (clrCursor2Color); }
      set{ clrCursor2Color = value; }
    }

    [XmlElement("MajorGridColor")] 
    public int MajorGridColor
    { 
      get { return (clrMajorGridColor); }
      set{ clrMajorGridColor = value; }
    }

    [XmlElement("MinorGridColor")] 
    public int MinorGridColor
    { 
      get { return (clrMinorGridColor); }
      set{ clrMinorGridColor = value; }
    }

    [XmlElement("ChartBackColor")] 
    public int ChartBackColor
    { 
      get { return (clrChartBackColor); }
      set{ clrChartBackColor = value; }
    }

    [XmlElement("MajorDivision")] 
    public int MajorDivision
    { 
      get { return (intChartMajorDivision); }
      set{ intChartMajorDivision = value; }
    }

    [XmlElement("MinorDivision")] 
    public int MinorDivision
    { 
      get { return (intChartMinorDivision); }
      set{ intChartMinorDivision = value; }
    }

		/// <summary>
		/// MajorDivisionsYAxis and MinorDivisionsYAxis have no XmlElement attribute, but
		/// XmlSerializer still writes them, using the property names as element names.
		/// </summary>
		public int MajorDivisionsYAxis
		{
			get { return (majorDivisionsYAxis); }
			set { majorDivisionsYAxis = value; }
		}

		public int MinorDivisionsYAxis
		{
			get { return (minorDivisionsYAxis); }
			set { minorDivisionsYAxis = value; }
		}

    [XmlElement("SelectedTemplate")] 
    public int SelectedTemplate
    { 
      get { return (selectedTemplate); }
      set{ selectedTemplate = value; }
    }

    /// <summary>
    /// XmlElement on an array writes each TraceColors as its own TraceColorCollection element, with
    /// no wrapping element around them. The field stays null until an array is assigned.
    /// </summary>
    [XmlElement("TraceColorCollection", typeof(TraceColors))] 
    public TraceColors [] TraceColorCollection
    { 
      get { return (traceColorCollection); }
      set{ traceColorCollection = value; }
    }
  }

  /// <summary>
  /// TraceColors exposes public fields, which XmlSerializer writes as elements named traceColor and
  /// traceWidth.
  /// </summary>
  [Serializable]
  public class TraceColors
  {
    public int traceColor;
    public int traceWidth;
  }
}
