/*
 * Rescales WPF elements and windows laid out for a 1366x768 screen to the primary screen's size,
 * using factors computed once in static fields. Widths and horizontal margins use the width ratio,
 * heights and vertical margins the height ratio, and font sizes the area ratio.
 */
using System.Windows;

namespace StoreDemo
{
    class SetUI
    {
        public SetUI() { }

        private static double sw = SystemParameters.PrimaryScreenWidth / 1366;
        private static double sh = SystemParameters.PrimaryScreenHeight / 768;
        /// <summary>
        /// On 1920x1080, this gives about 1.98, while the width ratio is about 1.41.
        /// </summary>
        private static double fh = SystemParameters.PrimaryScreenWidth * SystemParameters.PrimaryScreenHeight / (1366 * 768);

        public static void setUIElement(FrameworkElement ui)
        {
            ui.Height = ui.Height * sh;
            // An Auto (NaN) height fails this test and stays NaN.
            if (ui.Height < 1)
                ui.Height = 1;
            ui.Width = ui.Width * sw;
            ui.Margin = new Thickness(ui.Margin.Left * sw, ui.Margin.Top * sh, ui.Margin.Right * sw, ui.Margin.Bottom * sh);
            var control = ui as System.Windows.Controls.Control;
            if (control != null)
                control.FontSize *= fh;
        }
        public static void setUIElement(Window ui)
        {
            ui.Height *= sh;
            ui.Width *= sw;
            // Centering uses the already-scaled size, so it must follow the scaling.
            ui.Left = SystemParameters.PrimaryScreenWidth / 2 - ui.Width / 2;
            ui.Top = SystemParameters.PrimaryScreenHeight / 2 - ui.Height / 2;
        }
        /// <summary>
        /// Leaves height and font size unscaled.
        /// </summary>
        public static void setLineUIElement(FrameworkElement ui)
        {
            ui.Width = ui.Width * sw;
            ui.Margin = new Thickness(ui.Margin.Left * sw, ui.Margin.Top * sh, ui.Margin.Right * sw, ui.Margin.Bottom * sh);
        }
    }
}
