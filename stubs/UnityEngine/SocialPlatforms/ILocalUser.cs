// Stand-in for UnityEngine.SocialPlatforms.ILocalUser: the player signed in to the platform's social service.
using System;

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		bool authenticated { get; }

		void Authenticate(Action<bool> callback);
	}
}
