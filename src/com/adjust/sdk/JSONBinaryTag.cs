/*
 * Type codes that mark each value kind in binary JSON.
 */
namespace com.adjust.sdk
{
	public enum JSONBinaryTag
	{
		Array = 1,
		Class = 2,
		Value = 3,
		IntValue = 4,
		DoubleValue = 5,
		BoolValue = 6,
		FloatValue = 7,
	}
}
