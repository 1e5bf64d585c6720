/*
 * Holds process-wide flags and forwards CurSchema and UIController to the SchemaManager and
 * UI.Manager singletons. Both are read on each access, so they follow whichever schema or
 * controller is current.
 */
using System;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// 全局对象
    /// </summary>
    public class Global
    {
        public static Global Instance = new Global();

        public static bool IsDebugMode = false;

        public DateTime gDateTime;
        public bool gTestFlag;

        /// <summary>
        /// 当前方案
        /// </summary>
        public static Schema.Schema CurSchema
        {
            get { return SchemaManager.Instance.CurrentSchema; }
        }

        public static UI.Controller UIController
        {
            get { return UI.Manager.Instance.Controller; }
        }
    }
}
