using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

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
    }
}
