/*
 * Reads a parcel size and a list of packets from the command line or from XML files, packs the
 * packets into that one parcel with the packing library, and prints how many fit, the filled
 * percentage and every packet left out. Main sorts each argument into the size, a packet spec, an
 * XML file or the show flag, using ParseSize, ParsePacket and LoadPackets. An optional --show
 * opens the packed parcel in a viewer window through Show. The exit code is 0 when every packet
 * was placed, 1 when some were not, and 2 for bad input.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using ParcelFiller.ParcelInterfaces;
using ParcelFiller.ParcelViewer;
using Filler = ParcelFiller.ParcelFiller;

namespace ParcelPack
{
    /// <summary>
    /// Packs packets into one parcel with ParcelFiller and prints the result; --show opens it in ParcelViewer.
    /// </summary>
    static class Program
    {
        const string Usage =
            "usage: ParcelPack LxWxH (NAME:LxWxH[:WEIGHT][:up] ... | packets.xml) [--show[=SECONDS]]\n" +
            "  up = the packet must keep its upper side up; packets.xml = <packets><packet><name/><length/><width/><height/>[<weight/>][<keepupside>1</keepupside>]</packet>...</packets>";

        /// <summary>
        /// Windows Forms, which Show uses for the viewer window, needs the single-threaded
        /// apartment on this thread.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            try
            {
                float[] size = null;
                var packets = new List<IPacket>();
                int showSeconds = -1;
                foreach (string arg in args)
                {
                    // Arguments may come in any order: --show anywhere, then the first other
                    // argument is the parcel size, and after it every ".xml" name adds a file of
                    // packets while everything else is one packet spec. "--show=5" gives 5
                    // seconds; a bare "--show" gives 0, which leaves the window open until the
                    // user closes it.
                    if (arg.StartsWith("--show"))
                        showSeconds = arg.StartsWith("--show=") ? int.Parse(arg.Substring(7)) : 0;
                    else if (size == null)
                        size = ParseSize(arg);
                    else if (arg.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                        packets.AddRange(LoadPackets(arg));
                    else
                        packets.Add(ParsePacket(arg));
                }
                // Both a size and at least one packet are required; with neither, usage is printed
                // and the run ends with code 2 before any packing is done.
                if (size == null || packets.Count == 0)
                {
                    Console.Error.WriteLine(Usage);
                    return 2;
                }

                var parcel = new Filler.Parcel("Parcel", size[0], size[1], size[2]);
                var filler = new Filler.ParcelFiller { Parcel = parcel };
                Filler.PlaceListResult result = filler.PlacePackets(packets, null);

                Console.WriteLine("Parcel {0}: {1} of {2} packets placed, filled {3:0.0} % ({4})",
                    parcel.Size, parcel.AllPackets.Count, packets.Count, parcel.FilledVolumePercentage, parcel.DurationMS);
                if (!result.Result)
                {
                    Console.WriteLine("Not all packets placed: {0}", result.Reason);
                    // When the result lists no unplaced packets, every input packet is printed as
                    // unplaced.
                    foreach (IPacket packet in result.UnplacedPackets ?? packets)
                        Console.WriteLine("  unplaced: {0} {1} × {2} × {3}", packet.Name, packet.Length, packet.Width, packet.Height);
                }

                if (showSeconds >= 0)
                    Show(parcel, showSeconds);
                return result.Result ? 0 : 1;
            }
            catch (Exception ex) when (ex is FormatException || ex is XmlException || ex is System.IO.IOException)
            {
                // Only format, XML and I/O errors are turned into the usage message and code 2;
                // any other exception escapes Main.
                Console.Error.WriteLine(ex.Message);
                Console.Error.WriteLine(Usage);
                return 2;
            }
        }

        static float[] ParseSize(string text)
        {
            // The text is lowercased first, so "10X20X30" splits like "10x20x30". The numbers are
            // parsed with the invariant culture, so "10x20x2.5" gives 10, 20 and 2.5 on every
            // locale, and a bad number throws a FormatException that Main reports.
            string[] parts = text.ToLowerInvariant().Split('x');
            if (parts.Length != 3)
                throw new FormatException("size must be LxWxH: " + text);
            return Array.ConvertAll(parts, part => float.Parse(part, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// NAME:LxWxH[:WEIGHT][:up]
        /// </summary>
        static IPacket ParsePacket(string text)
        {
            // "box:10x20x30:1.5:up" gives the name "box", size 10, 20, 30, weight 1.5 and a kept
            // upper side. Parts after the size may come in any order; each one other than "up" is
            // parsed as the weight, so the last such part wins, and without one the weight stays
            // 0.
            string[] parts = text.Split(':');
            if (parts.Length < 2)
                throw new FormatException("packet must be NAME:LxWxH[:WEIGHT][:up]: " + text);
            float[] size = ParseSize(parts[1]);
            float weight = 0;
            bool keepUpSide = false;
            for (int i = 2; i < parts.Length; i++)
            {
                if (parts[i] == "up")
                    keepUpSide = true;
                else
                    weight = float.Parse(parts[i], CultureInfo.InvariantCulture);
            }
            return new Packet(parts[0], size[0], size[1], size[2], weight, keepUpSide);
        }

        static IEnumerable<IPacket> LoadPackets(string fileName)
        {
            var document = new XmlDocument();
            // The method is an iterator, so the file is loaded only when Main's AddRange
            // enumerates it, and load errors are still raised inside Main's try block.
            document.Load(fileName);
            foreach (XmlNode node in document.SelectNodes("//packet"))
                yield return new Packet(node);
        }

        /// <summary>
        /// Shows the parcel in a window; with seconds &gt; 0 the window closes by itself.
        /// </summary>
        static void Show(IParcel parcel, int seconds)
        {
            Application.EnableVisualStyles();
            var form = new Form { Text = "ParcelPack", Width = 960, Height = 700 };
            var viewer = new ParcelViewer { Dock = DockStyle.Fill };
            form.Controls.Add(viewer);
            // The parcel is given to the viewer only when the form is first shown, not while the
            // form is being built.
            form.Shown += (sender, e) => viewer.Parcel = parcel;
            if (seconds > 0)
            {
                // The interval is in milliseconds, so 5 seconds gives 5000; this timer ticks on
                // the UI thread, so closing the form from Tick ends Application.Run below and Show
                // returns.
                var timer = new Timer { Interval = seconds * 1000 };
                timer.Tick += (sender, e) => form.Close();
                timer.Start();
            }
            Application.Run(form);
        }
    }
}
