/*
 * Drives the main window through the quick start template dialog and checks both the plan it loads
 * and the start-up tip setting. Each test writes the settings file, starts a main form, then gives
 * a FRNMLMFormDriver a sequence of form handlers before running the action that opens those
 * dialogs. Afterwards the test reads driver.captions by position to see which dialogs appeared.
 * The pick helper builds the handler for the template list itself.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using FRNMLMQuickStart;
using Xunit;

namespace VELVEFEN.Tests
{
    public class FRNMLMQuickStartTests
    {
        // picks the template of that name in the quick start dialog
        private static Action<Form> pick(string name)
        {
            // Fails the test unless the dialog's first container holds only FRNMLMQTHolder entries
            // reading exactly "Five Level Plan" then "Three Level Plan", in that order. It then
            // raises OnClick on the entry whose text equals name.
            return delegate(Form f)
            {
                ArrayList names = new ArrayList();
                Control picked = null;
                foreach (Control c in f.Controls[0].Controls)
                {
                    Assert.IsType<FRNMLMQTHolder>(c);
                    names.Add(c.Text);
                    if (name == c.Text)
                        picked = c;
                }
                Assert.Equal(new string[] { "Five Level Plan", "Three Level Plan" }, (string[])names.ToArray(typeof(string)));
                FRNMLMFormDriver.raise(picked, "OnClick", EventArgs.Empty);
            };
        }

        [Fact]
        public void pickedTemplateReplacesTheOpenPlanAsANewUnsavedPlan()
        {
            FRNMLMFormDriver.writeSettings(false);
            FRNMLMMainForm form = FRNMLMFormDriver.start();
            // A plan is created first so the template has existing data to replace, which is what
            // brings up the confirmation checked below.
            FRNMLMFormDriver.newPlan(form, "10");

            FRNMLMFormDriver driver = new FRNMLMFormDriver(pick("Three Level Plan"),
                FRNMLMFormDriver.answer("Yes"), FRNMLMFormDriver.answer("No"));
            driver.run(delegate() { FRNMLMFormDriver.menu(form, "Quick start Templates"); });

            Assert.Equal("Existing data will be removed", driver.captions[1]);
            Assert.Equal(3, FRNMLMFormDriver.levelCntrls(form).Count);
            Assert.Equal(5, FRNMLMFormDriver.memberCntrls(form).Count);
            Assert.Equal("Alice", FRNMLMFormDriver.member(form, "Carol").person.father.name);
            // A precision of 2 compares the two values after rounding both to two decimal places.
            Assert.Equal(212.5, FRNMLMFormDriver.root(form).downLine, 2);
            Assert.Equal("Commission Banker 2.0 [Not saved yet]", form.Text);
            Assert.Null(FRNMLMFormDriver.model(form).filename);
            form.Dispose();
        }

        [Fact]
        public void tipAtStartOpensQuickStartAndUntickingKeepsItFromTheNextStart()
        {
            // With the tip switched on, activating the form is expected to open the tip dialog,
            // which the first delegate below handles.
            FRNMLMFormDriver.writeSettings(true);
            FRNMLMMainForm form = FRNMLMFormDriver.start();
            FRNMLMFormDriver driver = new FRNMLMFormDriver(delegate(Form f)
            {
                Assert.NotNull(((PictureBox)FRNMLMFormDriver.find(f, "pictureBox1")).Image);
                ((CheckBox)FRNMLMFormDriver.find(f, "showAtStartUpCheckBox")).Checked = false;
                FRNMLMFormDriver.click(f, "Quick start templates");
            }, pick("Five Level Plan"), FRNMLMFormDriver.answer("Yes"));
            driver.run(delegate()
            {
                form.Show();
                FRNMLMFormDriver.raise(form, "OnActivated", EventArgs.Empty);
                form.Close();
            });

            Assert.Equal("Tip of the day", driver.captions[0]);
            Assert.Equal("Exit", driver.captions[2]);
            // Unticking the box must have reached the settings file by the time the form has
            // closed.
            Assert.Contains("show=\"False\"", File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "CBUserSettings.xml"));

            form = FRNMLMFormDriver.start();
            // This driver has no handlers, and the restarted form is shown, activated and closed
            // with the setting now off.
            new FRNMLMFormDriver().run(delegate()
            {
                form.Show();
                FRNMLMFormDriver.raise(form, "OnActivated", EventArgs.Empty);
                form.Close();
            });
        }
    }
}
