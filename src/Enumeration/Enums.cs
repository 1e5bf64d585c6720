namespace Obremex.LuckyDraw
{
    /// <summary>
    /// 奖项状态
    /// </summary>
    public enum LuckyRunStatus { None, Plan, Running, Stop }

    /// <summary>
    /// 奖项的视图类型:滚动显示或者背景展示
    /// </summary>
    public enum LIShowType { Scroll, Once }
}

namespace Obremex.LuckyDraw.Enumeration
{
    /// <summary>
    /// 中奖记录状态,Prepare为预生成的中奖名单
    /// </summary>
    public enum GoalStatus { New, Luckyed, Confirm, Cancel, Prepare = 5 }

    /// <summary>
    /// 界面线程要执行的任务
    /// </summary>
    public enum TaskAction { None, SaveResult }
}

namespace Obremex.LuckyDraw.Model
{
    /// <summary>
    /// 日志类型
    /// </summary>
    public enum LogType { Result }
}
