/*
 * XLua interface that exposes one read-only Target object.
 */
namespace XLua
{
    public interface RawObject
    {
        object Target { get; }
    }
}
