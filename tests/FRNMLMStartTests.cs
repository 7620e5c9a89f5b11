using System;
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
            Assert.False(FRNMLMFormDriver.menuItem(form.MainMenuStrip.Items, "Save").Enabled);
            foreach (ToolStripItem item in ((ToolStrip)FRNMLMFormDriver.find(form, "toolStrip1")).Items)
            {
                if (item is ToolStripButton)
                    Assert.NotNull(item.Image);
            }

            // the first layout of the main window closes the splash screen
            form.Show();
            Application.DoEvents();
            Assert.True(splash.IsDisposed);
            form.Close();
        }
    }
}
