// Stand-in for the Android host (not available here): the Android types the app's head uses, with
// the system's side of an activity's lifecycle.
using System;
using System.Threading.Tasks;

namespace Android.Content
{
    public class Context
    {
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>
        /// On a device this maps the resource ids of libraries onto the app's; the stand-in host
        /// loads no resource packages, so there is nothing to update.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public bool MainLauncher { get; set; }
    }

    public class Activity : Content.Context
    {
        private readonly TaskCompletionSource<bool> finished = new TaskCompletionSource<bool>();

        public bool IsFinishing => finished.Task.IsCompleted;

        /// <summary>
        /// Completes when the activity finishes itself.
        /// </summary>
        internal Task Finished => finished.Task;

        public void Finish() => finished.TrySetResult(true);

        protected virtual void OnCreate(OS.Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        internal void PerformLaunch(OS.Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
            OnStart();
            OnResume();
        }

        internal void PerformStop()
        {
            OnPause();
            OnStop();
        }
    }
}
