// Stand-in for the Elysium theme library, which no package registry here serves: only the two
// controls that the PPDialogs views use, as plain WPF controls without the theme.
using System.Windows.Controls;

namespace Elysium.Controls {
    public class CommandButton : Button {
    }

    /// <summary>
    /// An indeterminate progress indicator.
    /// </summary>
    public class ProgressRing : ProgressBar {
        public ProgressRing() {
            IsIndeterminate = true;
        }
    }
}
