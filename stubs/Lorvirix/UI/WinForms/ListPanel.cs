// Stand-in for the maker's framework (Lorvirix), written from the callers in this project.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvirix.UI.WinForms
{
    /// <summary>
    /// A scrolling list of item controls, stacked vertically (full width) or horizontally (full
    /// height). Clicking an item selects it and raises <see cref="SelectedValueChanged"/>.
    /// Items come either from <see cref="Items"/> or, through the template item, from
    /// <see cref="DataSource"/>.
    /// </summary>
    public class ListPanel : Panel
    {
        private const int ItemSpacing = 1;

        private readonly ItemCollection items;
        private ListPanelOrientation orientation;
        private IListPanelItem selectedItem;
        private object dataSource;

        public ListPanel()
        {
            items = new ItemCollection(this);
            orientation = DefaultOrientation;
            AutoScroll = true;
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>Raised when the user selects another item.</summary>
        public event EventHandler SelectedValueChanged;

        /// <summary>The items, in display order.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Collection<IListPanelItem> Items
        {
            get { return items; }
        }

        public ListPanelOrientation Orientation
        {
            get { return orientation; }
            set
            {
                if (orientation != value)
                {
                    orientation = value;
                    PerformLayout();
                }
            }
        }

        /// <summary>
        /// A list whose elements become items made by <see cref="DefaultTemplateItem"/>; an
        /// <see cref="IBindingList"/> is followed as it changes. Null leaves <see cref="Items"/> to
        /// the caller.
        /// </summary>
        [DefaultValue(null)]
        [AttributeProvider(typeof(IListSource))]
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                if (ReferenceEquals(dataSource, value))
                {
                    return;
                }
                IBindingList bindingList = GetList(dataSource) as IBindingList;
                if (bindingList != null)
                {
                    bindingList.ListChanged -= OnDataSourceListChanged;
                }

                dataSource = value;

                bindingList = GetList(dataSource) as IBindingList;
                if (bindingList != null)
                {
                    bindingList.ListChanged += OnDataSourceListChanged;
                }
                if (dataSource != null)
                {
                    FillFromDataSource();
                }
            }
        }

        [Browsable(false)]
        [DefaultValue(null)]
        public IListPanelItem SelectedItem
        {
            get { return selectedItem; }
            set
            {
                if (value != null && !items.Contains(value))
                {
                    throw new ArgumentException("The item is not in the list.", nameof(value));
                }
                Select(value, false);
            }
        }

        /// <summary>The value of the selected item; setting it selects the item showing it.</summary>
        [Browsable(false)]
        [DefaultValue(null)]
        public object SelectedValue
        {
            get { return selectedItem == null ? null : selectedItem.Value; }
            set
            {
                IListPanelItem match = null;
                if (value != null)
                {
                    foreach (IListPanelItem item in items)
                    {
                        if (Equals(item.Value, value))
                        {
                            match = item;
                            break;
                        }
                    }
                }
                Select(match, false);
            }
        }

        /// <summary>The orientation a new list starts with.</summary>
        protected virtual ListPanelOrientation DefaultOrientation
        {
            get { return ListPanelOrientation.Vertical; }
        }

        /// <summary>The item whose <see cref="IListPanelItem.CreateFrom"/> makes the data source's items.</summary>
        protected virtual IListPanelItem DefaultTemplateItem
        {
            get { return null; }
        }

        protected virtual void OnSelectedValueChanged(EventArgs e)
        {
            SelectedValueChanged?.Invoke(this, e);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);

            Point position = AutoScrollPosition;
            Size client = ClientSize;
            int extent = 0;
            foreach (IListPanelItem item in items)
            {
                Control control = (Control)item;
                if (orientation == ListPanelOrientation.Vertical)
                {
                    control.SetBounds(position.X, position.Y + extent, client.Width, control.Height);
                    extent += control.Height + ItemSpacing;
                }
                else
                {
                    control.SetBounds(position.X + extent, position.Y, control.Width, client.Height);
                    extent += control.Width + ItemSpacing;
                }
            }
            AutoScrollMinSize = orientation == ListPanelOrientation.Vertical ? new Size(0, extent) : new Size(extent, 0);
        }

        private static IList GetList(object source)
        {
            IListSource listSource = source as IListSource;
            return listSource != null ? listSource.GetList() : source as IList;
        }

        private void FillFromDataSource()
        {
            items.Clear();
            IList list = GetList(dataSource);
            IListPanelItem template = DefaultTemplateItem;
            if (list == null || template == null)
            {
                return;
            }
            foreach (object value in list)
            {
                items.Add(template.CreateFrom(value));
            }
            ((IDisposable)template).Dispose();
        }

        private void OnDataSourceListChanged(object sender, ListChangedEventArgs e)
        {
            IList list = GetList(dataSource);
            IListPanelItem template = DefaultTemplateItem;
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    items.Insert(e.NewIndex, template.CreateFrom(list[e.NewIndex]));
                    break;
                case ListChangedType.ItemDeleted:
                    items.RemoveAt(e.NewIndex);
                    break;
                case ListChangedType.ItemChanged:
                    items[e.NewIndex].Value = list[e.NewIndex];
                    break;
                case ListChangedType.ItemMoved:
                case ListChangedType.Reset:
                    FillFromDataSource();
                    break;
            }
            ((IDisposable)template).Dispose();
        }

        private void Select(IListPanelItem item, bool raise)
        {
            if (ReferenceEquals(selectedItem, item))
            {
                return;
            }
            ListPanelItem previous = selectedItem as ListPanelItem;
            if (previous != null)
            {
                previous.IsSelected = false;
            }
            selectedItem = item;
            ListPanelItem current = item as ListPanelItem;
            if (current != null)
            {
                current.IsSelected = true;
                ScrollControlIntoView(current);
            }
            if (raise)
            {
                OnSelectedValueChanged(EventArgs.Empty);
            }
        }

        private void OnItemClick(object sender, EventArgs e)
        {
            Select((IListPanelItem)sender, true);
        }

        private void Attach(IListPanelItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }
            Control control = (Control)item;
            control.Click += OnItemClick;
            Controls.Add(control);
        }

        /// <summary>A removed item lets go of its value (and so of its event handlers) and is disposed.</summary>
        private void Detach(IListPanelItem item)
        {
            Control control = (Control)item;
            control.Click -= OnItemClick;
            Controls.Remove(control);
            if (ReferenceEquals(selectedItem, item))
            {
                Select(null, false);
            }
            item.Value = null;
            control.Dispose();
        }

        private sealed class ItemCollection : Collection<IListPanelItem>
        {
            private readonly ListPanel owner;

            public ItemCollection(ListPanel owner)
            {
                this.owner = owner;
            }

            protected override void InsertItem(int index, IListPanelItem item)
            {
                owner.Attach(item);
                base.InsertItem(index, item);
                owner.PerformLayout();
            }

            protected override void SetItem(int index, IListPanelItem item)
            {
                IListPanelItem old = this[index];
                owner.Attach(item);
                base.SetItem(index, item);
                owner.Detach(old);
                owner.PerformLayout();
            }

            protected override void RemoveItem(int index)
            {
                IListPanelItem old = this[index];
                base.RemoveItem(index);
                owner.Detach(old);
                owner.PerformLayout();
            }

            protected override void ClearItems()
            {
                IListPanelItem[] old = new IListPanelItem[Count];
                CopyTo(old, 0);
                owner.SuspendLayout();
                base.ClearItems();
                foreach (IListPanelItem item in old)
                {
                    owner.Detach(item);
                }
                owner.ResumeLayout();
            }
        }
    }
}
