/*
 * An option with a caption and a selected flag, the form FilterManager uses for its filter
 * choices.
 */
namespace Domain.selectable
{
    public class SelectableItem
    {
        public string Caption { get; set; }
        public bool Selected { get; set; }
    }
}
