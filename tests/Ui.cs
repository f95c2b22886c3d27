/*
 * Helpers that let xunit tests drive Windows Forms programs. They run an action while a timer
 * hands each newly shown form to a handler, and they read or write fields and call methods by
 * reflection, private ones included. They also build a temporary working directory of shipped
 * files, read the log, and clear remoting channels. Parallel tests are off because these helpers
 * change process-wide state: the current directory, the registered channels and the open forms
 * list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Channels;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Helpers for driving the programs' forms and reading their private parts.</summary>
    static class Ui
    {
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));

        /// <summary>Runs act; each form that it shows (a modal dialog, a message box) is handed to handler once.</summary>
        public static void WithDialogs(Action act, Action<Form> handler)
        {
            // Forms already open before act starts are marked as seen, so only forms that appear
            // during act reach the handler.
            var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            // A Windows Forms timer ticks through the message loop, which a modal dialog keeps
            // pumping while act is blocked inside it.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // ToList takes a snapshot because the handler may close a form and change
                // OpenForms during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    // seen.Add returns false for a form already handled, so each form is handed
                    // over once; hidden forms are checked again on later ticks.
                    if (form.Visible && seen.Add(form)) handler(form);
                }
            };
            timer.Start();
            // Disposing in finally stops the timer even when act throws.
            try { act(); }
            finally { timer.Dispose(); }
        }

        /// <summary>Closes every message box that act shows and returns their count.</summary>
        public static int CountMessageBoxes(Action act)
        {
            int count = 0;
            // Closing each form ends its modal loop so act can go on; the lambda captures count.
            WithDialogs(act, form => { count++; form.Close(); });
            return count;
        }

        public static T Get<T>(object target, string name)
        {
            return (T)Member(target, name).GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            Member(target, name).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            // An empty argument list is passed as null, which Invoke accepts for a parameterless
            // method.
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(target, args.Length == 0 ? null : args);
        }

        static FieldInfo Member(object target, string name)
        {
            // The loop walks up the base types because GetField does not return private fields
            // declared on a base class.
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null) return field;
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        /// <summary>A fresh working directory holding the shipped files under the literal names the code opens.</summary>
        public static string NewRunFolder(params (string source, string name)[] files)
        {
            // The "N" format gives 32 hex digits without dashes, so each call gets its own folder.
            string dir = Path.Combine(Path.GetTempPath(), "renvilor-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(Root, "ZenviNia", "data", "Language.csv"), Path.Combine(dir, @"C:\Program Files (x86)\Lorvolin\renvilor_Sync\Language.csv"));
            foreach (var file in files)
            {
                File.Copy(Path.Combine(Root, file.source), Path.Combine(dir, file.name));
            }
            // These files come from the test output directory, not from Root.
            foreach (string name in new[] { "LoadDBExec", "LoadDBExec.exe", "Lorvolin.Bus.Asx.Logic.ASDBUpdate.dll" })
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name), Path.Combine(dir, name));
            }
            // Relative paths that the programs open now resolve inside dir; this is process-wide.
            Environment.CurrentDirectory = dir;
            return dir;
        }

        /// <summary>Reads the log, sharing it with a server thread that may be writing its next line.</summary>
        public static string Log(string dir)
        {
            string path = Path.Combine(dir, @"C:\Program Files (x86)\Lorvolin\renvilor_Sync\RENVILOR_DataSend.log");
            // FileShare.ReadWrite lets the open succeed while the writer still holds the file open
            // for writing.
            using (var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd();
            }
        }

        public static void UnregisterChannels()
        {
            // Removing every channel means a later test starts with no channels left over from an
            // earlier one.
            foreach (IChannel channel in ChannelServices.RegisteredChannels) ChannelServices.UnregisterChannel(channel);
        }
    }
}
