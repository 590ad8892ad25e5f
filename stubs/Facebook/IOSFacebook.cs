// Stand-in for the Facebook SDK's iOS platform component; nothing to do off iOS.
using UnityEngine;

namespace Facebook
{
	public class IOSFacebook : MonoBehaviour, IFacebook
	{
	}
}
