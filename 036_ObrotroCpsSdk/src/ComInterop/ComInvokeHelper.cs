/*
 * Lets COM clients reach SDK objects by member name, through reflection over public instance
 * members of the runtime type. Property reads and method calls pass their results through
 * ToResult, which returns a value as it is when it already has the wanted type, returns the COM
 * wrapper for IComWrappable values, and otherwise converts the value. Property writes first
 * convert the incoming value to the property's type, and all three paths share GetProperty or
 * Invoke.
 */
using System;
using System.Reflection;

namespace Obrotro.CpsSdk.ComInterop
{
    /// <summary>
    /// Late-bound access by name for COM callers: reads and writes a public property, or calls a
    /// public method, of the target's runtime type. A value that has a COM wrapper
    /// (IComWrappable) is handed out as its wrapper when the wanted type asks for it.
    /// </summary>
    internal static class ComInvokeHelper
    {
        private const BindingFlags c_flags = BindingFlags.Public | BindingFlags.Instance;

        internal static T InvokeGetProp<T>(object target, string propertyName)
        {
            PropertyInfo prop = GetProperty(target, propertyName);
            // Because ToResult first checks whether the value is already a T, a T of object
            // returns the raw value, and only a narrower T can lead to the wrapper.
            return ToResult<T>(Invoke(prop.GetGetMethod(), target, null));
        }

        internal static void InvokeSetProp<T>(object target, string propertyName, T value)
        {
            PropertyInfo prop = GetProperty(target, propertyName);
            MethodInfo setter = prop.GetSetMethod();
            // A property without a public setter throws MissingMethodException, naming the member
            // set_ followed by the property name.
            if (setter == null)
                throw new MissingMethodException(target.GetType().FullName, "set_" + propertyName);
            object converted = value;
            // A value is converted only when it is not already of the property's type and
            // implements IConvertible. Enum properties are built from the numeric value, so an int
            // 2 becomes the member whose value is 2, and any other value is passed on unchanged.
            if (value != null && !prop.PropertyType.IsInstanceOfType(value) && value is IConvertible)
                converted = prop.PropertyType.IsEnum
                    ? Enum.ToObject(prop.PropertyType, value)
                    : Convert.ChangeType(value, prop.PropertyType);
            Invoke(setter, target, new object[] { converted });
        }

        internal static object InvokeMethod(object target, string methodName, object[] args)
        {
            if (target == null)
                throw new ArgumentNullException("target");
            // A null args array is treated as a call with no arguments.
            if (args == null)
                args = new object[0];
            foreach (MethodInfo method in target.GetType().GetMethods(c_flags))
            {
                // Candidates are filtered first by name and then by exact parameter count, so
                // optional and params parameters are not expanded.
                if (method.Name != methodName || method.GetParameters().Length != args.Length)
                    continue;
                ParameterInfo[] pars = method.GetParameters();
                bool match = true;
                for (int i = 0; i < pars.Length && match; i++)
                {
                    // A null argument fits any parameter of reference type but no value type. Any
                    // other argument must be an instance of the parameter type, and nothing is
                    // converted, so an int never matches a long parameter.
                    match = args[i] == null ? !pars[i].ParameterType.IsValueType
                                            : pars[i].ParameterType.IsInstanceOfType(args[i]);
                }
                if (match)
                    return ToResult<object>(Invoke(method, target, args));
            }
            // A method name that does not exist, or an argument list that fits no overload, both
            // end here.
            throw new MissingMethodException(target.GetType().FullName, methodName);
        }

        private static PropertyInfo GetProperty(object target, string propertyName)
        {
            if (target == null)
                throw new ArgumentNullException("target");
            // The lookup matches the name exactly, including case, and throws
            // AmbiguousMatchException if the type has more than one public property of that name.
            PropertyInfo prop = target.GetType().GetProperty(propertyName, c_flags);
            if (prop == null)
                throw new MissingMemberException(target.GetType().FullName, propertyName);
            return prop;
        }

        private static object Invoke(MethodInfo method, object target, object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException exc)
            {
                // Callers see the SDK's own exception, not the reflection wrapper.
                throw exc.InnerException ?? exc;
            }
        }

        private static T ToResult<T>(object value)
        {
            if (value == null || value is T)
                return (T)value;
            IComWrappable wrappable = value as IComWrappable;
            if (wrappable != null)
                return (T)wrappable.GetComWrapper();
            // This is the last resort, and it throws when the value is not IConvertible or cannot
            // be represented; for example, a long 5000000000 requested as an int throws
            // OverflowException.
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
