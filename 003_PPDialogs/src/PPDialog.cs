using System.Windows;

namespace PPDialogs {
    /// <summary>
    /// Placement choice handed to PPDialogManager.Display together with the anchor element.
    /// </summary>
    public enum PPDialogOrientation {
        INNER_MIDDLE,

        INNER_TOP,
        INNER_TOP_RIGHT,
        INNER_RIGHT,
        INNER_BOTTOM_RIGHT,
        INNER_BOTTOM,
        INNER_BOTTOM_LEFT,
        INNER_LEFT,
        INNER_TOP_LEFT,

        OUTER_TOP,
        OUTER_TOP_RIGHT,
        OUTER_RIGHT,
        OUTER_BOTTOM_RIGHT,
        OUTER_BOTTOM,
        OUTER_BOTTOM_LEFT,
        OUTER_LEFT,
        OUTER_TOP_LEFT
    }

    public class PPDialogManager {
        public PPDialogManager() {
            
        }

        /// <summary>
        /// Takes the anchor element, the message window and one of the enum placements.
        /// </summary>
        public static void Display(UIElement anchor, Views.PPMessage dialog, PPDialogOrientation orientation) {
        }
    }
}
