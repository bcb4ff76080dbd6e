using System.Windows.Controls;

namespace UserTools
{
    /// <summary>
    /// 工具栏与列表行的按钮：Button 的属性与 Click 事件
    /// </summary>
    public class ImageButton : Button
    {
    }
}
