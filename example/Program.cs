/*
 * The start: plays the Crestron Home host for the iAqualink plug-in (see Host.cs).
 *
 *   dotnet run --project example -- server=http://127.0.0.1:8790 apikey=my-key [item=value ...] [action ...]
 *
 * item=value: a configuration item (server, apikey, deviceId, Pin, ScreenHome, LicenseKey, ...).
 * Actions, run in order, each followed by the page as the host shows it:
 *   set "<control>=<value>"       a user sets a control on the page (a toggle, a drop-down, a slider)
 *   sequence "<action>[=<value>]"  a sequence runs an action the plug-in offers
 *   pin <code>                    a user enters the PIN
 *   disable | enable              the page is turned off or on
 *   restart [item=value ...]      the processor starts the plug-in again (with the items changed)
 *   wait <seconds>                the host keeps refreshing the page
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int i = 0;
            var items = takeItems(args, ref i);
            using var host = new Host(items);
            Console.WriteLine("configuration items: " + string.Join(", ", host.Configuration.Args.Definition.Items.Select(j => j.Id)));
            Console.WriteLine("sequence actions: " + string.Join(", ", host.Driver.CommandDefinitions.Values.Where(c => c.Metadata?.Programmable == true).Select(c => c.Description)));
            Console.WriteLine("events: " + string.Join(", ", host.Driver.EventDefinitions.Values));
            host.WaitFor(() => host.isAvailable, 10);
            Console.WriteLine("== started");
            host.Print(Console.Out);
            while (i < args.Length)
            {
                string action = args[i++];
                string value = action == "disable" || action == "enable" || action == "restart" || i >= args.Length ? null : args[i++];
                switch (action)
                {
                    case "set": host.Set(before(value), after(value)); break;
                    case "sequence": host.Sequence(before(value), value.Contains('=') ? after(value) : null); break;
                    case "pin": host.EnterPin(value); break;
                    case "disable": host.Enable(false); break;
                    case "enable": host.Enable(true); break;
                    case "restart": host.Restart(takeItems(args, ref i)); break;
                    case "wait": host.WaitFor(() => false, double.Parse(value)); break;
                    default: Console.Error.WriteLine("unknown action: " + action); return 2;
                }
                host.WaitFor(() => false, 2);
                Console.WriteLine("== after " + action + (value == null ? string.Empty : " " + value));
                host.Print(Console.Out);
            }
            return 0;
        }

        private static Dictionary<string, string> takeItems(string[] args, ref int i)
        {
            var items = new Dictionary<string, string>();
            for (; i < args.Length && args[i].Contains('='); i++) items[before(args[i])] = after(args[i]);
            return items;
        }

        private static string before(string s) => s.Substring(0, s.IndexOf('=') < 0 ? s.Length : s.IndexOf('='));
        private static string after(string s) => s.Substring(s.IndexOf('=') + 1);
    }
}
