using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LANNOTRA.Tests
{
    // Answers the modal dialogs that a job opens, one answer a dialog, in order.
    public class Dialogs : IDisposable
    {
        public List<string> Seen = new List<string>();
        private Queue<Action<Form>> answers;
        private Timer timer = new Timer();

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
            foreach (Form f in Application.OpenForms)
                if (f.Modal && f.Visible)
                    top = f;
            if (top == null || answers.Count == 0)
                return;
            Seen.Add(top.Text);
            answers.Dequeue()(top);
        }

        // What the window manager does when the window gets the focus.
        public static void Activate(Form f)
        {
            typeof(Form).GetMethod("OnActivated", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(f, new object[] { EventArgs.Empty });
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
            for (Control c = b; c != null; c = c.Parent)
                if (c is TabPage)
                    ((TabControl)c.Parent).SelectedTab = (TabPage)c;
            if (b is Button)
                ((Button)b).PerformClick();
            else
                typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(b, new object[] { EventArgs.Empty });
        }

        // The file dialog: types the path into the file name box and saves, or opens.
        public static Action<Form> SaveAs(string path, string button = "Save")
        {
            return delegate(Form f)
            {
                foreach (Control c in f.Controls)
                    if (c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown)
                        c.Text = path;
                Find<Button>(f, button).PerformClick();
            };
        }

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

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
