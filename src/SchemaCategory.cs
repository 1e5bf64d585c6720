/*
 * Pairs a category's number and name, both held as strings.
 */
namespace Obremex.LuckyDraw
{
    public class SchemaCategory
    {
        public string Number { get; set; }
        public string Name { get; set; }
    }
}
