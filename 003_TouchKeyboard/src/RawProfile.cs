/*
 * Holds a profile's name, parser class name and X and Y values. ToString returns the name, so a
 * list shows profiles by name.
 */
namespace TouchKeyboard
{
    internal class RawProfile
    {
        public string Name;
        public int X;
        public int Y;
        public string ClassName;

        public RawProfile(string name, string className, int x, int y)
        {
            Name = name;
            X = x;
            Y = y;
            ClassName = className;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
