/*
 * Declares a class with no members.
 */
namespace Obsalin
{
	public class MojautoRsShowroomAddress
	{
	}
}
