// Stand-in for DynamicDataDisplay's data sources (the library is not served by any registry
// here): EnumerableDataSource turns items into points through its mappings and reports when its
// collection changes.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;

namespace Microsoft.Research.DynamicDataDisplay.DataSources
{
    public class EnumerableDataSource<T>
    {
        private readonly IEnumerable<T> data;
        private Func<T, double> xMapping;
        private Func<T, double> yMapping;

        public EnumerableDataSource(IEnumerable<T> data)
        {
            this.data = data;
            if (data is INotifyCollectionChanged observable)
            {
                observable.CollectionChanged += (sender, e) => DataChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler DataChanged;

        public void SetXMapping(Func<T, double> mapping)
        {
            xMapping = mapping;
        }

        public void SetYMapping(Func<T, double> mapping)
        {
            yMapping = mapping;
        }

        public List<Point> GetPoints()
        {
            return data.Select(item => new Point(xMapping(item), yMapping(item))).ToList();
        }
    }

    public class ObservableDataSource<T>
    {
    }
}
