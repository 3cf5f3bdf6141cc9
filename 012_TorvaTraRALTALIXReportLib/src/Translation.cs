/*
 * Turns report XPaths and raw values into display text using three JSON tables loaded in the
 * constructor. Labels are matched by XPath with element indexes removed and can take the element
 * index through a {0} placeholder. Values are routed by XPath to one of two mappers. The first is
 * a value group, compiled into a delegate that maps sources to display values without regard to
 * case. The second is a public static string method found by reflection, optionally with literal
 * extra arguments. Both kinds of delegate are built once into two dictionaries, so after the
 * tables are edited the Init methods must run again before the edits take effect.
 */
using TorvaTra.RALTALIX.TranslationDataModel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;

namespace TorvaTra.RALTALIXReportLib
{
    public class Translation : IDisposable
    {
        public const string LabelTranslationsFileName = "label_translations.json";
        public const string ValueTranslationsFileName = "value_translations.json";
        public const string ValueTranslationMapsFileName = "value_translation_maps.json";

        /// <summary>
        /// Parameterless ToLower uses the current culture, the same one applied to each row's
        /// Source when the group switch is built.
        /// </summary>
        private static readonly MethodInfo StringToLowerMethod
            = typeof(string).GetMethod(nameof(string.ToLower), Type.EmptyTypes);

        /// <summary>
        /// Matches a space only when an even number of double quotes follows it to the end, meaning
        /// a space outside quoted text. For example, a "b c" d splits into a, "b c" and d, and
        /// trimming quotes then gives a, b c and d.
        /// </summary>
        private const string ParameterPattern = @" (?=(?:[^""]*""[^""]*"")*[^""]*$)";
        private static readonly Regex RegexParameterPattern = new Regex(ParameterPattern, RegexOptions.IgnoreCase);

        JsonDataFileOperator<LabelTranslationEntity> _labelData;
        JsonDataFileOperator<ValueTranslationEntity> _valueData;
        JsonDataFileOperator<ValueTranslationMapEntity> _mapData;

        /// <summary>
        /// Class name to method name to delegate. A method that cannot be resolved is stored as
        /// null, and lookups then return the source unchanged.
        /// </summary>
        Dictionary<string, Dictionary<string, Func<string, string>>> _methodDictionary = new Dictionary<string, Dictionary<string, Func<string, string>>>();
        /// <summary>
        /// Group name to the compiled translator for that group's rows.
        /// </summary>
        Dictionary<string, Func<string, string>> _groupDictionary = new Dictionary<string, Func<string, string>>();

        public List<LabelTranslationEntity> LabelTranslationData => _labelData?.Data;
        public List<ValueTranslationEntity> ValueTranslationData => _valueData?.Data;
        public List<ValueTranslationMapEntity> ValueTranslationMapData => _mapData?.Data;

        /// <summary>
        /// Null or empty paths fall back to the default file names, which are relative to the
        /// current directory. Import throws if a file is missing, so construction fails. Both
        /// dictionaries are built only after all three tables have loaded.
        /// </summary>
        public Translation(string labelTranslationFile, string valueTranslationFile, string valueTranslationMapFile)
        {
            _labelData = new JsonDataFileOperator<LabelTranslationEntity>();
            _valueData = new JsonDataFileOperator<ValueTranslationEntity>();
            _mapData = new JsonDataFileOperator<ValueTranslationMapEntity>();

            if (string.IsNullOrEmpty(labelTranslationFile))
            {
                labelTranslationFile = LabelTranslationsFileName;
            }
            _labelData.Import(labelTranslationFile);

            if (string.IsNullOrEmpty(valueTranslationFile))
            {
                valueTranslationFile = ValueTranslationsFileName;
            }
           _valueData.Import(valueTranslationFile);

            if (string.IsNullOrEmpty(valueTranslationMapFile))
            {
                valueTranslationMapFile = ValueTranslationMapsFileName;
            }
            _mapData.Import(valueTranslationMapFile);

            InitGroupDictionary(_valueData.Data);
            InitMethodDictionary(_mapData.Data);
        }

