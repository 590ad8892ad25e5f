// Stand-in for the Facebook SDK's platform interface; the game only names the type (FB does the work).
namespace Facebook
{
	public interface IFacebook
	{
	}
}
