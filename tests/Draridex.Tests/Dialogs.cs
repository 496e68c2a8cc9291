using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Draridex.Tests
{
    /// <summary>
    /// Answers the modal windows that a call opens on this thread: each new form is handed to the
    /// answer, which closes it.
    /// </summary>
    internal static class Dialogs
    {
        public static void Answer(Action call, Action<Form> answer)
        {
            var known = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().Where(x => !known.Contains(x) && x.Visible).ToArray())
                    {
                        known.Add(form);
                        answer(form);
                    }
                };
                timer.Start();
                call();
            }
        }

        /// <summary>
        /// Lets the form events run until the condition holds, five seconds at most.
        /// </summary>
        public static void Until(Func<bool> condition)
        {
            var end = DateTime.Now.AddSeconds(5);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        public static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        /// <summary>
        /// Types a file name into a save dialog and confirms it.
        /// </summary>
        public static Action<Form> SaveAs(string fileName)
        {
            return form =>
            {
                var controls = All(form).ToArray();
                controls.OfType<ComboBox>().First(x => x.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                controls.OfType<Button>().First(x => x.Text.Replace("&", "") == "Save").PerformClick();
            };
        }
    }
}
