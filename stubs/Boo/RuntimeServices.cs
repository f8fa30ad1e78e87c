// Stand-in for Boo.Lang.Runtime.RuntimeServices, the runtime helpers that decompiled UnityScript
// calls: string concatenation, unboxing, coercion and equality, with Unity's null for objects.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        static string Text(object value) => Convert.ToString(value, CultureInfo.InvariantCulture);

        public static string op_Addition(string lhs, string rhs) => lhs + rhs;
        public static string op_Addition(string lhs, object rhs) => lhs + Text(rhs);
        public static string op_Addition(object lhs, string rhs) => Text(lhs) + rhs;

        public static bool UnboxBoolean(object value) => value is bool b ? b : Convert.ToBoolean(value, CultureInfo.InvariantCulture);

        public static float UnboxSingle(object value) => value is float f ? f : Convert.ToSingle(value, CultureInfo.InvariantCulture);

        /// The value as the given type: itself where it already is one, else a numeric conversion.
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value)) return value;
            if (value is IConvertible && (toType.IsPrimitive || toType == typeof(string) || toType == typeof(decimal)))
                return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
            throw new InvalidCastException($"Cannot cast from source type '{value.GetType()}' to destination type '{toType}'.");
        }

        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (lhs is UnityEngine.Object || rhs is UnityEngine.Object)
                return lhs as UnityEngine.Object == rhs as UnityEngine.Object
                    && (lhs == null || lhs is UnityEngine.Object) && (rhs == null || rhs is UnityEngine.Object);
            if (lhs == null || rhs == null) return lhs == rhs;
            if (lhs is IConvertible && rhs is IConvertible && !(lhs is string) && !(rhs is string))
                return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) == Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
            return lhs.Equals(rhs);
        }
    }
}
