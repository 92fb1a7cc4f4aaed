// Stand-in for the LightGraph charting library, a renamed fork of ZedGraph: the curve and font
// flags ZedGraph lacks.
using System.Runtime.CompilerServices;
using ZedGraph;

namespace LightGraph
{
    public static class LightGraphNames
    {
        /// <summary>
        /// LightGraph's CurveItem.IsDigital (a digital channel's step trace). The curve's Tag holds
        /// the trace's key, so the flag is kept in the Tag of the curve's Link, which the code
        /// does not use.
        /// </summary>
        extension(CurveItem curve)
        {
            public bool IsDigital
            {
                get => curve.Link.Tag is bool isDigital && isDigital;
                set => curve.Link.Tag = value;
            }
        }

        private static readonly ConditionalWeakTable<FontSpec, object> NotScaled = new ConditionalWeakTable<FontSpec, object>();

        /// <summary>
        /// LightGraph's FontSpec.IsScaled: false keeps the text at its Size whatever the pane's
        /// font scaling (PaneBase.IsFontsScaled). LightGraphControl honours it when it paints.
        /// </summary>
        extension(FontSpec fontSpec)
        {
            public bool IsScaled
            {
                get => !NotScaled.TryGetValue(fontSpec, out _);
                set
                {
                    NotScaled.Remove(fontSpec);
                    if (!value)
                    {
                        NotScaled.Add(fontSpec, null);
                    }
                }
            }
        }
    }
}
