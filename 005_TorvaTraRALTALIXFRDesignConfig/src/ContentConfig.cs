using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TorvaTra.RALTALIX.FRDesignConfig
{
    /// <summary>
    /// A chapter of the table of contents, numbered under its parent.
    /// </summary>
    [DataContract]
    public class ContentConfig
    {
        [DataMember(Name = "ChapterNumber")]
        public int ChapterNumber { get; set; }

        [DataMember(Name = "Title")]
        public string Title { get; set; }

        /// <summary>
        /// Lines shown under the title.
        /// </summary>
        [DataMember(Name = "Description")]
        public List<string> Description { get; set; }

        [DataMember(Name = "Children")]
        public List<ContentConfig> Children { get; set; }
    }
}
