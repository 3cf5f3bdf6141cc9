using System.Windows;

namespace TorvaTra.RALTALIX.Generator.Desktop
{
    /// <summary>
    /// The desktop application; it opens MainWindow, whose frame shows the licence agreement first.
    /// </summary>
    public partial class App : Application
    {
    }
}
