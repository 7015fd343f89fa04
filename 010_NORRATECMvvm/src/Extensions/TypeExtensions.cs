/*
 * Reflection helpers. One checks whether a type matches a generic definition directly, through a
 * base class or through an interface, and reports the matching type arguments. The other is an
 * assignability check, which LayoutExtensions uses to spot child layouts.
 */
using System;
using System.Linq;
using System.Reflection;

namespace NORRATEC.Mvvm.Extensions
{
    public static class TypeExtensions
    {
        public static bool IsGenericTypeOf(this Type t, Type genericDefinition)
        {
            return IsGenericTypeOf(t, genericDefinition, out _);
        }

        public static bool IsGenericTypeOf(this Type t, Type genericDefinition, out Type[] genericParameters)
        {
            // Stays empty, not null, when nothing matches.
            genericParameters = new Type[0];

            if (!genericDefinition.GetTypeInfo().IsGenericType)
                return false;

            // Comparing generic definitions lets List<int> match typeof(List<>) and also
            // List<string>.
            bool isMatch = t.GetTypeInfo().IsGenericType && t.GetGenericTypeDefinition() == genericDefinition.GetGenericTypeDefinition();

            // Walks up the base classes recursively. A match there fills genericParameters with
            // that base type's arguments.
            if (!isMatch && t.GetTypeInfo().BaseType != null)
                isMatch = IsGenericTypeOf(t.GetTypeInfo().BaseType, genericDefinition, out genericParameters);

            // Interfaces are tried only when the definition is an interface. The first implemented
            // interface that matches wins and supplies its arguments.
            if (!isMatch && genericDefinition.GetTypeInfo().IsInterface && t.GetTypeInfo().ImplementedInterfaces.Any())
            {
                foreach (var i in t.GetTypeInfo().ImplementedInterfaces)
                {
                    if (IsGenericTypeOf(i, genericDefinition, out genericParameters))
                    {
                        isMatch = true;
                        break;
                    }
                }
            }

            // Reached with empty arguments when t itself matched. Dictionary<string,int>, for
            // example, gives [string, int].
            if (isMatch && !genericParameters.Any())
                genericParameters = t.GenericTypeArguments;

            return isMatch;
        }

        public static bool IsOrInherits(this Type type, Type typeToCompare)
        {
            if (type == typeToCompare)
                return true;

            // IsAssignableFrom also accepts base classes and implemented interfaces, not only the
            // same type.
            return typeToCompare.IsAssignableFrom(type);
        }
    }
}
