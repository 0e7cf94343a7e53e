// Part of the Excel stand-in (Excel, a host program, can't be had here): the members of
// Microsoft.Office.Core that the project calls: command bars with their controls, document
// properties and custom XML parts, as plain objects in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Core
{
    public enum MsoControlType { msoControlButton = 1, msoControlPopup = 10 }

    public enum MsoDocProperties { msoPropertyTypeNumber = 1, msoPropertyTypeBoolean = 2, msoPropertyTypeDate = 3, msoPropertyTypeString = 4, msoPropertyTypeFloat = 5 }

    public enum RibbonControlSize { RibbonControlSizeRegular = 0, RibbonControlSizeLarge = 1 }

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    public class CommandBars
    {
        private readonly CommandBar[] _bars;

        public CommandBars(params CommandBar[] bars)
        {
            _bars = bars;
        }

        /// <summary>
        /// Only a bar name works here; Office also takes a 1-based number, which this cast to
        /// string rejects.
        /// </summary>
        public CommandBar this[object Index] => _bars.First(x => x.Name == (string)Index);
    }

    public class CommandBar
    {
        /// <summary>
        /// A bar with Excel's built-in buttons; its Delete button, with the given Id, runs the given
        /// action unless a handler cancels it.
        /// </summary>
        public CommandBar(string name, int deleteId = 0, Action delete = null)
        {
            Name = name;
            Controls = new CommandBarControls(this);
            if (delete == null) return;
            // Only these six buttons exist, and only Delete does anything; Excel's own Cell, Row
            // and Column bars hold many more working controls.
            foreach (var caption in new[] { "Cu&t", "&Copy", "&Paste", "&Insert", "&Delete", "Clear Co&ntents" })
            {
                var button = (CommandBarButton)Controls.Add(MsoControlType.msoControlButton, caption == "&Delete" ? deleteId : Controls.Count + 2);
                button.Caption = caption;
                if (caption == "&Delete") button.DefaultAction = delete;
            }
        }

        public string Name { get; }
        public CommandBarControls Controls { get; }

        public CommandBarControl FindControl(object Type = null, object Id = null, object Tag = null, object Visible = null, object Recursive = null) =>
            Controls.All(Recursive is true).FirstOrDefault(c => (!(Type is MsoControlType type) || c.Type == type)
                && (!(Id is int id) || c.Id == id) && (!(Tag is string tag) || c.Tag == tag) && (!(Visible is true) || c.Visible));
    }

    public class CommandBarControls : IEnumerable
    {
        private readonly List<CommandBarControl> _controls = new List<CommandBarControl>();
        private readonly CommandBar _bar;

        internal CommandBarControls(CommandBar bar)
        {
            _bar = bar;
        }

        public int Count => _controls.Count;
        public CommandBarControl this[object Index] => _controls[(int)Index - 1];

        /// <summary>Added controls have the Id 1 of custom controls; Before is a 1-based position.</summary>
        public CommandBarControl Add(object Type = null, object Id = null, object Parameter = null, object Before = null, object Temporary = null)
        {
            // Parameter and Temporary are ignored, and an Id only labels the control, while in
            // Office an Id adds that built-in control and a Temporary control goes away when the
            // application closes.
            CommandBarControl control = Type is MsoControlType.msoControlPopup ? new CommandBarPopup() : (CommandBarControl)new CommandBarButton();
            control.Type = Type is MsoControlType type ? type : MsoControlType.msoControlButton;
            control.Id = Id is int id ? id : 1;
            control.Parent = _bar;
            _controls.Insert(Before is int before ? before - 1 : _controls.Count, control);
            return control;
        }

        internal IEnumerable<CommandBarControl> All(bool recursive) =>
            _controls.SelectMany(c => recursive && c is CommandBarPopup popup ? new[] { c }.Concat(popup.Controls.All(true)) : new[] { c });

        public IEnumerator GetEnumerator() => _controls.GetEnumerator();
    }

    public class CommandBarControl
    {
        public CommandBar Parent { get; internal set; }
        public MsoControlType Type { get; internal set; }
        public int Id { get; internal set; }
        public string Caption { get; set; } = string.Empty;
        public string Tag { get; set; } = string.Empty;
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public bool BeginGroup { get; set; }
    }

    public class CommandBarButton : CommandBarControl
    {
        public event _CommandBarButtonEvents_ClickEventHandler Click;
        public stdole.IPictureDisp Picture { get; set; }
        public stdole.IPictureDisp Mask { get; set; }
        internal Action DefaultAction { get; set; }

        /// <summary>A click: the handlers, then the button's own action unless one cancels it.</summary>
        public void Execute()
        {
            var cancel = false;
            Click?.Invoke(this, ref cancel);
            if (!cancel) DefaultAction?.Invoke();
        }
    }

    public class CommandBarPopup : CommandBarControl
    {
        private readonly CommandBar _bar = new CommandBar(string.Empty);
        public CommandBarControls Controls => _bar.Controls;
    }

    public class DocumentProperty
    {
        public string Name { get; internal set; }
        public dynamic Value { get; set; }
    }

    public class DocumentProperties : IEnumerable
    {
        private readonly List<DocumentProperty> _properties = new List<DocumentProperty>();

        public DocumentProperty Add(string Name, bool LinkToContent, object Type = null, object Value = null, object LinkSource = null)
        {
            var property = new DocumentProperty { Name = Name, Value = Value };
            _properties.Add(property);
            return property;
        }

        public IEnumerator GetEnumerator() => _properties.GetEnumerator();
    }

    public class CustomXMLPart
    {
        private readonly CustomXMLParts _parts;

        internal CustomXMLPart(CustomXMLParts parts, string id, string xml)
        {
            _parts = parts;
            Id = id;
            XML = xml;
        }

        public string Id { get; }
        public string XML { get; }
        public void Delete() => _parts.Remove(this);
    }

    public class CustomXMLParts : IEnumerable
    {
        /// <summary>
        /// Starts empty here, while an Office workbook's collection already holds built-in parts;
        /// XML is also stored here without parsing, where Office refuses text that is not
        /// well-formed.
        /// </summary>
        private readonly List<CustomXMLPart> _parts = new List<CustomXMLPart>();

        public CustomXMLPart Add(string XML = null, object SchemaCollection = null) => Add(Guid.NewGuid().ToString("B").ToUpperInvariant(), XML);

        internal CustomXMLPart Add(string id, string xml)
        {
            var part = new CustomXMLPart(this, id, xml);
            _parts.Add(part);
            return part;
        }

        public CustomXMLPart SelectByID(string Id) => _parts.FirstOrDefault(x => x.Id == Id);
        internal void Remove(CustomXMLPart part) => _parts.Remove(part);
        public IEnumerator GetEnumerator() => _parts.GetEnumerator();
    }
}
