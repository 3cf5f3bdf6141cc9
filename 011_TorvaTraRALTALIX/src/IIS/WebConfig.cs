/*
 * Reads a directory's web.config and pulls configuration out of its root element for callers. It
 * finds the system.webServer and system.web sections both at the top level and inside location
 * elements that match a path. It reads a section's overrideMode from the matching location,
 * falling back to the location with an empty path. Callers build a combined tree by passing the
 * same ref element through the Merge methods one after another. Because existing destination
 * content is kept, whatever is merged first takes precedence.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX.IIS
{
    public class WebConfig : IISConfigBase
    {
        protected override string ConfigFileName => "web.config";

        /// <summary>
        /// The file is treated as not required when only a directory is given.
        /// </summary>
        public WebConfig(string dir) : base(dir, false)
        {
        }

        public WebConfig(string dir, bool required) : base(dir, required)
        {
        }

        public XElement WebServerRoot
        {
            get
            {
                if (root == null)
                {
                    return null;
                }
                return root.GetSingleChildXElement("system.webServer");
            }
        }

        public XElement WebRoot
        {
            get
            {
                if (root == null)
                {
                    return null;
                }
                return root.GetSingleChildXElement("system.web");
            }
        }

        public IEnumerable<XElement> GetLocationWebServer(string path)
        {
            // This guard matters because GetLocations returns null rather than an empty sequence
            // when there is no root, and a foreach over null would throw.
            if (root == null)
            {
                yield break;
            }
            foreach (var item in GetLocations(path))
            {
                var el = item.GetSingleChildXElement("system.webServer");
                if (el != null)
                {
                    yield return el;
                }
            }
        }

        public string GetLocationOverrideMode(string path, string sectionsString)
        {
            // The given path is tried first. Then the location with an empty path is tried as a
            // fallback. An empty result at either step counts as not found.
            string result = null;
            if (!string.IsNullOrEmpty(path))
            {
                result = GetSingleLocationOverrideMode(path, sectionsString);
                if (!string.IsNullOrEmpty(result))
                {
                    return result;
                }
            }

            result = GetSingleLocationOverrideMode(string.Empty, sectionsString);
            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }
            return null;
        }

        public string GetSingleLocationOverrideMode(string path, string sectionsString)
        {
            var locations = GetLocations(path);
            if (locations == null || !locations.Any())
            {
                return null;
            }
            // Only the first location holding the section counts. If it lacks overrideMode, its
            // result is returned and later locations are not checked.
            foreach (var location in locations)
            {
                if (location.HasChildElement(sectionsString))
                {
                    return location.GetXAttributeValue("overrideMode");
                }
            }
            return null;
        }

        public void MergeWebServerRoot(ref XElement webServerRoot)
        {
            MergeElements(ref webServerRoot, WebServerRoot);
        }

        public void MergeWebRoot(ref XElement webRoot)
        {
            MergeElements(ref webRoot, WebRoot);
        }

        /// <summary>
        /// Each matching location's section is merged into the same accumulator in turn, so earlier
        /// locations win on conflicts.
        /// </summary>
        public void MergeLocationWebServer(ref XElement webServerRoot, string name)
        {
            foreach (var item in GetLocationWebServer(name))
            {
                MergeElements(ref webServerRoot, item);
            }
        }

        public void MergeLocationWeb(ref XElement webRoot, string name)
        {
            foreach (var item in GetLocationWeb(name))
            {
                MergeElements(ref webRoot, item);
            }
        }

        public IEnumerable<XElement> GetLocationWeb(string path)
        {
            if (root == null)
            {
                yield break;
            }
            foreach (var item in GetLocations(path))
            {
                var el = item.GetSingleChildXElement("system.web");
                if (el != null)
                {
                    yield return el;
                }
            }
        }

        public IEnumerable<XElement> GetLocations(string path)
        {
            if (root == null)
            {
                return null;
            }
            // A null path is matched as an empty path, so null and "" select the same locations.
            return root.GetChildXElements("location", "path", path ?? string.Empty);
        }

        /// <summary>
        /// Recursively merges targetRoot into destRoot. Target children are copied in only when
        /// destRoot has no child that GetEqualsChildElement pairs with them. Matched children keep
        /// their destination content, and target attributes on them are not merged. For example,
        /// merging &lt;a&gt;&lt;b/&gt;&lt;c/&gt;&lt;/a&gt; into &lt;a&gt;&lt;b/&gt;&lt;/a&gt; adds
        /// only the &lt;c/&gt;.
        /// </summary>
        public static void MergeElements(ref XElement destRoot, XElement targetRoot)
        {
            if (targetRoot == null)
            {
                return;
            }
            if (destRoot == null)
            {
                // The XElement copy constructor makes a deep copy, so later merges into destRoot
                // do not alter the source document.
                destRoot = new XElement(targetRoot);
                return;
            }
            foreach (var item in targetRoot.Elements())
            {
                var destChild = destRoot.GetEqualsChildElement(item);
                if (destChild == null)
                {
                    destRoot.Add(new XElement(item));
                    continue;
                }
                // A matched child with no sub-elements is left as the destination has it.
                if (!item.HasElements)
                {
                    continue;
                }
                // destChild is non-null here, so the ref never reassigns it. The recursion only
                // adds elements beneath it.
                MergeElements(ref destChild, item);
            }
        }
    }
}
