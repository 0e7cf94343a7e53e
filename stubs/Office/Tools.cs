// Stand-in for Visual Studio Tools for Office (the add-in's runtime, which can't be had here): the
// add-in base that a host loads and the ribbon types, as far as the add-in's files call them.
// A host loads an add-in with Load() and unloads it with Unload(), and clicks a ribbon button with
// PerformClick(); nothing is drawn.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Tools.Excel
{
    public class ApplicationFactory
    {
        private readonly RibbonFactory _ribbonFactory = new RibbonFactory();

        public ApplicationFactory(object application)
        {
            Application = application;
        }

        internal object Application { get; }

        public RibbonFactory GetRibbonFactory() => _ribbonFactory;
    }
}

namespace Microsoft.Office.Tools
{
    public abstract class AddInBase
    {
        protected AddInBase(Excel.ApplicationFactory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            Factory = factory;
        }

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        private Excel.ApplicationFactory Factory { get; }

        /// <summary>The ribbons the add-in made when it was loaded.</summary>
        public IRibbonExtension[] Ribbons { get; private set; } = new IRibbonExtension[0];

        protected virtual void Initialize() { }

        protected virtual IRibbonExtension[] CreateRibbonObjects() => new IRibbonExtension[0];

        /// <summary>
        /// Type and cookie are ignored here: this returns the application given to the factory,
        /// cast to T, whereas in VSTO the host item is obtained from the runtime.
        /// </summary>
        protected T GetHostItem<T>(Type type, string cookie) => (T)Factory.Application;

        public void Load()
        {
            Initialize();
            Ribbons = CreateRibbonObjects();
            Startup?.Invoke(this, EventArgs.Empty);
        }

        public void Unload() => Shutdown?.Invoke(this, EventArgs.Empty);
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);
    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

    public class RibbonControlEventArgs : EventArgs { }
    public class RibbonUIEventArgs : EventArgs { }

    public enum RibbonControlIdType { Custom, Office }

    public interface IRibbonExtension { }

    public class RibbonFactory
    {
        internal List<RibbonBase> Ribbons { get; } = new List<RibbonBase>();
        public RibbonTab CreateRibbonTab() => new RibbonTab();
        public RibbonGroup CreateRibbonGroup() => new RibbonGroup();
        public RibbonButton CreateRibbonButton() => new RibbonButton();
    }

    public class RibbonComponent
    {
        public string Name { get; set; }
        /// <summary>
        /// These layout calls are empty here, so nothing is laid out; in VSTO they batch layout
        /// changes of the ribbon control.
        /// </summary>
        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }
        public void PerformLayout() { }
    }

    public class RibbonControlId
    {
        public RibbonControlIdType ControlIdType { get; set; }
    }

    public class RibbonTab : RibbonComponent
    {
        public string Label { get; set; }
        public RibbonControlId ControlId { get; } = new RibbonControlId();
        public List<RibbonGroup> Groups { get; } = new List<RibbonGroup>();
    }

    public class RibbonGroup : RibbonComponent
    {
        public string Label { get; set; }
        public List<RibbonButton> Items { get; } = new List<RibbonButton>();
    }

    public class RibbonButton : RibbonComponent
    {
        public event RibbonControlEventHandler Click;
        public string Label { get; set; }
        public Image Image { get; set; }
        public bool ShowImage { get; set; }
        public bool Enabled { get; set; } = true;
        public RibbonControlSize ControlSize { get; set; }

        public void PerformClick()
        {
            if (Enabled) Click?.Invoke(this, new RibbonControlEventArgs());
        }
    }

    public class RibbonBase : RibbonComponent, IRibbonExtension
    {
        public RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
            factory.Ribbons.Add(this);
        }

        public event RibbonUIEventHandler Load;
        public RibbonFactory Factory { get; }
        public string RibbonType { get; set; }
        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();

        /// <summary>Every button of the ribbon's tabs.</summary>
        public IEnumerable<RibbonButton> Buttons => Tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items);

        protected virtual void Dispose(bool disposing) { }
    }

    public class RibbonCollectionBase
    {
        private readonly RibbonFactory _factory;

        public RibbonCollectionBase(RibbonFactory factory)
        {
            _factory = factory;
        }

        protected T GetRibbon<T>() where T : RibbonBase => _factory.Ribbons.OfType<T>().LastOrDefault();
    }
}
