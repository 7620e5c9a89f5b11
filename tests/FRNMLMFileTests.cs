/*
 * Exercises saving and reading plan files through the main window's menus, the command line and
 * the model itself. One helper builds and saves a three-level plan with four members. Another
 * asserts that a window shows that same plan. Raw serialized objects in a temporary file check
 * that reads end in a SerializationException without building a foreign object.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using AldeZo;
using Xunit;

namespace VELVEFEN.Tests
{
    // a type that is no part of a plan; counts the objects of it that a reader builds
    [Serializable]
    public class FRNMLMForeignObject
    {
        /// <summary>
        /// The counter is static, so every read in the process shares it; a count of zero after the
        /// reads means no object of this type was built.
        /// </summary>
        public static int built = 0;

        [OnDeserializing]
        private void onDeserializing(StreamingContext ctxt)
        {
            built++;
        }
    }

    public class FRNMLMFileTests
    {
        private static string tempFile()
        {
            // The N format gives 32 hex digits without hyphens, so each call names a new file in
            // the temp folder.
            return Path.Combine(Path.GetTempPath(), "plan-" + Guid.NewGuid().ToString("N") + ".mlm");
        }

        // three levels, the second Net 50 %, four members with sales and a city, saved through File > Save
        private static FRNMLMMainForm savedPlan(string path)
        {
            FRNMLMFormDriver.writeSettings(false);
            FRNMLMMainForm form = FRNMLMFormDriver.start();
            FRNMLMFormDriver.newPlan(form, "10", "5", "2.5");
            // The level fetched as 2 here is checked later as levels[1], whose percentage is 5,
            // the second value passed to newPlan.
            FRNMLMLevel second = (FRNMLMLevel)FRNMLMFormDriver.model(form).getLevelAt(2);
            second.isGross = false;
            second.netPercentageStr = "50";
            // The first argument names the parent: Alice and Bob go under New Member, Carol under
            // Alice, and Dave under Carol.
            FRNMLMFormDriver.insertMember(form, "New Member", "Alice", "1000", "Springfield");
            FRNMLMFormDriver.insertMember(form, "New Member", "Bob", "800", "Shelbyville");
            FRNMLMFormDriver.insertMember(form, "Alice", "Carol", "500", "Ogdenville");
            FRNMLMFormDriver.insertMember(form, "Carol", "Dave", "300", "");

            // The plan has no file name yet, so Save opens the save dialog, and the driver fills
            // it with path.
            FRNMLMFormDriver driver = new FRNMLMFormDriver(FRNMLMFormDriver.fileDialog(path, "Save"));
            driver.run(delegate() { FRNMLMFormDriver.menu(form, "Save"); });
            return form;
        }

        private static void assertSamePlan(FRNMLMMainForm form)
        {
            ArrayList levels = FRNMLMFormDriver.levelCntrls(form);
            Assert.Equal(3, levels.Count);
            FRNMLMLevel second = ((TALLALORTemplateCntrl)levels[1]).level;
            Assert.Equal(5f, second.percentage);
            Assert.False(second.isGross);
            Assert.Equal(50f, second.netPercentage);

            // There are five controls: the four inserted members plus New Member, the member they
            // were inserted under.
            Assert.Equal(5, FRNMLMFormDriver.memberCntrls(form).Count);
            FRNMLMPerson carol = FRNMLMFormDriver.member(form, "Carol").person;
            Assert.Equal("Alice", carol.father.name);
            Assert.False(carol.isGross);
            Assert.Equal("Carol", FRNMLMFormDriver.member(form, "Dave").person.father.name);
            Assert.Contains("City: Shelbyville", FRNMLMFormDriver.toolTip(FRNMLMFormDriver.member(form, "Bob")));
            // 100 + 80 + 500 * 50 % * 5 % + 7.5
            Assert.Equal(200, FRNMLMFormDriver.root(form).downLine, 2);
        }

        private static void writeObjects(string path, params object[] objs)
        {
            // Each object gets its own formatter, but all of them are written back to back into
            // one stream.
            Stream strm = File.Create(path);
            foreach (object obj in objs)
                new BinaryFormatter().Serialize(strm, obj);
            strm.Close();
        }

        [Fact]
        public void aFileWithAnotherTypeIsRefusedBeforeAnObjectOfItIsBuilt()
        {
            string path = tempFile();
            writeObjects(path, new FRNMLMForeignObject());
            // Zeroed after writing and right before the reads, so only objects built during the
            // reads are counted.
            FRNMLMForeignObject.built = 0;
            FRNMLMFormDriver.writeSettings(false);
            Assert.Throws<SerializationException>(delegate() { FRNMLMFormDriver.start(path); });

            FRNMLMMainForm form = FRNMLMFormDriver.start();
            FRNMLMFormDriver driver = new FRNMLMFormDriver(FRNMLMFormDriver.fileDialog(path, "Open"));
            Assert.Throws<SerializationException>(delegate() { driver.run(delegate() { FRNMLMFormDriver.menu(form, "Open"); }); });
            form.Dispose();

            // a plan of one level whose level is another type, read with the caller's formatter
            TALLALORModel mdl = new TALLALORModel();
            mdl.addLevel(new FRNMLMLevel(), null);
            mdl.filename = path;
            mdl.save();
            // File.Create truncates, so the file now holds only the model followed by one foreign
            // object.
            writeObjects(path, mdl, new FRNMLMForeignObject());
            Stream strm = File.OpenRead(path);
            BinaryFormatter bftr = new BinaryFormatter();
            // Reading the model object itself succeeds; only the follow-up read with the same
            // formatter and stream must throw.
            TALLALORModel read = (TALLALORModel)bftr.Deserialize(strm);
            Assert.Throws<SerializationException>(delegate() { read.read(bftr, strm); });
            strm.Close();

            Assert.Equal(0, FRNMLMForeignObject.built);
            File.Delete(path);
        }

        [Fact]
        public void savedPlanOpensFromTheCommandLineWithItsTreeDetailsAndDownLine()
        {
            string path = tempFile();
            FRNMLMMainForm form = savedPlan(path);
            Assert.Equal("Commission Banker 2.0 [" + path + "]", form.Text);
            assertSamePlan(form);
            form.Dispose();

            form = FRNMLMFormDriver.start(path);
            Assert.Equal("Commission Banker 2.0 [" + path + "]", form.Text);
            assertSamePlan(form);
            form.Dispose();
            File.Delete(path);
        }

        [Fact]
        public void saveWritesASavedPlanWithoutAskingAndACancelledSaveAsWritesNothing()
        {
            string path = tempFile();
            FRNMLMMainForm form = savedPlan(path);
            FRNMLMFormDriver.insertMember(form, "Bob", "Erin", "100", "");

            // This driver has no handler. The plan already has a file name, so Save writes without
            // showing a dialog, and the model is then no longer marked modified.
            new FRNMLMFormDriver().run(delegate() { FRNMLMFormDriver.menu(form, "Save"); });
            Assert.False(FRNMLMFormDriver.model(form).isModified);

            FRNMLMFormDriver.insertMember(form, "Bob", "Finn", "100", "");
            // The dialog is cancelled, so the save command returns before saving: Finn stays
            // unsaved and the model stays modified.
            FRNMLMFormDriver driver = new FRNMLMFormDriver(delegate(Form f) { FRNMLMFormDriver.click(f, "Cancel"); });
            driver.run(delegate() { FRNMLMFormDriver.menu(form, "Save As"); });
            Assert.Equal("Save As", driver.captions[0]);
            Assert.True(FRNMLMFormDriver.model(form).isModified);
            form.Dispose();

            // Reopening shows Erin, saved by the plain Save, but not Finn, who was added before
            // the cancelled Save As.
            form = FRNMLMFormDriver.start(path);
            Assert.NotNull(FRNMLMFormDriver.member(form, "Erin"));
            Assert.Null(FRNMLMFormDriver.member(form, "Finn"));
            form.Dispose();
            File.Delete(path);
        }

        [Fact]
        public void openReadsWhatSaveWroteAndCloseEmptiesTheWindow()
        {
            string path = tempFile();
            savedPlan(path).Dispose();

            FRNMLMFormDriver.writeSettings(false);
            FRNMLMMainForm form = FRNMLMFormDriver.start();
            FRNMLMFormDriver driver = new FRNMLMFormDriver(FRNMLMFormDriver.fileDialog(path, "Open"));
            driver.run(delegate() { FRNMLMFormDriver.menu(form, "Open"); });
            Assert.Equal("Commission Banker 2.0 [" + path + "]", form.Text);
            assertSamePlan(form);

            // Close shows a question that is answered Yes. Afterwards both columns are empty, the
            // path is gone from the title and Save is disabled.
            driver = new FRNMLMFormDriver(FRNMLMFormDriver.answer("Yes"));
            driver.run(delegate() { FRNMLMFormDriver.menu(form, "Close"); });
            Assert.Equal("Commission Banker 2.0", form.Text);
            Assert.Empty(FRNMLMFormDriver.memberCntrls(form));
            Assert.Empty(FRNMLMFormDriver.levelCntrls(form));
            Assert.False(FRNMLMFormDriver.menuItem(form.MainMenuStrip.Items, "Save").Enabled);
            form.Dispose();
            File.Delete(path);
        }
    }
}
