using System.Windows.Controls;

namespace BogheControls
{
    /// <summary>
    /// Base of the program's screens: each one names its title and type and is told before and
    /// after it is loaded and unloaded.
    /// </summary>
    public abstract class BaseScreen : UserControl
    {
        public abstract string BaseScreenTitle { get; }

        public abstract int BaseScreenType { get; }

        public abstract void BeforeLoading();

        public abstract void AfterLoading();

        public abstract void BeforeUnLoading();

        public abstract void AfterUnLoading();
    }
}
