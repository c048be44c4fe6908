// Stand-in for the screen side of Xamarin.Forms.Platform.Android: whenever the UI thread has run its
// queue, every element of the app's pages gets its renderer, the pages are laid out at the phone's size,
// and the page on top is sent Appearing. Alerts and action sheets arrive through MessagingCenter and stay
// open until the phone's user answers them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>An open alert or action sheet.</summary>
    public sealed class PhoneDialog
    {
        readonly Action<string> answer;

        internal PhoneDialog(string title, string message, IEnumerable<string> buttons, string cancel, Action<string> answer)
        {
            Title = title;
            Message = message;
            Buttons = buttons.Where(b => b != null).ToList();
            Cancel = cancel;
            this.answer = answer;
        }

        public string Title { get; }
        public string Message { get; }
        public IReadOnlyList<string> Buttons { get; }

        /// <summary>What the back key answers.</summary>
        public string Cancel { get; }

        /// <summary>Phone hook: the user taps this button (or Cancel, for back); the dialog closes.</summary>
        public void Answer(string button)
        {
            Platform.Dialogs.Remove(this);
            answer(button);
        }
    }

    public static class Platform
    {
        public const double ScreenWidth = 411, ScreenHeight = 823, Density = 2.625;

        static readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> renderers = new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();
        static readonly Dictionary<Type, Type> exported = new Dictionary<Type, Type>();
        static Context context;
        static Application application;

        /// <summary>Phone hook: the open alerts and action sheets, the newest last.</summary>
        public static List<PhoneDialog> Dialogs { get; } = new List<PhoneDialog>();

        /// <summary>Phone hook: the page on top, shown on the screen.</summary>
        public static Page ShownPage { get; private set; }

        /// <summary>Reads the [ExportRenderer] attributes of the loaded assemblies.</summary>
        internal static void Init(Context activity)
        {
            context = activity;
            foreach (var assembly in Device.GetAssemblies())
                foreach (var attribute in assembly.GetCustomAttributesData().Where(a => a.AttributeType == typeof(ExportRendererAttribute)))
                    exported[(Type)attribute.ConstructorArguments[0].Value] = (Type)attribute.ConstructorArguments[1].Value;
        }

        internal static void Load(Application app)
        {
            application = app;
            MessagingCenter.Subscribe<Page, AlertArguments>(app, Page.AlertSignalName, (page, args) =>
                Dialogs.Add(new PhoneDialog(args.Title, args.Message, new[] { args.Accept, args.Cancel }, args.Cancel, button => args.SetResult(button == args.Accept && button != args.Cancel))));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(app, Page.ActionSheetSignalName, (page, args) =>
                Dialogs.Add(new PhoneDialog(args.Title, null, new[] { args.Destruction }.Concat(args.Buttons ?? new string[0]).Concat(new[] { args.Cancel }), args.Cancel, args.SetResult)));
            Looper.MainLooper.Idle += Update;
        }

        public static IVisualElementRenderer GetRenderer(VisualElement element) => renderers.TryGetValue(element, out var renderer) ? renderer : null;

        /// <summary>The elements under this one: its logical children, and a ListView's rows.</summary>
        public static IEnumerable<Element> GetChildren(Element element)
        {
            IEnumerable<Element> children = ((IElementController)element).LogicalChildren;
            if (element is VisualElement visual && GetRenderer(visual) is ListViewRenderer list)
                children = children.Concat(list.Rows);
            return children.ToList();
        }

        static void Update()
        {
            Page root = application?.MainPage;
            if (root == null)
                return;
            Attach(root);
            Page top = root;
            while (top is IPageContainer<Page> container && container.CurrentPage != null)
                top = container.CurrentPage;
            if (top == ShownPage)
                return;
            Page old = ShownPage;
            ShownPage = top;
            if (old == null)
                root.SendAppearing();
            else
            {
                old.SendDisappearing();
                top.SendAppearing();
            }
        }

        /// <summary>Gives the element and everything under it a renderer; each page fills the screen.</summary>
        static void Attach(Element element)
        {
            if (element is VisualElement visual && GetRenderer(visual) == null)
            {
                Type type = visual.GetType();
                while (type != null && !exported.ContainsKey(type))
                    type = type.BaseType;
                var renderer = (IVisualElementRenderer)Activator.CreateInstance(type != null ? exported[type] : typeof(DefaultRenderer), context);
                renderers.Add(visual, renderer);
                renderer.SetElement(visual);
                visual.IsPlatformEnabled = true;
            }
            foreach (Element child in GetChildren(element))
                Attach(child);
            var screen = new Rectangle(0, 0, ScreenWidth, ScreenHeight);
            if (element is Page page && page.Bounds != screen)
                page.Layout(screen);
        }
    }
}
