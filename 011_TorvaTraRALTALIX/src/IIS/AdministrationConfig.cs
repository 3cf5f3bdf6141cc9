/*
 * Reads module settings from administration.config through the base class's root element. The
 * constructor reads the "add" names under the location selected by path "." once and keeps them as
 * a fixed list, so GetLocationRootModulesList and GetLocationModulesList both start from that
 * snapshot. GetLocationModulesList layers one location's own "remove" and "add" entries on top of
 * it, and GetModuleProviders lists the names under moduleProviders. GetLocationModules is the
 * shared reader that yields the non-empty name attributes of one record kind under a location's
 * modules element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using TorvaTra.RALTALIX.CustomExtensions;
using CustomExtensions = TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX.IIS
{
    /// <summary>IISの administration.config</summary>
    public class AdministrationConfig : IISConfigBase
    {
        /// <summary>location/modules の root module一覧</summary>
        private IReadOnlyList<string> _locationRootModules;

        /// <summary>configファイル名</summary>
        protected override string ConfigFileName => "administration.config";

        /// <summary>moduleProviders</summary>
        public XElement ModuleProviders
        {
            get
            {
                var element = this.root;
                if (element == null)
                {
                    // A missing root gives null here, which GetModuleProviders turns into an empty
                    // list.
                    return null;
                }
                return element.GetSingleChildXElement("moduleProviders");
            }
        }

        /// <summary>コンストラクタ</summary>
        public AdministrationConfig(string dir)
            : base(dir)
        {
            // Copying the lazy iterator into a List runs the XML read now, so later changes to the
            // document don't reach this list.
            _locationRootModules = new List<string>(
                GetLocationModules(".", NameRecordElementAdd));
        }

        /// <summary>location/modules の root module一覧 取得</summary>
        public IReadOnlyList<string> GetLocationRootModulesList()
        {
            return _locationRootModules;
        }

        /// <summary>moduleProviders (ModuleProvider) 一覧 取得</summary>
        public IReadOnlyList<string> GetModuleProviders()
        {
            List<string> result = new List<string>();
            if (ModuleProviders == null)
            {
                return result;
            }

            // moduleProviders の子要素を取得
            var mpRecords = ModuleProviders.GetChildXElements(
                NameRecordElementAdd);
            foreach (var record in mpRecords)
            {
                string value = record.GetXAttributeValue("name");
                if (!string.IsNullOrEmpty(value))
                {
                    result.Add(value);
                }
            }
            return result;
        }

        /// <summary>locationごとの modules 取得</summary>
        public List<string> GetLocationModulesList(string path)
        {
            // Works on a copy so removals and additions for one path never alter the cached root
            // list.
            List<string> result = new List<string>(_locationRootModules);
            if (string.IsNullOrEmpty(path))
            {
                return result;
            }
            // Removals run before additions, so a name both removed and added at the path ends up
            // at the end: root [A, B, C] with remove "b" and add "B" gives [A, C, B].
            foreach (string name in GetLocationModules(path,
                NameRecordElementRemove))
            {
                int index = result.FindIndex(o =>
                    string.Compare(o, name, StringComparison.OrdinalIgnoreCase)
                        == 0);
                if (index >= 0)
                {
                    // Only the first case-insensitive match is dropped for each removed name.
                    result.RemoveAt(index);
                }
            }
            foreach (string name in GetLocationModules(path,
                NameRecordElementAdd))
            {
                int index = result.FindIndex(o =>
                    string.Compare(o, name, StringComparison.OrdinalIgnoreCase)
                        == 0);
                // Names already present, ignoring case, are not added twice.
                if (index < 0)
                {
                    result.Add(name);
                }
            }
            return result;
        }

        /// <summary>locationごとの modules 取得</summary>
        private IEnumerable<string> GetLocationModules(string path,
                string rowName)
        {
            if (string.IsNullOrEmpty(path))
            {
                yield break;
            }
            if (string.IsNullOrEmpty(rowName))
            {
                yield break;
            }
            // location の要素取得
            XElement location = this.root.GetSingleChildXElement("location",
                "path", path);
            // The ?. turns a missing location into a null modules element, which ends the sequence
            // below.
            XElement modules = location?.GetSingleChildXElement("modules");

            if (modules == null)
            {
                yield break;
            }

            // locationごとのmodules に追加されているもの
            var records = modules.GetChildXElements(rowName);
            foreach (var record in records)
            {
                string value = record.GetXAttributeValue("name");
                // Records whose name attribute is missing or empty are skipped.
                if (!string.IsNullOrEmpty(value))
                {
                    yield return value;
                }
            }
        }
    }
}
