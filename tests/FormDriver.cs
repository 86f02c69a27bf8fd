using System;
using System.Reflection;
using System.Windows.Forms;

namespace PimsGOManagedLibrary.Tests
{
    // Drives a form as a user would: types into a named control and runs the form's own handler.
    internal static class FormDriver
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static T Control<T>(object form, string field) where T : Control
        {
            return (T)form.GetType().GetField(field, Any).GetValue(form);
        }

        public static void Handler(object form, string handler)
        {
            form.GetType().GetMethod(handler, Any).Invoke(form, new object[] { form, EventArgs.Empty });
        }

        public static void Type(object form, string field, string text, string handler)
        {
            Control<Control>(form, field).Text = text;
            Handler(form, handler);
        }
    }
}
