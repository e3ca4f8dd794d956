// Stand-in of the Crestron Home host's SDK (namespace Crestron.SimplSharp): not the real SDK.
// ErrorLog and CrestronConsole write to standard output.
using System;

namespace Crestron.SimplSharp
{
    public static class CrestronConsole
    {
        public static void PrintLine(string message) => Console.WriteLine(message);
    }

    public static class ErrorLog
    {
        public static void Error(string message) => Console.WriteLine("Error: " + message);
        public static void Warn(string message) => Console.WriteLine("Warn: " + message);
        public static void Exception(string message, Exception ex) => Console.WriteLine("Exception: " + message + ": " + ex);
    }
}
