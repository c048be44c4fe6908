// Stand-in for the renderers of Xamarin.Forms.Platform.Android: each element of a shown page gets one
// (from the [ExportRenderer] attributes, else a DefaultRenderer), which is handed its element through
// SetElement and OnElementChanged. Entry and WebView get their Android views; CollectionView and ListView
// build and lay out their rows as the Android lists do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Android.Content;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Entry), typeof(EntryRenderer))]
[assembly: ExportRenderer(typeof(Xamarin.Forms.WebView), typeof(WebViewRenderer))]
[assembly: ExportRenderer(typeof(CollectionView), typeof(CollectionViewRenderer))]
[assembly: ExportRenderer(typeof(ListView), typeof(ListViewRenderer))]

namespace Xamarin.Forms
{
    /// <summary>Names the renderer of an element type (handler: the element type, target: the renderer).</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public interface IVisualElementRenderer
    {
        VisualElement Element { get; }
        void SetElement(VisualElement element);
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public abstract class VisualElementRenderer<TElement> : Java.Lang.Object, IVisualElementRenderer where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context)
        {
            Context = context;
        }

        protected Context Context { get; }

        public TElement Element { get; private set; }

        VisualElement IVisualElementRenderer.Element => Element;

        public void SetElement(VisualElement element)
        {
            TElement oldElement = Element;
            if (oldElement != null)
                oldElement.PropertyChanged -= OnElementPropertyChanged;
            Element = (TElement)element;
            if (Element != null)
                Element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, Element));
        }

        /// <summary>
        /// Unlike Xamarin.Forms, this stub raises no ElementChanged event, so only overrides see
        /// the change.
        /// </summary>
        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
    }

    public class DefaultRenderer : VisualElementRenderer<VisualElement>
    {
        public DefaultRenderer(Context context) : base(context)
        {
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : Java.Lang.Object
    {
        protected ViewRenderer(Context context) : base(context)
        {
        }

        public TNativeView Control { get; private set; }

        protected void SetNativeControl(TNativeView control) => Control = control;
    }

    public class EntryRenderer : ViewRenderer<Entry, EditText>
    {
        public EntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null)
                return;
            if (Control == null)
            {
                var editText = new EditText();
                editText.TextChanged += (sender, args) => ((IElementController)Element).SetValueFromRenderer(Entry.TextProperty, Control.Text);
                SetNativeControl(editText);
            }
            // Only Text and MaxLength reach the EditText. Unlike Xamarin.Forms, this stub applies
            // no placeholder, colour, font or keyboard.
            Control.Text = Element.Text;
            Control.MaxLength = Element.MaxLength;
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == Entry.TextProperty.PropertyName)
                Control.Text = Element.Text;
            else if (e.PropertyName == Entry.MaxLengthProperty.PropertyName)
                Control.MaxLength = Element.MaxLength;
        }
    }

    public class WebViewRenderer : ViewRenderer<Xamarin.Forms.WebView, global::Android.Webkit.WebView>
    {
        public WebViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);
            // The Android WebView is created but never loads the element's Source, unlike
            // Xamarin.Forms.
            if (e.NewElement != null && Control == null)
                SetNativeControl(new global::Android.Webkit.WebView());
        }
    }

    /// <summary>The renderer of a list, as the phone sees it.</summary>
    public interface IItemsRenderer
    {
        /// <summary>The row views, in order.</summary>
        List<View> Rows { get; }

        /// <summary>The user taps a row.</summary>
        void TapRow(View row);

        /// <summary>The height of all rows at this width.</summary>
        double MeasureRows(double width);
    }

    /// <summary>A list's rows, one under the other at the list's width (Android's RecyclerView or ListView).</summary>
    public abstract class ItemsRenderer<TElement> : VisualElementRenderer<TElement>, IItemsRenderer where TElement : View
    {
        bool layoutPosted;

        protected ItemsRenderer(Context context) : base(context)
        {
        }

        public List<View> Rows { get; } = new List<View>();

        public abstract void TapRow(View row);

        protected virtual double RowHeight(View row, double width) => row.Measure(width, double.PositiveInfinity, MeasureFlags.IncludeMargins).Request.Height;

        protected void AddRow(View row)
        {
            Rows.Add(row);
            row.MeasureInvalidated += (sender, args) => RequestLayout();
        }

        /// <summary>A list's source may change on any thread; the rows change on the UI thread.</summary>
        protected static void OnMainThread(Action action)
        {
            if (Device.IsInvokeRequired)
                Device.BeginInvokeOnMainThread(action);
            else
                action();
        }

        protected void RequestLayout()
        {
            if (layoutPosted)
                return;
            layoutPosted = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                layoutPosted = false;
                LayoutRows();
            });
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null)
                e.NewElement.SizeChanged += (sender, args) => LayoutRows();
        }

        public double MeasureRows(double width) => Rows.Sum(row => RowHeight(row, width));

        protected virtual void LayoutRows()
        {
            double width = Element.Width, y = 0;
            if (width <= 0)
                return;
            foreach (View row in Rows)
            {
                double height = RowHeight(row, width);
                Layout.LayoutChildIntoBoundingRegion(row, new Rectangle(0, y, width, height));
                y += height;
            }
        }
    }

    public class CollectionViewRenderer : ItemsRenderer<CollectionView>
    {
        INotifyCollectionChanged observed;

        public CollectionViewRenderer(Context context) : base(context)
        {
        }

        /// <summary>Phone hook: the EmptyView while the list has no rows.</summary>
        public View ShownEmptyView => Rows.Count == 0 ? Element.EmptyView as View : null;

        protected override void OnElementChanged(ElementChangedEventArgs<CollectionView> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null)
                Fill();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == ItemsView.ItemsSourceProperty.PropertyName || e.PropertyName == ItemsView.ItemTemplateProperty.PropertyName || e.PropertyName == ItemsView.EmptyViewProperty.PropertyName)
                Fill();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => OnMainThread(Fill);

        /// <summary>One templated view per item, bound to it, a logical child of the list.</summary>
        void Fill()
        {
            foreach (View row in Rows)
                Element.RemoveLogicalChild(row);
            Rows.Clear();
            if (observed != null)
                observed.CollectionChanged -= OnCollectionChanged;
            observed = Element.ItemsSource as INotifyCollectionChanged;
            if (observed != null)
                observed.CollectionChanged += OnCollectionChanged;
            // Every item gets its view at once. Android's RecyclerView creates views only for rows
            // on screen and reuses them.
            foreach (object item in (Element.ItemsSource ?? new object[0]).Cast<object>().ToList())
            {
                DataTemplate template = Element.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, Element) : Element.ItemTemplate;
                View row = template != null ? (View)template.CreateContent() : new Label { Text = item?.ToString() };
                row.BindingContext = item;
                Element.AddLogicalChild(row);
                AddRow(row);
            }
            if (Element.EmptyView is View empty && empty.Parent == null)
                Element.AddLogicalChild(empty);
            RequestLayout();
        }

        protected override void LayoutRows()
        {
            base.LayoutRows();
            if (ShownEmptyView != null && Element.Width > 0)
                Layout.LayoutChildIntoBoundingRegion(ShownEmptyView, new Rectangle(0, 0, Element.Width, Element.Height));
        }

        public override void TapRow(View row)
        {
            if (Element.SelectionMode == SelectionMode.Single)
                Element.SelectedItem = row.BindingContext;
            else if (Element.SelectionMode == SelectionMode.Multiple)
                Element.SelectedItems.Add(row.BindingContext);
        }
    }

    public class ListViewRenderer : ItemsRenderer<ListView>
    {
        readonly List<Cell> cells = new List<Cell>();

        public ListViewRenderer(Context context) : base(context)
        {
        }

        ITemplatedItemsList<Cell> Items => ((ITemplatedItemsView<Cell>)Element).TemplatedItems;

        protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null)
                return;
            Items.CollectionChanged += (sender, args) => OnMainThread(Fill);
            Fill();
        }

        /// <summary>The view of each cell the ListView made from its ItemTemplate.</summary>
        void Fill()
        {
            Rows.Clear();
            cells.Clear();
            for (int i = 0; i < Items.Count; i++)
            {
                // Only ViewCells with a View become rows. Xamarin.Forms also shows TextCell,
                // ImageCell and the other cells.
                if (Items[i] is ViewCell cell && cell.View != null)
                {
                    cells.Add(cell);
                    AddRow(cell.View);
                }
            }
            RequestLayout();
        }

        protected override double RowHeight(View row, double width) =>
            !Element.HasUnevenRows && Element.RowHeight > 0 ? Element.RowHeight : base.RowHeight(row, width);

        public override void TapRow(View row)
        {
            Cell cell = cells[Rows.IndexOf(row)];
            Element.NotifyRowTapped(Items.IndexOf(cell), cell);
        }
    }
}
