// Stand-in for AutoCAD's Autodesk.AutoCAD.Colors namespace (not AutoCAD itself).
namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod { ByLayer = 192, ByBlock = 193, ByColor = 194, ByAci = 195, None = 200 }

    public sealed class Color
    {
        Color(ColorMethod method, short index, byte r, byte g, byte b) { ColorMethod = method; ColorIndex = index; Red = r; Green = g; Blue = b; }
        public ColorMethod ColorMethod { get; }
        public short ColorIndex { get; }
        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }
        public static Color FromColorIndex(ColorMethod method, short index) => new Color(method, index, 0, 0, 0);
        public static Color FromRgb(byte r, byte g, byte b) => new Color(ColorMethod.ByColor, 0, r, g, b);
        public override string ToString() => ColorMethod == ColorMethod.ByColor ? Red + "," + Green + "," + Blue : ColorMethod == ColorMethod.ByAci ? ColorIndex.ToString() : ColorMethod.ToString();
    }
}
namespace Autodesk.AutoCAD.Internal { internal static class NamespacePlaceholder { } }
namespace Autodesk.AutoCAD.DatabaseServices.Filters { internal static class NamespacePlaceholder { } }
