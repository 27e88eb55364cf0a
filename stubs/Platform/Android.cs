/*
 * Stand-in for the Android device's activity classes: an activity is created and started here,
 * as Android would start it.
 */
using System;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
    }

    public class Activity
    {
        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState)
        {
        }

        public void StartActivity(Type type)
        {
            Start(type);
        }

        public static void Start(Type type)
        {
            Console.WriteLine("activity: " + type.Name);
            ((Activity)Activator.CreateInstance(type)).OnCreate(null);
        }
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
        // The app has no library resources whose ids need updating.
        public static void UpdateIdValues()
        {
        }
    }
}
