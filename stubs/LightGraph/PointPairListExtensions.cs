// Stand-in for the LightGraph charting library, a renamed fork of ZedGraph: the code draws with
// ZedGraph 5.2.1 (`using ZedGraph;` beside each `using LightGraph;`) and this file adds the
// LightGraph members ZedGraph lacks.
using ZedGraph;

namespace LightGraph
{
    public static class PointPairListExtensions
    {
        /// <summary>
        /// LightGraph's PointPairList.Add(x, y, isDayLightSaving): adds the point with its
        /// daylight-saving flag, which LightGraph keeps on the point (PointPair.isDayLightSaving);
        /// here the flag is the point's Tag (a bool).
        /// </summary>
        public static void Add(this PointPairList list, double x, double y, bool isDayLightSaving)
        {
            list.Add(new PointPair(x, y) { Tag = isDayLightSaving });
        }

        /// <summary>
        /// LightGraph's PointPairList.Insert(index, x, y, isDayLightSaving), as Add above.
        /// </summary>
        public static void Insert(this PointPairList list, int index, double x, double y, bool isDayLightSaving)
        {
            list.Insert(index, new PointPair(x, y) { Tag = isDayLightSaving });
        }

        /// <summary>
        /// LightGraph's PointPair.isDayLightSaving: the point's Tag as a bool (false when the Tag
        /// holds no bool).
        /// </summary>
        extension(PointPair point)
        {
            public bool isDayLightSaving
            {
                get => point.Tag is bool isDayLightSaving && isDayLightSaving;
                set => point.Tag = value;
            }
        }
    }
}
