/*
 * Check the step list of the status window: added items are counted, and each step marks the
 * current item done or error and the next one as in work. The progress bar follows the steps or a
 * separate sub-progress, and the close box appears after Finish.
 */
using System.Linq;
using System.Windows.Forms;
using AcObjectExtensions.StatusDialog;
using Xunit;

namespace PID_SetRasterLocation.Tests
{
    public class StatusWindowTests
    {
        [Fact]
        public void StepsAreListedCountedAndMarked()
        {
            using (StatusWindow window = new StatusWindow("Status", "Tool", "Steps"))
            {
                window.Show();
                // These image keys are the icon names later used to mark each list item's state.
                Assert.Equal(new[] { "wait", "done", "error", "work" }, Host.Field<ImageList>(window, "smallIcons").Images.Keys.Cast<string>());
                window.AddItem("one");
                window.AddItem("two");
                window.AddItem("three");
                ListView list = Host.Field<ListView>(window, "lvw");
                ProgressBar bar = Host.Field<ProgressBar>(window, "prg");
                Assert.Equal("3", Host.Field<ToolStripStatusLabel>(window, "Status_Gesamt").Text);

                window.PerformStep();
                // After one step the first item is done, the second in work and the third still
                // waiting.
                Assert.Equal(new[] { "done", "work", "wait" }, new[] { list.Items[0].ImageKey, list.Items[1].ImageKey, list.Items[2].ImageKey });
                Assert.Equal(1, bar.Value);

                window.InitProgress(4);
                Assert.True(Host.Field<Panel>(window, "pnl_progress").Visible);
                window.PerformProgressStep();
                window.PerformProgressStep();
                Assert.Equal(2, bar.Value);
                window.CloseProgress();
                Assert.False(Host.Field<Panel>(window, "pnl_progress").Visible);

                // An error step marks the item in work as error and moves on; it counts as
                // finished too, giving 2 finished with 1 of them an error.
                window.PerformStep(true);
                Assert.Equal("error", list.Items[1].ImageKey);
                Assert.Equal("work", list.Items[2].ImageKey);
                Assert.Equal("2", Host.Field<ToolStripStatusLabel>(window, "Status_Finished").Text);
                Assert.Equal("1", Host.Field<ToolStripStatusLabel>(window, "Status_FinishedError").Text);

                // A step after a step bar smaller than the steps done puts the step count back.
                window.InitProgress(1);
                window.PerformStep();
                // Three steps have been performed by now, so the bar shows 3 although the last
                // InitProgress set only 1.
                Assert.Equal(3, bar.Value);

                Assert.False(window.ControlBox);
                window.Finish();
                Assert.True(window.ControlBox);
            }
        }

        [Fact]
        public void ALastStepMarksTheLastItemAgainAndMoreStepsThanItemsThrow()
        {
            using (StatusWindow window = new StatusWindow("Status", "Tool", "Steps"))
            {
                window.AddItem("only");
                window.PerformStep(true);
                Assert.Equal("error", Host.Field<ListView>(window, "lvw").Items[0].ImageKey);
                // With the only item already stepped, a further step has no item to mark and
                // throws.
                Assert.Throws<System.ArgumentOutOfRangeException>(() => window.PerformStep());
            }
        }
    }
}
