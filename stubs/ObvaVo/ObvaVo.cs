// Stand-in for ObvaVo (the takeoff program, a host that can't be had here): its automation object
// with the open job as an item tree. The job is kept in the XML file named by the setting
// OBVAVO_JOB (an environment variable), and that file's full path is the job's path. Every instance
// in a process shares it; it is read when an instance attaches, read again before an item is handed
// out when another writer changed the file, and written after each change, so that other processes
// see the same job.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace ObvaVo9
{
    public class ObvaVo
    {
        private static XElement _job;
        private static string _text;
        private static event IObvaVoEvents_OnJobCloseEventHandler JobClosed;

        public ObvaVo()
        {
            Load();
        }

        private static string JobFile => Environment.GetEnvironmentVariable("OBVAVO_JOB");

        internal static string JobPath => Path.GetFullPath(JobFile);

        public event IObvaVoEvents_OnJobCloseEventHandler OnJobClose { add => JobClosed += value; remove => JobClosed -= value; }

        public int Handle() => 0;
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public bool IsJobOpen() => _job != null && (bool?)_job.Attribute("Open") != false;

        /// <summary>
        /// An item by its path (\Job\Takeoff\...) or by its GUID; null when there is none. The job
        /// file's path gives the job item even while the job is closed.
        /// </summary>
        public Item GetItem(string pathOrGuid)
        {
            if (File.Exists(JobFile) && File.ReadAllText(JobFile) != _text) Load();
            if (_job != null && pathOrGuid == JobPath) return new Item(_job);
            if (!IsJobOpen() || string.IsNullOrEmpty(pathOrGuid)) return null;
            var names = pathOrGuid.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            if (names[0] == "Job")
                return names.Skip(1).Aggregate(new Item(_job), (item, name) => item?.GetItem(name));
            var element = _job.DescendantsAndSelf("Item").FirstOrDefault(x => (string)x.Attribute("GUID") == pathOrGuid);
            return element == null ? null : new Item(element);
        }

        public bool OpenJob(string jobGuid)
        {
            if (_job == null || (string)_job.Attribute("GUID") != jobGuid) return false;
            if (IsJobOpen()) return true;
            _job.SetAttributeValue("Open", true);
            Save();
            return true;
        }

        public void CloseJob()
        {
            _job?.SetAttributeValue("Open", false);
            Save();
            JobClosed?.Invoke();
        }

        /// <summary>Shows the page in the takeoff window: takeoff started later is drawn on it.</summary>
        public void ShowPage(string pageGuid)
        {
            _job.SetAttributeValue("Page", pageGuid);
            Save();
        }

        /// <summary>Starts takeoff on the item: a new section of it on the page that is shown.</summary>
        public void StartTakeoff(string itemGuid)
        {
            var item = GetItem(itemGuid);
            var section = item?.NewItem("Section", "Section " + (item.ChildCount() + 1));
            section?.SetPropertyFormula("IsSection", bool.TrueString);
            section?.SetPropertyFormula("PageGUID", (string)_job.Attribute("Page") ?? string.Empty);
        }

        private static void Load()
        {
            _text = File.Exists(JobFile) ? File.ReadAllText(JobFile) : null;
            _job = _text == null ? null : XElement.Parse(_text);
        }

        internal static void Save()
        {
            if (_job != null && !string.IsNullOrEmpty(JobFile)) File.WriteAllText(JobFile, _text = _job.ToString());
        }
    }

    public class Item : IItem
    {
        internal Item(XElement element)
        {
            Element = element;
        }

        private XElement Element { get; }

        private IEnumerable<XElement> Children => Element.Elements("Item");

        private static Item Wrap(XElement element) => element == null ? null : new Item(element);

        private XElement Property(string name) =>
            Element.Elements("Property").FirstOrDefault(x => (string)x.Attribute("Name") == name);

        public string Name
        {
            get => (string)Element.Attribute("Name");
            set { Element.SetAttributeValue("Name", value); ObvaVo.Save(); }
        }

        public string ItemType => (string)Element.Attribute("Type");
        public string GUID() => (string)Element.Attribute("GUID");
        public string FullPath() => Element.Parent == null ? ObvaVo.JobPath : TreePath;

        private string TreePath => Element.Parent == null ? @"\Job" : Wrap(Element.Parent).TreePath + @"\" + Name;
        public Item ParentItem() => Wrap(Element.Parent);
        public int ChildCount() => Children.Count();
        public bool HasChildren() => Children.Any();
        [System.Runtime.CompilerServices.IndexerName("ChildItem")]
        public Item this[int index] => Wrap(Children.ElementAtOrDefault(index));
        public Item GetItem(string name) => Wrap(Children.FirstOrDefault(x => (string)x.Attribute("Name") == name));

        public Item NewItem(string itemType, string name = "")
        {
            var item = new Item(new XElement("Item", new XAttribute("Type", itemType), new XAttribute("Name", name),
                new XAttribute("GUID", Guid.NewGuid().ToString("B").ToUpperInvariant())));
            Element.Add(item.Element);
            if (itemType == "Area" || itemType == "Linear" || itemType == "Segment" || itemType == "Count")
            {
                item.NewProperty("IsTakeoffItem", bool.TrueString, PropertyTypes.ptCheckBox);
                item.NewProperty("Takeoff", "0");
                item.NewProperty("Qty", "[Takeoff]");
            }
            ObvaVo.Save();
            return item;
        }

        public PropertyObject NewProperty(string propertyName, string formula = "", PropertyTypes propertyType = PropertyTypes.ptNumber)
        {
            var element = Property(propertyName);
            if (element == null) Element.Add(element = new XElement("Property", new XAttribute("Name", propertyName)));
            element.SetAttributeValue("Type", propertyType);
            return new PropertyObject(element) { Formula = formula };
        }

        public PropertyObject GetProperty(string propertyName) => Property(propertyName) == null ? null : new PropertyObject(Property(propertyName));
        public int PropertyCount() => Element.Elements("Property").Count();
        public PropertyObject get_PropertyItem(int index) => new PropertyObject(Element.Elements("Property").ElementAt(index));

        public void DeleteProperty(string propertyName)
        {
            Property(propertyName)?.Remove();
            ObvaVo.Save();
        }

        public void SetPropertyFormula(string propertyName, string value) =>
            (GetProperty(propertyName) ?? NewProperty(propertyName, value, PropertyTypes.ptText)).Formula = value;

        public string GetPropertyFormula(string propertyName) => (string)Property(propertyName)?.Attribute("Formula") ?? string.Empty;

        /// <summary>Name, Type and GUID are the item's own; a formula's [Name] is the result of that property.</summary>
        public string GetPropertyResultAsString(string propertyName, string @default = "")
        {
            switch (propertyName)
            {
                case "Name": return Name;
                case "Type": return ItemType;
                case "GUID": return GUID();
            }
            var formula = (string)Property(propertyName)?.Attribute("Formula");
            return formula == null ? @default
                : Regex.Replace(formula, @"\[([^\]]+)\]", m => GetPropertyResultAsString(m.Groups[1].Value));
        }

        public bool GetPropertyResultAsBoolean(string propertyName) =>
            bool.TryParse(GetPropertyResultAsString(propertyName), out var result) && result;

        public int GetPropertyResultAsInteger(string propertyName) =>
            int.TryParse(GetPropertyResultAsString(propertyName), out var result) ? result : 0;
    }

    public class PropertyObject
    {
        internal PropertyObject(XElement element)
        {
            Element = element;
        }

        private XElement Element { get; }

        public string Name => (string)Element.Attribute("Name");
        public string Formula { get => (string)Element.Attribute("Formula") ?? string.Empty; set => Set(nameof(Formula), value); }
        public string Group { get => (string)Element.Attribute("Group"); set => Set(nameof(Group), value); }
        public bool UserLocked { get => (bool?)Element.Attribute("UserLocked") ?? false; set => Set(nameof(UserLocked), value); }
        public bool UserHidden { get => (bool?)Element.Attribute("UserHidden") ?? false; set => Set(nameof(UserHidden), value); }

        private void Set(string name, object value)
        {
            Element.SetAttributeValue(name, value);
            ObvaVo.Save();
        }
    }
}
