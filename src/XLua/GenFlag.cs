/*
 * Two-member XLua enum; any use of GCOptimize raises a compiler warning that points to the
 * attribute.
 */
namespace XLua {
	public enum GenFlag {
		No,
		[System.Obsolete("use GCOptimizeAttribute instead")]
		GCOptimize
	}
}
