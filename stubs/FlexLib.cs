// Stand-in for FlexLib, the library of a networked (Flex) radio, which isn't served here.
// There is no radio on the network: Init announces one plain radio whose active slice holds
// the frequency and mode it is set to, and which keeps its transmit state and the spots sent to it.
using System;
using System.Collections.Generic;

namespace Flex.Smoothlake.FlexLib
{
    public static class API
    {
        public delegate void RadioAddedEventHandler(Radio radio);
        public delegate void RadioRemovedEventHandler(Radio radio);
        public static event RadioAddedEventHandler RadioAdded;
        public static event RadioRemovedEventHandler RadioRemoved;
        public static string ProgramName { get; set; }

        public static void Init()
        {
            RadioAdded?.Invoke(new Radio());
        }

        public static void Remove(Radio radio)
        {
            RadioRemoved?.Invoke(radio);
        }
    }

    public class Slice
    {
        public double Freq { get; set; } = 14.025;
        public string DemodMode { get; set; } = "CW";
    }

    public class Spot
    {
        public string Callsign { get; set; }
        public string Mode { get; set; }
        public string Color { get; set; }
        public string Source { get; set; }
        public double RXFrequency { get; set; }
        public double TXFrequency { get; set; }
        public int LifetimeSeconds { get; set; }
        public int Priority { get; set; }
        public DateTime Timestamp { get; set; }
    }

    public class Radio
    {
        public Slice ActiveSlice { get; private set; }
        public string ClientID { get; } = Guid.NewGuid().ToString();
        public bool Mox { get; set; }
        public List<Spot> Spots { get; } = new List<Spot>();

        public bool Connect()
        {
            ActiveSlice = new Slice();
            return true;
        }

        public void RequestSpot(Spot spot)
        {
            Spots.Add(spot);
        }
    }
}
