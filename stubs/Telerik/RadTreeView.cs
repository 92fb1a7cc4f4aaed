// Stand-in for Telerik WinControls' RadTreeView and RadTreeNode over the WinForms TreeView: the
// tri-state check boxes (TriStateMode: checking a node checks its children, and a parent's
// CheckState is On, Off or Indeterminate from its children) and the NodeCheckedChanged event.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.Enumerations
{
    public enum ToggleState
    {
        Off,
        On,
        Indeterminate
    }
}

namespace Telerik.WinControls.UI
{
    public class RadTreeView : TreeView, ISupportInitialize
    {
        public delegate void TreeViewEventHandler(object sender, RadTreeViewEventArgs e);

        public event TreeViewEventHandler NodeCheckedChanged;

        private bool _propagating;

        public RadTreeView()
        {
            // Telerik's tree takes a transparent BackColor (SourceData's designer sets one).
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        public bool TriStateMode { get; set; }

        /// <summary>
        /// Only stored in this stub: it shows no menu, unlike Telerik's tree, which gives its nodes
        /// a default context menu when this is true.
        /// </summary>
        public bool AllowDefaultContextMenu { get; set; }

        /// <summary>
        /// Only stored in this stub: it raises no NodesNeeded event, unlike Telerik's tree, which
        /// asks for a node's children as it is expanded.
        /// </summary>
        public bool LoadOnDemand { get; set; }

        public new RadTreeNodeCollection Nodes
        {
            get { return new RadTreeNodeCollection(base.Nodes); }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            NodeChecked(e.Node as RadTreeNode);
        }

        // Hands a node's check on to its children and parents, then raises NodeCheckedChanged.
        internal void NodeChecked(RadTreeNode node)
        {
            if (TriStateMode && !_propagating && node != null)
            {
                _propagating = true;
                try
                {
                    SetChildren(node, node.Checked);
                    for (RadTreeNode parent = node.Parent as RadTreeNode; parent != null; parent = parent.Parent as RadTreeNode)
                        parent.Checked = parent.CheckState == ToggleState.On;
                }
                finally
                {
                    _propagating = false;
                }
            }
            NodeCheckedChanged?.Invoke(this, new RadTreeViewEventArgs(node));
        }

        private static void SetChildren(RadTreeNode node, bool value)
        {
            foreach (RadTreeNode child in node.Nodes)
            {
                child.Checked = value;
                SetChildren(child, value);
            }
        }
    }

    public class RadTreeNode : TreeNode
    {
        public RadTreeNode(string text) : base(text)
        {
        }

        public new RadTreeNodeCollection Nodes
        {
            get { return new RadTreeNodeCollection(base.Nodes); }
        }

        public new bool Checked
        {
            get { return base.Checked; }
            set
            {
                if (base.Checked != value)
                    base.Checked = value;
                else if (CheckState == ToggleState.Indeterminate)
                    ((RadTreeView)TreeView).NodeChecked(this); // unchecked already, but its children follow
            }
        }

        /// <summary>
        /// Read-only in this stub and worked out from the children on each read, unlike Telerik's
        /// node, whose CheckState can also be set.
        /// </summary>
        public ToggleState CheckState
        {
            get
            {
                RadTreeView tree = TreeView as RadTreeView;
                if (tree == null || !tree.TriStateMode || base.Nodes.Count == 0)
                    return Checked ? ToggleState.On : ToggleState.Off;
                bool anyOn = false, anyOff = false;
                foreach (RadTreeNode child in Nodes)
                {
                    ToggleState state = child.CheckState;
                    anyOn |= state != ToggleState.Off;
                    anyOff |= state != ToggleState.On;
                }
                return anyOn && anyOff ? ToggleState.Indeterminate : anyOn ? ToggleState.On : ToggleState.Off;
            }
        }
    }

    public class RadTreeNodeCollection : IEnumerable
    {
        private readonly TreeNodeCollection _nodes;

        internal RadTreeNodeCollection(TreeNodeCollection nodes)
        {
            _nodes = nodes;
        }

        public int Count
        {
            get { return _nodes.Count; }
        }

        public RadTreeNode this[int index]
        {
            get { return (RadTreeNode)_nodes[index]; }
        }

        public void Add(RadTreeNode node)
        {
            _nodes.Add(node);
        }

        public void Clear()
        {
            _nodes.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return _nodes.GetEnumerator();
        }
    }

    public class RadTreeViewEventArgs : EventArgs
    {
        public RadTreeViewEventArgs(RadTreeNode node)
        {
            Node = node;
        }

        public RadTreeNode Node { get; private set; }
    }
}
