/*
 * Pairs display text with an arbitrary value; ToString returns Text, so a list control shows the
 * label.
 */
namespace QuadeRex
{
    public class ComboboxItem
    {
        public string Text { get; set; }
        public object Value { get; set; }
        public override string ToString()
        {
            return Text;
        }
    }
}
