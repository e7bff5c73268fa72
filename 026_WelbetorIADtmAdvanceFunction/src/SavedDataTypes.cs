using System;
using System.Linq;

namespace Welbetor.IA.Dtm.AdvanceFunction
{
    /// <summary>
    /// The types that data saved with the BinaryFormatter (backup files, stored results and trend data) is built
    /// of; the binders that read such data create no other type.
    /// </summary>
    public static class SavedDataTypes
    {
        /// <summary>
        /// Primitives, enums, string, decimal, DateTime, TimeSpan, Guid, Nullable and the generic collections of
        /// those, arrays of them, and the program's own (Welbetor.*) types.
        /// </summary>
        public static bool IsAllowed(Type type)
        {
            if (type.IsArray)
            {
                return IsAllowed(type.GetElementType());
            }
            if (type.IsGenericType)
            {
                Type definition = type.GetGenericTypeDefinition();
                bool knownDefinition = definition == typeof(Nullable<>)
                    || definition.Namespace == "System.Collections.Generic"
                    || definition.Namespace == "System.Collections.ObjectModel"
                    || IsOwnType(definition);
                return knownDefinition && type.GetGenericArguments().All(IsAllowed);
            }
            return type.IsPrimitive || type.IsEnum
                || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(TimeSpan)
                || type == typeof(Guid) || IsOwnType(type);
        }

        private static bool IsOwnType(Type type)
        {
            return type.Assembly.GetName().Name.StartsWith("Welbetor.", StringComparison.Ordinal);
        }
    }
}
