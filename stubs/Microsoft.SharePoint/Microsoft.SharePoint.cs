// Stand-in for the SharePoint server object model, which can't be had here: a plain in-memory
// site store with only the members the web part and its tests call. Each site URL keeps one web
// for the life of the process, every list template makes a custom list whose items take any
// field, and GetItems runs the CAML that the callers write (Where with And, Eq and Contains,
// OrderBy, RowLimit). It has one user, the site's owner, who holds every right.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.SharePoint
{
    public enum SPBasePermissions { EditListItems }

    public class SPSite : IDisposable
    {
        static readonly Dictionary<string, SPWeb> _webs = new Dictionary<string, SPWeb>();
        readonly string _url;

        /// <summary>
        /// Any URL is accepted here, while SharePoint's SPSite throws FileNotFoundException when no
        /// site is at the URL.
        /// </summary>
        public SPSite(string url)
        {
            _url = url;
        }

        public SPWeb OpenWeb()
        {
            if (!_webs.ContainsKey(_url))
                _webs[_url] = new SPWeb();
            return _webs[_url];
        }

        /// <summary>
        /// Does nothing here; SharePoint's SPSite.Dispose releases the site's resources.
        /// </summary>
        public void Dispose() { }
    }

    public class SPWeb : IDisposable
    {
        public SPListTemplateCollection ListTemplates = new SPListTemplateCollection();
        public SPListCollection Lists = new SPListCollection();

        /// <summary>
        /// Also empty, where SharePoint's SPWeb.Dispose closes the web.
        /// </summary>
        public void Dispose() { }
    }

    public class SPListTemplate { }

    public class SPListTemplateCollection
    {
        public SPListTemplate this[string name]
        {
            // The name is ignored and every name gives a template, whereas SharePoint returns the
            // template with that name.
            get { return new SPListTemplate(); }
        }
    }

    public class SPListCollection
    {
        readonly List<SPList> _lists = new List<SPList>();

        public SPList this[string title]
        {
            get
            {
                SPList _oList = _lists.FirstOrDefault(l => l.Title == title);
                if (_oList == null)
                    throw new ArgumentException("List '" + title + "' does not exist at this site.");
                return _oList;
            }
        }

        public Guid Add(string title, string description, SPListTemplate template)
        {
            if (_lists.Any(l => l.Title == title))
                throw new ArgumentException("A list titled '" + title + "' already exists.");
            SPList _oList = new SPList(title);
            _lists.Add(_oList);
            return _oList.ID;
        }

        public void Delete(Guid id)
        {
            _lists.RemoveAll(l => l.ID == id);
        }
    }

    public class SPList
    {
        readonly SortedDictionary<int, Dictionary<string, object>> _rows = new SortedDictionary<int, Dictionary<string, object>>();
        int _lastId;

        internal SPList(string title)
        {
            Title = title;
            ID = Guid.NewGuid();
        }

        public string Title { get; private set; }
        public Guid ID { get; private set; }

        public SPListItem AddItem()
        {
            return new SPListItem(this, new Dictionary<string, object>());
        }

        public SPListItem GetItemById(int id)
        {
            if (!_rows.ContainsKey(id))
                throw new ArgumentException("Item " + id + " does not exist.");
            return new SPListItem(this, new Dictionary<string, object>(_rows[id]));
        }

        public bool DoesUserHavePermissions(SPBasePermissions permissionMask)
        {
            // True for any mask, unlike SharePoint, which checks the current user's rights on the
            // list.
            return true;
        }

        /// <summary>
        /// Stores an item's fields; a new item gets the next ID, and "Created" when none was set.
        /// </summary>
        internal void Save(Dictionary<string, object> fields)
        {
            if (!fields.ContainsKey("ID"))
            {
                fields["ID"] = ++_lastId;
                if (!fields.ContainsKey("Created"))
                    fields["Created"] = DateTime.Now;
            }
            _rows[(int)fields["ID"]] = new Dictionary<string, object>(fields);
        }

        public SPListItemCollection GetItems(SPQuery query)
        {
            XElement _oCaml = XElement.Parse("<Query>" + query.Query + "</Query>");
            XElement _oWhere = _oCaml.Element("Where");
            IEnumerable<Dictionary<string, object>> rows = _rows.Values.Where(r => _oWhere == null || Matches(_oWhere.Elements().Single(), r));

            XElement _oOrderBy = _oCaml.Element("OrderBy");
            if (_oOrderBy != null)
            {
                XElement _oFieldRef = _oOrderBy.Element("FieldRef");
                Func<Dictionary<string, object>, object> field = r => Value(r, _oFieldRef);
                rows = String.Equals((string)_oFieldRef.Attribute("Ascending"), "FALSE", StringComparison.OrdinalIgnoreCase) ? rows.OrderByDescending(field) : rows.OrderBy(field);
            }
            if (query.RowLimit > 0)
                rows = rows.Take((int)query.RowLimit);
            return new SPListItemCollection(rows.Select(r => new SPListItem(this, new Dictionary<string, object>(r))).ToList());
        }

        static bool Matches(XElement condition, Dictionary<string, object> row)
        {
            string _strField = Convert.ToString(Value(row, condition.Element("FieldRef")));
            switch (condition.Name.LocalName)
            {
                case "And":
                    return condition.Elements().All(c => Matches(c, row));
                case "Eq":
                    return String.Equals(_strField, condition.Element("Value").Value, StringComparison.OrdinalIgnoreCase);
                case "Contains":
                    return _strField.IndexOf(condition.Element("Value").Value, StringComparison.OrdinalIgnoreCase) >= 0;
                default:
                    // Or, Neq, Gt and other CAML operators end here with ArgumentException, though
                    // SharePoint runs them.
                    throw new ArgumentException("Unsupported CAML element " + condition.Name);
            }
        }

        static object Value(Dictionary<string, object> row, XElement fieldRef)
        {
            object value = null;
            if (fieldRef != null)
                row.TryGetValue(fieldRef.Attribute("Name").Value, out value);
            return value;
        }
    }

    public class SPListItem
    {
        readonly SPList _oList;
        internal readonly Dictionary<string, object> Fields;

        internal SPListItem(SPList list, Dictionary<string, object> fields)
        {
            _oList = list;
            Fields = fields;
        }

        public object this[string fieldName]
        {
            get
            {
                object value;
                Fields.TryGetValue(fieldName, out value);
                return value;
            }
            set { Fields[fieldName] = value; }
        }

        public void Update()
        {
            _oList.Save(Fields);
        }
    }

    public class SPListItemCollection : IEnumerable
    {
        readonly List<SPListItem> _items;

        internal SPListItemCollection(List<SPListItem> items)
        {
            _items = items;
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        public DataTable GetDataTable()
        {
            // An empty collection gives an empty table here, whereas SharePoint's GetDataTable
            // returns null when there are no items.
            DataTable table = new DataTable();
            foreach (string name in _items.SelectMany(i => i.Fields.Keys).Distinct())
                table.Columns.Add(name);
            foreach (SPListItem item in _items)
            {
                DataRow row = table.Rows.Add();
                foreach (KeyValuePair<string, object> field in item.Fields)
                    row[field.Key] = field.Value;
            }
            return table;
        }
    }

    public class SPQuery
    {
        public string Query { get; set; }
        public uint RowLimit { get; set; }
    }
}
