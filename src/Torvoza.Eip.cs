/*
 * FormBill gives each bill form a toolbar, a status bar and one blank image per toolbar item name.
 * ToolbarManager fills the toolbar with the chosen items. It then enables or disables each item by
 * the edit status and by AllowedItems, and it writes the status text. AccessRightManager fills
 * AllowedItems from the AccessRight table. It has to run before SetBarItemStatus, because while
 * AllowedItems is still empty every item is disabled.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Torvoza.Core;
using Torvoza.Fgs.Agent;

namespace Torvoza.Eip
{
    public enum EditStatus { View, Add, Edit }

    public enum ToolbarItems { New, Save, Cancel, Exit }

    /// <summary>
    /// The base form of a bill: its toolbar on top, its status bar at the bottom.
    /// </summary>
    public class FormBill : Form
    {
        protected Bar barNavigation = new Bar();
        protected Bar barStatus = new Bar { Dock = DockStyle.Bottom };
        protected ImageList imageList1 = new ImageList();
        protected PopupMenu popupMenuContext = new PopupMenu();

        public FormBill()
        {
            // The image keys are the toolbar item names plus "Modify", so a Glyph lookup by an
            // item's name finds an image.
            foreach (string key in Enum.GetNames(typeof(ToolbarItems)).Concat(new[] { "Modify" }))
            {
                imageList1.Images.Add(key, new Bitmap(16, 16));
            }
            Controls.Add(barNavigation);
            Controls.Add(barStatus);
        }

        public EditStatus CurrentEditStatus { get; set; }
    }

    /// <summary>
    /// Builds a form's toolbar and enables its items by edit status and access right.
    /// </summary>
    public class ToolbarManager
    {
        /// <summary>
        /// Indexed by the ToolbarItems value, so the order of these captions must match the order
        /// of the enum.
        /// </summary>
        private static readonly string[] _Captions = { "新增(&N)", "保存(&S)", "撤消(&C)", "退出(&X)" };
        private static readonly string[] _StatusTexts = { "浏览", "新增", "编辑" };
        private readonly Bar _Navigation;
        private readonly ImageList _Images;
        private readonly Bar _Status;
        private readonly Dictionary<ToolbarItems, BarItem> _Items = new Dictionary<ToolbarItems, BarItem>();

        public ToolbarManager(Bar navigation, ImageList images, Bar status)
        {
            _Navigation = navigation;
            _Images = images;
            _Status = status;
        }

        /// <summary>
        /// The items the signed-in user may use.
        /// </summary>
        public List<ToolbarItems> AllowedItems { get; set; } = new List<ToolbarItems>();

        public void InitToolbar(ToolbarItems[] items, ToolbarItems[] beginGroupItems)
        {
            foreach (ToolbarItems item in items)
            {
                // A separator goes in before the item, so the item starts a new group.
                if (beginGroupItems.Contains(item))
                {
                    _Navigation.Items.Add(new ToolStripSeparator());
                }
                string name = item.ToString();
                // The item's Name is its enum name; the items are later found by that name.
                _Items[item] = new BarItem { Name = name, Caption = LanguageManager.GetLanguage("", name, _Captions[(int)item]), Glyph = _Images.Images[name] };
                _Navigation.Items.Add(_Items[item]);
            }
        }

        public BarItem GetBarItem(ToolbarItems item)
        {
            // Throws KeyNotFoundException for an item that InitToolbar did not add.
            return _Items[item];
        }

        public void SetBarItemStatus(EditStatus status)
        {
            bool editing = status != EditStatus.View;
            foreach (KeyValuePair<ToolbarItems, BarItem> item in _Items)
            {
                // Exit is enabled whenever it is allowed; New is enabled only in View; Save and
                // Cancel are enabled only in Add or Edit. In View, for example, New gives (true !=
                // false) = true and Save gives (false != false) = false.
                item.Value.Enabled = AllowedItems.Contains(item.Key) && (item.Key == ToolbarItems.Exit || (item.Key == ToolbarItems.New) != editing);
            }
            _Status.Items.Clear();
            // Indexed by the EditStatus value, so View shows 浏览, Add shows 新增 and Edit shows 编辑.
            _Status.Items.Add(new ToolStripLabel(_StatusTexts[(int)status]));
        }
    }

    public static class AccessRightManager
    {
        /// <summary>
        /// Hands the toolbar items that the signed-in user (setting UserNo) may use in the function to the manager.
        /// </summary>
        public static void SetAccessRight(ToolbarManager manager, string functionNo)
        {
            // UserNo must be present in the settings, or the Equals call below fails on null.
            string userNo = ConfigurationManager.AppSettings["UserNo"];
            // The whole AccessRight table is read on each call. A DBNull field never equals the
            // strings, so such a row never matches. Enum.Parse throws on an ItemName that is not a
            // ToolbarItems name.
            manager.AllowedItems = Generic.GetTableData("AccessRight").Select()
                .Where(dr => userNo.Equals(dr["UserNo"]) && functionNo.Equals(dr["FunctionNo"]))
                .Select(dr => (ToolbarItems)Enum.Parse(typeof(ToolbarItems), (string)dr["ItemName"])).ToList();
        }
    }
}
