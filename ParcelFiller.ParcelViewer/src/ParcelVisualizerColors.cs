/*
 * Supplies ParcelVisualizer with article colours. ColorGenerator steps through a palette built
 * once by fillColors2 and hands out its entries in order, wrapping round at the end. The palette
 * comes from stepping hue, saturation and brightness in HSB space, keeping only colours that land
 * in an unused coarse RGB bucket, until the size cap is passed. Each generator holds only its own
 * position. AssignColorsToPackets creates a new one for every pass, so it always starts at the
 * palette's first colour, and Reset rewinds an existing one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Quaretix.InShop.Misc.Drawing;

namespace ParcelFiller.ParcelViewer
{
    public partial class ParcelVisualizer
    {
        /// <summary>
        /// A stateful cursor over the shared palette; instances differ only in their position.
        /// </summary>
        private class ColorGenerator
        {
            /// <summary>
            /// The palette stops growing once it has more than 150 entries (151 colours).
            /// </summary>
            private const int MAX_COLORS_COUNT = 150;
            private int _index = 0;
            /// <summary>
            /// Built once per process and shared by all generators; only the index belongs to each
            /// instance.
            /// </summary>
            private static Color[] _allColors = fillColors2();
            /// <summary>
            /// Returns the colour at the current position, then advances. The palette always has at
            /// least one entry, because the first candidate in fillColors2 finds the bucket table
            /// empty.
            /// </summary>
            public Color getNextColor()
            {
                var result = _allColors[_index];
                _index++;
                // Wraps back to the start, so the 152nd article reuses the first colour.
                if (_index > _allColors.Length - 1)
                    _index = 0;
                return result;
            }
            /// <summary>
            /// Builds a fixed list in four parts: 13 named colours, then a copy of each of those 13
            /// passed through HSBColor.adjustBrightness with −10, then groups of 15 and 14 named
            /// colours, giving 55 entries in all.
            /// </summary>
            private static Color[] fillColors()
            {
                List<Color> allColors = new List<Color>();
                allColors.AddRange(new Color[] {
                    Color.LightBlue,
                    Color.PaleVioletRed,
                    Color.PaleGoldenrod,
                    Color.WhiteSmoke,

                    Color.LightGreen,
                    Color.BlueViolet,
                    Color.Salmon,
                    Color.LightYellow,

                    Color.LightPink,
                    Color.MediumSeaGreen,
                    Color.SaddleBrown,
                    Color.LawnGreen,
                    Color.PaleVioletRed
                });
                // světlé ok
                // tmavé
                int stopCount = allColors.Count;
                // stopCount is taken before the loop, so only the 13 original entries are adjusted
                // and the copies appended inside the loop are not visited again.
                for (int i = 0; i < stopCount; i++)
                {
                    Color item = allColors[i];
                    var hsb = new HSBColor(item);
                    Color btmColor = HSBColor.adjustBrightness(item, -10);
                    allColors.Add(btmColor);
                }

                allColors.AddRange(new Color[] {
                    Color.RoyalBlue,
                    Color.Ivory,
                    Color.LightSeaGreen,
                    Color.MediumVioletRed,
                    Color.LightGoldenrodYellow,
                    Color.MediumSlateBlue,
                    Color.MistyRose,
                    Color.SkyBlue,
                    Color.SeaGreen,
                    Color.SandyBrown,
                    Color.LightCyan,
                    Color.LightGray,
                    Color.Snow,
                    Color.Teal,
                    Color.IndianRed

                });

                allColors.AddRange(new Color[] {
                     Color.DarkBlue,
                Color.DarkCyan,
                Color.DarkGoldenrod,
                Color.DarkKhaki,
                Color.LightSalmon,
                Color.DarkOrange,
                Color.DarkOrchid,
                Color.DarkSlateBlue,
                Color.GreenYellow,
                Color.DarkTurquoise,
                Color.Honeydew,
                Color.Indigo,
                Color.Lavender,
                Color.DarkRed
                });

                return allColors.ToArray();
            }
            /// <summary>
            /// There are four brightness levels (98, 83, 68, 53), four saturations and six hues per
            /// pass, so the loops offer up to 20 × 4 × 4 × 6 = 1920 candidates. They return as soon
            /// as the cap is passed.
            /// </summary>
            private static Color[] fillColors2()
            {
                List<Color> allColors = new List<Color>();
                var hsb3 = new HSBColor(Color.LightSeaGreen);
                double startHue = hsb3.Hue;
                // Base saturations for the four passes at each brightness level; the jj variant
                // rule may add 10 to them.
                double[] satStart = { 50, 15, 25, 65 };
                int jj = 0;
                int hueDelta = 60;
                Dictionary<string, bool> diffColors = new Dictionary<string, bool>();
                // Hue steps by 60°, plus 11° after every saturation pass, shifting from the last
                // accepted hue. Brightness runs from 98 down to 40 in steps of 15, and the jj
                // counter alternates darker, lighter and more saturated variants.
                for (int i = 0; i < 20; i++)
                {
                    for (int b = 98; b >= 40; b -= 15)

                        for (int j = 0; j < 4; j++)
                        {
                            double sat = satStart[j];
                            double hue = startHue;
                            for (int k = 0; k < 6; k++)
                            {
                                // hue is the start hue of this saturation pass, so the six
                                // candidates lie 0, hueDelta, 2 × hueDelta and so on away from it.
                                // With the first hueDelta of 60 they span 0° to 300° in 60° steps.
                                double hue2 = (k * hueDelta) + hue;
                                double brightness = b;
                                double sat2 = sat;
                                // jj % 3 always matches one of the first three branches, so the %
                                // 5 branch is never reached.
                                if (jj % 3 == 1)
                                    brightness -= 10;
                                else if (jj % 3 == 2)
                                    brightness += 10;
                                else if (jj % 3 == 0)
                                    sat2 += 10;
                                else if (jj % 5 == 0)
                                    sat2 = 100;

                                // Alpha 255 makes every palette colour opaque; the face-drawing
                                // code later replaces the alpha with its own opacity through
                                // Color.FromArgb.
                                var hsb2 = new HSBColor(hue2, sat2, brightness, 255);
                                Color clr2 = hsb2.RGB;
                                // Colours are bucketed into 16-level steps per channel; a colour
                                // whose bucket is already taken is skipped, so neighbouring
                                // colours differ visibly.
                                int div = 16;
                                int r = clr2.R / div;
                                int g = clr2.G / div;
                                int b1 = clr2.B / div;

                                // For example, RGB 200, 100, 50 gives buckets 12, 6, 3 and the key
                                // "12.6.3".
                                string key = string.Join(".", r, g, b1);
                                if (diffColors.ContainsKey(key))
                                    continue;
                                diffColors.Add(key, true);
                                allColors.Add(clr2);
                                if (allColors.Count > MAX_COLORS_COUNT)
                                    return allColors.ToArray();

                                // Reached only for accepted colours, so a skipped duplicate
                                // neither moves the start hue nor changes the variant chosen by
                                // jj.
                                startHue = hue2;
                                jj++;
                            }
                            hueDelta +=11;

                        }
                }
                return allColors.ToArray();
            }

            /// <summary>
            /// Performs Count / 2 swaps between randomly chosen positions, using a new Random on
            /// each call, and skips draws where both positions are the same.
            /// </summary>
            private static void Randomize(List<Color> list)
            {
                Random rnd = new Random();
                for (int i = 0; i < list.Count/2; i++)
                {
                    int index1 = rnd.Next(list.Count);
                    int index2 = rnd.Next(list.Count);

                    if (index1 == index2)
                    {
                        continue;
                    }
                    Swap(list, index1, index2);
                }
            }

            /// <summary>
            /// Exchanges the two entries in place through a temporary.
            /// </summary>
            private static void Swap(List<Color> list, int index1, int index2)

            {
                Color item = list[index2];
                list[index2] = list[index1];
                list[index1] = item;
            }

            /// <summary>
            /// Rewinds this generator so its next colour is the palette's first; the shared palette
            /// itself is not rebuilt.
            /// </summary>
            internal void Reset()
            {
                _index = 0;
            }
        }
    }
}
