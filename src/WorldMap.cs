/*
 * World map window. It hosts the Telvalin Extensions web page (a CefSharp browser on the
 * localfolder://telvalin-extensions/ scheme that TelvalinExtensions registers) and turns AddMarker
 * and SetIcon into calls of the page's addMarker(...) and setIcon(...) functions, with every
 * argument JSON-encoded. The constructor shows the window itself; callers keep the instance in
 * TelvalinExtensions.worldMap, whose IsWorldMapActive tests Visible and IsDisposed. Without the
 * add-on (TelvalinExtensions.IsEnabled false, which may offer its download) the constructor
 * disposes the form at once and nothing is shown. Once open, the map flies to the user's QTH and
 * plots every logged QSO.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using Newtonsoft.Json;

namespace ZalleDor
{
    public class WorldMap : Form
    {
        /// <summary>
        /// Root of the add-on's web folder; the scheme handler serves index.html for it.
        /// </summary>
        private const string MapAddress = "localfolder://telvalin-extensions/";

        private IContainer components;

        private ChromiumWebBrowser browser;

        private Timer scriptTimer;

        /// <summary>
        /// Scripts the browser refused so far (it throws until the page's script context exists).
        /// They are sent in order by scriptTimer; only touched on the form's thread.
        /// </summary>
        private readonly Queue<string> pendingScripts = new Queue<string>();

        private readonly double qthLat;

        private readonly double qthLng;

        /// <summary>
        /// lat and lng are the user's QTH in degrees, north and east positive (callers pass
        /// Variables.userLongitude * -1, as that variable is west positive).
        /// </summary>
        public WorldMap(Form owner, double lat, double lng)
        {
            qthLat = lat;
            qthLng = lng;
            if (!AddOnEnabled())
            {
                Dispose();
                return;
            }
            InitializeComponent();
            MiscellaneousFunctions.EnableStatefulFormResize(this);
            if (owner != null && !owner.IsDisposed)
            {
                Owner = owner;
            }
            Show();
        }

        /// <summary>
        /// Asks for the newest add-on version named by the program list; a version string that
        /// does not parse falls back to any installed version.
        /// </summary>
        private static bool AddOnEnabled()
        {
            try
            {
                return TelvalinExtensions.IsEnabled(Variables.TelvalinExtensionsLatestVersion);
            }
            catch (ArgumentException)
            {
                return TelvalinExtensions.IsEnabled();
            }
            catch (FormatException)
            {
                return TelvalinExtensions.IsEnabled();
            }
        }

        /// <summary>
        /// Puts a pin for call at lat/lng (north and east positive). fly moves the view to it;
        /// fadeOutMs removes it after that many milliseconds (0 keeps it); isQTH marks the home
        /// pin; drawLineFromQTH draws the path from the QTH and focusOnLine fits the view to it;
        /// iconFile is the pin image in the add-on's folder (red-pin.png, blue-pin.png,
        /// purple-pin.png, purple-pin-dot.png). data1 and data2 are passed through (every caller
        /// gives null). frequency, band, mode and status fill the pin's popup.
        /// </summary>
        public void AddMarker(double lat, double lng, string call, bool fly, int fadeOutMs, bool isQTH, bool drawLineFromQTH, bool focusOnLine, string iconFile, object data1, object data2, string frequency, string band, string mode, string status)
        {
            RunFunction("addMarker", lat, lng, call, fly, fadeOutMs, isQTH, drawLineFromQTH, focusOnLine, iconFile, data1, data2, frequency, band, mode, status);
        }

        /// <summary>
        /// Changes the image of call's pin, e.g. to blue-pin.png once the QSO is logged.
        /// </summary>
        public void SetIcon(string call, string iconFile)
        {
            RunFunction("setIcon", call, iconFile);
        }

        /// <summary>
        /// Builds "name(arg1,arg2,...)" with JSON-encoded arguments. The call is wrapped so that
        /// it waits until the page has defined the function (the map's own scripts may still be
        /// loading when the first pins arrive).
        /// </summary>
        private void RunFunction(string name, params object[] args)
        {
            string call = name + "(" + string.Join(",", args.Select(a => JsonConvert.SerializeObject(a))) + ");";
            RunScript("(function run(){if(typeof " + name + "==='function'){" + call + "}else{setTimeout(run,200);}})();");
        }

        /// <summary>
        /// Sends a script to the page. Callers may be on other threads (DX spots arrive from the
        /// telnet worker), so the work moves to the form's thread; scripts wait in order while the
        /// browser is not yet ready.
        /// </summary>
        private void RunScript(string script)
        {
            if (IsDisposed || browser == null)
            {
                return;
            }
            if (InvokeRequired)
            {
                try
                {
                    BeginInvoke(new Action<string>(RunScript), script);
                }
                catch
                {
                }
                return;
            }
            pendingScripts.Enqueue(script);
            SendPendingScripts();
        }

        private void SendPendingScripts()
        {
            while (pendingScripts.Count > 0)
            {
                try
                {
                    browser.ExecuteScriptAsync(pendingScripts.Peek());
                }
                catch
                {
                    scriptTimer.Enabled = true;
                    return;
                }
                pendingScripts.Dequeue();
            }
            scriptTimer.Enabled = false;
        }

        private void scriptTimer_Tick(object sender, EventArgs e)
        {
            SendPendingScripts();
        }

        private void WorldMap_Shown(object sender, EventArgs e)
        {
            // The home pin centres the map on the QTH.
            AddMarker(qthLat, qthLng, Variables.userCall, true, 0, true, false, false, "red-pin.png", null, null, "", "", "", null);
            // PlotAllLoggedQSOsOnMap draws only when TelvalinExtensions.worldMap is this visible
            // window, and that field is assigned after the constructor returns, so it runs from
            // the message loop.
            BeginInvoke(new MethodInvoker(PlotLoggedQSOs));
        }

        private void PlotLoggedQSOs()
        {
            try
            {
                MiscellaneousFunctions.PlotAllLoggedQSOsOnMap();
            }
            catch
            {
            }
        }

        private void WorldMap_FormClosed(object sender, FormClosedEventArgs e)
        {
            scriptTimer.Enabled = false;
            pendingScripts.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.browser = new ChromiumWebBrowser(MapAddress);
            this.scriptTimer = new Timer(this.components);
            base.SuspendLayout();
            this.browser.Dock = DockStyle.Fill;
            this.browser.Name = "browser";
            this.browser.TabIndex = 0;
            this.scriptTimer.Interval = 500;
            this.scriptTimer.Tick += new EventHandler(this.scriptTimer_Tick);
            base.AutoScaleMode = AutoScaleMode.None;
            base.ClientSize = new Size(960, 480);
            base.Controls.Add(this.browser);
            this.Font = new Font("Arial", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.Name = "WorldMap";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "World Map";
            base.Shown += new EventHandler(this.WorldMap_Shown);
            base.FormClosed += new FormClosedEventHandler(this.WorldMap_FormClosed);
            base.ResumeLayout(false);
        }
    }
}
