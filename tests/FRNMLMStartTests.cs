/*
 * Checks start-up: the splash form, the main window's first title, menus and toolbar, and recovery
 * from a settings file that cannot be parsed. The splash test finds the splash by searching
 * Application.OpenForms. It then shows the main form and pumps messages so it can check that the
 * splash was disposed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace VELVEFEN.Tests
{
    public class FRNMLMStartTests
    {
        [Fact]
        public void splashThenMainWindowWithMenusAndToolBarPictures()
        {
            FRNMLMFormDriver.writeSettings(false);
            TALLALORSplashForm.ShowForm();
            Form splash = null;
            foreach (Form f in Application.OpenForms)
            {
                if (f is TALLALORSplashForm)
                    splash = f;
            }
            Assert.NotNull(splash);
            Assert.True(splash.Visible);
            Assert.NotNull(splash.BackgroundImage);

            FRNMLMMainForm form = FRNMLMFormDriver.start();
            Assert.Equal("Commission Banker 2.0", form.Text);
            Assert.NotNull(FRNMLMFormDriver.menuItem(form.MainMenuStrip.Items, "Quick start Templates"));
            // Save is expected to start disabled when no plan has been opened.
            Assert.False(FRNMLMFormDriver.menuItem(form.MainMenuStrip.Items, "Save").Enabled);
            foreach (ToolStripItem item in ((ToolStrip)FRNMLMFormDriver.find(form, "toolStrip1")).Items)
            {
                // Only buttons must have pictures; separators and other item kinds are skipped.
                if (item is ToolStripButton)
                    Assert.NotNull(item.Image);
            }

            // the first layout of the main window closes the splash screen
            form.Show();
            // Runs the queued window messages so the layout happens before the disposal check.
            Application.DoEvents();
            Assert.True(splash.IsDisposed);
            form.Close();
        }

        [Fact]
        public void aDamagedSettingsFileStartsWithTheDefaultsAndExitWritesItAnew()
        {
            string settings = AppDomain.CurrentDomain.BaseDirectory + "CBUserSettings.xml";
            // The text stops partway through an element, so the file is not well-formed XML.
            File.WriteAllText(settings, "<?xml version=\"1.0\"?>\n<CBSett");
            FRNMLMMainForm form = FRNMLMFormDriver.start();
            new FRNMLMFormDriver().run(delegate()
            {
                form.Show();
                FRNMLMFormDriver.raise(form, "OnActivated", EventArgs.Empty);
                form.Close();
            });
            // The default show value replaces the broken contents once the form has closed.
            Assert.Contains("show=\"True\"", File.ReadAllText(settings));
        }
    }
}
