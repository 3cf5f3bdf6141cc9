/*
 * Holds a caller's account, ARN and user id as plain strings.
 */
namespace TorvaTra.RALTALIX.CollectAwsModel.SecurityToken
{
    public class CallerIdentity
    {
        public string Account { get; set; }
        public string Arn { get; set; }
        public string UserId { get; set; }
        public CallerIdentity() { }
    }

}
