/*
 * Prints plans from the File menu and counts the jobs the print system reports completed on its
 * PDF queue before and after, to see that Print sends one job and Print Preview sends none.
 * completedJobs runs lpstat and counts its non-empty lines, and waitForJobAfter polls that count
 * until it moves from the one taken before printing or the wait runs out.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace VELVEFEN.Tests
{
    // needs the PDF printer of the README as the default printer
    public class FRNMLMPrintTests
    {
        private static int completedJobs()
        {
            // -W completed -o PDF lists the completed jobs of the PDF destination, one per line.
            ProcessStartInfo psi = new ProcessStartInfo("lpstat", "-W completed -o PDF");
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            Process p = Process.Start(psi);
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Length;
        }

        // waits up to 30 s for the printer to complete a job after the given count
        private static void waitForJobAfter(int before)
        {
            DateTime deadline = DateTime.Now.AddSeconds(30);
            // Polls every 500 ms; on timeout it returns quietly and the assert after it fails.
            while (completedJobs() == before && DateTime.Now < deadline)
                Thread.Sleep(500);
        }

        [Fact]
        public void printAfterPrintPreviewSendsAJobToThePrinter()
        {
            FRNMLMFormDriver.writeSettings(false);
            FRNMLMMainForm form = FRNMLMFormDriver.start();
            FRNMLMFormDriver.newPlan(form, "10", "5");
            FRNMLMFormDriver.insertMember(form, "New Member", "Alice", "1000", "Springfield");

            // Print Preview: the first window is answered OK and the next one is closed by its
            // handler.
            FRNMLMFormDriver driver = new FRNMLMFormDriver(FRNMLMFormDriver.answer("OK"), delegate(Form f) { f.Close(); });
            driver.run(delegate() { FRNMLMFormDriver.menu(form, "Print Preview"); });

            int before = completedJobs();
            driver = new FRNMLMFormDriver(FRNMLMFormDriver.answer("OK"));
            driver.run(delegate() { FRNMLMFormDriver.menu(form, "Print"); });
            form.Dispose();

            waitForJobAfter(before);
            Assert.Equal(before + 1, completedJobs());
        }

        [Fact]
        public void aPlanWithoutLevelsPrintsABlankPage()
        {
            FRNMLMFormDriver.writeSettings(false);
            FRNMLMMainForm form = FRNMLMFormDriver.start();
            // Cancel on the New plan dialog leaves a plan with no levels.
            new FRNMLMFormDriver(FRNMLMFormDriver.answer("Cancel")).run(delegate() { FRNMLMFormDriver.menu(form, "New"); });

            int before = completedJobs();
            // Print opens two windows here, each answered OK.
            FRNMLMFormDriver driver = new FRNMLMFormDriver(FRNMLMFormDriver.answer("OK"), FRNMLMFormDriver.answer("OK"));
            driver.run(delegate() { FRNMLMFormDriver.menu(form, "Print"); });
            form.Dispose();

            waitForJobAfter(before);
            Assert.Equal(before + 1, completedJobs());
        }

        [Fact]
        public void printPreviewAfterPrintSendsNoJobToThePrinter()
        {
            FRNMLMFormDriver.writeSettings(false);
            FRNMLMMainForm form = FRNMLMFormDriver.start();
            FRNMLMFormDriver.newPlan(form, "10", "5");

            int before = completedJobs();
            FRNMLMFormDriver driver = new FRNMLMFormDriver(FRNMLMFormDriver.answer("OK"), FRNMLMFormDriver.answer("OK"));
            driver.run(delegate() { FRNMLMFormDriver.menu(form, "Print"); });
            waitForJobAfter(before);
            Assert.Equal(before + 1, completedJobs());

            // The preview window is closed without printing.
            driver = new FRNMLMFormDriver(delegate(Form f) { f.Close(); });
            driver.run(delegate() { FRNMLMFormDriver.menu(form, "Print Preview"); });
            form.Dispose();

            // A fixed 10 s wait gives a stray job time to complete before the count is checked
            // again.
            Thread.Sleep(10000);
            Assert.Equal(before + 1, completedJobs());
        }
    }
}
