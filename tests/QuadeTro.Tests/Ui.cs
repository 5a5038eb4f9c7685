using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QuadeTro;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace QuadeTro.Tests
{
    /// <summary>
    /// Runs the editor on one UI thread, as Program.Main does, and answers the modal dialogs that
    /// the code under test opens: each handler gets the next dialog, an unanswered one is closed.
    /// </summary>
    static class Ui
    {
        static Control host;
        static readonly Queue<Action<Form>> handlers = new Queue<Action<Form>>();
        public static readonly List<string> Seen = new List<string>();

        static void Start()
        {
            if (host != null) return;
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                host = new Control();
                host.CreateControl();
                AnsweringTimer();
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
        }

        public static T Run<T>(Func<T> f) { Start(); return (T)host.Invoke(f); }
        public static void Run(Action a) { Start(); host.Invoke(a); }

        /// <summary>the next modal dialog goes to this handler</summary>
        public static void OnDialog(Action<Form> handler) { lock (handlers) handlers.Enqueue(handler); }

        /// <summary>the next modal dialog is answered by the button with this text</summary>
        public static void Click(string button) => OnDialog(f => Button(f, button).PerformClick());

        public static Button Button(Control c, string text) =>
            All<Button>(c).First(b => b.Text.Replace("&", "") == text);

        public static IEnumerable<T> All<T>(Control c) where T : Control =>
            c.Controls.Cast<Control>().SelectMany(x => (x is T t ? new[] { t } : new T[0]).Concat(All<T>(x)));

        /// <summary>a new editor as Program.Main creates it, shown</summary>
        public static ScriptEditor Editor()
        {
            return Run(() =>
            {
                foreach (var old in Application.OpenForms.OfType<ScriptEditor>().ToList()) old.Dispose();
                Seen.Clear();
                var editor = new ScriptEditor();
                editor.Show();
                Application.DoEvents();
                return editor;
            });
        }

        public static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).GetValue(o);

        public static object Call(object o, string name, params object[] args) =>
            Run(() => o.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                .First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args));

        /// <summary>a timer that answers dialogs; Mono does not tick a timer again while its tick runs</summary>
        static System.Windows.Forms.Timer AnsweringTimer()
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) => AnswerDialogs();
            timer.Start();
            return timer;
        }

        static readonly HashSet<Form> answering = new HashSet<Form>();
        static void AnswerDialogs()
        {
            var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !answering.Contains(f));
            if (dialog == null) return;
            var text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(dialog);
            Seen.Add(dialog.Text + "|" + text);
            Action<Form> handler = null;
            lock (handlers) if (handlers.Count > 0) handler = handlers.Dequeue();
            answering.Add(dialog);
            // the dialogs that the handler opens in turn are answered by a timer of their own
            var nested = AnsweringTimer();
            try { if (handler != null) handler(dialog); else dialog.Close(); }
            finally { nested.Dispose(); answering.Remove(dialog); }
        }
    }
}
