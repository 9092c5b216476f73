// Stand-in for CSharpJExcel (not the real library): the format constants that GetSpec
// uses, as NPOI's values.
using NPOI.HSSF.Util;

namespace CSharpJExcel.Jxl.Format
{
    public enum Border { ALL }

    public enum BorderLineStyle { THIN = NPOI.SS.UserModel.BorderStyle.Thin }

    public class Colour
    {
        public static readonly Colour PALE_BLUE = new Colour(HSSFColor.PaleBlue.Index);

        internal readonly short index;

        Colour(short index) { this.index = index; }
    }
}
