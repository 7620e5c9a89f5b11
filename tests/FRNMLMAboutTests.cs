/*
 * Opens the About dialog from the main menu and checks its support page. It then switches tabs
 * through their headers to reach the about and credits pages.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using TalbeNor;
using Xunit;

namespace VELVEFEN.Tests
{
    public class FRNMLMAboutTests
    {
        [Fact]
        public void aboutOpensOnSupportAndItsHeadersShowAboutAndCredits()
        {
            FRNMLMFormDriver.writeSettings(false);
            FRNMLMMainForm form = FRNMLMFormDriver.start();
            ArrayList pages = new ArrayList();
            // The driver passes the dialog to this delegate. The delegate records the active page
            // after each header click and closes the form so that run can return to the assertions
            // below.
            FRNMLMFormDriver driver = new FRNMLMFormDriver(delegate(Form f)
            {
                TALLALORTabControl tabs = (TALLALORTabControl)FRNMLMFormDriver.find(f, "_tabCntrl");
                FRNMLMSupportCntrl support = (FRNMLMSupportCntrl)tabs.activeTabPage;
                Assert.True(support.richTextBox1.DetectUrls);
                Assert.Contains("http://support.example/Support.htm", support.richTextBox1.Text);

                ArrayList headers = new ArrayList();
                foreach (Control c in tabs.Controls)
                {
                    // Headers are picked out by type name, so any other child control of the tab
                    // control is skipped.
                    if ("TALLALORTabHeader" == c.GetType().Name)
                        headers.Add(c);
                }
                Assert.Equal(3, headers.Count);
                // Headers 1 and 2 are clicked in that order, which fills pages[0] and pages[1],
                // the pages checked after run returns.
                FRNMLMFormDriver.raise((Control)headers[1], "OnClick", EventArgs.Empty);
                pages.Add(tabs.activeTabPage);
                FRNMLMFormDriver.raise((Control)headers[2], "OnClick", EventArgs.Empty);
                pages.Add(tabs.activeTabPage);
                f.Close();
            });
            driver.run(delegate() { FRNMLMFormDriver.menu(form, "About"); });

            Assert.Equal("About Commission banker 2.0", driver.captions[0]);
            Assert.Contains("Commission Banker was created", ((FRNMLMAboutCntrl)pages[0]).richTextBox1.Text);
            Assert.Contains("Lead Architect", ((FRNMLMCreditsCntrl)pages[1]).richTextBox1.Text);
            form.Dispose();
        }
    }
}
