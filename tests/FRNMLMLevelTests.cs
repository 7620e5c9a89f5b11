/*
 * Drives the plan window through the level dialogs and post-it menus and checks the post-its, the
 * model and the members' downline afterwards. Each handler given to a driver answers one window in
 * the order they open; when a dialog refuses input, the next handler answers the refusal box while
 * the first is still waiting in its click, and then the first goes on in the same dialog.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using AldeZo;
using Xunit;

namespace VELVEFEN.Tests
{
    public class FRNMLMLevelTests
    {
        /// <summary>
        /// Reads the level behind a post-it from levelCntrls; anything in the level column that is
        /// not a TALLALORTemplateCntrl throws here.
        /// </summary>
        private static FRNMLMLevel level(object cntrl)
        {
            return ((TALLALORTemplateCntrl)cntrl).level;
        }

        [Fact]
        public void newPlanShowsAPostItPerLevelAndTheRootCheck()
        {
            // The settings file is written before each start, so every test begins from the same
            // file whatever test ran before.
            FRNMLMFormDriver.writeSettings(false);
            FRNMLMMainForm form = FRNMLMFormDriver.start();
            // Three levels at 10, 5 and 2.5 percent; the driver fills one row per percentage and
            // presses OK.
            FRNMLMFormDriver.newPlan(form, "10", "5", "2.5");

            ArrayList levels = FRNMLMFormDriver.levelCntrls(form);
            Assert.Equal(3, levels.Count);
            Assert.Equal("Level 1", level(levels[0]).name);
            Assert.Equal(10f, level(levels[0]).percentage);
            Assert.Equal(5f, level(levels[1]).percentage);
            Assert.Equal(2.5f, level(levels[2]).percentage);
            // A new plan holds one member, the root at level 0.
            Assert.Single(FRNMLMFormDriver.memberCntrls(form));
            Assert.NotNull(FRNMLMFormDriver.root(form));
            Assert.Equal("Commission Banker 2.0 [Not saved yet]", form.Text);
        }

        [Fact]
        public void newPlanRefusesAnEmptyPercentageAndCancelAddsNothing()
        {
            FRNMLMFormDriver.writeSettings(false);
            FRNMLMMainForm form = FRNMLMFormDriver.start();
            FRNMLMFormDriver driver = new FRNMLMFormDriver(delegate(Form f)
            {
                // Only the first row gets a percentage and any further row keeps none, so the OK
                // below is refused.
                ArrayList rows = new ArrayList(FRNMLMFormDriver.find(f, "levelsPanel").Controls);
                ((TalmeRex.TALLALORLevelInfoCntrl)rows[0]).percentageStr = "10";
                FRNMLMFormDriver.click(f, "OK");
                // The dialog is still open after the refused OK, so Cancel is pressed in it.
                Assert.True(f.Visible);
                FRNMLMFormDriver.click(f, "Cancel");
            }, FRNMLMFormDriver.answer("OK"));
            driver.run(delegate() { FRNMLMFormDriver.menu(form, "New"); });

            // captions[0] is the dialog and captions[1] the refusal box that the second handler
            // answered.
            Assert.Equal("New plan", driver.captions[1]);
            Assert.Equal(0, FRNMLMFormDriver.model(form).levelCount);
            Assert.Empty(FRNMLMFormDriver.levelCntrls(form));
        }

        [Fact]
        public void levelDialogMakesALevelNetAndItsMembersFollow()
        {
            FRNMLMFormDriver.writeSettings(false);
            FRNMLMMainForm form = FRNMLMFormDriver.start();
            FRNMLMFormDriver.newPlan(form, "10", "5", "2.5");
            FRNMLMFormDriver.insertMember(form, "New Member", "Alice", "1000", "");
            FRNMLMFormDriver.insertMember(form, "Alice", "Carol", "500", "");
            // 125 is 10% of Alice's 1000 on level 1 plus 5% of Carol's 500 on level 2.
            Assert.Equal(125, FRNMLMFormDriver.root(form).downLine, 2);

            Control post = (Control)FRNMLMFormDriver.levelCntrls(form)[1];
            FRNMLMFormDriver driver = new FRNMLMFormDriver(delegate(Form f)
            {
                Assert.Equal("5", FRNMLMFormDriver.find(f, "percentageTextBox").Text);
                ((RadioButton)FRNMLMFormDriver.find(f, "netRadioButton")).Checked = true;
                // 5x is no percentage, so the first OK brings up a box that the second handler
                // answers, and the dialog stays open for the next values.
                FRNMLMFormDriver.setText(f, "netPercentageTextBox", "5x");
                FRNMLMFormDriver.click(f, "OK");
                FRNMLMFormDriver.setText(f, "nameTextBox", "Builders");
                FRNMLMFormDriver.setText(f, "netPercentageTextBox", "50");
                FRNMLMFormDriver.click(f, "OK");
            }, FRNMLMFormDriver.answer("OK"));
            // The double-click is raised on the post-it directly and opens the level dialog.
            driver.run(delegate() { FRNMLMFormDriver.raise(post, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0)); });

            Assert.Equal("Level", driver.captions[1]);
            FRNMLMLevel lvl = level(post);
            Assert.Equal("Builders", lvl.name);
            Assert.False(lvl.isGross);
            Assert.Equal(50f, lvl.netPercentage);
            FRNMLMPerson carol = FRNMLMFormDriver.member(form, "Carol").person;
            Assert.False(carol.isGross);
            Assert.Equal(50f, carol.netPercentage);
            // Net at 50% halves Carol's share: 500 at 5% is 25, half is 12.5, and 100 + 12.5 =
            // 112.5.
            Assert.Equal(112.5, FRNMLMFormDriver.root(form).downLine, 2);
        }

        [Fact]
        public void insertBelowAndAbovePutTheNewLevelBesideTheClickedOne()
        {
            FRNMLMFormDriver.writeSettings(false);
            FRNMLMMainForm form = FRNMLMFormDriver.start();
            FRNMLMFormDriver.newPlan(form, "10", "5", "2.5");

            FRNMLMFormDriver driver = new FRNMLMFormDriver(delegate(Form f)
            {
                FRNMLMFormDriver.setText(f, "nameTextBox", "Level 1b");
                FRNMLMFormDriver.setText(f, "percentageTextBox", "7");
                FRNMLMFormDriver.click(f, "OK");
            });
            // Insert below on the first post-it puts the new level second and renumbers the levels
            // 1 to 4.
            driver.run(delegate() { FRNMLMFormDriver.contextMenu((Control)FRNMLMFormDriver.levelCntrls(form)[0], "Insert below"); });

            ArrayList levels = FRNMLMFormDriver.levelCntrls(form);
            Assert.Equal(4, levels.Count);
            string[] names = { "Level 1", "Level 1b", "Level 2", "Level 3" };
            for (int i = 0; i < 4; i++)
            {
                Assert.Equal(names[i], level(levels[i]).name);
                Assert.Equal(i + 1, level(levels[i]).level);
            }
            Assert.Equal(7f, level(levels[1]).percentage);
            Assert.Equal(4, FRNMLMFormDriver.model(form).levelCount);

            driver = new FRNMLMFormDriver(delegate(Form f)
            {
                FRNMLMFormDriver.setText(f, "nameTextBox", "Level 2b");
                FRNMLMFormDriver.click(f, "OK");
            });
            // Index 3 is Level 3 after the first insert; Insert above puts Level 2b there and
            // pushes Level 3 to number 5.
            driver.run(delegate() { FRNMLMFormDriver.contextMenu((Control)FRNMLMFormDriver.levelCntrls(form)[3], "Insert above"); });
            levels = FRNMLMFormDriver.levelCntrls(form);
            Assert.Equal("Level 2b", level(levels[3]).name);
            Assert.Equal("Level 3", level(levels[4]).name);
            Assert.Equal(5, level(levels[4]).level);
        }

        [Fact]
        public void deleteRemovesAnEmptyLevelAndRefusesOneWithMembers()
        {
            FRNMLMFormDriver.writeSettings(false);
            FRNMLMMainForm form = FRNMLMFormDriver.start();
            FRNMLMFormDriver.newPlan(form, "10", "5", "2.5");
            FRNMLMFormDriver.insertMember(form, "New Member", "Alice", "1000", "");
            FRNMLMFormDriver.insertMember(form, "Alice", "Carol", "500", "");

            // The third level has no members, Alice being on level 1 and Carol on 2, so Delete
            // asks and Yes removes it.
            FRNMLMFormDriver driver = new FRNMLMFormDriver(FRNMLMFormDriver.answer("Yes"));
            driver.run(delegate() { FRNMLMFormDriver.contextMenu((Control)FRNMLMFormDriver.levelCntrls(form)[2], "Delete"); });
            Assert.Equal(2, FRNMLMFormDriver.levelCntrls(form).Count);

            driver = new FRNMLMFormDriver(FRNMLMFormDriver.answer("OK"));
            // The second level holds Carol, so Delete only shows the Member Exists box, answered
            // OK, and the model keeps both levels.
            driver.run(delegate() { FRNMLMFormDriver.contextMenu((Control)FRNMLMFormDriver.levelCntrls(form)[1], "Delete"); });
            Assert.Equal("Member Exists", driver.captions[0]);
            Assert.Equal(2, FRNMLMFormDriver.levelCntrls(form).Count);
            Assert.Equal(2, FRNMLMFormDriver.model(form).levelCount);
        }
    }
}
