// Host example: does ArcMap's part for the SNAP add-in: the window with the add-in's command bars as menus,
// the list of the map's layers and the status bar. Command bars and commands are found by their ProgID.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ESRI.ArcGIS.ADF.BaseClasses;

namespace SNAPHost
{
    public class frmHost : Form
    {
        /// <summary>The add-in's command bars that ArcMap would show.</summary>
        private static readonly string[] m_strBarProgIds = { "SNAP_ArcMap.LORDATORToolbar", "SNAP_ArcMap.mnuClustering" };

        private readonly HostApplication m_application;
        private readonly Dictionary<string, Type> m_progIdTypes = new Dictionary<string, Type>();
        private readonly MenuStrip m_mnsMain = new MenuStrip();
        private readonly ListBox m_lstLayers = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        public frmHost(HostApplication application)
        {
            m_application = application;
            Text = "SNAP host (ArcMap stand-in)";
            Width = 520;
            Height = 380;

            StatusStrip stsMain = new StatusStrip();
            StatusBar statusBar = (StatusBar)application.StatusBar;
            stsMain.Items.Add(statusBar.MessageLabel);
            stsMain.Items.Add(statusBar.ProgressControl);

            Controls.Add(m_lstLayers);
            Controls.Add(new Label { Text = "Layers", Dock = DockStyle.Top, Height = 20 });
            Controls.Add(stsMain);
            Controls.Add(m_mnsMain);
            MainMenuStrip = m_mnsMain;

            application.Map.LayersChanged += (sender, e) => ListLayers();
            LoadCommandBars();
        }

        private void ListLayers()
        {
            m_lstLayers.Items.Clear();
            for (int i = 0; i < m_application.Map.LayerCount; i++) m_lstLayers.Items.Add(m_application.Map.get_Layer(i).Name);
        }

        /// <summary>Maps each [ProgId] of the add-in assembly to its class, then builds the command bars.</summary>
        private void LoadCommandBars()
        {
            Type[] types;
            try
            {
                types = Assembly.Load("SNAP_ArcMap").GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                types = ex.Types;
            }
            // Commands and bars are found by reflection over the add-in assembly's [ProgId] types,
            // not through COM registration in component categories as in ArcMap. A type that
            // failed to load is null in ex.Types and is skipped.
            foreach (Type type in types)
            {
                ProgIdAttribute attr = type == null ? null : type.GetCustomAttribute<ProgIdAttribute>();
                if (attr != null) m_progIdTypes[attr.Value] = type;
            }

            foreach (string strProgId in m_strBarProgIds)
            {
                ToolStripMenuItem mniBar = CreateItem(strProgId);
                if (mniBar != null) m_mnsMain.Items.Add(mniBar);
            }
        }

        /// <summary>A menu for a toolbar or menu, an item for a command; null for an unknown ProgID.</summary>
        private ToolStripMenuItem CreateItem(string strProgId)
        {
            Type type;
            if (!m_progIdTypes.TryGetValue(strProgId, out type)) return null;
            object item = Activator.CreateInstance(type);

            BaseCommand cmd = item as BaseCommand;
            if (cmd != null)
            {
                cmd.OnCreate(m_application);
                ToolStripMenuItem mniCommand = new ToolStripMenuItem(cmd.Caption) { Enabled = cmd.Enabled };
                mniCommand.Click += (sender, e) => cmd.OnClick();
                mniCommand.Tag = cmd;
                return mniCommand;
            }

            BaseMenu menu = item as BaseMenu;
            BaseToolbar toolbar = item as BaseToolbar;
            if (menu == null && toolbar == null) return null;

            ToolStripMenuItem mniMenu = new ToolStripMenuItem(menu != null ? menu.Caption : toolbar.Caption);
            int intCount = menu != null ? menu.ItemCount : toolbar.ItemCount;
            for (int i = 0; i < intCount; i++)
            {
                string strItemProgId;
                bool blnBeginGroup;
                if (menu != null) menu.GetItemInfo(i, out strItemProgId, out blnBeginGroup);
                else toolbar.GetItemInfo(i, out strItemProgId, out blnBeginGroup);

                ToolStripMenuItem mniItem = CreateItem(strItemProgId);
                if (mniItem == null) continue;
                if (blnBeginGroup && mniMenu.DropDownItems.Count > 0) mniMenu.DropDownItems.Add(new ToolStripSeparator());
                mniMenu.DropDownItems.Add(mniItem);
            }
            // ArcMap asks each command whether it is enabled when its menu opens.
            mniMenu.DropDownOpening += (sender, e) =>
            {
                foreach (ToolStripItem mni in mniMenu.DropDownItems)
                    if (mni.Tag is BaseCommand) mni.Enabled = ((BaseCommand)mni.Tag).Enabled;
            };
            return mniMenu;
        }

        /// <summary>SNAPHost.exe [shapefile.shp ...]: opens the shapefiles as layers of the map.</summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            HostApplication application = new HostApplication();
            frmHost frm = new frmHost(application);
            foreach (string strPath in args)
            {
                try
                {
                    application.AddShapefile(strPath);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(strPath + ": " + ex.Message, "SNAPHost", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            Application.Run(frm);
        }
    }
}
