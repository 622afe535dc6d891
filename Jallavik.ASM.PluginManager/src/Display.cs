/*
 * Base of a plug-in's display class, which writes the add, edit and view UI of its assets.
 */
namespace Jallavik.ASM.PluginManager
{
    public abstract class Display
    {
        protected Display()
        {
        }
    }
}
