// Stand-in for Android.OS: Bundle, Build.VERSION, and the main thread's Looper with its Handler (the
// phone runs Looper.Loop on its one UI thread; Post from any thread queues work there).
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }

    public enum BuildVersionCodes
    {
        O = 26,
        Tiramisu = 33,
    }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
        }
    }

    public sealed class Looper
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly Thread thread = Thread.CurrentThread;

        public static Looper MainLooper { get; private set; }

        /// <summary>Runs each time the queue has run empty (Android's MessageQueue idle handlers).</summary>
        public event Action Idle;

        public bool IsCurrentThread => Thread.CurrentThread == thread;

        /// <summary>Makes the calling thread the main thread, with a SynchronizationContext that posts to it.</summary>
        public static void PrepareMainLooper()
        {
            MainLooper = new Looper();
            SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext());
        }

        /// <summary>Runs the main thread's queue for good.</summary>
        public static void Loop()
        {
            var looper = MainLooper;
            while (true)
            {
                if (!looper.queue.TryTake(out Action work))
                {
                    looper.Idle?.Invoke();
                    work = looper.queue.Take();
                }
                work();
            }
        }

        internal void Post(Action work) => queue.Add(work);

        sealed class LooperSynchronizationContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => MainLooper.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (MainLooper.IsCurrentThread)
                {
                    d(state);
                    return;
                }
                using (var done = new ManualResetEventSlim())
                {
                    MainLooper.Post(() => { try { d(state); } finally { done.Set(); } });
                    done.Wait();
                }
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }

    public class Handler : Java.Lang.Object
    {
        readonly Looper looper;

        public Handler(Looper looper)
        {
            this.looper = looper;
        }

        public bool Post(Action action)
        {
            looper.Post(action);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            Task.Delay(TimeSpan.FromMilliseconds(delayMillis)).ContinueWith(_ => looper.Post(action));
            return true;
        }
    }
}
