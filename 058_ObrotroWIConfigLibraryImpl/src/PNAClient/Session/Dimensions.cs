/*
 * An immutable width and height pair, ordered by width first and then by height, which lets size
 * lists be kept sorted. For example, 1024×768 is greater than 800×1024 because width decides.
 * 1024×600 is less than 1024×768 because the widths tie and height decides.
 */
using Obrotro.WI.Configuration.PNAClient.Session;

namespace Obrotro.WI.ConfigLibraryImpl.PNAClient.Session
{
    public class Dimensions : IDimensions
    {
        int width, height;

        public Dimensions(int w, int h)
        {
            width = w;
            height = h;
        }

        public int Width
        {
            get
            {
                return width;
            }
        }

        public int Height
        {
            get
            {
                return height;
            }
        }

        public static bool operator >(Dimensions a, Dimensions b)
        {
            // Both ordering operators are strict and neither holds for equal sizes, which lets a
            // list scan stop on an equal entry.
            return (a.Width > b.Width) ||
                   ((a.Width == b.Width) && (a.Height > b.Height));
        }

        public static bool operator <(Dimensions a, Dimensions b)
        {
            return (a.Width < b.Width) ||
                   ((a.Width == b.Width) && (a.Height < b.Height));
        }

        public static bool operator ==(Dimensions a, Dimensions b)
        {
            return (a.Width == b.Width) && (a.Height == b.Height);
        }

        public static bool operator !=(Dimensions a, Dimensions b)
        {
            return (a.Width != b.Width) ||
                   !(a.Height == b.Height);
        }

        public override bool Equals(object obj)
        {
            return (obj is Dimensions) && (this == (Dimensions) obj);
        }

        public override int GetHashCode()
        {
            // Equal sizes always hash alike, but swapped sizes such as 640×480 and 480×640
            // collide.
            return width ^ height;
        }
    }
}
