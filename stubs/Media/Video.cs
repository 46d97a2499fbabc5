// Stand-in for XNA's Video (MonoGame DesktopGL has no video playback): only a duration, loaded
// from an XML content asset (e.g. Content/video/intro.xml) by MonoGame's reflective reader.
using System;

namespace Microsoft.Xna.Framework.Media
{
    public class Video
    {
        public TimeSpan Duration { get; set; }
    }
}
