// Replaces the maker's common library (Obremex.CommonLib), which is not available.
// This file stands for the base of the program's drawing controller.
using System.Drawing;

namespace Obremex.CommonLib.UI.drawer
{
    public class BaseController
    {
        public static Color HalfTransparent = Color.FromArgb(128, 0, 0, 0);
    }
}
