/// <summary>
/// Tags a value kind, where even numbers are scalars, odd numbers their arrays, and None is -1.
/// </summary>
public enum DynamicEnum
{
    None = -1,
    INTEGER = 0,
    INTEGER_ARRAY = 1,
    DECIMAL = 2,
    DECIMAL_ARRAY = 3,
    STRING = 4,
    STRING_ARRAY = 5,
    OBJECT = 6,
    OBJECT_ARRAY = 7
}
