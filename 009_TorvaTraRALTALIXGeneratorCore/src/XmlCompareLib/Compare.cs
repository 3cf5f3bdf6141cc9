using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace TorvaTra.XmlCompareLib
{
    /// <summary>
    /// Writes the compare file for compare designs: the current data, in which every element
    /// added since the base carries compare="added", every changed leaf compare="changed" with its
    /// base text in a base attribute, and every element of the base that is gone is put back in
    /// its place with compare="removed".
    /// </summary>
    public class Compare : IDisposable
    {
        public const string CompareAttribute = "compare";
        public const string BaseAttribute = "base";
        public const string Added = "added";
        public const string Removed = "removed";
        public const string Changed = "changed";

        /// <summary>
        /// paths holds the current data file alone, or the base data file then the current one.
        /// Elements are paired by name and by order among their same-named siblings.
        /// </summary>
        public void Exec(List<string> paths, string outPath, CancellationToken token)
        {
            if (paths == null || paths.Count < 1 || paths.Count > 2)
            {
                throw new ArgumentException(nameof(paths));
            }

            var current = XDocument.Load(paths[paths.Count - 1]);
            if (paths.Count == 2)
            {
                var baseDoc = XDocument.Load(paths[0]);
                Mark(baseDoc.Root, current.Root, token);
            }
            current.Save(outPath);
        }

        private static void Mark(XElement baseElem, XElement curElem, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            if (!baseElem.HasElements && !curElem.HasElements)
            {
                if (baseElem.Value != curElem.Value)
                {
                    curElem.SetAttributeValue(CompareAttribute, Changed);
                    curElem.SetAttributeValue(BaseAttribute, baseElem.Value);
                }
                return;
            }

            var baseChildren = baseElem.Elements().ToList();
            var curChildren = curElem.Elements().ToList();
            foreach (var group in baseChildren.Select(o => o.Name).Concat(curChildren.Select(o => o.Name)).Distinct())
            {
                var bs = baseChildren.Where(o => o.Name == group).ToList();
                var cs = curChildren.Where(o => o.Name == group).ToList();
                for (var i = 0; i < Math.Max(bs.Count, cs.Count); i++)
                {
                    if (i >= bs.Count)
                    {
                        cs[i].SetAttributeValue(CompareAttribute, Added);
                    }
                    else if (i >= cs.Count)
                    {
                        var removed = new XElement(bs[i]);
                        removed.SetAttributeValue(CompareAttribute, Removed);
                        if (cs.Count > 0)
                        {
                            cs[cs.Count - 1].AddAfterSelf(removed);
                        }
                        else
                        {
                            curElem.Add(removed);
                        }
                        cs.Add(removed);
                    }
                    else
                    {
                        Mark(bs[i], cs[i], token);
                    }
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
