using System.Collections;

namespace Talratix.SecsToTool.Common
{
    /// <summary>
    /// A node of a message body: a value with its format, or a list of child items.
    /// </summary>
    public class SECsItem
    {
        private ArrayList _items = new ArrayList();

        public SECsFormat Format;
        public object Value;
        public object Tag;
        public string Name;

        public int Count
        {
            get { return _items.Count; }
        }

        public SECsItem this[int index]
        {
            get { return (SECsItem)_items[index]; }
        }

        /// <summary>
        /// The first child with that name, or null when there is none.
        /// </summary>
        public SECsItem this[string name]
        {
            get
            {
                foreach (SECsItem item in _items)
                {
                    if (item.Name == name)
                    {
                        return item;
                    }
                }
                return null;
            }
        }

        public SECsItem Items(int index)
        {
            return this[index];
        }

        public SECsItem Items(string name)
        {
            return this[name];
        }

        public SECsItem Add()
        {
            return Add(new SECsItem());
        }

        public SECsItem Add(string name)
        {
            SECsItem item = new SECsItem();
            item.Name = name;
            return Add(item);
        }

        public SECsItem Add(SECsItem item)
        {
            _items.Add(item);
            return item;
        }
    }
}
