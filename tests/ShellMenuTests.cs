/*
 * Drives ShellMenu through the stub's host calls the way Explorer would: Initialize with paths,
 * GetMenu, MeasureMenuItem and DrawMenuItem onto a bitmap, then ExecuteMenuItem. The static
 * Register and UnRegister are checked against HKCU. Executing a command saves a ShellMenuDataRec
 * through ShellMenuDataManager and then starts encrypt.exe from AppPath. The tests read that
 * record back or wait for its file to vanish, and the file is shared with ShellMenuDataTests, so
 * test parallelism is turned off for the assembly.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using JalviVel.Common;
using LogicNP.EZShellExtensions;
using Microsoft.Win32;
using ShellMenuData;
using Xunit;

public class ShellMenuTests
{
    readonly ShellMenu.ShellMenu extension = new ShellMenu.ShellMenu();

    /// <summary>
    /// GetMenu builds a fresh menu on every call. Single throws if the verb is missing or appears
    /// twice.
    /// </summary>
    ShellMenuItem Item(string verb)
    {
        return extension.GetMenu().Items.Single(item => item.Verb == verb);
    }

    [Fact]
    public void MenuIsOfferedOnlyForASelection()
    {
        // No arguments gives an empty params array, which ShellMenu turns down.
        Assert.False(extension.Initialize());
        Assert.True(extension.Initialize("/tmp/a.txt", "/tmp"));
    }

    [Fact]
    public void MenuHoldsTheThreeCommandsBetweenSeparators()
    {
        var items = extension.GetMenu().Items;
        Assert.Equal(new[] { "sep1", "Encrypt", "Decrypt", "Shred", "sep2" }, items.Select(item => item.Verb));
        Assert.Equal(new[] { "Encrypt with EE", "Decrypt with EE", "Shred with EE" }, items.Skip(1).Take(3).Select(item => item.Caption));
        Assert.Equal(new[] { true, false, false, false, true }, items.Select(item => item.Separator));
        Assert.Equal(new[] { false, true, true, true, false }, items.Select(item => item.OwnerDraw));
    }

    [Theory]
    [InlineData("Encrypt", 0, 64, 160)] // EncryptIcon's placeholder colour
    [InlineData("Decrypt", 0, 64, 160)]
    [InlineData("Shred", 160, 32, 0)] // ShredIcon's
    public void ItemIsMeasuredAndDrawnWithItsIconAndCaption(string verb, int red, int green, int blue)
    {
        ShellMenuItem item = Item(verb);
        using (var picture = new Bitmap(200, 40))
        using (Graphics graphics = Graphics.FromImage(picture))
        {
            Size size = extension.MeasureMenuItem(item, graphics);
            // Each item is as tall as a system menu row. Its width is an 18-pixel icon column plus
            // the truncated caption width, so a caption measuring 100.7 pixels gives 118.
            Assert.Equal(SystemInformation.MenuHeight, size.Height);
            Assert.Equal(18 + (int)graphics.MeasureString(item.Caption, SystemInformation.MenuFont).Width, size.Width);

            extension.DrawMenuItem(item, graphics, new Rectangle(0, 10, 200, size.Height));
            // The rectangle starts at y = 10, so pixel (9, 20) sits inside the icon column and
            // must carry the icon's placeholder colour.
            Assert.Equal(Color.FromArgb(red, green, blue).ToArgb(), picture.GetPixel(9, 20).ToArgb());
            // The top-right pixel of the item serves as the background reference.
            int background = picture.GetPixel(199, 10).ToArgb();
            // Scans a 100-pixel-wide strip right of the icon column, row by row. For example, n =
            // 250 reads (68, 12). The test passes if any pixel differs from the background,
            // showing the caption was drawn.
            Assert.Contains(Enumerable.Range(0, 100 * size.Height), n => picture.GetPixel(18 + n % 100, 10 + n / 100).ToArgb() != background);
        }
    }

    [Fact]
    public void ComRegistrationWritesAndRemovesTheHandlerKeys()
    {
        // One key per TargetExtension (".ee", "*" and "Folder"), each ending in the type name
        // ShellMenu.
        string[] keys = new[] { ".ee", "*", "Folder" }.Select(target => @"Software\Classes\" + target + @"\shellex\ContextMenuHandlers\ShellMenu").ToArray();
        ShellMenu.ShellMenu.Register(typeof(ShellMenu.ShellMenu));
        foreach (string key in keys)
            using (RegistryKey handler = Registry.CurrentUser.OpenSubKey(key))
                Assert.Equal("{e980f12b-99f4-4395-bac1-72aa0dc4cc80}", handler.GetValue(""));
        ShellMenu.ShellMenu.UnRegister(typeof(ShellMenu.ShellMenu));
        Assert.All(keys, key => Assert.Null(Registry.CurrentUser.OpenSubKey(key)));
    }

    [Fact]
    public void CommandSavesItsRecordAndAFailedStartAnswersFalse()
    {
        // AppPath is static, so it is restored in finally. Otherwise a failing assertion would
        // leave the wrong folder for later tests.
        string appPath = ShellMenu.ShellMenu.AppPath;
        ShellMenu.ShellMenu.AppPath = Path.Combine(Path.GetTempPath(), "no-encrypt-here");
        try
        {
            extension.Initialize("/tmp/a.txt", "/tmp/b.ee");
            // No encrypt.exe exists in that folder, so the start fails and the call answers false.
            // The checks after this show the record was still saved first.
            Assert.False(extension.ExecuteMenuItem(Item("Shred")));
        }
        finally
        {
            ShellMenu.ShellMenu.AppPath = appPath;
        }
        // Starting from null, Load hands back the record that was just saved.
        ShellMenuDataRec rec = null;
        ShellMenuDataManager.Load(ref rec);
        Assert.Equal(CommandLineActions.Shred, rec.Action);
        Assert.Equal(new[] { "/tmp/a.txt", "/tmp/b.ee" }, rec.InputFiles);
    }

    [Fact]
    public void CommandStartsEncryptBesideTheDll()
    {
        // Mono takes encrypt.exe's folder from before the backslash of AppPath + @"\encrypt.exe":
        // MONO_PATH lets it find ShellMenuData.dll beside it.
        Environment.SetEnvironmentVariable("MONO_PATH", ShellMenu.ShellMenu.AppPath);
        // Unlike the previous test, AppPath is left as it is here, so encrypt.exe is started from
        // beside the DLL and the call answers true.
        extension.Initialize("/tmp/a.txt");
        Assert.True(extension.ExecuteMenuItem(Item("Encrypt")));
        // encrypt.exe loads the record, and loading deletes its file.
        Assert.True(SpinWait.SpinUntil(() => !File.Exists(Path.GetTempPath() + "\\EEShellMenuDataFile.dat"), 20000));
    }

    [Fact]
    public void SeparatorAnswersFalse()
    {
        // A separator carries no command, so executing it answers false.
        Assert.False(extension.ExecuteMenuItem(Item("sep1")));
    }
}
