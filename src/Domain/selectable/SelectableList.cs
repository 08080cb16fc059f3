/*
 * List of selectable captions: building it from strings marks every item selected,
 * SelectedCaptions returns the selected captions in list order, and ApplySelection sets every item
 * at once.
 */
using System.Collections.Generic;
using System.Linq;

namespace Domain.selectable
{
    public class SelectableList : List<SelectableItem>
    {
        public SelectableList()
        {
        }

        /// <summary>
        /// A null captions list throws from Select, and duplicate captions become separate items.
        /// </summary>
        public SelectableList(List<string> captions) : base(captions.Select(c => new SelectableItem { Caption = c, Selected = true }))
        {
        }

        public List<string> SelectedCaptions()
        {
            return this.Where(item => item.Selected).Select(item => item.Caption).ToList();
        }

        public void ApplySelection(bool selected)
        {
            ForEach(item => item.Selected = selected);
        }
    }
}
