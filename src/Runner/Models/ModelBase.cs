/*
 * Converts between model objects and the loose dictionaries, lists and strings of a JSON parser
 * using reflection. Deserialize and Serialize recurse by type: primitives, enums, arrays and
 * strings are handled directly. Any other type is treated as an object filled field by field, and
 * its field list is gathered once per type and cached.
 */
using System;
using System.Reflection;
using System.Linq;
using System.Collections.Generic;

namespace Runner.Models
{
    [Serializable]
    public class ModelBase
    {
    }

    public static class ModelSerializer
    {
        /// <summary>
        /// Field lists per type, filled on first use and shared by both directions.
        /// </summary>
        static Dictionary<Type, List<FieldInfo>> s_fieldsDic = new Dictionary<Type, List<FieldInfo>>();

        public static T Deserialize<T>(object obj)
        {
            return (T)Deserialize(typeof(T), obj);
        }
        public static object Deserialize(Type t, object obj)
        {
            if (t.IsPrimitive) {
                // Convert.ChangeType accepts the parser's numbers as well as strings, so either a
                // long 3 or "3" fills an int field.
                return Convert.ChangeType(obj, t);
            }
            if (t.IsEnum) {
                return Enum.Parse(t, obj as string);
            }
            if (t.IsArray) {
                var objs = obj as List<object>;
                var et = t.GetElementType();
                var arr = Array.CreateInstance(et, objs.Count);
                var i = 0;
                foreach (var o in objs) {
                    arr.SetValue(Deserialize(et, o), i ++);
                }
                return arr;
            }
            if (t == typeof(string)) {
                return obj as string;
            }

            // Needs a parameterless constructor. Each field is read from the key that has the
            // field's own name, such as "m_id", and a missing key throws KeyNotFoundException.
            var ret = Activator.CreateInstance(t);
            var dict = obj as Dictionary<string, object>;
            foreach (var field in GetTargetFields(t)) {
                field.SetValue(ret, Deserialize(field.FieldType, dict[field.Name]));
            }
            return ret;
        }
        public static object Serialize<T>(T model)
        {
            return Serialize(typeof(T), model);
        }
        public static object Serialize(Type t, object model)
        {
            if (t.IsPrimitive || t.IsEnum) {
                // Primitives and enums become strings, numbers formatted with the current culture
                // and enums as member names; Deserialize reads both back.
                return model.ToString();
            }
            if (t.IsArray) {
                var ret = new List<object>();
                foreach (var m in model as Array) {
                    // Uses each element's runtime type, so subclass elements keep their own
                    // fields.
                    ret.Add(Serialize(m.GetType(), m));
                }
                return ret;
            }
            if (t == typeof(string)) {
                return model as string;
            }

            var dict = new Dictionary<string, object>();
            foreach (var field in GetTargetFields(t)) {
                var f = field.GetValue(model);
                dict[field.Name] = Serialize(field.FieldType, f);
            }
            return dict;
        }
        public static List<FieldInfo> GetTargetFields(Type t)
        {
            // The cached list comes from _GetFieldsOfType, so it holds every instance field,
            // public or private, whatever its attributes.
            if (!s_fieldsDic.ContainsKey(t)) {
                s_fieldsDic[t] = _GetFieldsOfType(t);
            }
            return s_fieldsDic[t];
        }
        public static List<FieldInfo> _GetTargetFields(Type t)
        {
            var ret = _GetFieldsOfType(t);
            return ret.Where(x => x.GetCustomAttributes(true).Where(y => y is UnityEngine.SerializeField).Any()).ToList();
        }
        public static List<FieldInfo> _GetFieldsOfType(Type t)
        {
            var r = new HashSet<FieldInfo>();
            // Walks the base type first because GetFields on a derived type does not return the
            // base types' private fields, such as m_id in MasterBase.
            if (t.BaseType != null) {
                foreach (var f in GetTargetFields(t.BaseType)) {
                    r.Add(f);
                }
            }
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
                r.Add(f);
            }
            return r.ToList();
        }
    }
}
