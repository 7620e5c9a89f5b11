using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using AldeZo;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace VELVEFEN.Tests
{
    // Answers the modal windows (dialogs and message boxes) that a job opens, one handler each, in order,
    // as a person would; a window that no handler expects is closed and fails the test, so nothing waits.
    public class FRNMLMFormDriver
    {
        /// <summary>
        /// One handler per expected window, used in the order the windows appear.
        /// </summary>
        private Queue _handlers = new Queue();
        /// <summary>
        /// Holds the forms open before the job and every window seen since, so each window is
        /// answered once.
        /// </summary>
        private ArrayList _known = new ArrayList();
        private ArrayList _answered = new ArrayList();
        /// <summary>
        /// A Forms timer ticks on the UI thread, inside whatever modal loop is running, so it
        /// reaches dialogs that block job(). It is disposed at the end, so a driver runs only once.
        /// </summary>
        private Timer _timer = new Timer();
        private DateTime _deadline;
        private string _error = null;
        private ArrayList _captions = new ArrayList();

        public FRNMLMFormDriver(params Action<Form>[] handlers)
        {
            foreach (Action<Form> h in handlers)
                _handlers.Enqueue(h);
        }

        // the captions of the windows answered, in order
        public ArrayList captions
        {
            get { return _captions; }
        }

        public void run(Action job)
        {
            foreach (Form f in Application.OpenForms)
                _known.Add(f);

            // The whole job gets 20 s. After that, windows still open are closed and the test
            // fails rather than hangs.
            _deadline = DateTime.Now.AddSeconds(20);
            // Polls ten times a second.
            _timer.Interval = 100;
            _timer.Tick += new EventHandler(_timer_Tick);
            _timer.Start();
            try
            {
                job();
            }
            finally
            {
                // Windows are disposed before any error is thrown, so a failed test leaves none
                // behind.
                _timer.Stop();
                _timer.Dispose();
                disposeAnswered();
            }

            // Only the first error recorded is kept; later ones are dropped.
            if (null != _error)
                throw new Exception(_error);
            // A handler left over means the job ended without a window the test counted on.
            if (0 < _handlers.Count)
                throw new Exception(_handlers.Count + " expected window(s) never opened; answered: " + string.Join(", ", (string[])_captions.ToArray(typeof(string))));
        }

        // the jobs show their dialogs and leave them to the collector; under Mono a form finalized
        // later fails on the finalizer thread, so the windows answered here are disposed here
        private void disposeAnswered()
        {
            foreach (Form f in _answered)
            {
                if (!f.IsDisposed)
                    f.Dispose();
            }
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            if (DateTime.Now > _deadline)
            {
                // A window still visible past the deadline was not closed by its handler.
                foreach (Form f in _answered)
                {
                    if (f.Visible)
                    {
                        if (null == _error)
                            _error = "window \"" + f.Text + "\" still open after its answer";
                        f.Close();
                    }
                }
            }

            Form form = null;
            // Takes a visible window not seen before. If there are several, the last one listed is
            // taken and the rest come on later ticks.
            foreach (Form f in Application.OpenForms)
            {
                if (!_known.Contains(f) && f.Visible)
                    form = f;
            }

            if (null == form)
                return;

            // Marked known before answering, so the next tick does not take it again.
            _known.Add(form);
            _answered.Add(form);
            _captions.Add(form.Text);

            // A window with no handler left, or one appearing after the deadline, is closed
            // unanswered.
            if (0 == _handlers.Count || DateTime.Now > _deadline)
            {
                if (null == _error)
                    _error = "unexpected window \"" + form.Text + "\"";
                form.Close();
                return;
            }

            // answered from the window's own message loop, not inside the tick, so that the timer
            // goes on and answers the windows that this answer opens in turn
            Action<Form> handler = (Action<Form>)_handlers.Dequeue();
            form.BeginInvoke(new MethodInvoker(delegate()
            {
                try
                {
                    handler(form);
                }
                catch (Exception ex)
                {
                    if (null == _error)
                        _error = ex.ToString();
                    // Closing the window ends its modal loop, so the job can return and the error
                    // be thrown.
                    form.Close();
                }
            }));
        }

        public static Control find(Control parent, string name)
        {
            // Searches all descendants; the first match is used.
            Control[] found = parent.Controls.Find(name, true);
            // Throws rather than return null, so a renamed control fails with its name.
            if (0 == found.Length)
                throw new Exception("no control " + name + " in " + parent.Text);
            return found[0];
        }

        public static void setText(Control parent, string name, string text)
        {
            find(parent, name).Text = text;
        }

        // clicks the button whose text is given ("OK", "Yes", "No" ...)
        public static void click(Control parent, string text)
        {
            Button button = findButton(parent, text);
            if (null == button)
                throw new Exception("no button " + text + " in " + parent.Text);
            button.PerformClick();
        }

        private static Button findButton(Control parent, string text)
        {
            foreach (Control c in parent.Controls)
            {
                // Mnemonic ampersands are dropped, so "&OK" matches "OK". The search goes depth
                // first and the first button found wins.
                if (c is Button && text == c.Text.Replace("&", ""))
                    return (Button)c;
                Button b = findButton(c, text);
                if (null != b)
                    return b;
            }
            return null;
        }

        // raises a protected On... event method of a control, as the mouse or the window manager would
        public static void raise(Control cntrl, string method, EventArgs e)
        {
            // The NonPublic instance lookup is what reaches a protected On... method. A misspelt
            // name gives null and a NullReferenceException on the next line.
            MethodInfo mi = cntrl.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic);
            mi.Invoke(cntrl, new object[] { e });
        }

        // right button down on the control, then the item of the context menu that it builds
        public static void contextMenu(Control cntrl, string itemText)
        {
            // Pressing the right button makes the control build its ContextMenu, so the items are
            // read only after it.
            raise(cntrl, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
            foreach (MenuItem mi in cntrl.ContextMenu.MenuItems)
            {
                if (itemText == mi.Text.Replace("&", ""))
                {
                    // A disabled item throws instead of being clicked, since a person could not
                    // click it.
                    if (!mi.Enabled)
                        throw new Exception(itemText + " is disabled");
                    mi.PerformClick();
                    return;
                }
            }
            throw new Exception("no menu item " + itemText);
        }

        // the program's own start, in a test: CBUserSettings.xml as given, the static settings as a new process has them
        public static void writeSettings(bool showTips)
        {
            // A bool concatenates as "True" or "False".
            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "CBUserSettings.xml",
                "<?xml version=\"1.0\"?>\n<CBSettings>\n  <ShowTipAtStartUp show=\"" + showTips + "\" />\n</CBSettings>\n");
        }

        public static FRNMLMMainForm start(params string[] args)
        {
            // Statics outlive a form within one test process, so each start sets them back before
            // the form is built.
            typeof(FRNMLMMainForm).GetField("_showTips", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
            typeof(FRNMLMMainForm).GetField("_tipsNotShownYet", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
            return new FRNMLMMainForm(args);
        }

        public static TALLALORModel model(FRNMLMMainForm form)
        {
            // The model is private to the form, so it is read by reflection.
            return (TALLALORModel)typeof(FRNMLMMainForm).GetField("_model", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        public static ToolStripMenuItem menuItem(ToolStripItemCollection items, string text)
        {
            foreach (ToolStripItem item in items)
            {
                ToolStripMenuItem mi = item as ToolStripMenuItem;
                if (null == mi)
                    continue;
                // The text must match exactly, so "Save" does not match "Save As". Separators and
                // other non-menu items are skipped.
                if (text == mi.Text.Replace("&", ""))
                    return mi;
                ToolStripMenuItem sub = menuItem(mi.DropDownItems, text);
                if (null != sub)
                    return sub;
            }
            return null;
        }

        public static void menu(Form form, string text)
        {
            // An unknown text gives null here, and so a NullReferenceException.
            menuItem(form.MainMenuStrip.Items, text).PerformClick();
        }

        // the post-its of the level column, top to bottom
        public static ArrayList levelCntrls(Form form)
        {
            ArrayList list = new ArrayList();
            foreach (Control c in find(form, "frnmlmTemplatePanel1").Controls)
                list.Add(c);
            // Sorted by Top, so index 0 is the top post-it whatever order the panel holds them in.
            list.Sort(new FRNMLMTopComparer());
            return list;
        }

        public static ArrayList memberCntrls(Form form)
        {
            return new ArrayList(find(form, "frnmlmPersonPanel1").Controls);
        }

        public static TALLALORPersonCntrl member(Form form, string name)
        {
            foreach (TALLALORPersonCntrl c in memberCntrls(form))
            {
                // The first member of that name is returned; null if there is none.
                if (name == c.person.name)
                    return c;
            }
            return null;
        }

        public static FRNMLMPerson root(Form form)
        {
            foreach (TALLALORPersonCntrl c in memberCntrls(form))
            {
                // The root is the member at level 0.
                if (0 == c.person.level)
                    return c.person;
            }
            return null;
        }

        // File > New, with one level a percentage
        public static void newPlan(Form form, params string[] percentages)
        {
            FRNMLMFormDriver driver = new FRNMLMFormDriver(delegate(Form f)
            {
                ((NumericUpDown)find(f, "levelCountUpDown")).Value = percentages.Length;
                int i = 0;
                foreach (Control c in find(f, "levelsPanel").Controls)
                    ((TalmeRex.TALLALORLevelInfoCntrl)c).percentageStr = percentages[i++];
                click(f, "OK");
            });
            driver.run(delegate() { menu(form, "New"); });
        }

        // Insert member from the context menu of a member, as its dialog fills it
        public static void insertMember(Form form, string under, string name, string sales, string city)
        {
            FRNMLMFormDriver driver = new FRNMLMFormDriver(delegate(Form f)
            {
                setText(f, "nameTextBox", name);
                setText(f, "salesTextBox", sales);
                setText(f, "cityTextBox", city);
                click(f, "OK");
            });
            driver.run(delegate() { contextMenu(member(form, under), "Insert member"); });
        }

        // types a path in a file dialog and presses its Save or Open button
        public static Action<Form> fileDialog(string path, string button)
        {
            return delegate(Form f)
            {
                foreach (Control c in f.Controls)
                {
                    // Only an exact ComboBox in editable DropDown style takes the path. Direct
                    // children of the dialog are searched, not nested ones.
                    if (typeof(ComboBox) == c.GetType() && ComboBoxStyle.DropDown == ((ComboBox)c).DropDownStyle)
                        c.Text = path;
                }
                click(f, button);
            };
        }

        public static Action<Form> answer(string button)
        {
            return delegate(Form f) { click(f, button); };
        }

        public static string toolTip(TALLALORPersonCntrl cntrl)
        {
            // The tool tip object is private to the member control.
            ToolTip tp = (ToolTip)typeof(TALLALORPersonCntrl).GetField("_tp", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(cntrl);
            return tp.GetToolTip(cntrl);
        }
    }

    public class FRNMLMTopComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            // Ascending order: a smaller Top is higher on screen.
            return ((Control)x).Top.CompareTo(((Control)y).Top);
        }
    }
}
