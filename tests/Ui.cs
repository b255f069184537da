using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NUnit.Framework;

namespace Tests
{
    /// <summary>
    /// Reaches the designer fields and event raisers of the programs' forms, so that a test
    /// drives a form as a user would: raising a control's own event runs the handler that
    /// InitializeComponent wired to it.
    /// </summary>
    static class Ui
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static T Get<T>(object target, string name)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, Members);
                if (field != null) return (T)field.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        public static object Call(object target, string name, params object[] args)
        {
            for (var type = target as Type ?? target.GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethods(Members).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length
                    && m.GetParameters().Select((p, i) => args[i] == null || p.ParameterType.IsInstanceOfType(args[i]) || p.ParameterType.IsByRef).All(ok => ok));
                if (method != null) return method.Invoke(method.IsStatic ? null : target, args);
            }
            throw new MissingMethodException(target.GetType().Name, name);
        }

        public static void KeyDown(Control control, Keys keyData)
        {
            Call(control, "OnKeyDown", new KeyEventArgs(keyData));
        }

        public static void Pump()
        {
            for (int i = 0; i < 10; i++) Application.DoEvents();
        }

        /// <summary>
        /// Runs action and answers each dialog or message box it opens, in turn: a DialogResult
        /// closes it with that result, a string clicks the dialog's button of that text, an
        /// Action&lt;Form&gt; gets it and then closes it with OK. Returns what
        /// each one said (a message box's text, else the dialog's type name).
        /// </summary>
        public static List<string> Answer(Action action, params object[] answers)
        {
            var seen = new List<string>();
            var answered = new HashSet<Form>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                answered.RemoveWhere(form => !form.Visible);
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (!form.Modal || !form.Visible || !answered.Add(form)) continue;
                    var text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    seen.Add(text != null ? (string)text.GetValue(form) : form.GetType().Name);
                    object answer = seen.Count <= answers.Length ? answers[seen.Count - 1] : DialogResult.Cancel;
                    if (answer is string)
                    {
                        Buttons(form).First(b => b.Text == (string)answer).PerformClick();
                        continue;
                    }
                    if (answer is Action<Form>)
                    {
                        ((Action<Form>)answer)(form);
                        answer = DialogResult.OK;
                    }
                    if (form.Visible) form.DialogResult = (DialogResult)answer;
                }
            };
            timer.Start();
            try
            {
                action();
                Pump();
            }
            finally
            {
                timer.Dispose();
            }
            return seen;
        }

        /// <summary>
        /// Answers a file dialog (Mono's own form) with path typed as the file name.
        /// </summary>
        public static Action<Form> Choose(string path)
        {
            return dialog =>
            {
                dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                Buttons(dialog).First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
            };
        }

        static IEnumerable<Button> Buttons(Control parent)
        {
            return parent.Controls.OfType<Button>().Concat(parent.Controls.Cast<Control>().SelectMany(Buttons));
        }

        /// <summary>
        /// Runs a program's Main; each window it runs is handed, as soon as it shows, to the next
        /// of onShown (none left: it is closed). Returns their type names.
        /// </summary>
        public static List<string> RunMain(Type program, params Action<Form>[] onShown)
        {
            var shown = new List<string>();
            var before = Application.OpenForms.Cast<Form>().ToList();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Except(before).ToArray())
                {
                    if (!form.Visible || form.Owner != null) continue;
                    before.Add(form);
                    shown.Add(form.GetType().Name);
                    if (shown.Count <= onShown.Length) onShown[shown.Count - 1](form);
                    else form.Close();
                }
            };
            timer.Start();
            try
            {
                Call(program, "Main");
            }
            finally
            {
                timer.Dispose();
            }
            return shown;
        }
    }

    /// <summary>
    /// What the Windows API stand-in (stubs/win32stub.c) saw, and the files the programs read
    /// from their current directory.
    /// </summary>
    static class Stand
    {
        public static readonly string InputLog = Path.GetTempFileName();
        public static readonly string ForegroundPid = Path.GetTempFileName();
        public static readonly string Bin = Path.GetDirectoryName(typeof(Stand).Assembly.Location);

        /// <summary>
        /// The input events logged since the last call.
        /// </summary>
        public static string[] Input()
        {
            var lines = File.ReadAllLines(InputLog);
            File.WriteAllText(InputLog, "");
            return lines;
        }

        /// <summary>
        /// A WM_INPUT message for window whose RAWINPUT block (in unmanaged memory, kept for the
        /// run) holds one HID report.
        /// </summary>
        public static Message RawInput(IntPtr window, params byte[] report)
        {
            int header = 8 + 2 * IntPtr.Size;
            var block = Marshal.AllocHGlobal(header + 8 + report.Length);
            Marshal.WriteInt32(block, 0, 2);
            Marshal.WriteInt32(block, 4, header + 8 + report.Length);
            Marshal.WriteIntPtr(block, 8, IntPtr.Zero);
            Marshal.WriteIntPtr(block, 8 + IntPtr.Size, IntPtr.Zero);
            Marshal.WriteInt32(block, header, report.Length);
            Marshal.WriteInt32(block, header + 4, 1);
            Marshal.Copy(report, 0, IntPtr.Add(block, header + 8), report.Length);
            return Message.Create(window, 0x00FF, IntPtr.Zero, block);
        }

        /// <summary>
        /// A new current directory holding the given files (name, text, name, text ...).
        /// </summary>
        public static string Folder(params string[] files)
        {
            string dir = Path.Combine(Path.GetTempPath(), "tk-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            for (int i = 0; i < files.Length; i += 2) File.WriteAllText(Path.Combine(dir, files[i]), files[i + 1]);
            Environment.CurrentDirectory = dir;
            return dir;
        }
    }

    [SetUpFixture]
    public class StandSetUp
    {
        string setting = Path.Combine(Stand.Bin, "setting.ini");

        [SetUp]
        public void Start()
        {
            // The tests write their own settings beside the exes: the user's are put aside.
            if (File.Exists(setting)) File.Copy(setting, setting + ".bak", true);
            Environment.SetEnvironmentVariable("WIN32_STUB_INPUT_LOG", Stand.InputLog);
            Environment.SetEnvironmentVariable("WIN32_STUB_FOREGROUND_PID", Stand.ForegroundPid);
        }

        [TearDown]
        public void Stop()
        {
            File.Delete(setting);
            if (File.Exists(setting + ".bak")) File.Move(setting + ".bak", setting);
            Environment.CurrentDirectory = Stand.Bin;
        }
    }
}
