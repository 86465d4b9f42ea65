/*
 * Models a class row in a tree that holds its own count and renders it together with the total of
 * all its descendants. Group, separator and JSON constructors set different subsets of the
 * TreeNode flags.
 */
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using AmiLite.HtmlOptions;
using AmiCommun;

namespace wPostGet_All
{
    public class ClasseNode : TreeNode<ClasseNode>
    {
        public int NbInClass { get; set; }
        public string? ClassName { get; set; }

        public ClasseNode(int id, bool isGroup, string? className, List<ClasseNode>? children, int nbInClass) : base(id)
        {
            IsGroup = isGroup;
            ClassName = className;
            NbInClass = nbInClass;
            if (children != null) Children = children;
            ForeColor = WebColor.crimson;
        }

        public ClasseNode(bool isSeparator, int id) : base(id)
        {
            IsSeparator = isSeparator;
            ForeColor = WebColor.crimson;
        }

        /// <summary>
        /// JSON constructor; children arriving from JSON are linked back to this node by the
        /// TreeNode Children setter.
        /// </summary>
        [JsonConstructor]
        public ClasseNode(int id, string? className, int nbInClass, float paddingLeft) : base(id)
        {
            ClassName = className;
            NbInClass = nbInClass;
            PaddingLeft = paddingLeft;
        }

        public string? ClasseStr => ClassName;
        /// <summary>
        /// Shows the node's own count, followed by the descendants' sum in italics when there are
        /// children. For example, 5 with descendants totalling 9 gives "(5 - &lt;i
        /// ...&gt;9&lt;/i&gt;)".
        /// </summary>
        public string? NbInClassStr => $"({NbInClass}{(Children.HasRows() ? $" - {(MarkupString)$"<i class=\"fst-italic\">{SumNbInClass()}</i>"}" : "")})";

        /// <summary>
        /// Sums NbInClass level by level, breadth first, over all descendants but not this node.
        /// Children of 3 and 4 with one grandchild of 2 give 9.
        /// </summary>
        public int SumNbInClass()
        {
            int sum = 0;
            var level = Children;
            while (level.HasRows())
            {
                sum += level.Sum(x => x.NbInClass);
                level = level.SelectMany(x => x.Children).ToList();
            }
            return sum;
        }
    }

}
