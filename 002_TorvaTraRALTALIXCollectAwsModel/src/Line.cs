/*
 * Wraps a single string value so a list of strings becomes a list of objects.
 */
namespace TorvaTra.RALTALIX.CollectAwsModel
{
    public class Line
    {
        public string Value { get; set; }
        public Line() { }

        public Line(string value) {
            Value = value;
        }
    }

}
