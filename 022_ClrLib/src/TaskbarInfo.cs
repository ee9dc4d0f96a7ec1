/*
 * Derives the taskbar's place and size on the primary screen from how the working area differs
 * from the full screen bounds.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ClrLib
{
    public static class TaskbarInfo
    {
        /// <summary>
        /// The taskbar is the strip of the primary screen outside its working area.
        /// </summary>
        public static class TaskBar
        {
            public static Point GetTaskBarLocation()
            {
                Rectangle bounds = Screen.PrimaryScreen.Bounds;
                Rectangle work = Screen.PrimaryScreen.WorkingArea;
                // Only a taskbar on the right makes x work.Right; on the left, top or bottom it
                // starts at bounds.Left.
                int x = work.Left > bounds.Left || work.Right == bounds.Right ? bounds.Left : work.Right;
                // Only a bottom taskbar makes y work.Bottom; on the top, left or right it starts
                // at bounds.Top.
                int y = work.Top > bounds.Top || work.Bottom == bounds.Bottom ? bounds.Top : work.Bottom;
                return new Point(x, y);
            }

            public static Size GetTaskBarSize()
            {
                Rectangle bounds = Screen.PrimaryScreen.Bounds;
                Rectangle work = Screen.PrimaryScreen.WorkingArea;
                // Equal widths mean a top or bottom bar, e.g. bounds 1920x1080 and working area
                // 1920x1040 give 1920x40; with no reserved strip the height is 0.
                if (work.Width == bounds.Width)
                {
                    return new Size(bounds.Width, bounds.Height - work.Height);
                }
                return new Size(bounds.Width - work.Width, bounds.Height);
            }
        }
    }
}
