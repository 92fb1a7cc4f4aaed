/*
 * Mutable struct holding one marker's flag, color, scale text and value. A default instance has
 * the flag false, Color.Empty, a null scale and a value of 0; GraphSettings overwrites all four.
 */
using System.Drawing;

namespace DataManagerPro.BusinessLogic.DTO
{
  public struct MarkersSetting
  {
    bool isMarkerEnabled;
    Color markerColor;
    string markerScale;
    double markerValue;

    public bool IsMarkerEnabled
    {
      set { isMarkerEnabled = value;}
      get { return (isMarkerEnabled);}
    }
    public Color MarkerColor
    {
      set { markerColor = value;}
      get { return (markerColor);}
    }
    public string MarkerScale
    {
      set { markerScale = value;}
      get { return (markerScale);}
    }
    public double MarkerValue
    {
      set { markerValue = value;}
      get { return (markerValue);}
    }
  }
}
