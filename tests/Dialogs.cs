/*
 * Answers the modal dialogs a test opens while the code that opened them blocks. It also gives
 * tests reflection access to private fields, handlers and controls. A WinForms timer ticks every
 * 100 ms on the UI thread, which keeps running inside a modal loop. Each tick picks the last
 * visible modal form and hands it the next queued answer, one answer per tick. An answer that
 * throws cancels and closes its dialog and clears the rest of the queue. Dispose then rethrows
 * that failure, so it surfaces in the test rather than leaving the dialog hanging.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace LANNOTRA.Tests
{
    // Answers the modal dialogs that a job opens, one answer a dialog, in order.
    public class Dialogs : IDisposable
    {
        /// <summary>
        /// The titles of the dialogs that were answered, one per answer, in order.
        /// </summary>
        public List<string> Seen = new List<string>();
        private Queue<Action<Form>> answers;
        private Timer timer = new Timer();
        private Exception failure;

        public Dialogs(params Action<Form>[] answers)
        {
            this.answers = new Queue<Action<Form>>(answers);
            timer.Interval = 100;
            timer.Tick += new EventHandler(OnTick);
            timer.Start();
        }

        private void OnTick(object sender, EventArgs e)
        {
            Form top = null;
            // The last visible modal form in OpenForms is taken as the topmost one.
            foreach (Form f in Application.OpenForms)
                if (f.Modal && f.Visible)
                    top = f;
            // With no modal form up, the tick does nothing and no answer is spent, so answers wait
            // for their dialog.
            if (top == null || answers.Count == 0)
                return;
            Seen.Add(top.Text);
            try
            {
                answers.Dequeue()(top);
            }
            catch (Exception ex)
            {
                failure = ex;
                // Clearing the queue stops the remaining answers from going to whatever dialog
                // comes up next.
                answers.Clear();
                top.DialogResult = DialogResult.Cancel;
                top.Close();
            }
        }

        /// <summary>
        /// Covers private and protected members, so tests can reach designer fields and event
        /// handlers.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, Any).Invoke(target, args);
        }

        public static T Field<T>(object target, string name)
        {
            // Throws if the field is missing or not of type T.
            return (T)target.GetType().GetField(name, Any).GetValue(target);
        }

        // What the window manager does when the window gets the focus.
        public static void Activate(Form f)
        {
            Call(f, "OnActivated", EventArgs.Empty);
        }

        public static void Close(Form f)
        {
            f.Close();
        }

        public static Action<Form> Click(string button)
        {
            return delegate(Form f) { Press(f, button); };
        }

        // Brings the control's tab page to the front, as the user does, and clicks it.
        public static void Press(Form f, string name)
        {
            Control b = Find<Control>(f, name);
            // Selects every enclosing tab page, innermost first, so a control on a hidden page is
            // shown. Button.PerformClick does nothing on a control that cannot be selected.
            for (Control c = b; c != null; c = c.Parent)
                if (c is TabPage)
                    ((TabControl)c.Parent).SelectedTab = (TabPage)c;
            if (b is Button)
                ((Button)b).PerformClick();
            else
                Call(b, "OnClick", EventArgs.Empty);
        }

        // The file dialog: types the path into the file name box and saves, or opens.
        public static Action<Form> SaveAs(string path, string button = "Save")
        {
            return delegate(Form f)
            {
                // Only the form's direct children are searched, and the editable combo box there
                // is taken as the file name box.
                foreach (Control c in f.Controls)
                    if (c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown)
                        c.Text = path;
                Find<Button>(f, button).PerformClick();
            };
        }

        /// <summary>
        /// A depth-first search that returns the first control of type T whose Text or Name
        /// matches, or null when there is none.
        /// </summary>
        public static T Find<T>(Control parent, string text) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T && (c.Text == text || c.Name == text))
                    return (T)c;
                T inner = Find<T>(c, text);
                if (inner != null)
                    return inner;
            }
            return null;
        }

        // An answer that failed closed its dialog; the test fails with its exception.
        public void Dispose()
        {
            // The timer is stopped before throwing, so no further answers run.
            timer.Dispose();
            if (failure != null)
                throw new Exception("A dialog's answer failed", failure);
        }
    }
}
