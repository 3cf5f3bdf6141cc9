/*
 * Converts WMI management objects and arbitrary objects into RegDataDictionary instances, keeps
 * lists of those dictionaries in a collection, and searches XElement trees by element and
 * attribute name without regard to case. ObjectEx.ToRegData passes to
 * RegDataDictionary.ConvertFrom, which sends WMI objects back to ManagementObjectEx.ToRegData, so
 * both entry points give the same result. The collection methods read keys through
 * RegDataDictionary.GetValue, so filtering and sorting compare the string forms of values. Most
 * XElement lookups accept "a/b/c" paths and are built on GetChildXElements(root, name), which
 * returns its matches lazily as the caller enumerates them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management;

using TorvaTra.RALTALIX.Properties;

namespace TorvaTra.RALTALIX.CustomExtensions
{
    /// <summary>
    /// Reads a WMI ManagementBaseObject into a case-insensitive RegDataDictionary, adding a
    /// "ClassName" entry ahead of the object's own properties.
    /// </summary>
    public static class ManagementObjectEx
    {
        /// <summary>
        /// A null object gives an empty dictionary. Add throws if a WMI property is named
        /// "ClassName" in any letter case, because the dictionary already holds that key and
        /// ignores case.
        /// </summary>
        public static RegDataDictionary ToRegData(this ManagementBaseObject mo)
        {
            var ret = new RegDataDictionary();
            if (mo == null)
            {
                return ret;
            }
            if (mo.ClassPath != null)
            {
                ret.Add("ClassName", mo.ClassPath.ClassName);
            }
            foreach (var item in mo.Properties)
            {
                ret.Add(item.Name, item.Value);
            }
            return ret;
        }
        /// <summary>
        /// The func maps each PropertyData to zero or more pairs. It can rename a property, split
        /// it into several keys, or drop it by yielding nothing. A null func falls back to
        /// DefaultFuncToRegData, which gives the same entries as the overload without func.
        /// </summary>
        public static RegDataDictionary ToRegData(this ManagementBaseObject mo, Func<PropertyData, IEnumerable<KeyValuePair<string, object>>> func)
        {
            var ret = new RegDataDictionary();
            if (mo == null)
            {
                return ret;
            }
            if (func == null)
            {
                func = DefaultFuncToRegData;
            }
            if (mo.ClassPath != null)
            {
                ret.Add("ClassName", mo.ClassPath.ClassName);
            }
            foreach (var item in mo.Properties)
            {
                ret.AddRange(func(item));
            }
            return ret;
        }
        /// <summary>
        /// Adds the WMI system properties after the regular ones. The null check comes after the
        /// ToRegData call because that overload already returns an empty dictionary for null.
        /// </summary>
        public static RegDataDictionary ToRegDataAll(this ManagementBaseObject mo)
        {
            var ret = mo.ToRegData();
            if (mo == null)
            {
                return ret;
            }
            foreach (var item in mo.SystemProperties)
            {
                ret.Add(item.Name, item.Value);
            }
            return ret;
        }
        /// <summary>
        /// Yields exactly one pair, name to value, for a non-null property and nothing for null.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, object>> DefaultFuncToRegData(PropertyData property)
        {
            if (property == null)
            {
                yield break;
            }
            yield return new KeyValuePair<string, object>(property.Name, property.Value);
        }
    }
    /// <summary>
    /// Type tests, conversion to RegDataDictionary, reflection reads and bool parsing for plain
    /// object values.
    /// </summary>
    public static class ObjectEx
    {
        /// <summary>
        /// Object型のIList,Array型の有無を確認する
        /// </summary>
        /// <param name="value">Object型変数</param>
        /// <returns>IList,Arrayであればtrue</returns>
        public static bool IsArrayOrIEnumerable(this object value)
        {
            if (value == null)
            {
                return false;
            }
            var vt = value.GetType();
            // A string is neither an array nor generic, so it counts as a scalar and callers do
            // not split it into characters. A non-generic collection such as ArrayList also
            // returns false. A generic type counts when its open definition (List<> for List<int>)
            // implements IEnumerable.
            if (vt.IsArray || typeof(Array).IsAssignableFrom(vt) || (vt.IsGenericType && typeof(IEnumerable).IsAssignableFrom(vt.GetGenericTypeDefinition())))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Object型変数をRegDataDictionaryに変換する
        /// </summary>
        /// <param name="value">Object型変数</param>
        /// <returns>RegDataDictionary</returns>
        public static RegDataDictionary ToRegData(this object value)
        {
            if (value == null)
            {
                return new RegDataDictionary();
            }
            // Only an exact RegDataDictionary is returned as the same instance, not a copy. Every
            // other type, including ManagementBaseObject, is converted by ConvertFrom.
            if (value.GetType() == typeof(RegDataDictionary))
            {
                return (RegDataDictionary)value;
            }
            return RegDataDictionary.ConvertFrom(value);
        }
        /// <summary>
        /// Object型の変数からPublicなプロパティ名の値を取る
        /// </summary>
        /// <param name="value">Object型変数</param>
        /// <param name="name">プロパティ名</param>
        /// <returns>変数値</returns>
        public static object GetPropertyValue(this object value, string name)
        {
            if (value == null)
            {
                return null;
            }
            var type = value.GetType();
            // GetProperty looks up public properties only, with a case-sensitive name match.
            var pi = type.GetProperty(name);
            return pi.GetValue(value);
        }
        /// <summary>
        /// Object型変数からBool?型を取る
        /// </summary>
        /// <param name="value">Object型変数</param>
        /// <param name="defaultValue">value=nullの場合などに返す規定の値</param>
        /// <returns>Bool?型の変数</returns>
        public static bool? ToBool(this object value, bool? defaultValue)
        {
            if (value == null)
            {
                return defaultValue;
            }
            bool b;
            // Parsing goes through ToString, so the strings "True", "false" and " true " parse.
            // The number 1 and the string "yes" fail and return defaultValue.
            if (!bool.TryParse(value.ToString(), out b))
            {
                return defaultValue;
            }
            return b;
        }
        /// <summary>
        /// Object型変数からBool?型を取る
        /// </summary>
        /// <param name="value">Object型変数</param>
        /// <returns>Bool?型の変数</returns>
        public static bool? ToBool(this object value)
        {
            return value.ToBool(null);
        }
    }

    /// <summary>
    /// List内にRegDataDictionaryを格納して、操作しやすいように機能を拡張したコレクション
    /// </summary>
    /// <typeparam name="T">利用するコレクションを定義するクラス</typeparam>
    public class RegDataDictionaryCollection<T> : List<T> where T : RegDataDictionary, new()
    {
        public RegDataDictionaryCollection() : base()
        {

        }
        /// <summary>
        /// Every item missing the key receives the same value instance.
        /// </summary>
        public void AddProperty(string key, object value)
        {
            this.AddProperty(key, o => value);
        }
        /// <summary>
        /// The func runs once for each item that lacks the key, so the value can be derived from
        /// that item. Items that already have the key keep their value, and a null or empty key
        /// does nothing.
        /// </summary>
        public void AddProperty(string key, Func<T, object> func)
        {
            if (string.IsNullOrEmpty(key))
            {
                return;
            }
            foreach (var item in this)
            {
                if (!item.ContainsKey(key))
                {
                    item.Add(key, func(item));
                }
            }
        }
        public void RenameKey(string oldKey, string newKey)
        {
            foreach (var item in this)
            {
                ((IDictionary<string, object>)item).RenameKey(oldKey, newKey);
            }
        }
        public RegDataDictionaryCollection(List<T> list) : base(list)
        {
        }
        /// <summary>
        /// Compares the string form of each item's value with keyCondition, ignoring case.
        /// string.Compare treats two nulls as equal, so a null keyCondition selects items whose
        /// value is null or whose key is missing. The list returned holds the same item instances.
        /// </summary>
        public List<T> Filter(string key, string keyCondition)
        {
            return this.Where(o => string.Compare(o.GetValue(key), keyCondition, StringComparison.OrdinalIgnoreCase) == 0).ToList();
        }
        /// <summary>
        /// 任意の要素に特化したRegDataDictionaryCollectionに複製する。 
        /// 任意の要素または新しいRegDataDictionaryCollectionへの変更は、反映しない。
        /// </summary>
        /// <returns>複製された任意の要素に特化したRegDataDictionaryCollection</returns>
        public RegDataDictionaryCollection<T> Clone()
        {
            // Copies each item through its virtual Clone. The cast needs a T subclass to override
            // Clone so that it returns a T. The element Clone copies only the entries, so values
            // of reference type are shared with the original.
            return this.Clone(o => (T)o.Clone());
        }
        /// <summary>
        /// 任意の要素に特化したRegDataDictionaryCollectionに複製する。
        /// 任意の要素を加工しながら複製できる。
        /// 任意の要素または新しいRegDataDictionaryCollectionへの変更は、反映しない。
        /// </summary>
        /// <param name="func">複製時に処理する内容。</param>
        /// <returns>複製された任意の要素に特化したRegDataDictionaryCollection</returns>
        public RegDataDictionaryCollection<T> Clone(Func<T, T> func)
        {
            // The new collection receives whatever func returns. Whether items are copied or
            // shared depends on func.
            var result = new RegDataDictionaryCollection<T>();
            foreach (var item in this)
            {
                result.Add(func(item));
            }
            return result;
        }
        public void ApplySchema(IReadOnlyCollection<KeyValuePair<string, object>> schema)
        {
            this.ApplySchema(schema, null);
        }
        /// <summary>
        /// Does nothing if the schema or the collection is empty. A null func applies the schema to
        /// every item. Each selected item takes the schema entries through AddRangeNoOverwrite.
        /// </summary>
        public void ApplySchema(IReadOnlyCollection<KeyValuePair<string, object>> schema, Func<T, bool> func)
        {
            if ((schema == null) || (!schema.Any()) || (!this.Any()))
            {
                return;
            }
            foreach (var item in this.Where(func ?? (o => true)))
            {
                item.AddRangeNoOverwrite(schema);
            }
        }
        public void ForeachEditValue(Action<T> action)
        {
            foreach (var item in this)
            {
                action(item);
            }
        }
        /// <summary>
        /// 指定したkeyに対応する値で、昇順にソートする
        /// </summary>
        /// <param name="key">ソートキー</param>
        public void Sort(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return;
            }
            // Items whose value is null come first. The others order by their string values,
            // ordinal and ignoring case, so "b", null, "A" sorts to null, "A", "b". Numbers
            // compare as text: "10" sorts before "9". List.Sort is not stable, so the relative
            // order of equal items can change.
            Sort((src, cmp) =>
            {
                string s = src.GetValue(key);
                string d = cmp.GetValue(key);
                if ((s == null) && (d == null))
                {
                    return 0;
                }
                if (s == null)
                {
                    return -1;
                }
                if (d == null)
                {
                    return 1;
                }
                return String.Compare(s, d, StringComparison.OrdinalIgnoreCase);
            });
        }
    }
    /// <summary>
    /// Case-insensitive lookups over XElement trees. Paths use '/', and element names are compared
    /// by local name.
    /// </summary>
    public static class XElementEx
    {
        /// <summary>
        /// 指定したXElement配下に含まれるすべての子要素で、指定したXElementと同じ型の子要素を取得する
        /// </summary>
        /// <param name="root">チェック対象の親要素</param>
        /// <param name="targetChild">親要素に含まれるかド確認したい子要素。一切の事前チェックをしないため、親要素が含まれると判断されることはない。</param>
        /// <returns>同一構成が含まれる場合は該当する子要素を、含まれない場合はnull</returns>
        public static XElement GetEqualsChildElement(this XElement root, XElement targetChild)
        {
            // Searches only the direct children of root. Names compare by local name, so
            // namespaces are ignored.
            if ((root == null) || (targetChild == null) || (!root.HasElements))
            {
                return null;
            }
            foreach (var element in root.Elements())
            {
                if (String.Compare(element.Name.LocalName, targetChild.Name.LocalName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    //属性がない場合は、タグ、階層だけ一致していれば該当とみなす。
                    var t1 = targetChild.Attributes();
                    var t2 = element.Attributes();
                    // Attributes() returns a sequence, so in practice the "no attributes on either
                    // side" test decides this branch.
                    if (((t1 == null) && (t2 == null)) || ((!t1.Any()) && (!t2.Any())))
                    {
                        return element;
                    }
                    // With equal counts, every attribute of the candidate needs a name and value
                    // match, ignoring case, in targetChild. Example: a target <Item id="A"/>
                    // matches a child <item ID="a"/>.
                    if ((t1 != null) && (t2 !=  null) && (t1.Count() == t2.Count()))
                    {
                        //属性数が同じだった場合は、すべての属性をチェックする。
                        bool matched = true;
                        foreach (var target in t2)
                        {
                            string attrName = target.Name.LocalName;
                            string attrValue = target.Value;
                            if (!t1.Any(o => (String.Compare(o.Name.LocalName, attrName, StringComparison.OrdinalIgnoreCase) == 0) && (String.Compare(o.Value, attrValue, StringComparison.OrdinalIgnoreCase) == 0)))
                            {
                                // A same-named child whose attributes differ is skipped and
                                // later siblings are still tried.
                                matched = false;
                                break;
                            }
                        }
                        if (matched)
                        {
                            return element;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 指定したXElementの下から特定の名前の子要素を取得する
        /// </summary>
        /// <param name="root">親要素</param>
        /// <param name="elementName">要素名。「/」で区切ると階層指定が可能だが、ワイルドカード指定はできない</param>
        /// <returns>条件に合致する最初のXElement。対象がなければnull</returns>
        public static XElement GetSingleChildXElement(this XElement root, string elementName)
        {
            if (string.IsNullOrEmpty(elementName))
            {
                return null;
            }
            // Segments are trimmed. An empty segment, as in "a//b", matches any child element.
            var elements = elementName.Split('/').Select(o => o.Trim());
            var result = GetChildXElements(root, elements.First());
            if ((result == null) || (!result.Any()))
            {
                return null;
            }
            // Only the first element that matches each segment is followed. If that element lacks
            // the rest of the path, the result is null even when a later sibling has it.
            if (elements.Count() > 1)
            {
                return GetSingleChildXElement(result.First(), string.Join("/", elements.Skip(1)));
            }
            return result.First();
        }

        /// <summary>
        /// 指定したXElementの下から特定の名前で、属性名・属性値に合致する要素を1つ取得する
        /// </summary>
        /// <param name="root">親要素</param>
        /// <param name="elementName">要素名。「/」で区切ると階層指定が可能だが、ワイルドカード指定はできない</param>
        /// <param name="attributeName">指定要素に含まれる属性の名前。null許容</param>
        /// <param name="attributeValue">指定要素のattributeNameに登録されている属性の値。null許容</param>
        /// <returns>条件に合致する最初のXElement。対象がなければnull</returns>
        public static XElement GetSingleChildXElement(this XElement root, string elementName, string attributeName, string attributeValue)
        {
            var result = GetChildXElements(root, elementName, attributeName, attributeValue);
            if ((result == null) || (!result.Any()))
            {
                return null;
            }
            return result.First();
        }
        /// <summary>
        /// 指定したXElementの下から特定の名前で、属性名・属性値に合致する要素をすべて取得する
        /// </summary>
        /// <param name="root">親要素</param>
        /// <param name="elementName">要素名。「/」で区切ると階層指定が可能だが、ワイルドカード指定はできない</param>
        /// <param name="attributeName">指定要素に含まれる属性の名前。null許容</param>
        /// <param name="attributeValue">指定要素のattributeNameに登録されている属性の値。null許容</param>
        /// <returns>条件に合致するすべてのXElement。対象がなければ空</returns>
        public static IEnumerable<XElement> GetChildXElements(this XElement root, string elementName, string attributeName, string attributeValue)
        {
            // Tests one attribute. With no attributeName any attribute passes, and a null
            // attributeValue accepts any value. XName.ToString gives "{uri}local" for a namespaced
            // attribute, so attributeName must be written that way to match it.
            var func = new Func<XAttribute, bool>(attr =>
            {
                if (string.IsNullOrEmpty(attributeName))
                {
                    //属性名チェックがなければ、OK
                    return true;
                }
                string attrName = attr.Name?.ToString();
                if ((attrName == null) || (String.Compare(attributeName, attrName, StringComparison.OrdinalIgnoreCase) != 0))
                {
                    //属性が合致しない場合はNG
                    return false;
                }
                string value = attr.Value;
                if ((attributeValue == null) || (String.Compare(attributeValue, value, StringComparison.OrdinalIgnoreCase) == 0))
                {
                    //属性値指定がなければ、OK
                    //属性値が合致すれば、OK
                    return true;
                }
                return false;
            });
            return root.GetChildXElements(elementName, func);
        }
        /// <summary>
        /// 指定したXElementの下から特定の名前で、属性名・属性値を評価して合致する要素をすべて取得する
        /// </summary>
        /// <param name="root">親要素</param>
        /// <param name="elementName">要素名。「/」で区切ると階層指定が可能だが、ワイルドカード指定はできない</param>
        /// <param name="func">属性の評価をする条件式</param>
        /// <returns>条件に合致するすべてのXElement。対象がなければ空。</returns>
        public static IEnumerable<XElement> GetChildXElements(this XElement root, string elementName, Func<XAttribute, bool> func)
        {
            // An element is yielded once, at its first attribute that satisfies func. An element
            // with no attributes is never returned, even when func accepts everything.
            foreach (var element in root.GetChildXElements(elementName))
            {
                foreach (var attr in element.Attributes())
                {
                    if (func(attr))
                    {
                        yield return element;
                        break;
                    }
                }
            }
            yield break;
        }
        /// <summary>
        /// 指定したXElementの下から特定の名前で、条件のXElementを取得する
        /// </summary>
        /// <param name="root">親要素</param>
        /// <param name="elementName">要素名。「/」で区切ると階層指定が可能だが、ワイルドカード指定はできない</param>
        /// <param name="conditionElementName">条件となる子要素名</param>
        /// <param name="conditionElementValue">条件となる子要素の値</param>
        /// <returns>条件に合致する最初のXElement。対象がなければ空。</returns>
        public static IEnumerable<XElement> GetChildXElementsWithCondition(this XElement root, string elementName, string conditionElementName, string conditionElementValue)
        {
            // The condition child is found through GetSingleChildXElement, so conditionElementName
            // may be a path. A missing child, or a null conditionElementName, matches only when
            // conditionElementValue is also null.
            Func<XElement, bool> condition = o =>
            {
                var child = o.GetSingleChildXElement(conditionElementName);
                string value = child?.Value;
                if (value == null)
                {
                    if (conditionElementValue == null)
                    {
                        return true;
                    }
                    return false;
                }
                if (string.Compare(value, conditionElementValue, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return true;
                }
                return false;
            };
            return root.GetChildXElementsWithCondition(elementName, condition);
        }
        /// <summary>
        /// 指定したXElementの下から特定の名前で、nullでない条件式を満たすXElementを取得する
        /// </summary>
        /// <param name="root">親要素</param>
        /// <param name="elementName">要素名。「/」で区切ると階層指定が可能だが、ワイルドカード指定はできない</param>
        /// <param name="condition">要素名が一致するものを評価する条件式。</param>
        /// <returns>条件に合致する最初のXElement。対象がなければ空。</returns>
        public static IEnumerable<XElement> GetChildXElementsWithCondition(this XElement root, string elementName, Func<XElement, bool> condition = null)
        {
            // Yields at most one element, because the loop breaks after the first match. A null
            // condition therefore gives just the first element with a matching name.
            condition = condition ?? (o => true);
            foreach (var element in root.GetChildXElements(elementName))
            {
                if (condition(element))
                {
                    yield return element;
                    break;
                }
            }
            yield break;
        }
        /// <summary>
        /// 指定したXElementの下のXElementを取得する
        /// </summary>
        /// <param name="root">親要素</param>
        /// <param name="targetName">要素名</param>
        /// <returns>条件に合致するすべてのXElement</returns>
        public static IEnumerable<XElement> GetChildXElements(this XElement root, string targetName)
        {
            if (root == null)
            {
                yield break;
            }
            // Segments are not trimmed here. An empty or null targetName matches every child.
            string elementName = targetName;
            string[] arr = null;
            if (!string.IsNullOrEmpty(elementName))
            {
                arr = elementName.Split('/');
                elementName = arr[0];
            }
            foreach (var element in root.Elements())
            {
                string eName = element.Name?.LocalName;
                if (string.IsNullOrEmpty(eName))
                {
                    continue;
                }
                if (string.IsNullOrEmpty(elementName) || (String.Compare(eName, elementName, StringComparison.OrdinalIgnoreCase) == 0))
                {
                    //要素名が同じならチェック
                    if ((arr != null) && (arr.Length > 1))
                    {
                        foreach (var ch in element.GetChildXElements(string.Join("/", arr.Skip(1))))
                        {
                            yield return ch;
                        }
                        continue;
                    }
                    yield return element;
                }
            }
            yield break;
        }
        /// <summary>
        /// XElementの属性値を返す
        /// </summary>
        /// <param name="root">チェック対象のXElement</param>
        /// <param name="attributeName">指定属性名</param>
        /// <returns>属性値</returns>
        public static string GetXAttributeValue(this XElement root, string attributeName)
        {
            if (root == null)
            {
                return null;
            }
            foreach (var attribute in root.Attributes())
            {
                // Name.ToString includes the namespace in "{uri}local" form. A null attributeName
                // never compares equal, so it gives null.
                string a = attribute.Name?.ToString();
                if (!string.IsNullOrEmpty(a) && (string.Compare(a, attributeName, StringComparison.OrdinalIgnoreCase) == 0))
                {
                    return attribute.Value;
                }
            }
            return null;
        }
        /// <summary>
        /// attributeNameで指定した属性が含まれているかを確認する。大文字・小文字を区別しない。
        /// </summary>
        /// <param name="element">対象のXElement</param>
        /// <param name="attributeName">チェック対象の属性名</param>
        /// <returns>属性が含まれている場合、true</returns>
        public static bool HasAttributeIgnoreCase(this XElement element, string attributeName)
        {
            if ((element == null) || string.IsNullOrEmpty(attributeName) || (!element.HasAttributes))
            {
                return false;
            }
            foreach (var attribute in element.Attributes())
            {
                string a = attribute.Name?.ToString();
                if (!string.IsNullOrEmpty(a) && (string.Compare(a, attributeName, StringComparison.OrdinalIgnoreCase) == 0))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// nameで指定した要素が含まれているか確認する。大文字・小文字を区別しない。
        /// </summary>
        /// <param name="element">対象のXElement</param>
        /// <param name="name">チェック対象の要素名</param>
        /// <returns>要素が含まれている場合、true</returns>
        public static bool HasChildElement(this XElement element, string name)
        {
            if ((element == null) || string.IsNullOrEmpty(name))
            {
                return false;
            }
            // Follows only the first child that matches each segment, and segments are not
            // trimmed.
            var arr = name.Split('/');
            var target = arr.First();
            foreach (var item in element.Elements())
            {
                if(string.Compare(item.Name.LocalName, target, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    if(arr.Length > 1 )
                    {
                        return item.HasChildElement(string.Join("/", arr.Skip(1)));
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
