using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Jaldevo.App.Updater;

namespace Updater.Tests
{
    /// <summary>
    /// Runs the updater as a user starts it (Program.Main) in temporary folders, answering and recording its message boxes.
    /// </summary>
    public sealed class UpdaterRun : IDisposable
    {
        public UpdaterRun()
        {
            Root = Path.Combine(Path.GetTempPath(), "updater-test-" + Guid.NewGuid().ToString("N"));
            AppFolder = Directory.CreateDirectory(Path.Combine(Root, "app")).FullName + Path.DirectorySeparatorChar;
            UpdateFolder = Directory.CreateDirectory(Path.Combine(Root, "update")).FullName + Path.DirectorySeparatorChar;
            BuildInfoPath = UpdateFolder + "BuildInfo.xml";
        }

        public string Root { get; }
        public string AppFolder { get; }
        public string UpdateFolder { get; }
        public string BuildInfoPath { get; }
        public List<string> Messages { get; } = new List<string>();

        public void AddUpdateFile(string name, byte[] content, string targetPath = "{AppFolder}", string crc = null)
        {
            File.WriteAllBytes(UpdateFolder + name, content);
            entries.Add($"<FileInfo path=\"{name}\" targetPath=\"{targetPath}\" crc32=\"{crc ?? Crc32.Compute(content).ToString()}\"/>");
        }

        public void WriteBuildInfo(params string[] extraEntries)
        {
            File.WriteAllText(BuildInfoPath, "<BuildInfo>" + string.Concat(entries.Concat(extraEntries)) + "</BuildInfo>");
        }

        /// <summary>Starts the updater; message boxes are recorded and answered with <paramref name="answer"/>.</summary>
        public void Run(bool silent = true, DialogResult answer = DialogResult.Yes, string appFolder = null, string updateFolder = null, string buildInfo = null)
        {
            var args = new List<string> { "TestApp", appFolder ?? AppFolder, updateFolder ?? UpdateFolder, buildInfo ?? BuildInfoPath };
            if (silent)
                args.Add("/silent");
            Exception error = null;
            var done = new ManualResetEventSlim();
            UiThread.Add(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToArray())
                    {
                        var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as string;
                        lock (Messages)
                            Messages.Add(text ?? form.Text);
                        form.DialogResult = answer;
                        form.Close();
                    }
                };
                timer.Start();
                try { Program.Main(args.ToArray()); }
                catch (Exception ex) { error = ex; }
                finally { timer.Dispose(); done.Set(); }
            });
            if (!done.Wait(TimeSpan.FromSeconds(60)))
                throw new TimeoutException("The updater did not close.");
            if (error != null)
                throw error;
        }

        // Mono's WinForms binds its synchronization context to the first UI thread, so every run uses that one thread.
        private static readonly BlockingCollection<Action> UiThread = StartUiThread();

        private static BlockingCollection<Action> StartUiThread()
        {
            var queue = new BlockingCollection<Action>();
            var thread = new Thread(() => { foreach (var action in queue.GetConsumingEnumerable()) action(); }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return queue;
        }

        public void Dispose()
        {
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }

        private readonly List<string> entries = new List<string>();
    }
}
