/*
 * XLua enum of six member access kinds: method, field get and set, property get and set, and
 * event.
 */
namespace XLua
{
	public enum LazyMemberTypes {
		Method,
		FieldGet,
		FieldSet,
		PropertyGet,
		PropertySet,
		Event,
	}
}
