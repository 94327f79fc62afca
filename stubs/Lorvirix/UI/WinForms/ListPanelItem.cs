// Stand-in for the maker's framework (Lorvirix), written from the callers in this project.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvirix.Drawing;

namespace Lorvirix.UI.WinForms
{
    /// <summary>Direction in which a <see cref="ListPanel"/> stacks its items.</summary>
    public enum ListPanelOrientation
    {
        Horizontal,
        Vertical
    }

    /// <summary>An item of a <see cref="ListPanel"/>; items are controls.</summary>
    public interface IListPanelItem
    {
        /// <summary>The object the item shows.</summary>
        object Value { get; set; }

        /// <summary>Makes a new item of the same kind that shows <paramref name="value"/>.</summary>
        IListPanelItem CreateFrom(object value);
    }

    /// <summary>Base of the user controls shown in a <see cref="ListPanel"/>.</summary>
    public class ListPanelItem : UserControl, IListPanelItem
    {
        private static readonly Color SelectedBackColor = Color.FromArgb(153, 201, 239);

        private object value;
        private bool isSelected;
        private Color unselectedBackColor;

        public ListPanelItem()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        [Browsable(false)]
        [DefaultValue(null)]
        public virtual object Value
        {
            get { return value; }
            set { this.value = value; }
        }

        /// <summary>Whether the item is the selected one of its list; shown by its back colour.</summary>
        [Browsable(false)]
        [DefaultValue(false)]
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (isSelected != value)
                {
                    if (value)
                    {
                        unselectedBackColor = BackColor;
                        BackColor = SelectedBackColor;
                    }
                    else
                    {
                        BackColor = unselectedBackColor;
                    }
                    isSelected = value;
                }
            }
        }

        /// <summary>The gradient the background is painted with; null paints the back colour.</summary>
        protected virtual ColorGradientMap DefaultBackGradient
        {
            get { return null; }
        }

        public virtual IListPanelItem CreateFrom(object value)
        {
            IListPanelItem item = (IListPanelItem)Activator.CreateInstance(GetType());
            item.Value = value;
            return item;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            ColorGradientMap gradient = DefaultBackGradient;
            if (gradient == null || isSelected)
            {
                base.OnPaintBackground(e);
                return;
            }
            gradient.Fill(e.Graphics, ClientRectangle);
        }
    }
}
