/*
 * Reflection helpers that list fields and properties, dump field values as text, read a field by
 * name, set properties by name (including dotted paths) and copy an object field by field. The
 * SetProperty overloads catch every exception and log it through Logger.E instead of throwing.
 */
using System;
using System.Linq;
using System.Reflection;
using jalriNor.Devs;

namespace jalriNor.Cs
{
    public class ClassHelper
    {
        public ClassHelper()
        {
        }

        public static T GetAttribute<T>(MemberInfo memberInfo) where T : Attribute
        {
            // Gives null when the member has no attribute of type T.
            return (T)Attribute.GetCustomAttribute(memberInfo, typeof(T));
        }

        /// <summary>
        /// 输出一个类的属性
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <returns></returns>
        public static string ToString<T>(T t)
        {
            // A null object yields null, not an empty bracket dump.
            if (t == null)
                return null;

            // Example: a Foo with one field a = 1 gives "[Foo\n    a:1\n]".
            string rtn = "[";

            string typeName = t.GetType().Name;
            rtn = rtn + typeName + "\n";

            var fields = GetFields<T>(t);
            for (int i = 0; i < fields.Length; i++)
            {
                string head = "    " + fields[i].Name + ":{0}\n";
                rtn += string.Format(head, fields[i].GetValue(t));
            }

            rtn += "]";
            return rtn;
        }

        /// <summary>
        /// 获取属性的值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public static object GetValue<T>(T t, string fieldName)
        {
            // Null comes back both when no field matches and when the field's value is null. The
            // name match is case-sensitive, and properties are not searched.
            if (t == null || string.IsNullOrEmpty(fieldName))
                return null;

            var fields = GetFields<T>(t);
            foreach (var item in fields)
            {
                if (item.Name.Equals(fieldName))
                {
                    return item.GetValue(t);
                }
            }

            return null;
        }

        /// <summary>
        /// 获取类所有字段
        /// GetField(fieldName) 获取单个属性
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <returns></returns>
        public static FieldInfo[] GetFields<T>(T t)
        {
            // Uses the runtime type of t rather than T, and covers public and non-public instance
            // fields.
            return t.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);
        }

        /// <summary>
        /// 获取类所有字段
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static FieldInfo[] GetFields<T>()
        {
            // T needs a public parameterless constructor; Activator.CreateInstance<T> throws
            // otherwise.
            T t = System.Activator.CreateInstance<T>();
            return GetFields<T>(t);
        }

        public static PropertyInfo[] GetProperties<T>(T t)
        {
            return t.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);
        }

        public static PropertyInfo[] GetProperties<T>()
        {
            T t = System.Activator.CreateInstance<T>();
            return GetProperties<T>(t);
        }

        /// <summary>
        /// 设置某个对象的属性值
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        public static void SetProperty<T>(T obj, string propertyName, object value)
        {
            try
            {
                Type t = typeof(T);
                // Only public properties of the static type T are found; a missing name leaves pi
                // null, and the exception this causes is caught and logged.
                PropertyInfo pi = t.GetProperty(propertyName);
                pi.SetValue(obj, value, null);
            }
            catch (Exception ex)
            {
                Logger.E(ex.ToString());
            }
        }

        public static void SetProperty(String typeName, object obj, String propertyName, object value)
        {

            try
            {
                // The assembly name is taken to be the namespace part, so "A.B.C" becomes "A.B.C,
                // A.B"; a name with no dot, or with its only dot first, is used unchanged.
                string fullName = typeName.LastIndexOf(".") <= 0 ? typeName : typeName + ", " + typeName.Substring(0, typeName.LastIndexOf("."));
                Type t = Type.GetType(fullName);

                Logger.D("name:" + fullName);

                // For a path such as "a.b.c", name is "a" and oth is "b.c". The value of a is
                // updated recursively and then written back into obj, which is needed when a is a
                // struct and objValue is a boxed copy.
                if (propertyName.Contains("."))//ha.ad
                {
                    int index = propertyName.IndexOf(".");
                    String name = propertyName.Substring(0, index);
                    string oth = propertyName.Substring(index + 1, propertyName.Length - index - 1);//.haha
                    PropertyInfo pi = t.GetProperty(name);
                    object objValue = pi.GetValue(obj, null);
                    // The nested call rebuilds its type from the property type's full name, so
                    // that type also goes through the assembly-name rule above.
                    SetProperty(pi.PropertyType.FullName, objValue, oth, value);
                    pi.SetValue(obj, objValue, null);//一级一级往外面返回赋值
                }
                else
                {
                    PropertyInfo pi = t.GetProperty(propertyName);
                    pi.SetValue(obj, value, null);
                }
            }
            catch (Exception e)
            {
                Logger.E(e.ToString());
            }
        }

        public static void SetProperty(Type type, object obj, String propertyName, object value)
        {
            try
            {
                // Takes the Type directly, so no name resolution happens and only public
                // properties are found.
                PropertyInfo pi = type.GetProperty(propertyName);
                pi.SetValue(obj, value, null);
            }
            catch (Exception e)
            {
                Logger.E(e.ToString());
            }
        }

        /// <summary>
        /// 浅克隆：非引用类型才能克隆，引用类型不支持
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <returns></returns>
        public static T DeepClone<T>(T t)
        {
            // Every field value is copied as is, so reference-type fields end up shared by the
            // original and the copy. The copy is boxed once, so a struct keeps every field set.
            var fieldInfos = t.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);
            // Works when t's runtime type is exactly T; a field declared only on a subclass cannot
            // be set on the new T, and SetValue throws.
            object rtn = System.Activator.CreateInstance<T>();
            for (int i = 0; i < fieldInfos.Length; i++)
            {
                var item = fieldInfos[i];
                object oldParam = item.GetValue(t);
                item.SetValue(rtn, oldParam);
            }

            return (T)rtn;
        }
    }
}
