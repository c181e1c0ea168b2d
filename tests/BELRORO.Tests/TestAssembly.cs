using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

// The program keeps its state in static members (Program, ApplicationSettings), so tests run one
// at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BELRORO.Tests
{
    /// <summary>Reaches the forms' private fields and handlers, as their own events do.</summary>
    internal static class Reflect
    {
        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null) return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                if (method != null) return method.Invoke(owner, args);
            }
            throw new MissingMethodException(owner.GetType().Name, name);
        }
    }

    /// <summary>
    /// A desktop folder opener (xdg-open) put first on the PATH while the body runs, which only
    /// notes what it was asked to open in dir; what it noted comes back.
    /// </summary>
    internal static class FolderOpener
    {
        public static string Record(string dir, System.Action body)
        {
            string bin = Path.Combine(dir, "bin"), log = Path.Combine(dir, "opened.txt");
            Directory.CreateDirectory(bin);
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$@\" >> '" + log + "'\n");
            Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            string oldPath = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + oldPath);
            try
            {
                body();
                Stopwatch clock = Stopwatch.StartNew();
                while (!File.Exists(log) && clock.ElapsedMilliseconds < 10000) System.Threading.Thread.Sleep(50);
                System.Threading.Thread.Sleep(100);
                return File.Exists(log) ? File.ReadAllText(log).Trim() : "";
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", oldPath);
            }
        }
    }
}
