// Stand-in for ArcObjects' ESRI.ArcGIS.ADF (BaseClasses, CATIDs, COMSupport): the base classes of the SNAP
// add-in's commands, menus and toolbar, and the registration and shutdown calls, which do nothing here.
using System.Collections.Generic;
using System.Drawing;

namespace ESRI.ArcGIS.ADF.BaseClasses
{
    /// <summary>Base of a command; the host reads Caption and Enabled and calls OnCreate and OnClick.</summary>
    public abstract class BaseCommand
    {
        protected string m_category;
        protected string m_caption;
        protected string m_message;
        protected string m_toolTip;
        protected string m_name;
        protected Bitmap m_bitmap;
        protected bool m_enabled = true;

        public virtual string Caption { get { return m_caption; } }
        public virtual bool Enabled { get { return m_enabled; } }

        public abstract void OnCreate(object hook);
        public virtual void OnClick() { }
    }

    /// <summary>Base of a menu: the ProgIDs of its items, in order, and where a group begins.</summary>
    public abstract class BaseMenu
    {
        private readonly List<string> m_items = new List<string>();
        private readonly List<bool> m_groupStarts = new List<bool>();
        private bool m_blnBeginGroup;

        public abstract string Caption { get; }
        public abstract string Name { get; }
        public int ItemCount { get { return m_items.Count; } }

        protected void AddItem(string progId)
        {
            m_items.Add(progId);
            m_groupStarts.Add(m_blnBeginGroup);
            m_blnBeginGroup = false;
        }

        protected void BeginGroup() { m_blnBeginGroup = true; }

        public void GetItemInfo(int pos, out string progId, out bool beginGroup)
        {
            progId = m_items[pos];
            beginGroup = m_groupStarts[pos];
        }
    }

    /// <summary>Base of a toolbar: the ProgIDs of its items, in order.</summary>
    public abstract class BaseToolbar
    {
        private readonly List<string> m_items = new List<string>();

        public abstract string Caption { get; }
        public abstract string Name { get; }
        public int ItemCount { get { return m_items.Count; } }

        protected void AddItem(string progId) { m_items.Add(progId); }

        public void GetItemInfo(int pos, out string progId, out bool beginGroup)
        {
            progId = m_items[pos];
            beginGroup = false;
        }
    }
}

namespace ESRI.ArcGIS.ADF.CATIDs
{
    /// <summary>Component category of commands; registration runs only under installutil and does nothing.</summary>
    public static class MxCommands
    {
        public static void Register(string regKey) { }
        public static void Unregister(string regKey) { }
    }

    /// <summary>Component category of menus and toolbars; does nothing.</summary>
    public static class MxCommandBars
    {
        public static void Register(string regKey) { }
        public static void Unregister(string regKey) { }
    }
}

namespace ESRI.ArcGIS.ADF.COMSupport
{
    /// <summary>Shuts ArcObjects down in ArcMap; here there is nothing to release.</summary>
    public static class AOUninitialize
    {
        public static void Shutdown() { }
    }
}