        /// <summary>
        /// Writes the three tables to the default file names, as the constructor reads them.
        /// </summary>
        public void OutputTranslationData()
        {
            OutputTranslationData(LabelTranslationsFileName, ValueTranslationsFileName, ValueTranslationMapsFileName);
        }

        public void OutputTranslationData(string labelTranslation, string valueTranslation, string valueTranslationMap)
        {
            _labelData.Export(labelTranslation);
            _valueData.Export(valueTranslation);
            _mapData.Export(valueTranslationMap);
        }

        /// <summary>
        /// Call after changing ValueTranslationData so the compiled group delegates match the
        /// table.
        /// </summary>
        public void InitGroupDictionary()
        {
            InitGroupDictionary(_valueData?.Data);
        }

        /// <summary>
        /// Call after changing ValueTranslationMapData so the method delegates match the table.
        /// </summary>
        public void InitMethodDictionary()
        {
            InitMethodDictionary(_mapData?.Data);
        }

        public string GetDisplayLabel(string xpath, int parentNo)
        {
            return GetDisplayLabel(Common.GetParentXPath(xpath, parentNo));
        }

        /// <summary>
        /// Returns null for an empty XPath. If no row matches, it keeps the default label from
        /// Common. Rows are compared without regard to case, and the first match wins.
        /// </summary>
        public string GetDisplayLabel(string xpath)
        {
            if (string.IsNullOrEmpty(xpath))
            {
                return null;
            }

            string displayLabel = Common.GetDefaultLabel(xpath);

            var labels = _labelData?.Data;
            if (labels == null || !labels.Any())
            {
                return displayLabel;
            }

            // Indexes are stripped so one table row covers every repetition of an element.
            var xpathWithoutIndex = Common.ExcludeElemIndex(xpath);
            var translation = labels.Where(o => string.Compare(o.XPath, xpathWithoutIndex, StringComparison.OrdinalIgnoreCase) == 0).FirstOrDefault();

            if (translation != null)
            {
                // A matching row overrides the default even when its DisplayLable is empty.
                displayLabel = translation.DisplayLable;
            }

            // With index text 2, Item {0} becomes Item 2. Trim removes the space left behind when
            // the index text is empty.
            if (!string.IsNullOrEmpty(displayLabel) && Regex.IsMatch(displayLabel, @"\{0\}"))
            {
                string xpathIndex = Common.GetElemIndexFromXPath(xpath);
                displayLabel = string.Format(CultureInfo.CurrentCulture, displayLabel, xpathIndex).Trim();
            }

            return displayLabel;
        }

        /// <summary>
        /// Map Type 1 selects a value group and Type 2 a reflected method. Any other type, an empty
        /// XPath or an unmapped XPath returns the source unchanged. The first map row whose XPath
        /// matches without regard to case, once indexes are removed, is used.
        /// </summary>
        public string GetDisplayValue(string xpath, string source)
        {
            if (string.IsNullOrEmpty(xpath))
            {
                return source;
            }
            xpath = Common.ExcludeElemIndex(xpath);
            var map = _mapData?.Data?.Where(o => string.Compare(o.XPath, xpath, StringComparison.OrdinalIgnoreCase) == 0).FirstOrDefault();
            if (map == null)
            {
                return source;
            }
            switch (map.Type)
            {
                case 1:
                    return GetDisplayValueFromValueGroup(map.TranslationGroup, source);
                case 2:
                    return GetDisplayValueFromMethod(map.ClassName, map.MethodName, source);
                default:
                    return source;
            }
        }

        string GetDisplayValueFromValueGroup(string group, string source)
        {
            if (string.IsNullOrEmpty(group))
            {
                return source;
            }
            // Only null after Dispose.
            if (_groupDictionary == null)
            {
                return source;
            }
            if (!_groupDictionary.TryGetValue(group, out var method))
            {
                return source;
            }
            if (method == null)
            {
                return source;
            }

            return method(source);
        }

        string GetDisplayValueFromMethod(string className, string methodName, string source)
        {
            if (string.IsNullOrEmpty(className) || string.IsNullOrEmpty(methodName))
            {
                return source;
            }
            if (!_methodDictionary.TryGetValue(className, out var subDictionary))
            {
                return source;
            }
            if (!subDictionary.TryGetValue(methodName, out var method))
            {
                return source;
            }
            if (method == null)
            {
                return source;
            }

            return method(source);
        }

