// What the phone's screen shows, as text: the page on top, its visible labels, buttons, entries, images,
// list rows with their swipe items, the web view's text, and any open alert. Everything here runs on the
// UI thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.OS;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Phone
{
    static class Screen
    {
        static string printed, pending;
        static Timer watch;

        /// <summary>Prints the screen once it has changed and stayed the same for a moment.</summary>
        public static void WatchForChanges(Handler ui)
        {
            watch = new Timer(_ => ui.Post(() =>
            {
                string now = Render();
                if (now != printed && now == pending)
                    Print(now);
                pending = now;
            }), null, 100, 100);
        }

        /// <summary>Prints the screen if it is not what was printed last (or always, when forced).</summary>
        public static void PrintIfChanged(bool force = false)
        {
            string now = Render();
            if (force || now != printed)
                Print(now);
        }

        static void Print(string screen)
        {
            printed = screen;
            Console.WriteLine("----\n" + screen + "----");
        }

        public static string Render()
        {
            Page page = Platform.ShownPage;
            if (page == null)
                return "(starting)\n";
            var lines = new List<string> { "Page: " + page.GetType().Name + (string.IsNullOrEmpty(page.Title) ? "" : " \"" + page.Title + "\"") };
            var names = Names(page);
            foreach (var (element, text) in Visible(page))
                lines.Add(Describe(element, text, names));
            foreach (PhoneDialog dialog in Platform.Dialogs)
                lines.Add("Alert: " + string.Join(" | ", new[] { dialog.Title, dialog.Message }.Where(t => !string.IsNullOrEmpty(t)))
                    + " " + string.Join(" ", dialog.Buttons.Select(b => "[" + b + "]")));
            return string.Join("\n", lines.Where(l => l != null)) + "\n";
        }

        static string Describe(Element element, string text, Dictionary<Element, string> names)
        {
            names.TryGetValue(element, out string name);
            switch (element)
            {
                case ItemsView _:
                case ListView _:
                    var lines = new List<string> { "List" + (name == null ? "" : " " + name) + ":" };
                    bool empty = (Platform.GetRenderer((VisualElement)element) as CollectionViewRenderer)?.ShownEmptyView != null;
                    foreach (Element row in ListContent((VisualElement)element))
                        lines.Add((empty ? "  empty: " : "  row: ") + string.Join(" | ", Visible(row).Select(v => Describe(v.Element, v.Text, names))));
                    return string.Join("\n", lines);
                case Button button:
                    return "Button: " + button.Text + (button.ImageSource is FileImageSource image ? " (" + image.File + ")" : "");
                case ImageButton _:
                    return "ImageButton: " + text;
                case Image _:
                    return "Image: " + text;
                case Entry _:
                    return "Entry" + (name == null ? "" : " " + name) + ": " + text;
                case Xamarin.Forms.WebView _:
                    return "Web: " + text;
                case SwipeItem _:
                    return "swipe: " + text;
                default:
                    return text;
            }
        }

        /// <summary>
        /// The visible things of this element and under it, each with the text it shows (a button without
        /// text shows its image), in screen order. A list's rows only when asked for.
        /// </summary>
        public static IEnumerable<(Element Element, string Text)> Visible(Element element, bool intoLists = false)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                yield break;
            string text = Shows(element);
            if (text != null)
                yield return (element, text);
            IEnumerable<Element> children = element is ItemsView || element is ListView
                ? (intoLists ? ListContent((VisualElement)element) : Enumerable.Empty<Element>())
                : element is Entry ? Enumerable.Empty<Element>() : Platform.GetChildren(element);
            foreach (Element child in children)
                foreach (var shown in Visible(child, intoLists))
                    yield return shown;
            if (element is SwipeView swipe)
                foreach (var item in new[] { swipe.LeftItems, swipe.RightItems, swipe.TopItems, swipe.BottomItems }.Where(i => i != null).SelectMany(i => i).OfType<SwipeItem>())
                    yield return (item, item.Text);
        }

        /// <summary>A list's rows, or its EmptyView while it has none.</summary>
        static IEnumerable<Element> ListContent(VisualElement list)
        {
            var renderer = Platform.GetRenderer(list);
            if ((renderer as CollectionViewRenderer)?.ShownEmptyView is View empty)
                return new[] { empty };
            return (renderer as IItemsRenderer)?.Rows ?? new List<View>();
        }

        static string Shows(Element element)
        {
            switch (element)
            {
                case Label label:
                    string text = label.FormattedText?.ToString() ?? label.Text;
                    return string.IsNullOrEmpty(text) ? null : text;
                case Button button:
                    return !string.IsNullOrEmpty(button.Text) ? button.Text : (button.ImageSource as FileImageSource)?.File ?? "";
                case ImageButton imageButton:
                    return (imageButton.Source as FileImageSource)?.File ?? "";
                case Image image:
                    return (image.Source as FileImageSource)?.File;
                case Entry entry:
                    return entry.Text ?? "";
                case Xamarin.Forms.WebView web:
                    return (Platform.GetRenderer(web) as WebViewRenderer)?.Control?.Text ?? "";
                case ActivityIndicator indicator:
                    return indicator.IsRunning ? "(busy)" : null;
                case SKCanvasView _:
                    return "Canvas";
                case ItemsView _:
                case ListView _:
                    return "";
                default:
                    return null;
            }
        }

        /// <summary>The x:Name of the page's named elements (the fields the page keeps them in).</summary>
        public static Dictionary<Element, string> Names(Page page)
        {
            var names = new Dictionary<Element, string>();
            for (Type type = page.GetType(); type != typeof(Page); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (field.GetValue(page) is Element element && !names.ContainsKey(element))
                        names[element] = field.Name;
            return names;
        }

        /// <summary>The canvas views on the screen, in order.</summary>
        public static List<SKCanvasView> Canvases() =>
            Platform.ShownPage == null ? new List<SKCanvasView>() : Visible(Platform.ShownPage).Select(v => v.Element).OfType<SKCanvasView>().ToList();
    }
}
