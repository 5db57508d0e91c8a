/*
 * Adds Encrypt, Decrypt and Shred entries, bracketed by separators, to the Explorer context menu
 * for files and folders, and draws each entry with its own icon. The menu appears only when
 * something is selected. Choosing an entry does not pass command-line arguments. Instead it saves
 * a record holding the chosen action and the selected paths through ShellMenuDataManager, then
 * starts encrypt.exe from this assembly's folder. Each entry's verb is a CommandLineActions name,
 * which links insertion, drawing and execution.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using LogicNP.EZShellExtensions;
using JalviVel.Common;

namespace ShellMenu
{
    [TargetExtension(".ee", true)] // Apply to all files with the extension .ee
    [TargetExtension("*", false)] // Apply to all files
    [TargetExtension("Folder", false)] // Apply to folders 
    [ComVisible(true), Guid("e980f12b-99f4-4395-bac1-72aa0dc4cc80")]
    public class ShellMenu : ContextMenuExtension
    {
        public ShellMenu()
        {
        }

        /// <summary>
        /// Folder of this assembly, used to find encrypt.exe next to it.
        /// </summary>
        public static string AppPath = Path.GetDirectoryName(Assembly.GetAssembly(typeof(ShellMenu)).Location);

        private const string EncryptIconResourceName = "EncryptIcon";
        private const string ShredIconResourceName = "ShredIcon";

        protected override bool OnInitialize()
        {
            // Returning false when nothing is selected stops the menu from being shown.
            return TargetFiles.Length > 0;
        }

        protected override void OnGetMenuItems(LogicNP.EZShellExtensions.GetMenuitemsEventArgs e)
        {
            // Positions 0 to 4 place the whole block at the top of the menu, with separators at
            // positions 0 and 4.
            var sep1 = e.Menu.InsertItem("Separator", "sep1", "", 0);
            sep1.Separator = true;


            // The verb is the enum name, so OnExecuteMenuItem and OnDrawMenuItem can parse it back
            // into the action.
            var item1 = e.Menu.InsertItem("Encrypt with EE", CommandLineActions.Encrypt.ToString(), "", 1);
            item1.OwnerDraw = true;

            var item2 = e.Menu.InsertItem("Decrypt with EE", CommandLineActions.Decrypt.ToString(), "", 2);
            item2.OwnerDraw = true;

            var item3 = e.Menu.InsertItem("Shred with EE", CommandLineActions.Shred.ToString(), "", 3);
            item3.OwnerDraw = true;

            var sep2 = e.Menu.InsertItem("Separator", "sep2", "", 4);
            sep2.Separator = true;

        }

        protected override bool OnExecuteMenuItem(LogicNP.EZShellExtensions.ExecuteItemEventArgs e)
        {
            try
            {
                // Verbs that are not enum names, such as the separator verbs, are reported as not
                // handled. IsDefined matches case exactly.
                if (Enum.IsDefined(typeof(CommandLineActions), e.MenuItem.Verb))
                {
                    var rec = new ShellMenuData.ShellMenuDataRec()
                    {
                        Action = (CommandLineActions)Enum.Parse(typeof(CommandLineActions), e.MenuItem.Verb, true)
                    };
                    // The record is saved before the process starts, so it already exists when
                    // encrypt.exe launches.
                    rec.InputFiles.AddRange(TargetFiles);
                    ShellMenuData.ShellMenuDataManager.Save(rec);
                    System.Diagnostics.Process.Start(AppPath + @"\encrypt.exe");
                    return true;
                }

                return false;

            }
            catch
            {
                // Any exception, from saving or from starting the process, is reported as the item
                // not being handled.
                return false;
            }
        }



        #region  Owner Drawn Menu
        protected override void OnMeasureMenuItem(LogicNP.EZShellExtensions.EZSMeasureItemEventArgs e)
        {
            e.ItemHeight = SystemInformation.MenuHeight;
            // The extra 18 pixels leave room for the 16-pixel icon and the text offset. For
            // example, a caption 100 pixels wide gives a width of 118.
            e.ItemWidth = 18 + (int)e.Graphics.MeasureString(e.MenuItem.Caption, SystemInformation.MenuFont).Width;
        }


        protected override void OnDrawMenuItem(LogicNP.EZShellExtensions.EZSDrawItemEventArgs e)
        {
            // Only the three action items set OwnerDraw, so their verbs parse here. Any other verb
            // would make Parse throw.
            var verb = (CommandLineActions)Enum.Parse(typeof(CommandLineActions), e.MenuItem.Verb, true);

            // Decrypt has no icon of its own and shares the encrypt icon.
            if (verb == CommandLineActions.Shred)
            {
                DrawIconForMenuItem(e, ShredIconResourceName);
            }
            else
            {
                DrawIconForMenuItem(e, EncryptIconResourceName);
            }

        }
        public void DrawIconForMenuItem(LogicNP.EZShellExtensions.EZSDrawItemEventArgs e, string iconResourceName)
        {
            e.DrawBackground();
            int y = e.Bounds.Top;

            //Drawing the icons
            Bitmap im = new Bitmap(EEIcons.ResourceManager.GetObject(iconResourceName) as Bitmap);
            // Light grey pixels are made transparent, so the bitmap's background does not show
            // against the menu.
            im.MakeTransparent(Color.FromArgb(240, 240, 240));
            // The icon is scaled to 16x16 at x=1. The caption starts at x=17, just past the icon.
            e.Graphics.DrawImage(im, 1, y + 2, 16, 16);
            im.Dispose();

            using (SolidBrush brush = new SolidBrush(e.ForeColor))
                e.Graphics.DrawString(e.MenuItem.Caption, SystemInformation.MenuFont, brush, 17, y + 2);


            e.DrawFocusRectangle();

        }
        #endregion

        #region Custom Registration Functions

        // This method is called when the extension is registered.
        [ComRegisterFunction]
        public static void Register(Type t)
        {
            // Registers the ShellMenu type itself; the t argument is not used.
            ContextMenuExtension.RegisterExtension(typeof(ShellMenu));
        }

        // This method is called when the extension is unregistered.
        [ComUnregisterFunction]
        public static void UnRegister(Type t)
        {
            ContextMenuExtension.UnRegisterExtension(typeof(ShellMenu));
        }
        #endregion

    }



}
