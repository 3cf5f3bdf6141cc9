/*
 * Flattens one SDK CORS rule. Each string in its header, method and origin lists is wrapped in a
 * Line, and the id and max age are copied.
 */
using System.Collections.Generic;
using System.Linq;
using Amazon.S3.Model;

namespace TorvaTra.RALTALIX.CollectAwsModel.S3
{
    public class CORSRuleData
    {
        public List<Line> AllowedHeaders { get; set; }
        public List<Line> AllowedMethods { get; set; }
        public List<Line> AllowedOrigins { get; set; }
        public List<Line> ExposeHeaders { get; set; }
        public string Id { get; set; }
        public int? MaxAgeSeconds { get; set; }
        public CORSRuleData() { }

        public CORSRuleData(CORSRule origin)
        {
            if (origin == null)
            {
                return;
            }
            // Each list is converted only when it is present, so a null source list stays null
            // while an empty one becomes an empty list. For example, methods GET and PUT become
            // two Lines holding those values.
            if (origin.AllowedHeaders != null)
            {
                AllowedHeaders = origin.AllowedHeaders.Select(o => new Line(o)).ToList();
            }
            
            if (origin.AllowedMethods != null)
            {
                AllowedMethods = origin.AllowedMethods.Select(o => new Line(o)).ToList();
            }
            
            if (origin.AllowedOrigins != null)
            {
                AllowedOrigins = origin.AllowedOrigins.Select(o => new Line(o)).ToList();
            }

            if (origin.ExposeHeaders != null)
            {
                ExposeHeaders = origin.ExposeHeaders.Select(o => new Line(o)).ToList();
            }
            Id = origin.Id;
            MaxAgeSeconds = origin.MaxAgeSeconds;
        }
    }

}