        /// <summary>
        /// Rebuilds from scratch. Rows with a null or empty Group are ignored, and GroupBy yields
        /// each key once, so Add cannot meet a duplicate.
        /// </summary>
        void InitGroupDictionary(IEnumerable<ValueTranslationEntity> values)
        {
            _groupDictionary.Clear();

            if (values == null)
            {
                return;
            }

            // Group and generate Func
            var grpItems = values.GroupBy(o => o.Group);
            foreach (var item in grpItems)
            {
                var key = item.Key;
                if (string.IsNullOrEmpty(key))
                {
                    continue;
                }

                var func = CreateValueGroupFunc(item);
                _groupDictionary.Add(key, func);
            }
        }

        /// <summary>
        /// Compiles roughly: compare = source?.ToLower(); if compare is null and a null-Source row
        /// exists, return its DisplayValue; otherwise switch on compare over the lowercased
        /// Sources. For example, rows Y→Yes and N→No with no default map y to Yes and x to x.
        /// </summary>
        Func<string, string> CreateValueGroupFunc(IGrouping<string, ValueTranslationEntity> items)
        {
            if (items == null)
            {
                return null;
            }

            // The argument 
            var source = Expression.Parameter(typeof(string), "source");

            var variables = new List<ParameterExpression>();
            var result = Expression.Variable(typeof(string), "result");
            variables.Add(result);
            var compare = Expression.Variable(typeof(string), "compare");
            variables.Add(compare);

            // Switch key
            var body = new List<Expression>();
            // Lowering a null source would throw, so null is carried through as null.
            body.Add(
                Expression.IfThenElse(
                    Expression.Equal(source, Expression.Constant(null, typeof(string))),
                    Expression.Assign(compare, Expression.Constant(null, typeof(string))),
                    Expression.Assign(compare, Expression.Call(source, StringToLowerMethod))
                    )
                );

            // Switch body
            var switchCaseLists = new List<SwitchCase>();
            foreach (var item in items.Where(o => o.Source != null))
            {
                if (item != null)
                {
                    switchCaseLists.Add(Expression.SwitchCase(
                     Expression.Assign(result, Expression.Constant(item.DisplayValue, typeof(string))),
                     Expression.Constant(item.Source.ToLower(), typeof(string))
                     ));
                }
            }
            // Without a row flagged IsDefault == 1, unmatched values pass through unchanged; the
            // first flagged row wins.
            Expression defaultBody = Expression.Assign(result, source);
            var defaultItem = items.FirstOrDefault(o => o.IsDefault == 1);
            if (defaultItem != null)
            {
                defaultBody = Expression.Assign(result, Expression.Constant(defaultItem.DisplayValue, typeof(string)));
            }
            // A null compare matches no case, so with no null-Source row it falls to the default
            // body.
            var switchExpression = Expression.Switch(compare, defaultBody, switchCaseLists.ToArray());

            // NULL body
            var nullItem = items.FirstOrDefault(o => o.Source == null);
            if (nullItem != null)
            {
                body.Add(Expression.IfThenElse(
                            Expression.Equal(compare, Expression.Constant(null, typeof(string))),
                            Expression.Assign(result, Expression.Constant(nullItem.DisplayValue, typeof(string))),
                            switchExpression)
                        );
            }
            else
            {
                body.Add(switchExpression);
            }

            // The last expression of the block is its value, so the delegate returns result.
            body.Add(result);

            // As the result of this function
            return Expression.Lambda<Func<string, string>>(Expression.Block(variables, body), source).Compile();
        }

