/*
 * A named string value, the shape of one variable.
 */
namespace Exchange.Models
{
    public class Variable
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
