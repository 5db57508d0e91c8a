// Stand-in for the LogicNP EZShellExtensions library, through which Explorer loads ShellMenu,
// and which no package registry serves: the members ShellMenu calls, and the few public calls
// through which a host (Explorer's part) drives a handler.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace LogicNP.EZShellExtensions
{
    /// <summary>A file extension, or a class such as "*" or "Folder", whose menu gets the handler.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class TargetExtensionAttribute : Attribute
    {
        public TargetExtensionAttribute(string extension, bool isExtension)
        {
            Extension = extension;
        }

        public string Extension { get; }
    }

    public class ShellMenuItem
    {
        public string Caption { get; set; }
        public string Verb { get; set; }
        public bool Separator { get; set; }
        public bool OwnerDraw { get; set; }
    }

    public class ShellContextMenu
    {
        public List<ShellMenuItem> Items { get; } = new List<ShellMenuItem>();

        public ShellMenuItem InsertItem(string caption, string verb, string helpText, int position)
        {
            var item = new ShellMenuItem { Caption = caption, Verb = verb };
            Items.Insert(position, item);
            return item;
        }
    }

    public class GetMenuitemsEventArgs : EventArgs
    {
        public ShellContextMenu Menu { get; } = new ShellContextMenu();
    }

    public class ExecuteItemEventArgs : EventArgs
    {
        public ShellMenuItem MenuItem { get; set; }
    }

    public class EZSMeasureItemEventArgs : MeasureItemEventArgs
    {
        public EZSMeasureItemEventArgs(Graphics graphics, ShellMenuItem item) : base(graphics, 0)
        {
            MenuItem = item;
        }

        public ShellMenuItem MenuItem { get; }
    }

    public class EZSDrawItemEventArgs : DrawItemEventArgs
    {
        public EZSDrawItemEventArgs(Graphics graphics, Rectangle bounds, ShellMenuItem item)
            : base(graphics, SystemInformation.MenuFont, bounds, 0, DrawItemState.None, SystemColors.MenuText, SystemColors.Menu)
        {
            MenuItem = item;
        }

        public ShellMenuItem MenuItem { get; }
    }

    public abstract class ContextMenuExtension
    {
        /// <summary>The paths of the selected files and folders.</summary>
        public string[] TargetFiles { get; private set; } = new string[0];

        protected virtual bool OnInitialize() { return true; }
        protected virtual void OnGetMenuItems(GetMenuitemsEventArgs e) { }
        protected virtual bool OnExecuteMenuItem(ExecuteItemEventArgs e) { return false; }
        protected virtual void OnMeasureMenuItem(EZSMeasureItemEventArgs e) { }
        protected virtual void OnDrawMenuItem(EZSDrawItemEventArgs e) { }

        #region Host calls
        /// <summary>Hands the handler the selected paths; false when it offers no menu for them.</summary>
        public bool Initialize(params string[] targetFiles)
        {
            TargetFiles = targetFiles;
            return OnInitialize();
        }

        public ShellContextMenu GetMenu()
        {
            var e = new GetMenuitemsEventArgs();
            OnGetMenuItems(e);
            return e.Menu;
        }

        public Size MeasureMenuItem(ShellMenuItem item, Graphics graphics)
        {
            var e = new EZSMeasureItemEventArgs(graphics, item);
            OnMeasureMenuItem(e);
            return new Size(e.ItemWidth, e.ItemHeight);
        }

        public void DrawMenuItem(ShellMenuItem item, Graphics graphics, Rectangle bounds)
        {
            OnDrawMenuItem(new EZSDrawItemEventArgs(graphics, bounds, item));
        }

        public bool ExecuteMenuItem(ShellMenuItem item)
        {
            return OnExecuteMenuItem(new ExecuteItemEventArgs { MenuItem = item });
        }
        #endregion

        #region Registration
        /// <summary>Registers the type as the context-menu handler of each of its TargetExtensions.</summary>
        public static void RegisterExtension(Type t)
        {
            foreach (string key in HandlerKeys(t))
                using (RegistryKey handler = Registry.CurrentUser.CreateSubKey(key))
                    handler.SetValue("", t.GUID.ToString("B"));
        }

        public static void UnRegisterExtension(Type t)
        {
            foreach (string key in HandlerKeys(t))
                Registry.CurrentUser.DeleteSubKeyTree(key, false);
        }

        static IEnumerable<string> HandlerKeys(Type t)
        {
            foreach (TargetExtensionAttribute target in t.GetCustomAttributes(typeof(TargetExtensionAttribute), false))
                yield return @"Software\Classes\" + target.Extension + @"\shellex\ContextMenuHandlers\" + t.Name;
        }
        #endregion
    }
}
