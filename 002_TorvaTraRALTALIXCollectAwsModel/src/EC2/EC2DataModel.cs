/*
 * Plain holders for EC2 data: a subnet's CIDR reservations split by IPv4 and IPv6, and a VPC's DNS
 * flags.
 */
namespace TorvaTra.RALTALIX.CollectAwsModel.EC2
{
    using System.Collections.Generic;
	using Amazon.EC2.Model;

    public class SubnetCidrReservationsData
    {
		public List<SubnetCidrReservation> SubnetIpv4CidrReservations { get; set; }
		public List<SubnetCidrReservation> SubnetIpv6CidrReservations { get; set; }
    }
	
	public class VpcAttributeData 
	{
		public string VpcId { get; set; }
		/// <summary>
		/// Nullable, so an unset flag stays null rather than reading as false.
		/// </summary>
		public bool ? EnableDnsHostnames { get; set; }
		public bool ? EnableDnsSupport { get; set; }
	}
}
