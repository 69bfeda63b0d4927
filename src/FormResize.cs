/*
 * Scales a form's controls to the form's size. Resize records each control's design bounds and
 * font size, and ScaleControls then multiplies them by the client size over the design size
 * whenever the size changes. The state is static and designSize is a single value, so the scaling
 * follows the last form passed to Resize. Resize must run before the other methods have any
 * effect. Location, size and maximized state go through UserPreferencesGeneric to an xml file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// Scales a form's controls from the size it was designed at to its current size, and keeps the
    /// form's location and size in an xml file between runs.
    /// </summary>
    public static class FormResize
    {
        /// <summary>
        /// This stays zero until Resize runs, and ScaleControls does nothing while it is.
        /// </summary>
        private static Size designSize;
        private static bool scaleFonts = true;
        /// <summary>
        /// The column factor applied last. Widths are divided by it, so that each new factor
        /// applies to the design widths rather than compounding.
        /// </summary>
        private static double lastFactorX = 1;
        /// <summary>
        /// These bounds are already multiplied by sizeFactor and shifted by verticalOffset.
        /// </summary>
        private static Dictionary<Control, Rectangle> designBounds = new Dictionary<Control, Rectangle>();
        private static Dictionary<Control, float> designFontSize = new Dictionary<Control, float>();

        public static void Resize(Form f, double sizeFactor, int verticalOffset, int designWidth, int designHeight, bool fixedFonts)
        {
            designSize = new Size(designWidth, designHeight);
            scaleFonts = !fixedFonts;
            lastFactorX = 1;  //the lists' columns are at their design widths
            foreach (Control c in f.Controls)
            {
                // For example, a control at (100,40) sized 200x30, with sizeFactor 1.5 and offset
                // 20, is recorded as (150,80) sized 300x45.
                designBounds[c] = new Rectangle((int)(c.Left * sizeFactor), (int)(c.Top * sizeFactor) + verticalOffset, (int)(c.Width * sizeFactor), (int)(c.Height * sizeFactor));
                designFontSize[c] = (float)(c.Font.Size * sizeFactor);
            }
            ScaleControls(f);
        }

        /// <summary>
        /// Places every control at its design bounds times the form's size over the design size.
        /// </summary>
        private static void ScaleControls(Form f)
        {
            // A minimized window has a tiny client area that would shrink every control, so
            // scaling is skipped then.
            if (designSize.Width == 0 || f.WindowState == FormWindowState.Minimized)
            {
                return;
            }
            // For example, with designSize 1000x600 and a client area of 1500x900, fx and fy are
            // both 1.5. The control recorded as (150,80,300,45) then goes to (225,120,450,67).
            double fx = (double)f.ClientSize.Width / designSize.Width;
            double fy = (double)f.ClientSize.Height / designSize.Height;
            // The column factor comes from the whole form width over 1920, not from fx. A form 960
            // wide gives 0.5.
            double cx = f.Width / 1920.0;  //columns: on the base SaveColumnWidth keeps them in
            f.SuspendLayout();
            foreach (Control c in f.Controls)
            {
                Rectangle r;
                if (!designBounds.TryGetValue(c, out r))
                {
                    continue;
                }
                // The MenuStrip keeps its own bounds, but its font is still scaled.
                if (!(c is MenuStrip))
                {
                    c.Bounds = new Rectangle((int)(r.Left * fx), (int)(r.Top * fy), (int)(r.Width * fx), (int)(r.Height * fy));
                }
                // The smaller factor keeps text inside both directions, with a 6-point floor. A
                // 9-point design font with fx 1.5 and fy 1.2 becomes 10.8. Changes under 0.1 point
                // are skipped so fonts are not rebuilt on every call.
                float size = (float)Math.Max(6, designFontSize[c] * Math.Min(fx, fy));
                if (scaleFonts && Math.Abs(c.Font.Size - size) > 0.1)
                {
                    c.Font = new Font(c.Font.FontFamily, size, c.Font.Style);
                }
                if (c is ListView)
                {
                    foreach (ColumnHeader column in ((ListView)c).Columns)
                    {
                        //unrounded while the user leaves the column as it is, so that no rounding adds up
                        double width = column.Tag is double && (int)Math.Round((double)column.Tag) == column.Width ? (double)column.Tag : column.Width;
                        // For example, a Tag of 100.0 with lastFactorX 1 and cx 0.75 becomes 75.
                        // At the next cx of 0.5 it becomes 75 × 0.5 / 0.75 = 50. A width the user
                        // has dragged becomes the new base instead.
                        column.Tag = width * cx / lastFactorX;
                        column.Width = (int)Math.Round((double)column.Tag);
                    }
                }
            }
            // The next call divides by this factor, so it must be set after every column has been
            // scaled.
            lastFactorX = cx;
            f.ResumeLayout();
        }

        /// <summary>
        /// Here percentage is a fraction of the primary screen's working area. With 0.8 on a
        /// 1920x1080 area the form becomes 1536x864 and, when centered, sits 192 from the left and
        /// 108 from the top.
        /// </summary>
        public static void MakeFormPercentageSmaller(Form f, double percentage, bool center)
        {
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            f.Size = new Size((int)(area.Width * percentage), (int)(area.Height * percentage));
            if (center)
            {
                f.Location = new Point(area.Left + (area.Width - f.Width) / 2, area.Top + (area.Height - f.Height) / 2);
            }
            ScaleControls(f);
        }

        public static bool OpenFormLocationAndSize(Form f, string path, bool a, bool b, bool c, bool d, double formSize)
        {
            // With no saved file the caller keeps its own placement.
            if (!ApplicationPath.FileExists(path))
            {
                return false;
            }
            UserPreferencesGeneric userPref = new UserPreferencesGeneric();
            userPref.LoadSettingsFile(path);
            // A missing key reads as 0, which fails the 100-pixel minimum below. Text that is not
            // a number makes int.Parse throw.
            int x = int.Parse(userPref.GetUserPerferences("Left", "0"));
            int y = int.Parse(userPref.GetUserPerferences("Top", "0"));
            int w = int.Parse(userPref.GetUserPerferences("Width", "0"));
            int h = int.Parse(userPref.GetUserPerferences("Height", "0"));
            // Height comes before width here, matching the parameter order of the method called.
            if (!CheckForValidManualLocationAndSizeAndShow(f, x, y, h, w, false, true, true, "", false))
            {
                return false;
            }
            if (userPref.GetUserPerferences("Maximized", "False") == "True")
            {
                // Maximizing after the normal bounds are set makes restoring the window return to
                // those saved bounds.
                f.WindowState = FormWindowState.Maximized;
                ScaleControls(f);
            }
            return true;
        }

        /// <summary>
        /// Sets the form's bounds when they lie on a screen; returns whether they did.
        /// </summary>
        public static bool CheckForValidManualLocationAndSizeAndShow(Form f, int x, int y, int height, int width, bool a, bool b, bool c, string s, bool d)
        {
            Rectangle wanted = new Rectangle(x, y, width, height);
            // The wanted bounds must be at least 100x100 and overlap the virtual screen, which
            // spans all monitors. A window partly off screen is still accepted.
            if (width < 100 || height < 100 || !SystemInformation.VirtualScreen.IntersectsWith(wanted))
            {
                return false;
            }
            // Manual start position keeps the default placement from overriding these bounds when
            // the form is shown.
            f.StartPosition = FormStartPosition.Manual;
            f.Bounds = wanted;
            ScaleControls(f);
            return true;
        }

        public static void SaveFormLocationAndSize(Form f, string path, bool reset)
        {
            // Reset deletes the file, so the next OpenFormLocationAndSize returns false.
            if (reset)
            {
                if (ApplicationPath.FileExists(path))
                {
                    ApplicationPath.DeleteFile(path);
                }
                return;
            }
            // When the form is maximized or minimized, RestoreBounds gives the normal bounds, so
            // those are what get saved.
            Rectangle r = f.WindowState == FormWindowState.Normal ? f.Bounds : f.RestoreBounds;
            UserPreferencesGeneric userPref = new UserPreferencesGeneric();
            userPref.UpdateUserPreferences("Left", r.Left.ToString());
            userPref.UpdateUserPreferences("Top", r.Top.ToString());
            userPref.UpdateUserPreferences("Width", r.Width.ToString());
            userPref.UpdateUserPreferences("Height", r.Height.ToString());
            userPref.UpdateUserPreferences("Maximized", (f.WindowState == FormWindowState.Maximized).ToString());
            userPref.SaveSettingsFile(path);
        }

        /// <summary>
        /// Maximizing changes the client size, so the controls are rescaled.
        /// </summary>
        public static void FormMaximizeButtonEvent(Form f, MouseButtons buttons, bool a, bool b, bool c)
        {
            ScaleControls(f);
        }

        public static void FormDoubleClickEvent(Form f, bool large)
        {
            // Double-clicking switches between maximized and normal.
            f.WindowState = f.WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
            ScaleControls(f);
        }

        public static void UserManualResizeBegin(Form f)
        {
            // Layout stays suspended until UserManualResizeEnd, so the two calls must come in
            // pairs.
            f.SuspendLayout();
        }

        public static void UserManualResizeEnd(Form f, bool a, bool b, bool c, bool d)
        {
            f.ResumeLayout();
            // Controls are scaled once when the drag ends rather than at every step of it.
            ScaleControls(f);
        }

        /// <summary>
        /// Puts a control at the height of another, centered on it or at its top, plus an offset.
        /// </summary>
        public static void PositionControlOnControlVerticalOffset(Control c, Control on, int offset, bool center)
        {
            // For example, with on.Top 100, on.Height 30, c.Height 20, centered and offset 2,
            // c.Top becomes 100 + 5 + 2 = 107.
            c.Top = (center ? on.Top + (on.Height - c.Height) / 2 : on.Top) + offset;
        }

        /// <summary>
        /// Makes a menu's font smaller until all its items fit its width.
        /// </summary>
        public static void ScaleDownFontToContrlSize(ToolStrip strip)
        {
            // The font shrinks in half-point steps and stops at 6 points even if the items still
            // do not fit.
            while (strip.Font.Size > 6 && strip.PreferredSize.Width > strip.Width)
            {
                strip.Font = new Font(strip.Font.FontFamily, strip.Font.Size - 0.5f, strip.Font.Style);
            }
        }
    }
}
