// Stand-in for the FastReport report engine (its report object model): written from the calls in
// parts 006 and 007, not the engine's code. Objects hold their place and size in pixels; the
// stand-in lays out no pages from them.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FastReport.Data;

namespace FastReport
{
    /// <summary>
    /// Root of every object in a report tree.
    /// </summary>
    public class Base
    {
        public Base Parent { get; internal set; }

        /// <summary>
        /// The report this object belongs to, found through its parents.
        /// </summary>
        public Report Report => this as Report ?? Parent?.Report;

        internal virtual IEnumerable<Base> Children => Enumerable.Empty<Base>();
    }

    /// <summary>
    /// A collection that makes its owner the parent of each object put in it.
    /// </summary>
    public class ObjectCollection<T> : Collection<T> where T : Base
    {
        private readonly Base _owner;

        internal ObjectCollection(Base owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            item.Parent = _owner;
            base.InsertItem(index, item);
        }
    }

    public class ComponentBase : Base
    {
        public float Top { get; set; }
        public float Left { get; set; }
        public virtual float Width { get; set; }
        public virtual float Height { get; set; }
        public AnchorStyles Anchor { get; set; }
    }

    public class ReportComponentBase : ComponentBase
    {
        public Border Border { get; set; } = new Border();
        public bool CanGrow { get; set; }
        public bool CanShrink { get; set; }
        public bool CanBreak { get; set; }
        public bool GrowToBottom { get; set; }

        /// <summary>
        /// Name of the style last applied.
        /// </summary>
        public string Style { get; set; }

        public virtual void ApplyStyle(Style style)
        {
            Style = style.Name;
            Border = style.Border.Clone();
        }

        /// <summary>
        /// Height the object needs for its content.
        /// </summary>
        public virtual float CalcHeight()
        {
            return Height;
        }
    }

    public class BandBase : ReportComponentBase
    {
        public BandBase()
        {
            ChildObjects = new ObjectCollection<Base>(this);
        }

        public ObjectCollection<Base> ChildObjects { get; }

        /// <summary>
        /// Every object inside the band, nested ones included.
        /// </summary>
        public List<Base> AllObjects
        {
            get
            {
                var all = new List<Base>();
                void add(Base b)
                {
                    foreach (var c in b.Children)
                    {
                        all.Add(c);
                        add(c);
                    }
                }
                add(this);
                return all;
            }
        }

        public virtual bool IsFirstRow => true;
        public virtual bool IsLastRow => true;

        internal override IEnumerable<Base> Children => ChildObjects;

        public void AddChild(Base child)
        {
            ChildObjects.Add(child);
        }

        /// <summary>
        /// The band's own height, or the bottom of its lowest object when that is further down.
        /// </summary>
        public override float CalcHeight()
        {
            float height = Height;
            foreach (var c in ChildObjects.OfType<ComponentBase>())
            {
                float h = c is ReportComponentBase rc ? rc.CalcHeight() : c.Height;
                height = System.Math.Max(height, c.Top + h);
            }
            return height;
        }
    }

    /// <summary>
    /// A band printed once for each row of its data source.
    /// </summary>
    public class DataBand : BandBase
    {
        public DataSourceBase DataSource { get; set; }
        public float Indent { get; set; }

        public override bool IsFirstRow => DataSource == null || DataSource.CurrentRowNo == 0;
        public override bool IsLastRow => DataSource == null || DataSource.CurrentRowNo >= DataSource.RowCount - 1;
    }

    public class PageBase : ComponentBase
    {
    }

    public class ContainerObject : ReportComponentBase
    {
    }

    public class TextObjectBase : ReportComponentBase
    {
        public string Text { get; set; }
    }

    public class TextObject : TextObjectBase
    {
        public Font Font { get; set; } = new Font("Arial", 10);
        public HorzAlign HorzAlign { get; set; }
        public VertAlign VertAlign { get; set; }
        public Padding Padding { get; set; }
    }

    public enum HorzAlign
    {
        Left,
        Center
    }

    public enum VertAlign
    {
        Top,
        Center,
        Bottom
    }

    /// <summary>
    /// Border lines as flags.
    /// </summary>
    [System.Flags]
    public enum BorderLines
    {
        None = 0,
        Left = 1,
        Right = 2,
        Top = 4,
        Bottom = 8,
        All = 15
    }

    public class Border
    {
        public BorderLines Lines { get; set; }

        public Border Clone()
        {
            return new Border { Lines = Lines };
        }
    }

    /// <summary>
    /// A named set of appearance settings that objects copy through ApplyStyle.
    /// </summary>
    public class Style
    {
        public string Name { get; set; }
        public Border Border { get; set; } = new Border();

        public Style Clone()
        {
            return new Style { Name = Name, Border = Border.Clone() };
        }
    }

    public class StyleCollection : Collection<Style>
    {
    }
}