        /// <summary>
        /// One sub-dictionary per class and one delegate per method string. Repeated rows reuse the
        /// first delegate generated. A class listed only with empty method names still gets an
        /// empty sub-dictionary.
        /// </summary>
        void InitMethodDictionary(IEnumerable<ValueTranslationMapEntity> maps)
        {
            _methodDictionary.Clear();

            if (maps == null)
            {
                return;
            }

            // Group by
            foreach (var map in maps)
            {
                if (map == null)
                {
                    continue;
                }
                var className = map.ClassName;
                if (string.IsNullOrEmpty(className))
                {
                    continue;
                }

                if (!_methodDictionary.TryGetValue(className, out var subDictionary))
                {
                    subDictionary = new Dictionary<string, Func<string, string>>();
                    _methodDictionary.Add(className, subDictionary);
                }
                var methodName = map.MethodName;
                if (!string.IsNullOrEmpty(methodName))
                {
                    if (!subDictionary.TryGetValue(methodName, out var method))
                    {
                        method = GenerateMethod(className, methodName);
                        subDictionary.Add(methodName, method);
                    }
                }
            }
        }

        /// <summary>
        /// Generate Method
        /// [Notice!]
        ///   Only support reference string
        /// </summary>
        /// <param name="className"></param>
        /// <param name="methodName"></param>
        /// <returns></returns>
        Func<string, string> GenerateMethod(string className, string methodName)
        {
            if (string.IsNullOrEmpty(className) || string.IsNullOrEmpty(methodName))
            {
                return null;
            }

            className = className.Trim();
            methodName = methodName.Trim();

            // Type.GetType resolves a bare type name only in the calling assembly or the core
            // library, and otherwise needs an assembly-qualified name. It returns null when the
            // type cannot be found.
            Type type = Type.GetType(className);
            if (type == null)
            {
                return null;
            }

            var name = methodName;
            // Text after the first space becomes extra string arguments. For example, Pad 5 looks
            // up Pad(string, string) and calls Pad(source, "5").
            var spaceIndex = methodName.IndexOf(" ", StringComparison.OrdinalIgnoreCase);
            object[] staticParameters = null;
            if (spaceIndex > 0)
            {
                name = methodName.Substring(0, spaceIndex);
                var parameters = methodName.Substring(spaceIndex + 1);
                staticParameters = RegexParameterPattern.Split(parameters).Select(o => o.Trim('"')).ToArray();
            }
            // Every parameter must be string: the translated value plus one parameter per extra
            // argument.
            Type[] paramTypes = new Type[1 + (staticParameters != null ? staticParameters.Length : 0)];
            for (var i = 0; i < paramTypes.Length; i++)
            {
                paramTypes[i] = typeof(string);
            }

            // Needs an exact public static overload; no match gives null, which is stored and then
            // means pass-through.
            MethodInfo method = type.GetMethod(name, BindingFlags.Static | BindingFlags.Public, null, CallingConventions.Any, paramTypes, null);

            return CreateMethodFunc(method, staticParameters);
        }

        Func<string, string> CreateMethodFunc(MethodInfo methodInfo, object[] staticParameters)
        {
            if (methodInfo == null)
            {
                return null;
            }
            ParameterExpression sourceValue = Expression.Parameter(typeof(string), "source");
            Expression[] arguments = new Expression[1 + (staticParameters != null ? staticParameters.Length : 0)];
            arguments[0] = sourceValue;
            if (staticParameters != null)
            {
                for (var i = 0; staticParameters.Length > i; i++)
                {
                    // The constants follow the value argument in the order they were written.
                    arguments[i + 1] = Expression.Constant(staticParameters[i]);
                }
            }
            // The method must return string, or building the lambda throws and the constructor
            // fails.
            return Expression.Lambda<Func<string, string>>(Expression.Call(methodInfo, arguments), sourceValue).Compile();
        }

        #region IDisposable Support
        private bool disposedValue = false;

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                // The tables are disposed only on an explicit Dispose; the dictionaries are
                // cleared on both paths.
                if (disposing)
                {
                    if (_labelData != null)
                    {
                        _labelData.Dispose();
                    }
                    if (_valueData != null)
                    {
                        _valueData.Dispose();
                    }
                    if (_mapData != null)
                    {
                        _mapData.Dispose();
                    }
                }
                if (_groupDictionary != null)
                {
                    _groupDictionary.Clear();
                    _groupDictionary = null;
                }
                if (_methodDictionary != null)
                {
                    _methodDictionary.Clear();
                    _methodDictionary = null;
                }

                disposedValue = true;
            }
        }

        ~Translation()
        {
            Dispose(false);
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
