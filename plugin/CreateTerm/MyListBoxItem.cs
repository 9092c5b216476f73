/*
 * Declares an empty internal class with only a parameterless constructor.
 */
namespace CreateTerm
{
    internal class MyListBoxItem
    {
        public MyListBoxItem()
        {
        }
    }
}
