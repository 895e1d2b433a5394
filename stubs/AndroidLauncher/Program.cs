// Stand-in for the Android device's launcher (not available here): it starts the app's main
// activity on the headless Forms platform, which writes each page and alert that appears; at the
// end of its input, or when the app closes itself, it puts the app to sleep and stops.
using System;
using System.Reflection;
using AndroidHost;

ActivityLauncher.Run(Assembly.Load("FieldLinkMobile.Droid"), Console.In);
