// Stand-in for the program's hidden string table, which is not shipped: it decodes nothing
// and returns an empty string for every id.
namespace btFy13pd5uf4WC4h18
{
    public static class kgbOBx7BanbFa22Hp9
    {
        public static string ol99ukmDA(int id)
        {
            return string.Empty;
        }
    }
}
