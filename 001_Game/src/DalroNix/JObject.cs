/*
 * Enumerations naming six JSON-style value kinds, eight signed and unsigned integer widths, and
 * two floating-point widths.
 */
namespace DalroNix {
    public enum JObjectKind {
        Object,
        Array,
        String,
        Number,
        Boolean,
        Null
    }

    public enum IntegerSize {
        UInt64,
        Int64,
        UInt32,
        Int32,
        UInt16,
        Int16,
        UInt8,
        Int8
    }

    public enum FloatSize {
        Double,
        Single
    }
}
