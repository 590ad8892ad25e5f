/*
 * Supplies the iOS Facebook implementation by fetching the IOSFacebook component, adding one if
 * none exists.
 */
using UnityEngine;

namespace Facebook
{
    public class IOSFacebookLoader : FB.CompiledFacebookLoader
    {
        protected override IFacebook fb
        {
            get
            {
                return FBComponentFactory.GetComponent<IOSFacebook>(IfNotExist.AddNew);
            }
        }
    }
}
