/*
 * Checks inserting, editing, deleting, cutting and pasting members through each member's context
 * menu and dialog, and how each change moves the root's downline. plan() builds the starting tree
 * for every test: three levels at 10, 5 and 2.5 percent, Alice with 1000 and Bob with 800 under
 * the root, Carol with 500 under Alice, so the downline starts at 100 + 80 + 25 = 205. Members are
 * looked up by name through the person controls, so a member that is cut is not found until it is
 * pasted again.
 */
using System;
using System.Windows.Forms;
using AldeZo;
using Xunit;

namespace VELVEFEN.Tests
{
    public class FRNMLMMemberTests
    {
        private static FRNMLMMainForm plan()
        {
            FRNMLMFormDriver.writeSettings(false);
            FRNMLMMainForm form = FRNMLMFormDriver.start();
            FRNMLMFormDriver.newPlan(form, "10", "5", "2.5");
            FRNMLMFormDriver.insertMember(form, "New Member", "Alice", "1000", "");
            FRNMLMFormDriver.insertMember(form, "New Member", "Bob", "800", "");
            FRNMLMFormDriver.insertMember(form, "Alice", "Carol", "500", "");
            return form;
        }

        /// <summary>
        /// member() returns null for a name no control shows, so this throws for a cut or deleted
        /// member.
        /// </summary>
        private static FRNMLMPerson person(Form form, string name)
        {
            return FRNMLMFormDriver.member(form, name).person;
        }

        [Fact]
        public void insertedMembersJoinTheTreeAndTheDownLineAndCancelAddsNobody()
        {
            FRNMLMMainForm form = plan();

            Assert.Equal(4, FRNMLMFormDriver.memberCntrls(form).Count);
            // Carol, inserted under Alice, is on level 2 and takes that level's 5%.
            Assert.Same(person(form, "Alice"), person(form, "Carol").father);
            Assert.Equal(2, person(form, "Carol").level);
            Assert.Equal(5f, person(form, "Carol").percentage);
            Assert.Equal(205, FRNMLMFormDriver.root(form).downLine, 2);

            // Cancel on the member dialog adds nobody: the count stays 4 and Bob gets no child.
            FRNMLMFormDriver driver = new FRNMLMFormDriver(FRNMLMFormDriver.answer("Cancel"));
            driver.run(delegate() { FRNMLMFormDriver.contextMenu(FRNMLMFormDriver.member(form, "Bob"), "Insert member"); });
            Assert.Equal(4, FRNMLMFormDriver.memberCntrls(form).Count);
            Assert.Equal(0, person(form, "Bob").childCount);
        }

        [Fact]
        public void editingAMemberRefusesABadAmountThenChangesTheDownLineFlagAndToolTip()
        {
            FRNMLMMainForm form = plan();
            TALLALORPersonCntrl alice = FRNMLMFormDriver.member(form, "Alice");

            // The dialog opens with Alice's sales; 12a is refused by a box that the second handler
            // answers, and then this handler goes on in the same dialog.
            FRNMLMFormDriver driver = new FRNMLMFormDriver(delegate(Form f)
            {
                Assert.Equal("1000", FRNMLMFormDriver.find(f, "salesTextBox").Text);
                FRNMLMFormDriver.setText(f, "salesTextBox", "12a");
                FRNMLMFormDriver.click(f, "OK");
                // Checked while the dialog is still open: the refused amount left the sales
                // unchanged.
                Assert.Equal(1000, alice.person.sales);
                FRNMLMFormDriver.setText(f, "salesTextBox", "2000");
                ((CheckBox)FRNMLMFormDriver.find(f, "flaggedCheckBox")).Checked = true;
                FRNMLMFormDriver.setText(f, "cityTextBox", "Springfield");
                FRNMLMFormDriver.setText(f, "phoneTextBox", "555-0100");
                FRNMLMFormDriver.setText(f, "emailTextBox", "alice@example.org");
                FRNMLMFormDriver.click(f, "OK");
            }, FRNMLMFormDriver.answer("OK"));
            driver.run(delegate() { FRNMLMFormDriver.raise(alice, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0)); });

            // captions[1] is the second window, the refusal box.
            Assert.Equal("Member", driver.captions[1]);
            Assert.Equal(2000, alice.person.sales);
            Assert.True(alice.person.isFlagged);
            // 305 is Alice's 2000 at 10% plus Bob's 80 plus Carol's 25.
            Assert.Equal(305, FRNMLMFormDriver.root(form).downLine, 2);
            // The tooltip text is read from the control's private ToolTip field _tp.
            string tip = FRNMLMFormDriver.toolTip(alice);
            Assert.Contains("City: Springfield", tip);
            Assert.Contains("Phone: 555-0100", tip);
            Assert.Contains("Email: alice@example.org", tip);
        }

