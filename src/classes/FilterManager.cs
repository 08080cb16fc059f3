/*
 * Filters a list of T by column values, like a spreadsheet auto-filter. OriginalData keeps every
 * item, FilteredData holds the items that pass, and filters is an ordered list of per-property
 * Filters. Each Filter's options are the distinct values of its property, rendered as text.
 * ApplyFilters passes OriginalData through each filter in turn; after each one it rebuilds the
 * later filters' options from the narrowed items, keeping earlier selections by caption. A filter
 * whose options are all selected lets every item through. Add, Remove, Insert and SetItem write to
 * both lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Domain.selectable;
using Infra.Type;
using Infra.TypeExtension;

namespace Facilities.classes {
  public class FilterManager<T> where T : new() {
    /// <summary>
    /// Order matters: each filter limits the options offered by the filters after it.
    /// </summary>
    private List<Filter> filters = new List<Filter>();

    public BindingList<T> OriginalData { get; set; }
    public BindingList<T> FilteredData { get; set; }
    /// <summary>
    /// Assigning a new list re-runs the filtering at once.
    /// </summary>
    public List<Filter> Filters { get => filters; set {
      filters = value;
      ApplyFilters();
    } }

    public FilterManager() {
      OriginalData = new BindingList<T>();
      FilteredData = new BindingList<T>();
    }

    public FilterManager(BindingList<T> originalData) {
      OriginalData = originalData;
      FilteredData = new BindingList<T>(originalData.ToList());
    }

    public FilterManager(IEnumerable<T> originalData) {
      OriginalData = new BindingList<T>(originalData.ToList());
      FilteredData = new BindingList<T>(originalData.ToList());
    }

    public SelectableList GetOptions(string columnName) {
      // On the first request for a column, the existing filters are applied first. The new
      // filter's options are built from the items that pass them, and the filter is appended last.
      var filter = filters.Where(f => f.Name == columnName).FirstOrDefault();
      if (filter == null) {
        ApplyFilters();
        filter = new Filter(columnName);
        buildOptions(FilteredData, filter);
        filters.Add(filter);
      }

      return filter.Options;
    }

    public void ApplyFilters() {
      var filteredData = new BindingList<T>(OriginalData);
      for (int i = 0; i < filters.Count; i++) {
        filteredData = select(filteredData, filters[i]);
        // With filters [A, B], a selection in A rebuilds B's options only from the items A kept.
        rebuildOptions(filteredData, i + 1);
      }

      FilteredData.Replace(filteredData);
      FilteredData.ResetBindings();
    }

    public bool IsFiltered(string columnName) {
      var filter = filters.FirstOrDefault(f => f.Name == columnName);
      if (filter == null)
        return false;

      // A column counts as filtered when at least one of its options is deselected.
      return filter.Options.SelectedCaptions().Count != filter.Options.Count;
    }

    public bool IsFiltered() {
      bool hasAnyColumnFiltered = false;
      foreach (var filter in filters) {
        if (filter == null)
          continue;

        if (filter.Options.SelectedCaptions().Count != filter.Options.Count) {
          hasAnyColumnFiltered = true;
          break;
        }
      }

      return hasAnyColumnFiltered;
    }

    public void Add(T item) {
      FilteredData.Add(item);
      OriginalData.Add(item);
      FilteredData.ResetBindings();
    }

    public void Insert(int index, T item) {
      // The item goes to the given position in FilteredData but to the end of OriginalData.
      FilteredData.Insert(index, item);
      OriginalData.Add(item);
    }

    public void Remove(T item) {
      FilteredData.Remove(item);
      OriginalData.Remove(item);
      FilteredData.ResetBindings();
    }

    public void SetItem(int index, T item) {
      // The item at index must also be in OriginalData; IndexOf finds it so that its slot there is
      // replaced too.
      T oldItem = FilteredData[index];
      int originalDataIndex = OriginalData.IndexOf(oldItem);
      FilteredData[index] = item;
      OriginalData[originalDataIndex] = item;
      FilteredData.ResetItem(index);
    }

    public void SetFilteredData(IEnumerable<T> itens) {
      // Only FilteredData changes; OriginalData and filters stay as they are.
      FilteredData.Clear();
      foreach (var item in itens) {
        FilteredData.Add(item);
      }
    }

    public void ReplaceOriginalData(IEnumerable<T> itens) {
      if (OriginalData == null)
        OriginalData = new BindingList<T>(itens.ToList());
      else
        OriginalData.Replace(itens);

      if (FilteredData == null)
        FilteredData = new BindingList<T>(itens.ToList());
      else
        FilteredData.Replace(itens);

      if (filters != null && filters.Any()) {
        // The first filter's options are rebuilt from the full new data, since no filter comes
        // before it; ApplyFilters then rebuilds the rest.
        rebuildOptions(filters.First());
        ApplyFilters();
      }

      FilteredData.ResetBindings();
    }

    /// <summary>
    /// Items and Filter objects are copied by reference into new lists. A selection change on a
    /// shared Filter therefore shows in both managers.
    /// </summary>
    public static void Copy(FilterManager<T> origem, FilterManager<T> destino) {
      destino.FilteredData = new BindingList<T>();
      foreach (var itemFilter in origem.FilteredData) {
        destino.FilteredData.Add(itemFilter);
      }

      destino.OriginalData = new BindingList<T>();
      foreach (var itemOriginalData in origem.OriginalData) {
        destino.OriginalData.Add(itemOriginalData);
      }

      destino.filters = new List<Filter>();
      foreach (var itemFilter in origem.filters) {
        destino.filters.Add(itemFilter);
      }
    }

    public FilterManager<T> Clone() {
      FilterManager<T> clone = new FilterManager<T>();
      FilterManager<T>.Copy(this, clone);
      return clone;
    }

    public void ClearFilters() {
      filters.Clear();
    }
    
    public class Filter {
      public string Name { get; }
      public SelectableList Options { get; set; }

      public Filter(string name) {
        Name = name;
        Options = new SelectableList();
      }
    }

    private void buildOptions(BindingList<T> source, Filter filter) {
      var sortedList = new ExtendedBindingList<T>(source.ToList());
      sortedList.Sort(filter.Name);

      List<string> values = new List<string>();
      foreach (var item in sortedList) {
        string value = getPropertyValue(item, filter.Name);
        // Null and blank values become an empty caption. Distinct keeps the first occurrence of
        // each caption in sortedList's order.
        values.Add(value ?? string.Empty);
      }

      filter.Options = new SelectableList(values.Distinct().ToList());
    }

    private void rebuildOptions(Filter filter) {
      // Every rebuilt option starts deselected and takes back its earlier state only if its
      // caption existed before. Old {X selected, Y not} with new values X and Z gives X selected
      // and Z deselected.
      Dictionary<string, SelectableItem> pastSelection = filter.Options.ToDictionary(p => p.Caption);

      buildOptions(OriginalData, filter);
      filter.Options.ApplySelection(false);

      foreach (var option in filter.Options) {
        if (!pastSelection.ContainsKey(option.Caption))
          continue;

        option.Selected = pastSelection[option.Caption].Selected;
      }
    }

    private void rebuildOptions(BindingList<T> source, int startIndex) {
      for (int i = startIndex; i < filters.Count; i++) {
        Filter filter = filters[i];

        Dictionary<string, SelectableItem> pastSelection = filter.Options.ToDictionary(p => p.Caption);
        buildOptions(source, filter);
        filter.Options.ApplySelection(false);

        foreach (var option in filter.Options) {
          if (!pastSelection.ContainsKey(option.Caption))
            continue;

          option.Selected = pastSelection[option.Caption].Selected;
        }
      }
    }

    /// <summary>
    /// The named property must exist on the item's runtime type. Strings, ints, decimals and dates
    /// (as dd/MM/yyyy) are rendered; any other type or blank text gives an empty string, which
    /// matches the empty caption.
    /// </summary>
    private string getPropertyValue(T entity, string propertyName) {
      string value;
      PropertyInfo propertyInfo = entity.GetType().GetProperty(propertyName);
      var propertyValue = propertyInfo.GetValue(entity, null);
      if (propertyValue == null)
        return string.Empty;

      Type valueType = propertyValue.GetType();

      if (valueType == typeof(string))
        value = propertyValue as string;
      else if (valueType == typeof(int) || valueType == typeof(int?))
        value = (propertyValue as int?).Formatted();
      else if (valueType == typeof(decimal) || valueType == typeof(decimal?))
        value = (propertyValue as decimal?).Formatted();
      else if (valueType == typeof(DateTime) || valueType == typeof(DateTime?))
        value = (propertyValue as DateTime?).Value.ToString("dd/MM/yyyy");
      else 
        value = null;

      if (value == null || value.Trim().Length == 0)
        return string.Empty;

      return value;
    }

    private BindingList<T> select(BindingList<T> source, Filter filter) {
      BindingList<T> selected = new BindingList<T>();
      var selectedValues = filter.Options.SelectedCaptions();
      // When nothing is deselected, the source list itself is returned without checking each item.
      if (selectedValues.Count == filter.Options.Count)
        return source;

      foreach (var item in source) {
        string value = getPropertyValue(item, filter.Name);
        if (selectedValues.Contains(value))
          selected.Add(item);
      }

      return selected;      
    }
  }
}
