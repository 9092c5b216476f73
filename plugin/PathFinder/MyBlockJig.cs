using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace PathFinder
{
    /// <summary>
    /// Lets the user drag a reference of a block definition to its place. Only the position is
    /// returned; the caller inserts the reference itself when the status is OK.
    /// </summary>
    public class MyBlockJig : EntityJig
    {
        private Point3d _position;

        public MyBlockJig() : base(new BlockReference(Point3d.Origin, ObjectId.Null))
        {
        }

        public PromptResult DragMe(ObjectId blockDefId, out Point3d position)
        {
            ((BlockReference)Entity).BlockTableRecord = blockDefId;
            PromptResult result = Application.DocumentManager.MdiActiveDocument.Editor.Drag(this);
            position = _position;
            return result;
        }

        protected override SamplerStatus Sampler(JigPrompts prompts)
        {
            PromptPointResult result = prompts.AcquirePoint(new JigPromptPointOptions("\nSpecify insertion point: "));
            if (result.Status != PromptStatus.OK)
            {
                return SamplerStatus.Cancel;
            }
            if (result.Value.IsEqualTo(_position))
            {
                return SamplerStatus.NoChange;
            }
            _position = result.Value;
            return SamplerStatus.OK;
        }

        protected override bool Update()
        {
            ((BlockReference)Entity).Position = _position;
            return true;
        }
    }
}
