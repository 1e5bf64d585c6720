// Replaces the maker's common library (Obremex.CommonLib), which is not available.
// This file stands for its name/value pair used as a ComboBox data source.
namespace Obremex.CommonLib.Model
{
    public class Dictionary
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
