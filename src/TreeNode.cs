/*
 * Serves as a generic base for tree rows, where T is the concrete node type, so Parent, Children
 * and the navigation methods return it without casts. Parent and Children keep each other
 * consistent: setting Parent moves the node from its old parent's list to the new one, and
 * assigning Children reparents each item through that setter. Selection swaps in crimson and white
 * and restores the saved colors on deselect. The lookup and depth-first walks all follow Children,
 * so they see the structure that reparenting leaves in place.
 */
using Microsoft.AspNetCore.Components.Web;
using System.Text.Json.Serialization;

namespace wPostGet_All
{
    public abstract class TreeNode<T> where T : TreeNode<T>
    {
        int _id = 0;
        public int Id
        {
            get => _id;
            set
            {
                if (value != _id)
                {
                    _id = value;
                }
            }
        }
        /// <summary>
        /// Stays -1 until the Children setter records the node's position in an assigned list.
        /// </summary>
        public int Index { get; set; } = -1;
        public float PaddingLeft { get; set; }
        public bool NoArrowOnGroupNodes { get; set; }
        public bool IsGroup { get; set; }
        public AmiLite.Enums.CheckingState CheckState { get; set; }
        public bool IsNotEditable { get; set; }
        public bool IsNotCheckable { get; set; }
        public bool IsSeparator { get; set; }
        public bool IsTotal { get; set; }
        public bool IsInvisible { get; set; }
        public bool IsNotSelectable { get; set; }
        public List<int> ChildIds { get; set; }

        /// <summary>
        /// These default to no-op delegates, so they can be invoked without a null check.
        /// </summary>
        public Action<MouseEventArgs> UnselectAction = delegate (MouseEventArgs e) { };
        public Action<MouseEventArgs> HideAction = delegate { };

        public AmiLite.HtmlOptions.WebColor ForeColor { get; set; }
        public AmiLite.HtmlOptions.WebColor BackColor { get; set; }
        public AmiLite.HtmlOptions.TextStyle Style { get; set; }
        public bool HideAllChildren { get; set; }
        bool _isSelected;
        /// <summary>
        /// Colors saved on selection and restored on deselection.
        /// </summary>
        public AmiLite.HtmlOptions.WebColor _previousBackColor;
        public AmiLite.HtmlOptions.WebColor _previousForeColor;
        private T _parent;
        private List<T> _children = new List<T>();

        public TreeNode() { }
        public TreeNode(int id)
        {
            Id = id;
        }

