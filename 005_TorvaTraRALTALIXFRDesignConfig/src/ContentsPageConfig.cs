using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using TorvaTra.RALTALIX.FRDesignConfig.Exceptions;
using TorvaTra.RALTALIX.FRDesignConfig.Extensions;

namespace TorvaTra.RALTALIX.FRDesignConfig
{
    /// <summary>
    /// The contents page of a report: the table of contents and the registered trademark notices.
    /// </summary>
    [DataContract]
    public class ContentsPageConfig
    {
        [DataMember(Name = "Contents")]
        public List<ContentConfig> Contents { get; set; }

        [DataMember(Name = "RegisteredTrademark")]
        public RegisteredTrademarkConfig RegisteredTrademark { get; set; }

        /// <summary>
        /// Reads a contents page .json (DataContract JSON). Any read or parse failure comes out
        /// as DesignConfigException with the path appended.
        /// </summary>
        /// <param name="path">Path of the .json</param>
        public static ContentsPageConfig ReadConfig(string path)
        {
            try
            {
                return File.ReadAllBytes(path).ToConfig<ContentsPageConfig>();
            }
            catch (Exception ex)
            {
                throw new DesignConfigException(ex.Message + " (" + path + ")", ex);
            }
        }
    }

    /// <summary>
    /// The registered trademark block: a title and the notices under it.
    /// </summary>
    [DataContract]
    public class RegisteredTrademarkConfig
    {
        [DataMember(Name = "Title")]
        public string Title { get; set; }

        [DataMember(Name = "Description")]
        public List<string> Description { get; set; }
    }
}
