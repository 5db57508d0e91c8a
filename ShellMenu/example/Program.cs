// Example start for ShellMenu, doing Explorer's part and no more. Given a verb and paths, it
// initializes ShellMenu for the paths, prints the menu, draws it into menu.png and executes the
// item with that verb. Given register or unregister, it calls ShellMenu's [ComRegisterFunction]
// or [ComUnregisterFunction] method as regasm would.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using LogicNP.EZShellExtensions;

static class Program
{
    static int Main(string[] args)
    {
        // For register or unregister, the first public method of ShellMenu that carries the
        // matching attribute is invoked with no instance and the type as its argument. First
        // throws if there is no such method. Adding "ed" prints "registered" or "unregistered".
        Type type = typeof(ShellMenu.ShellMenu);
        if (args.Length == 1 && (args[0] == "register" || args[0] == "unregister"))
        {
            Type attribute = args[0] == "register" ? typeof(ComRegisterFunctionAttribute) : typeof(ComUnregisterFunctionAttribute);
            type.GetMethods().First(m => m.IsDefined(attribute, false)).Invoke(null, new object[] { type });
            Console.WriteLine(args[0] + "ed " + type.FullName);
            return 0;
        }
        if (args.Length == 0)
        {
            Console.Error.WriteLine("usage: ShellMenuHost.exe <verb> <path>... | register | unregister");
            return 1;
        }

        // The paths are all arguments after the verb, so a verb alone passes an empty array; a
        // false answer ends the run with exit code 1.
        var extension = new ShellMenu.ShellMenu();
        if (!extension.Initialize(args.Skip(1).ToArray()))
        {
            Console.WriteLine("No menu for an empty selection.");
            return 1;
        }
        var items = extension.GetMenu().Items;
        // Sizes are measured first, on a throwaway 1×1 bitmap, because the picture's size depends
        // on them. Items that are not owner-drawn get a 0×8 strip: they add height but no width.
        Size[] sizes;
        using (var probe = new Bitmap(1, 1))
        using (Graphics graphics = Graphics.FromImage(probe))
            sizes = items.Select(item => item.OwnerDraw ? extension.MeasureMenuItem(item, graphics) : new Size(0, 8)).ToArray();
        // The picture is as wide as the widest item and as tall as all strips together: heights
        // 20, 8 and 20 give tops 0, 20 and 28 and a height of 48.
        using (var picture = new Bitmap(sizes.Max(s => s.Width), sizes.Sum(s => s.Height)))
        using (Graphics graphics = Graphics.FromImage(picture))
        {
            graphics.Clear(SystemColors.Menu);
            int top = 0;
            for (int n = 0; n < items.Count; n++)
            {
                Console.WriteLine((items[n].Separator ? "--------" : items[n].Caption) + "  verb " + items[n].Verb + (items[n].OwnerDraw ? ", owner-drawn" : ""));
                // Every item that is not owner-drawn is drawn as a gray line through the middle of
                // its strip, whether or not it is marked as a separator.
                if (items[n].OwnerDraw)
                    extension.DrawMenuItem(items[n], graphics, new Rectangle(0, top, picture.Width, sizes[n].Height));
                else
                    graphics.DrawLine(SystemPens.GrayText, 0, top + 4, picture.Width, top + 4);
                top += sizes[n].Height;
            }
            picture.Save("menu.png", ImageFormat.Png);
        }
        Console.WriteLine("Menu drawn into menu.png");

        // Verbs are compared case-sensitively, and only the first matching item is executed, after
        // menu.png is saved.
        ShellMenuItem chosen = items.FirstOrDefault(item => item.Verb == args[0]);
        if (chosen == null)
        {
            Console.WriteLine("The menu has no item with the verb " + args[0]);
            return 1;
        }
        bool answer = extension.ExecuteMenuItem(chosen);
        Console.WriteLine(chosen.Caption + " answered " + answer);
        return answer ? 0 : 1;
    }
}
