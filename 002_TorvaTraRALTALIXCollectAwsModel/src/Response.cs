/*
 * Holds one response's type name and HTTP status code, both as strings.
 */
namespace TorvaTra.RALTALIX.CollectAwsModel
{
    public class Response
    {
        public string TypeName { get; set; }
        public string HttpStatusCode { get; set; }
        public Response() { }
    }

}
