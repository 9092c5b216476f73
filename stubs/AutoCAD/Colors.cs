// Stand-in for AutoCAD's Autodesk.AutoCAD.Colors namespace (not AutoCAD itself): the plug-in
// only names the Color type.
namespace Autodesk.AutoCAD.Colors
{
    public sealed class Color
    {
    }
}
namespace Autodesk.AutoCAD.Internal { internal static class NamespacePlaceholder { } }
namespace Autodesk.AutoCAD.DatabaseServices.Filters { internal static class NamespacePlaceholder { } }
