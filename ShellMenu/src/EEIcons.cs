/*
 * Creates one ResourceManager for the ShellMenu.EEIcons resources of this assembly on first read,
 * then returns that same instance.
 */
using System.Resources;

namespace ShellMenu
{
    /// <summary>Strongly typed access to EEIcons.resx.</summary>
    internal class EEIcons
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get { return resourceManager ?? (resourceManager = new ResourceManager("ShellMenu.EEIcons", typeof(EEIcons).Assembly)); }
        }
    }
}
