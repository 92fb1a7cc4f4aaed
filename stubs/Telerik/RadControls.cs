// Stand-in for Telerik WinControls' RadPanel and RadHScrollBar over the WinForms Panel and
// HScrollBar.
using System.ComponentModel;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    public class RadElement
    {
        // Whether mouse input on the element is passed on to its control.
        public bool NotifyParentOnMouseInput { get; set; }
    }
}

namespace Telerik.WinControls.UI
{
    public class RadPanel : Panel, ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public class RadScrollBar : HScrollBar
    {
        private readonly RadElement _rootElement = new RadElement();

        public RadElement RootElement
        {
            get { return _rootElement; }
        }
    }

    public class RadHScrollBar : RadScrollBar
    {
    }
}
