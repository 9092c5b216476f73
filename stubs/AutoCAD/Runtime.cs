// Stand-in for AutoCAD's Autodesk.AutoCAD.Runtime namespace (not AutoCAD itself).
namespace Autodesk.AutoCAD.Runtime
{
    [System.AttributeUsage(System.AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandMethodAttribute : System.Attribute
    {
        public CommandMethodAttribute(string globalName) { GlobalName = globalName; }
        public string GlobalName { get; }
    }

    public enum ErrorStatus { InvalidInput = 3, KeyNotFound = 4, DuplicateKey = 5, WasErased = 6, NullObjectId = 7, InvalidSymbolTableName = 8, OnLockedLayer = 9 }

    public class Exception : System.Exception
    {
        public Exception(ErrorStatus status, string message) : base(message) { ErrorStatus = status; }
        public ErrorStatus ErrorStatus { get; }
    }
}
