/*
 * BindingList over a caller's list that can be re-sorted in place by a property name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Infra.Type
{
    public class ExtendedBindingList<T> : BindingList<T>
    {
        public ExtendedBindingList(List<T> itens) : base(itens)
        {
        }

        public void Sort(string propertyName)
        {
            // An unknown propertyName gives null here, and the sort then throws; the values must
            // be comparable with each other.
            var propriedade = typeof(T).GetProperty(propertyName);
            var ordenados = Items.OrderBy(item => propriedade.GetValue(item, null)).ToList();
            // Items is the list given to the constructor, so the caller's list is reordered too;
            // direct edits raise no item events, which is why ResetBindings follows.
            Items.Clear();
            foreach (var item in ordenados)
                Items.Add(item);

            ResetBindings();
        }
    }
}
