namespace Obremex.LuckyDraw
{
    /// <summary>
    /// 可以在设计模式下拖动的对象
    /// </summary>
    public class DragObject
    {
    }
}
