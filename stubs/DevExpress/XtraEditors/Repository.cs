// Stand-in for DevExpress.XtraEditors.Repository: the settings objects ("Properties") of the
// editors. One item can be shared by a stand-alone editor or by the cells of a TreeList column;
// CreateEditor builds the editor a tree list puts over a cell, and the editors listen to
// PropertiesChanged to pick up new captions, buttons and items.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public abstract class RepositoryItem : Component, ISupportInitialize
    {
        private bool readOnly;

        protected RepositoryItem()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => OnPropertiesChanged();
            AppearanceReadOnly = new AppearanceObject();
            AppearanceReadOnly.Changed += (s, e) => OnPropertiesChanged();
            AutoHeight = true;
        }

        internal event EventHandler PropertiesChanged;

        public string Name { get; set; }
        public AppearanceObject Appearance { get; private set; }
        /// <summary>Colours and font used instead of Appearance while ReadOnly is set.</summary>
        public AppearanceObject AppearanceReadOnly { get; private set; }
        public bool AutoHeight { get; set; }
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; OnPropertiesChanged(); } }

        /// <summary>Raised by the editors when the wheel turns over them; handlers may set Handled.</summary>
        public event MouseEventHandler MouseWheel;

        public void BeginInit() { }
        public void EndInit() { }

        internal void RaiseMouseWheel(object editor, MouseEventArgs e)
        {
            if (MouseWheel != null)
                MouseWheel(editor, e);
        }

        internal void OnPropertiesChanged()
        {
            if (PropertiesChanged != null)
                PropertiesChanged(this, EventArgs.Empty);
        }

        /// <summary>A new editor that works with these settings (used for in-place editing).</summary>
        internal abstract BaseEdit CreateEditor();
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        internal override BaseEdit CreateEditor() { return new TextEdit(this); }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public RepositoryItemButtonEdit()
        {
            Buttons = new EditorButtonCollection();
            Buttons.Changed += (s, e) => OnPropertiesChanged();
        }

        public EditorButtonCollection Buttons { get; private set; }
        /// <summary>Whether text can be typed; the stand-in editors only pick from their lists.</summary>
        public TextEditStyles TextEditStyle { get; set; }

        internal override BaseEdit CreateEditor() { return new ButtonEdit(this); }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public RepositoryItemComboBox()
        {
            AppearanceDropDown = new AppearanceObject();
            Items = new ComboBoxItemCollection();
            Items.Changed += (s, e) => OnPropertiesChanged();
        }

        public AppearanceObject AppearanceDropDown { get; private set; }
        public ComboBoxItemCollection Items { get; private set; }
        public int DropDownItemHeight { get; set; }
        /// <summary>When true, activating the editor in a cell opens its drop-down at once.</summary>
        public bool ImmediatePopup { get; set; }

        public event EventHandler Popup;
        public event CloseUpEventHandler CloseUp;
        public event ListBoxDrawItemEventHandler DrawItem;

        internal bool HasDrawItem { get { return DrawItem != null; } }

        internal void RaiseDrawItem(object editor, ListBoxDrawItemEventArgs e)
        {
            if (DrawItem != null)
                DrawItem(editor, e);
        }

        internal void RaisePopup(object editor)
        {
            if (Popup != null)
                Popup(editor, EventArgs.Empty);
        }

        internal void RaiseCloseUp(object editor, CloseUpEventArgs e)
        {
            if (CloseUp != null)
                CloseUp(editor, e);
        }

        /// <summary>Makes open editors reload their drop-down rows from Items.</summary>
        private void ResetDropDownRows()
        {
            OnPropertiesChanged();
        }

        internal override BaseEdit CreateEditor() { return new ComboBoxEdit(this); }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string caption = string.Empty;
        private bool autoWidth;

        public string Caption { get { return caption; } set { caption = value; OnPropertiesChanged(); } }
        /// <summary>The editor's width follows its caption.</summary>
        public bool AutoWidth { get { return autoWidth; } set { autoWidth = value; OnPropertiesChanged(); } }
        public CheckStyles CheckStyle { get; set; }

        internal override BaseEdit CreateEditor() { return new CheckEdit(this); }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        private BorderStyles borderStyle;
        private bool allowFocused = true;

        public RepositoryItemPictureEdit()
        {
            ShowMenu = true;
        }

        public bool AllowFocused { get { return allowFocused; } set { allowFocused = value; OnPropertiesChanged(); } }
        public DefaultBoolean AllowScrollOnMouseWheel { get; set; }
        public DefaultBoolean AllowZoomOnMouseWheel { get; set; }
        public bool ShowMenu { get; set; }
        public DefaultBoolean ShowZoomSubMenu { get; set; }
        public BorderStyles BorderStyle { get { return borderStyle; } set { borderStyle = value; OnPropertiesChanged(); } }

        internal override BaseEdit CreateEditor() { return new PictureEdit(this); }
    }

    /// <summary>The editors a tree list owns (its RepositoryItems).</summary>
    public class RepositoryItemCollection
    {
        private readonly List<RepositoryItem> items = new List<RepositoryItem>();

        public void AddRange(RepositoryItem[] values) { items.AddRange(values); }
    }
}
