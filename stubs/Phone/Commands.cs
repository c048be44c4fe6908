// The user's commands, one a line from standard input: tap TEXT, type TARGET TEXT, back,
// wait TEXT [SECONDS], shot NAME, colors TEXT, show, quit (also at the end of the input). Each runs on the UI thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Android.App;
using Android.OS;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Phone
{
    static class Commands
    {
        public static void Run(Handler ui, Func<Activity> activity)
        {
            // The user starts once the app shows its first page.
            for (bool shown = false; !shown; Thread.Sleep(50))
                OnUi(ui, () => shown = Platform.ShownPage != null);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line == "" || line.StartsWith("#"))
                    continue;
                Console.WriteLine("> " + line);
                string[] words = line.Split(' ', 2);
                string rest = words.Length > 1 ? words[1].Trim() : "";
                switch (words[0])
                {
                    case "tap": OnUi(ui, () => Tap(rest)); break;
                    case "type": OnUi(ui, () => Type(rest.Split(' ', 2)[0], rest.Contains(' ') ? rest.Split(' ', 2)[1] : "")); break;
                    case "back": OnUi(ui, () => Back(activity())); break;
                    case "wait": Wait(ui, rest); break;
                    case "shot": OnUi(ui, () => Shot(rest)); break;
                    case "colors": OnUi(ui, () => Colors(rest)); break;
                    case "show": OnUi(ui, () => Screen.PrintIfChanged(true)); break;
                    case "quit": Quit(ui); break;
                    default: Console.WriteLine("unknown command: " + words[0]); break;
                }
                // A user's pace: the app settles between two commands.
                Thread.Sleep(200);
            }
            Quit(ui);
        }

        static void OnUi(Handler ui, Action action)
        {
            using (var done = new ManualResetEventSlim())
            {
                ui.Post(() => { try { action(); } finally { done.Set(); } });
                done.Wait();
            }
        }

        static void Quit(Handler ui)
        {
            OnUi(ui, () => Screen.PrintIfChanged());
            Environment.Exit(0);
        }

        /// <summary>An open alert takes the tap; else the first visible thing showing TEXT (exactly, else in part).</summary>
        static void Tap(string text)
        {
            if (Platform.Dialogs.Count > 0)
            {
                PhoneDialog dialog = Platform.Dialogs.Last();
                if (dialog.Buttons.Contains(text))
                    dialog.Answer(text);
                else
                    Console.WriteLine("tap: the alert has no button \"" + text + "\"");
                return;
            }
            var shown = Platform.ShownPage == null ? new List<(Element Element, string Text)>() : Screen.Visible(Platform.ShownPage, true).ToList();
            var target = shown.FirstOrDefault(v => v.Text == text);
            if (target.Element == null)
                target = shown.FirstOrDefault(v => !string.IsNullOrEmpty(v.Text) && v.Text.Contains(text));
            if (target.Element == null)
            {
                Console.WriteLine("tap: nothing on the screen shows \"" + text + "\"");
                return;
            }
            if (target.Element is SwipeItem swipeItem)
            {
                if (swipeItem.IsEnabled)
                    swipeItem.OnInvoked();
                return;
            }
            // The innermost thing that takes a tap, from the one showing TEXT outwards.
            for (Element element = target.Element; element != null && !(element is Page); element = element.Parent)
            {
                if (element is VisualElement visual && !visual.IsEnabled)
                {
                    Console.WriteLine("tap: \"" + text + "\" is not enabled");
                    return;
                }
                if (element is Button button)
                {
                    button.SendClicked();
                    return;
                }
                if (element is ImageButton imageButton)
                {
                    imageButton.SendClicked();
                    return;
                }
                var taps = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
                if (taps?.Count > 0)
                {
                    taps.ForEach(tap => tap.SendTapped((View)element));
                    return;
                }
                Element list = element.Parent is Cell ? element.Parent.Parent : element.Parent;
                if (list is VisualElement listView && Platform.GetRenderer(listView) is IItemsRenderer rows && rows.Rows.Contains(element))
                {
                    rows.TapRow((View)element);
                    return;
                }
            }
            Console.WriteLine("tap: \"" + text + "\" does not take a tap");
        }

        /// <summary>Types into the entry named or showing TARGET: it is cleared, each key goes through its renderer's view, then Done.</summary>
        static void Type(string target, string text)
        {
            var names = Screen.Names(Platform.ShownPage);
            Entry entry = Screen.Visible(Platform.ShownPage, true).Select(v => v.Element).OfType<Entry>()
                .FirstOrDefault(e => (names.TryGetValue(e, out string name) && name == target) || e.Placeholder == target || e.Text == target);
            if (entry == null)
            {
                Console.WriteLine("type: no entry \"" + target + "\" on the screen");
                return;
            }
            var control = (Platform.GetRenderer(entry) as EntryRenderer)?.Control;
            if (control == null)
                entry.Text = text;
            else
            {
                control.Text = "";
                foreach (char key in text)
                    control.TypeKey(key);
            }
            entry.SendCompleted();
        }

        static void Back(Activity activity)
        {
            if (Platform.Dialogs.Count > 0)
            {
                PhoneDialog dialog = Platform.Dialogs.Last();
                dialog.Answer(dialog.Cancel);
                return;
            }
            activity.OnBackPressed();
            if (activity.IsFinishing)
            {
                Console.WriteLine("The app closed.");
                Environment.Exit(0);
            }
        }

        /// <summary>wait TEXT [SECONDS]: until TEXT is on the screen (default 15 s); then the screen is printed.</summary>
        static void Wait(Handler ui, string rest)
        {
            Match match = Regex.Match(rest, @"^(.*\S)\s+(\d+(\.\d+)?)$");
            string text = match.Success ? match.Groups[1].Value : rest;
            double seconds = match.Success ? double.Parse(match.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture) : 15;
            DateTime end = DateTime.Now.AddSeconds(seconds);
            bool found = false;
            while (!found && DateTime.Now < end)
            {
                OnUi(ui, () => found = Screen.Render().Contains(text));
                if (!found)
                    Thread.Sleep(100);
            }
            if (found)
                OnUi(ui, () => Screen.PrintIfChanged());
            else
                Console.WriteLine("wait: \"" + text + "\" is not on the screen after " + seconds + " s");
        }

        /// <summary>Prints the colours of the frames in the list row showing TEXT (a device's marker, say).</summary>
        static void Colors(string text)
        {
            Element row = Screen.Visible(Platform.ShownPage, true).FirstOrDefault(v => v.Text != null && v.Text.Contains(text)).Element;
            while (row != null && !(row.Parent is ItemsView || row.Parent is ListView || row.Parent is Cell || row.Parent is Page))
                row = row.Parent;
            if (row == null)
            {
                Console.WriteLine("colors: no row shows \"" + text + "\"");
                return;
            }
            var frames = new List<Frame>();
            void Find(Element element)
            {
                if (element is Frame frame)
                    frames.Add(frame);
                foreach (Element child in Platform.GetChildren(element))
                    Find(child);
            }
            Find(row);
            Console.WriteLine("colors: " + string.Join(" ", frames.Select(f => f.BackgroundColor.ToHex())));
        }

        /// <summary>Saves each canvas view on the screen as NAME-N.png.</summary>
        static void Shot(string name)
        {
            List<SKCanvasView> canvases = Screen.Canvases();
            if (canvases.Count == 0)
                Console.WriteLine("shot: no canvas on the screen");
            for (int i = 0; i < canvases.Count; i++)
            {
                string file = name + "-" + (i + 1) + ".png";
                if (canvases[i].LastImage == null)
                {
                    Console.WriteLine("shot: canvas " + (i + 1) + " is not painted yet");
                    continue;
                }
                using (SKData png = canvases[i].LastImage.Encode(SKEncodedImageFormat.Png, 100))
                    File.WriteAllBytes(file, png.ToArray());
                Console.WriteLine("Saved " + Path.GetFullPath(file));
            }
        }
    }
}
