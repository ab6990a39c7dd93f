using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// Fits forms to the screen they open on, rescales their controls after the user resizes
    /// them, and keeps each form's location and size in a small XML settings file. The state of
    /// each form is kept in FormList.Formlist, found by the form's Name. The forms place their
    /// controls by Location and Size only (no Anchor or Dock), so the controls are scaled here;
    /// docked or anchored controls are left to WinForms layout.
    /// </summary>
    public static class FormResize
    {
        private const float MinimumFontSize = 5f;
        // How much of a saved window must lie on a screen before its saved location is used.
        private const int MinimumVisiblePixels = 50;

        /// <summary>
        /// Sets the form to its design client size (width x height), shrunk where it doesn't fit
        /// the screen's working area, and scales the controls with it. resize_both shrinks width
        /// and height each only as far as needed; false keeps the design proportions.
        /// fontBehavior 0 scales fonts with the form, 1 keeps them. screenNumber 0 uses the screen
        /// the form is on, 1 and up pick Screen.AllScreens[n - 1]. null_size only registers the
        /// form, leaving its size as it is. settingsPath is kept for the form;
        /// OpenFormLocationAndSize restores from it.
        /// </summary>
        public static void Resize(Form f, int fontBehavior, int screenNumber, int width, int height, bool resize_both = true, bool resize_child_controls = true, string settingsPath = "", bool null_size = false)
        {
            try
            {
                VariablesFormList record = GetFormRecord(f);
                record.originalWidth = width;
                record.originalHeight = height;
                record.refScreenWorkingAreaWidth = 0;
                record.refScreenWorkingAreaHeight = 0;
                record.ForceFullSize = false;
                record.fontBehavior = fontBehavior;
                record.KeepHeightWidthRatioIfNotFullScreen = !resize_both;
                record.ForceNormalFontSize = false;
                record.pathToSettingsLocationFile = settingsPath;

                if (null_size)
                {
                    RememberLayoutSize(f, record);
                }
                else
                {
                    FitToScreen(f, record, GetScreen(f, screenNumber), resize_child_controls);
                }
            }
            catch { }
        }

        /// <summary>
        /// Like Resize, but the design size belongs to a working area of refScreenWidth x
        /// refScreenHeight: the form grows or shrinks by the current working area against that
        /// one (keepHeightWidthRatio: by the smaller ratio both ways), then still has to fit.
        /// forceFullSize makes the form cover the whole working area. fontBehavior 0 scales fonts
        /// with the form, 1 keeps them; forceNormalFontSize never lets fonts grow past their design
        /// size. The saved location and size in settingsPath are restored afterwards ("" = none).
        /// </summary>
        public static void Resize2(Form f, int width, int height, string settingsPath, bool resizeChildControls, int refScreenWidth, int refScreenHeight, bool forceFullSize, int fontBehavior, bool keepHeightWidthRatio, bool forceNormalFontSize)
        {
            try
            {
                VariablesFormList record = GetFormRecord(f);
                record.originalWidth = width;
                record.originalHeight = height;
                record.refScreenWorkingAreaWidth = refScreenWidth;
                record.refScreenWorkingAreaHeight = refScreenHeight;
                record.ForceFullSize = forceFullSize;
                record.fontBehavior = fontBehavior;
                record.KeepHeightWidthRatioIfNotFullScreen = keepHeightWidthRatio;
                record.ForceNormalFontSize = forceNormalFontSize;
                record.pathToSettingsLocationFile = settingsPath;

                FitToScreen(f, record, GetScreen(f, 0), resizeChildControls);
                OpenFormLocationAndSize(f, settingsPath);
            }
            catch { }
        }

        /// <summary>
        /// Restores the location and size saved by SaveFormLocationAndSize. Nothing happens when
        /// settingsPath is "" or the file is missing (unless centerIfNotSaved). The size is only
        /// restored when it was saved on a working area of the same size, and only when at least
        /// minimumSize pixels each way. The location is only restored when the window would be
        /// visible on a screen, unless allowOffScreen.
        /// </summary>
        public static void OpenFormLocationAndSize(Form f, string settingsPath, bool restoreWindowState = true, bool restoreSize = true, bool centerIfNotSaved = false, bool allowOffScreen = false, int minimumSize = 1)
        {
            try
            {
                if (string.IsNullOrEmpty(settingsPath) || !ApplicationPath.FileExists(settingsPath))
                {
                    if (centerIfNotSaved)
                    {
                        Rectangle area = Screen.FromControl(f).WorkingArea;
                        f.Location = new Point(area.Left + (area.Width - f.Width) / 2, area.Top + (area.Height - f.Height) / 2);
                    }
                    return;
                }

                UserPreferencesGeneric userPreferences = new UserPreferencesGeneric();
                userPreferences.LoadSettingsFile(settingsPath);

                int left;
                int top;
                int width;
                int height;
                int monitorWidth;
                int monitorHeight;
                if (!int.TryParse(userPreferences.GetUserPerferences("Left", ""), out left) ||
                    !int.TryParse(userPreferences.GetUserPerferences("Top", ""), out top))
                {
                    return;
                }
                int.TryParse(userPreferences.GetUserPerferences("Width", ""), out width);
                int.TryParse(userPreferences.GetUserPerferences("Height", ""), out height);
                int.TryParse(userPreferences.GetUserPerferences("MonitorWidth", ""), out monitorWidth);
                int.TryParse(userPreferences.GetUserPerferences("MonitorHeight", ""), out monitorHeight);
                string windowState = userPreferences.GetUserPerferences("WindowState", "");

                VariablesFormList record = GetFormRecord(f);
                record.pathToSettingsLocationFile = settingsPath;
                record.LastUsedLeft = left;
                record.LastUsedTop = top;
                record.LastUsedWidth = width;
                record.LastUsedHeight = height;
                record.LastUsedMonitorWidth = monitorWidth;
                record.LastUsedMonitorHeight = monitorHeight;

                if (restoreSize && width >= minimumSize && height >= minimumSize && width > 0 && height > 0)
                {
                    Rectangle area = Screen.FromPoint(new Point(left, top)).WorkingArea;
                    bool sameMonitorSize = monitorWidth <= 0 || (monitorWidth == area.Width && monitorHeight == area.Height);
                    if (sameMonitorSize && (width != f.Width || height != f.Height))
                    {
                        // Goes through the manual-resize pair so the controls follow the size.
                        UserManualResizeBegin(f);
                        f.Size = new Size(Math.Min(width, area.Width), Math.Min(height, area.Height));
                        UserManualResizeEnd(f, true, true, false, true);
                    }
                }

                Rectangle saved = new Rectangle(left, top, f.Width, f.Height);
                if (allowOffScreen || IsVisibleOnAScreen(saved))
                {
                    f.StartPosition = FormStartPosition.Manual;
                    f.Location = new Point(left, top);
                }

                if (restoreWindowState && windowState == FormWindowState.Maximized.ToString())
                {
                    f.WindowState = FormWindowState.Maximized;
                }
            }
            catch { }
        }

        /// <summary>
        /// Saves the form's location and size (the normal-state bounds when maximized or
        /// minimized), and the working-area size they belong to, to settingsPath ("" = no save).
        /// saveWindowState also saves whether the form was maximized.
        /// </summary>
        public static void SaveFormLocationAndSize(Form f, string settingsPath, bool saveWindowState = true)
        {
            try
            {
                if (string.IsNullOrEmpty(settingsPath))
                {
                    return;
                }

                Rectangle bounds = f.WindowState == FormWindowState.Normal ? f.Bounds : f.RestoreBounds;
                Rectangle area = Screen.FromControl(f).WorkingArea;

                UserPreferencesGeneric userPreferences = new UserPreferencesGeneric();
                userPreferences.UpdateUserPreferences("Left", bounds.Left.ToString());
                userPreferences.UpdateUserPreferences("Top", bounds.Top.ToString());
                userPreferences.UpdateUserPreferences("Width", bounds.Width.ToString());
                userPreferences.UpdateUserPreferences("Height", bounds.Height.ToString());
                userPreferences.UpdateUserPreferences("MonitorWidth", area.Width.ToString());
                userPreferences.UpdateUserPreferences("MonitorHeight", area.Height.ToString());
                if (saveWindowState)
                {
                    FormWindowState state = f.WindowState == FormWindowState.Maximized ? FormWindowState.Maximized : FormWindowState.Normal;
                    userPreferences.UpdateUserPreferences("WindowState", state.ToString());
                }
                userPreferences.SaveSettingsFile(settingsPath);

                VariablesFormList record = GetFormRecord(f);
                record.pathToSettingsLocationFile = settingsPath;
                record.LastUsedLeft = bounds.Left;
                record.LastUsedTop = bounds.Top;
                record.LastUsedWidth = bounds.Width;
                record.LastUsedHeight = bounds.Height;
                record.LastUsedMonitorWidth = area.Width;
                record.LastUsedMonitorHeight = area.Height;
            }
            catch { }
        }

        /// <summary>
        /// Call from ResizeBegin: notes the client size the user starts from. While a manual resize
        /// runs, FormMaximizeButtonEvent leaves the form alone.
        /// </summary>
        public static void UserManualResizeBegin(Form f)
        {
            try
            {
                VariablesFormList record = GetFormRecord(f);
                record.ManualFormStartingResizeClientSizeWidth = f.ClientSize.Width;
                record.ManualFormStartingResizeClientSizeHeight = f.ClientSize.Height;
            }
            catch { }
        }

        /// <summary>
        /// Call from ResizeEnd: scales the controls by how much the client area changed since
        /// UserManualResizeBegin (or since the last layout), horizontally and/or vertically.
        /// scaleFonts also scales fonts by the smaller of the two changes.
        /// </summary>
        public static void UserManualResizeEnd(Form f, bool horizontal, bool vertical, bool scaleFonts = false, bool resizeChildControls = true)
        {
            try
            {
                VariablesFormList record = GetFormRecord(f);
                int fromWidth = record.ManualFormStartingResizeClientSizeWidth;
                int fromHeight = record.ManualFormStartingResizeClientSizeHeight;
                if (fromWidth <= 0 || fromHeight <= 0)
                {
                    fromWidth = record.FormStartingClientSizeWidth;
                    fromHeight = record.FormStartingClientSizeHeight;
                }
                record.ManualFormStartingResizeClientSizeWidth = 0;
                record.ManualFormStartingResizeClientSizeHeight = 0;

                RescaleFromSize(f, record, fromWidth, fromHeight, horizontal, vertical, scaleFonts, resizeChildControls);
            }
            catch { }
        }

        /// <summary>
        /// Call from the form's Resize event: when the size changed without a drag (maximize or
        /// restore button), scales the controls like UserManualResizeEnd. Nothing happens while a
        /// mouse button is held (a drag, handled at ResizeEnd), while minimized, or during a
        /// manual resize.
        /// </summary>
        public static void FormMaximizeButtonEvent(Form f, MouseButtons buttons, bool horizontal, bool vertical, bool scaleFonts)
        {
            try
            {
                if (buttons != MouseButtons.None || f.WindowState == FormWindowState.Minimized)
                {
                    return;
                }

                VariablesFormList record = GetFormRecord(f);
                if (record.ManualFormStartingResizeClientSizeWidth > 0)
                {
                    return;
                }

                RescaleFromSize(f, record, record.FormStartingClientSizeWidth, record.FormStartingClientSizeHeight, horizontal, vertical, scaleFonts, true);
            }
            catch { }
        }

        /// <summary>
        /// Call for a double-click on the title bar when the default handling is suppressed:
        /// toggles between maximized and normal, then scales the controls to the new size.
        /// </summary>
        public static void FormDoubleClickEvent(Form f, bool scaleFonts)
        {
            try
            {
                VariablesFormList record = GetFormRecord(f);
                record.ManualFormStartingResizeClientSizeWidth = 0;
                record.ManualFormStartingResizeClientSizeHeight = 0;

                if (f.WindowState == FormWindowState.Maximized)
                {
                    f.WindowState = FormWindowState.Normal;
                }
                else
                {
                    f.WindowState = FormWindowState.Maximized;
                }

                RescaleFromSize(f, record, record.FormStartingClientSizeWidth, record.FormStartingClientSizeHeight, true, true, scaleFonts, true);
            }
            catch { }
        }

        /// <summary>
        /// Shrinks the form by sizeFactor (Variables.userFormSize, e.g. 0.8 = 20% smaller); a
        /// factor of 1 or more, or 0 and less, leaves it alone. resizeChildControls shrinks the
        /// controls and their fonts with it.
        /// </summary>
        public static void MakeFormPercentageSmaller(Form f, double sizeFactor, bool resizeChildControls)
        {
            try
            {
                if (sizeFactor <= 0 || sizeFactor >= 1)
                {
                    return;
                }

                VariablesFormList record = GetFormRecord(f);
                Size client = f.ClientSize;
                f.ClientSize = new Size(Math.Max(1, (int)Math.Round(client.Width * sizeFactor)), Math.Max(1, (int)Math.Round(client.Height * sizeFactor)));
                RescaleFromSize(f, record, client.Width, client.Height, true, true, true, resizeChildControls);
            }
            catch { }
        }

        /// <summary>
        /// The form's entry in FormList.Formlist, added on first use.
        /// </summary>
        private static VariablesFormList GetFormRecord(Form f)
        {
            string name = string.IsNullOrEmpty(f.Name) ? f.GetType().Name : f.Name;
            foreach (VariablesFormList record in FormList.Formlist)
            {
                if (record.formName == name)
                {
                    return record;
                }
            }

            VariablesFormList newRecord = new VariablesFormList();
            newRecord.formName = name;
            newRecord.originalWidth = f.ClientSize.Width;
            newRecord.originalHeight = f.ClientSize.Height;
            newRecord.FormStartingClientSizeWidth = f.ClientSize.Width;
            newRecord.FormStartingClientSizeHeight = f.ClientSize.Height;
            newRecord.currentFontScale = 1;
            FormList.Formlist.Add(newRecord);
            return newRecord;
        }

        /// <summary>
        /// The screen whose working area the form is fitted to, and MonitorList refreshed.
        /// </summary>
        private static Screen GetScreen(Form f, int screenNumber)
        {
            UpdateMonitorList();
            Screen[] screens = Screen.AllScreens;
            if (screenNumber > 0 && screenNumber <= screens.Length)
            {
                return screens[screenNumber - 1];
            }
            return Screen.FromControl(f);
        }

        private static void UpdateMonitorList()
        {
            MonitorList.Monitorlist.Clear();
            foreach (Screen screen in Screen.AllScreens)
            {
                VariablesMonitorList monitor = new VariablesMonitorList();
                monitor.deviceName = screen.DeviceName;
                monitor.bounds = screen.Bounds.ToString();
                monitor.type = screen.GetType().Name;
                monitor.workingArea = screen.WorkingArea;
                monitor.primaryScreen = screen.Primary.ToString();
                monitor.X = screen.Bounds.X;
                monitor.Y = screen.Bounds.Y;
                monitor.width = screen.Bounds.Width;
                monitor.height = screen.Bounds.Height;
                monitor.workingAreaX = screen.WorkingArea.X;
                monitor.workingAreaY = screen.WorkingArea.Y;
                monitor.workingAreaWidth = screen.WorkingArea.Width;
                monitor.workingAreaHeight = screen.WorkingArea.Height;
                MonitorList.Monitorlist.Add(monitor);
            }
        }

        private static bool IsVisibleOnAScreen(Rectangle bounds)
        {
            UpdateMonitorList();
            foreach (VariablesMonitorList monitor in MonitorList.Monitorlist)
            {
                Rectangle visible = Rectangle.Intersect(monitor.workingArea, bounds);
                if (visible.Width >= Math.Min(MinimumVisiblePixels, bounds.Width) && visible.Height >= Math.Min(MinimumVisiblePixels, bounds.Height))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the client size from the design size (scaled by the working area against the
        /// reference working area, when there is one) so that the form fits the working area,
        /// then scales the controls and fonts from the size they had.
        /// </summary>
        private static void FitToScreen(Form f, VariablesFormList record, Screen screen, bool resizeChildControls)
        {
            Rectangle area = screen.WorkingArea;
            Size border = f.Size - f.ClientSize;
            int maxClientWidth = Math.Max(1, area.Width - border.Width);
            int maxClientHeight = Math.Max(1, area.Height - border.Height);

            int newWidth;
            int newHeight;
            if (record.ForceFullSize)
            {
                newWidth = maxClientWidth;
                newHeight = maxClientHeight;
            }
            else
            {
                double scaleX = 1.0;
                double scaleY = 1.0;
                if (record.refScreenWorkingAreaWidth > 0 && record.refScreenWorkingAreaHeight > 0)
                {
                    scaleX = (double)area.Width / record.refScreenWorkingAreaWidth;
                    scaleY = (double)area.Height / record.refScreenWorkingAreaHeight;
                    if (record.KeepHeightWidthRatioIfNotFullScreen)
                    {
                        scaleX = Math.Min(scaleX, scaleY);
                        scaleY = scaleX;
                    }
                }
                newWidth = (int)Math.Round(record.originalWidth * scaleX);
                newHeight = (int)Math.Round(record.originalHeight * scaleY);

                // Too big for the working area: shrink, in proportion when asked to.
                if (newWidth > maxClientWidth || newHeight > maxClientHeight)
                {
                    double shrinkX = Math.Min(1.0, (double)maxClientWidth / newWidth);
                    double shrinkY = Math.Min(1.0, (double)maxClientHeight / newHeight);
                    if (record.KeepHeightWidthRatioIfNotFullScreen)
                    {
                        shrinkX = Math.Min(shrinkX, shrinkY);
                        shrinkY = shrinkX;
                    }
                    newWidth = (int)(newWidth * shrinkX);
                    newHeight = (int)(newHeight * shrinkY);
                }
            }

            Size from = f.ClientSize;
            f.ClientSize = new Size(Math.Max(1, newWidth), Math.Max(1, newHeight));
            if (record.ForceFullSize)
            {
                f.Location = area.Location;
            }

            bool scaleFonts = record.fontBehavior != 1;
            RescaleFromSize(f, record, from.Width, from.Height, true, true, scaleFonts, resizeChildControls);
        }

        /// <summary>
        /// Scales the controls by the change from fromWidth x fromHeight to the current client
        /// size, and remembers the current size as the one the controls are laid out for.
        /// </summary>
        private static void RescaleFromSize(Form f, VariablesFormList record, int fromWidth, int fromHeight, bool horizontal, bool vertical, bool scaleFonts, bool resizeChildControls)
        {
            Size to = f.ClientSize;
            if (f.WindowState != FormWindowState.Minimized && resizeChildControls && fromWidth > 0 && fromHeight > 0 && to.Width > 0 && to.Height > 0)
            {
                float scaleX = horizontal ? (float)to.Width / fromWidth : 1f;
                float scaleY = vertical ? (float)to.Height / fromHeight : 1f;
                if (scaleX != 1f || scaleY != 1f)
                {
                    float fontFactor = 1f;
                    if (scaleFonts)
                    {
                        double fontScale = record.currentFontScale * Math.Min(scaleX, scaleY);
                        if (record.ForceNormalFontSize && fontScale > 1)
                        {
                            fontScale = 1;
                        }
                        fontFactor = (float)(fontScale / record.currentFontScale);
                        record.currentFontScale = fontScale;
                    }

                    f.SuspendLayout();
                    ScaleFonts(f, fontFactor);
                    ScaleChildControls(f, scaleX, scaleY);
                    f.ResumeLayout();
                }
            }
            RememberLayoutSize(f, record);
        }

        private static void RememberLayoutSize(Form f, VariablesFormList record)
        {
            if (f.WindowState != FormWindowState.Minimized)
            {
                record.FormStartingClientSizeWidth = f.ClientSize.Width;
                record.FormStartingClientSizeHeight = f.ClientSize.Height;
            }
            if (record.currentFontScale <= 0)
            {
                record.currentFontScale = 1;
            }
        }

        private static void ScaleChildControls(Control parent, float scaleX, float scaleY)
        {
            foreach (Control c in parent.Controls)
            {
                // Docked and anchored controls are moved by WinForms layout already.
                if (c.Dock != DockStyle.None || c.Anchor != (AnchorStyles.Top | AnchorStyles.Left))
                {
                    continue;
                }
                c.SetBounds((int)Math.Round(c.Left * scaleX), (int)Math.Round(c.Top * scaleY), (int)Math.Round(c.Width * scaleX), (int)Math.Round(c.Height * scaleY));
                ScaleChildControls(c, scaleX, scaleY);
            }
        }

        /// <summary>
        /// Scales the fonts set on the form and its controls. Controls that only inherit their
        /// parent's font are skipped, as they follow the parent anyway.
        /// </summary>
        private static void ScaleFonts(Form f, float fontFactor)
        {
            if (fontFactor == 1f)
            {
                return;
            }

            // Collected first: once a parent's font changes, inheriting controls can't be told
            // apart from controls with a font of their own.
            List<Control> ownFont = new List<Control>();
            ownFont.Add(f);
            CollectOwnFonts(f, ownFont);
            foreach (Control c in ownFont)
            {
                Font font = c.Font;
                c.Font = new Font(font.FontFamily, Math.Max(MinimumFontSize, font.Size * fontFactor), font.Style, font.Unit, font.GdiCharSet);
            }
        }

        private static void CollectOwnFonts(Control parent, List<Control> ownFont)
        {
            foreach (Control c in parent.Controls)
            {
                if (!ReferenceEquals(c.Font, parent.Font))
                {
                    ownFont.Add(c);
                }
                CollectOwnFonts(c, ownFont);
            }
        }
    }
}
