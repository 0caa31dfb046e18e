// Stands in for the host media center's library: its two loggers, writing each formatted line
// to standard error.
using System;

namespace MediaPortal.GUI.Library
{
    public static class Log
    {
        public static void Info(string format, params object[] args)
        {
            Console.Error.WriteLine(format, args);
        }

        public static void Error(string format, params object[] args)
        {
            Console.Error.WriteLine(format, args);
        }
    }
}

namespace MediaPortal.ServiceImplementations
{
    public static class Log
    {
        public static void Error(string format, params object[] args)
        {
            MediaPortal.GUI.Library.Log.Error(format, args);
        }
    }
}
