/*
 * Runs the draw end to end through the main form and the schema singletons, and checks what each
 * round leaves behind: the winners on the item, the Goal and Log rows, the Results list and the
 * cache.tmp file. Each test adds names with AddNames, then either drives rounds with DrawRound on
 * a LuckyDrawMainForm or calls BeginLucky and the item methods directly. The default scheme holds
 * three items with 3, 2 and 1 places, six winners in all, and several counts below rest on that.
 * SchemaManager.Instance and Global.CurSchema are shared state, so later asserts see what earlier
 * calls in the same test changed.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Obremex.CommonLib.Util;
using Obremex.LuckyDraw;
using Obremex.LuckyDraw.Enumeration;
using Obremex.LuckyDraw.Model;
using Xunit;

namespace LuckyDraw.Tests
{
    public class DrawRoundTests : TestBase
    {
        [Fact]
        public void Rounds_draw_every_prize_in_turn_and_store_the_winners()
        {
            // Ten names are enough entrants for all six places, so no round is refused for lack of
            // people.
            AddNames(10);
            LuckyDrawMainForm form = new LuckyDrawMainForm();

            LuckyItem li = DrawRound(form);
            // The first round takes the first item in the list, which has three places.
            Assert.Equal("三等奖", li.Title.Caption);
            Assert.Equal(3, li.DidCount);
            // The names shown on screen must be exactly the ones stored with Luckyed status for
            // that item, in the same order.
            List<string> shown = li.GetShowNames().Select(g => g.ShowNumber).ToList();
            Assert.Equal(shown, BLL_Luckyed("三等奖"));
            // One finished round gives one entry in Results and one Log row per winner.
            Assert.Single(SchemaManager.Instance.Results);
            Assert.Equal(3, Rows("select * from Log").Count);
            // The cache file is rewritten after the round, so it already holds the first winner.
            Assert.Contains(shown[0], File.ReadAllText(Path.Combine(Bin, "cache.tmp")));

            // Each further round moves to the next item in list order.
            Assert.Equal("二等奖", DrawRound(form).Title.Caption);
            Assert.Equal("一等奖", DrawRound(form).Title.Caption);

            List<string> all = Rows("select ShowNumber from Goal").Select(h => (string)h["ShowNumber"]).ToList();
            // Three, two and one places give six Goal rows, and with repeats off no name may
            // appear twice.
            Assert.Equal(6, all.Count);
            Assert.Equal(6, all.Distinct().Count());
            // Once the last item is drawn the schema counts as over and the saved cache agrees, so
            // another Space only brings up the single all-done message.
            Assert.True(SchemaManager.Instance.IsOver());
            Assert.False(SchemaManager.Instance.HasNextLuckyItem());
            string cache = File.ReadAllText(Path.Combine(Bin, "cache.tmp"));
            Assert.True(SchemaManager.Instance.CacheIsOver(Newtonsoft.Json.JsonConvert.DeserializeObject<Cache>(cache)));
            Assert.Equal(new[] { "所有项目已经完成抽奖。" }, CloseDialogs(() => Space(form)));
        }

        /// <summary>
        /// Reads one item's winners back through the BLL layer with the Luckyed status list and -1,
        /// keeping only ShowNumber so the result can be compared with the screen.
        /// </summary>
        private static List<string> BLL_Luckyed(string item)
        {
            return Obremex.LuckyDraw.BLL.Goal.query(item, Goal.get_list_status(GoalStatus.Luckyed), -1).Select(g => g.ShowNumber).ToList();
        }

        [Fact]
        public void Too_few_entrants_stops_the_prize_with_a_message()
        {
            // Two names are fewer than the first item's three places, so the draw must stop before
            // any round starts.
            AddNames(2);
            LuckyDrawMainForm form = new LuckyDrawMainForm();
            List<string> texts = CloseDialogs(() => Space(form));
            Assert.Single(texts);
            Assert.StartsWith("还有3个三等奖，但是只有0个参与人员", texts[0]);
            // The refusal leaves no current item.
            Assert.Null(Global.CurSchema.CurrentLuckyItem);
        }

        [Fact]
        public void Quotas_are_refused_while_the_program_is_a_trial()
        {
            // While the program runs as a trial, prepare_goals rejects per-group quotas, so a
            // single quota on the second item makes the whole preparation fail.
            AddNames(10);
            SchemaManager.Instance.BeginLucky();
            Global.CurSchema.LuckyItems[1].Quotas = new List<LuckyQuota>() { new LuckyQuota() { GroupName = "默认分组", Count = 1 } };
            Assert.False(Global.CurSchema.prepare_goals());
        }

        [Fact]
        public void Allowing_repeats_lets_a_winner_win_again()
        {
            // The first item uses up all three names, so only the repeat flag on the two later
            // items lets them prepare winners at all.
            AddNames(3);
            SchemaManager.Instance.BeginLucky();
            Global.CurSchema.LuckyItems[1].IsAllowRepeatGoal = true;
            Global.CurSchema.LuckyItems[2].IsAllowRepeatGoal = true;
            // 三等奖 takes all three; the other two may draw from the same three.
            Assert.True(Global.CurSchema.prepare_goals());
            // The second item still prepares its full two places, drawn from names that have
            // already won.
            Assert.Equal(2, Global.CurSchema.LuckyItems[1].PrepareCount);
        }

        [Fact]
        public void A_restart_resumes_the_results_and_goes_on_with_the_next_prize()
        {
            AddNames(10);
            LuckyDrawMainForm form = new LuckyDrawMainForm();
            DrawRound(form);
            string cache = File.ReadAllText(Path.Combine(Bin, "cache.tmp"));
            // After one of three items the saved cache is not over, which is what lets a restart
            // pick up where the draw stopped.
            Assert.False(SchemaManager.Instance.CacheIsOver(Newtonsoft.Json.JsonConvert.DeserializeObject<Cache>(cache)));

            // Results is cleared first to prove that ReLoad rebuilds it from storage rather than
            // keeping the old list.
            SchemaManager.Instance.Results.Clear();
            SchemaManager.Instance.ReLoad();
            Assert.Single(SchemaManager.Instance.Results);
            Assert.Equal(3, SchemaManager.Instance.Results[0].LuckyMans.Count);
            // A fresh form resumes at the second item instead of drawing the first item again.
            Assert.Equal("二等奖", DrawRound(new LuckyDrawMainForm()).Title.Caption);
        }

        [Fact]
        public void Cancelled_winners_stay_out_of_the_results_after_a_restart()
        {
            AddNames(10);
            LuckyDrawMainForm form = new LuckyDrawMainForm();
            DrawRound(form);
            // The private cancel handler is invoked by reflection, as the menu would invoke it,
            // and withdraws the batch just drawn.
            Call(form, "cancelToolStripMenuItem_Click", null, null);

            SchemaManager.Instance.Results.Clear();
            SchemaManager.Instance.ReLoad();
            // ReLoad does not bring back cancelled winners, so the results list stays empty.
            Assert.Empty(SchemaManager.Instance.Results);
        }

        [Fact]
        public void Cancelled_places_are_redrawn_in_append_mode()
        {
            AddNames(10);
            LuckyDrawMainForm form = new LuckyDrawMainForm();
            LuckyItem li = DrawRound(form);
            // The latest batch is read before cancelling so that its places and names can be
            // compared with the redraw.
            List<Goal> old = Obremex.LuckyDraw.BLL.Goal.query_lastest_batch(li.Number);

            Call(form, "cancelToolStripMenuItem_Click", null, null);
            // Cancelling all three winners leaves three places open and the item not over.
            Assert.Equal(3, li.CancelCount);
            Assert.Empty(SchemaManager.Instance.Results);
            Assert.False(li.IsOver);

            // Append mode redraws only the cancelled places of the same item, which is why
            // DrawRound returns the very same object.
            Call(form, "appendToolStripMenuItem_Click", null, null);
            Assert.True(li.IsAppendMode);
            Assert.Same(li, DrawRound(form));

            // After the redraw, append mode ends and no cancelled places remain.
            Assert.False(li.IsAppendMode);
            Assert.Equal(0, li.CancelCount);
            List<Goal> now = Obremex.LuckyDraw.BLL.Goal.query(li.Number, Goal.get_list_status(GoalStatus.Luckyed), -1);
            // The new winners fill the same Index slots as the old ones, yet none of the old names
            // comes back.
            Assert.Equal(old.Select(g => g.Index), now.Select(g => g.Index));
            Assert.Empty(now.Select(g => g.ShowNumber).Intersect(old.Select(g => g.ShowNumber)));
            Assert.Equal(3, SchemaManager.Instance.Results[0].LuckyMans.Count);
            // The JSON cache now holds the new names and no longer holds the old ones.
            string cache = File.ReadAllText(Path.Combine(Bin, "cache.tmp"));
            Assert.Contains("\"ShowNumber\":\"" + now[0].ShowNumber + "\"", cache);
            Assert.DoesNotContain("\"ShowNumber\":\"" + old[0].ShowNumber + "\"", cache);
            List<string> logs = Rows("select Content from Log").Select(h => (string)h["Content"]).ToList();
            // Each replacement is logged as the item caption, the old name and the new name, in
            // the format checked here.
            Assert.Contains(string.Format("三等奖【{0}】--->【{1}】", old[0].ShowNumber, now[0].ShowNumber), logs);
        }

        [Fact]
        public void Winners_reach_the_printer_when_printing_is_on()
        {
            AddNames(10);
            // Printing is switched on through the Setting table, and the old print.txt is deleted
            // so the file holds only this round.
            SqlLiteHelper.Instance.executeNonQuery("update Setting set Value = '1' where Name = 'COMMON_PRINT_ENABLE'");
            File.Delete(Path.Combine(Bin, "print.txt"));
            LuckyItem li = DrawRound(new LuckyDrawMainForm());
            // Run is called directly so the printing is finished before the file is read.
            PrintManager.Instance.Run();
            string printed = File.ReadAllText(Path.Combine(Bin, "print.txt"));
            // The printed text opens with the item caption and contains every winner.
            Assert.StartsWith("三等奖", printed);
            Assert.All(li.Luckys, g => Assert.Contains(g.ShowNumber, printed));
        }

        [Fact]
        public void Pre_draw_is_refused_when_it_yields_fewer_than_the_places_left()
        {
            // With four names the first item's three places can be filled, but the second item's
            // two cannot, and pre_generate_goal_names then returns false.
            AddNames(4);
            SchemaManager.Instance.BeginLucky();
            Assert.True(Global.CurSchema.LuckyItems[0].pre_generate_goal_names());
            Assert.False(Global.CurSchema.LuckyItems[1].pre_generate_goal_names());
        }

        [Fact]
        public void Over_and_next_follow_the_item_list()
        {
            // With no item drawn yet, the schema is not over and has a next item; making the last
            // item current flips both answers.
            SchemaManager.Instance.BeginLucky();
            Assert.False(SchemaManager.Instance.IsOver());
            Assert.True(SchemaManager.Instance.HasNextLuckyItem());
            Global.CurSchema.CurrentLuckyItem = Global.CurSchema.LuckyItems[2];
            Assert.True(SchemaManager.Instance.IsOver());
            Assert.False(SchemaManager.Instance.HasNextLuckyItem());
        }
    }
}
