/*
 * Name and new value passed when setting a stored variable.
 */
namespace Exchange.Models
{
    public class SetVariableArgs
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
