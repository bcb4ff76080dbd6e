using System.Windows;

namespace BravaRix
{
    public partial class App : Application
    {
    }
}
