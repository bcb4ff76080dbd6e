using System.Windows.Controls;

namespace UserTools
{
    /// <summary>
    /// 带文字的按钮：Button 的属性与 Click 事件
    /// </summary>
    public class ImageTextButton : Button
    {
    }
}
