/*
 * Drives networked radios through the FlexLib API and exposes static helpers that read and set the
 * first discovered radio's active slice. Initialize runs once: it subscribes to the radio-added
 * and radio-removed events and starts the API. Poll and PostSpotToFlex call it lazily. Radios
 * enter radioList only through API_RadioAdded, so every action checks radioList and ActiveSlice
 * before touching radio 0. Poll copies frequency, mode and client ID into static fields for other
 * code to read, and DXFiltering.AddDXSpotToArray reaches PostSpotToFlex when the rig name is "Flex
 * API".
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Flex.Smoothlake.FlexLib;

namespace ZalleDor
{
    class Flex
    {
        static bool Initialized = false;
        #region Variables

        public static List<Radio> radioList;
        public static double numFrequency = 0.0;
        public static string strFrequency = "";
        public static string strMode = "";
        public static string RigID = "";
        #endregion

        #region Initialization

        public static void Initialize()
        {
            if (!Initialized)
            {
                try
                {
                    // Set before anything can fail, so even if API.Init throws, later calls do not
                    // attach the event handlers a second time.
                    Initialized = true;

                    // The list must exist before the handlers are attached, because the callbacks
                    // add to and remove from it.
                    radioList = new List<Radio>();

                    // add a callback for when a radio is discovered
                    API.RadioAdded += new API.RadioAddedEventHandler(API_RadioAdded);

                    // add a callback for when a radio is no longer available
                    API.RadioRemoved += new API.RadioRemovedEventHandler(API_RadioRemoved);

                    API.ProgramName = "FENVIDEX";

                    // initialize the API
                    API.Init();
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, "Flex Initializiation Error");
                }
            }

        }

        /// <summary>
        /// If radio 0 is removed, the next radio in the list becomes the target of every action.
        /// </summary>
        static void API_RadioRemoved(Radio radio)
        {
            try
            {
                radioList.Remove(radio);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error Removing Flex Radio", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        /// <summary>
        /// Appends the radio, then calls Connect on radioList[0] on every addition. The first radio
        /// discovered is therefore the one every method uses.
        /// </summary>
        static void API_RadioAdded(Radio radio)
        {
            try
            {
                // add radio to the list
                radioList.Add(radio);

                // for now, just connect to the first Flex-6000
                radioList[0].Connect();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error Adding Flex Radio", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        #endregion

        #region Methods


        /// <summary>
        /// Initializes on first use. When radio 0 has an active slice, it stores the slice
        /// frequency, the DemodMode text and the frequency formatted with five decimals (14.025
        /// becomes "14.02500"). Without a radio or slice, only RigID is cleared, and the last
        /// frequency and mode remain. Exceptions are ignored.
        /// </summary>
        public static void Poll()
        {
            try
            {
                if (!Initialized)
                {
                    Initialize();
                }

                if (radioList != null && radioList.Count > 0 && radioList[0].ActiveSlice != null)
                {
                    numFrequency = radioList[0].ActiveSlice.Freq;
                    strMode = radioList[0].ActiveSlice.DemodMode;
                    strFrequency = numFrequency.ToString("N5");
                    RigID = radioList[0].ClientID;
                }
                else
                {
                    RigID = "";
                }
            }
            catch (Exception)
            {
                // unable to poll the rig.
            }
        }



        #endregion

        #region Actions
        /// <summary>
        /// Does nothing when there is no radio or active slice; errors are shown in a message box.
        /// </summary>
        public static void ChangeFrequency(double freq)
        {
            try
            {
                if (radioList != null && radioList.Count > 0)
                {
                    if (radioList[0].ActiveSlice != null)
                    {
                        radioList[0].ActiveSlice.Freq = freq;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Change Freq Error");
            }
        }

        public static void ChangeMode(string mode)
        {
            try
            {
                if (radioList != null && radioList.Count > 0)
                {
                    if (radioList[0].ActiveSlice != null)
                    {
                        radioList[0].ActiveSlice.DemodMode = mode;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Change Mode Error");
            }
        }

        /// <summary>
        /// Sets Mox on radio 0 to key the transmitter. An active slice is required even though Mox
        /// belongs to the radio; SetRigToReceive mirrors this with false.
        /// </summary>
        public static void SetRigToTransmit()
        {
            try
            {
                if (radioList != null && radioList.Count > 0)
                {
                    if (radioList[0].ActiveSlice != null)
                    {
                        radioList[0].Mox = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Flex Can't Transmit Error");
            }
        }

        public static void SetRigToReceive()
        {
            try
            {
                if (radioList != null && radioList.Count > 0)
                {
                    if (radioList[0].ActiveSlice != null)
                    {
                        radioList[0].Mox = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Flex Can't Receive Error");
            }
        }
        #endregion

        #region Spots
        /// <summary>
        /// Posts a DX Spot to the Flex.
        /// </summary>
        /// <param name="call">call</param>
        /// <param name="prefix">prefix</param>
        /// <param name="freq">frequency</param>
        /// <param name="d">datetime</param>
        public static void PostSpotToFlex(string call, string prefix, string freq, DateTime d, string newMultiplier = "", string LoTW = "", string country = "", string band = "", string mode = "")
        {
            try
            {
                // Initializes on first use, so a spot arriving before any Poll still starts
                // discovery. The spot is sent only once a radio with an active slice is present.
                if (!Initialized)
                {
                    Initialize();
                }

                if (radioList != null && radioList.Count > 0)
                {
                    if (radioList[0].ActiveSlice != null)
                    {
                        Spot s = new Spot();
                        s.Callsign = call;
                        double frequency = 0.0;
                        // An unparseable frequency becomes 0. The same value is used for both RX
                        // and TX.
                        Double.TryParse(freq, out frequency);
                        s.RXFrequency = frequency;
                        s.TXFrequency = frequency;
                        s.Mode = mode;
                        s.Color = "#FF00FF00";
                        s.Source = "FENVIDEX";
                        // The spot expires after 1500 seconds (25 minutes). The timestamp is the
                        // current UTC time, not the spot's own time.
                        s.LifetimeSeconds = 1500;
                        s.Priority = 3;
                        s.Timestamp = DateTime.UtcNow;

                        radioList[0].RequestSpot(s);
                    }
                }
            }
            catch
            {

            }
        }



        #endregion

    }
}
