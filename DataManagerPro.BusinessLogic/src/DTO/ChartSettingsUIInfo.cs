/*
 * Bundles a chart's settings objects, two System.Drawing cursor colors and two marker lists.
 * graphSettings starts as four null slots, because creating the array builds no GraphSettings
 * objects.
 */
using System.Collections;
using System.Drawing;

namespace DataManagerPro.BusinessLogic.DTO
{
  public class ChartSettingsUIInfo
  { 
    public ChartSettings chartSettings;
    public ChartAnnotationsSettings annotationSettings ;
    public Color cursor1Color;
    public Color cursor2Color;
    public ChartMarkers chartMarkers;
    public ArrayList markerList = new ArrayList();
    public ArrayList duplicateMarkerList = new ArrayList();
    public GraphSettings [] graphSettings = new GraphSettings[4];
  }
}
