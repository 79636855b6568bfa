/*
 * Search-operator string fragments; NOT, ANDOR and AND include a leading space.
 */
namespace DocDrive_Windows.Model.Constant
{
    public static class SearchParams
    {
        public const string NOT = " -";
        public const string ANDOR = " |";
        public const string OR = "|";
        public const string AND = " ";
    }
}
