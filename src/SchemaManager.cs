/*
 * Runs a lucky-draw session through one shared SchemaManager. It loads a schema file, resumes from
 * or resets a JSON cache of results, picks the next prize item, and drives the draw display on a
 * worker thread. ReLoad has to come first, because it sets CurrentSchema, which most other methods
 * dereference; it then calls load_cache to resume from cache.tmp. LaunchTask starts a
 * MultiThreadManager loop that calls execute_task, which only does work while EnableRunTask is
 * true. BeginLucky, GenerateResult and CancelResult each rewrite cache.tmp through update_cache,
 * so a restart sees the latest results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Obremex.CommonLib.App;
using Obremex.LuckyDraw.Schema;
using Obremex.CommonLib.IO;
using System.IO;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Obremex.LuckyDraw.UI;
using Obremex.LuckyDraw.Model;
using Obremex.LuckyDraw.BLL;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// Opt-in serialization: only members marked JsonProperty are written, which here are Results,
    /// CurrentSchema and IsShowResult; DebugInfo, Bounds and the thread manager are left out.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class SchemaManager
    {
        #region 单例

        /// <summary>
        /// Created on the first read of Instance and then reused by every caller; GenerateResult
        /// and CancelResult reach their data through it or through Global rather than through this.
        /// </summary>
        protected static SchemaManager _Instance = null;

        public static SchemaManager Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_Instance == null)
                    _Instance = new SchemaManager();
                return _Instance;
            }
        }

        #endregion

        /// <summary>
        /// Lock object used for the Results count read in HasResult.
        /// </summary>
        private object _lockResult;
        /// <summary>
        /// Starts with an empty Results list, a thread manager with no worker yet and full-screen
        /// mode on; CurrentSchema stays null until ReLoad assigns it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SchemaManager()
        {
            _lockResult = new object();
            this.mtmExecute = new MultiThreadManager();
            this.IsFullScreen = true;
            this.Results = new List<LuckyResult>();
            this.NewResultScene = new NewResultScene();
            this.DebugInfo = "";
        }

        private string _DebugInfo;
        public string DebugInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _DebugInfo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _DebugInfo = value; }
        }

        public int RunTick;

        private List<LuckyResult> _Results;
        [JsonProperty]
        public List<LuckyResult> Results
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _Results; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _Results = value; }
        }

        public bool HasResult
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                bool val = false;
                // Results must not be null here, which the constructor ensures unless the setter
                // later assigns null.
                lock (this._lockResult)
                    val = (this.Results.Count > 0);
                return val;
            }
        }

        //执行摇号动作的线程管理器
        private MultiThreadManager mtmExecute;
        /// <summary>
        /// Gate checked at the start of every execute_task tick; LaunchTask sets it and stop clears
        /// it.
        /// </summary>
        private bool _EnableRunTask = false;
        public bool EnableRunTask
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _EnableRunTask; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _EnableRunTask = value; }
        }

        /// <summary>
        /// Registers execute_task as a worker only when the manager has no thread yet, so calling
        /// LaunchTask again just turns EnableRunTask back on instead of adding a second worker; the
        /// control is handed to the worker as its callback parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LaunchTask(Control control)
        {
            if (this.mtmExecute.GetThreadCount() == 0)
            {
                string s = Obremex.CommonLib.App.Global.config.getValue("SchemaRunRefresh");
                int RunRefresh = string.IsNullOrEmpty(s) ? 10000 : int.Parse(s);
                RunRefresh = 1;
                mtmExecute.UseSingleThread = true;
                mtmExecute.ChangeSleepTimeOut(RunRefresh);
                mtmExecute.AddThread(new ExecuteCallbackFunction(this.execute_task), control, 1, (EventCallbackFunction)null, null);
                mtmExecute.Start();
            }
            this.EnableRunTask = true;
        }

        /// <summary>
        /// One tick of the draw loop: returns false at once while EnableRunTask is off, otherwise
        /// recomputes the layout from the current canvas size, so a resized canvas is picked up on
        /// the next tick, then regenerates the shown names of the current item if there is one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool execute_task(object param)
        {
            try
            {
                if (!this.EnableRunTask)
                    return false;

                string s = Obremex.CommonLib.App.Global.config.getValue("ItemTick");
                int ItemTick = 1;
                // TryParse leaves 0 when the ItemTick setting is missing or not a number, and the
                // next check turns 0 into 1; e.g. "abc" gives a 1 ms sleep and "20" gives 20 ms.
                int.TryParse(s, out ItemTick);
                if (ItemTick == 0)
                    ItemTick = 1;

                int width = Manager.Instance.GetCanvasCopy().Width;
                int height = Manager.Instance.GetCanvasCopy().Height;
                this.CurrentSchema.CountLayout(width, height);

                //执行摇号 算法
                if (this.CurrentSchema.CurrentLuckyItem != null)
                    this.CurrentSchema.CurrentLuckyItem.generateNames();
                System.Threading.Thread.Sleep(ItemTick);//这里必须要sleep呀！！
                return true;
            }
            catch (Exception ex)
            {
                // An error is logged and true is still returned, the same value as a normal tick.
                Obremex.CommonLib.App.Log.OutputInfo("Schema执行摇号任务出错");
                Obremex.CommonLib.App.Log.OutputException(ex);
                return true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void clear_resource()
        {
            // Does nothing before a schema is loaded; otherwise the schema does its own cleanup.
            if (Instance.CurrentSchema != null)
            {
                this.CurrentSchema.clear_resource();
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void stop()
        {
            // Removes the worker, then clears EnableRunTask so any further execute_task call
            // returns false right away, then stops the manager.
            mtmExecute.RemoveAllThread();
            this.EnableRunTask = false;
            mtmExecute.Stop();
        }

        private Schema.Schema _CurrentSchema;
        [JsonProperty]
        public Schema.Schema CurrentSchema
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _CurrentSchema; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _CurrentSchema = value; }
        }

        //当前摇号区域是否是全屏
        private bool _IsFullScreen = true;
        public bool IsFullScreen
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IsFullScreen; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _IsFullScreen = value; }
        }

        //摇号区域大小
        private RectangleF _Bounds;
        public RectangleF Bounds
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _Bounds; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _Bounds = value; }
        }


        private bool _IsShowResult = false;
        [JsonProperty]
        public bool IsShowResult
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IsShowResult; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _IsShowResult = value; }
        }

        private NewResultScene _NewResultScene;
        public NewResultScene NewResultScene
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _NewResultScene; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _NewResultScene = value; }
        }

        //缓存处理
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void load_cache()
        {
            // The cache file sits in the start-up folder; when it exists, its JSON becomes a Cache
            // that the schema's BeginLucky uses to resume, and when it is absent nothing changes.
            // Read, parse and BeginLucky errors are logged and swallowed, so a damaged cache does
            // not stop ReLoad.
            try
            {

                string tempPath = string.Format(@"{0}\cache.tmp", Application.StartupPath);
                if (System.IO.File.Exists(tempPath))
                {
                    string content = Obremex.CommonLib.IO.File.readEntireFileContent(tempPath);
                    Cache cache = Newtonsoft.Json.JsonConvert.DeserializeObject<Cache>(content);
                    this.CurrentSchema.BeginLucky(cache);
                }
            }
            catch (Exception ex)
            {
                Obremex.CommonLib.App.Log.OutputException(ex);
            }
        }

        #region 接口
        /// <summary>
        /// Loads the named schema from the TempConfig folder under the start-up path, creating it
        /// from 模板.xml when it is missing; name data is reloaded before the schema file is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReLoad(string SchemaName = "系统默认.xml")
        {
            NameManager.Reload();
            string path = string.Format(@"{0}\TempConfig\{1}", Application.StartupPath, SchemaName);
            if (!System.IO.File.Exists(path))
            {
                //从模板目录复制过来
                string path2 = string.Format(@"{0}\TempConfig\{1}", Application.StartupPath, "模板.xml");
                if (System.IO.File.Exists(path2))
                {
                    // This copy only runs when the target file is absent; if the template is
                    // missing too, LoadFromXml is given a path that does not exist.
                    System.IO.File.Copy(path2, path, true);
                }
            }

            this.CurrentSchema = Schema.Schema.LoadFromXml(path);
            // The failed load has already been assigned, so after this return CurrentSchema is
            // null and the cache is not read.
            if (this.CurrentSchema == null)
            {
                MessageBox.Show(SchemaName + "加载失败，请检查文件格式");
                return;
            }
            this.CurrentSchema.Name = SchemaName;            //加载缓存    
            // Name and Number both end up as the file name, e.g. "系统默认.xml", replacing whatever
            // the loaded XML set.
            this.CurrentSchema.Number = SchemaName;

            load_cache();
        }

        //能否开始下一个抽奖设置
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasNextLuckyItem()
        {
            // With no current item, any configured item counts as a next one. Otherwise every item
            // is scanned from the start of the list, and the result is true when one in Plan,
            // Running or Stop status has fewer entries in Luckys than its LuckyCount; e.g.
            // LuckyCount 5 with 3 in Luckys gives true, 5 with 5 does not.
            if (this.CurrentSchema.CurrentLuckyItem == null)
                return this.CurrentSchema.LuckyItems.Count > 0;
            else
            {//从当前下一个到最后寻找第一个还有名额的
                foreach (LuckyItem li in this.CurrentSchema.LuckyItems)
                {
                    if (li.Status == LuckyRunStatus.Plan || li.Status == LuckyRunStatus.Running
                        || li.Status == LuckyRunStatus.Stop)
                    {//看看，如果是已经摇过的，则不重复摇，但是最后一次因为中将人员不足被逻辑停止掉的就不算是摇过的
                        if (li.LuckyCount > li.Luckys.Count)
                            return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Chooses and prepares the item to draw, working on Global.CurSchema. The current item is
        /// kept while its LuckyCount is above what get_last_index returns for its caption; e.g.
        /// LuckyCount 10 against 7 keeps it, 10 against 10 moves on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Next()
        {
            LuckyItem li = null;
            if (Global.CurSchema.CurrentLuckyItem != null)
            {
                int curc = BLL.Goal.get_last_index(Global.CurSchema.CurrentLuckyItem.Title.Caption);
                if (Global.CurSchema.CurrentLuckyItem.LuckyCount > curc)
                {
                    li = Global.CurSchema.CurrentLuckyItem;
                }
            }

            if (li == null)
            {
                List<LuckyItem> list = new List<LuckyItem>();
                list.AddRange(Global.CurSchema.LuckyItems);
                int cc = -1;
                foreach (LuckyItem li1 in list)
                {
                    cc = BLL.Goal.get_last_index(li1.Title.Caption);
                    // Takes the first item in list order that passes; cc == 0 also accepts an item
                    // whose LuckyCount is 0 or below, as long as get_last_index returns 0 for its
                    // caption.
                    if (li1.LuckyCount > cc || cc == 0)
                    {//找到一个还没有中奖完的情况 或者摇到了最后一个
                        li = li1;
                        break;
                    }
                }
            }

            if (li == null)
            {//没有找到！全部满额，不可以继续
                MessageBox.Show("所有项目已经完成抽奖。");
                return;
            }
            // CurLuckyCount is recomputed before that many goals are queried; when the number
            // returned differs, prepare_goals is tried, and only a false result from it blocks the
            // draw, with a message naming the shortfall.
            li.CountCurLuckyCount();
            bool can_luck = true;
            List<Model.Goal> gs = BLL.Goal.query(li.Number, Model.Goal.get_list_status(5), li.CurLuckyCount);
            if (gs.Count != li.CurLuckyCount)
            {
                if (Global.CurSchema.prepare_goals() == false)
                {
                    string s = string.Format("还有{0}个{1}，但是只有{2}个参与人员符合规则不可以抽取。\r\n程序已没有其他可以抽取的{3}人员！"
                        , li.CurLuckyCount, li.Title.Caption, NameManager.RunNameNoGoalCount, Global.CurSchema.LuckyItemUnit);
                    MessageBox.Show(s);
                    can_luck = false;
                }
                else
                    can_luck = true;
            }
            // When the draw is blocked, CurrentLuckyItem and its status are left as they were.
            if (can_luck)
            {
                Global.CurSchema.CurrentLuckyItem = li;

                // A Once item that has never been drawn (DidCount 0) waits in Plan; any other
                // choice goes straight to Running, with its show names generated before the tick
                // loop uses them.
                if (Global.CurSchema.CurrentLuckyItem.LIShowType == LIShowType.Once
                    && Global.CurSchema.CurrentLuckyItem.DidCount == 0)
                {//背景展示类型，摇号全程此项目，此时说明还没有获奖，因为一获奖就会删除，但是这个从未摇过号
                    Global.CurSchema.CurrentLuckyItem.Status = LuckyRunStatus.Plan;//等待抽奖状态
                }
                else
                {
                    Global.CurSchema.CurrentLuckyItem.Status = LuckyRunStatus.Running;
                    Global.CurSchema.CurrentLuckyItem.pre_generate_show_names();//摇号状态
                }
            }
        }

        /// <summary>
        /// Starts a fresh draw: in-memory results are cleared before the old cache file is deleted
        /// and a new one is written, so the rewritten cache holds no earlier winners; the schema
        /// then starts with no cache.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool BeginLucky()
        {
            Instance.Results.Clear();
            //先清空缓存数据            
            //清理缓存文件
            string tempPath = string.Format(@"{0}\cache.tmp", Application.StartupPath);
            if (System.IO.File.Exists(tempPath))
            {
                System.IO.File.Delete(tempPath);
            }
            update_cache();
            return this.CurrentSchema.BeginLucky(null);
        }

        /// <summary>
        /// Checks a cache against itself: true only when every item in cache.LuckyItems has at
        /// least one result with the same Number in cache.Results and every such result's item has
        /// the same DidCount. E.g. item A with DidCount 3 and a result also at 3 passes; a result
        /// at 2, or no result for A, gives false; an empty item list gives true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CacheIsOver(Cache cache)
        {
            //根据缓存数据和当前要摇号的数据，确定当前摇号数量 总数没有意义，因为可以增加
            foreach (LuckyItem li in cache.LuckyItems)
            {
                bool find = false;
                foreach (LuckyResult lr in cache.Results)
                {
                    if (li.Number == lr.LuckyItem.Number)
                    {//找到了之前一样的摇号项目
                        find = true;
                        if (li.DidCount != lr.LuckyItem.DidCount)
                            return false;//那么已经摇的个数要相等
                    }
                }

                if (!find)
                    return false;//没有找到之前一样的摇号，则说明两个方案是不一样的
            }
            return true;
        }

        /// <summary>
        /// With no current item, true only for an empty list; otherwise true when no item follows
        /// the one whose Number matches the current item. E.g. for items A, B, C, current B returns
        /// false as soon as C is reached, and current C returns true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsOver()
        {
            if (this.CurrentSchema.CurrentLuckyItem == null)
            {
                return this.CurrentSchema.LuckyItems.Count == 0;
            }
            else
            {
                bool IsBeginFind = false;
                foreach (LuckyItem li in this.CurrentSchema.LuckyItems)
                {
                    if (IsBeginFind)
                    {
                        return false;
                    }
                    if (li.Number == this.CurrentSchema.CurrentLuckyItem.Number)
                    {
                        IsBeginFind = true;
                    }
                }
                return true;
            }
        }

        //将摇号结果和摇号项目写入缓存文件
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void update_cache()
        {
            // The cache holds the same list objects as Results and the schema's LuckyItems, so it
            // captures their state at the moment of serialization; the whole file is rewritten
            // each time with the system default encoding.
            Cache cache = new Cache();
            cache.Results = this.Results;
            cache.LuckyItems = this.CurrentSchema.LuckyItems;
            string content = Newtonsoft.Json.JsonConvert.SerializeObject(cache);
            string filePath = string.Format(@"{0}\cache.tmp", Application.StartupPath);
            Obremex.CommonLib.IO.File.WriteFileContent(filePath, content, Encoding.Default, false);
        }

        //生成摇号结果 2015-6-5修改为每次抽奖结束都写日志
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GenerateResult(LuckyResult result)
        {
            // A result whose item Number already has an entry is merged into the latest such entry
            // by appending its winners; otherwise it is added as a new entry. The cache is
            // rewritten before the log lines, one per winner in the form "caption ShowNumber", are
            // written in a single batch.
            bool find = false;
            //检查有没有生成过
            for (int i = Instance.Results.Count - 1; i >= 0; i--)
            {
                LuckyResult lr = Instance.Results[i];
                if (lr.LuckyItem.Number == result.LuckyItem.Number)
                {
                    find = true;
                    lr.AddLuckyNames(result.LuckyMans);//加到后面，不清空
                    break;
                }
            }

            if (!find)
                Instance.Results.Add(result);

            update_cache();

            List<string> list = new List<string>();
            foreach (Model.Goal n in result.LuckyMans)
            {
                string s = string.Format("{0} {1}", result.LuckyItem.Title.Caption, n.ShowNumber);
                list.Add(s);
            }
            Obremex.LuckyDraw.BLL.Log.batch_add(LogType.Result, list);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CancelResult(LuckyItem li, List<Model.Goal> mans)
        {
            // The results are rebuilt before the cache is written, so a restart does not bring
            // the cancelled winners back; the li and mans arguments are not used.
            Global.CurSchema.ResetResult(true);
            update_cache();
            return true;
        }

        /// <summary>
        /// Adds names in order and returns false at the first one LuckyName.add rejects; names
        /// added before it stay added, and an empty list returns true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SaveNames(List<Number> names)
        {
            foreach (Number n in names)
            {
                if (LuckyName.add(n) == false)
                    return false;
            }

            return true;
        }



        //将名单转换为以前的格式写出到指定的文件中
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SaveNamesForFile(String filepath, List<Number> names)
        {
            //先合成一个与导入时一样的datatable里面所有都是名字字符串，再进行输出
            /*备注：
             * 号码	名称1 名称2	名称3	名称4	名称5	名称6	名称7	名称8	名称9	名称10
             */
            DataTable dt = new DataTable();

            // Column 0 holds the key, followed by one column per extend column header, so ColCount
            // is ColumnHeaderCount + 1; ColumnHeaderCount must not exceed the number of
            // ExtendColumns or the indexer throws.
            dt.Columns.Add("驾驶证号码");
            for (int i = 0; i < this.CurrentSchema.ColumnHeaderCount; i++)
            {
                ExtendColumn col = this.CurrentSchema.ColumnHeaders.ExtendColumns[i];
                dt.Columns.Add(col.Name);
            }
            int ColCount = dt.Columns.Count;

            for (int i = 0; i < names.Count; i++)
            {
                Number n = names[i];
                DataRow dr = dt.NewRow();
                // Only fields for existing columns are copied; e.g. ColumnHeaderCount 3 gives
                // ColCount 4 and fills KeyValue, Col1, Col2 and Col3. There are only ten Col
                // fields, so any column past index 10 stays empty.
                dr[0] = n.KeyValue;
                if (ColCount > 1)
                    dr[1] = n.Col1;
                if (ColCount > 2)
                    dr[2] = n.Col2;
                if (ColCount > 3)
                    dr[3] = n.Col3;
                if (ColCount > 4)
                    dr[4] = n.Col4;
                if (ColCount > 5)
                    dr[5] = n.Col5;
                if (ColCount > 6)
                    dr[6] = n.Col6;
                if (ColCount > 7)
                    dr[7] = n.Col7;
                if (ColCount > 8)
                    dr[8] = n.Col8;
                if (ColCount > 9)
                    dr[9] = n.Col9;
                if (ColCount > 10)
                    dr[10] = n.Col10;
                dt.Rows.Add(dr);
            }
            // Only an extension equal to ".xlsx", as returned by getExtName, writes the newer
            // workbook format; any other, including ".xls", goes through Save03File.
            string extName = Obremex.CommonLib.IO.Path.getExtName(filepath);
            if (extName == ".xlsx")
            {
                return Obremex.CommonLib.Util.ExcelIOHelper.Instance.Save07File(filepath, dt, 0);
            }
            else
            {
                return Obremex.CommonLib.Util.ExcelIOHelper.Instance.Save03File(filepath, dt, 0);
            }
        }
        #endregion
    }
    /// <summary>
    /// Shape of the cache.tmp JSON; without an opt-in attribute, Newtonsoft writes both public
    /// properties. update_cache fills it with the live lists, while load_cache gets a separate
    /// deserialized copy.
    /// </summary>
    public class Cache
    {
        private List<LuckyResult> _Results;
        public List<LuckyResult> Results
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _Results; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _Results = value; }
        }

        private List<LuckyItem> _LuckyItems;
        public List<LuckyItem> LuckyItems
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _LuckyItems; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _LuckyItems = value; }
        }
    }
}
