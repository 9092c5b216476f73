namespace GetSpec
{
    using System.Windows.Forms;

    /// <summary>
    /// Asks where to save the specification file
    /// </summary>
    public class PathToSpec
    {
        /// <summary>
        /// Shows a save dialog for an Excel 97-2003 file; returns the chosen path, or "" on cancel
        /// </summary>
        public string SaveFileAs()
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "Excel 97-2003 (*.xls)|*.xls";
                dialog.DefaultExt = "xls";
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : "";
            }
        }
    }
}
