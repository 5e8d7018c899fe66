/*
 * Pairs a numeric value with a display label, forming one option of a drop-down list.
 */
namespace ZALLADOR.Objetos
{
    public class DropDown
    {
        public int value { get; set; }
        public string label { get; set; }
    }
}
