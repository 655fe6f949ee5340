using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SYREDOR.Framework;
using SYREDOR.Framework.BusinessLogic;

namespace SYREDOR.Tests
{
    /// <summary>
    /// One UI thread for the whole run: it owns the main window (and so TreeManager.Tree) and runs
    /// its message loop. Tests act on it through Run (waits) and Post (for actions that open modal
    /// dialogs), then poll for the dialogs.
    /// </summary>
    public static class Ui
    {
        private static readonly TimeSpan _timeout = TimeSpan.FromSeconds(10);
        private static readonly object _sync = new object();
        private static readonly List<Exception> _errors = new List<Exception>();
        private static MainWindow _window;

        public static MainWindow Window
        {
            get
            {
                lock (_sync)
                {
                    if (_window != null) return _window;
                    var ready = new ManualResetEventSlim();
                    var thread = new Thread(() =>
                    {
                        Application.ThreadException += (s, e) => Fail(e.Exception);
                        _window = new MainWindow();
                        _window.Shown += (s, e) => ready.Set();
                        Application.Run(_window);
                    }) { IsBackground = true, Name = "UI" };
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();
                    if (!ready.Wait(_timeout)) throw new TimeoutException("The main window did not open");
                    return _window;
                }
            }
        }

        private static void Fail(Exception e)
        {
            lock (_errors) _errors.Add(e);
        }

        /// <summary>
        /// Runs func on the UI thread and waits for it, with a timeout so a hung dialog fails the
        /// test and not the run
        /// </summary>
        public static T Run<T>(Func<T> func)
        {
            IAsyncResult result = Window.BeginInvoke(func);
            if (!result.AsyncWaitHandle.WaitOne(_timeout)) throw new TimeoutException("The UI thread is busy");
            return (T)Window.EndInvoke(result);
        }

        public static void Run(Action action) => Run(() => { action(); return 0; });

        /// <summary>
        /// Queues an action that shows a modal dialog; its failure is reported by the next WaitFor
        /// </summary>
        public static void Post(Action action) => Window.BeginInvoke(new Action(() =>
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Fail(e);
            }
        }));

        public static void WaitFor(Func<bool> condition, Func<string> what)
        {
            DateTime end = DateTime.Now + _timeout;
            while (!condition())
            {
                lock (_errors)
                {
                    if (_errors.Count > 0)
                    {
                        Exception error = _errors[0];
                        _errors.Clear();
                        throw new Exception("The UI thread failed while waiting for " + what(), error);
                    }
                }
                if (DateTime.Now > end) throw new TimeoutException("Timed out waiting for " + what());
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Waits for a shown form of type T
        /// </summary>
        public static T WaitForm<T>() where T : Form
        {
            T form = null;
            WaitFor(() => (form = Run(() => Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible))) != null,
                () => typeof(T).Name);
            return form;
        }

        /// <summary>
        /// Waits for a shown message box (Mono's MessageBoxForm)
        /// </summary>
        public static Form WaitMessageBox()
        {
            Form box = null;
            WaitFor(() => (box = Run(() => Application.OpenForms.Cast<Form>()
                .LastOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible))) != null, () => "a message box");
            return box;
        }

        /// <summary>
        /// Waits for a message box, answers it, waits until it has closed and returns its text
        /// </summary>
        public static string AnswerMessageBox(DialogResult answer)
        {
            Form box = WaitMessageBox();
            string text = Run(() =>
            {
                box.DialogResult = answer;
                return Field<string>(box, "msgbox_text");
            });
            WaitFor(() => Run(() => box.IsDisposed || !box.Visible), () => "the message box closed");
            return text;
        }

        /// <summary>
        /// A private field (the names in the dialogs' Designer.cs), of the form's class or a base
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            Type type = owner.GetType();
            while (type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic) == null) type = type.BaseType;
            return (T)type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Text of the first node that matches, null when there is none
        /// </summary>
        public static string NodeText(Func<TreeNode, bool> match) => Run(() => Find(match)?.Text);

        public static TreeNode Find(Func<TreeNode, bool> match) => All(TreeManager.Tree.Nodes).FirstOrDefault(match);

        private static IEnumerable<TreeNode> All(TreeNodeCollection nodes) =>
            nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));

        /// <summary>
        /// A fresh project: dialogs a failed test left open are closed, device nodes removed (with
        /// their forms and links), one project node
        /// </summary>
        public static void ResetTree()
        {
            CloseDialogs();
            Run(() =>
            {
                All(TreeManager.Tree.Nodes).Where(n => n.Tag is Devices.Device).ToList()
                    .ForEach(n => TreeManager.RemoveDeviceNode(n, false));
                TreeManager.RemoveProjectNode();
                TreeManager.AddProjectNode();
            });
        }

        private static void CloseDialogs()
        {
            WaitFor(() => Run(() =>
            {
                List<Form> open = Application.OpenForms.Cast<Form>().Where(f => f != _window && f.Visible).Reverse().ToList();
                open.ForEach(f =>
                {
                    if (f.Modal) f.DialogResult = DialogResult.Cancel;
                    else f.Close();
                });
                return open.Count == 0;
            }), () => "the dialogs closed");
        }

        /// <summary>
        /// Closes the main window at the end of the run, so its thread ends
        /// </summary>
        public static void Stop()
        {
            lock (_sync)
            {
                if (_window == null) return;
                CloseDialogs();
                Run(() => _window.Close());
                _window = null;
            }
        }
    }
}
