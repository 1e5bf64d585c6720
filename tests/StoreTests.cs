/*
 * Exercises the entrant store through LuckyName and SchemaManager against the fresh database that
 * the TestBase constructor builds. The tests cover adding, querying, updating and removing
 * entrants, show-order lookups and their cache, winner-aware counts and random draws with id and
 * group filters, a save that fails partway, and a spreadsheet export followed by a re-import. Most
 * entrants come from AddNames, which stores them in group 1 as N1, N2 and so on. Winners and
 * groups are planted with raw SQL into Goal and NameGroup, and every expected count is worked out
 * from those rows.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using NPOI.SS.UserModel;
using Obremex.CommonLib.Util;
using Obremex.LuckyDraw;
using Obremex.LuckyDraw.BLL;
using Obremex.LuckyDraw.Model;
using Xunit;

namespace LuckyDraw.Tests
{
    public class StoreTests : TestBase
    {
        [Fact]
        public void The_entrant_store_adds_finds_changes_and_removes()
        {
            // The key's apostrophe and the non-ASCII second column go in here and come back
            // unchanged through query and update below.
            Assert.True(LuckyName.add(new Number() { GroupId = 2, Col1 = "O'Neil", Col2 = "欧尼尔" }));
            Assert.True(LuckyName.batch_add(new List<Number>() { new Number() { GroupId = 1, Col1 = "K1" }, new Number() { GroupId = 1, Col1 = "K2" } }));
            // The count spans both groups: one entrant in group 2 plus two in group 1.
            Assert.Equal(3, LuckyName.get_all_count());

            Number oneil = LuckyName.query("O'Neil");
            Assert.Equal("欧尼尔", oneil.Col2);
            // IsExistRepeat matches key and group together, so the same key in group 1 is not a
            // repeat.
            Assert.True(LuckyName.IsExistRepeat("O'Neil", 2));
            Assert.False(LuckyName.IsExistRepeat("O'Neil", 1));

            oneil.Col2 = "改名";
            Assert.True(LuckyName.update(oneil));
            Assert.Equal("改名", LuckyName.query("O'Neil").Col2);

            ProgressInfo pi = new ProgressInfo();
            // Group -1 returns every group, and "Col1" sorts by key, so O'Neil comes after K1 and
            // K2.
            List<Number> all = LuckyName.query(pi, -1, "Col1");
            Assert.Equal(new[] { "K1", "K2", "O'Neil" }, all.Select(n => n.Col1));
            // Max is the row count, 3, while Cur ends at the last zero-based index, 2.
            Assert.Equal(3, pi.Max);
            Assert.Equal(2, pi.Cur);
            Assert.Equal(2, LuckyName.query(new ProgressInfo(), 1).Count);

            // all[0] is K1 from the sorted list, so deleting it by Id leaves nothing for a lookup
            // by its key.
            Assert.True(LuckyName.delete(all[0].Id));
            Assert.Null(LuckyName.query("K1"));
            // clear(1) leaves only the group 2 entrant, and clear(-1) then empties every group.
            Assert.True(LuckyName.clear(1));
            Assert.Equal(1, LuckyName.get_all_count());
            Assert.True(LuckyName.clear(-1));
            Assert.Equal(0, LuckyName.get_all_count());
        }

        [Fact]
        public void Show_order_lookups_are_cached_until_cleared_and_span_groups_for_no_group()
        {
            List<Number> names = AddNames(3);
            // Sorting by Id gives N1, N2 and N3, so they get show orders 10, 11 and 12.
            List<Number> stored = LuckyName.query(new ProgressInfo(), -1, "Id");
            for (int i = 0; i < stored.Count; i++)
            {
                stored[i].ShowOrder = 10 + i;
            }
            Assert.True(LuckyName.BatchSetShowOrder(stored));

            // With a group and a show order, group 1 finds N2 at 11, group 0 finds N3 at 12 across
            // all groups, and group 2 has nobody.
            Assert.Equal("N2", LuckyName.query(1, 11).Col1);
            Assert.Equal("N3", LuckyName.query(0, 12).Col1);
            Assert.Null(LuckyName.query(2, 11));

            stored[1].ShowOrder = 20;
            LuckyName.BatchSetShowOrder(stored);
            // N2 now has order 20 in the database, yet the cached lookup for 11 still returns it
            // until ClearNumberCache drops the cache.
            Assert.Equal("N2", LuckyName.query(1, 11).Col1);
            LuckyName.ClearNumberCache();
            Assert.Null(LuckyName.query(1, 11));
        }

        [Fact]
        public void A_null_show_order_reads_as_zero()
        {
            AddNames(1);
            // Rows reads the raw table, where a newly saved entrant's ShowOrder column is still
            // null.
            Hashtable ht = Rows("select * from Number")[0];
            Assert.Null(ht["ShowOrder"]);
            Assert.Equal(0, LuckyName.Hash2Model(ht).ShowOrder);
        }

        [Fact]
        public void Counts_and_random_draws_leave_out_winners()
        {
            AddNames(5);
            List<Number> all = LuckyName.query(new ProgressInfo(), -1, "Id");
            // Two winner rows point at the first two entrants through col3: the first has
            // IsPrepare 0 and Status 1, the second has IsPrepare 1 and Status 5.
            SqlLiteHelper.Instance.executeNonQuery("insert into Goal (LuckyItemNumber, col3, IsPrepare, Status) values ('x', @p0, 0, 1), ('x', @p1, 1, 5)", all[0].Id, all[1].Id);

            // With true, both rows count as winners, so 5 - 2 = 3; with false, only all[0]'s row
            // counts, leaving 4.
            Assert.Equal(3, LuckyName.get_nogoal_count(true));
            Assert.Equal(4, LuckyName.get_nogoal_count(false));

            Assert.Equal(3, LuckyName.query_random(10, false, true).Count);
            // The same flag drives query_random, so all[0] never appears in the draw made with
            // false.
            List<int> drawn = LuckyName.query_random(10, false, false).Select(n => n.Id).ToList();
            Assert.Equal(4, drawn.Count);
            Assert.DoesNotContain(all[0].Id, drawn);
            // A true first flag lets winners back in and gives all 5, while the first argument
            // caps the draw at 2.
            Assert.Equal(5, LuckyName.query_random(10, true, true).Count);
            Assert.Equal(2, LuckyName.query_random(2, true, true).Count);
        }

        [Fact]
        public void Random_draws_apply_the_shipped_id_and_group_filters()
        {
            AddNames(4);
            LuckyName.add(new Number() { GroupId = 2, Col1 = "G2" });
            SqlLiteHelper.Instance.executeNonQuery("insert into NameGroup (Id, Name) values (2, '二组')");
            // Sorted by Id, all holds N1 to N4 and then G2.
            List<Number> all = LuckyName.query(new ProgressInfo(), -1, "Id");

            string ids = all[0].Id + "," + all[1].Id;
            // The fourth argument leaves out the listed ids, giving 5 - 2 = 3; the fifth keeps
            // only those ids, giving 2.
            Assert.Equal(3, LuckyName.query_random(10, false, true, ids).Count);
            Assert.Equal(2, LuckyName.query_random(10, false, true, "", ids).Count);
            // The sixth argument picks entrants by the group name stored in NameGroup.
            Assert.Equal(new[] { "G2" }, LuckyName.query_random(10, false, true, "", "", "二组").Select(n => n.Col1));

            // The doubled quote stores the name Tom's组, and the draw by that name below still
            // finds G3.
            SqlLiteHelper.Instance.executeNonQuery("insert into NameGroup (Id, Name) values (3, 'Tom''s组')");
            LuckyName.add(new Number() { GroupId = 3, Col1 = "G3" });
            Assert.Equal(new[] { "G3" }, LuckyName.query_random(10, false, true, "", "", "Tom's组").Select(n => n.Col1));
        }

        [Fact]
        public void Saving_names_stops_at_the_first_failure()
        {
            // The trigger aborts any insert whose key is bad, so the second of the three saves
            // fails.
            SqlLiteHelper.Instance.executeNonQuery("create trigger refuse before insert on Number when new.Col1 = 'bad' begin select raise(abort, 'refused'); end");
            List<Number> names = new[] { "a", "bad", "c" }.Select(k => new Number() { GroupId = 1, Col1 = k }).ToList();
            Assert.False(SchemaManager.Instance.SaveNames(names));
            // a stays stored and c is never written: SaveNames returns false without undoing the
            // earlier insert.
            Assert.Equal(new[] { "a" }, LuckyName.query(new ProgressInfo()).Select(n => n.Col1));
        }

        [Theory]
        [InlineData("names.xlsx", typeof(NPOI.XSSF.UserModel.XSSFWorkbook))]
        [InlineData("names.xls", typeof(NPOI.HSSF.UserModel.HSSFWorkbook))]
        public void Exported_names_open_again_and_import_into_a_new_store(string file, System.Type format)
        {
            AddNames(3);
            string path = Path.Combine(Path.GetTempPath(), file);
            // The file extension decides the workbook format, which the theory's type argument
            // checks.
            Assert.True(SchemaManager.Instance.SaveNamesForFile(path, LuckyName.query(new ProgressInfo())));

            using (FileStream fs = File.OpenRead(path))
            {
                IWorkbook book = WorkbookFactory.Create(fs);
                Assert.IsType(format, book);
                ISheet sheet = book.GetSheetAt(0);
                Assert.Equal(new[] { "驾驶证号码", "号码", "姓名", "部门" }, sheet.GetRow(0).Cells.Select(c => c.StringCellValue));
                // Both the first and second columns carry the key, followed by the name and the
                // department.
                Assert.Equal(new[] { "N1", "N1", "名字1", "部门" }, sheet.GetRow(1).Cells.Select(c => c.StringCellValue));
                // LastRowNum is zero-based, so 3 means the header plus three entrants.
                Assert.Equal(3, sheet.LastRowNum);
            }

            LuckyDrawMainForm form = new LuckyDrawMainForm();
            // While the same keys are still stored, the import adds nothing and returns 0; after
            // clear it adds all 3 and restores their names.
            Assert.Equal(0, form.import_names(path));
            LuckyName.clear(-1);
            Assert.Equal(3, form.import_names(path));
            Assert.Equal("名字2", LuckyName.query("N2").Col2);
        }
    }
}
