// Stand-in for the JSON library's reader and writer settings (JsonFx.Json): a small replacement that hands on to Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace JsonFx.Json
{
    /// <summary>
    /// The format of the project's save, settings and level files: public fields and public
    /// properties that have both a getter and a setter, by their own names; null values written;
    /// enums written by name (numbers are read too); unknown names in a file ignored; a member
    /// that a file sets replaces the object the class created for it (a list field with
    /// initial items is not appended to).
    /// </summary>
    internal static class JsonSettings
    {
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new PublicMembersResolver(),
            NullValueHandling = NullValueHandling.Include,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Error,
            TypeNameHandling = TypeNameHandling.None,
            DateTimeZoneHandling = DateTimeZoneHandling.RoundtripKind,
            Formatting = Formatting.None,
            Converters = new List<JsonConverter> { new StringEnumConverter { AllowIntegerValues = true } }
        };

        /// <summary>
        /// Serializes public instance fields and the public properties that can be both read and
        /// written; read-only (computed) properties are left out. Non-public members are left out.
        /// </summary>
        private sealed class PublicMembersResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = base.GetSerializableMembers(objectType);
                members.RemoveAll(member => !IsPublicReadWrite(member));
                return members;
            }

            private static bool IsPublicReadWrite(MemberInfo member)
            {
                var field = member as FieldInfo;
                if (field != null)
                {
                    return field.IsPublic && !field.IsStatic;
                }

                var property = member as PropertyInfo;
                if (property != null)
                {
                    var getter = property.GetGetMethod();
                    var setter = property.GetSetMethod();
                    return getter != null && setter != null && !getter.IsStatic
                        && property.GetIndexParameters().Length == 0;
                }

                return false;
            }
        }
    }
}
