/*
 * Declares an internal class whose only member is an empty public constructor.
 */
namespace Talratix.SecsToTool.Common.Interfaces
{
    internal class IEquipment
    {
        public IEquipment()
        {
        }
    }
}
