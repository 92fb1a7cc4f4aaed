/*
 * Per-graph colors plus six marker slots, with defaults set in the constructor: white background,
 * light gray grids, and markers disabled, red, value 0 and an empty scale.
 */
using System.Drawing;

namespace DataManagerPro.BusinessLogic.DTO
{
  public class GraphSettings
  {    
    Color chartBackgroundColor;

    Color majorGridColor;
    Color minorGridColor;

    internal MarkersSetting [] chartMarkers = new MarkersSetting [6];

    public Color MajorGridColor
    {
      get { return (majorGridColor);}
      set { majorGridColor = value; }
    }

    public Color MinorGridColor
    {
      get { return (minorGridColor);}
      set { minorGridColor = value; }
    }

    public Color ChartBackgroundColor
    {
      get { return (chartBackgroundColor);}
      set { chartBackgroundColor = value; }
    }

    public GraphSettings()
    {
      chartBackgroundColor = Color.White;

      majorGridColor = Color.LightGray;
      minorGridColor = Color.LightGray;

      // Assigning members through chartMarkers[index] works because an array element of struct
      // type is a variable. The loop bound of 6 must match the array length.
      for (int index = 0; index < 6 ; index++)
      {
        chartMarkers[index].IsMarkerEnabled = false ;
        chartMarkers[index].MarkerColor = Color.Red ;
        chartMarkers[index].MarkerValue = 0 ;
        chartMarkers[index].MarkerScale = string.Empty ;
      }
    }
  }
}
