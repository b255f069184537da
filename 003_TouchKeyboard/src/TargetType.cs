/*
 * Lists device targets with explicit integer values, so each member keeps a fixed number whatever
 * its position.
 */
namespace TouchKeyboard
{
    public enum TargetType
    {
        Win8Atom = 0,
        SurfacePro = 1,
        CintiqCompanion = 2,
        SurfacePro3 = 3,
        WQ1 = 4,
        EP121 = 5,
        VivoTab8 = 6,
        Vaio11 = 7,
        ThinkpadYoga = 8,
        VaioZ = 9
    }
}
