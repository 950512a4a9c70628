/*
 * Sets where a profile's return address comes from; NotSet is the zero default.
 */
namespace TalveVo.Profiles
{
	public enum ReturnAddressMode
	{
		NotSet,
		UsePostageMeterAddress,
		UseStaticAddress
	}
}
