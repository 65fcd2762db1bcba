/*
 * Declares the callback signature for handlers that take a sender and PropertySpecEventArgs.
 */
namespace Talratix.SecsToTool.Editor
{
    public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);
}
