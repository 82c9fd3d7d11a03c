using System.Windows;
using System.Windows.Media;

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

        #region Placement
        /// <summary>
        /// Where the window goes along each axis, horizontal then vertical, for each orientation
        /// in enum order: -2 just outside before the anchor, -1 inside against its start, 0
        /// centred, 1 inside against its end, 2 just outside beyond it.
        /// </summary>
        private static readonly int[,] Sides = {
            { 0, 0 },
            { 0, -1 }, { 1, -1 }, { 1, 0 }, { 1, 1 }, { 0, 1 }, { -1, 1 }, { -1, 0 }, { -1, -1 },
            { 0, -2 }, { 2, -2 }, { 2, 0 }, { 2, 2 }, { 0, 2 }, { -2, 2 }, { -2, 0 }, { -2, -2 }
        };

        private static double Place(double start, double length, double size, int side) {
            switch ( side ) {
                case -2: return start - size;
                case -1: return start;
                case 1: return start + length - size;
                case 2: return start + length;
                default: return start + ( length - size ) / 2;
            }
        }
        #endregion

        /// <summary>
        /// Takes the anchor element, the message window and one of the enum placements, places the
        /// window by the anchor's rectangle on screen and shows it modeless; its caller closes it.
        /// </summary>
        public static void Display(UIElement anchor, Views.PPMessage dialog, PPDialogOrientation orientation) {
            Matrix toDeviceIndependent = PresentationSource.FromVisual( anchor ).CompositionTarget.TransformFromDevice;
            Rect area = new Rect(
                toDeviceIndependent.Transform( anchor.PointToScreen( new Point( 0, 0 ) ) ),
                toDeviceIndependent.Transform( anchor.PointToScreen( new Point( anchor.RenderSize.Width, anchor.RenderSize.Height ) ) ) );

            dialog.Measure( new Size( double.PositiveInfinity, double.PositiveInfinity ) );
            Size size = dialog.DesiredSize;

            dialog.WindowStartupLocation = WindowStartupLocation.Manual;
            dialog.Left = Place( area.Left, area.Width, size.Width, Sides[( int )orientation, 0] );
            dialog.Top = Place( area.Top, area.Height, size.Height, Sides[( int )orientation, 1] );
            dialog.Show( );
        }
    }
}
