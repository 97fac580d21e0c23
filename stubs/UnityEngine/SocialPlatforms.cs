// Stand-in for Unity's social platform API (UnityEngine.SocialPlatforms): the local user that
// Play Games signs in. Not Unity.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        void Authenticate(Action<bool> callback);
    }
}