        [JsonIgnore]
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // IsNotSelectable freezes the current state in both directions. Setting the same
                // value again does nothing, so the saved colors are never overwritten by the
                // selection colors.
                if (value != _isSelected && !IsNotSelectable)
                {
                    _isSelected = value;
                    if (value)
                    {
                        _previousBackColor = BackColor;
                        _previousForeColor = ForeColor;
                        BackColor = AmiLite.HtmlOptions.WebColor.crimson;
                        ForeColor = AmiLite.HtmlOptions.WebColor.white;
                    }
                    else
                    {
                        BackColor = _previousBackColor;
                        ForeColor = _previousForeColor;
                    }
                }
            }
        }

        [JsonIgnore]
        public T Parent
        {
            get => _parent; set
            {
                if (value != _parent)
                {
                    // The old parent loses the node before the new one gains it, so a node sits in
                    // at most one Children list; assigning null just detaches it.
                    if (_parent != null)
                    {
                        _parent.Children.Remove((T)this);
                    }
                    _parent = value;
                    if (value != null)
                    {
                        value.Children.Add((T)this);
                    }
                }
            }
        }

        public List<T> Children
        {
            get => _children; set
            {
                // The assigned list itself is not stored. Each item's Parent is set to this node,
                // which appends it to the existing list, so earlier children remain and items
                // already here are not added twice. Index records each item's position in the
                // given list.
                if (value != _children)
                {
                    for (int i = 0; i < value.Count; i++)
                    {
                        value[i].Parent = (T)this;
                        value[i].Index = i;
                    }
                }
            }
        }

        [JsonIgnore]
        public bool IsLeaf => Children.Count == 0;

        /// <summary>
        /// Returns the ancestors from the direct parent up to the root; the list is empty for a
        /// root.
        /// </summary>
        public List<T> Parents()
        {
            List<T> parents = new List<T>();

            var node = (T)this;
            while (node.Parent != null)
            {
                parents.Add(node.Parent);
                node = node.Parent;
            }
            return parents;
        }

        /// <summary>
        /// Preorder: the node first, then each child's subtree in list order.
        /// </summary>
        public List<T> NodeWithChildren()
        {
            var result = new List<T>() { (T)this };

            foreach (var child in Children ?? Enumerable.Empty<T>())
            {
                result.AddRange(child.NodeWithChildren());
            }

            return result;
        }

        public T FirstLeaf()
        {
            T node = (T)this;

            if (node.Children != null && node.Children.Count > 0)
            {
                return node.Children.First().FirstLeaf();
            }

            return node;
        }

        public T LastLeaf()
        {
            T node = (T)this;

            if (node.Children != null && node.Children.Count > 0)
            {
                return node.Children.Last().LastLeaf();
            }

            return node;
        }

        /// <summary>
        /// The previous node in preorder is the last leaf of the previous sibling, or the parent
        /// when this is the first child. A root returns null.
        /// </summary>
        public T? GetPreviousDepthFirst()
        {
            T node = (T)this;

            if (node.Parent == null)
                return default(T);

            var i = node.Parent.Children.IndexOf(node) - 1;

            if (i >= 0)
            {
                return node.Parent.Children[i].LastLeaf();
            }

            return node.Parent;
        }

        /// <summary>
        /// Next in preorder is the first child, else the next sibling, else the next sibling of the
        /// nearest ancestor that has one.
        /// </summary>
        public T? GetNextDepthFirst()
        {
            T node = (T)this;

            if (node.Parent == null)
                return default(T);

            if (node.Children != null && node.Children.Count > 0)
            {
                return node.Children.First();
            }

            var i = node.Parent.Children.IndexOf(node) + 1;

            if (i < node.Parent.Children.Count)
            {
                return node.Parent.Children[i];
            }

            // Last child: climb to the nearest ancestor that has a next sibling; past the root
            // there is none.
            var parent = node.Parent;
            while (parent.Parent != null && parent.Parent.Children.IndexOf(parent) + 1 >= parent.Parent.Children.Count)
                parent = parent.Parent;

            return parent.Parent?.Children[parent.Parent.Children.IndexOf(parent) + 1];
        }

        /// <summary>
        /// Searches all roots depth first in preorder and returns the first node whose Id matches,
        /// or null. Duplicate ids resolve to the one found first.
        /// </summary>
        public static T? FindNodeFromId(int NodeId, List<T> RootNodes)
        {
            foreach (var aNode in RootNodes ?? Enumerable.Empty<T>())
            {
                if (aNode.Id == NodeId) return aNode;
                List<T> children = new List<T>();

                foreach (var child in aNode.Children) children.Add(child);

                if (children.Count > 0)
                {
                    T found = FindNodeFromId(NodeId, children);
                    if (found != null) return found;
                }

            }

            return default(T);
        }

        /// <summary>
        /// Marks the node checked and clears HideAllChildren on its parent, if it has one.
        /// </summary>
        public void CheckSelf()
        {
            CheckState = AmiLite.Enums.CheckingState.Checked;
            if (Parent != null) Parent.HideAllChildren = false;
        }
    }

    /// <summary>
    /// Mouse event arguments extended with the node involved and an arbitrary value.
    /// UncheckAllExceptThis stays false unless the three-argument constructor sets it.
    /// </summary>
    public class NodeEventArgs<T>: MouseEventArgs where T : TreeNode<T>
    {
        public object Value { get; set; }
        public T Node { get; }
        public bool UncheckAllExceptThis { get; set; }
        public NodeEventArgs(T node, object value) : base()
        {
            Node = node;
            Value = value;
        }
        public NodeEventArgs(T node, object value, bool uncheckAllExceptThis) : this(node, value)
        {
            UncheckAllExceptThis = uncheckAllExceptThis;
        }
    }
}