        [Fact]
        public void deleteMovesTheMembersBelowUpAndDeleteAllEmptiesTheDownLine()
        {
            FRNMLMMainForm form = plan();

            // One run holds both deletes: the first confirmation is answered No and keeps Alice,
            // the second Yes removes her.
            FRNMLMFormDriver driver = new FRNMLMFormDriver(FRNMLMFormDriver.answer("No"), FRNMLMFormDriver.answer("Yes"));
            driver.run(delegate()
            {
                FRNMLMFormDriver.contextMenu(FRNMLMFormDriver.member(form, "Alice"), "Delete");
                FRNMLMFormDriver.contextMenu(FRNMLMFormDriver.member(form, "Alice"), "Delete");
            });
            Assert.Null(FRNMLMFormDriver.member(form, "Alice"));
            // Carol moves up into Alice's place, under the root at level 1.
            Assert.Same(FRNMLMFormDriver.root(form), person(form, "Carol").father);
            Assert.Equal(1, person(form, "Carol").level);
            Assert.Equal(105, FRNMLMFormDriver.root(form).downLine, 2);

            driver = new FRNMLMFormDriver(FRNMLMFormDriver.answer("Yes"));
            // Delete all members from the root, confirmed once, leaves only the root control and a
            // downline of 0.
            driver.run(delegate() { FRNMLMFormDriver.contextMenu(FRNMLMFormDriver.member(form, "New Member"), "Delete all members"); });
            Assert.Single(FRNMLMFormDriver.memberCntrls(form));
            Assert.Equal(0, FRNMLMFormDriver.root(form).downLine);
        }

        [Fact]
        public void cutAndPasteMoveMembersAndPasteRefusesMoreThanTheLevels()
        {
            FRNMLMMainForm form = plan();
            // Dave under Carol is on level 3: 300 at 2.5% adds 7.5, so 205 becomes 212.5.
            FRNMLMFormDriver.insertMember(form, "Carol", "Dave", "300", "");
            Assert.Equal(212.5, FRNMLMFormDriver.root(form).downLine, 2);

            // Cut opens no window, so no driver runs; Carol goes out of the tree with Dave below
            // her.
            FRNMLMFormDriver.contextMenu(FRNMLMFormDriver.member(form, "Carol"), "Cut");
            Assert.Null(FRNMLMFormDriver.member(form, "Carol"));
            Assert.Null(FRNMLMFormDriver.member(form, "Dave"));
            // 180 is 212.5 less Carol's 25 and Dave's 7.5.
            Assert.Equal(180, FRNMLMFormDriver.root(form).downLine, 2);

            // Under Bob on level 1, Carol lands on 2 and Dave on 3 at the same percentages, so the
            // downline is back to 212.5.
            FRNMLMFormDriver.contextMenu(FRNMLMFormDriver.member(form, "Bob"), "Paste");
            Assert.Same(person(form, "Bob"), person(form, "Carol").father);
            Assert.Equal(3, person(form, "Dave").level);
            Assert.Equal(212.5, FRNMLMFormDriver.root(form).downLine, 2);

            // Bob with Carol and Dave below is three levels deep: not under Alice of level 1
            FRNMLMFormDriver.contextMenu(FRNMLMFormDriver.member(form, "Bob"), "Cut");
            FRNMLMFormDriver driver = new FRNMLMFormDriver(FRNMLMFormDriver.answer("OK"));
            driver.run(delegate() { FRNMLMFormDriver.contextMenu(FRNMLMFormDriver.member(form, "Alice"), "Paste"); });
            Assert.Equal("Paste Error", driver.captions[0]);
            // After the refusal Bob is still cut and out of the tree.
            Assert.Null(FRNMLMFormDriver.member(form, "Bob"));

            // Pasted under the root instead, Bob returns to level 1 with both below him, and the
            // total is 212.5 again.
            FRNMLMFormDriver.contextMenu(FRNMLMFormDriver.member(form, "New Member"), "Paste");
            Assert.Equal(212.5, FRNMLMFormDriver.root(form).downLine, 2);

            // Cut all members on Bob takes the members below him, Carol with Dave.
            FRNMLMFormDriver.contextMenu(FRNMLMFormDriver.member(form, "Bob"), "Cut all members");
            Assert.Null(FRNMLMFormDriver.member(form, "Carol"));
            // Under Alice on level 1, Carol lands on 2 and Dave on 3, which fits the three levels.
            FRNMLMFormDriver.contextMenu(FRNMLMFormDriver.member(form, "Alice"), "Paste");
            Assert.Same(person(form, "Alice"), person(form, "Carol").father);
            Assert.Equal(3, person(form, "Dave").level);
        }

        [Fact]
        public void aMemberPastedToAnotherLevelFollowsThatLevel()
        {
            FRNMLMMainForm form = plan();
            // Carol is moved from under Alice to under the root, so from level 2 to level 1.
            FRNMLMFormDriver.contextMenu(FRNMLMFormDriver.member(form, "Carol"), "Cut");
            FRNMLMFormDriver.contextMenu(FRNMLMFormDriver.member(form, "New Member"), "Paste");
            Assert.Equal(1, person(form, "Carol").level);

            // getLevelAt(1) is the level Carol now sits on; its 20% reaches its members: 1000, 800
            // and 500 at 20% give 200 + 160 + 100 = 460.
            FRNMLMFormDriver.model(form).getLevelAt(1).percentageStr = "20";
            Assert.Equal(20f, person(form, "Carol").percentage);
            Assert.Equal(460, FRNMLMFormDriver.root(form).downLine, 2);
        }
    }
}
